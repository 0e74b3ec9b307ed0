// Stand-in for the outside exscape HotkeyControl, which no package serves: a text box that records
// the key combination pressed in it.
using System.Windows.Forms;

namespace exscape
{
    /// <summary>
    /// A key with its modifiers, as RegisterHotKey's MOD_ flags: Alt 1, Control 2, Shift 4.
    /// </summary>
    public class Hotkey
    {
        public Hotkey(int modifiers, Keys key)
        {
            Modifiers = modifiers;
            Key = key;
        }

        public int Modifiers { get; }

        public Keys Key { get; }

        public override string ToString()
        {
            string text = "";
            if ((Modifiers & 2) != 0)
                text += "Ctrl+";
            if ((Modifiers & 1) != 0)
                text += "Alt+";
            if ((Modifiers & 4) != 0)
                text += "Shift+";
            return text + Key;
        }
    }

    public class HotkeyControl : TextBox
    {
        Hotkey hotkey = new Hotkey(0, Keys.None);

        public HotkeyControl()
        {
            ReadOnly = true;
        }

        public Hotkey Hotkey
        {
            get { return hotkey; }
            set
            {
                hotkey = value;
                Text = value.ToString();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
            if (e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu || e.KeyCode == Keys.ShiftKey)
                return;
            int modifiers = (e.Alt ? 1 : 0) | (e.Control ? 2 : 0) | (e.Shift ? 4 : 0);
            Hotkey = new Hotkey(modifiers, e.KeyCode);
            base.OnKeyDown(e);
        }
    }
}
