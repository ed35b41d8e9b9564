/*
 * Adds Add overloads so lists of key-value pairs and of two- to four-item tuples take the parts
 * directly, which also lets collection initializers write entries such as { key, value }.
 */
using System.Collections.Generic;

namespace Common.Utility
{
    // Extension functions for lists
    public static class ListExtensions
    {
        /// <summary>
        /// Wraps the parts in a new pair or tuple before adding it to the list.
        /// </summary>
        public static void Add<T, U>(this List<KeyValuePair<T, U>> list, T key, U value)
        {
            list.Add(new KeyValuePair<T, U>(key, value));
        }

        public static void Add<T, U>(this List<System.Tuple<T, U>> list, T item1, U item2)
        {
            list.Add(new System.Tuple<T, U>(item1, item2));
        }

        public static void Add<T, U, V>(this List<System.Tuple<T, U, V>> list, T item1, U item2, V item3)
        {
            list.Add(new System.Tuple<T, U, V>(item1, item2, item3));
        }

        public static void Add<T, U, V, X>(this List<System.Tuple<T, U, V, X>> list, T item1, U item2, V item3, X item4)
        {
            list.Add(new System.Tuple<T, U, V, X>(item1, item2, item3, item4));
        }
    }
}
