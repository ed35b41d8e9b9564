/*
 * Holds the theme for message text: one colour per NDI message colour name, plus four font names
 * for fixed, arcane, handwriting and strange messages, shown under Colours & Fonts. Each colour
 * has two faces: a Color property that the grid edits and that is marked XmlIgnore, and a hidden
 * XML_ string twin that the XmlSerializer writes as an element with the NDI name, converting
 * through ColorTranslator's HTML form. Font names are plain strings stored as given. All writes,
 * including those made while loading XML, reach the fields through UpdateSetting.
 */
using Common.Settings;
using Common.WinForms;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Crossfire.GameSettings
{
	/// <summary>
	/// Makes NDI_Black the property a property grid selects first.
	/// </summary>
	[DefaultProperty("NDI_Black")]
	public class GameSettingsThemeMessages : SettingsPage 
	{
		public const string ID = "thememessage";

		public override string SettingsDefaultGroupName => "Colours & Fonts (Theme)";
		public override string SettingsDefaultDisplayName => "Messages";

		/// <summary>
		/// Several fields use a colour other than their name: White is Gainsboro, Blue is
		/// DodgerBlue, Green is SeaGreen, LightGreen is DarkSeaGreen, Brown is Sienna and Tan is
		/// Khaki. Each initializer must equal both DefaultValue attributes of its pair.
		/// </summary>
		private Color _NDI_Black = Color.Black;
		private Color _NDI_White = Color.Gainsboro;
		private Color _NDI_Navy = Color.Navy;
		private Color _NDI_Red = Color.Red;
		private Color _NDI_Orange = Color.Orange;
		private Color _NDI_Blue = Color.DodgerBlue;
		private Color _NDI_DarkOrange = Color.DarkOrange;
		private Color _NDI_Green = Color.SeaGreen;
		private Color _NDI_LightGreen = Color.DarkSeaGreen;
		private Color _NDI_Grey = Color.Gray;
		private Color _NDI_Brown = Color.Sienna;
		private Color _NDI_Gold = Color.Gold;
		private Color _NDI_Tan = Color.Khaki;
		/// <summary>
		/// Font defaults are names only, and nothing here checks that the font exists.
		/// </summary>
		private string _FixedFont = "Courier New";
		private string _ArcaneFont = "Gabriola";
		private string _HandwritingFont = "Segoe Script";
		private string _StrangeFont = "Microsoft PhagsPa";

		/// <summary>
		/// Kept out of XML because the serializer cannot round-trip a Color struct's read-only
		/// members, so XML_NDI_Black carries the value instead.
		/// </summary>
		[DefaultValue(typeof(Color), "Black")]
		[SortedCategory("Colours", 2)]
		[DisplayName("Black")]
		[Description("Colour of NDI Black messages")]
		[XmlIgnore]
		public Color NDI_Black
		{
			get { return _NDI_Black; }
			set { UpdateSetting(ref _NDI_Black, value); }
		}
		/// <summary>
		/// Serialized form of NDI_Black. ToHtml returns the name for named colours and #RRGGBB
		/// otherwise. Color.Black gives "Black", which equals the DefaultValue, so the
		/// XmlSerializer omits the element, while a custom R=18, G=52, B=86 gives "#123456". On
		/// load the setter parses with FromHtml and assigns through NDI_Black, so UpdateSetting
		/// runs. An unparsable string makes FromHtml throw.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_Black")]
		[DefaultValue("Black")]
		public string XML_NDI_Black { get { return ColorTranslator.ToHtml(NDI_Black); } set { NDI_Black = ColorTranslator.FromHtml(value); } }

		/// <summary>
		/// The display name is White but the default is Gainsboro. The pair's DefaultValue strings
		/// must stay "Gainsboro", because ToHtml yields that name, not "White".
		/// </summary>
		[DefaultValue(typeof(Color), "Gainsboro")]
		[SortedCategory("Colours", 2)]
		[DisplayName("White")]
		[Description("Colour of NDI White messages")]
		[XmlIgnore]
		public Color NDI_White
		{
			get { return _NDI_White; }
			set { UpdateSetting(ref _NDI_White, value); }
		}
		/// <summary>
		/// Same pattern as XML_NDI_Black, so only a Gainsboro value is left out of the XML.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_White")]
		[DefaultValue("Gainsboro")]
		public string XML_NDI_White { get { return ColorTranslator.ToHtml(NDI_White); } set { NDI_White = ColorTranslator.FromHtml(value); } }

		[DefaultValue(typeof(Color), "Navy")]
		[SortedCategory("Colours", 2)]
		[DisplayName("Navy")]
		[Description("Colour of NDI Navy messages")]
		[XmlIgnore]
		public Color NDI_Navy
		{
			get { return _NDI_Navy; }
			set { UpdateSetting(ref _NDI_Navy, value); }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_Navy")]
		[DefaultValue("Navy")]
		public string XML_NDI_Navy { get { return ColorTranslator.ToHtml(NDI_Navy); } set { NDI_Navy = ColorTranslator.FromHtml(value); } }

		/// <summary>
		/// Red, Orange, DarkOrange and Gold keep the colour of their own name as their default.
		/// </summary>
		[DefaultValue(typeof(Color), "Red")]
		[SortedCategory("Colours", 2)]
		[DisplayName("Red")]
		[Description("Colour of NDI Red messages")]
		[XmlIgnore]
		public Color NDI_Red
		{
			get { return _NDI_Red; }
			set { UpdateSetting(ref _NDI_Red, value); }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_Red")]
		[DefaultValue("Red")]
		public string XML_NDI_Red { get { return ColorTranslator.ToHtml(NDI_Red); } set { NDI_Red = ColorTranslator.FromHtml(value); } }

		[DefaultValue(typeof(Color), "Orange")]
		[SortedCategory("Colours", 2)]
		[DisplayName("Orange")]
		[Description("Colour of NDI Orange messages")]
		[XmlIgnore]
		public Color NDI_Orange
		{
			get { return _NDI_Orange; }
			set { UpdateSetting(ref _NDI_Orange, value); }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_Orange")]
		[DefaultValue("Orange")]
		public string XML_NDI_Orange { get { return ColorTranslator.ToHtml(NDI_Orange); } set { NDI_Orange = ColorTranslator.FromHtml(value); } }

		/// <summary>
		/// The Blue message colour defaults to DodgerBlue rather than Color.Blue, so both defaults
		/// name DodgerBlue.
		/// </summary>
		[DefaultValue(typeof(Color), "DodgerBlue")]
		[SortedCategory("Colours", 2)]
		[DisplayName("Blue")]
		[Description("Colour of NDI Blue messages")]
		[XmlIgnore]
		public Color NDI_Blue
		{
			get { return _NDI_Blue; }
			set { UpdateSetting(ref _NDI_Blue, value); }
		}
		/// <summary>
		/// A saved "Blue" loads as Color.Blue and, since it differs from DodgerBlue, is written
		/// back on the next save.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_Blue")]
		[DefaultValue("DodgerBlue")]
		public string XML_NDI_Blue { get { return ColorTranslator.ToHtml(NDI_Blue); } set { NDI_Blue = ColorTranslator.FromHtml(value); } }

		[DefaultValue(typeof(Color), "DarkOrange")]
		[SortedCategory("Colours", 2)]
		[DisplayName("DarkOrange")]
		[Description("Colour of NDI DarkOrange messages")]
		[XmlIgnore]
		public Color NDI_DarkOrange
		{
			get { return _NDI_DarkOrange; }
			set { UpdateSetting(ref _NDI_DarkOrange, value); }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_DarkOrange")]
		[DefaultValue("DarkOrange")]
		public string XML_NDI_DarkOrange { get { return ColorTranslator.ToHtml(NDI_DarkOrange); } set { NDI_DarkOrange = ColorTranslator.FromHtml(value); } }

		/// <summary>
		/// Green and LightGreen map to SeaGreen and DarkSeaGreen, and their XML defaults follow
		/// those names.
		/// </summary>
		[DefaultValue(typeof(Color), "SeaGreen")]
		[SortedCategory("Colours", 2)]
		[DisplayName("Green")]
		[Description("Colour of NDI Green messages")]
		[XmlIgnore]
		public Color NDI_Green
		{
			get { return _NDI_Green; }
			set { UpdateSetting(ref _NDI_Green, value); }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_Green")]
		[DefaultValue("SeaGreen")]
		public string XML_NDI_Green { get { return ColorTranslator.ToHtml(NDI_Green); } set { NDI_Green = ColorTranslator.FromHtml(value); } }

		[DefaultValue(typeof(Color), "DarkSeaGreen")]
		[SortedCategory("Colours", 2)]
		[DisplayName("LightGreen")]
		[Description("Colour of NDI LightGreen messages")]
		[XmlIgnore]
		public Color NDI_LightGreen
		{
			get { return _NDI_LightGreen; }
			set { UpdateSetting(ref _NDI_LightGreen, value); }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_LightGreen")]
		[DefaultValue("DarkSeaGreen")]
		public string XML_NDI_LightGreen { get { return ColorTranslator.ToHtml(NDI_LightGreen); } set { NDI_LightGreen = ColorTranslator.FromHtml(value); } }

		/// <summary>
		/// The display name is spelled Grey, but the colour and both defaults use the library's
		/// Gray spelling.
		/// </summary>
		[DefaultValue(typeof(Color), "Gray")]
		[SortedCategory("Colours", 2)]
		[DisplayName("Grey")]
		[Description("Colour of NDI Grey messages")]
		[XmlIgnore]
		public Color NDI_Grey
		{
			get { return _NDI_Grey; }
			set { UpdateSetting(ref _NDI_Grey, value); }
		}
		/// <summary>
		/// The default string must be "Gray", because that is what ToHtml returns for Color.Gray;
		/// "Grey" here would cause the default to be saved every time.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_Grey")]
		[DefaultValue("Gray")]
		public string XML_NDI_Grey { get { return ColorTranslator.ToHtml(NDI_Grey); } set { NDI_Grey = ColorTranslator.FromHtml(value); } }

		/// <summary>
		/// Brown defaults to Sienna, and the XML twin below names Sienna to match.
		/// </summary>
		[DefaultValue(typeof(Color), "Sienna")]
		[SortedCategory("Colours", 2)]
		[DisplayName("Brown")]
		[Description("Colour of NDI Brown messages")]
		[XmlIgnore]
		public Color NDI_Brown
		{
			get { return _NDI_Brown; }
			set { UpdateSetting(ref _NDI_Brown, value); }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_Brown")]
		[DefaultValue("Sienna")]
		public string XML_NDI_Brown { get { return ColorTranslator.ToHtml(NDI_Brown); } set { NDI_Brown = ColorTranslator.FromHtml(value); } }

		[DefaultValue(typeof(Color), "Gold")]
		[SortedCategory("Colours", 2)]
		[DisplayName("Gold")]
		[Description("Colour of NDI Gold messages")]
		[XmlIgnore]
		public Color NDI_Gold
		{
			get { return _NDI_Gold; }
			set { UpdateSetting(ref _NDI_Gold, value); }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_Gold")]
		[DefaultValue("Gold")]
		public string XML_NDI_Gold { get { return ColorTranslator.ToHtml(NDI_Gold); } set { NDI_Gold = ColorTranslator.FromHtml(value); } }

		/// <summary>
		/// Tan defaults to Khaki, which is named in both DefaultValue attributes.
		/// </summary>
		[DefaultValue(typeof(Color), "Khaki")]
		[SortedCategory("Colours", 2)]
		[DisplayName("Tan")]
		[Description("Colour of NDI Tan messages")]
		[XmlIgnore]
		public Color NDI_Tan
		{
			get { return _NDI_Tan; }
			set { UpdateSetting(ref _NDI_Tan, value); }
		}
		/// <summary>
		/// This is the last colour pair. A new NDI colour needs the same three parts: a field, an
		/// XmlIgnore Color property, and a hidden XML_ string with a matching element name and
		/// default.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NDI_Tan")]
		[DefaultValue("Khaki")]
		public string XML_NDI_Tan { get { return ColorTranslator.ToHtml(NDI_Tan); } set { NDI_Tan = ColorTranslator.FromHtml(value); } }

		/// <summary>
		/// Unlike the colours, font names are strings the XmlSerializer writes directly, so they
		/// need no XML twin. The TypeConverter attribute governs how the grid edits the name.
		/// </summary>
		[TypeConverter(typeof(InstalledFontNameConverter))]
		[DefaultValue("Courier New")]
		[SortedCategory("Fonts", 3)]
		[DisplayName("Fixed Font")]
		[Description("Font to use for fixed width messages")]
		public string FixedFont
		{
			get { return _FixedFont; }
			set { UpdateSetting(ref _FixedFont, value); }
		}

		[TypeConverter(typeof(InstalledFontNameConverter))]
		[DefaultValue("Gabriola")]
		[SortedCategory("Fonts", 3)]
		[DisplayName("Arcane Font")]
		[Description("Font to use for arcane messages")]
		public string ArcaneFont
		{
			get { return _ArcaneFont; }
			set { UpdateSetting(ref _ArcaneFont, value); }
		}

		[TypeConverter(typeof(InstalledFontNameConverter))]
		[DefaultValue("Segoe Script")]
		[SortedCategory("Fonts", 3)]
		[DisplayName("Handwriting Font")]
		[Description("Font to use for handwriting messages")]
		public string HandwritingFont
		{
			get { return _HandwritingFont; }
			set { UpdateSetting(ref _HandwritingFont, value); }
		}

		/// <summary>
		/// This is the last font setting, and each font property repeats the same shape. Its
		/// initializer must equal its DefaultValue so that an untouched page saves no font
		/// elements.
		/// </summary>
		[TypeConverter(typeof(InstalledFontNameConverter))]
		[DefaultValue("Microsoft PhagsPa")]
		[SortedCategory("Fonts", 3)]
		[DisplayName("Strange Font")]
		[Description("Font to use for strange messages")]
		public string StrangeFont
		{
			get { return _StrangeFont; }
			set { UpdateSetting(ref _StrangeFont, value); }
		}

	}
}
