/*
 * Wires a TreeView's mouse events into the ActionMenuHelper base class. A mouse press first
 * selects the node under the pointer. The single or double node click that follows then passes the
 * BuildShortcut result to PerformAction, with that node as SelectedItem.
 */
using System;
using System.Windows.Forms;

namespace Common.WinForms.ActionMenuHelper {
    public class TreeViewActionMenuHelper : ActionMenuHelper<TreeNode> {
        private TreeView _treeView;
        public TreeViewActionMenuHelper(TreeView treeView) {
            if (treeView == null) {
                throw new ArgumentNullException("treeView");
            }

            _treeView = treeView;
            treeView.MouseDown += TreeView_MouseDown;
            treeView.NodeMouseClick += TreeView_NodeMouseClick;
            treeView.NodeMouseDoubleClick += TreeView_NodeMouseDoubleClick;
        }

        protected override bool IsItemSelected { get { return _treeView.SelectedNode != null; } }
        protected override TreeNode SelectedItem { get { return _treeView.SelectedNode; } }

        private void TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e) {
            PerformAction(BuildShortcut(e));
        }

        private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            PerformAction(BuildShortcut(e, true));
        }

        /// <summary>
        /// Runs for every button, including right clicks. A press on empty space sets SelectedNode
        /// to null, so IsItemSelected is false there.
        /// </summary>
        private void TreeView_MouseDown(object sender, MouseEventArgs e) {
            _treeView.SelectedNode = _treeView.HitTest(e.Location).Node;
        }
    }
}
