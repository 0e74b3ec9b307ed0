using System.Windows.Controls;

//---------------------------------------------------------------------------

namespace JumboTimer
{
  public partial class AlarmEntry : UserControl
  {
    /// <summary>
    /// Shows the timer's mode, its time (the alarm time of a clock), its title and its message.
    /// </summary>
    public AlarmEntry(TimerWindow tw)
    {
      this.InitializeComponent();
      this.modeLabel.Content = tw.Mode;
      this.timeLabel.Content = tw.Mode == TimerMode.Clock ? tw.Timer.alarmStr : tw.Time.ToString();
      this.messageTitle.Text = tw.Timer.Title;
      this.messageText.Text = tw.Timer.PopupText;
    }
  }
}
