/*
 * Holds the inventory window's per-state item styling: a foreground colour, a font style and a
 * text format for each of eleven item states (applied, blessed, cursed, damned, locked, magic,
 * open, read, unidentified, unpaid, untakeable). Every visible property's setter passes its
 * backing field by reference to the base SettingsPage's UpdateSetting rather than assigning it.
 * XmlSerializer cannot round-trip a Color, so each Color property is marked XmlIgnore and paired
 * with a hidden string twin that converts through ColorTranslator's HTML form. The grid edits the
 * Color property and the XML holds the string. Font styles and text formats serialize as they are.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

using Common.Settings;

namespace Crossfire.GameWindows.Inventory
{
	/// <summary>
	/// DefaultProperty makes a PropertyGrid select the applied-item colour first when this page is
	/// shown.
	/// </summary>
	[DefaultProperty("AppliedItemForeColor")]
	public class GameSettingsInventoryItems : SettingsPage
	{

		#region Page Properties

		/// <summary>
		/// This is the same group name as the Advanced page, so the two pages differ only by
		/// display name.
		/// </summary>
		public override string SettingsDefaultGroupName => "Inventory Window";
		public override string SettingsDefaultDisplayName => "Items";

		#endregion


		#region Item Colours

		/// <summary>
		/// Transparent is the default and, per the description, the value meaning this state adds
		/// no colour. The field initializer, the Color DefaultValue and the string twin's
		/// DefaultValue must all name the same colour, because a value equal to DefaultValue is
		/// shown unbold in the grid and left out of the XML.
		/// </summary>
		private Color _AppliedItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Applied Items")]
		[Description("Foreground Colour of Applied Items, use Transparent to ignore Applied Items")]
		[XmlIgnore]
		public Color AppliedItemForeColor
		{
			// Reading returns the field. Writing goes through UpdateSetting, and the XML twin
			// below also writes through this setter, so loaded values and grid edits take the same
			// path.
			get { return _AppliedItemForeColor; }
			set { UpdateSetting(ref _AppliedItemForeColor, value); }
		}
		/// <summary>
		/// This property is hidden from the grid and from IntelliSense, and exists for
		/// XmlSerializer. The element name comes from XmlElement, not from the property name, so
		/// the property can be renamed without effect. Changing the element string would leave
		/// previously saved values unread.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("AppliedItemForeColor")]
		[DefaultValue("Transparent")]
		public string XML_AppliedItem_ForeColor
		{
			get
			{
				// ToHtml writes a named colour by its name (Transparent becomes "Transparent",
				// matching the DefaultValue above) and other colours as #RRGGBB, so RGB 255,128,0
				// becomes "#FF8000". Alpha is not written, so only named or opaque colours come
				// back unchanged.
				return ColorTranslator.ToHtml(AppliedItemForeColor);
			}

			set
			{
				// This assigns the Color property, not the field, so a value read from XML passes
				// through UpdateSetting just as a grid edit does. FromHtml reads both colour names
				// and the #RRGGBB strings that ToHtml produces.
				AppliedItemForeColor = ColorTranslator.FromHtml(value);
			}
		}


		private Color _BlessedItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Blessed Items")]
		[Description("Foreground Colour of Blessed Items, use Transparent to ignore Blessed Items")]
		[XmlIgnore]
		public Color BlessedItemForeColor
		{
			get { return _BlessedItemForeColor; }
			set { UpdateSetting(ref _BlessedItemForeColor, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("BlessedItemForeColor")]
		[DefaultValue("Transparent")]
		public string XML_BlessedItemForeColor
		{
			get
			{
				return ColorTranslator.ToHtml(BlessedItemForeColor);
			}

			set
			{
				BlessedItemForeColor = ColorTranslator.FromHtml(value);
			}
		}


		/// <summary>
		/// Cursed items default to DarkRed. Both DefaultValue attributes therefore say "DarkRed",
		/// which is also the string ToHtml returns for that named colour and so the one the
		/// serializer compares against.
		/// </summary>
		private Color _CursedItemForeColor = Color.DarkRed;
		[DefaultValue(typeof(Color), "DarkRed")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Cursed Items")]
		[Description("Foreground Colour of Cursed Items, use Transparent to ignore Cursed Items")]
		[XmlIgnore]
		public Color CursedItemForeColor
		{
			get { return _CursedItemForeColor; }
			set { UpdateSetting(ref _CursedItemForeColor, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("CursedItemForeColor")]
		[DefaultValue("DarkRed")]
		public string XML_CursedItemForeColor
		{
			get
			{
				return ColorTranslator.ToHtml(CursedItemForeColor);
			}

			set
			{
				CursedItemForeColor = ColorTranslator.FromHtml(value);
			}
		}


		/// <summary>
		/// Damned items share the cursed default of DarkRed. The same three places must agree if it
		/// changes.
		/// </summary>
		private Color _DamnedItemForeColor = Color.DarkRed;
		[DefaultValue(typeof(Color), "DarkRed")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Damned Items")]
		[Description("Foreground Colour of Damned Items, use Transparent to ignore Damned Items")]
		[XmlIgnore]
		public Color DamnedItemForeColor
		{
			get { return _DamnedItemForeColor; }
			set { UpdateSetting(ref _DamnedItemForeColor, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("DamnedItemForeColor")]
		[DefaultValue("DarkRed")]
		public string XML_DamnedItemForeColor
		{
			get
			{
				return ColorTranslator.ToHtml(DamnedItemForeColor);
			}

			set
			{
				DamnedItemForeColor = ColorTranslator.FromHtml(value);
			}
		}


		private Color _LockedItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Locked Items")]
		[Description("Foreground Colour of Locked Items, use Transparent to ignore Locked Items")]
		[XmlIgnore]
		public Color LockedItemForeColor
		{
			get { return _LockedItemForeColor; }
			set { UpdateSetting(ref _LockedItemForeColor, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("LockedItemForeColor")]
		[DefaultValue("Transparent")]
		public string XML_LockedItem_ForeColor
		{
			get
			{
				return ColorTranslator.ToHtml(LockedItemForeColor);
			}

			set
			{
				LockedItemForeColor = ColorTranslator.FromHtml(value);
			}
		}


		/// <summary>
		/// Magic items default to SteelBlue. The string twin below must carry the same name.
		/// </summary>
		private Color _MagicItemForeColor = Color.SteelBlue;
		[DefaultValue(typeof(Color), "SteelBlue")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Magic Items")]
		[Description("Foreground Colour of Magic Items, use Transparent to ignore Magic Items")]
		[XmlIgnore]
		public Color MagicItemForeColor
		{
			get { return _MagicItemForeColor; }
			set { UpdateSetting(ref _MagicItemForeColor, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("MagicItemForeColor")]
		[DefaultValue("SteelBlue")]
		public string XML_MagicItemForeColor
		{
			get
			{
				return ColorTranslator.ToHtml(MagicItemForeColor);
			}

			set
			{
				MagicItemForeColor = ColorTranslator.FromHtml(value);
			}
		}


		private Color _OpenItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Open Items")]
		[Description("Foreground Colour of Open Items, use Transparent to ignore Open Items")]
		[XmlIgnore]
		public Color OpenItemForeColor
		{
			get { return _OpenItemForeColor; }
			set { UpdateSetting(ref _OpenItemForeColor, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("OpenItemForeColor")]
		[DefaultValue("Transparent")]
		public string XML_OpenItem_ForeColor
		{
			get
			{
				return ColorTranslator.ToHtml(OpenItemForeColor);
			}

			set
			{
				OpenItemForeColor = ColorTranslator.FromHtml(value);
			}
		}


		private Color _ReadItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Read Items")]
		[Description("Foreground Colour of Read Items, use Transparent to ignore Read Items")]
		[XmlIgnore]
		public Color ReadItemForeColor
		{
			get { return _ReadItemForeColor; }
			set { UpdateSetting(ref _ReadItemForeColor, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("ReadItemForeColor")]
		[DefaultValue("Transparent")]
		public string XML_ReadItem_ForeColor
		{
			get
			{
				return ColorTranslator.ToHtml(ReadItemForeColor);
			}

			set
			{
				ReadItemForeColor = ColorTranslator.FromHtml(value);
			}
		}


		private Color _UnidentifiedItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Unidentified Items")]
		[Description("Foreground Colour of Unidentified Items, use Transparent to ignore Unidentified Items")]
		[XmlIgnore]
		public Color UnidentifiedItemForeColor
		{
			get { return _UnidentifiedItemForeColor; }
			set { UpdateSetting(ref _UnidentifiedItemForeColor, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("UnidentifiedItemForeColor")]
		[DefaultValue("Transparent")]
		public string XML_UnidentifiedItemForeColor
		{
			get
			{
				return ColorTranslator.ToHtml(UnidentifiedItemForeColor);
			}

			set
			{
				UnidentifiedItemForeColor = ColorTranslator.FromHtml(value);
			}
		}


		/// <summary>
		/// Unpaid items default to Gold.
		/// </summary>
		private Color _UnpaidItemForeColor = Color.Gold;
		[DefaultValue(typeof(Color), "Gold")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Unpaid Items")]
		[Description("Foreground Colour of Unpaid Items, use Transparent to ignore Unpaid Items")]
		[XmlIgnore]
		public Color UnpaidItemForeColor
		{
			get { return _UnpaidItemForeColor; }
			set { UpdateSetting(ref _UnpaidItemForeColor, value); }
		}
		/// <summary>
		/// The stored element name is "UnpaidItem_ForeColor", which is not the property-name
		/// pattern the other colour elements follow. Settings files hold the value under exactly
		/// this name, so it must stay as written for them to keep loading.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("UnpaidItem_ForeColor")]
		[DefaultValue("Gold")]
		public string XML_UnpaidItemForeColor
		{
			get
			{
				return ColorTranslator.ToHtml(UnpaidItemForeColor);
			}

			set
			{
				UnpaidItemForeColor = ColorTranslator.FromHtml(value);
			}
		}


		/// <summary>
		/// Like the other Transparent defaults, this colour writes no XML element while it is left
		/// unchanged.
		/// </summary>
		private Color _UntakeableItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Untakeable Items")]
		[Description("Foreground Colour of Untakeable Items, use Transparent to ignore Untakeable Items")]
		[XmlIgnore]
		public Color UntakeableItemForeColor
		{
			get { return _UntakeableItemForeColor; }
			set { UpdateSetting(ref _UntakeableItemForeColor, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("UntakeableItemForeColor")]
		[DefaultValue("Transparent")]
		public string XML_UntakeableItem_ForeColor
		{
			get
			{
				return ColorTranslator.ToHtml(UntakeableItemForeColor);
			}

			set
			{
				UntakeableItemForeColor = ColorTranslator.FromHtml(value);
			}
		}

		#endregion

		#region Item Font Style

		/// <summary>
		/// FontStyle is a flags enum, so values combine, such as Bold | Italic, and XmlSerializer
		/// writes a combination as space-separated names ("Bold Italic"). Applied items default to
		/// Bold.
		/// </summary>
		private FontStyle _AppliedItemFontStyle = FontStyle.Bold;
		[DefaultValue(FontStyle.Bold)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Applied Items")]
		[Description("Font Style of Applied Items")]
		public FontStyle AppliedItemFontStyle
		{
			get { return _AppliedItemFontStyle; }
			set { UpdateSetting(ref _AppliedItemFontStyle, value); }
		}


		/// <summary>
		/// Regular is FontStyle's zero value, meaning no style bits are set. Most states default to
		/// it.
		/// </summary>
		private FontStyle _BlessedItemFontStyle = FontStyle.Regular;
		[DefaultValue(FontStyle.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Blessed Items")]
		[Description("Font Style of Blessed Items")]
		public FontStyle BlessedItemFontStyle
		{
			get { return _BlessedItemFontStyle; }
			set { UpdateSetting(ref _BlessedItemFontStyle, value); }
		}


		private FontStyle _CursedItemFontStyle = FontStyle.Regular;
		[DefaultValue(FontStyle.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Cursed Items")]
		[Description("Font Style of Cursed Items")]
		public FontStyle CursedItemFontStyle
		{
			get { return _CursedItemFontStyle; }
			set { UpdateSetting(ref _CursedItemFontStyle, value); }
		}


		private FontStyle _DamnedItemFontStyle = FontStyle.Regular;
		[DefaultValue(FontStyle.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Damned Items")]
		[Description("Font Style of Damned Items")]
		public FontStyle DamnedItemFontStyle
		{
			get { return _DamnedItemFontStyle; }
			set { UpdateSetting(ref _DamnedItemFontStyle, value); }
		}


		/// <summary>
		/// Locked items default to Italic. Together with Applied's Bold, these are the only
		/// font-style defaults that are not Regular.
		/// </summary>
		private FontStyle _LockedItemFontStyle = FontStyle.Italic;
		[DefaultValue(FontStyle.Italic)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Locked Items")]
		[Description("Font Style of Locked Items")]
		public FontStyle LockedItemFontStyle
		{
			get { return _LockedItemFontStyle; }
			set { UpdateSetting(ref _LockedItemFontStyle, value); }
		}


		private FontStyle _MagicItemFontStyle = FontStyle.Regular;
		[DefaultValue(FontStyle.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Magic Items")]
		[Description("Font Style of Magic Items")]
		public FontStyle MagicItemFontStyle
		{
			get { return _MagicItemFontStyle; }
			set { UpdateSetting(ref _MagicItemFontStyle, value); }
		}


		private FontStyle _OpenItemFontStyle = FontStyle.Regular;
		[DefaultValue(FontStyle.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Open Items")]
		[Description("Font Style of Open Items")]
		public FontStyle OpenItemFontStyle
		{
			get { return _OpenItemFontStyle; }
			set { UpdateSetting(ref _OpenItemFontStyle, value); }
		}


		private FontStyle _ReadItemFontStyle = FontStyle.Regular;
		[DefaultValue(FontStyle.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Read Items")]
		[Description("Font Style of Read Items")]
		public FontStyle ReadItemFontStyle
		{
			get { return _ReadItemFontStyle; }
			set { UpdateSetting(ref _ReadItemFontStyle, value); }
		}


		private FontStyle _UnidentifiedItemFontStyle = FontStyle.Regular;
		[DefaultValue(FontStyle.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Unidentified Items")]
		[Description("Font Style of Unidentified Items")]
		public FontStyle UnidentifiedItemFontStyle
		{
			get { return _UnidentifiedItemFontStyle; }
			set { UpdateSetting(ref _UnidentifiedItemFontStyle, value); }
		}


		private FontStyle _UnpaidItemFontStyle = FontStyle.Regular;
		[DefaultValue(FontStyle.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Unpaid Items")]
		[Description("Font Style of Unpaid Items")]
		public FontStyle UnpaidItemFontStyle
		{
			get { return _UnpaidItemFontStyle; }
			set { UpdateSetting(ref _UnpaidItemFontStyle, value); }
		}


		private FontStyle _UntakeableItemFontStyle = FontStyle.Regular;
		[DefaultValue(FontStyle.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Untakeable Items")]
		[Description("Font Style of Untakeable Items")]
		public FontStyle UntakeableItemFontStyle
		{
			get { return _UntakeableItemFontStyle; }
			set { UpdateSetting(ref _UntakeableItemFontStyle, value); }
		}

		#endregion

		#region Item Text Format

		/// <summary>
		/// Per its description, an empty string means the default text. A non-empty value uses {0}
		/// for the item name, so by that convention "{0} (worn)" for an item named "ring" reads
		/// "ring (worn)".
		/// </summary>
		private string _AppliedItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Applied Items")]
		[Description("Text Format of Applied Items. Blank string is default, use {0} to indicate item name")]
		public string AppliedItemTextFormat
		{
			get { return _AppliedItemTextFormat; }
			set { UpdateSetting(ref _AppliedItemTextFormat, value); }
		}


		private string _BlessedItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Blessed Items")]
		[Description("Text Format of Blessed Items. Blank string is default, use {0} to indicate item name")]
		public string BlessedItemTextFormat
		{
			get { return _BlessedItemTextFormat; }
			set { UpdateSetting(ref _BlessedItemTextFormat, value); }
		}


		private string _CursedItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Cursed Items")]
		[Description("Text Format of Cursed Items. Blank string is default, use {0} to indicate item name")]
		public string CursedItemTextFormat
		{
			get { return _CursedItemTextFormat; }
			set { UpdateSetting(ref _CursedItemTextFormat, value); }
		}


		private string _DamnedItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Damned Items")]
		[Description("Text Format of Damned Items. Blank string is default, use {0} to indicate item name")]
		public string DamnedItemTextFormat
		{
			get { return _DamnedItemTextFormat; }
			set { UpdateSetting(ref _DamnedItemTextFormat, value); }
		}


		/// <summary>
		/// Locked items default to "{0} *", so by the description's convention an item named "key"
		/// reads "key *".
		/// </summary>
		private string _LockedItemTextFormat = "{0} *";
		[DefaultValue("{0} *")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Locked Items")]
		[Description("Text Format of Locked Items. Blank string is default, use {0} to indicate item name")]
		public string LockedItemTextFormat
		{
			get { return _LockedItemTextFormat; }
			set { UpdateSetting(ref _LockedItemTextFormat, value); }
		}


		private string _MagicItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Magic Items")]
		[Description("Text Format of Magic Items. Blank string is default, use {0} to indicate item name")]
		public string MagicItemTextFormat
		{
			get { return _MagicItemTextFormat; }
			set { UpdateSetting(ref _MagicItemTextFormat, value); }
		}


		/// <summary>
		/// Open items default to "{0} (Open)". This and the locked format are the only non-empty
		/// text-format defaults on the page.
		/// </summary>
		private string _OpenItemTextFormat = "{0} (Open)";
		[DefaultValue("{0} (Open)")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Open Items")]
		[Description("Text Format of Open Items. Blank string is default, use {0} to indicate item name")]
		public string OpenItemTextFormat
		{
			get { return _OpenItemTextFormat; }
			set { UpdateSetting(ref _OpenItemTextFormat, value); }
		}


		private string _ReadItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Read Items")]
		[Description("Text Format of Read Items. Blank string is default, use {0} to indicate item name")]
		public string ReadItemTextFormat
		{
			get { return _ReadItemTextFormat; }
			set { UpdateSetting(ref _ReadItemTextFormat, value); }
		}


		private string _UnidentifiedItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Unidentified Items")]
		[Description("Text Format of Unidentified Items. Blank string is default, use {0} to indicate item name")]
		public string UnidentifiedItemTextFormat
		{
			get { return _UnidentifiedItemTextFormat; }
			set { UpdateSetting(ref _UnidentifiedItemTextFormat, value); }
		}


		private string _UnpaidItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Unpaid Items")]
		[Description("Text Format of Unpaid Items. Blank string is default, use {0} to indicate item name")]
		public string UnpaidItemTextFormat
		{
			get { return _UnpaidItemTextFormat; }
			set { UpdateSetting(ref _UnpaidItemTextFormat, value); }
		}


		/// <summary>
		/// As with every text format here, DefaultValue must equal the initializer. The serializer
		/// drops a value equal to DefaultValue, and loading then keeps whatever the initializer
		/// set.
		/// </summary>
		private string _UntakeableItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Untakeable Items")]
		[Description("Text Format of Untakeable Items. Blank string is default, use {0} to indicate item name")]
		public string UntakeableItemTextFormat
		{
			get { return _UntakeableItemTextFormat; }
			set { UpdateSetting(ref _UntakeableItemTextFormat, value); }
		}

		#endregion

	}

}
