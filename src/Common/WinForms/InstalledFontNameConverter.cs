using System.ComponentModel;
using System.Drawing.Text;
using System.Linq;

namespace Common.WinForms
{
    /// <summary>
    /// Offers the installed font family names for a string property; other names can still be typed.
    /// </summary>
    public class InstalledFontNameConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                return new StandardValuesCollection(fonts.Families.Select(x => x.Name).ToArray());
            }
        }
    }
}
