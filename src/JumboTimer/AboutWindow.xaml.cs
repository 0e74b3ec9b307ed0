using System.Reflection;
using System.Windows;

namespace JumboTimer
{
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            versionText.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
