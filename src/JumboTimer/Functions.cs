using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Drawing.Text;
using Color = System.Windows.Media.Color;
using System.Windows.Input;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using exscape;
using Path = System.IO.Path;
using System.Xml;
using System.Windows.Controls;
using Timer = System.Windows.Threading.DispatcherTimer;
using Brushes = System.Windows.Media.Brushes;
using Drawing = System.Drawing;

namespace JumboTimer
{
    // A set of functions that don't belong very specifically to any class
    internal class Functions
    {

        #region Windows

        /// <summary>
        /// Fades over 500 ms after a delay given in whole seconds. Fading in goes from 0 to 1;
        /// fading out goes from 1 to the given opacity. Either way the window is closed when the
        /// animation completes.
        /// </summary>
        public static void FadeWindow(Window window, int delay, bool fadeIn, double opacity = 0)
        {
            DoubleAnimation anim = new DoubleAnimation();
            anim.From = fadeIn ? 0 : 1;
            anim.To = fadeIn ? 1 : opacity;
            anim.BeginTime = new TimeSpan(0, 0, delay);
            anim.Duration = new Duration(TimeSpan.FromMilliseconds(500));
            anim.Completed += delegate (object sender, EventArgs args) { FadingCompleted(window); };
            window.BeginAnimation(Window.OpacityProperty, anim);
        }

        private static void FadingCompleted(Window window)
        {
            window.Close();
        }

        #endregion

        /// <summary>
        /// State for TickSeconds: tick carries the remainder toward the next interval, and
        /// lastSecond filters out repeated calls within the same clock second.
        /// </summary>
        static int tick;
        static int lastSecond;

        // Set once CloseAndExitAll has begun: a timer closed by it, or a prompt it shows, must not
        // start the exit again and save the timers that are already closed.
        static bool exiting;

        #region Helper methods

        #region Timer state

        /// <summary>
        /// Assumes every application window is a TimerWindow, because the foreach casts each one.
        /// Suspended or resuming timers are skipped. Timers marked Hide are only ever hidden by
        /// this toggle, never shown. Timers with an open edit dialog are left alone.
        /// </summary>
        public static void ToggleVisibility()
        {
            foreach (TimerWindow tw in Application.Current.Windows)
            {
                if (tw.State == TimerState.Resuming || tw.State == TimerState.Suspended)
                    continue;

                if (tw.Timer.Hide && tw.Visibility != Visibility.Visible)
                    continue;

                if (!tw.EditDialogOpen())
                {
                    if (tw.Visibility == Visibility.Visible)
                        tw.Hide();
                    else
                        tw.Visibility = Visibility.Visible;
                }
            }

        }

        /// <summary>
        /// Same skip rules as ToggleVisibility, but it only shows windows.
        /// </summary>
        public static void ShowAllTimers()
        {
            foreach (TimerWindow tw in Application.Current.Windows)
            {
                if (tw.State == TimerState.Resuming || tw.State == TimerState.Suspended)
                    continue;

                if (tw.Timer.Hide && tw.Visibility != Visibility.Visible)
                    continue;

                if (!tw.EditDialogOpen())
                {
                    tw.Visibility = Visibility.Visible;
                }
            }

        }

        #endregion

        /// <summary>
        /// Defaults for a new timer: a zero countdown showing hours and seconds, colors and font
        /// from saved settings, and volume 5.
        /// </summary>
        internal static TimerAttribs DefaultTimerAttribs()
        {
            TimerAttribs ta = new TimerAttribs();
            ta.Mode = TimerMode.CountDown;
            ta.TimeSpan = new TimeSpan(0, 0, 0, 0);
            ta.DateTime = new DateTime(0);
            ta.Daily = false;
            ta.ShowHours = true;
            ta.ShowDays = false;
            ta.ShowSeconds = true;
            ta.ShowTenths = false;
            ta.ShowInfo = false;
            ta.Show12Hour = false;
            ta.StartOver = false;
            ta.ShowTitle = true;
            // Called before the new timer's window exists, so the count covers only existing
            // countdown timers.
            ta.Title = Functions.NextTimerTitle(TimerMode.CountDown);
            ta.BackgroundColor = Properties.Settings.Default.DefaultBackgroundColor;
            ta.BorderColor = Properties.Settings.Default.DefaultBorderColor;
            ta.TitleColor = Properties.Settings.Default.DefaultTitleColor;
            ta.DigitsColor = Properties.Settings.Default.DefaultDigitsColor;
            ta.InactiveSegmentsColor = Properties.Settings.Default.DefaultInactiveSegmentsColor;
            ta.AlarmMode = TimerAlarmMode.DisplayOnly;
            // Uses the first bundled WAV in the application's Sounds folder.
            ta.SoundFile = System.AppDomain.CurrentDomain.BaseDirectory + @"Sounds\" + Properties.Settings.Default.BundledWAVs[0];
            ta.PopupMode = TimerPopupMode.TimerMessage;
            ta.PopupText = "Alarm sounded";
            ta.Hide = false;
            ta.AutoStart = false;
            ta.Flash = false;
            ta.RunDuringShutdown = false;
            ta.Resume = false;
            ta.TopMost = false;
            ta.Font = Properties.Settings.Default.DefaultFont;
            ta.Volume = 5;
            ta.Repeat = false;
            ta.LedStyle = false;
            ta.Notes = "";

            return ta;
        }

