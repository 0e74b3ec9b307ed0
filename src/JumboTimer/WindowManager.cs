using System.Collections.Generic;
using System.Drawing.Text;
using System.Linq;
using System.Windows;

namespace JumboTimer
{
    /// <summary>
    /// The open timer windows, in the order they were opened, and what they share: the hotkeys,
    /// the private fonts and the repeat step of alarms.
    /// </summary>
    internal static class WindowManager
    {
        public static KeyboardHook[] KeyboardHooks;

        // Loaded at start from the Fonts folder.
        public static PrivateFontCollection privateFonts;

        public static RepeatMode Repeat;

        public static List<TimerWindow> Windows
        {
            get { return Application.Current.Windows.OfType<TimerWindow>().ToList(); }
        }

        public static int Count
        {
            get { return Windows.Count; }
        }

        public static TimerWindow GetTimer(int i)
        {
            return Windows[i];
        }

        /// <summary>
        /// Closes the timer; its window leaves the list.
        /// </summary>
        public static void RemoveAt(int i)
        {
            Windows[i].Close();
        }

        public static void CloseNotifyIcons()
        {
            foreach (TimerWindow w in Windows)
                w.CloseNotifyIcon();
        }
    }
}
