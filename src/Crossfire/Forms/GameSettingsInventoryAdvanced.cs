/*
 * Holds the inventory window's "Advanced" display settings: composite format strings for item
 * names, plurals, weights and flags, plus a foreground colour, font style and text format for each
 * item state. Every public setter stores into its private backing field through the base page's
 * UpdateSetting, passing the field by reference. Component-model attributes (DisplayName,
 * Description, DefaultValue, Browsable) describe each property to a property grid or other
 * TypeDescriptor-based editor, while XmlIgnore, XmlElement and DefaultValue steer XmlSerializer.
 * Colours are not serialized directly: each has a hidden string twin that converts through
 * ColorTranslator, so the XML holds text such as "DarkRed" or "#4682B4".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Crossfire.Forms
{
    /// <summary>
    /// A property grid selects the DefaultProperty first when this page is shown; nameof keeps the
    /// reference valid if the colour property is renamed.
    /// </summary>
    [DefaultProperty(nameof(AppliedItemForeColor))]
    public class GameSettingsInventoryAdvanced : Common.Settings.SettingsPage
    {
        public override string SettingsDefaultGroupName => "Inventory Window";
        public override string SettingsDefaultDisplayName => "Advanced";

        /// <summary>
        /// The value is a .NET composite format string whose indices are listed in the Description.
        /// When it is formatted with string.Format, literal braces must be doubled ("{{" and "}}").
        /// An index beyond the supplied arguments, or an unbalanced brace, raises a FormatException
        /// at format time, not when the setting is stored.
        /// </summary>
        [
            DefaultValue("{0}"),
            SortedCategory("Item Display Formats", 2),
            DisplayName("Item Name Format"),
            Description("Text Format of Item Name " +
            "{0}=Name " +
            "{1}=PluralName " +
            "{2}=NumberOf " +
            "{3}=NumberOfInWords " +
            "{4}=NumberOfWithout1 " +
            "{5}=NumberOfInWordsWithout1 " +
            "{6}=Weight " +
            "{7}=TotalWeight " +
            "{8}=Tag " +
            "{9}=Location " +
            "{10}=Flags " +
            "{11}=ClientType"),
        ]
        public string ItemNameFormat { get => _ItemNameFormat; set => UpdateSetting(ref _ItemNameFormat, value); }
        /// <summary>
        /// This initializer must equal the DefaultValue above. XmlSerializer skips writing a member
        /// whose value equals its DefaultValue. If the two differed, a saved value matching the
        /// attribute would be dropped and reload as this initializer instead.
        /// </summary>
        private string _ItemNameFormat = "{0}";

        /// <summary>
        /// Used for stacks. If the arguments arrive in the Description's order, NumberOf 3 and
        /// PluralName "arrows" give "3 arrows" from the default "{2} {1}".
        /// </summary>
        [
            DefaultValue("{2} {1}"),
            SortedCategory("Item Display Formats", 2),
            DisplayName("Plural Name Format"),
            Description("Text Format of Item Name " +
            "{0}=Name " +
            "{1}=PluralName " +
            "{2}=NumberOf " +
            "{3}=NumberOfInWords " +
            "{4}=NumberOfWithout1 " +
            "{5}=NumberOfInWordsWithout1 " +
            "{6}=Weight " +
            "{7}=TotalWeight " +
            "{8}=Tag " +
            "{9}=Location " +
            "{10}=Flags " +
            "{11}=ClientType"),
        ]
        public string ItemPluralFormat { get => _ItemPluralFormat; set => UpdateSetting(ref _ItemPluralFormat, value); }
        private string _ItemPluralFormat = "{2} {1}";

        /// <summary>
        /// "n2" is the standard numeric format with group separators and two decimals under the
        /// current culture. A TotalWeight of 1234.5 becomes "1,234.50 kg" under en-US and "1.234,50
        /// kg" under de-DE. Only index 7 is used by default, so the other arguments are ignored.
        /// </summary>
        [
            DefaultValue("{7:n2} kg"),
            SortedCategory("Item Display Formats", 2),
            DisplayName("Weight Format"),
            Description("Text Format of Weight " +
            "{0}=Name " +
            "{1}=PluralName " +
            "{2}=NumberOf " +
            "{3}=NumberOfInWords " +
            "{4}=NumberOfWithout1 " +
            "{5}=NumberOfInWordsWithout1 " +
            "{6}=Weight " +
            "{7}=TotalWeight " +
            "{8}=Tag " +
            "{9}=Location " +
            "{10}=Flags " +
            "{11}=ClientType"),
        ]
        public string WeightFormat { get => _WeightFormat; set => UpdateSetting(ref _WeightFormat, value); }
        private string _WeightFormat = "{7:n2} kg";

        /// <summary>
        /// Square brackets are literal text and need no escaping; only curly braces do. A Flags
        /// argument of "applied" renders as "[ applied ]".
        /// </summary>
        [
            DefaultValue("[ {10} ]"),
            SortedCategory("Item Display Formats", 2),
            DisplayName("Flags Format"),
            Description("Text Format of Flags " +
            "{0}=Name " +
            "{1}=PluralName " +
            "{2}=NumberOf " +
            "{3}=NumberOfInWords " +
            "{4}=NumberOfWithout1 " +
            "{5}=NumberOfInWordsWithout1 " +
            "{6}=Weight " +
            "{7}=TotalWeight " +
            "{8}=Tag " +
            "{9}=Location " +
            "{10}=Flags " +
            "{11}=ClientType"),
        ]
        public string FlagsFormat { get => _FlagsFormat; set => UpdateSetting(ref _FlagsFormat, value); }
        private string _FlagsFormat = "[ {10} ]";


        /// <summary>
        /// XmlIgnore keeps XmlSerializer away from the Color struct. Its public state is read-only,
        /// so the serializer could not round-trip it. The string twin below carries the value
        /// instead. DefaultValue(typeof(Color), "Transparent") is converted through the Color type
        /// converter when the attribute is read.
        /// </summary>
        [
            DefaultValue(typeof(Color), "Transparent"),
            SortedCategory("Item Colours", 3),
            DisplayName("Applied Items"),
            Description("Foreground Colour of Applied Items, use Transparent to ignore Applied Items"),
            XmlIgnore,
        ]
        public Color AppliedItemForeColor { get => _AppliedItemForeColor; set => UpdateSetting(ref _AppliedItemForeColor, value); }
        /// <summary>
        /// Color.Transparent is the marker the Description gives for ignoring this item state. Keep
        /// it equal to the DefaultValue on both this property and its twin.
        /// </summary>
        private Color _AppliedItemForeColor = Color.Transparent;
        /// <summary>
        /// Browsable(false) hides the twin from property grids and EditorBrowsable hides it from
        /// IntelliSense. Only the serializer sees it. The XmlElement name is what saved files
        /// contain, so the C# property can be renamed freely but changing the element name leaves
        /// older saved values unread.
        /// </summary>
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("AppliedItemForeColor"),
            DefaultValue("Transparent")
        ]
        public string XML_AppliedItem_ForeColor { get => System.Drawing.ColorTranslator.ToHtml(AppliedItemForeColor); set => AppliedItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }

        /// <summary>
        /// Same pattern as the applied-item colour: the Color property is edited in the grid and
        /// ignored by XML, while the string twin after it is serialized.
        /// </summary>
        [
            DefaultValue(typeof(Color), "Transparent"),
            SortedCategory("Item Colours", 3),
            DisplayName("Blessed Items"),
            Description("Foreground Colour of Blessed Items, use Transparent to ignore Blessed Items"),
            XmlIgnore,
        ]
        public Color BlessedItemForeColor { get => _BlessedItemForeColor; set => UpdateSetting(ref _BlessedItemForeColor, value); }
        private Color _BlessedItemForeColor = Color.Transparent;
        /// <summary>
        /// FromHtml turns an empty element into Color.Empty, which is not Transparent, so an
        /// emptied XML value does not restore the default. A string FromHtml cannot parse makes it
        /// throw while the settings are being deserialized.
        /// </summary>
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("BlessedItemForeColor"),
            DefaultValue("Transparent")
        ]
        public string XML_BlessedItemForeColor { get => System.Drawing.ColorTranslator.ToHtml(BlessedItemForeColor); set => BlessedItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }

        /// <summary>
        /// DarkRed appears three times for this colour: in this attribute, in the field initializer
        /// and in the twin's string DefaultValue. All three must change together, or the default is
        /// either written needlessly or silently lost.
        /// </summary>
        [
            DefaultValue(typeof(Color), "DarkRed"),
            SortedCategory("Item Colours", 3),
            DisplayName("Cursed Items"),
            Description("Foreground Colour of Cursed Items, use Transparent to ignore Cursed Items"),
            XmlIgnore,
        ]
        public Color CursedItemForeColor { get => _CursedItemForeColor; set => UpdateSetting(ref _CursedItemForeColor, value); }
        private Color _CursedItemForeColor = Color.DarkRed;
        /// <summary>
        /// ToHtml yields "DarkRed" for the default colour, which equals this string DefaultValue,
        /// so an unchanged cursed colour is not written to XML.
        /// </summary>
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("CursedItemForeColor"),
            DefaultValue("DarkRed")
        ]
        public string XML_CursedItemForeColor { get => System.Drawing.ColorTranslator.ToHtml(CursedItemForeColor); set => CursedItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }

        /// <summary>
        /// Damned items share the cursed items' default of DarkRed, but each keeps its own field,
        /// so changing one leaves the other as it is.
        /// </summary>
        [
            DefaultValue(typeof(Color), "DarkRed"),
            SortedCategory("Item Colours", 3),
            DisplayName("Damned Items"),
            Description("Foreground Colour of Damned Items, use Transparent to ignore Damned Items"),
            XmlIgnore,
        ]
        public Color DamnedItemForeColor { get => _DamnedItemForeColor; set => UpdateSetting(ref _DamnedItemForeColor, value); }
        private Color _DamnedItemForeColor = Color.DarkRed;
        /// <summary>
        /// The element name "DamnedItemForeColor" is what saved files use; keep it if the property
        /// is renamed.
        /// </summary>
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("DamnedItemForeColor"),
            DefaultValue("DarkRed")
        ]
        public string XML_DamnedItemForeColor { get => System.Drawing.ColorTranslator.ToHtml(DamnedItemForeColor); set => DamnedItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }

        /// <summary>
        /// Transparent by default, so per the Description locked items get no special colour unless
        /// the user picks one.
        /// </summary>
        [
            DefaultValue(typeof(Color), "Transparent"),
            SortedCategory("Item Colours", 3),
            DisplayName("Locked Items"),
            Description("Foreground Colour of Locked Items, use Transparent to ignore Locked Items"),
            XmlIgnore,
        ]
        public Color LockedItemForeColor { get => _LockedItemForeColor; set => UpdateSetting(ref _LockedItemForeColor, value); }
        private Color _LockedItemForeColor = Color.Transparent;
        /// <summary>
        /// The C# property name has an underscore that the element name lacks. Only the XmlElement
        /// string matters for saved data.
        /// </summary>
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("LockedItemForeColor"),
            DefaultValue("Transparent")
        ]
        public string XML_LockedItem_ForeColor { get => System.Drawing.ColorTranslator.ToHtml(LockedItemForeColor); set => LockedItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }

        /// <summary>
        /// SteelBlue is a named known colour, so it round-trips through ToHtml and FromHtml by name
        /// rather than as hex.
        /// </summary>
        [
            DefaultValue(typeof(Color), "SteelBlue"),
            SortedCategory("Item Colours", 3),
            DisplayName("Magic Items"),
            Description("Foreground Colour of Magic Items, use Transparent to ignore Magic Items"),
            XmlIgnore,
        ]
        public Color MagicItemForeColor { get => _MagicItemForeColor; set => UpdateSetting(ref _MagicItemForeColor, value); }
        private Color _MagicItemForeColor = Color.SteelBlue;
        /// <summary>
        /// "SteelBlue" must match the name ToHtml produces for the default. Otherwise the default
        /// would be written to every saved file.
        /// </summary>
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("MagicItemForeColor"),
            DefaultValue("SteelBlue")
        ]
        public string XML_MagicItemForeColor { get => System.Drawing.ColorTranslator.ToHtml(MagicItemForeColor); set => MagicItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }

        /// <summary>
        /// Open items default to Transparent and are left uncoloured unless set.
        /// </summary>
        [
            DefaultValue(typeof(Color), "Transparent"),
            SortedCategory("Item Colours", 3),
            DisplayName("Open Items"),
            Description("Foreground Colour of Open Items, use Transparent to ignore Open Items"),
            XmlIgnore,
        ]
        public Color OpenItemForeColor { get => _OpenItemForeColor; set => UpdateSetting(ref _OpenItemForeColor, value); }
        private Color _OpenItemForeColor = Color.Transparent;
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("OpenItemForeColor"),
            DefaultValue("Transparent")
        ]
        public string XML_OpenItem_ForeColor { get => System.Drawing.ColorTranslator.ToHtml(OpenItemForeColor); set => OpenItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }

        /// <summary>
        /// Read items default to Transparent and are left uncoloured unless set.
        /// </summary>
        [
            DefaultValue(typeof(Color), "Transparent"),
            SortedCategory("Item Colours", 3),
            DisplayName("Read Items"),
            Description("Foreground Colour of Read Items, use Transparent to ignore Read Items"),
            XmlIgnore,
        ]
        public Color ReadItemForeColor { get => _ReadItemForeColor; set => UpdateSetting(ref _ReadItemForeColor, value); }
        private Color _ReadItemForeColor = Color.Transparent;
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("ReadItemForeColor"),
            DefaultValue("Transparent")
        ]
        public string XML_ReadItem_ForeColor { get => System.Drawing.ColorTranslator.ToHtml(ReadItemForeColor); set => ReadItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }

        /// <summary>
        /// Unidentified items default to Transparent and are left uncoloured unless set.
        /// </summary>
        [
            DefaultValue(typeof(Color), "Transparent"),
            SortedCategory("Item Colours", 3),
            DisplayName("Unidentified Items"),
            Description("Foreground Colour of Unidentified Items, use Transparent to ignore Unidentified Items"),
            XmlIgnore,
        ]
        public Color UnidentifiedItemForeColor { get => _UnidentifiedItemForeColor; set => UpdateSetting(ref _UnidentifiedItemForeColor, value); }
        private Color _UnidentifiedItemForeColor = Color.Transparent;
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("UnidentifiedItemForeColor"),
            DefaultValue("Transparent")
        ]
        public string XML_UnidentifiedItemForeColor { get => System.Drawing.ColorTranslator.ToHtml(UnidentifiedItemForeColor); set => UnidentifiedItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }

        /// <summary>
        /// Gold is a named known colour, so it round-trips by name like the other non-transparent
        /// defaults.
        /// </summary>
        [
            DefaultValue(typeof(Color), "Gold"),
            SortedCategory("Item Colours", 3),
            DisplayName("Unpaid Items"),
            Description("Foreground Colour of Unpaid Items, use Transparent to ignore Unpaid Items"),
            XmlIgnore,
        ]
        public Color UnpaidItemForeColor { get => _UnpaidItemForeColor; set => UpdateSetting(ref _UnpaidItemForeColor, value); }
        private Color _UnpaidItemForeColor = Color.Gold;
        /// <summary>
        /// This element name, "UnpaidItem_ForeColor", differs in form from its siblings. Saved
        /// files hold this exact name, so it must stay as written for existing values to load.
        /// </summary>
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("UnpaidItem_ForeColor"),
            DefaultValue("Gold")
        ]
        public string XML_UnpaidItemForeColor { get => System.Drawing.ColorTranslator.ToHtml(UnpaidItemForeColor); set => UnpaidItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }

        /// <summary>
        /// Untakeable items default to Transparent and are left uncoloured unless set.
        /// </summary>
        [
            DefaultValue(typeof(Color), "Transparent"),
            SortedCategory("Item Colours", 3),
            DisplayName("Untakeable Items"),
            Description("Foreground Colour of Untakeable Items, use Transparent to ignore Untakeable Items"),
            XmlIgnore,
        ]
        public Color UntakeableItemForeColor { get => _UntakeableItemForeColor; set => UpdateSetting(ref _UntakeableItemForeColor, value); }
        private Color _UntakeableItemForeColor = Color.Transparent;
        [
            Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            XmlElement("UntakeableItemForeColor"),
            DefaultValue("Transparent")
        ]
        public string XML_UntakeableItem_ForeColor { get => System.Drawing.ColorTranslator.ToHtml(UntakeableItemForeColor); set => UntakeableItemForeColor = System.Drawing.ColorTranslator.FromHtml(value); }


        /// <summary>
        /// FontStyle is a flags enum, so styles combine. Bold | Italic (value 3) shows both, and
        /// the grid's enum editor accepts such combinations as text like "Bold, Italic".
        /// </summary>
        [
            DefaultValue(FontStyle.Bold),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Applied Items"),
            Description("Font Style of Applied Items"),
        ]
        public FontStyle AppliedItemFontStyle { get => _AppliedItemFontStyle; set => UpdateSetting(ref _AppliedItemFontStyle, value); }
        /// <summary>
        /// Unlike most styles here, this field needs an explicit initializer because its default,
        /// Bold, is not the enum's zero value.
        /// </summary>
        private FontStyle _AppliedItemFontStyle = FontStyle.Bold;

        /// <summary>
        /// The field below has no initializer. It starts at default(FontStyle), which is 0 and
        /// equals FontStyle.Regular, so it agrees with this DefaultValue.
        /// </summary>
        [
            DefaultValue(FontStyle.Regular),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Blessed Items"),
            Description("Font Style of Blessed Items"),
        ]
        public FontStyle BlessedItemFontStyle { get => _BlessedItemFontStyle; set => UpdateSetting(ref _BlessedItemFontStyle, value); }
        /// <summary>
        /// If a non-Regular default is ever wanted here, add an initializer and change the
        /// DefaultValue to the same value.
        /// </summary>
        private FontStyle _BlessedItemFontStyle;

        /// <summary>
        /// Regular by default through the zero value of the field, the same as the blessed style.
        /// </summary>
        [
            DefaultValue(FontStyle.Regular),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Cursed Items"),
            Description("Font Style of Cursed Items"),
        ]
        public FontStyle CursedItemFontStyle { get => _CursedItemFontStyle; set => UpdateSetting(ref _CursedItemFontStyle, value); }
        private FontStyle _CursedItemFontStyle;

        [
            DefaultValue(FontStyle.Regular),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Damned Items"),
            Description("Font Style of Damned Items"),
        ]
        public FontStyle DamnedItemFontStyle { get => _DamnedItemFontStyle; set => UpdateSetting(ref _DamnedItemFontStyle, value); }
        private FontStyle _DamnedItemFontStyle;

        /// <summary>
        /// Italic is non-zero, so unlike the Regular styles its field needs the explicit
        /// initializer below to match this DefaultValue.
        /// </summary>
        [
            DefaultValue(FontStyle.Italic),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Locked Items"),
            Description("Font Style of Locked Items"),
        ]
        public FontStyle LockedItemFontStyle { get => _LockedItemFontStyle; set => UpdateSetting(ref _LockedItemFontStyle, value); }
        private FontStyle _LockedItemFontStyle = FontStyle.Italic;

        [
            DefaultValue(FontStyle.Regular),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Magic Items"),
            Description("Font Style of Magic Items"),
        ]
        public FontStyle MagicItemFontStyle { get => _MagicItemFontStyle; set => UpdateSetting(ref _MagicItemFontStyle, value); }
        private FontStyle _MagicItemFontStyle;

        /// <summary>
        /// Open items keep the zero-valued Regular style unless changed.
        /// </summary>
        [
            DefaultValue(FontStyle.Regular),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Open Items"),
            Description("Font Style of Open Items"),
        ]
        public FontStyle OpenItemFontStyle { get => _OpenItemFontStyle; set => UpdateSetting(ref _OpenItemFontStyle, value); }
        private FontStyle _OpenItemFontStyle;

        [
            DefaultValue(FontStyle.Regular),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Read Items"),
            Description("Font Style of Read Items"),
        ]
        public FontStyle ReadItemFontStyle { get => _ReadItemFontStyle; set => UpdateSetting(ref _ReadItemFontStyle, value); }
        private FontStyle _ReadItemFontStyle;

        /// <summary>
        /// Unidentified items keep the zero-valued Regular style unless changed.
        /// </summary>
        [
            DefaultValue(FontStyle.Regular),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Unidentified Items"),
            Description("Font Style of Unidentified Items"),
        ]
        public FontStyle UnidentifiedItemFontStyle { get => _UnidentifiedItemFontStyle; set => UpdateSetting(ref _UnidentifiedItemFontStyle, value); }
        private FontStyle _UnidentifiedItemFontStyle;

        [
            DefaultValue(FontStyle.Regular),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Unpaid Items"),
            Description("Font Style of Unpaid Items"),
        ]
        public FontStyle UnpaidItemFontStyle { get => _UnpaidItemFontStyle; set => UpdateSetting(ref _UnpaidItemFontStyle, value); }
        private FontStyle _UnpaidItemFontStyle;

        /// <summary>
        /// Untakeable items keep the zero-valued Regular style unless changed.
        /// </summary>
        [
            DefaultValue(FontStyle.Regular),
            SortedCategory("Item Font Styles", 4),
            DisplayName("Untakeable Items"),
            Description("Font Style of Untakeable Items"),
        ]
        public FontStyle UntakeableItemFontStyle { get => _UntakeableItemFontStyle; set => UpdateSetting(ref _UntakeableItemFontStyle, value); }
        private FontStyle _UntakeableItemFontStyle;


        /// <summary>
        /// Per the Description, an empty string means no per-state text format, and {0} stands for
        /// the item name. Both the attribute and the initializer use "", not null, so an unchanged
        /// value equals its DefaultValue and is not serialized.
        /// </summary>
        [
            DefaultValue(""),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Applied Items"),
            Description("Text Format of Applied Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string AppliedItemTextFormat { get => _AppliedItemTextFormat; set => UpdateSetting(ref _AppliedItemTextFormat, value); }
        private string _AppliedItemTextFormat = "";

        [
            DefaultValue(""),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Blessed Items"),
            Description("Text Format of Blessed Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string BlessedItemTextFormat { get => _BlessedItemTextFormat; set => UpdateSetting(ref _BlessedItemTextFormat, value); }
        private string _BlessedItemTextFormat = "";

        [
            DefaultValue(""),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Cursed Items"),
            Description("Text Format of Cursed Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string CursedItemTextFormat { get => _CursedItemTextFormat; set => UpdateSetting(ref _CursedItemTextFormat, value); }
        private string _CursedItemTextFormat = "";

        [
            DefaultValue(""),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Damned Items"),
            Description("Text Format of Damned Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string DamnedItemTextFormat { get => _DamnedItemTextFormat; set => UpdateSetting(ref _DamnedItemTextFormat, value); }
        private string _DamnedItemTextFormat = "";

        /// <summary>
        /// Locked items default to a suffix marker: the name "Sword" becomes "Sword *". An empty
        /// string restores the plain name per the Description. Literal braces would need doubling
        /// here as in the other format strings.
        /// </summary>
        [
            DefaultValue("{0} *"),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Locked Items"),
            Description("Text Format of Locked Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string LockedItemTextFormat { get => _LockedItemTextFormat; set => UpdateSetting(ref _LockedItemTextFormat, value); }
        /// <summary>
        /// The initializer matches the DefaultValue above, so an unchanged locked format is not
        /// written to XML.
        /// </summary>
        private string _LockedItemTextFormat = "{0} *";

        [
            DefaultValue(""),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Magic Items"),
            Description("Text Format of Magic Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string MagicItemTextFormat { get => _MagicItemTextFormat; set => UpdateSetting(ref _MagicItemTextFormat, value); }
        private string _MagicItemTextFormat = "";

        [
            DefaultValue(""),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Open Items"),
            Description("Text Format of Open Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string OpenItemTextFormat { get => _OpenItemTextFormat; set => UpdateSetting(ref _OpenItemTextFormat, value); }
        private string _OpenItemTextFormat = "";

        [
            DefaultValue(""),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Read Items"),
            Description("Text Format of Read Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string ReadItemTextFormat { get => _ReadItemTextFormat; set => UpdateSetting(ref _ReadItemTextFormat, value); }
        private string _ReadItemTextFormat = "";

        [
            DefaultValue(""),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Unidentified Items"),
            Description("Text Format of Unidentified Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string UnidentifiedItemTextFormat { get => _UnidentifiedItemTextFormat; set => UpdateSetting(ref _UnidentifiedItemTextFormat, value); }
        private string _UnidentifiedItemTextFormat = "";

        [
            DefaultValue(""),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Unpaid Items"),
            Description("Text Format of Unpaid Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string UnpaidItemTextFormat { get => _UnpaidItemTextFormat; set => UpdateSetting(ref _UnpaidItemTextFormat, value); }
        private string _UnpaidItemTextFormat = "";

        /// <summary>
        /// The last per-state text format. Like the others, it is stored through UpdateSetting and
        /// left empty by default.
        /// </summary>
        [
            DefaultValue(""),
            SortedCategory("Item Text Formats", 5),
            DisplayName("Untakeable Items"),
            Description("Text Format of Untakeable Items. Blank string is default, use {0} to indicate item name"),
        ]
        public string UntakeableItemTextFormat { get => _UntakeableItemTextFormat; set => UpdateSetting(ref _UntakeableItemTextFormat, value); }
        private string _UntakeableItemTextFormat = "";

    }
}
