using System.Windows.Media;
using System.Windows.Shapes;

//---------------------------------------------------------------------------

namespace System.Windows.ExtControls
{
  /// <summary>
  /// Segment outlines in the 120 x 200 character box of SimpleSevenSegment. Index 0 is the top
  /// segment, then clockwise: 1 upper right, 2 lower right, 3 bottom, 4 lower left, 5 upper left;
  /// 6 is the middle one.
  /// </summary>
  public static class Segment7Renderer
  {
    private const double Left = 10.0;
    private const double Right = 110.0;
    private const double Top = 4.0;
    private const double Bottom = 196.0;
    private const double Middle = 100.0;

    public static void SetSegmentGeometry(Polygon polygon, int index, int widthOfSegment)
    {
      double half = widthOfSegment / 2.0;
      switch (index)
      {
        case 0:
          polygon.Points = Horizontal(Top + half, widthOfSegment);
          break;
        case 1:
          polygon.Points = Vertical(Right - half, Top + half, Middle, widthOfSegment);
          break;
        case 2:
          polygon.Points = Vertical(Right - half, Middle, Bottom - half, widthOfSegment);
          break;
        case 3:
          polygon.Points = Horizontal(Bottom - half, widthOfSegment);
          break;
        case 4:
          polygon.Points = Vertical(Left + half, Middle, Bottom - half, widthOfSegment);
          break;
        case 5:
          polygon.Points = Vertical(Left + half, Top + half, Middle, widthOfSegment);
          break;
        default:
          polygon.Points = Horizontal(Middle, widthOfSegment);
          break;
      }
    }

    // A six-cornered bar from the left to the right edge, centred on y.
    private static PointCollection Horizontal(double y, double width)
    {
      double half = width / 2.0;
      return new PointCollection
      {
        new Point(Left + half, y), new Point(Left + width, y - half), new Point(Right - width, y - half),
        new Point(Right - half, y), new Point(Right - width, y + half), new Point(Left + width, y + half)
      };
    }

    // A six-cornered bar from y1 down to y2, centred on x.
    private static PointCollection Vertical(double x, double y1, double y2, double width)
    {
      double half = width / 2.0;
      return new PointCollection
      {
        new Point(x, y1), new Point(x + half, y1 + half), new Point(x + half, y2 - half),
        new Point(x, y2), new Point(x - half, y2 - half), new Point(x - half, y1 + half)
      };
    }
  }
}
