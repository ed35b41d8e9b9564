using System;
using System.Collections.Generic;

namespace Common.Utility
{
    // This doesn't do anything except specialize AlphanumericComparer.
    public class AlphanumericComparer<T> : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // The type parameter T is ignored; every comparison creates a new
            // AlphanumericComparer.
            return new AlphanumericComparer().Compare(x, y);
        }
    }

    /// <summary>
    /// Natural order: runs of digits compare by their number, so "item2" sorts before "item10";
    /// other runs compare as text, ignoring case. Null sorts first.
    /// </summary>
    public class AlphanumericComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                return (x == null ? 0 : 1) - (y == null ? 0 : 1);
            }

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                bool digits = char.IsDigit(x[i]);
                if (digits != char.IsDigit(y[j]))
                {
                    return string.Compare(x.Substring(i), y.Substring(j), StringComparison.CurrentCultureIgnoreCase);
                }

                int xStart = i, yStart = j;
                while (i < x.Length && char.IsDigit(x[i]) == digits) i++;
                while (j < y.Length && char.IsDigit(y[j]) == digits) j++;
                string a = x.Substring(xStart, i - xStart), b = y.Substring(yStart, j - yStart);

                int result;
                if (digits)
                {
                    // A longer number without leading zeros is larger; equal lengths compare digit by digit.
                    a = a.TrimStart('0');
                    b = b.TrimStart('0');
                    result = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                }
                else
                {
                    result = string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
                }

                if (result != 0)
                {
                    return result;
                }
            }

            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
