/*
 * Win32 calls that change a WPF window's extended style so that Windows treats it as a tool
 * window, which keeps it out of Alt+Tab and the taskbar. DisableAltTabVisibility reads the current
 * extended style, ORs in WS_EX_TOOLWINDOW and writes the result back. The write goes through a
 * wrapper that picks the 64-bit or 32-bit export by pointer size.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Threading;

namespace JumboTimer
{
	class PinvokeFunctions
	{
		private const int WS_EX_TRANSPARENT = 0x00000020;
		private const int WS_EX_LAYERED = 0x00080000;
        private const int GWL_EXSTYLE = (-20);

        private const int WS_EX_TOOLWINDOW = 0x00000080;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern IntPtr GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", SetLastError = true)]
        private static extern IntPtr IntSetWindowLongPtr(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
        private static extern int IntSetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("kernel32.dll", EntryPoint = "SetLastError")]
        public static extern void SetLastError(int dwErrorCode);

        private static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong)
        {
            // IntPtr.Size is 8 in a 64-bit process, which uses the pointer-sized export; a 32-bit
            // process uses the int export and wraps its result.
            if (IntPtr.Size == 8)
                return IntSetWindowLongPtr(hWnd, nIndex, dwNewLong);
            else
                return new IntPtr(IntSetWindowLong(hWnd, nIndex, dwNewLong));
        }

        private static int IntPtrToInt32(IntPtr intPtr)
        {
            // Keeps only the low 32 bits and skips the overflow check, e.g. 0x1_0000_0020 becomes
            // 0x20; extended style flags fit in those bits.
            return unchecked((int)intPtr.ToInt64());
        }

		#pragma warning disable 414, 3021
		public static void DisableAltTabVisibility(Window window)
		{
			// EnsureHandle creates the native window before it is shown, so the style can be set
			// from the constructor.
			IntPtr windowHandle = new WindowInteropHelper(window).EnsureHandle();
			IntPtr exStyle = GetWindowLong(windowHandle, GWL_EXSTYLE);
			// The read-modify-write keeps the existing style bits and only adds the tool-window
			// flag.
			SetWindowLong(windowHandle, GWL_EXSTYLE, IntPtrToInt32(exStyle) | WS_EX_TOOLWINDOW);
		}
		#pragma warning restore 414, 3021
	}
}
