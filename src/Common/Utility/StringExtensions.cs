using System.Globalization;

namespace Common.Utility
{
    public static class StringExtensions
    {
        /// <summary>
        /// Capitalises each word with the current culture, e.g. "fire ball" gives "Fire Ball"; words
        /// written all in capitals are kept.
        /// </summary>
        public static string ToTitleCase(this string s) => CultureInfo.CurrentCulture.TextInfo.ToTitleCase(s);
    }
}
