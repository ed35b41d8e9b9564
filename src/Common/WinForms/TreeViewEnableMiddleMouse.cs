using System.Windows.Forms;

namespace Common.WinForms
{
    /// <summary>
    /// A tree view that raises NodeMouseClick for the middle button too, where the base control
    /// does not (the Windows tree view raises it only for the left and right buttons).
    /// </summary>
    public class TreeViewEnableMiddleMouse : TreeView
    {
        private bool _nodeMouseClickRaised;

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            _nodeMouseClickRaised = true;
            base.OnNodeMouseClick(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _nodeMouseClickRaised = false;
            base.OnMouseUp(e);

            TreeNode node = e.Button == MouseButtons.Middle ? HitTest(e.Location).Node : null;
            if (node != null && !_nodeMouseClickRaised)
            {
                OnNodeMouseClick(new TreeNodeMouseClickEventArgs(node, e.Button, e.Clicks, e.X, e.Y));
            }
        }
    }
}
