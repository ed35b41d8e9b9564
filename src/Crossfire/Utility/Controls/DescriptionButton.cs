using System.Drawing;
using System.Windows.Forms;

namespace Crossfire.Utility.Controls
{
    /// <summary>
    /// A button with a second, smaller line of text under its title.
    /// </summary>
    public class DescriptionButton : Button
    {
        public string Description { get; set; } = string.Empty;
        public Font DescriptionFont { get; set; }
        public Color DescriptionTextColour { get; set; } = SystemColors.GrayText;

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            if (string.IsNullOrEmpty(Description))
            {
                return;
            }

            // The description starts below the title line, which the button draws at the top.
            int top = Padding.Top + 4 + TextRenderer.MeasureText(pevent.Graphics, Text, Font).Height;
            Rectangle bounds = new Rectangle(Padding.Left + 4, top, Width - Padding.Horizontal - 8, Height - top - 4);

            TextRenderer.DrawText(pevent.Graphics, Description, DescriptionFont ?? Font, bounds,
                Enabled ? DescriptionTextColour : SystemColors.GrayText, TextFormatFlags.WordBreak | TextFormatFlags.Left | TextFormatFlags.Top);
        }
    }
}
