using System.Linq;
using System.Windows;

namespace JumboTimer
{
    /// <summary>
    /// The first timer. It keeps the settings' list of timer attributes in step with the open
    /// timer windows.
    /// </summary>
    public class MainWindow : TimerWindow
    {
        public MainWindow(TimerAttribs att) : base(att)
        {
        }

        /// <summary>
        /// Re-collects the attributes of the open timers, in their order.
        /// </summary>
        public void CollateTimers()
        {
            ((App)Application.Current).Settings.timerAttribsList = WindowManager.Windows.Select(w => w.Timer).ToList();
        }
    }
}
