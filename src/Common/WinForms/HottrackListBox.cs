using System;
using System.Windows.Forms;

namespace Common.WinForms
{
    /// <summary>
    /// A list box that tracks the item under the mouse and draws it with DrawItemState.HotLight.
    /// </summary>
    public class HottrackListBox : ListBox
    {
        /// <summary>
        /// The item under the mouse, or -1 for none.
        /// </summary>
        public int HottrackIndex { get; private set; } = -1;

        public event EventHandler HottrackIndexChanged;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetHottrackIndex(IndexFromPoint(e.Location));
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            SetHottrackIndex(-1);
            base.OnMouseLeave(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index >= 0 && e.Index == HottrackIndex)
            {
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State | DrawItemState.HotLight, e.ForeColor, e.BackColor);
            }
            base.OnDrawItem(e);
        }

        private void SetHottrackIndex(int index)
        {
            if (index == HottrackIndex)
            {
                return;
            }
            HottrackIndex = index;
            HottrackIndexChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
