/*
 * Fills an owner-drawn list item's or tree node's bounds with one colour, or draws text into a
 * rectangle the caller picks. Each call creates its own brush and disposes of it when the drawing
 * is done.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common.Drawing
{
    /// <summary>
    /// Owner-draw helpers; a null font or colour falls back to the event's own.
    /// </summary>
    public static class DrawItemEventArgsExtensions
    {
        public static void DrawBackground(this DrawItemEventArgs e, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
        }

        public static void DrawBackground(this DrawTreeNodeEventArgs e, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
        }

        public static void DrawString(this DrawItemEventArgs e, string s, Rectangle bounds, Font font = null, Color? foreColor = null, StringFormat stringFormat = null)
        {
            // foreColor is nullable so that leaving it out picks e.ForeColor, while any real
            // colour, Color.Empty included, is used as given.
            using (SolidBrush brush = new SolidBrush(foreColor ?? e.ForeColor))
            {
                e.Graphics.DrawString(s, font ?? e.Font, brush, bounds, stringFormat);
            }
        }
    }
}
