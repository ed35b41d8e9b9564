using System.Drawing;
using System.Windows.Forms;

namespace Crossfire.Utility.DockContent
{
    public static class DockContentExtensions
    {
        /// <summary>
        /// Shows the window as a free form over the centre of the parent control, owned by the
        /// parent's top-level form.
        /// </summary>
        public static void ShowCenterToParent(this WeifenLuo.WinFormsUI.Docking.DockContent window, Control parent)
        {
            Rectangle area = parent.RectangleToScreen(parent.ClientRectangle);

            window.StartPosition = FormStartPosition.Manual;
            window.Location = new Point(area.X + (area.Width - window.Width) / 2, area.Y + (area.Height - window.Height) / 2);
            window.Show(parent.TopLevelControl ?? parent);
        }
    }
}
