using System.Windows.Controls;
using System.Windows.Media;

namespace JumboTimer
{
    /// <summary>
    /// The timer's title: a TextBlock whose Typeface sets its font.
    /// </summary>
    public class TitleTextBlock : TextBlock
    {
        public Typeface Typeface
        {
            get { return new Typeface(FontFamily, FontStyle, FontWeight, FontStretch); }
            set
            {
                FontFamily = value.FontFamily;
                FontStyle = value.Style;
                FontWeight = value.Weight;
                FontStretch = value.Stretch;
            }
        }
    }
}
