/*
 * Draws one seven-segment character as seven polygons on a canvas, driven by four dependency
 * properties. Changing the character decodes its low seven bits into _segmentFlags and repaints;
 * changing a colour repaints with the current flags; a size change recomputes the segment width
 * from the rendered height. DisplayChar feeds digits through the DigitSegments table, and Sizing
 * scales the fixed 120 x 200 drawing box. The constructor applies no colours, so the segments stay
 * unpainted until one of these properties changes.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

//---------------------------------------------------------------------------

namespace System.Windows.ExtControls
{
  public partial class SimpleSevenSegment : UserControl
  {
    public const string CLASS_NAME = "SimpleSevenSegment";
    public static int MINIMUM_PADDING_X;
    /// <summary>
    /// Subtracted from the rendered height before the second division in UpdateSegmentGeometry.
    /// </summary>
    public static int MINIMUM_PADDING_Y;
    /// <summary>
    /// The floor on segment width: UpdateSegmentGeometry never passes a smaller width to
    /// Segment7Renderer.
    /// </summary>
    public static int MINIMUM_SEGMENT_SIZE;
    public static readonly DependencyProperty SegmentStrokeProperty;
    public static readonly DependencyProperty SegmentFillOnProperty;
    public static readonly DependencyProperty SegmentFillOffProperty;
    public static readonly DependencyProperty DisplayCharacterProperty;
    /// <summary>
    /// One polygon per segment; the number in each name is the segment index passed to
    /// Segment7Renderer, the flag in _segmentFlags and the bit tested in UpdateSegmentCharacter.
    /// </summary>
    private Polygon _segment0;
    private Polygon _segment1;
    private Polygon _segment2;
    private Polygon _segment3;
    private Polygon _segment4;
    private Polygon _segment5;
    private Polygon _segment6;
    /// <summary>
    /// The fixed drawing box, 120 wide and 200 high, set in CreateSegments and multiplied by the
    /// scales in Sizing.
    /// </summary>
    private int _segmentCharacterWidth;
    private int _segmentCharacterHeight;
    /// <summary>
    /// A mutable struct held in a field, so Set and the flag assignments change the field itself;
    /// all flags start false.
    /// </summary>
    private SimpleSevenSegment.SegmentFlags _segmentFlags;
    // Segment bits of the digits 0 to 9: bit 0 is the top segment, then clockwise, bit 6 the middle.
    private static readonly int[] DigitSegments = new int[10] { 0x3F, 0x06, 0x5B, 0x4F, 0x66, 0x6D, 0x7D, 0x07, 0x7F, 0x6F };

    /// <summary>
    /// Runs once for the type before any instance. Every colour property calls ColorInfoChanged
    /// when it changes, DisplayCharacter calls CharacterChanged, and AffectsRender makes each
    /// change invalidate rendering.
    /// </summary>
    static SimpleSevenSegment()
    {
      SimpleSevenSegment.MINIMUM_PADDING_X = 10;
      SimpleSevenSegment.MINIMUM_PADDING_Y = 4;
      SimpleSevenSegment.MINIMUM_SEGMENT_SIZE = 10;
      SimpleSevenSegment.SegmentStrokeProperty = DependencyProperty.Register("SegmentStroke", typeof (Color), typeof (SimpleSevenSegment), new FrameworkPropertyMetadata((Color) ColorConverter.ConvertFromString("#AAAAAA"), FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(SimpleSevenSegment.ColorInfoChanged)));
      SimpleSevenSegment.SegmentFillOnProperty = DependencyProperty.Register("SegmentFillOn", typeof (Color), typeof (SimpleSevenSegment), new FrameworkPropertyMetadata((Color) ColorConverter.ConvertFromString("#000000"), FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(SimpleSevenSegment.ColorInfoChanged)));
      SimpleSevenSegment.SegmentFillOffProperty = DependencyProperty.Register("SegmentFillOff", typeof (Color), typeof (SimpleSevenSegment), new FrameworkPropertyMetadata((Color) ColorConverter.ConvertFromString("#CCCCCC"), FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(SimpleSevenSegment.ColorInfoChanged)));
      SimpleSevenSegment.DisplayCharacterProperty = DependencyProperty.Register(nameof (DisplayCharacter), typeof (char), typeof (SimpleSevenSegment), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(SimpleSevenSegment.CharacterChanged)));
    }

    public SimpleSevenSegment()
    {
      // InitializeComponent must run first because it creates canvasSimpleSevenSegment, which
      // CreateSegments fills.
      this.InitializeComponent();
      this.CreateSegments();
    }

    private void CreateSegments()
    {
      this._segmentCharacterWidth = 120;
      this._segmentCharacterHeight = 200;
      this._segment0 = new Polygon();
      this._segment1 = new Polygon();
      this._segment2 = new Polygon();
      this._segment3 = new Polygon();
      this._segment4 = new Polygon();
      this._segment5 = new Polygon();
      this._segment6 = new Polygon();
      this._segment0.ClipToBounds = false;
      this._segment1.ClipToBounds = false;
      this._segment2.ClipToBounds = false;
      this._segment3.ClipToBounds = false;
      this._segment4.ClipToBounds = false;
      this._segment5.ClipToBounds = false;
      this._segment6.ClipToBounds = false;
      // The order of adding sets the z-order: later segments draw over earlier ones where they
      // overlap.
      this.canvasSimpleSevenSegment.Children.Add(this._segment0);
      this.canvasSimpleSevenSegment.Children.Add(this._segment1);
      this.canvasSimpleSevenSegment.Children.Add(this._segment2);
      this.canvasSimpleSevenSegment.Children.Add(this._segment3);
      this.canvasSimpleSevenSegment.Children.Add(this._segment4);
      this.canvasSimpleSevenSegment.Children.Add(this._segment5);
      this.canvasSimpleSevenSegment.Children.Add(this._segment6);
    }

    [Description("The segment's outline stroke bush.")]
    [Category("Appearence")]
    [Bindable(true)]
    [Browsable(true)]
    public Color SegmentStroke
    {
      get
      {
        return (Color) this.GetValue(SimpleSevenSegment.SegmentStrokeProperty);
      }
      set
      {
        this.SetValue(SimpleSevenSegment.SegmentStrokeProperty, value);
      }
    }

    [Bindable(true)]
    [Browsable(true)]
    [Description("The segment's fill bush for on segments.")]
    [Category("Appearence")]
    public Color SegmentFillOn
    {
      get
      {
        return (Color) this.GetValue(SimpleSevenSegment.SegmentFillOnProperty);
      }
      set
      {
        this.SetValue(SimpleSevenSegment.SegmentFillOnProperty, value);
      }
    }

    [Bindable(true)]
    [Browsable(true)]
    [Category("Appearence")]
    [Description("The segment's fill bush for off segments.")]
    public Color SegmentFillOff
    {
      get
      {
        return (Color) this.GetValue(SimpleSevenSegment.SegmentFillOffProperty);
      }
      set
      {
        this.SetValue(SimpleSevenSegment.SegmentFillOffProperty, value);
      }
    }

    [Description("The character to display.")]
    [Category("Appearence")]
    [Bindable(true)]
    [Browsable(true)]
    public char DisplayCharacter
    {
      get
      {
        return (char) this.GetValue(SimpleSevenSegment.DisplayCharacterProperty);
      }
      set
      {
        this.SetValue(SimpleSevenSegment.DisplayCharacterProperty, value);
      }
    }

    /// <summary>
    /// The callbacks are registered only for this type, so the cast always yields a
    /// SimpleSevenSegment.
    /// </summary>
    private static void ColorInfoChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      (obj as SimpleSevenSegment).UpdateSegmentColors();
    }

    /// <summary>
    /// Every change of character rebuilds the flags and repaints the segments.
    /// </summary>
    private static void CharacterChanged(
      DependencyObject obj,
      DependencyPropertyChangedEventArgs e)
    {
      (obj as SimpleSevenSegment).UpdateSegmentCharacter();
    }

    private void HandleSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Segment width depends on the rendered height, so every resize recomputes all seven shapes.
      this.UpdateSegmentGeometry();
    }

    private void UpdateSegmentGeometry()
    {
      // Height 450 gives 2 steps and width 20, and height 2000 gives 10 steps and width 100.
      // Height 150 gives 0 steps both before and after subtracting the padding, so the width stays
      // at 10.
      int height = MathUtils.RoundDoubleToInt(this.RenderSize.Height);
      int steps = height / 200;
      int widthOfSegment = SimpleSevenSegment.MINIMUM_SEGMENT_SIZE;
      if (steps < 1)
        steps = (height - SimpleSevenSegment.MINIMUM_PADDING_Y) / 200;
      if (steps >= 1)
      {
        widthOfSegment = steps * 10;
        if (widthOfSegment < SimpleSevenSegment.MINIMUM_SEGMENT_SIZE)
          widthOfSegment = SimpleSevenSegment.MINIMUM_SEGMENT_SIZE;
      }
      // Each polygon's shape comes from Segment7Renderer, given its segment index and the computed
      // width.
      Segment7Renderer.SetSegmentGeometry(this._segment0, 0, widthOfSegment);
      Segment7Renderer.SetSegmentGeometry(this._segment1, 1, widthOfSegment);
      Segment7Renderer.SetSegmentGeometry(this._segment2, 2, widthOfSegment);
      Segment7Renderer.SetSegmentGeometry(this._segment3, 3, widthOfSegment);
      Segment7Renderer.SetSegmentGeometry(this._segment4, 4, widthOfSegment);
      Segment7Renderer.SetSegmentGeometry(this._segment5, 5, widthOfSegment);
      Segment7Renderer.SetSegmentGeometry(this._segment6, 6, widthOfSegment);
    }

    private void UpdateSegmentCharacter()
    {
      // A space lights all seven segments instead of being decoded as bits.
      if (this.DisplayCharacter == ' ')
      {
        this._segmentFlags.Set(true, true, true, true, true, true, true);
      }
      else
      {
        // Otherwise only the low seven bits of the character code count: a character with code 3
        // turns on Segment0 and Segment1 and leaves the rest off, and bits from 128 up are
        // ignored.
        this._segmentFlags.Segment0 = (this.DisplayCharacter & 1) != 0;
        this._segmentFlags.Segment1 = (this.DisplayCharacter & 2) != 0;
        this._segmentFlags.Segment2 = (this.DisplayCharacter & 4) != 0;
        this._segmentFlags.Segment3 = (this.DisplayCharacter & 8) != 0;
        this._segmentFlags.Segment4 = (this.DisplayCharacter & 16) != 0;
        this._segmentFlags.Segment5 = (this.DisplayCharacter & 32) != 0;
        this._segmentFlags.Segment6 = (this.DisplayCharacter & 64) != 0;
      }
      // Colours are reapplied here because each segment's fill follows the flags just computed.
      this.UpdateSegmentColors();
    }

    /// <summary>
    /// Fresh brushes are created on every call. Each segment is filled with the on colour when its
    /// own flag is set and with the off colour otherwise.
    /// </summary>
    private void UpdateSegmentColors()
    {
      // The colours are read once, so all seven segments use the same values.
      Color segmentStroke = this.SegmentStroke;
      Color segmentFillOn = this.SegmentFillOn;
      Color segmentFillOff = this.SegmentFillOff;
      this._segment0.Stroke = new SolidColorBrush(segmentStroke);
      this._segment1.Stroke = new SolidColorBrush(segmentStroke);
      this._segment2.Stroke = new SolidColorBrush(segmentStroke);
      this._segment3.Stroke = new SolidColorBrush(segmentStroke);
      this._segment4.Stroke = new SolidColorBrush(segmentStroke);
      this._segment5.Stroke = new SolidColorBrush(segmentStroke);
      this._segment6.Stroke = new SolidColorBrush(segmentStroke);
      this._segment0.Fill = new SolidColorBrush(this._segmentFlags.Segment0 ? segmentFillOn : segmentFillOff);
      this._segment1.Fill = new SolidColorBrush(this._segmentFlags.Segment1 ? segmentFillOn : segmentFillOff);
      this._segment2.Fill = new SolidColorBrush(this._segmentFlags.Segment2 ? segmentFillOn : segmentFillOff);
      this._segment3.Fill = new SolidColorBrush(this._segmentFlags.Segment3 ? segmentFillOn : segmentFillOff);
      this._segment4.Fill = new SolidColorBrush(this._segmentFlags.Segment4 ? segmentFillOn : segmentFillOff);
      this._segment5.Fill = new SolidColorBrush(this._segmentFlags.Segment5 ? segmentFillOn : segmentFillOff);
      this._segment6.Fill = new SolidColorBrush(this._segmentFlags.Segment6 ? segmentFillOn : segmentFillOff);
    }

    /// <summary>
    /// Shows a digit from 0 to 9: its character carries the digit's segment bits (see
    /// UpdateSegmentCharacter).
    /// </summary>
    public void DisplayChar(int digit)
    {
      // digit must be 0 to 9; any other value throws IndexOutOfRangeException. The table value
      // becomes the character whose bits UpdateSegmentCharacter decodes, through the
      // DisplayCharacter change callback.
      this.DisplayCharacter = (char) SimpleSevenSegment.DigitSegments[digit];
    }

    /// <summary>
    /// Sizes the control to the 120 x 200 character box times the scales; the segments, drawn in
    /// that box, are scaled with it.
    /// </summary>
    public void Sizing(double horizontalScale, double verticalScale)
    {
      // For example, scales 0.5 and 0.25 give a 60 x 50 control, and the render transform shrinks
      // the 120 x 200 drawing to match.
      this.Width = this._segmentCharacterWidth * horizontalScale;
      this.Height = this._segmentCharacterHeight * verticalScale;
      this.canvasSimpleSevenSegment.RenderTransform = new ScaleTransform(horizontalScale, verticalScale);
    }

    /// <summary>
    /// The on-segment fill, as a brush.
    /// </summary>
    public SolidColorBrush Color
    {
      get
      {
        // A new brush is built on every get, so changing the returned brush does not affect the
        // control.
        return new SolidColorBrush(this.SegmentFillOn);
      }
      set
      {
        // Only the brush's colour is kept, not the brush itself; a null value throws
        // NullReferenceException.
        this.SegmentFillOn = value.Color;
      }
    }

    /// <summary>
    /// Holds one on/off flag per segment, numbered like the _segment fields.
    /// </summary>
    private struct SegmentFlags
    {
      public bool Segment0;
      public bool Segment1;
      public bool Segment2;
      public bool Segment3;
      public bool Segment4;
      public bool Segment5;
      public bool Segment6;

      /// <summary>
      /// Sets all seven flags at once, in segment order.
      /// </summary>
      public void Set(
        bool segment0,
        bool segment1,
        bool segment2,
        bool segment3,
        bool segment4,
        bool segment5,
        bool segment6)
      {
        this.Segment0 = segment0;
        this.Segment1 = segment1;
        this.Segment2 = segment2;
        this.Segment3 = segment3;
        this.Segment4 = segment4;
        this.Segment5 = segment5;
        this.Segment6 = segment6;
      }
    }
  }
}
