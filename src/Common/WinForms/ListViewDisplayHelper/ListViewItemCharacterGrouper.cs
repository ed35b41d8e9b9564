/*
 * Groups list items by the first character of one column's text. A space, a digit, an ASCII letter
 * or any other character each maps to a bucket name, which the base grouper then turns into a
 * ListViewGroup.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms.ListViewDisplayHelper {
    public class ListViewItemCharacterGrouper : ListViewItemColumnGrouper {
        public ListViewItemCharacterGrouper(ListView listView, SortOrder sortOrder, int columnIndex)
            : base(listView, sortOrder, columnIndex) {
        }

        protected override string GroupNamer(ListViewItem listViewItem) {
            // A missing column or empty text gives an empty name, which the base grouper treats as
            // no group.
            if (ColumnIndex < 0 || ColumnIndex >= listViewItem.SubItems.Count) {
                return "";
            }

            string subItemText = listViewItem.SubItems[ColumnIndex].Text;
            if (string.IsNullOrEmpty(subItemText)) {
                return "";
            }

            string text = subItemText;
            char firstChar = listViewItem.SubItems[ColumnIndex].Text[0];

            // The buckets: a space gives "Space" and a digit gives "0-9". An ASCII letter gives
            // its upper case, so "apple" and "Apple" both go to "A". Any other character,
            // non-ASCII letters included, gives "Symbol".
            if (firstChar == ' ') {
                text = "Space";
            }
            else if (firstChar >= '0' && firstChar <= '9') {
                text = "0-9";
            }
            else if ((firstChar >= 'a' && firstChar <= 'z') ||
                     (firstChar >= 'A' && firstChar <= 'Z')) {
                text = char.ToUpper(firstChar, System.Globalization.CultureInfo.CurrentCulture).ToString();
            }
            else {
                text = "Symbol";
            }

            // As in the base class, the header is prefixed only when enabled and when the
            // column exists in Columns.
            if (!PrependColumnHeader || ColumnIndex >= listViewItem.ListView.Columns.Count) {
                return text;
            }
            return string.Format("{0}: {1}", listViewItem.ListView.Columns[ColumnIndex].Text, text);
        }
    }
}
