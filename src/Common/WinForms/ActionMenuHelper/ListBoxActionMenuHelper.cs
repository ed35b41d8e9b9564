using System;
using System.Windows.Forms;

namespace Common.WinForms.ActionMenuHelper {
    /// <summary>
    /// Routes list box clicks to the base helper, using the selected row as the item the actions
    /// apply to.
    /// </summary>
    public class ListBoxActionMenuHelper<T> : ActionMenuHelper<T> {
        private ListBox _listBox;
        private int _clicks;

        public ListBoxActionMenuHelper(ListBox listBox) {
            if (listBox == null) {
                throw new ArgumentNullException("listBox");
            }

            _listBox = listBox;
            listBox.MouseDown += ListBox_MouseDown;
            listBox.MouseUp += ListBox_MouseUp;
            listBox.MouseDoubleClick += ListBox_MouseDoubleClick;
        }

        protected override bool IsItemSelected { get { return _listBox.SelectedIndex != -1; } }
        protected override T SelectedItem { get { return (T)_listBox.SelectedItem; } }

        /// <summary>
        /// A list box selects only on the left button, so the row under the pointer is selected
        /// here for every button; a press below the last row clears the selection.
        /// </summary>
        private void ListBox_MouseDown(object sender, MouseEventArgs e) {
            _clicks = e.Clicks;
            _listBox.SelectedIndex = _listBox.IndexFromPoint(e.Location);
        }

        /// <summary>
        /// Single clicks are taken on release, since a list box raises MouseClick only for the left
        /// button; the release that ends a double click is left to MouseDoubleClick.
        /// </summary>
        private void ListBox_MouseUp(object sender, MouseEventArgs e) {
            if (_clicks == 1) {
                PerformAction(BuildShortcut(e));
            }
        }

        private void ListBox_MouseDoubleClick(object sender, MouseEventArgs e) {
            PerformAction(BuildShortcut(e, true));
        }
    }

    /// <summary>
    /// For lists whose rows are plain objects, such as boxed item tags.
    /// </summary>
    public class ListBoxActionMenuHelper : ListBoxActionMenuHelper<object> {
        public ListBoxActionMenuHelper(ListBox listBox) : base(listBox) { }
    }
}
