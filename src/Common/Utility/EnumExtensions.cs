/*
 * Turns enum values into readable text through their DescriptionAttribute, and maps flag
 * combinations to other values by the first matching key in a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Common.Utility
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value) => ((DescriptionAttribute)Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute)))?.Description ?? value.ToString();
        /// <summary>
        /// Each declared value contained in flags is described in GetValues order and joined with
        /// sep; a zero-valued member always passes HasFlag, so for flags 5 with members None=0,
        /// A=1, B=4 and no descriptions the result is "None|A|B".
        /// </summary>
        public static string GetDescriptions(this Enum flags, string sep = "|")
        {
            List<string> parts = new List<string>();

            foreach (Enum val in Enum.GetValues(flags.GetType()))
            {
                if (!flags.HasFlag(val))
                {
                    continue;
                }

                parts.Add(GetDescription(val));
            }

            return string.Join(sep, parts);
        }

        /// <summary>
        /// Pairs are tried in list order and the first key wholly contained in e wins, so more
        /// specific keys belong earlier; with no match defaultValue is returned.
        /// </summary>
        public static U LookupFlags<T, U>(this T e, U defaultValue, List<KeyValuePair<T, U>> valueLookup) where T : Enum
        {
            foreach (KeyValuePair<T, U> pair in valueLookup)
            {
                if (e.HasFlag(pair.Key))
                {
                    return pair.Value;
                }
            }
            return defaultValue;
        }
    }
}
