/*
 * Holds the window and panel theme: the client theme choice, main and secondary colours and fonts,
 * and the colours and style used to mark selected, highlighted and button items. Each value lives
 * in a private field with an initial default, and every setter, including those reached through
 * the XML properties, goes through the page's UpdateSetting. Colours and fonts are marked
 * XmlIgnore and are carried instead by hidden string properties: colours as HTML colour strings
 * via ColorTranslator, fonts as invariant strings via the Font TypeConverter. The
 * GameSettingsThemeWindowHelper extension methods read SelectionStyle, SelectionBackgroundColour
 * and SelectionForegroundColour when painting owner-drawn list, tree and list view items.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Common;
using Common.Settings;
using Common.WinForms;

namespace Crossfire.GameSettings
{
	/// <summary>
	/// Colour and Font settings
	/// </summary>
	[DefaultProperty( nameof( Theme ) )]
    public class GameSettingsThemeWindow : SettingsPage
	{

		/// <summary>
		/// Unique identifier for this settings page type
		/// </summary>
		public const string ID = "themewindow";

		/// <summary>
		/// Group and display name under which this page is offered in the settings menu.
		/// </summary>
		public override string SettingsDefaultGroupName => "Colours & Fonts (Theme)";
		public override string SettingsDefaultDisplayName => "Windows & Panels";



		#region WindowTheme

		/// <summary>
		/// Not initialised, so it starts at the enum's zero value, Light, which matches the
		/// DefaultValue. Theme has no XmlIgnore, so XmlSerializer writes it directly as the enum
		/// name.
		/// </summary>
		private Themes _WindowTheme;

		/// <summary>
		/// Gets or sets the Window, Menu and Toolbar Theme
		/// </summary>
		[DefaultValue( Themes.Light )]
		[SortedCategory( "Display", 1 )]
		[Description( "Window, Menu and Toolbar Theme. Requires Restart to take effect." )]
		[DisplayName( "Client Theme" )]
		public Themes Theme
		{
			get
			{
				return this._WindowTheme;
			}
			set
			{
				this.UpdateSetting( ref this._WindowTheme, value );
			}
		}

		#endregion WindowTheme



		#region Background

		/// <summary>
		/// XmlSerializer leaves out an element whose value equals its DefaultValue, and on load
		/// that property is not set, so this initialiser supplies the value. The field default, the
		/// Color DefaultValue and the string DefaultValue of XML_BackgroundColour must therefore
		/// all name the same colour.
		/// </summary>
		private Color _BackgroundColour = Color.White;

		/// <summary>
		/// Gets or sets the Colour of Background
		/// </summary>
		[DefaultValue( typeof( Color ), "White" )]
		[SortedCategory( "Panel Display", 2 )]
		[DisplayName( "Background Colour" )]
		[Description( "Default Colour of Background" )]
		[XmlIgnore]
		public Color BackgroundColour
		{
			get
			{
				return this._BackgroundColour;
			}
			set
			{
				this.UpdateSetting( ref this._BackgroundColour, value );
			}
		}

		/// <summary>
		/// Hidden from the property grid and the editor, this is what XmlSerializer writes as the
		/// Background element. ToHtml gives a named colour's name (White stays "White") or #RRGGBB
		/// for any other colour, and FromHtml parses either form back through the BackgroundColour
		/// setter.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[XmlElement( "Background" )]
		[DefaultValue( "White" )]
		public string XML_BackgroundColour
		{
			get
			{
				return ColorTranslator.ToHtml( this.BackgroundColour );
			}
			set
			{
				this.BackgroundColour = ColorTranslator.FromHtml( value );
			}
		}

		#endregion Background
		#region Foreground

		private Color _ForegroundColour = Color.Black;

		/// <summary>
		/// Gets or sets the Colour of of Foreground / Text
		/// </summary>
		[DefaultValue( typeof( Color ), "Black" )]
		[SortedCategory( "Panel Display", 2 )]
		[DisplayName( "Text Colour" )]
		[Description( "Default Colour of Foreground / Text" )]
		[XmlIgnore]
		public Color ForegroundColour
		{
			get
			{
				return this._ForegroundColour;
			}
			set
			{
				this.UpdateSetting( ref this._ForegroundColour, value );
			}
		}

		/// <summary>
		/// Same round trip as XML_BackgroundColour, written as the Foreground element.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[XmlElement( "Foreground" )]
		[DefaultValue( "Black" )]
		public string XML_ForegroundColour
		{
			get
			{
				return ColorTranslator.ToHtml( this.ForegroundColour );
			}
			set
			{
				this.ForegroundColour = ColorTranslator.FromHtml( value );
			}
		}

		#endregion Foreground
		#region Font

		/// <summary>
		/// One string serves as both the initial Font and the DefaultValue of Font and XML_Font.
		/// Because the converter parses it with the invariant culture, the decimal point in 8.25pt
		/// is read the same way under any locale.
		/// </summary>
		private const string DefaultFont = "Microsoft Sans Serif, 8.25pt";

		private Font _Font = TypeDescriptor.GetConverter( typeof( Font ) ).ConvertFromInvariantString( DefaultFont ) as Font;

		/// <summary>
		/// Gets or sets the Default Font
		/// </summary>
		[DefaultValue( typeof( Font ), DefaultFont )]
		[SortedCategory( "Panel Display", 2 )]
		[DisplayName( "Font" )]
		[Description( "Default Font" )]
		[XmlIgnore]
		public Font Font
		{
			get
			{
				return this._Font;
			}
			set
			{
				this.UpdateSetting( ref this._Font, value );
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[XmlElement( "Font" )]
		[DefaultValue( DefaultFont )]
		public string XML_Font
		{
			get
			{
				// A null Font is written as an empty string, and an empty string is read back as
				// null, so a missing font survives a save and load. Any other text must be in the
				// converter's invariant form, for example "Microsoft Sans Serif, 8.25pt".
				if( this.Font != null )
				{
					return TypeDescriptor.GetConverter( typeof( Font ) ).ConvertToInvariantString( this.Font );
				}
				return string.Empty;
			}
			set
			{
				this.Font = (value == string.Empty) ? null : TypeDescriptor.GetConverter( typeof( Font ) ).ConvertFromInvariantString( value ) as Font;
			}
		}

		#endregion Font



		#region SecondaryForeground

		private Color _SecondaryForegroundColour = Color.LightGray;

		/// <summary>
		/// Gets or sets the Colour of Secondary Foreground / Text
		/// </summary>
		[DefaultValue( typeof( Color ), "LightGray" )]
		[SortedCategory( "List Display", 5 )]
		[DisplayName( "Secondary Text Colour" )]
		[Description( "Default Colour of Secondary Foreground / Text" )]
		[XmlIgnore]
		public Color SecondaryForegroundColour
		{
			get
			{
				return this._SecondaryForegroundColour;
			}
			set
			{
				this.UpdateSetting( ref this._SecondaryForegroundColour, value );
			}
		}

		/// <summary>
		/// ColorTranslator.ToHtml spells Color.LightGray as "LightGrey". This default therefore
		/// equals what the getter returns for the untouched colour, and FromHtml accepts that
		/// spelling on load.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[XmlElement( "SecondaryForegroundColour" )]
		[DefaultValue( "LightGrey" )]
		public string XML_SecondaryForegroundColour
		{
			get
			{
				return ColorTranslator.ToHtml( this.SecondaryForegroundColour );
			}
			set
			{
				this.SecondaryForegroundColour = ColorTranslator.FromHtml( value );
			}
		}

		#endregion SecondaryForeground
		#region SecondaryFont

		private const string DefaultSecondaryFont = "Microsoft Sans Serif, 7pt";

		/// <summary>
		/// Built the same way as _Font, from the 7pt default string.
		/// </summary>
		private Font _SecondaryFont = TypeDescriptor.GetConverter( typeof( Font ) ).ConvertFromInvariantString( DefaultSecondaryFont ) as Font;

		/// <summary>
		/// Gets or sets the Secondary Font
		/// </summary>
		[DefaultValue( typeof( Font ), DefaultSecondaryFont )]
		[SortedCategory( "List Display", 5 )]
		[DisplayName( "Secondary Font" )]
		[Description( "Secondary Font" )]
		[XmlIgnore]
		public Font SecondaryFont
		{
			get
			{
				return this._SecondaryFont;
			}
			set
			{
				this.UpdateSetting( ref this._SecondaryFont, value );
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[XmlElement( "SecondaryFont" )]
		[DefaultValue( DefaultSecondaryFont )]
		public string XML_SecondaryFont
		{
			get
			{
				// Handles null and empty strings the same way as XML_Font.
				if( this.SecondaryFont != null )
				{
					return TypeDescriptor.GetConverter( typeof( Font ) ).ConvertToInvariantString( this.SecondaryFont );
				}
				return string.Empty;
			}
			set
			{
				this.SecondaryFont = (value == string.Empty) ? null : TypeDescriptor.GetConverter( typeof( Font ) ).ConvertFromInvariantString( value ) as Font;
			}
		}

		#endregion SecondaryFont



		#region SelectionForeground

		/// <summary>
		/// Transparent is the no-override marker. The helper's GetThemedForegroundColour methods
		/// test for Color.Transparent and then keep the list box's, the tree node's or the list
		/// view item's own text colour.
		/// </summary>
		private Color _SelectionForegroundColour = Color.Transparent;

		/// <summary>
		/// Gets or sets the Default Text / Foreground Colour of Selected Items
		/// </summary>
		[DefaultValue( typeof( Color ), "Transparent" )]
		[SortedCategory( "List Display", 5 )]
		[DisplayName( "Selected Text Colour" )]
		[Description( "Default Text / Foreground Colour of Selected Items. Transparent=Don't Override. Note that not all controls support changing the selection colour" )]
		[XmlIgnore]
		public Color SelectionForegroundColour
		{
			get
			{
				return this._SelectionForegroundColour;
			}
			set
			{
				this.UpdateSetting( ref this._SelectionForegroundColour, value );
			}
		}

		/// <summary>
		/// Transparent is a named colour, so it is saved by name and the no-override marker
		/// survives a save and load.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[XmlElement( "SelectionForeground" )]
		[DefaultValue( "Transparent" )]
		public string XML_SelectionForegroundColour
		{
			get
			{
				return ColorTranslator.ToHtml( this.SelectionForegroundColour );
			}
			set
			{
				this.SelectionForegroundColour = ColorTranslator.FromHtml( value );
			}
		}

		#endregion SelectionForeground
		#region SelectionBackground

		/// <summary>
		/// The helper uses this colour as the fill brush for the Fill style and as the pen colour
		/// for the three outline styles.
		/// </summary>
		private Color _SelectionBackgroundColour = Color.Gainsboro;

		/// <summary>
		/// Gets or sets the Default Highlight / Background Colour of Selected Items
		/// </summary>
		[DefaultValue( typeof( Color ), "Gainsboro" )]
		[SortedCategory( "List Display", 5 )]
		[DisplayName( "Selection Colour" )]
		[Description( "Default Highlight / Background Colour of Selected Items. Transparent=Don't Override. Note that not all controls support changing the selection colour" )]
		[XmlIgnore]
		public Color SelectionBackgroundColour
		{
			get
			{
				return this._SelectionBackgroundColour;
			}
			set
			{
				this.UpdateSetting( ref this._SelectionBackgroundColour, value );
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[XmlElement( "SelectionBackground" )]
		[DefaultValue( "Gainsboro" )]
		public string XML_SelectionBackgroundColour
		{
			get
			{
				return ColorTranslator.ToHtml( this.SelectionBackgroundColour );
			}
			set
			{
				this.SelectionBackgroundColour = ColorTranslator.FromHtml( value );
			}
		}

		#endregion SelectionBackground
		#region SelectionStyle

		/// <summary>
		/// Starts at zero, which is Fill and matches the DefaultValue, and is serialized directly
		/// as the enum name. The helper casts the style to an int pen width, so ThinOutline,
		/// Outline and ThickOutline draw inset outlines 1, 2 and 3 pixels wide, and reordering the
		/// enum would change those widths. Hidden (-1) matches no case in the helper's switch, so a
		/// selected item drawn in its active state gets no selection marking at all.
		/// </summary>
		private SelectionStyles _SelectionStyle;

		/// <summary>
		/// Gets or sets the Default Style of Selected Items
		/// </summary>
		[DefaultValue( SelectionStyles.Fill )]
		[TypeConverterAttribute( typeof( EnumDescriptionConverter ) )]
		[SortedCategory( "List Display", 5 )]
		[DisplayName( "Selection Style" )]
		[Description( "Default Style of Selected Items. Note that not all controls support changing the selection style" )]
		public SelectionStyles SelectionStyle
		{
			get
			{
				return this._SelectionStyle;
			}
			set
			{
				this.UpdateSetting( ref this._SelectionStyle, value );
			}
		}

		#endregion SelectionStyle
		#region HighlightBackground

		/// <summary>
		/// Defaults to a system colour. ToHtml writes system colours under a system colour name
		/// rather than as RGB, and FromHtml maps that name back, so after a save and load the value
		/// still follows the system highlight colour.
		/// </summary>
		private Color _HighlightBackgroundColour = SystemColors.Highlight;

		/// <summary>
		/// Gets or sets the Colour of Highlight Background
		/// </summary>
		[DefaultValue( typeof( Color ), "Highlight" )]
		[SortedCategory( "List Display", 5 )]
		[DisplayName( "Highlighted Background Colour" )]
		[Description( "Default Colour of Highlight Background" )]
		[XmlIgnore]
		public Color HighlightBackgroundColour
		{
			get
			{
				return this._HighlightBackgroundColour;
			}
			set
			{
				this.UpdateSetting( ref this._HighlightBackgroundColour, value );
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[XmlElement( "HighlightBackgroundColour" )]
		[DefaultValue( "Highlight" )]
		public string XML_HighlightBackgroundColour
		{
			get
			{
				return ColorTranslator.ToHtml( this.HighlightBackgroundColour );
			}
			set
			{
				this.HighlightBackgroundColour = ColorTranslator.FromHtml( value );
			}
		}

		#endregion HighlightBackground



		#region ButtonBackground

		/// <summary>
		/// Behaves like HighlightBackgroundColour, but is based on SystemColors.Control.
		/// </summary>
		private Color _ButtonBackgroundColour = SystemColors.Control;

		/// <summary>
		/// Gets or sets the Colour of Button Background
		/// </summary>
		[DefaultValue( typeof( Color ), "Control" )]
		[SortedCategory( "Button Display", 6 )]
		[DisplayName( "Button Background Colour" )]
		[Description( "Default Colour of Button Background" )]
		[XmlIgnore]
		public Color ButtonBackgroundColour
		{
			get
			{
				return this._ButtonBackgroundColour;
			}
			set
			{
				this.UpdateSetting( ref this._ButtonBackgroundColour, value );
			}
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[XmlElement( "ButtonBackgroundColour" )]
		[DefaultValue( "Control" )]
		public string XML_ButtonBackgroundColour
		{
			get
			{
				return ColorTranslator.ToHtml( this.ButtonBackgroundColour );
			}
			set
			{
				this.ButtonBackgroundColour = ColorTranslator.FromHtml( value );
			}
		}

		#endregion ButtonBackground



		/// <summary>
		/// Selection Styles
		/// </summary>
		public enum SelectionStyles : int
		{
			/// <summary>
			/// Fill the background
			/// </summary>
			[Description( "Fill Background" )]
			Fill,

			/// <summary>
			/// Outline the border with a thin border
			/// </summary>
			[Description( "Thin Outline" )]
			ThinOutline,

			/// <summary>
			/// Outline the border with a standard width border
			/// </summary>
			[Description( "Outline" )]
			Outline,

			/// <summary>
			/// Outline the border with a thick border
			/// </summary>
			[Description( "Thick Outline" )]
			ThickOutline,

			/// <summary>
			/// Hide the background
			/// </summary>
			Hidden = -1

		}



		/// <summary>
		/// Available Window Themes
		/// </summary>
		public enum Themes : int
		{
			/// <summary>
			/// Light Theme
			/// </summary>
			Light = 0,

			/// <summary>
			/// Dark Theme
			/// </summary>
			Dark = 1,

			/// <summary>
			/// Blue Colour Theme
			/// </summary>
			Blue = 2,

		}

	}
}
