/*
 * Holds the colours and fonts used for game messages as the "Messages" page of the "Theme" group.
 * Each NDI colour is a Color property that the grid shows and XML ignores. A hidden string twin
 * stores each colour in XML in ColorTranslator's HTML form, and its setter sends loaded values
 * back through the Color property. The four font settings are plain font-name strings, chosen in
 * the grid through InstalledFontNameConverter and saved without a twin. Each colour default
 * appears in three places: the field initializer, the Color DefaultValue and the twin's string
 * DefaultValue.
 */
namespace Crossfire.GameSettings
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Xml.Serialization;

    using Common.Settings;
    using Common.WinForms;

    /// <summary>
    /// NDI_Black is the property the grid selects when this page first opens.
    /// </summary>
    [DefaultProperty( "NDI_Black" )]
    public class GameSettingsNDIColours : SettingsPage
    {
        #region Properties

        public override string SettingsDefaultGroupName
        {
            get { return "Theme"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "Messages"; }
        }

        #region Colours

        /// <summary>
        /// The property names follow the message colour names, but their values can be other
        /// shades, so go by the initializers; Black is the one that stays plain black.
        /// </summary>
        private Color _NDI_Black = Color.Black;

        /// <summary>
        /// This form of DefaultValue builds the Color from the name "Black" with Color's converter,
        /// which lets the grid compare against the default and reset to it.
        /// </summary>
        [DefaultValue( typeof( Color ), "Black" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "Black" )]
        [Description( "Colour of NDI Black messages" )]
        [XmlIgnore]
        public Color NDI_Black
        {
            get { return _NDI_Black; }
            set { UpdateSetting( ref _NDI_Black, value ); }
        }

        /// <summary>
        /// Browsable false and EditorBrowsable Never hide the twin from the grid and from code
        /// completion, and XmlElement gives the saved element the Color property's name.
        /// </summary>
        [XmlElement( "NDI_Black" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "Black" )]
        public string XML_NDI_Black
        {
            // ToHtml returns the name of a known named colour, so the default gives "Black", which
            // equals the DefaultValue, and the element can be left out. An unnamed colour such as
            // Color.FromArgb(255, 128, 0) gives "#FF8000", and any alpha value is dropped.
            get { return ColorTranslator.ToHtml( NDI_Black ); }
            // FromHtml accepts both a colour name and the #RRGGBB form, and the result goes
            // through NDI_Black, so loaded values also reach UpdateSetting.
            set { NDI_Black = ColorTranslator.FromHtml( value ); }
        }

        /// <summary>
        /// White messages default to Gainsboro, a light grey rather than pure white, and all three
        /// defaults must say Gainsboro for an unchanged value to be left out of the XML.
        /// </summary>
        private Color _NDI_White = Color.Gainsboro;

        [DefaultValue( typeof( Color ), "Gainsboro" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "White" )]
        [Description( "Colour of NDI White messages" )]
        [XmlIgnore]
        public Color NDI_White
        {
            get { return _NDI_White; }
            set { UpdateSetting( ref _NDI_White, value ); }
        }

        [XmlElement( "NDI_White" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "Gainsboro" )]
        public string XML_NDI_White
        {
            // The round trip works as for Black: the default comes out as "Gainsboro", and a
            // custom colour built from 240, 240, 240 comes out as "#F0F0F0".
            get { return ColorTranslator.ToHtml( NDI_White ); }
            set { NDI_White = ColorTranslator.FromHtml( value ); }
        }

        private Color _NDI_Navy = Color.Navy;

        [DefaultValue( typeof( Color ), "Navy" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "Navy" )]
        [Description( "Colour of NDI Navy messages" )]
        [XmlIgnore]
        public Color NDI_Navy
        {
            get { return _NDI_Navy; }
            set { UpdateSetting( ref _NDI_Navy, value ); }
        }

        [XmlElement( "NDI_Navy" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "Navy" )]
        public string XML_NDI_Navy
        {
            get { return ColorTranslator.ToHtml( NDI_Navy ); }
            set { NDI_Navy = ColorTranslator.FromHtml( value ); }
        }

        /// <summary>
        /// Red and Orange keep the framework colours that match their names, so their names and
        /// values line up.
        /// </summary>
        private Color _NDI_Red = Color.Red;

        [DefaultValue( typeof( Color ), "Red" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "Red" )]
        [Description( "Colour of NDI Red messages" )]
        [XmlIgnore]
        public Color NDI_Red
        {
            get { return _NDI_Red; }
            set { UpdateSetting( ref _NDI_Red, value ); }
        }

        [XmlElement( "NDI_Red" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "Red" )]
        public string XML_NDI_Red
        {
            get { return ColorTranslator.ToHtml( NDI_Red ); }
            set { NDI_Red = ColorTranslator.FromHtml( value ); }
        }

        private Color _NDI_Orange = Color.Orange;

        [DefaultValue( typeof( Color ), "Orange" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "Orange" )]
        [Description( "Colour of NDI Orange messages" )]
        [XmlIgnore]
        public Color NDI_Orange
        {
            get { return _NDI_Orange; }
            set { UpdateSetting( ref _NDI_Orange, value ); }
        }

        [XmlElement( "NDI_Orange" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "Orange" )]
        public string XML_NDI_Orange
        {
            get { return ColorTranslator.ToHtml( NDI_Orange ); }
            set { NDI_Orange = ColorTranslator.FromHtml( value ); }
        }

        /// <summary>
        /// Blue uses DodgerBlue, so changing this default means editing the initializer, the Color
        /// DefaultValue and the twin's "DodgerBlue" together, or the twin's default stops matching.
        /// </summary>
        private Color _NDI_Blue = Color.DodgerBlue;

        [DefaultValue( typeof( Color ), "DodgerBlue" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "Blue" )]
        [Description( "Colour of NDI Blue messages" )]
        [XmlIgnore]
        public Color NDI_Blue
        {
            get { return _NDI_Blue; }
            set { UpdateSetting( ref _NDI_Blue, value ); }
        }

        [XmlElement( "NDI_Blue" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "DodgerBlue" )]
        public string XML_NDI_Blue
        {
            get { return ColorTranslator.ToHtml( NDI_Blue ); }
            set { NDI_Blue = ColorTranslator.FromHtml( value ); }
        }

        private Color _NDI_DarkOrange = Color.DarkOrange;

        [DefaultValue( typeof( Color ), "DarkOrange" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "DarkOrange" )]
        [Description( "Colour of NDI DarkOrange messages" )]
        [XmlIgnore]
        public Color NDI_DarkOrange
        {
            get { return _NDI_DarkOrange; }
            set { UpdateSetting( ref _NDI_DarkOrange, value ); }
        }

        [XmlElement( "NDI_DarkOrange" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "DarkOrange" )]
        public string XML_NDI_DarkOrange
        {
            get { return ColorTranslator.ToHtml( NDI_DarkOrange ); }
            set { NDI_DarkOrange = ColorTranslator.FromHtml( value ); }
        }

        /// <summary>
        /// Green maps to SeaGreen and LightGreen to DarkSeaGreen, so the shade is not the one the
        /// property name suggests.
        /// </summary>
        private Color _NDI_Green = Color.SeaGreen;

        [DefaultValue( typeof( Color ), "SeaGreen" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "Green" )]
        [Description( "Colour of NDI Green messages" )]
        [XmlIgnore]
        public Color NDI_Green
        {
            get { return _NDI_Green; }
            set { UpdateSetting( ref _NDI_Green, value ); }
        }

        [XmlElement( "NDI_Green" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "SeaGreen" )]
        public string XML_NDI_Green
        {
            get { return ColorTranslator.ToHtml( NDI_Green ); }
            set { NDI_Green = ColorTranslator.FromHtml( value ); }
        }

        private Color _NDI_LightGreen = Color.DarkSeaGreen;

        [DefaultValue( typeof( Color ), "DarkSeaGreen" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "LightGreen" )]
        [Description( "Colour of NDI LightGreen messages" )]
        [XmlIgnore]
        public Color NDI_LightGreen
        {
            get { return _NDI_LightGreen; }
            set { UpdateSetting( ref _NDI_LightGreen, value ); }
        }

        [XmlElement( "NDI_LightGreen" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "DarkSeaGreen" )]
        public string XML_NDI_LightGreen
        {
            get { return ColorTranslator.ToHtml( NDI_LightGreen ); }
            set { NDI_LightGreen = ColorTranslator.FromHtml( value ); }
        }

        /// <summary>
        /// The property name spells Grey, but Color.Gray and the twin's "Gray" use the framework
        /// spelling, and that spelling is the one ToHtml writes and FromHtml reads.
        /// </summary>
        private Color _NDI_Grey = Color.Gray;

        [DefaultValue( typeof( Color ), "Gray" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "Grey" )]
        [Description( "Colour of NDI Grey messages" )]
        [XmlIgnore]
        public Color NDI_Grey
        {
            get { return _NDI_Grey; }
            set { UpdateSetting( ref _NDI_Grey, value ); }
        }

        [XmlElement( "NDI_Grey" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "Gray" )]
        public string XML_NDI_Grey
        {
            get { return ColorTranslator.ToHtml( NDI_Grey ); }
            set { NDI_Grey = ColorTranslator.FromHtml( value ); }
        }

        /// <summary>
        /// Brown messages use Sienna, and the twin writes "Sienna" into the XML.
        /// </summary>
        private Color _NDI_Brown = Color.Sienna;

        [DefaultValue( typeof( Color ), "Sienna" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "Brown" )]
        [Description( "Colour of NDI Brown messages" )]
        [XmlIgnore]
        public Color NDI_Brown
        {
            get { return _NDI_Brown; }
            set { UpdateSetting( ref _NDI_Brown, value ); }
        }

        [XmlElement( "NDI_Brown" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "Sienna" )]
        public string XML_NDI_Brown
        {
            get { return ColorTranslator.ToHtml( NDI_Brown ); }
            set { NDI_Brown = ColorTranslator.FromHtml( value ); }
        }

        /// <summary>
        /// Gold is one of the few colours whose value matches its name.
        /// </summary>
        private Color _NDI_Gold = Color.Gold;

        [DefaultValue( typeof( Color ), "Gold" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "Gold" )]
        [Description( "Colour of NDI Gold messages" )]
        [XmlIgnore]
        public Color NDI_Gold
        {
            get { return _NDI_Gold; }
            set { UpdateSetting( ref _NDI_Gold, value ); }
        }

        [XmlElement( "NDI_Gold" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "Gold" )]
        public string XML_NDI_Gold
        {
            get { return ColorTranslator.ToHtml( NDI_Gold ); }
            set { NDI_Gold = ColorTranslator.FromHtml( value ); }
        }

        /// <summary>
        /// Tan messages use Khaki rather than Color.Tan, and the twin stores "Khaki".
        /// </summary>
        private Color _NDI_Tan = Color.Khaki;

        [DefaultValue( typeof( Color ), "Khaki" )]
        [SortedCategory( "Colours", 2 )]
        [DisplayName( "Tan" )]
        [Description( "Colour of NDI Tan messages" )]
        [XmlIgnore]
        public Color NDI_Tan
        {
            get { return _NDI_Tan; }
            set { UpdateSetting( ref _NDI_Tan, value ); }
        }

        [XmlElement( "NDI_Tan" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "Khaki" )]
        public string XML_NDI_Tan
        {
            get { return ColorTranslator.ToHtml( NDI_Tan ); }
            set { NDI_Tan = ColorTranslator.FromHtml( value ); }
        }

        #endregion

        #region Fonts

        /// <summary>
        /// A font setting stores only a name string. InstalledFontNameConverter gives the grid its
        /// list of choices, and the string goes to XML as it is, with no twin.
        /// </summary>
        private string _FixedFont = "Courier New";

        [SortedCategory( "Fonts", 3 )]
        [DisplayName( "Fixed Font" )]
        [TypeConverter( typeof( InstalledFontNameConverter ) )]
        [DefaultValue( "Courier New" )]
        [Description( "Font to use for fixed width messages" )]
        public string FixedFont
        {
            // The getter returns the name unchanged, and the setting itself does not check whether
            // that font exists.
            get { return _FixedFont; }
            set { UpdateSetting( ref _FixedFont, value ); }
        }

        /// <summary>
        /// Gabriola is the default name for arcane text, and only the name is kept here.
        /// </summary>
        private string _ArcaneFont = "Gabriola";

        [SortedCategory( "Fonts", 3 )]
        [DisplayName( "Arcane Font" )]
        [TypeConverter( typeof( InstalledFontNameConverter ) )]
        [DefaultValue( "Gabriola" )]
        [Description( "Font to use for arcane messages" )]
        public string ArcaneFont
        {
            get { return _ArcaneFont; }
            set { UpdateSetting( ref _ArcaneFont, value ); }
        }

        /// <summary>
        /// Handwriting and strange messages follow the same pattern: a default font name, the
        /// installed-font converter, and a plain string write through UpdateSetting.
        /// </summary>
        private string _HandwritingFont = "Segoe Script";

        [SortedCategory( "Fonts", 3 )]
        [DisplayName( "Handwriting Font" )]
        [TypeConverter( typeof( InstalledFontNameConverter ) )]
        [DefaultValue( "Segoe Script" )]
        [Description( "Font to use for handwriting messages" )]
        public string HandwritingFont
        {
            get { return _HandwritingFont; }
            set { UpdateSetting( ref _HandwritingFont, value ); }
        }

        private string _StrangeFont = "Microsoft PhagsPa";

        [SortedCategory( "Fonts", 3 )]
        [DisplayName( "Strange Font" )]
        [TypeConverter( typeof( InstalledFontNameConverter ) )]
        [DefaultValue( "Microsoft PhagsPa" )]
        [Description( "Font to use for strange messages" )]
        public string StrangeFont
        {
            get { return _StrangeFont; }
            set { UpdateSetting( ref _StrangeFont, value ); }
        }

        #endregion
        #endregion
    }
}
