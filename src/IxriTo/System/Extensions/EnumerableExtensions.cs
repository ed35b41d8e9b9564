using System.Collections.Generic;
using System.Linq;

namespace IxriTo.System.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The sequence followed by one more item.
        /// </summary>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> source, T item)
        {
            return source.Append(item);
        }
    }
}
