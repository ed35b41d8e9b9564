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
}
