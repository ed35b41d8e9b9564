/*
 * Builds the view, sort and group menus for one ListView and keeps their checked marks in step
 * with what is applied. Each Add method creates a radio item in the shared menu. When given a
 * column index, it also creates a twin in that column's header menu, and clicking either twin
 * applies its sorter or grouper, records it as current and checks the other twin. Column clicks
 * cycle through a column's sorters, or its groupers with Shift, and header right-clicks show its
 * menu. SaveState and LoadState store the checked menu positions as text. Clear entries and
 * separators reach only menus that already exist, so those calls belong after the Add calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms.ListViewDisplayHelper {
    public class ListViewDisplayHelper {
        /// <summary>
        /// Separate radio group ids keep view, sorter and grouper items apart. Checked lookups and
        /// UnselectItemsInGroup therefore touch one kind only, even where sorters and groupers
        /// share a column menu.
        /// </summary>
        private const int ViewRadioGroup = 5;
        private const int SorterRadioGroup = 10;
        private const int GrouperRadioGroup = 20;

        private ListView _listView;
        /// <summary>
        /// Width of the first column at construction. It is passed by reference to SetView on every
        /// view change, so that call can read and update it.
        /// </summary>
        private int _firstColumnWidth;
        /// <summary>
        /// Clear-groups entries created by AddListViewItemClearGroups. CycleColumn matches against
        /// this set to end a grouper cycle with ungrouping.
        /// </summary>
        private readonly HashSet<ToolStripMenuItem> _clearGroupItems = new HashSet<ToolStripMenuItem>();
        /// <summary>
        /// Header menu per column index, created on demand by the Add methods. Sorter items are
        /// inserted ahead of grouper items, and clear entries are appended after them.
        /// </summary>
        public Dictionary<int, ContextMenuStrip> ColumnContextMenus { get; } = new Dictionary<int, ContextMenuStrip>();

        public ListViewDisplayHelper(ListView listView) {
            if (listView == null) {
                throw new ArgumentNullException("listView");
            }

            _listView = listView;
            listView.ColumnClick += ListView_ColumnClick;

            // Header right-clicks come only from the ListViewExHeaderClick subclass; a plain
            // ListView gets click cycling only.
            if (listView is ListViewExHeaderClick listViewEx) {
                listViewEx.ColumnRightClick += ListViewEx_ColumnRightClick;
            }

            if (listView.Columns.Count > 0) {
                _firstColumnWidth = listView.Columns[0].Width;
            }
        }

        public View CurrentView { get { return _listView.View; } }
        public ListViewItemSorter CurrentSorter { get; private set; } = null;
        public ListViewItemGrouper CurrentGrouper { get; private set; } = null;
        public ContextMenuStrip ViewContextMenu { get; private set; } = null;
        public ContextMenuStrip SorterContextMenu { get; private set; } = null;
        public ContextMenuStrip GrouperContextMenu { get; private set; } = null;
        /// <summary>
        /// Each of these lookups returns null until its menu has been created by the first matching
        /// Add call. SaveState relies on that null to write -1.
        /// </summary>
        public ToolStripRadioMenuItem CurrentViewMenuItem {
            get {
                if (ViewContextMenu != null) {
                    return ToolStripRadioMenuItem.GetCheckedItem(ViewContextMenu.Items, ViewRadioGroup);
                }

                return null;
            }
        }
        public ToolStripRadioMenuItem CurrentSorterMenuItem {
            get {
                if (SorterContextMenu != null) {
                    return ToolStripRadioMenuItem.GetCheckedItem(SorterContextMenu.Items, SorterRadioGroup);
                }

                return null;
            }
        }
        public ToolStripRadioMenuItem CurrentGrouperMenuItem {
            get {
                if (GrouperContextMenu != null) {
                    return ToolStripRadioMenuItem.GetCheckedItem(GrouperContextMenu.Items, GrouperRadioGroup);
                }

                return null;
            }
        }

        private void ListView_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Equality means Shift alone; Shift together with Ctrl or Alt falls through to
            // sorting.
            if (Control.ModifierKeys == Keys.Shift) {
                CycleColumnGroupers(e.Column);
            }
            else {
                CycleColumnSorters(e.Column);
            }
        }
        private void ListViewEx_ColumnRightClick(object sender, ColumnClickEventArgs e) {
            ShowColumnContextMenu(e.Column);
        }

        /// <summary>
        /// For items added after grouping was applied. It places just this item instead of
        /// rebuilding every group, and it removes the item's group when no grouper is current.
        /// </summary>
        public void SetItemGroup(ListViewItem listViewItem) {
            if (CurrentGrouper != null) {
                CurrentGrouper.SetGroup(listViewItem);
            }
            else {
                listViewItem.Group = null;
            }
        }

        public void ShowColumnContextMenu(int columnIndex) {
            if (ColumnContextMenus.TryGetValue(columnIndex, out ContextMenuStrip contextMenuStrip)) {
                contextMenuStrip.Show(Control.MousePosition);
            }
        }

        public ToolStripMenuItem CycleView() {
            // Returns null until a view has been added.
            if (ViewContextMenu == null) {
                return null;
            }

            return ToolStripRadioMenuItem.PerformClickNext(ViewContextMenu.Items, ViewRadioGroup);
        }

        public ToolStripMenuItem CycleColumnSorters(int columnIndex) {
            return CycleColumn(columnIndex, SorterRadioGroup);
        }
        public ToolStripMenuItem CycleColumnGroupers(int columnIndex) {
            return CycleColumn(columnIndex, GrouperRadioGroup);
        }
        /// <summary>
        /// Finds this column's radio items of the given group in menu order and clicks the one
        /// after the checked one. Example: with sorters Name and Size and Name checked, FindIndex
        /// gives 0 and (0 + 1) % 2 is 1, so Size is clicked and returned. With none checked, -1 + 1
        /// gives 0 and the first item is clicked. Returns null when the column has no menu or no
        /// such items.
        /// </summary>
        private ToolStripMenuItem CycleColumn(int columnIndex, int radioGroup) {
            if (!ColumnContextMenus.TryGetValue(columnIndex, out ContextMenuStrip menuStrip)) {
                return null;
            }

            List<ToolStripMenuItem> groupList = menuStrip.Items.OfType<ToolStripRadioMenuItem>().Where(x => x.RadioGroup == radioGroup).Cast<ToolStripMenuItem>().ToList();

            if (groupList == null || groupList.Count == 0) {
                return null;
            }

            // For groupers the clear-groups entry, when one was added, is
            // appended so cycling ends by removing grouping. Its Checked is never set, so
            // FindIndex returns -1 afterwards and the cycle restarts at 0.
            if (radioGroup == GrouperRadioGroup) {
                ToolStripMenuItem clearItem = menuStrip.Items.OfType<ToolStripMenuItem>().LastOrDefault(x => _clearGroupItems.Contains(x));
                if (clearItem != null) {
                    groupList.Add(clearItem);
                }
            }

            int nextIndex = (groupList.FindIndex(x => x.Checked) + 1) % groupList.Count;
            groupList[nextIndex].PerformClick();
            return groupList[nextIndex];
        }

        /// <summary>
        /// Unchecks every radio item of the group across all column menus and the sorter and
        /// grouper menus, except those in IgnoreItems. The view menu is not searched.
        /// </summary>
        private void UnselectItemsInGroup(int RadioGroup, IEnumerable<ToolStripRadioMenuItem> IgnoreItems = null) {
            foreach (var items in ColumnContextMenus.Values.Concat(new ContextMenuStrip[] { SorterContextMenu, GrouperContextMenu }).Where(x => x != null).Select(x => x.Items)) {
                foreach (var item in items.OfType<ToolStripRadioMenuItem>().Where(x => x.RadioGroup == RadioGroup)) {
                    if (IgnoreItems == null || !IgnoreItems.Contains(item)) {
                        item.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// defaultView both checks the item and applies the view at once, without raising Click.
        /// </summary>
        public void AddListViewChangeView(string text, Image image, View view, bool defaultView = false) {
            ToolStripRadioMenuItem tsmi = new ToolStripRadioMenuItem {
                Checked = defaultView,
                Image = image,
                RadioGroup = ViewRadioGroup,
                Text = text
            };

            if (ViewContextMenu == null) {
                ViewContextMenu = new ContextMenuStrip();
            }
            ViewContextMenu.Items.Add(tsmi);
            if (tsmi.GetCurrentParent() == null) {
                ViewContextMenu.PerformLayout();
            }

            tsmi.Click += (s, e) => {
                _listView.SetView(view, ref _firstColumnWidth);
            };

            if (defaultView) {
                _listView.SetView(view, ref _firstColumnWidth);
            }
        }
        /// <summary>
        /// A columnIndex of -1 puts the item in the sorter menu only. Otherwise a "Sort by" twin
        /// goes into the column menu, and each twin's Click checks the other so both menus show the
        /// same current sort. defaultSort checks both items and sorts at once without going through
        /// Click.
        /// </summary>
        public void AddListViewItemSorter(string text, Image image, ListViewItemSorter itemSorter, int columnIndex = -1, bool defaultSort = false) {
            ToolStripRadioMenuItem tsmi = new ToolStripRadioMenuItem {
                Checked = defaultSort,
                Image = image,
                RadioGroup = SorterRadioGroup,
                Text = text
            };

            if (SorterContextMenu == null) {
                SorterContextMenu = new ContextMenuStrip();
            }
            SorterContextMenu.Items.Add(tsmi);
            if (tsmi.GetCurrentParent() == null) {
                SorterContextMenu.PerformLayout();
            }

            if (columnIndex != -1) {
                ToolStripRadioMenuItem tsmiColumn = new ToolStripRadioMenuItem {
                    Checked = defaultSort,
                    Image = image,
                    RadioGroup = SorterRadioGroup,
                    Text = "Sort by " + text
                };

                if (!ColumnContextMenus.ContainsKey(columnIndex)) {
                    ColumnContextMenus[columnIndex] = new ContextMenuStrip();
                }
                // Puts the column's sort item ahead of its first grouper item, so sorters stay
                // above groupers whatever order the Add calls come in. The index is counted among
                // radio items only.
                int grouperIndex = ColumnContextMenus[columnIndex].Items.OfType<ToolStripRadioMenuItem>().ToList().FindIndex(x => x.RadioGroup == GrouperRadioGroup);
                if (grouperIndex == -1) {
                    ColumnContextMenus[columnIndex].Items.Add(tsmiColumn);
                }
                else {
                    ColumnContextMenus[columnIndex].Items.Insert(grouperIndex, tsmiColumn);
                }
                if (tsmiColumn.GetCurrentParent() == null) {
                    ColumnContextMenus[columnIndex].PerformLayout();
                }

                tsmiColumn.Click += (s, e) => {
                    CurrentSorter = itemSorter;
                    itemSorter.Sort();
                    // Both twins are excluded so that the unchecking cannot clear the pair being
                    // selected.
                    UnselectItemsInGroup(SorterRadioGroup, new ToolStripRadioMenuItem[] { tsmiColumn, tsmi });
                    tsmi.Checked = true;
                };

                tsmi.Click += (s, e) => {
                    CurrentSorter = itemSorter;
                    itemSorter.Sort();
                    UnselectItemsInGroup(SorterRadioGroup, new ToolStripRadioMenuItem[] { tsmiColumn, tsmi });
                    tsmiColumn.Checked = true;
                };
            }
            else {
                tsmi.Click += (s, e) => {
                    CurrentSorter = itemSorter;
                    itemSorter.Sort();
                    UnselectItemsInGroup(SorterRadioGroup, new ToolStripRadioMenuItem[] { tsmi });
                };
            }

            if (defaultSort) {
                CurrentSorter = itemSorter;
                itemSorter.Sort();
            }
        }
        /// <summary>
        /// Works like AddListViewItemSorter but for groupers, except that the "Group by" twin is
        /// appended at the end of the column menu rather than inserted.
        /// </summary>
        public void AddListViewItemGrouper(string text, Image image, ListViewItemGrouper itemGrouper, int columnIndex = -1, bool defaultGroup = false) {
            ToolStripRadioMenuItem tsmi = new ToolStripRadioMenuItem {
                Checked = defaultGroup,
                Image = image,
                RadioGroup = GrouperRadioGroup,
                Text = text
            };

            if (GrouperContextMenu == null) {
                GrouperContextMenu = new ContextMenuStrip();
            }
            GrouperContextMenu.Items.Add(tsmi);
            if (tsmi.GetCurrentParent() == null) {
                GrouperContextMenu.PerformLayout();
            }

            if (columnIndex != -1) {
                ToolStripRadioMenuItem tsmiColumn = new ToolStripRadioMenuItem {
                    Checked = defaultGroup,
                    Image = image,
                    RadioGroup = GrouperRadioGroup,
                    Text = "Group by " + text
                };

                if (!ColumnContextMenus.ContainsKey(columnIndex)) {
                    ColumnContextMenus[columnIndex] = new ContextMenuStrip();
                }
                ColumnContextMenus[columnIndex].Items.Add(tsmiColumn);
                if (tsmiColumn.GetCurrentParent() == null) {
                    ColumnContextMenus[columnIndex].PerformLayout();
                }

                tsmiColumn.Click += (s, e) => {
                    CurrentGrouper = itemGrouper;
                    itemGrouper.Group();
                    UnselectItemsInGroup(GrouperRadioGroup, new ToolStripRadioMenuItem[] { tsmiColumn, tsmi });
                    tsmi.Checked = true;
                };

                tsmi.Click += (s, e) => {
                    CurrentGrouper = itemGrouper;
                    itemGrouper.Group();
                    UnselectItemsInGroup(GrouperRadioGroup, new ToolStripRadioMenuItem[] { tsmiColumn, tsmi });
                    tsmiColumn.Checked = true;
                };
            }
            else {
                tsmi.Click += (s, e) => {
                    CurrentGrouper = itemGrouper;
                    itemGrouper.Group();
                    UnselectItemsInGroup(GrouperRadioGroup, new ToolStripRadioMenuItem[] { tsmi });
                };
            }

            if (defaultGroup) {
                CurrentGrouper = itemGrouper;
                itemGrouper.Group();
            }
        }
        /// <summary>
        /// Appends a separator and a clear entry to each column menu, and to the sorter menu, that
        /// already holds items. Menus created later get none, and a second call adds a second
        /// entry.
        /// </summary>
        public void AddListViewItemClearSort(string text, Image image) {
            foreach (var menuStrip in ColumnContextMenus.Values.Concat(new ContextMenuStrip[] { SorterContextMenu })) {
                if (menuStrip != null && menuStrip.Items.Count > 0) {
                    ToolStripMenuItem tsiClear = new ToolStripMenuItem() {
                        Text = text,
                        Image = image,
                    };

                    tsiClear.Click += (s, e) => {
                        ClearSorts();
                    };
                    menuStrip.Items.Add(new ToolStripSeparator());
                    menuStrip.Items.Add(tsiClear);
                }
            }
        }
        /// <summary>
        /// Call after groupers are added; CycleColumn uses the clear entry as the final step of
        /// the cycle.
        /// </summary>
        public void AddListViewItemClearGroups(string text, Image image) {
            foreach (var menuStrip in ColumnContextMenus.Values.Concat(new ContextMenuStrip[] { GrouperContextMenu })) {
                if (menuStrip != null && menuStrip.Items.Count > 0) {
                    ToolStripMenuItem tsiClear = new ToolStripMenuItem() {
                        Text = text,
                        Image = image,
                    };

                    tsiClear.Click += (s, e) => {
                        ClearGroups();
                    };
                    // Registered here so CycleColumn can append this entry as the last step of
                    // this menu's grouper cycle.
                    _clearGroupItems.Add(tsiClear);
                    menuStrip.Items.Add(new ToolStripSeparator());
                    menuStrip.Items.Add(tsiClear);
                }
            }
        }
        /// <summary>
        /// Puts a separator before each column menu's first grouper item when sorter items come
        /// before it. A menu with only groupers gets none, because the index is then 0. Each call
        /// adds another separator.
        /// </summary>
        public void AddListViewItemSeparators() {
            foreach (var menuStrip in ColumnContextMenus.Values) {
                int grouperIndex = menuStrip.Items.OfType<ToolStripRadioMenuItem>().ToList().FindIndex(x => x.RadioGroup == GrouperRadioGroup);
                if (grouperIndex > 0) {
                    menuStrip.Items.Insert(grouperIndex, new ToolStripSeparator());
                }
            }
        }

        /// <summary>
        /// Forgets the current sorter, detaches the list's item sorter and clears every sorter
        /// check.
        /// </summary>
        public void ClearSorts() {
            CurrentSorter = null;
            _listView.ListViewItemSorter = null;
            UnselectItemsInGroup(SorterRadioGroup);
        }
        /// <summary>
        /// Forgets the current grouper, removes every group from the list and clears all grouper
        /// checks.
        /// </summary>
        public void ClearGroups() {
            CurrentGrouper = null;
            _listView.Groups.Clear();
            UnselectItemsInGroup(GrouperRadioGroup);
        }

        /// <summary>
        /// Writes "view|sorter|grouper", each an index into its menu's Items, where separators
        /// count too. An index is -1 when nothing is checked or the menu was never created; for
        /// example "1|0|-1".
        /// </summary>
        public string SaveState() {
            int viewIndex = CurrentViewMenuItem == null ? -1 : ViewContextMenu.Items.IndexOf(CurrentViewMenuItem);
            int sorterIndex = CurrentSorterMenuItem == null ? -1 : SorterContextMenu.Items.IndexOf(CurrentSorterMenuItem);
            int grouperIndex = CurrentGrouperMenuItem == null ? -1 : GrouperContextMenu.Items.IndexOf(CurrentGrouperMenuItem);
            return string.Format("{0}|{1}|{2}", viewIndex, sorterIndex, grouperIndex);
        }
        /// <summary>
        /// Reverses SaveState by clicking the stored items in the order view, sorter, grouper.
        /// "1|0|-1" clicks view item 1, clicks sorter item 0 and calls ClearGroups. A view of -1
        /// leaves the view as it is, while -1 for the sorter or grouper clears it. It returns false
        /// on blank text, a part count other than 3, a non-number or an index outside its menu; any
        /// parts applied before the failure stay applied. An index for a menu that was never
        /// created is ignored.
        /// </summary>
        public bool LoadState(string state) {
            if (string.IsNullOrWhiteSpace(state)) {
                return false;
            }

            string[] itemIndexes = state.Split('|');
            if (itemIndexes == null || itemIndexes.Length != 3) {
                return false;
            }

            int viewIndex;
            if (!int.TryParse(itemIndexes[0], out viewIndex)) {
                return false;
            }

            int sorterIndex;
            if (!int.TryParse(itemIndexes[1], out sorterIndex)) {
                return false;
            }

            int grouperIndex;
            if (!int.TryParse(itemIndexes[2], out grouperIndex)) {
                return false;
            }

            if (viewIndex != -1 && ViewContextMenu != null) {
                if (viewIndex < 0 || viewIndex >= ViewContextMenu.Items.Count) {
                    return false;
                }

                ViewContextMenu.Items[viewIndex].PerformClick();
            }

            if (sorterIndex == -1) {
                ClearSorts();
            }
            else if (SorterContextMenu != null) {
                if (sorterIndex < 0 || sorterIndex >= SorterContextMenu.Items.Count) {
                    return false;
                }

                SorterContextMenu.Items[sorterIndex].PerformClick();
            }

            if (grouperIndex == -1) {
                ClearGroups();
            }
            else if (GrouperContextMenu != null) {
                if (grouperIndex < 0 || grouperIndex >= GrouperContextMenu.Items.Count) {
                    return false;
                }

                GrouperContextMenu.Items[grouperIndex].PerformClick();
            }

            return true;
        }
        /// <summary>
        /// Clicks the first view item, which requires the view menu to hold at least one item once
        /// it exists, then clears sorting and grouping.
        /// </summary>
        public void ResetState() {
            if (ViewContextMenu != null) {
                ViewContextMenu.Items[0].PerformClick();
            }

            ClearSorts();
            ClearGroups();
        }
    }
}
