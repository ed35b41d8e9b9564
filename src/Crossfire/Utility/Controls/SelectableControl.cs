using System.Windows.Forms;

namespace Crossfire.Utility.Controls
{
    /// <summary>
    /// An owner-painted canvas that can take the focus, so clicks and keys reach its window's
    /// actions. Painting is double-buffered and repeated on resize.
    /// </summary>
    public class SelectableControl : Control
    {
        public SelectableControl()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            TabStop = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }
    }
}
