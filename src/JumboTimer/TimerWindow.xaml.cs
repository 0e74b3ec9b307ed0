/*
 * A WPF window that shows one timer on ten seven-segment digits, counting down from its set time,
 * counting up, or showing the time of day. Init must run before the window loads, because Loaded
 * and Reset use the attributes and the DispatcherTimer it creates; for clones the constructor runs
 * it. Loaded then adds a tray icon, applies colours and geometry, and leaves the timer paused.
 * Each tick works out the shown time from startTime, which ResumeTimer moves forward past every
 * pause, draws the digits, and calls Finished at the limit or at the alarm time; Finished plays
 * the sound and opens the alarm popups. ChangeState sets the state, the menu captions and
 * infoLabel, and StartStopTimer chooses between start and pause from that label's text. Moves and
 * resizes are passed on to the other timer windows, and the tray menu shows or hides all of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using System.Windows.ExtControls;
using System.Speech.Synthesis;
using System.Speech.AudioFormat;
using IWshRuntimeLibrary;

using Forms = System.Windows.Forms;

namespace JumboTimer
{
    /// <summary>
    /// Interaction logic for TimerWindow.xaml
    /// </summary>

    public partial class TimerWindow : Window
    {
        /// <summary>
        /// Calls Tick every tickerInterval milliseconds while the timer counts. Init creates it
        /// stopped, and only ResumeTimer starts it.
        /// </summary>
        DispatcherTimer ticker;
        /// <summary>
        /// A one-shot 100 ms delay that lays out the labels again after a resize; a new size change
        /// stops the pending one before AdjustControlsOnResize replaces it.
        /// </summary>
        DispatcherTimer resizeTimer;
        /// <summary>
        /// The timer's settings and saved geometry; the location and size handlers write into it
        /// once initialized is true.
        /// </summary>
        TimerAttribs attribs;
        /// <summary>
        /// Both are in milliseconds and are read from the app settings.
        /// </summary>
        int tickerInterval;
        int fadeInterval;

        bool flash = false;

        /// <summary>
        /// Set at the end of Init. Until then the location and size handlers, which can fire before
        /// attribs exists, leave it alone.
        /// </summary>
        bool initialized = false;

        /// <summary>
        /// The instant that elapsed time is measured from (now minus startTime); ResumeTimer moves
        /// it forward by the length of each pause, so paused time is not counted.
        /// </summary>
        DateTime startTime;
        /// <summary>
        /// The absolute moment of the alarm, worked out by WatchAlarm from alarmStr; Reset sets it
        /// to new DateTime(1) so that the next check computes it again.
        /// </summary>
        public DateTime alarmTime;


        /// <summary>
        /// Rebuilt in ApplyAttributes; SetDigitsColor replaces foregroundBrush with a new brush.
        /// </summary>
        SolidColorBrush foregroundBrush;
        SolidColorBrush backgroundBrush;
        SolidColorBrush inactiveBrush;

        // The digits, in the order of DigitPlace.
        SimpleSevenSegment[] digits;

        // The timer's edit dialog while it is open.
        public EditDialog editDialog;

        // Set by Functions.OpenAlarmPopup: the alarm is postponed by five minutes.
        public bool Postpone;

        // True while Functions.ApplySettings re-renders this window.
        public bool ApplyingSettings;

        // The least move that Functions.LimitLocationToScreen writes.
        public double MinimumMove;

        public double dpiFactorX = 1.0;
        public double dpiFactorY = 1.0;

        // True while this timer's alarm message is open; set once it has been answered.
        public bool alarmPopup;
        public bool shownPopup;

        // The timers closed with Close.
        public static List<TimerWindow> ClosedTimerList = new List<TimerWindow>();

        public enum WhenPaused { NotPaused, Paused, Finished }

        public WhenPaused pauseStatus
        {
            // RESETED and COUNTING both map to NotPaused.
            get { return State == TimerState.PAUSED ? WhenPaused.Paused : State == TimerState.FINISHED ? WhenPaused.Finished : WhenPaused.NotPaused; }
        }

        // The hotkey that opens the timers, while it is enabled.
        public Key reopenHotkey
        {
            // Converts the stored virtual-key code into a WPF Key, or gives Key.None while the
            // hotkey is disabled.
            get { return Properties.Settings.Default.hk1Enabled ? KeyInterop.KeyFromVirtualKey(Properties.Settings.Default.hk1Key) : Key.None; }
        }

        /// <summary>
        /// Returns attribs as it is; unlike the TimerAttribs property, it stamps no time or
        /// geometry into it.
        /// </summary>
        public TimerAttribs Timer
        {
            get { return attribs; }
        }

        // What ChangeState set last.
        public TimerState State { get; private set; }

        // The mode the window runs in: Timer.Mode as it was at Init and at the last Reset.
        public TimerMode Mode { get; private set; }

        // The timer's set time.
        public TimeSpan Time
        {
            // Reads and writes the attributes directly, so a new set time takes effect in
            // CountDown on the next tick without a reset.
            get { return attribs.TimeSpan; }
            set { attribs.TimeSpan = value; }
        }

        /// <summary>
        /// Each one reads a fixed slot of WindowManager.KeyboardHooks on every access.
        /// </summary>
        public KeyboardHook Hook1 { get { return WindowManager.KeyboardHooks[0]; } }
        public KeyboardHook Hook2 { get { return WindowManager.KeyboardHooks[1]; } }
        public KeyboardHook Hook3 { get { return WindowManager.KeyboardHooks[2]; } }

        /// <summary>
        /// Unless cloned is true, the caller must call Init before the window loads.
        /// </summary>
        public TimerWindow(TimerAttribs att, bool cloned = false)
        {
            InitializeComponent();
            // The order must match DigitPlace, since showLED indexes this array with (int)place.
            digits = new SimpleSevenSegment[] { tenDays, singleDays, tenHours, singleHours, tenMinutes, singleMinutes, tenSeconds, singleSeconds, tenMilliseconds, singleMilliseconds };

            // The handle is created now, so the window is a tool window from its first showing.
            PinvokeFunctions.DisableAltTabVisibility(this);

            if (cloned)
                Init(att);
        }


        /// <summary>
        /// Initializing the timer window from given attributes
        /// </summary>
        /// <param name="att">Timer attributes</param>
        public void Init(TimerAttribs att)
        {
            attribs = att;
            // Mode stays fixed from here until Reset copies attribs.Mode again, so a changed mode
            // has no effect on a running timer.
            Mode = att.Mode;

            App app = (App)Application.Current;
            tickerInterval = app.Settings.refreshPeriod;
            fadeInterval = app.Settings.fadeInterval;

            // Created stopped; ResumeTimer starts it.
            ticker = new DispatcherTimer();
            ticker.Interval = TimeSpan.FromMilliseconds(tickerInterval);
            ticker.Tick += new EventHandler(ticker_Tick);

            // From here on, the location and size handlers record the geometry into attribs.
            initialized = true;
        }

        /// <summary>
        /// Initializing some stuff that has to be set once whole window has been initialized
        /// </summary>
        private void timerWindow_Loaded(object sender, RoutedEventArgs e)
        {
            App app = (App)Application.Current;
            fadeInterval = app.Settings.fadeInterval;

            // Needs attribs, so Init must already have run; the icon's tooltip is the title.
            BuildTrayIcon();
            ApplyAttributes();
            // This RESETED state does not last: the Reset below leaves the timer PAUSED.
            ChangeState(TimerState.RESETED);

            startTime = DateTime.Now;

            // A prefab timer gets an extra reset on its first load only, because the flag is
            // cleared right after.
            if (attribs.prefab)
            {
                Reset();
                attribs.prefab = false;
            }

            // Leaves the timer paused with its full time shown, the ticker stopped, and the start
            // stamp set to the never-started marker.
            Reset();

            // The rest of what the editor sets and timers.xml stores: title colour and font, border,
            // shown fields and info line; a timer saved hidden is hidden again.
            Functions.ApplySettings();
            if (attribs.Hide)
                ChangeHiddenState(true);

            // Replaces the context menu with the trial-expired menu.
            if (app.InvalidSerialFlag) 
                ShowWarning();
        }

        /// <summary>
        /// Resume timer
        /// </summary>
        private void ResumeTimer()
        {
            ticker.Start();
            // Adds the pause length back. Example: started at 10:00:00, paused at 10:00:30
            // (timeStamp), resumed at 10:01:00, so startTime becomes 10:00:30 and elapsed is still
            // 30 s. This must run before the next line overwrites timeStamp.
            startTime += DateTime.Now - attribs.timeStamp;
            attribs.timeStamp = DateTime.Now;
            ChangeState(TimerState.COUNTING);
        }

        public TimerAttribs TimerAttribs
        {
            get
            {
                // The getter has side effects: it stamps the current time and window geometry into
                // attribs before returning it.
                attribs.timeStamp = DateTime.Now;

                attribs.window_left = Left;
                attribs.window_top = Top;
                attribs.window_width = Width;
                attribs.window_height = Height;

                return attribs;
            }
            set
            {
                attribs = value;
            }
        }

        /// <summary>
        /// Apply loaded cofniguration to window appearance
        /// </summary>
        public void ApplyAttributes()
        {
            // grid
            // Setting Top moves the window, and Window_LocationChanged writes its place into the
            // attributes at once, so the saved left is read before.
            double left = attribs.window_left;
            Top = attribs.window_top;
            Left = left;
            Width = attribs.window_width;
            Height = attribs.window_height;

            titleLabel.Text = attribs.Title;
            // Any warning text set by SetTextLabel is cleared and hidden.
            warningLabel.Content = "";
            warningLabel.Visibility = Visibility.Hidden;

            // colors
            backgroundBrush = new SolidColorBrush(Color.FromArgb(255, attribs.BackgroundColor.R, attribs.BackgroundColor.G, attribs.BackgroundColor.B));
            // The segment background is the background colour at a third of each channel, e.g. R
            // 90, G 60, B 30 gives 30, 20, 10; alpha is forced to 255.
            inactiveBrush = new SolidColorBrush(Color.FromArgb(255, (byte)(attribs.BackgroundColor.R / 3), (byte)(attribs.BackgroundColor.G / 3), (byte)(attribs.BackgroundColor.B / 3)));
            // An opaque version of the digit colour. SetDigitsColor below replaces the field, but
            // the title and LED border keep this brush.
            foregroundBrush = new SolidColorBrush(Color.FromArgb(255, attribs.DigitsColor.R, attribs.DigitsColor.G, attribs.DigitsColor.B));

            border.Background = backgroundBrush;
            titleLabel.Foreground = foregroundBrush;

            ledGrid.Background = inactiveBrush;
            ledBorder.Background = foregroundBrush;

            fadeInterval = (App.Current as App).Settings.fadeInterval;
            // This is also the level that ChangeHiddenState fades back to when the window is
            // shown.
            Opacity = attribs.opacity;

            SetDigitsColor(attribs.DigitsColor);
            SetInactiveSegmentsColor(attribs.InactiveSegmentsColor);

            // Resets the captions and menu enabling only; the count itself is not reset here.
            ChangeState(TimerState.RESETED);

            hideMenuItem.IsChecked = attribs.Hide;
        }

        public void SetDigitsColor(Color color)
        {
            // One new brush, shared by every digit and delimiter.
            foregroundBrush = new SolidColorBrush(color);
            tenDays.Color = foregroundBrush;
            singleDays.Color = foregroundBrush;
            daysHoursDelimiter.Color = foregroundBrush;
            tenHours.Color = foregroundBrush;
            singleHours.Color = foregroundBrush;
            hoursMinutesDelimiter.Color = foregroundBrush;
            tenMinutes.Color = foregroundBrush;
            singleMinutes.Color = foregroundBrush;
            minutesSecondsDelimiter.Color = foregroundBrush;
            tenSeconds.Color = foregroundBrush;
            singleSeconds.Color = foregroundBrush;
            secondsMillisecondsDelimiter.Color = foregroundBrush;
            tenMilliseconds.Color = foregroundBrush;
            singleMilliseconds.Color = foregroundBrush;
        }

        public void SetInactiveSegmentsColor(Color color)
        {
            // Covers only the ten digits; the delimiters get no inactive colour here.
            foreach (SimpleSevenSegment digit in digits)
                digit.SegmentFillOff = color;
        }

        /// <summary>
        /// Hides the window or shows it again, fading over fadeInterval.
        /// </summary>
        public void ChangeHiddenState(bool hide)
        {
            // The flag is stored in attribs, so the hidden state stays with the timer.
            attribs.Hide = hide;
            hideMenuItem.IsChecked = hide;
            // Show comes before the fade, so the fade-in can be seen.
            if (!hide)
                Show();

            // Animates from the current opacity to 0, or to attribs.opacity, over fadeInterval ms.
            DoubleAnimation fade = new DoubleAnimation(hide ? 0 : attribs.opacity, new Duration(TimeSpan.FromMilliseconds(fadeInterval)));
            if (hide)
                fade.Completed += (obj, args) => Hide();
            BeginAnimation(OpacityProperty, fade);
        }

        public void SetTextLabel(string text, Color color)
        {
            // ApplyAttributes hides the label again.
            warningLabel.Content = text;
            warningLabel.Foreground = new SolidColorBrush(color);
            warningLabel.Visibility = Visibility.Visible;
        }

        public void SetTopmost()
        {
            Topmost = true;
        }

        /// <summary>
        /// Shows the time of day again, in the given digit colour.
        /// </summary>
        public void ResetClockHands(Color color)
        {
            // Redraws whatever ShownTime gives for the current Mode; that is the time of day only
            // in Clock mode.
            SetDigitsColor(color);
            UpdateDisplay();
        }

        public void showLED(DigitPlace place, int value)
        {
            // place selects the digit by its position in the digits array.
            digits[(int)place].DisplayChar(value);
        }

        public bool EditDialogOpen()
        {
            // Reports only whether the editDialog field is set.
            return editDialog != null;
        }

        internal void CloseNotifyIcon()
        {
            if (trayIcon != null)
                trayIcon.Dispose();
        }

        /// <summary>
        /// One tray icon per timer window, created in Loaded.
        /// </summary>
        System.Windows.Forms.NotifyIcon trayIcon = null;

        /// <summary>
        /// Creates tray icon
        /// </summary>
        private void BuildTrayIcon()
        {
            using (System.IO.Stream iconStream = new MemoryStream())
            {
                System.Drawing.Icon icon = Properties.Resources.icon16;

                // Saving the resource icon to a stream and loading it back gives the NotifyIcon an
                // Icon object of its own.
                icon.Save(iconStream);
                // Rewinds before reading back; otherwise the Icon constructor would find the
                // stream at its end.
                iconStream.Seek(0, System.IO.SeekOrigin.Begin);

                // The tooltip is the timer's title; NotifyIcon throws if the text is longer than
                // its length limit.
                trayIcon = new System.Windows.Forms.NotifyIcon
                {
                    Icon = new System.Drawing.Icon(iconStream),
                    Text = this.attribs.Title,
                    ContextMenuStrip = new Forms.ContextMenuStrip(),
                    Visible = true,
                };

                trayIcon.MouseClick += new Forms.MouseEventHandler(trayIcon_MouseClick);
                // The menu is filled again each time it opens.
                trayIcon.ContextMenuStrip.Opening += menu_Opening;
            }
        }

        /// <summary>
        /// Tray icon context menu
        /// </summary>
        private void menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((Forms.ContextMenuStrip)sender).Items.Clear();

            ((Forms.ContextMenuStrip)sender).Items.Add("Show All Timers", null, showAll_Click);
            ((Forms.ContextMenuStrip)sender).Items.Add("Hide All Timers", null, fade_Click);

            // The strip is empty until it is filled here, and WinForms cancels opening an empty
            // strip, so the flag is cleared.
            e.Cancel = false;
        }

        /// <summary>
        /// Tray icon context menu: Show all timers
        /// </summary>
        private void showAll_Click(object sender, EventArgs e)
        {
            // Takes every TimerWindow except MainWindow, so each tray icon acts on all timers, not
            // only its own.
            IEnumerable<Window> timers = Application.Current.Windows.OfType<Window>().Where(x => x is TimerWindow && !(x is MainWindow));

            foreach (TimerWindow timer in timers)
            {
                timer.ChangeHiddenState(false);
            }
        }

        /// <summary>
        /// Tray icon context menu: Fade out all timers
        /// </summary>
        private void fade_Click(object sender, EventArgs e)
        {
            IEnumerable<Window> timers = Application.Current.Windows.OfType<Window>().Where(x => x is TimerWindow && !(x is MainWindow));

            foreach (TimerWindow timer in timers)
            {
                timer.ChangeHiddenState(true);
            }
        }

        /// <summary>
        /// Tray icon: Mouse down event
        /// </summary>
        private void trayIcon_MouseClick(object sender, Forms.MouseEventArgs e)
        {
            
            // A left click hides this timer when it is shown and shows it when it is hidden; other
            // buttons do nothing here.
            if (!this.attribs.Hide && e.Button == Forms.MouseButtons.Left)
            {
                this.ChangeHiddenState(true);

                this.hideMenuItem.IsChecked = true;

                return;
            }

            if (e.Button == Forms.MouseButtons.Left)
            {
                this.ChangeHiddenState(false);

                this.hideMenuItem.IsChecked = false;
            }
        }

        /// <summary>
        /// Left button mouse down on timer window
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging needs the left Alt key held down, so plain clicks reach the window's
            // controls.
            if(Keyboard.IsKeyDown(Key.LeftAlt))
                DragMove();
        }

        /// <summary>
        /// Left button mouse up on timer window
        /// </summary>
        private void timerWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(timerWindow);

            // A release within 10 px of the left or top edge shows the corner buttons and the
            // resize grip.
            if (point.X <= 10 || point.Y <= 10)
            {
                buttons.Visibility = Visibility.Visible;
                if (ResizeMode == ResizeMode.NoResize)
                    ResizeMode = ResizeMode.CanResizeWithGrip;
            }
        }

        /// <summary>
        /// Mouse enter timer window
        /// </summary>
        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            buttons.Visibility = Visibility.Visible;
            // Only NoResize is changed, so any other resize mode set elsewhere is kept.
            if (ResizeMode == ResizeMode.NoResize)
                ResizeMode = ResizeMode.CanResizeWithGrip;
        }

        private void HideGripDelayed()
        {
            // A fresh one-shot timer for each mouse leave; each one checks one second later.
            DispatcherTimer timer = new DispatcherTimer();

            timer.Tick += (obj, args) =>
            {
                // Stopped first, so the check runs once.
                timer.Stop();

                bool entered = false;
                // The grip stays if the pointer is directly over any timer window or help window.
                foreach(Window win in Application.Current.Windows)
                    if (win is TimerWindow || win is HelpWindow)
                        if (win.IsMouseDirectlyOver)
                        {
                            entered = true;
                            break;
                        }

                // Only the grip is hidden; the corner buttons stay visible.
                if (!entered)
                    ResizeMode = ResizeMode.NoResize;
            };

            timer.Interval = new TimeSpan(0, 0, 0, 1);
            timer.Start();
        }
        /// <summary>
        /// Mouse move on timer window
        /// </summary>
        private void timerWindow_MouseMove(object sender, MouseEventArgs e)
        {
            // Moving over the window shows the buttons and grip again after a delayed hide.
            Window_MouseEnter(sender, e);
        }

        /// <summary>
        /// Mouse leave timer window
        /// </summary>
        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
            HideGripDelayed();
        }

        /// <summary>
        /// Window position on screen changed
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Before Init, attribs may not exist.
            if (!initialized) 
                return;

            // The place is kept in the attributes, which the saved timers store.
            attribs.window_left = Left;
            attribs.window_top = Top;

            // display left corner buttons
            buttons.Visibility = Visibility.Visible;

            // Pulls onto this window any other timer whose top-left corner is within 20 units of
            // it on both axes; e.g. a window at (100,100) pulls one at (115,90) to (100,100). The
            // moved window's own LocationChanged then runs in turn.
            IEnumerable<TimerWindow> timers = Application.Current.Windows.OfType<TimerWindow>().Where(x => x != this && Math.Abs(x.Top - Top) <= 20 && Math.Abs(x.Left - Left) <= 20);
            foreach (TimerWindow win in timers)
            {
                win.Left = Left;
                win.Top = Top;
            }
        }

        /// <summary>
        /// Resizing of the window: size changed
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Drops a pending relayout from an earlier size change; AdjustControlsOnResize starts
            // a new one.
            if (resizeTimer != null)
                resizeTimer.Stop();

            if (initialized)
            {
                attribs.window_width = Width;
                attribs.window_height = Height;
            }

            // Every other timer window takes this window's size and place, and its stack panel
            // takes the size of row 1 and column 1 of this window's grid.
            IEnumerable<Window> timers = Application.Current.Windows.OfType<Window>().Where(x => x is TimerWindow && !(x is MainWindow));
            foreach (TimerWindow win in timers)
            {
                if (win == sender)
                    continue;
                win.stackPanel.Height = grid.RowDefinitions[1].ActualHeight;
                win.stackPanel.Width = grid.ColumnDefinitions[1].ActualWidth;

                // The corner buttons' visibility is copied too.
                win.buttons.Visibility = buttons.Visibility;

                win.Width = Width;
                win.Height = Height;
                win.Top = Top;
                win.Left = Left;
            }

            AdjustControlsOnResize();
        }

        /// <summary>
        /// Resizing of the window: size adjustment
        /// </summary>
        private void AdjustControlsOnResize()
        {
            // Each call replaces resizeTimer; the 100 ms wait lets the new size settle before the
            // labels are measured.
            resizeTimer = new DispatcherTimer();
            resizeTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            resizeTimer.Tick += (obj, args) => 
            {
                stackPanel.UpdateLayout();

                labelGrid.UpdateLayout();
                foreach (Label label in labelGrid.Children.OfType<Label>())
                {
                    // Width plus height, divided by App.HSCALE, becomes the label's render width,
                    // but only when it exceeds 10; e.g. 60 + 40 = 100 is used only if 100 / HSCALE
                    // is above 10.
                    double val = (label.ActualWidth + label.ActualHeight) / App.HSCALE;
                    if (val > 10.0)
                        label.RenderSize = new Size(val, label.RenderSize.Height);
                }

                // Stopped inside the tick, so it runs once.
                resizeTimer.Stop();
            };
            resizeTimer.Start();

            // The other timers are laid out at once, without the delay.
            IEnumerable<Window> timers = Application.Current.Windows.OfType<Window>().Where(x => x is TimerWindow && !(x is MainWindow));
            foreach (TimerWindow win in timers)
            {
                if (win == this)
                    continue;

                win.stackPanel.UpdateLayout();
                            
                win.labelGrid.UpdateLayout();
                foreach (Label label in win.labelGrid.Children.OfType<Label>())
                {
                    double val = (label.ActualWidth + label.ActualHeight) / App.HSCALE;
                    if (val > 10.0)
                        label.RenderSize = new Size(val, label.RenderSize.Height);
                }
            }
        }

        /// <summary>
        /// Context menu of the window opened
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Keeps the check mark in step with a hidden state that was changed from the tray.
            hideMenuItem.IsChecked = attribs.Hide;
        }

        /// <summary>
        /// Context menu event: show options dialog
        /// </summary>
        private void mnuOptions(object sender, System.Windows.RoutedEventArgs e)
        {
            Functions.OpenEditDialog(this);
        }

        /// <summary>
        /// Context menu event: clone timer
        /// </summary>
        private void mnuClone(object sender, System.Windows.RoutedEventArgs e)
        {
            // The getter stamps the current time and window geometry into the attributes; the
            // clone gets its own copy of them.
            TimerAttribs att = this.TimerAttribs.Clone();
            // cloned = true runs Init in the constructor, since Loaded needs the attributes.
            TimerWindow win = new TimerWindow(att, true);
            win.Show();

            // The clone starts paused at its full time; startTime is not copied, so it does not
            // continue this timer's count.
            win.Reset();

            (App.Current as App).Settings.timerAttribsList.Add(att);

            foreach (Window w in Application.Current.Windows)
                if (w is MainWindow)
                {
                    (w as MainWindow).CollateTimers();
                }

            // Placed off this window's bottom-right corner.
            win.Left = this.Left + this.Width;
            win.Top = this.Top + this.Height;
        }

        /// <summary>
        /// Context menu event: set window hidden state
        /// </summary>
        private void mnuHide_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Returns early unless the click came from a ContextMenu, or from a MenuItem directly
            // inside one.
            ContextMenu menu = sender as ContextMenu;
            if (menu == null)
            {
                if (sender as MenuItem == null)
                    return;
                if ((sender as MenuItem).Parent as ContextMenu == null)
                    return;
                menu = (sender as MenuItem).Parent as ContextMenu;
            }

            // The item's check state after the click decides which way to go.
            if (hideMenuItem.IsChecked)
            {
                this.ChangeHiddenState(true);
            } else
            {
                this.ChangeHiddenState(false);
            }

            // Main windows refresh their list to show the new state.
            foreach (Window win in App.Current.Windows)
                if (win is MainWindow)
                    (win as MainWindow).CollateTimers();
        }

        /// <summary>
        /// Context menu event: close window
        /// </summary>
        private void mnuClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (App.Current as App).Settings.timerAttribsList.Remove(this.TimerAttribs);
            // The closed window is kept in the static list; its attributes leave the app's list
            // first, after the TimerAttribs getter stamps them.
            ClosedTimerList.Add(this);
            // Closing disposes the tray icon and, for a window titled JumboTimer, ends the app.
            Close();

            // Runs after Close, so the main window lists only the remaining timers.
            foreach (Window w in Application.Current.Windows)
                if (w is MainWindow)
                {
                    (w as MainWindow).CollateTimers();
                }
        }

        /// <summary>
        /// Context menu event: exit
        /// </summary>
        private void mnuExit_Click(object sender, RoutedEventArgs e)
        {
            Exit();
        }

        /// <summary>
        /// Save settings and quit
        /// </summary>
        private void Exit()
        {
            // Marks when the timer stopped, before everything is saved.
            if(initialized)
                attribs.timeStamp = DateTime.Now;

            if (trayIcon != null)
                trayIcon.Dispose();

            // Saves the timers and settings, closes every timer and ends the process.
            Functions.CloseAndExitAll();
        }

        /// <summary>
        /// Window closing event: dispose tray icon and quit
        /// </summary>
        private void timerWindow_Closing(object sender, CancelEventArgs e)
        {
            if (initialized)
                attribs.timeStamp = DateTime.Now;

            // The tray icon goes with the window.
            trayIcon.Dispose();
            
            // Only a window with this exact title and type ends the whole application when closed.
            // The exit runs once this window has closed: it closes every open timer, and a window
            // cannot be closed again while it is closing.
            if (this.Title == "JumboTimer" && this.GetType() == typeof(TimerWindow))
                Dispatcher.BeginInvoke(new Action(Exit));
        }

        /// <summary>
        /// Timer tick event: update display
        /// </summary>
        private void Tick()
        {
            // The scales are read on every tick, so a settings change takes effect at once.
            TimeSpan diff = ShownTime();
            double hscale = (App.Current as App).Settings.m_horizontalFontScale;
            double vscale = (App.Current as App).Settings.m_verticalFontScale;

            // Clamps the time to the limit so the display freezes at maxTime, or at zero when a
            // countdown runs out. Stopping the ticker here keeps this branch from running on every
            // later tick.
            if (diff > attribs.maxTime || diff < TimeSpan.Zero)
            {
                diff = diff < TimeSpan.Zero ? TimeSpan.Zero : attribs.maxTime;
                ticker.Stop();
                ChangeState(TimerState.FINISHED);

                // Finished stops the ticker and sets FINISHED again, then raises the alarm.
                Finished();
            }

            // Each field is split into tens and units, and milliseconds show hundreds and tens;
            // e.g. 1 day 02:03:04.567 shows 0 1, 0 2, 0 3, 0 4, 5 6.
            tenDays.DisplayChar(diff.Days / 10);
            tenDays.Sizing(hscale, vscale);
            singleDays.DisplayChar(diff.Days % 10);
            singleDays.Sizing(hscale, vscale);
            tenHours.DisplayChar(diff.Hours / 10);
            tenHours.Sizing(hscale, vscale);
            singleHours.DisplayChar(diff.Hours % 10);
            singleHours.Sizing(hscale, vscale);
            tenMinutes.DisplayChar(diff.Minutes / 10);
            tenMinutes.Sizing(hscale, vscale);
            singleMinutes.DisplayChar(diff.Minutes % 10);
            singleMinutes.Sizing(hscale, vscale);
            tenSeconds.DisplayChar(diff.Seconds / 10);
            tenSeconds.Sizing(hscale, vscale);
            singleSeconds.DisplayChar(diff.Seconds % 10);
            singleSeconds.Sizing(hscale, vscale);
            tenMilliseconds.DisplayChar(diff.Milliseconds / 100);
            tenMilliseconds.Sizing(hscale, vscale);
            singleMilliseconds.DisplayChar(diff.Milliseconds / 10 % 10);
            singleMilliseconds.Sizing(hscale, vscale);

            // The alarm is watched only when an alarm time is set.
            if(attribs.alarmStr != "")
                WatchAlarm();
        }

        /// <summary>
        /// What the display shows: the time left to Time in CountDown, the time elapsed in
        /// CountUp, the time of day in Clock.
        /// </summary>
        private TimeSpan ShownTime()
        {
            // Clock mode ignores startTime.
            if (Mode == TimerMode.Clock)
                return DateTime.Now.TimeOfDay;
            TimeSpan elapsed = DateTime.Now - startTime;
            // E.g. CountDown with Time 5:00 and 1:30 elapsed shows 3:30; Tick clamps a negative
            // result.
            return Mode == TimerMode.CountDown ? Time - elapsed : elapsed;
        }

        private void WatchAlarm() 
        {
            // A computed alarm inside this run (after startTime and before startTime + maxTime) is
            // only compared with now. Anything else, including the new DateTime(1) left by Reset,
            // is recomputed below.
            if (alarmTime > startTime && alarmTime < (startTime + attribs.maxTime))
            {
                if (alarmTime <= DateTime.Now)
                    Finished();
                return;
            }

            DateTime now = DateTime.Now;

            // A string that holds only a time of day parses as today's date; one that cannot be
            // parsed throws FormatException.
            DateTime target = DateTime.Parse(attribs.alarmStr);

            // Steps back one day at a time, at most 20 times, until the target falls before the
            // run's end.
            for (int i = 0; i < 20; i++)
            {
                if (target < startTime + attribs.maxTime)
                {
                    break;
                }
                    target = target.Subtract(new TimeSpan(1, 0, 0, 0));
            }

            // A target still in the future goes back one more day. Trace: start 09:00, maxTime 10
            // h, alarm 12:00. At 09:05 the target becomes yesterday 12:00, outside the run, so it
            // is recomputed each tick. From 12:00 on it stays today 12:00, inside the run, and the
            // next tick calls Finished.
            if (DateTime.Compare(target, now) > 0)
            {
                target = target.Subtract(new TimeSpan(1, 0, 0, 0));
            }

            alarmTime = target;
        }

        /// <summary>
        /// Raise timer finished event
        /// </summary>
        public void Finished()
        {
            // Stopped here too, because WatchAlarm calls this while the timer is counting.
            ticker.Stop();

            ChangeState(TimerState.FINISHED);

            // The list of open timers comes up beside the alarm, one popup at a time.
            if (Properties.Settings.Default.ShowOpenPopups)
            {
                // Only one AlarmPopup is kept: an open one refreshes its list; otherwise a new one
                // opens at DefaultAlarmPoint.
                AlarmPopup popup = Application.Current.Windows.OfType<AlarmPopup>().FirstOrDefault();
                if (popup != null)
                    popup.UpdateList();
                else
                    new AlarmPopup { Left = Properties.Settings.Default.DefaultAlarmPoint.X, Top = Properties.Settings.Default.DefaultAlarmPoint.Y }.Show();
            }

            // The sound rings while the message is open; postponing resets the timer, which
            // stops it.
            Functions.PlaySound(attribs);

            alarmPopup = true;
            // alarmPopup is true only while this call runs; shownPopup stays set until Reset.
            Functions.OpenAlarmPopup(this);
            alarmPopup = false;
            shownPopup = true;
        }

        /// <summary>
        /// Update ticker timespan
        /// </summary>
        private void UpdateTickTimeSpan()
        {
            // Applies tickerInterval to this ticker and copies it to every other timer window's
            // ticker.
            ticker.Interval = TimeSpan.FromMilliseconds(tickerInterval);

            IEnumerable<Window> list = Application.Current.Windows.OfType<Window>().Where(x => x is TimerWindow && !(x is MainWindow));
            foreach (TimerWindow win in list)
            {
                win.ticker.Interval = ticker.Interval;
            }
        }

        /// <summary>
        /// Reset timer: ends up in paused state
        /// </summary>
        public void Reset(bool stopPlayer =true)
        {
            ticker.Stop();

            // new DateTime(1) marks a timer that has not been started since the reset;
            // StartStopTimer checks for it.
            attribs.timeStamp = new DateTime(1);
            
            startTime = DateTime.Now;
            // Picks up a mode that was changed in the attributes since Init.
            Mode = attribs.Mode;
            shownPopup = false;

            // The same marker makes WatchAlarm compute the alarm again.
            alarmTime = new DateTime(1);

            ChangeState(TimerState.PAUSED);
            // Elapsed time is about zero here, so CountDown shows its full time and CountUp shows
            // zero.
            UpdateDisplay();

            // With stopPlayer false, a sound that is playing goes on.
            if (stopPlayer)
                (Application.Current as App).player.Stop();
        }

        /// <summary>
        /// Change timer state
        /// </summary>
        /// <param name="state">New timer state</param>
        private void ChangeState(TimerState state)
        {
            State = state;

            switch(state) {
                case TimerState.RESETED:
                    // StartStopTimer matches these label texts, so changing them changes its
                    // decisions.
                    infoLabel.Content = (App.Current as App).doNothingString;
                    startStopMenuItem.Header = "Start";
                    DisableResetButton(true);

                    ledGrid.Background = inactiveBrush;
                    break;

                case TimerState.PAUSED:
                    infoLabel.Content = "Paused";
                    startStopMenuItem.Header = "Start";
                    // Only PAUSED enables the start item; the other states leave it as it was.
                    DisableStartStopButton(false);
                    DisableResetButton(false);
                    break;

                case TimerState.COUNTING:
                    infoLabel.Content = "Counting";
                    startStopMenuItem.Header = "Pause";
                    DisableResetButton(true);

                    ledGrid.Background = inactiveBrush;
                    break;

                case TimerState.FINISHED:
                    infoLabel.Content = "Finished";
                    startStopMenuItem.Header = "Start";
                    DisableResetButton(false);
                    break;


            }
        }

        /// <summary>
        /// Update seven segment timer display
        /// </summary>
        public void UpdateDisplay()
        {
            // Draws the same way as Tick, but without the limit check, the finish or the alarm.
            TimeSpan diff = ShownTime();
            double hscale = (App.Current as App).Settings.m_horizontalFontScale;
            double vscale = (App.Current as App).Settings.m_verticalFontScale;

            tenDays.DisplayChar(diff.Days / 10);
            tenDays.Sizing(hscale, vscale);
            singleDays.DisplayChar(diff.Days % 10);
            singleDays.Sizing(hscale, vscale);
            tenHours.DisplayChar(diff.Hours / 10);
            tenHours.Sizing(hscale, vscale);
            singleHours.DisplayChar(diff.Hours % 10);
            singleHours.Sizing(hscale, vscale);
            tenMinutes.DisplayChar(diff.Minutes / 10);
            tenMinutes.Sizing(hscale, vscale);
            singleMinutes.DisplayChar(diff.Minutes % 10);
            singleMinutes.Sizing(hscale, vscale);
            tenSeconds.DisplayChar(diff.Seconds / 10);
            tenSeconds.Sizing(hscale, vscale);
            singleSeconds.DisplayChar(diff.Seconds % 10);
            singleSeconds.Sizing(hscale, vscale);
            tenMilliseconds.DisplayChar(diff.Milliseconds / 100);
            tenMilliseconds.Sizing(hscale, vscale);
            singleMilliseconds.DisplayChar(diff.Milliseconds / 10 % 10);
            singleMilliseconds.Sizing(hscale, vscale);
        }

        /// <summary>
        /// Reset button event
        /// </summary>
        private void reset_Click(object sender, RoutedEventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// Start/stop button event
        /// </summary>
        private void startStop_Click(object sender, RoutedEventArgs e)
        {
            StartStopTimer();
        }

        /// <summary>
        /// Start or stop timer
        /// </summary>
        public void StartStopTimer()
        {
            // Start is chosen from infoLabel's text: Paused, Finished, or the reset text.
            if (infoLabel.Content.ToString() == "Paused" || infoLabel.Content.ToString() == "Finished" || 
                infoLabel.Content.ToString() == (App.Current as App).doNothingString)
            {//going to start

                // After a Reset, the start is measured from now, so ResumeTimer's shift is zero.
                if(attribs.timeStamp == new DateTime(1))
                {
                    startTime = DateTime.Now;
                    attribs.timeStamp = DateTime.Now;
                }

                ResumeTimer();
                return;
            }

            if(infoLabel.Content.ToString() == "Counting")
            {//going to stop
                // Pausing stamps the pause instant that ResumeTimer later measures from, and stops
                // the sound.
                ticker.Stop();
                attribs.timeStamp = DateTime.Now;
                ChangeState(TimerState.PAUSED);
                (Application.Current as App).player.Stop();
                return;
            }
        }

        /// <summary>
        /// Disable start/stop button
        /// </summary>
        public void DisableStartStopButton(bool disable)
        {
            // Sets IsEnabled to the opposite of disable.
            if(disable)
                startStopMenuItem.IsEnabled = false;
            else
                startStopMenuItem.IsEnabled = true;
        }

        /// <summary>
        /// Disable reset button
        /// </summary>
        public void DisableResetButton(bool disable)
        {
            if (disable)
                resetMenuItem.IsEnabled = false;
            else
                resetMenuItem.IsEnabled = true;
        }
        
        internal void ShowWarning() {
            // The message box is modal, so the title and menu change only after it is dismissed.
            MessageBox.Show(
                "The trial period for JumboTimer Manowar has ended. " +
                "Please purchase a license via the \"Order JumboTimer Premium\" entry in the timer's context menu, " +
                "and then activate it via the \"Activate Premium Version\" item.", "Trial period expired!");

            titleLabel.Text = "Trial period expired!";
            titleLabel.Foreground = new SolidColorBrush(Colors.Red);

            // The whole context menu is replaced, so from then on this window offers only order,
            // activate and exit.
            ContextMenu menu = new ContextMenu();

            MenuItem orderItem = new MenuItem();
            orderItem.Header = "Order JumboTimer Premium";
            orderItem.Name = "buyMenuItem";
            orderItem.Click += mnuBuy_Click;

            MenuItem activateItem = new MenuItem();
            activateItem.Header = "Activate Premium Version";
            activateItem.Name = "activateMenuItem";
            activateItem.Click += mnuActivate_Click;

            MenuItem exitItem = new MenuItem();
            exitItem.Header = "Exit";
            exitItem.Name = "closeMenuItem";
            exitItem.Click += mnuExit_Click;

            menu.Items.Add(orderItem);
            menu.Items.Add(activateItem);
            menu.Items.Add(new Separator());
            menu.Items.Add(exitItem);

            this.ContextMenu = menu;
        }

        private void resetWarning() { 
            
        }

        //show help
        private void mnuHelp_Click(object sender, RoutedEventArgs e)
        {
            // Help opens to the right of the window, two window heights below its top.
            HelpWindow help = new HelpWindow();
            help.Left = this.Left + this.Width;
            help.Top = this.Top + 2 * this.Height;
            help.Show();
        }

        //show info
        private void mnuInfo_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow info = new AboutWindow();
            info.Left = this.Left + this.Width;
            info.Top = this.Top + this.Height;
            // Modal: blocks until the window is closed.
            info.ShowDialog();
        }

        /// <summary>
        /// Order license via Paypal
        /// </summary>
        private void mnuBuy_Click(object sender, RoutedEventArgs e)
        {
            (Application.Current as App).ManowarWrapper.OpenPayalPage(this);
        }

        /// <summary>
        /// Show Game Assist window
        /// </summary>
        private void mnuActivate_Click(object sender, RoutedEventArgs e)
        {
            // A modal activation window that is given this timer window through its timerWindow
            // field.
            GameAssistWindow gameAssistWindow = new GameAssistWindow();
            gameAssistWindow.Left = this.Left + this.Width;
            gameAssistWindow.Top = this.Top + this.Height;
            gameAssistWindow.timerWindow = this;
            gameAssistWindow.ShowDialog();
        }

        /// <summary>
        /// Remove trial version items from the context menu
        /// </summary>
        internal void RemoveTrialItems()
        {
            // The null checks allow these items to be absent; they are collapsed and disabled
            // rather than removed.
            MenuItem buyItem = buyMenuItem;
            if (buyItem != null)
            {
                buyItem.Visibility = Visibility.Collapsed;
                buyItem.IsEnabled = false;
            }

            MenuItem activateItem = activateMenuItem;
            if (activateItem != null)
            {
                activateItem.Visibility = Visibility.Collapsed;
                activateItem.IsEnabled = false;
            }
        }

        private void ticker_Tick(object obj, EventArgs args)
        {
            // Passes the DispatcherTimer event on to Tick.
            Tick();
        }
    }
}
