using System.Windows.Controls;

//---------------------------------------------------------------------------

namespace JumboTimer
{
  public partial class AlarmEntry : UserControl
  {
    /// <summary>
    /// The timer argument is accepted but not stored, so entries show no timer-specific content
    /// from this constructor.
    /// </summary>
    public AlarmEntry(TimerWindow tw) => this.InitializeComponent();
  }
}
