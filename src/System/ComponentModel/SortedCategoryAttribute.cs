/*
 * Prefixes the category name with orderMax - order tab characters, and with none once order
 * reaches 10.
 */
using System;

namespace System.ComponentModel
{
    public class SortedCategoryAttribute : CategoryAttribute
    {
        private const int orderMax = 10;

        public SortedCategoryAttribute(String category, int order)
            : base(category.PadLeft(category.Length + Math.Max(0, orderMax - order), '\t'))
        { }
    }
}
