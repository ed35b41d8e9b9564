/*
 * Switches a ListView between views, keeping the first column's width across Details mode and
 * sizing that column to the longest item text plus icon width when small icons are shown in
 * groups. The caller keeps the saved Details width in a ref variable between calls, so the same
 * variable must be passed each time.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms.ListViewDisplayHelper
{
    public static class ListViewDisplayHelperViewExtensions
    {
        public static void SetView(this ListView listView, View view, ref int SavedDetailColumnWidth)
        {
            if (listView == null)
            {
                return;
            }

            // Switching to the current view does nothing, except for SmallIcon with visible
            // groups, which is redone so the column width follows the current items.
            if ((view != View.SmallIcon) || (listView.Groups.Count <= 0) || !listView.ShowGroups)
            {
                if (listView.View == view)
                {
                    return;
                }
            }

            float maxText = 0;
            // Measuring needs a created handle for CreateGraphics, and at least one item for Max.
            if (listView.IsHandleCreated && listView.ShowGroups && (listView.Groups.Count > 0) && (listView.Items.Count > 0) && (view == View.SmallIcon))
            {
                using (var g = listView.CreateGraphics())
                {
                    // Find the longest ListViewItem text
                    maxText = listView.Items.OfType<ListViewItem>()
                        .Max(x => g.MeasureString(x.Text, x.Font ?? listView.Font).Width);
                }
                // The icon width is added so both text and image fit in the column.
                if (listView.SmallImageList != null)
                {
                    maxText += listView.SmallImageList.ImageSize.Width;
                }
            }

            // When Exiting the View.Details mode, save the column width
            if ((listView.Columns.Count > 0) && (listView.View == View.Details))
            {
                // The width is captured before leaving Details so that a later switch back can
                // restore it.
                SavedDetailColumnWidth = listView.Columns[0].Width;
            }

            // Set The View
            listView.View = view;

            // Restore the column width for View.Details
            if ((view == View.Details) && (listView.Columns.Count > 0) && (SavedDetailColumnWidth > 0))
            {
                listView.Columns[0].Width = SavedDetailColumnWidth;
            }

            // Restore if the width for View.SmallIcon
            if ((view == View.SmallIcon) && (maxText > 0))
            {
                // A column is created when none exists so the measured width has a column to go
                // to.
                if (listView.Columns.Count == 0)
                {
                    listView.Columns.Add(new ColumnHeader());
                }
                listView.Columns[0].Width = (int)maxText;

                // re-sort
                if (listView.ListViewItemSorter != null)
                {
                    listView.Sort();
                }
                else
                {
                    listView.Sort();
                }
            }

        }
    }
}
