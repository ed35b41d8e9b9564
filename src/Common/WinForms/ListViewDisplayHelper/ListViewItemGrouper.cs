/*
 * Base for splitting a ListView's items into groups by a name that a subclass computes per item.
 * Group rebuilds every group from scratch, adds item counts to the headers when AppendItemCount is
 * set, then orders the groups by GroupSorter in SortOrder. SetGroup places a single item into an
 * existing or newly inserted group without a rebuild. Items whose name is empty are skipped by
 * both.
 */
using Common.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms.ListViewDisplayHelper {
    public abstract class ListViewItemGrouper {
        public SortOrder SortOrder { get; set; } = SortOrder.Ascending;
        public bool AppendItemCount { get; set; } = true;

        public ListViewItemGrouper(ListView listView) {
            if (listView == null) {
                throw new ArgumentNullException("listView");
            }

            this.listView = listView;
        }
        public ListViewItemGrouper(ListView listView, SortOrder sortOrder) : this(listView) {
            SortOrder = sortOrder;
        }

        protected ListView listView { get; private set; }
        protected abstract string GroupNamer(ListViewItem listViewItem);
        private GroupNameAlphanumericComparer _DefaultGroupSorter = new GroupNameAlphanumericComparer();
        protected virtual IComparer<ListViewGroup> GroupSorter { get { return _DefaultGroupSorter; } }

        /// <summary>
        /// Each group keeps the bare name as its key and shows "name (count)" as its header, for
        /// example "Type: Folder (3)". BeginUpdate and EndUpdate bracket the rebuild so the list
        /// redraws once.
        /// </summary>
        public void Group() {
            listView.BeginUpdate();
            listView.Groups.Clear();

            var groupList = from ListViewItem x in listView.Items
							group x by GroupNamer(x);
			
			foreach (var group in groupList) {
				if (!string.IsNullOrEmpty(group.Key)) {
					string name = AppendItemCount ? string.Format("{0} ({1})", group.Key, group.Count()) : group.Key;

					var lvg = listView.Groups.Add(group.Key, name);
					foreach (var item in group) {
						item.Group = lvg;
					}
				}
			}

			SortGroups();
			listView.EndUpdate();
		}
		public void SetGroup(ListViewItem lvItem) {
			string groupName = GroupNamer(lvItem);
			if (string.IsNullOrEmpty(groupName)) {
				return;
			}

			var groupList = listView.Groups.Cast<ListViewGroup>().ToList();
			// Looks groups up by Name, which never carries the count suffix that Group adds to
			// headers.
			ListViewGroup group = groupList.FirstOrDefault(x => x.Name == groupName);

			if (group == null) {
				// A group created here has no item count in its header.
				group = new ListViewGroup(groupName, groupName);

				// New groups are placed by GroupSorter in the current SortOrder; the binary search
				// assumes existing groups are already in that order.
				IComparer<ListViewGroup> sorter = SortOrder == SortOrder.Descending && GroupSorter != null
					? Comparer<ListViewGroup>.Create((a, b) => GroupSorter.Compare(b, a)) : GroupSorter;
				// Fast paths append when the new group sorts at or after the last one and insert
				// at 0 when it sorts at or before the first. Otherwise, when no equal group
				// exists, BinarySearch returns the complement of the insertion point, for example
				// ~2 for position 2, and ~index recovers it.
				if (sorter == null || groupList.Count == 0) {
					listView.Groups.Add(group);
				}
				else if (sorter.Compare(groupList.Last(), group) <= 0) {
					listView.Groups.Add(group);
				}
				else if (sorter.Compare(groupList.First(), group) >= 0) {
					listView.Groups.Insert(0, group);
				}
				else {
					int index = groupList.BinarySearch(group, sorter);
					if (index < 0) {
						index = ~index;
					}

					listView.Groups.Insert(index, group);
				}
			}

			lvItem.Group = group;
		}

		/// <summary>
		/// Sorts a copy and re-adds it, because the group collection has no sort of its own. With
		/// SortOrder.None or no comparer the creation order stays, and Descending reverses the
		/// ascending result.
		/// </summary>
		private void SortGroups() {
			if (GroupSorter == null || listView.Groups.Count == 0 || (SortOrder == SortOrder.None)) {
				return;
			}

			ListViewGroup[] g = new ListViewGroup[listView.Groups.Count];
			listView.Groups.CopyTo(g, 0);
			Array.Sort(g, GroupSorter);

			if (SortOrder == SortOrder.Descending) {
				Array.Reverse(g);
			}

			listView.Groups.Clear();
			listView.Groups.AddRange(g);
		}

		/// <summary>
		/// Default order: groups compared by Name with AlphanumericComparer.
		/// </summary>
		protected class GroupNameAlphanumericComparer : IComparer<ListViewGroup> {
			private AlphanumericComparer _comparer = new AlphanumericComparer();
			public int Compare(ListViewGroup x, ListViewGroup y) {
				return _comparer.Compare(x.Name, y.Name);
			}
		}
	}
}
