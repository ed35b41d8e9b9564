/*
 * Sorts items into a fixed list of names supplied by a subclass and orders the groups by their
 * position in that list rather than alphabetically. The subclass maps column text to an index, and
 * GroupColumnNamer turns that index into a name. The comparer ranks each group by the name its
 * group name ends with, so the header prefix added by the column grouper does not change the
 * order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.WinForms.ListViewDisplayHelper {
    public abstract class ListViewItemFixedOrderGrouper : ListViewItemColumnGrouper {
        private OrderedGroupNamesComparer _comparer;
        protected abstract string[] OrderedGroupNames { get; }

        public ListViewItemFixedOrderGrouper(ListView listView, SortOrder sortOrder, int columnIndex)
            : base(listView, sortOrder, columnIndex) {
            // OrderedGroupNames is read here, before a derived constructor body runs, so it must
            // not depend on fields that body sets.
            _comparer = new OrderedGroupNamesComparer(OrderedGroupNames);
        }

        protected override string GroupColumnNamer(string itemText) {
            int nameIndex = OrderedGroupNameIndex(itemText);

            // An index outside the list gives an empty name, so the item gets no group.
            if (nameIndex < 0 || nameIndex >= OrderedGroupNames.Length) {
                return string.Empty;
            }

            return OrderedGroupNames[nameIndex];
        }
        protected abstract int OrderedGroupNameIndex(string itemText);
        protected override IComparer<ListViewGroup> GroupSorter { get { return _comparer; } }

        private class OrderedGroupNamesComparer : IComparer<ListViewGroup> {
            private string[] _OrderedGroupNames;

            public OrderedGroupNamesComparer(string[] OrderedGroupNames) {
                _OrderedGroupNames = OrderedGroupNames;
            }

            /// <summary>
            /// A group's rank is the highest index whose name its group name ends with, or -1 if
            /// none matches. With names {"Low", "Very Low"}, "Level: Very Low" ends with both and
            /// ranks 1. Unmatched groups rank -1 and come first in ascending order.
            /// </summary>
            public int Compare(ListViewGroup x, ListViewGroup y) {
                int xIndex = -1;
                int yIndex = -1;
                for (int i = 0; i < _OrderedGroupNames.Length; i++) {
                    if (x.Name.EndsWith(_OrderedGroupNames[i])) {
                        xIndex = i;
                    }
                    if (y.Name.EndsWith(_OrderedGroupNames[i])) {
                        yIndex = i;
                    }
                }

                return xIndex == yIndex ? 0 : (xIndex < yIndex ? -1 : 1);
            }
        }
    }
}
