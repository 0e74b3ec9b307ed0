// Stand-in for the outside JWControls ColorButton, which no package serves: a button painted in
// its colour; a click picks another in a ColorDialog.
using System;
using System.Windows.Forms;
using Color = System.Windows.Media.Color;

namespace JWControls
{
    public class ColorButton : Button
    {
        Color selectedColor = Color.FromRgb(0, 0, 0);

        // Raised whenever SelectedColor takes another value.
        public event EventHandler SelectedColorChanged;

        public ColorButton()
        {
            BackColor = System.Drawing.Color.Black;
        }

        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                if (value == selectedColor)
                    return;
                selectedColor = value;
                BackColor = System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B);
                SelectedColorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dialog = new ColorDialog { Color = BackColor, FullOpen = true })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SelectedColor = Color.FromArgb(255, dialog.Color.R, dialog.Color.G, dialog.Color.B);
        }
    }
}