        #region Timer movement

        /// <summary>
        /// Coordinates are compared in three steps. A window in the left or top third snaps to that
        /// edge. Horizontally, with a 1200-wide work area and a 200-wide window, the free width is
        /// 1000. An offset above 1000 is reduced by 1000, and an offset above 500 is centred at 500
        /// and then given the same treatment vertically.
        /// </summary>
        internal static void MoveTimerTowardScreenCenter(TimerWindow tw)
        {
            if (tw.Left < SystemParameters.WorkArea.Left + SystemParameters.WorkArea.Width / 3)
                tw.Left = SystemParameters.WorkArea.Left;

            if (tw.Top < SystemParameters.WorkArea.Top + SystemParameters.WorkArea.Height / 3)
                tw.Top = SystemParameters.WorkArea.Top;

            var d = tw.Left - SystemParameters.WorkArea.Left;
            if (d > SystemParameters.WorkArea.Width - tw.ActualWidth)
                tw.Left -= SystemParameters.WorkArea.Width - tw.ActualWidth;
            else if (d > (SystemParameters.WorkArea.Width - tw.ActualWidth) / 2.0)
            {
                tw.Left = SystemParameters.WorkArea.Left + (SystemParameters.WorkArea.Width - tw.ActualWidth) / 2.0;
                if (tw.Top < SystemParameters.WorkArea.Top + SystemParameters.WorkArea.Height / 2)
                    tw.Top = SystemParameters.WorkArea.Top;

                d = tw.Top - SystemParameters.WorkArea.Top;
                if (d > SystemParameters.WorkArea.Height - tw.ActualHeight)
                    tw.Top -= SystemParameters.WorkArea.Height - tw.ActualHeight;
                else if (d > (SystemParameters.WorkArea.Height - tw.ActualHeight) / 2.0)
                    tw.Top = SystemParameters.WorkArea.Top + (SystemParameters.WorkArea.Height - tw.ActualHeight) / 2.0;
            }
        }

        /// <summary>
        /// Left and top animate together over 250 ms. Only the left animation has a completion
        /// handler, and that handler clears both.
        /// </summary>
        public static void MoveWindow(TimerWindow window, Point from, Point to)
        {
            DoubleAnimation moveLeftAnim = new DoubleAnimation();
            moveLeftAnim.From = @from.X;
            moveLeftAnim.To = to.X;
            moveLeftAnim.Duration = new Duration(TimeSpan.FromMilliseconds(250));
            moveLeftAnim.Completed += delegate (object sender, EventArgs args) { AnimationCompleted(window); };
            window.BeginAnimation(Window.LeftProperty, moveLeftAnim);

            DoubleAnimation moveTopAnim = new DoubleAnimation();
            moveTopAnim.From = @from.Y;
            moveTopAnim.To = to.Y;
            moveTopAnim.Duration = new Duration(TimeSpan.FromMilliseconds(250));
            window.BeginAnimation(Window.TopProperty, moveTopAnim);
        }

        internal static void AnimationCompleted(TimerWindow w)
        {
            // Removing the animations lets later direct assignments to Left and Top take effect
            // again. Saving is then checked through PositionChanged.
            w.BeginAnimation(Window.LeftProperty, null);
            w.BeginAnimation(Window.TopProperty, null);
            PositionChanged();
        }

        internal static void LimitAllWindowsToScreen()
        {
            foreach (TimerWindow w in WindowManager.Windows)
                LimitLocationToScreen(w);
        }

