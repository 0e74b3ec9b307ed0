// Stand-in for the outside KnobControl library (a round volume knob), which no package serves:
// a slider from 0 to 10 with the knob's Value and ValueChanged.
using System.Windows.Forms;

namespace KnobControl
{
    public class KnobControl : UserControl
    {
        public delegate void ValueChangedEventHandler(object Sender);

        public event ValueChangedEventHandler ValueChanged;

        readonly TrackBar bar = new TrackBar { Minimum = 0, Maximum = 10, Dock = DockStyle.Fill, TickStyle = TickStyle.BottomRight };

        public KnobControl()
        {
            Controls.Add(bar);
            bar.ValueChanged += (s, e) => ValueChanged?.Invoke(this);
        }

        public int Value
        {
            get { return bar.Value; }
            set { bar.Value = value; }
        }
    }
}
