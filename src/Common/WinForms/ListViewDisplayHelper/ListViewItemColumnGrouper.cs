/*
 * Names each item's group after the text in one column. The text passes through the
 * GroupColumnNamer hook that subclasses override and is optionally prefixed with that column's
 * header.
 */
using System.Windows.Forms;

namespace Common.WinForms.ListViewDisplayHelper {
    public class ListViewItemColumnGrouper : ListViewItemGrouper {
        public int ColumnIndex { get; set; }
        public bool PrependColumnHeader { get; set; } = true;

        public ListViewItemColumnGrouper(ListView listView, int columnIndex) : base(listView) {
            ColumnIndex = columnIndex;
        }
        public ListViewItemColumnGrouper(ListView listView, SortOrder sortOrder, int columnIndex)
            : base(listView, sortOrder) {

            ColumnIndex = columnIndex;
        }

        /// <summary>
        /// An empty name, whether from a missing column or from GroupColumnNamer, keeps the item
        /// out of every group. With header "Type" and text "Folder" the name is "Type: Folder".
        /// </summary>
        protected override string GroupNamer(ListViewItem listViewItem) {
            if (ColumnIndex < 0 || ColumnIndex >= listViewItem.SubItems.Count) {
                return "";
            }

            string text = GroupColumnNamer(listViewItem.SubItems[ColumnIndex].Text);

            if (string.IsNullOrEmpty(text)) {
                return "";
            }

            if (PrependColumnHeader && ColumnIndex < listViewItem.ListView.Columns.Count) {
                return string.Format("{0}: {1}", listViewItem.ListView.Columns[ColumnIndex].Text, text);
            }

            return text;
        }
        protected virtual string GroupColumnNamer(string itemText) {
            return itemText;
        }
    }
}
