using Common.WinForms.ListViewDisplayHelper;
using System.Windows.Forms;

namespace Common.WinForms
{
    /// <summary>
    /// Sorts a list view by the column whose header was clicked last; clicking it again reverses
    /// the order.
    /// </summary>
    public class ListViewColumnSorter : ListViewItemColumnSorter
    {
        public ListViewColumnSorter(ListView listView) : base(listView, 0)
        {
            listView.ColumnClick += ListView_ColumnClick;
        }

        private void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == ColumnIndex)
            {
                SortOrder = SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                ColumnIndex = e.Column;
                SortOrder = SortOrder.Ascending;
            }
            Sort();
        }
    }
}
