/*
 * Gives the base sorter a comparer that orders items by one column's text using
 * AlphanumericComparer.
 */
using Common.Utility;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.WinForms.ListViewDisplayHelper {
    public class ListViewItemColumnSorter : ListViewItemSorter {
        private ItemComparer _itemComparer = new ItemComparer();
        /// <summary>
        /// Stored on the comparer itself, so changing it redirects every later sort.
        /// </summary>
        public int ColumnIndex {
            get { return _itemComparer.ColumnIndex; }
            set { _itemComparer.ColumnIndex = value; } }

        public ListViewItemColumnSorter(ListView listView, int columnIndex) : base(listView)
        {
            ColumnIndex = columnIndex;
        }
        public ListViewItemColumnSorter(ListView listView, SortOrder sortOrder, int columnIndex) : base(listView, sortOrder)
        {
            ColumnIndex = columnIndex;
        }

        protected override IComparer<ListViewItem> ItemSorter { get { return _itemComparer; } }

        private class ItemComparer : IComparer<ListViewItem>
        {
            public int ColumnIndex { get; set; }

            private AlphanumericComparer _comparer = new AlphanumericComparer();
            /// <summary>
            /// Indexes SubItems directly, so each item compared must have a subitem at ColumnIndex.
            /// </summary>
            public int Compare(ListViewItem x, ListViewItem y) {
                return _comparer.Compare(x.SubItems[ColumnIndex].Text, y.SubItems[ColumnIndex].Text);
            }
        }
    }
}
