using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Manowar;

namespace JumboTimer
{
    /// <summary>
    /// The application: the settings store, the licence check, the alarm player, and the start that
    /// opens the saved timers.
    /// </summary>
    public partial class App : Application
    {
        // Divisor for the label widths computed when a timer window is resized.
        public const int HSCALE = 2;

        internal JumboTimer.Properties.Settings Settings
        {
            get { return JumboTimer.Properties.Settings.Default; }
        }

        public bool InvalidSerialFlag;

        // Info text of a timer that has been reset.
        public string doNothingString = "Ready";

        // The alarm sound; Reset and Pause stop it.
        public MediaPlayer player = new MediaPlayer();

        public ManowarWrapper ManowarWrapper = new ManowarWrapper();

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Settings.Reload();
            InvalidSerialFlag = !ManowarWrapper.IsLicensed();

            List<TimerAttribs> timers = TimerAttribs.Load(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Jumbo Timer", "timers.xml"));
            if (timers.Count == 0)
                timers.Add(Functions.DefaultTimerAttribs());

            // The first timer is the main window; the others are plain timer windows.
            for (int i = 0; i < timers.Count; i++)
            {
                TimerWindow window = i == 0 ? new MainWindow(timers[i]) : new TimerWindow(timers[i]);
                if (i == 0)
                    MainWindow = window;
                window.Init(timers[i]);
                window.Show();
            }
            ((MainWindow)MainWindow).CollateTimers();

            Functions.RegisterHotkeys(true);
            Functions.RegisterHotkey(WindowManager.KeyboardHooks[0], (uint)Settings.hk1Key, (uint)Settings.hk1Modifiers, Settings.hk1Enabled);
            Functions.RegisterHotkey(WindowManager.KeyboardHooks[1], (uint)Settings.hk2Key, (uint)Settings.hk2Modifiers, Settings.hk2Enabled);
            Functions.RegisterHotkey(WindowManager.KeyboardHooks[2], (uint)Settings.hk3Key, (uint)Settings.hk3Modifiers, Settings.hk3Enabled);

            WindowManager.privateFonts = new PrivateFontCollection();
            foreach (string font in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fonts")))
                WindowManager.privateFonts.AddFontFile(font);
        }
    }
}