        /// <summary>
        /// Keeps at least 10 px of the window, plus its minimum size, within the work area. The
        /// work area is treated as at least the window's minimum size plus 10, so very small
        /// screens still leave a reachable strip.
        /// </summary>
        public static void LimitLocationToScreen(TimerWindow tw)
        {
            const double minDimension = 10;

            double w = SystemParameters.WorkArea.Width;
            double h = SystemParameters.WorkArea.Height;

            double windowLeft = tw.Left;
            double windowTop = tw.Top;
            double windowRight = tw.Left + tw.ActualWidth;
            double windowBottom = tw.Top + tw.ActualHeight;

            double mhw = tw.MinHeight + minDimension;
            double mww = tw.MinWidth + minDimension;

            if (h < mhw)
                h = mhw;

            if (w < mww)
                w = mww;

            // account for window edge containing drop shadow
            double m = 0;

            if (windowLeft < SystemParameters.WorkArea.Left - m)
                windowLeft = SystemParameters.WorkArea.Left - m;
            else if (windowLeft > SystemParameters.WorkArea.Left + w - minDimension)
                windowLeft = SystemParameters.WorkArea.Left + w - minDimension;

            if (windowTop < SystemParameters.WorkArea.Top - m)
                windowTop = SystemParameters.WorkArea.Top - m;
            else if (windowTop > SystemParameters.WorkArea.Top + h - minDimension)
                windowTop = SystemParameters.WorkArea.Top + h - minDimension;

            if (windowRight > SystemParameters.WorkArea.Left + w + m)
            {
                windowRight = SystemParameters.WorkArea.Left + w + m;
                if (windowLeft > windowRight - mww)
                    windowLeft = SystemParameters.WorkArea.Left + w + m - SystemParameters.WindowCaptionButtonHeight;
            }
            else if (windowRight < SystemParameters.WorkArea.Left + mww)
            {
                windowRight = SystemParameters.WorkArea.Left + mww;
                if (windowLeft > windowRight - mww)
                    windowLeft = SystemParameters.WorkArea.Left + mww - SystemParameters.WindowCaptionButtonWidth;
            }

            if (windowBottom > SystemParameters.WorkArea.Top + h + m)
            {
                windowBottom = SystemParameters.WorkArea.Top + h + m;
                if (windowTop > SystemParameters.WorkArea.Top + h - mhw)
                    windowTop = SystemParameters.WorkArea.Top + h - mhw + m - SystemParameters.WindowCaptionButtonHeight;
            }
            else if (windowBottom < SystemParameters.WorkArea.Top + mhw)
            {
                windowBottom = SystemParameters.WorkArea.Top + mhw;
                if (windowTop > windowBottom - mhw)
                    windowTop = SystemParameters.WorkArea.Top + mhw - m - SystemParameters.WindowCaptionButtonHeight;
            }

            // Left and Top are written only when they move by at least MinimumMove (0.5 once
            // settings are applied). Smaller sub-pixel differences leave the window untouched.
            if (Math.Abs(tw.Left - windowLeft) >= tw.MinimumMove)
                tw.Left = windowLeft;
            if (Math.Abs(tw.Top - windowTop) >= tw.MinimumMove)
                tw.Top = windowTop;
        }

        #endregion

        /// <summary>
        /// Counts the other timers with the same mode and adds one. The enum name is part of the
        /// title, e.g. "CountDown Timer 3" when two countdown timers already exist.
        /// </summary>
        internal static string NextTimerTitle(TimerMode tm, TimerWindow ignoreTimer = null)
        {
            var timerNum = 1;
            foreach (TimerWindow w2 in Application.Current.Windows)
                if (w2 != ignoreTimer)
                    if (w2.Timer.Mode == tm)
                        ++timerNum;

            return tm + " Timer " + timerNum;
        }

        #region Dialog boxes

        /// <summary>
        /// Opens at most one edit dialog per timer. The dialog is non-modal.
        /// </summary>
        internal static void OpenEditDialog(TimerWindow tw)
        {
            if (!tw.EditDialogOpen())
            {
                tw.editDialog = new EditDialog(tw);
                tw.editDialog.Show();
            }
        }

        /// <summary>
        /// Clearing the field afterwards lets OpenEditDialog create a fresh dialog next time.
        /// </summary>
        internal static void CloseEditDialog(TimerWindow tw)
        {
            if (tw.EditDialogOpen())
            {
                tw.editDialog.Close();
                tw.editDialog = null;
            }
        }

