using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.WinForms.ListViewDisplayHelper
{
    /// <summary>
    /// Handles Sorting of ListViewItems on a ListView.
    /// </summary>
    public abstract class ListViewItemSorter : IComparer
    {
        /// <summary>
        /// Specify an Implemented Comparer to handle sorting the ListViewItems
        /// </summary>
        protected abstract IComparer<ListViewItem> ItemSorter { get; }

        /// <summary>
        /// Might as well just keep the SortOrder here too.
        /// </summary>
        public SortOrder SortOrder { get; set; } = SortOrder.Ascending;

        /// <summary>
        /// Construct a new Sorter that can handle any given ListView.
        /// </summary>
        /// <param name="listView"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public ListViewItemSorter(ListView listView)
        {
            if (listView == null)
            {
                throw new ArgumentNullException(nameof(listView));
            }
            this.listView = listView;
        }

        /// <summary>
        /// Construct a new Sorter that can handle any given ListView, with a given SortOrder
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="sortOrder"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public ListViewItemSorter(ListView listView, SortOrder sortOrder) : this(listView)
        {
            this.SortOrder = sortOrder;
        }

        /// <summary>
        /// The ListView to handle sorting for.
        /// </summary>
        protected ListView listView { get; private set; }

        /// <summary>
        /// Compare two objects using the provided ItemSorter
        /// </summary>
        /// <param name="x">Object, expecting a ListViewItem</param>
        /// <param name="y">Object, expecting a ListViewItem</param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            // SortOrder.None makes every pair equal, so the ListView keeps no defined order rather
            // than reversing or sorting.
            if (SortOrder == SortOrder.None)
            {
                return 0;
            }

            // Non-ListViewItem arguments become null here and are passed on to ItemSorter, which
            // must then cope with nulls.
            ListViewItem a = x as ListViewItem, b = y as ListViewItem;
            int result = ItemSorter.Compare(a, b);

            // Any order other than Ascending (only Descending reaches here) flips the sign of the
            // comparer result.
            if (SortOrder != SortOrder.Ascending)
            {
                return -result;
            }
            return result;
        }

        /// <summary>
        /// Sort the current ListView.
        /// </summary>
        public void Sort()
        {
            listView.BeginUpdate();
            // Assigning the sorter already makes the ListView sort, and Sort runs it once more;
            // BeginUpdate and EndUpdate keep both passes to one redraw.
            listView.ListViewItemSorter = this;
            listView.Sort();
            listView.EndUpdate();
        }
    }
}
