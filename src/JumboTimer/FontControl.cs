using System;
using System.Drawing;
using System.Windows.Forms;

namespace JumboTimer
{
    /// <summary>
    /// Shows a font by its name and size; a click picks another in a FontDialog.
    /// </summary>
    public class FontControl : Button
    {
        // Raised when a font has been picked in the dialog.
        public event EventHandler SelectedFontChanged;

        public GraphicsUnit GraphicsUnit
        {
            get { return Font.Unit; }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Text = Font.Name + ", " + Font.SizeInPoints + " pt";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (FontDialog dialog = new FontDialog { Font = Font })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Font = dialog.Font;
                    SelectedFontChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