        public static void OpenReminderPopup()
        {
            if (!Functions.DialogsVisible())
            {
                DateTime now = DateTime.Now;
                // Rounds up to the next quarter hour; an exact quarter goes to the following one.
                // Example: at 10:07:20 the target is 10:15:00 and "07:40" is shown. At 10:00:30
                // the target is also 10:15:00.
                var nextQuarterPast = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0).AddMinutes(-(now.Minute % 15) + 15);
                var minutesAndSeconds = (nextQuarterPast - now).ToString("mm':'ss");
                System.Windows.Forms.MessageBox.Show("Don't forget to set timers, forever faithful master!\r\n\r\n... " + minutesAndSeconds + " until next reminder.", "Jumbo Timer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// A one-shot timer that fires after 10 seconds; it stops itself before showing the popup.
        /// </summary>
        public static void OpenReminderPopupDelayed()
        {
            DispatcherTimer delay = new DispatcherTimer();
            delay.Interval = new TimeSpan(0, 0, 10);
            delay.Tick += delegate (object sender, EventArgs args)
            {
                delay.Stop();
                OpenReminderPopup();
            };
            delay.Start();
        }

        #endregion

        public static void OpenActivationForm()
        {
            try
            {
                new GameAssistWindow().ShowDialog();
            }
            catch { }
        }

        public static void OpenHelp()
        {
            try
            {
                new HelpWindow().Show();
            }
            catch { }
        }

        public static void OpenAboutBox()
        {
            try
            {
                new AboutWindow().ShowDialog();
            }
            catch
            {

            }
        }

        /// <summary>
        /// True when any application window is visible, timer windows included, not only dialogs.
        /// </summary>
        internal static bool DialogsVisible()
        {
            for (int i = 0; i < System.Windows.Application.Current.Windows.Count; i++)
                if (System.Windows.Application.Current.Windows[i].Visibility == Visibility.Visible)
                    return true;
            return false;
        }

        #endregion

        #region Event handlers

        #region Shortcut handler

        public static bool ShortcutExists()
        {
            try
            {
                string startupFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Startup);
                // Path.Combine with one argument returns it unchanged. The backslash in the string
                // does the joining.
                startupFolder = Path.Combine(startupFolder + @"\Jumbo Timer.lnk");
                return File.Exists(startupFolder);
            }
            catch
            {
                System.Windows.MessageBox.Show("Error in checking for shortcut.", "Jumbo Timer", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }
        }

        public static void CreateShortcut()
        {
            var targetPath = System.AppDomain.CurrentDomain.BaseDirectory + "Jumbo Timer.exe";
            var shortcutFilename = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\Jumbo Timer.lnk");

            // Asks the user first. Cancel leaves no shortcut, and CloseAndExitAll has already
            // deleted any old one.
            if (MessageBox.Show("Would you like to have Jumbo Timer start when Windows starts?", "Jumbo Timer", System.Windows.MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK)
            {
                try
                {
                    IWshRuntimeLibrary.WshShellClass shell = new IWshRuntimeLibrary.WshShellClass();
                    IWshRuntimeLibrary.IWshShortcut Link = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutFilename);
                    Link.TargetPath = targetPath;
                    Link.WorkingDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
                    Link.Description = "Does what countdown timers do, and more.";
                    Link.Save();
                }
                catch
                {
                    System.Windows.MessageBox.Show("Error in creating shortcut.", "Jumbo Timer", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        public static void DeleteShortcut()
        {
            string startupFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            startupFolder = Path.Combine(startupFolder + @"\Jumbo Timer.lnk");
            if (!File.Exists(startupFolder))
                return;
            try
            {
                File.Delete(startupFolder);
            }
            catch
            {
                System.Windows.MessageBox.Show("Error in deleting shortcut.", "Jumbo Timer", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        #endregion

        #region Hotkeys

        /// <summary>
        /// Creates three new hooks, replacing any earlier array. The defaults are Ctrl+F10,
        /// Ctrl+F11 and Ctrl+F12; the per-timer choices are applied later by RegisterHotkey.
        /// addEventHandlers controls whether the new hooks get the open, start/stop and reset
        /// handlers.
        /// </summary>
        public static void RegisterHotkeys(bool addEventHandlers)
        {
            WindowManager.KeyboardHooks = new KeyboardHook[] { new KeyboardHook(), new KeyboardHook(), new KeyboardHook() };
            foreach (var hk in WindowManager.KeyboardHooks)
                hk.Enabled = Properties.Settings.Default.GlobalHotkeys;

            if (addEventHandlers)
            {
                WindowManager.KeyboardHooks[0].KeyPressed += delegate (object sender, KeyPressedEventArgs args) { hook1_KeyPressed(sender, args); };
                WindowManager.KeyboardHooks[1].KeyPressed += delegate (object sender, KeyPressedEventArgs args) { hook2_KeyPressed(sender, args); };
                WindowManager.KeyboardHooks[2].KeyPressed += delegate (object sender, KeyPressedEventArgs args) { hook3_KeyPressed(sender, args); };
            }
            WindowManager.KeyboardHooks[0].RegisterHotkey(System.Windows.Input.ModifierKeys.Control, System.Windows.Input.Key.F10);
            WindowManager.KeyboardHooks[1].RegisterHotkey(System.Windows.Input.ModifierKeys.Control, System.Windows.Input.Key.F11);
            WindowManager.KeyboardHooks[2].RegisterHotkey(System.Windows.Input.ModifierKeys.Control, System.Windows.Input.Key.F12);
        }

        /// <summary>
        /// Every hotkey acts on all timers: hook 1 opens each, hook 2 starts or stops each, and
        /// hook 3 resets each.
        /// </summary>
        internal static void hook1_KeyPressed(object sender, KeyPressedEventArgs e)
        {
            for (int i = 0; i < WindowManager.Count; ++i)
            {
                TimerWindow w = WindowManager.GetTimer(i);
                w.ChangeHiddenState(false);
            }
        }

        internal static void hook2_KeyPressed(object sender, KeyPressedEventArgs e)
        {
            for (int i = 0; i < WindowManager.Count; ++i)
            {
                TimerWindow w = WindowManager.GetTimer(i);
                w.StartStopTimer();
            }
        }

        internal static void hook3_KeyPressed(object sender, KeyPressedEventArgs e)
        {
            for (int i = 0; i < WindowManager.Count; ++i)
            {
                TimerWindow w = WindowManager.GetTimer(i);
                w.Reset();
            }
        }

        /// <summary>
        /// Unregisters first, so each hook holds at most one combination. A null hook or a disabled
        /// or zero key leaves it empty. The virtual-key code is converted to a WPF Key. If
        /// registration throws, the same modifiers are used with the 5 key instead.
        /// </summary>
        public static void RegisterHotkey(KeyboardHook hook, uint key, uint modifiers, bool enabled)
        {
            if (hook == null)
                return;
            hook.UnregisterAll();

            if (enabled && key > 0)
            {
                try
                {
                    hook.RegisterHotkey((ModifierKeys)modifiers, KeyInterop.KeyFromVirtualKey((int)key));
                }
                catch
                {
                    hook.RegisterHotkey((ModifierKeys)modifiers, System.Windows.Input.Key.D5);
                    System.Windows.Forms.MessageBox.Show("Registering that key combination has failed, so using ctrl-5 instead.", "Jumbo Timer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Any id other than 1 or 2 maps to the third hook.
        /// </summary>
        public static HotkeyInfo GetHotkeyInfo(int id)
        {
            KeyboardHook hc = null;
            if (id == 1)
                hc = WindowManager.KeyboardHooks[0];
            else if (id == 2)
                hc = WindowManager.KeyboardHooks[1];
            else
                hc = WindowManager.KeyboardHooks[2];

            return hc.GetHotkeyInfo();
        }

        #endregion

        #endregion

        #region Support methods

        public static string FetchURL(string url)
        {
            return null;
        }

        /// <summary>
        /// Saves at most once every 10 minutes after a move. Moves inside that window are not
        /// written until a later move or an exit.
        /// </summary>
        internal static void PositionChanged()
        {
            var now = DateTime.Now;
            if (now - Properties.Settings.Default.whenWindowsLastSaved > new TimeSpan(0, 10, 0))
                SaveWindows(now);
        }

        #region Serialization

        /// <summary>
        /// Each timer's ToXml is inserted raw, without escaping, so it must already be well-formed
        /// XML. The last-saved time is recorded and settings are persisted only after the file is
        /// written successfully.
        /// </summary>
        private static void SaveWindows(DateTime time)
        {
            var ws = new XmlWriterSettings();
            ws.Indent = true;
            var dir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Jumbo Timer");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            var filepath = System.IO.Path.Combine(dir, @"timers.xml");
            try
            {
                using (XmlWriter w = XmlWriter.Create(filepath, ws))
                {
                    w.WriteStartDocument();
                    w.WriteStartElement("JumboTimer");
                    w.WriteStartElement("Version");
                    w.WriteString("3.0");
                    w.WriteEndElement();
                    foreach (TimerWindow timer in WindowManager.Windows)
                        w.WriteRaw(timer.Timer.ToXml() + "\r\n");

                    w.WriteEndElement();
                    w.WriteEndDocument();
                    w.Close();
                }

                Properties.Settings.Default.whenWindowsLastSaved = time;
                Properties.Settings.Default.Save();
            }
            catch
            {
                System.Windows.MessageBox.Show("Error saving timer locations.", "Jumbo Timer", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        #endregion

        #region Closing application

        /// <summary>
        /// Runs once. The timer file is saved first, while the timers are still open. Timers are
        /// then removed from the highest index down so the remaining indices stay valid. The
        /// startup shortcut is deleted and then offered again on every exit.
        /// </summary>
        internal static void CloseAndExitAll()
        {
            if (exiting)
                return;
            exiting = true;

            Functions.SaveWindows(DateTime.Now);

            for (int i = WindowManager.Count - 1; i >= 0; --i)
            {
                WindowManager.RemoveAt(i);
            }

            WindowManager.CloseNotifyIcons();
            Properties.Settings.Default.Save();

            Functions.DeleteShortcut();
            Functions.CreateShortcut();
            Environment.Exit(0);
        }

        /// <summary>
        /// Same reverse walk; only the given timer survives.
        /// </summary>
        internal static void CloseAllButOne(TimerWindow w)
        {
            for (int i = WindowManager.Count - 1; i >= 0; --i)
            {
                TimerWindow tw = WindowManager.GetTimer(i);
                if (tw != w)
                    WindowManager.RemoveAt(i);
            }
        }
        #endregion
        #endregion

        #region Utility methods

        internal static Color WPFColor(System.Drawing.Color color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        internal static System.Drawing.Color DrawingColorFromWPFColor(Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Falls back from the requested style to Italic, then Bold, then Regular, picking the
        /// first the family supports. The size is in pixels and the character set byte is 1. The
        /// lock is on the shared private font collection.
        /// </summary>
        public static Drawing.Font GetSafeFont(Drawing.Font f, float size)
        {
            lock (WindowManager.privateFonts)
            {
                Drawing.FontStyle fs = Drawing.FontStyle.Regular;
                if (f.FontFamily.IsStyleAvailable(f.Style))
                    fs = f.Style;
                else if (f.FontFamily.IsStyleAvailable(Drawing.FontStyle.Italic))
                    fs = Drawing.FontStyle.Italic;
                else if (f.FontFamily.IsStyleAvailable(Drawing.FontStyle.Bold))
                    fs = Drawing.FontStyle.Bold;

                return new Drawing.Font(f.FontFamily, size, fs, Drawing.GraphicsUnit.Pixel, Convert.ToByte(1), false);
            }
        }

        /// <summary>
        /// Bisects the font size between min and max until the height and width fit ratios agree
        /// within 0.05, the range narrows below 0.1, or the size stops changing. Example: min 10
        /// and max 100 try 55 first. A font taller than the layout lowers max; a font wider than
        /// the layout raises min. The trailing space absorbs italic overhang on the last character.
        /// </summary>
        public static Drawing.Font AppropriateFont(Drawing.Graphics g, float minFontSize, float maxFontSize, Drawing.Size layoutSize, string s, Drawing.Font font, out Drawing.SizeF extent)
        {
            float fontRatio = 1.0F, stringRatio = -1.0F;
            float newFontSize;
            Drawing.Font appropriateFont;

            s += " ";  // compensate for italics overlapping last char, which is measured separately as a space

            if (maxFontSize < minFontSize)
                maxFontSize = minFontSize;
            appropriateFont = new Drawing.Font(font.FontFamily, minFontSize, font.Style, Drawing.GraphicsUnit.Pixel);
            extent = g.MeasureString(s, appropriateFont);

            while (Math.Abs(fontRatio - stringRatio) > .05 && Math.Abs(minFontSize - maxFontSize) > .1)
            {
                newFontSize = Math.Max(minFontSize,  Math.Min(maxFontSize, (minFontSize + maxFontSize) / 2.0F));
                if (newFontSize == appropriateFont.Size)
                    break;

                appropriateFont.Dispose();
                appropriateFont = GetSafeFont(font, newFontSize);

                extent = g.MeasureString(s, appropriateFont);

                fontRatio = layoutSize.Height / extent.Height;
                stringRatio = layoutSize.Width / extent.Width;

                if (fontRatio < stringRatio)
                    maxFontSize = newFontSize;
                else
                    minFontSize = newFontSize;

                // The returned extent is 3.6 units shorter than measured, except when the loop
                // never runs.
                extent.Height -= 3.6F;
            }

            return appropriateFont;
        }


        /// <summary>
        /// Bold maps to Heavy, not Bold, for the WPF typeface; stretch is the default.
        /// </summary>
        public static System.Windows.Media.Typeface TypeFaceFromFont(Drawing.Font f)
        {
            System.Windows.FontStyle windowsFontStyle = System.Windows.FontStyles.Normal;
            if (f.Italic)
                windowsFontStyle = System.Windows.FontStyles.Italic;

            System.Windows.FontWeight windowsFontWeight = System.Windows.FontWeights.Normal;
            if (f.Bold)
                windowsFontWeight = System.Windows.FontWeights.Heavy;

            return new System.Windows.Media.Typeface(new System.Windows.Media.FontFamily(f.FontFamily.Name), windowsFontStyle, windowsFontWeight, new System.Windows.FontStretch());
        }

        #endregion

        /// <summary>
        /// Re-renders every timer from its attributes. ApplyingSettings is true for the duration.
        /// Countdown timers always show days, hours, seconds and tenths, whatever the flags say.
        /// </summary>
        internal static void ApplySettings()
        {
            foreach (TimerWindow w in WindowManager.Windows)
            {
                w.Title = w.Timer.Title;
                w.ApplyingSettings = true;

                w.SetDigitsColor(w.Timer.DigitsColor);
                w.SetInactiveSegmentsColor(w.Timer.InactiveSegmentsColor);
                w.border.Background = new SolidColorBrush(w.Timer.BackgroundColor);
                w.border.BorderBrush = new SolidColorBrush(w.Timer.BorderColor);
                w.easterEgg.Foreground = new SolidColorBrush(w.Timer.DigitsColor);
                w.MinimumMove = 0.5;

                w.Days.Visibility = w.daysHoursDelimiter.Visibility = (w.Mode == TimerMode.CountDown || w.Timer.ShowDays) ? Visibility.Visible : Visibility.Collapsed;
                w.Hours.Visibility = w.hoursMinutesDelimiter.Visibility = (w.Mode == TimerMode.CountDown || w.Timer.ShowHours) ? Visibility.Visible : Visibility.Collapsed;
                w.tenSeconds.Visibility = w.singleSeconds.Visibility = (w.Mode == TimerMode.CountDown || w.Timer.ShowSeconds) ? Visibility.Visible : Visibility.Collapsed;
                w.Tenth.Visibility = w.secondsMillisecondsDelimiter.Visibility = (w.Mode == TimerMode.CountDown || w.Timer.ShowTenths) ? Visibility.Visible : Visibility.Collapsed;

                if (w.Timer.ShowTitle)
                {
                    w.titleLabel.Visibility = Visibility.Visible;
                    w.titleLabel.Inlines.Clear();
                    w.titleLabel.Inlines.Add(w.Title);
                    w.titleLabel.Foreground = new SolidColorBrush(w.Timer.TitleColor);
                    w.titleLabel.FontFamily = new System.Windows.Media.FontFamily(w.Timer.Font.FontFamily.Name);

                    // Points times 4 give the title size; for example, 12 pt gives 48.
                    float size = w.Timer.Font.SizeInPoints * 4; // original font design target size

                    // size at which to begin scalable version of font
                    float minUsableFontSize = 11F;

                    Drawing.Font f = w.Timer.Font;
                    // Small sizes, two listed monospace families, or a style the family lacks use
                    // a fixed-size font. The size is rounded and kept at least 1, and italic
                    // Consolas is drawn as regular.
                    if (size < minUsableFontSize || f.FontFamily.Name == "Courier New" || f.FontFamily.Name == "Lucida Console" || f.FontFamily.IsStyleAvailable(f.Style) == false)
                    {
                        size = Math.Max(1, (float)Math.Round(size));

                        var style = f.Style;
                        if (style == Drawing.FontStyle.Italic && f.FontFamily.Name == "Consolas")
                            style = Drawing.FontStyle.Regular;
                        f = new Drawing.Font(f.FontFamily, size, style);
                    }
                    w.titleLabel.Typeface = TypeFaceFromFont(f);
                    w.titleLabel.FontStyle = w.Timer.Font.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
                    w.titleLabel.FontWeight = w.Timer.Font.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;

                    w.titleLabel.FontSize = size;
                }
                else
                {
                    w.titleLabel.Visibility = Visibility.Collapsed;
                }

                w.infoLabel.Visibility = w.Timer.ShowInfo ? Visibility.Visible : Visibility.Collapsed;

                w.ApplyingSettings = false;
            }
        }

        /// <summary>
        /// Advances the date by the repeat step until it is no longer in the past. With Workdays, a
        /// past Friday moves to Monday. With Monthly, AddMonths clamps the day, so 31 January
        /// becomes 28 or 29 February and keeps that day from then on.
        /// </summary>
        internal static DateTime NextValidDateTime(DateTime dt)
        {
            while (dt < DateTime.Now)
            {
                switch (WindowManager.Repeat)
                {
                    case RepeatMode.Daily:
                        dt = dt.AddDays(1);
                        break;

                    case RepeatMode.Workdays:
                        do
                        {
                            dt = dt.AddDays(1);
                        } while (dt.DayOfWeek == DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday);
                        break;

                    case RepeatMode.Weekly:
                        dt = dt.AddDays(7);
                        break;

                    case RepeatMode.Monthly:
                        dt = dt.AddMonths(1);
                        break;

                    case RepeatMode.Yearly:
                        dt = dt.AddYears(1);
                        break;
                }
            }

            return dt;
        }

        /// <summary>
        /// Returns true once per interval of clock seconds and at most once per distinct second.
        /// Each new second adds one to tick. Example: interval 5 and tick 4 give 5; 5/5 = 1
        /// differs from 4/5 = 0, so it returns true and tick becomes 0.
        /// </summary>
        internal static bool TickSeconds(int interval)
        {
            var now = DateTime.Now.Second;
            if (now == lastSecond)
                return false;

            lastSecond = now;
            var secondHand = tick + 1;
            bool tickSeconds = (secondHand / interval) != tick / interval;
            tick = secondHand % interval;
            return tickSeconds;
        }

        internal static string DateTimeString(DateTime dt, bool showDate)
        {
            // "D" is the long date pattern and "t" the short time pattern, both in the current
            // culture.
            return showDate ? (dt.ToString("D", System.Globalization.CultureInfo.CurrentCulture)) : dt.ToString("t");
        }

        /// <summary>
        /// Examples: 2 days 5 h gives "2 days"; 1 h 5 m 30 s gives "1 hour, 5 minutes"; 5 m 3 s
        /// gives "5 minutes and 3 seconds". A zero span gives "0 seconds". Seconds appear only when
        /// there are no hours.
        /// </summary>
        internal static string DateTimeStringFromTimeSpan(TimeSpan ts)
        {
            string s = "";

            if (ts.Days > 0)
                s = ts.Days + (ts.Days == 1 ? " day" : " days");
            else
            {
                s = "";

                int h = ts.Hours;
                if (h > 0)
                    s = h + (h == 1 ? " hour" : " hours");

                int m = ts.Minutes;
                if (m > 0)
                {
                    if (s != "")
                        s += ", ";
                    s += m + (m == 1 ? " minute" : " minutes");
                }

                if (h == 0)
                {
                    int sec = ts.Seconds;
                    if (sec > 0 || m == 0)
                    {
                        if (s != "")
                            s += " and ";
                        s += sec + (sec == 1 ? " second" : " seconds");
                    }
                }
            }

            return s;
        }

        internal static List<TimerWindow> TimersWithState(TimerState state)
        {
            var list = new List<TimerWindow>();

            foreach (TimerWindow w in WindowManager.Windows)
                if (w.State == state)
                    list.Add(w);

            return list;
        }

        internal static void ResetFinishedTimers()
        {
            // Casts every application window, as in ToggleVisibility.
            foreach (TimerWindow w in Application.Current.Windows)
                if (w.State == TimerState.Finished)
                    w.Reset();
        }

        /// <summary>
        /// With a message, the user chooses whether to postpone; No is the default button.
        /// DefaultDesktopOnly shows the box on the default desktop. With no message, postponing
        /// happens automatically unless this is a non-repeating countdown.
        /// </summary>
        internal static void OpenAlarmPopup(TimerWindow tw)
        {
            tw.WindowState = System.Windows.WindowState.Normal;
            tw.SetTextLabel("Alarm!", Colors.Yellow);
            string message = null;

            switch (tw.Timer.PopupMode)
            {
                case TimerPopupMode.TimerMessage:
                    message = tw.Timer.Title + " has reached the alarm time.";
                    break;

                case TimerPopupMode.PopupText:
                    message = tw.Timer.PopupText;
                    break;
            }

            if (!String.IsNullOrWhiteSpace(message))
                tw.Postpone = MessageBox.Show(message + "\r\n\r\nPostpone for 5 minutes?", "Jumbo Timer", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.No, MessageBoxOptions.DefaultDesktopOnly) == MessageBoxResult.Yes;
            else if (tw.Timer.Repeat == false && tw.Mode == TimerMode.CountDown)
                tw.Postpone = false;
            else
                tw.Postpone = true;

            if (tw.Postpone == true)
            {
                // Postponing resets the timer, adds 5 minutes to its time and restarts it.
                // Example: a zero countdown runs 5:00 again.
                Functions.ApplySettings();
                tw.Reset();
                tw.Time = tw.Time.Add(new TimeSpan(0, 5, 0));
                tw.StartStopTimer();
                tw.TimeAndTextBox.Text = "";
            }
            else
            {
                tw.Time = new TimeSpan();

                if (tw.Mode == TimerMode.Clock)
                    tw.ResetClockHands(Colors.Yellow);
            }
        }

        /// <summary>
        /// True only when neither a file nor a directory exists at the path.
        /// </summary>
        internal static bool FileMissing(string path)
        {
            return !File.Exists(path) && !Directory.Exists(path);
        }

        /// <summary>
        /// Sound files play on the application's player, which Reset and Pause stop. DisplayOnly
        /// and other modes make no sound. Spoken alarms read PopupText at the timer's volume.
        /// </summary>
        public static void PlaySound(TimerAttribs attribs)
        {
            switch (attribs.AlarmMode)
            {
                case TimerAlarmMode.SoundFile:
                    System.Windows.Media.MediaPlayer player = (Application.Current as App).player;
                    player.MediaEnded += delegate (object sender, EventArgs args) { player_MediaEnded(); };
                    player.Volume = attribs.Volume / 10.0;
                    if (Functions.FileMissing(attribs.SoundFile))
                        System.Windows.MessageBox.Show("WAV file is missing: \r\n" + attribs.SoundFile, "Jumbo Timer", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                    {
                        player.Open(new Uri(attribs.SoundFile));
                        player.Play();
                    }
                    break;

                case TimerAlarmMode.SpeakText:
                    SpeakMessage(attribs.PopupText, attribs.Volume);
                    break;
            }
        }

        /// <summary>
        /// Closes the application's player once its sound has ended, releasing the sound file.
        /// </summary>
        public static void player_MediaEnded()
        {
            (Application.Current as App).player.Close();
        }

        public static void SpeakMessage(string text, int volume)
        {
            try
            {
                System.Speech.Synthesis.SpeechSynthesizer synthesizer = new System.Speech.Synthesis.SpeechSynthesizer();
                // The timer volume ranges 0 to 10, and the synthesizer's ranges 0 to 100, so 5
                // becomes 50. The synthesizer disposes itself when speaking completes.
                synthesizer.Volume = volume * 10; // 0...100
                synthesizer.SpeakCompleted += delegate (object sender, System.Speech.Synthesis.SpeakCompletedEventArgs args) { synthesizer.Dispose(); };
                synthesizer.SpeakAsync(text);
            }
            catch
            {
                System.Windows.MessageBox.Show("Some Windows TTS (text-to-speech) file is missing.", "Jumbo Timer", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Acts only when no application window is visible and the main window is topmost. Timers
        /// with Hide set or their own TopMost flag keep their state. SetTopmostState is the mirror
        /// of this.
        /// </summary>
        internal static void DisableTopmostState()
        {
            var activeWindow = System.Windows.Application.Current.MainWindow;
            if (activeWindow == null)
                return;

            if (!Functions.DialogsVisible() && activeWindow.Topmost == true)
            {
                foreach (TimerWindow w in WindowManager.Windows)
                    if (w.Timer.Hide == false && w.Timer.TopMost == false)
                        w.Topmost = false;

                activeWindow.Topmost = false;
            }
        }

        internal static void SetTopmostState()
        {
            var activeWindow = System.Windows.Application.Current.MainWindow;
            if (activeWindow == null)
                return;

            if (!Functions.DialogsVisible() && activeWindow.Topmost == false)
            {
                foreach (TimerWindow w in WindowManager.Windows)
                    if (w.Timer.Hide == false && w.Timer.TopMost == false)
                        w.Topmost = true;

                activeWindow.Topmost = true;
            }
        }

        internal static void RemoveTrialItems()
        {
            System.Windows.Forms.MessageBox.Show("Free version of Jumbo Timer detected: some features removed.", "Jumbo Timer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        public static void SetDpiFactors(TimerWindow w)
        {
            w.dpiFactorX = 1.0;
            w.dpiFactorY = 1.0;
        }

        #region LED Simulation

        /// <summary>
        /// Forwards to the window's own LED drawing.
        /// </summary>
        public static void ShowLED(TimerWindow w, DigitPlace place, int value)
        {
            w.showLED(place, value);
        }

        #endregion
    }
}
