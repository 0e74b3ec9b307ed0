using System.Windows;

namespace JumboTimer
{
    /// <summary>
    /// Activates the premium version with a serial, which the licence service checks.
    /// </summary>
    public partial class GameAssistWindow : Window
    {
        // The timer whose trial entries go once the licence is accepted.
        public TimerWindow timerWindow;

        public GameAssistWindow()
        {
            InitializeComponent();
        }

        private void activateButton_Click(object sender, RoutedEventArgs e)
        {
            string serial = serialTextBox.Text.Trim();
            if (serial == "")
            {
                resultText.Text = "Please enter your serial number.";
                return;
            }

            if (!(Application.Current as App).ManowarWrapper.Activate(serial))
            {
                resultText.Text = "This serial number was not accepted.";
                return;
            }

            if (timerWindow != null)
                timerWindow.RemoveTrialItems();
            Close();
        }
    }
}
