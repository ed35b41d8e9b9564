/*
 * Converts enum values to and from text by description, taking the member list fresh from EnumType
 * on every use. ConvertFrom accepts the comma-joined text that ConvertTo writes and ORs the
 * members' numeric values back together into one value of EnumType.
 */
using Common.Utility;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Common.WinForms
{
    /// <summary>
    /// Shows and parses enum values by their [Description] (the member name when there is none). A
    /// flag combination with no member of its own is written as its members joined by ", ".
    /// </summary>
    public class EnumDescriptionConverter : EnumConverter
    {
        public EnumDescriptionConverter(Type type) : base(type) { }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Enum e && e.GetType() == EnumType)
            {
                if (Enum.IsDefined(EnumType, e))
                {
                    return e.GetDescription();
                }
                // Zero-valued members are skipped because HasFlag of zero is true for every value.
                // For example, with None=0, A=1, B=2 and C=4, the value 5 gives the descriptions
                // of A and C.
                return string.Join(", ", Members.Where(x => Convert.ToInt64(x) != 0 && e.HasFlag(x)).Select(x => x.GetDescription()));
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                long result = 0;
                foreach (string part in text.Split(',').Select(x => x.Trim()))
                {
                    // A part matches either a member's description or its name. If any part
                    // matches neither, the whole text is handed to EnumConverter's own parsing
                    // instead.
                    Enum member = Members.FirstOrDefault(x => x.GetDescription() == part || x.ToString() == part);
                    if (member == null)
                    {
                        return base.ConvertFrom(context, culture, value);
                    }
                    result |= Convert.ToInt64(member);
                }
                return Enum.ToObject(EnumType, result);
            }
            return base.ConvertFrom(context, culture, value);
        }

        private Enum[] Members => Enum.GetValues(EnumType).Cast<Enum>().ToArray();
    }
}
