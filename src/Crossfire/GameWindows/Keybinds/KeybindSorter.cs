/*
 * Sorts keybind list-view items by their tag: a pair of bind location and KeyBind. Order comes
 * only from the bound key's enum value, through the ordered-value comparison.
 */
using Common.Utility;
using Common.WinForms.ListViewDisplayHelper;
using Crossfire.Keybinding;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Crossfire.GameWindows.Keybinds
{
    public class KeybindSorter : ListViewItemTagSorter<Tuple<KeybindManager.KeybindLocations, KeyBind>>
    {
        public KeybindSorter(ListView listView) : base(listView) { }
        public KeybindSorter(ListView listView, SortOrder sortOrder) : base(listView, sortOrder) { }

        protected override IComparer<Tuple<KeybindManager.KeybindLocations, KeyBind>> TagComparer { get; } = new KeybindComparer();

        private class KeybindComparer : IComparer<Tuple<KeybindManager.KeybindLocations, KeyBind>>
        {
            public int Compare(Tuple<KeybindManager.KeybindLocations, KeyBind> x, Tuple<KeybindManager.KeybindLocations, KeyBind> y)
            {
                // Only Item2.Key is compared; Item1, the location, is ignored. Two binds on the
                // same key in different locations therefore compare as equal (0), and the base
                // sorter decides their relative order.
                return EnumExtensions.CompareOrderedValues(x.Item2.Key, y.Item2.Key);
            }
        }
    }
}
