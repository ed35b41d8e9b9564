/*
 * Groups keybind list-view items by a column and orders the groups by the game key each header
 * names. Headers are left bare, so the comparer can turn them back into enum values. Headers that
 * do not name a key fall back to text order.
 */
using Common.Utility;
using Common.WinForms.ListViewDisplayHelper;
using Crossfire.Keybinding;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Crossfire.GameWindows.Keybinds
{
    public class KeybindGrouper : ListViewItemColumnGrouper
    {
        /// <summary>
        /// Both constructors switch off the header prefix and the item-count suffix, leaving group
        /// headers as plain column text that the comparer can parse.
        /// </summary>
        public KeybindGrouper(ListView listView, int columnIndex) : base(listView, columnIndex) { PrependColumnHeader = false; AppendItemCount = false; }
        public KeybindGrouper(ListView listView, SortOrder sortOrder, int columnIndex) : base(listView, sortOrder, columnIndex) { PrependColumnHeader = false; AppendItemCount = false; }

        protected override IComparer<ListViewGroup> GroupSorter { get; } = new KeybindComparer();

        private class KeybindComparer : IComparer<ListViewGroup>
        {
            public int Compare(ListViewGroup x, ListViewGroup y)
            {
                // Both headers must parse as GameKeys descriptions. If either fails, such as a
                // header with no matching description, the pair is compared as strings instead.
                if(EnumDescription.TryParse(x.Header, true, out KeyBind.GameKeys xKey)
                    && EnumDescription.TryParse(y.Header, true, out KeyBind.GameKeys yKey))
                {
                    return EnumExtensions.CompareOrderedValues(xKey, yKey);
                }
                return x.Header.CompareTo(y.Header);
            }
        }
    }
}
