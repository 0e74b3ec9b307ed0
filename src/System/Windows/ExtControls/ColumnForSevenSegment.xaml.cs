/*
 * Sets the fill, outline and visibility of two dots, upperDot and lowerDot, always both at once;
 * hiding or showing them also changes the row span of gridColumnForSevenSegment.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

//---------------------------------------------------------------------------

namespace System.Windows.ExtControls
{
  public partial class ColumnForSevenSegment : UserControl
  {
    public ColumnForSevenSegment() =>
    this.InitializeComponent();

    public SolidColorBrush Color
    {
      get
      {
        return null;
      }
      set
      {
        this.upperDot.Fill = value;
        this.lowerDot.Fill = value;
      }
    }

    public SolidColorBrush StrokeBrush
    {
      get
      {
        return null;
      }
      set
      {
        this.upperDot.Stroke = value;
        this.lowerDot.Stroke = value;
      }
    }

    public bool SingleDot
    {
      get
      {
        return true;
      }
      set
      {
        // Returns early when the dots are already in the requested state, judged by upperDot
        // alone.
        if (value == (this.upperDot.Visibility == Visibility.Collapsed))
          return;
        if (value)
        {
          this.upperDot.Visibility = Visibility.Collapsed;
          this.lowerDot.Visibility = Visibility.Collapsed;
        }
        else
        {
          this.upperDot.Visibility = Visibility.Visible;
          this.lowerDot.Visibility = Visibility.Visible;
        }
        if (DesignerProperties.GetIsInDesignMode(this))
          return;
        // Outside the designer, the grid spans 2 rows while the dots show and 4 while they are
        // collapsed.
        if (this.upperDot.Visibility == Visibility.Visible)
          Grid.SetRowSpan(this.gridColumnForSevenSegment, 2);
        else
          Grid.SetRowSpan(this.gridColumnForSevenSegment, 4);
      }
    }
  }
}
