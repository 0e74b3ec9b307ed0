/*
 * Shows a red-bordered window that lists paused timers, then fades out and closes on request.
 * Loading paints the border and builds the list from WindowManager.Windows and
 * TimerWindow.ClosedTimerList, and Window_ActivationChanged repaints the border. Dragging saves
 * the position and closing clears ShowOpenPopups, both in Properties.Settings.Default; that same
 * setting decides whether open timers are listed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

//---------------------------------------------------------------------------

namespace JumboTimer
{
  public partial class AlarmPopup : Window
  {
    public AlarmPopup() => this.InitializeComponent();

    /// <summary>
    /// An active window gets the darker start colour, so the gradient (angle 90, running top to
    /// bottom) shows whether the popup has focus.
    /// </summary>
    private void ToggleBorderColor()
    {
      if (this.IsActive)
        this.border.Fill = new System.Windows.Media.LinearGradientBrush((System.Windows.Media.Color) System.Windows.Media.ColorConverter.ConvertFromString("#AA0000"), (System.Windows.Media.Color) System.Windows.Media.ColorConverter.ConvertFromString("#FF0000"), 90.0);
      else
        this.border.Fill = new System.Windows.Media.LinearGradientBrush((System.Windows.Media.Color) System.Windows.Media.ColorConverter.ConvertFromString("#CC0000"), (System.Windows.Media.Color) System.Windows.Media.ColorConverter.ConvertFromString("#FF0000"), 90.0);
    }

    private void alarmPopup_Loaded(object sender, RoutedEventArgs e)
    {
      this.ToggleBorderColor();
      this.UpdateList();
    }

    public void UpdateList()
    {
      // The panel is cleared first, so repeated calls rebuild the list rather than append
      // duplicates.
      this.stackPanel.Children.Clear();
      if (Properties.Settings.Default.ShowOpenPopups)
      {
        foreach (TimerWindow timerWindow in WindowManager.Windows)
        {
          // An open timer is listed only when it is paused and neither shownPopup nor alarmPopup
          // is set.
          if (timerWindow.pauseStatus != TimerWindow.WhenPaused.NotPaused && !timerWindow.shownPopup && !timerWindow.alarmPopup)
          {
            AlarmEntry child = new AlarmEntry(timerWindow);
            child.Margin = new Thickness(0.0, 1.0, 0.0, 1.0);
            this.stackPanel.Children.Add(child);
          }
        }
      }
      // Closed timers are listed whatever ShowOpenPopups says, but only when paused and given a
      // reopen hotkey; each is sized 10 units narrower than the panel.
      foreach (TimerWindow closedTimer in TimerWindow.ClosedTimerList)
      {
        if (closedTimer.pauseStatus != TimerWindow.WhenPaused.NotPaused && closedTimer.reopenHotkey != System.Windows.Input.Key.None)
        {
          AlarmEntry child = new AlarmEntry(closedTimer);
          child.Width = Convert.ToInt32(this.stackPanel.Width) - 10;
          child.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
          child.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
          this.stackPanel.Children.Add(child);
        }
      }
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      this.FadeOutAndClose();
    }

    public void FadeOutAndClose()
    {
      // Close runs only when the half-second fade to zero opacity completes, and closing raises
      // alarmPopup_Closing.
      DoubleAnimation animation = new DoubleAnimation(0.0, new Duration(TimeSpan.FromSeconds(0.5)));
      animation.Completed += (s, args) => this.Close();
      this.BeginAnimation(UIElement.OpacityProperty, animation);
    }

    private void alarmPopup_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // DragMove returns once the button is released, so the saved position is where the drag
      // ended.
      this.DragMove();
      Properties.Settings.Default.DefaultAlarmPoint = new Point(this.Left, this.Top);
      Properties.Settings.Default.Save();
    }

    private void alarmPopup_Closing(object sender, CancelEventArgs e)
    {
      // With ShowOpenPopups false, later UpdateList calls skip open timers until the setting is
      // set again.
      Properties.Settings.Default.ShowOpenPopups = false;
      Properties.Settings.Default.ClosedPopup = true;
      Properties.Settings.Default.Save();
    }

    private void Window_ActivationChanged(object obj, EventArgs args)
    {
      this.ToggleBorderColor();
    }
  }
}
