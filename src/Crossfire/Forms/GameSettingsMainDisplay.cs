/*
 * Keeps the main window's general display settings: whether the toolbar shows, where it sits, and
 * the window size at startup. The Size is kept out of XML. A hidden string property carries it
 * instead and converts both ways with the invariant-culture Size converter, so a saved file reads
 * the same under any locale.
 */
namespace Crossfire.Forms
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Xml.Serialization;

    using Common.Settings;
    using GameSettings;

    [DefaultProperty( "Location" )]
    public class GameSettingsMainDisplay : SettingsPage
    {
        #region Properties

        public override string SettingsDefaultGroupName
        {
            get { return "Main Window"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "General"; }
        }

        #region ToolBar Display

        private bool _ShowToolBar = true;

        [DefaultValue( true )]
        [SortedCategory( "ToolBar Display", 7 )]
        [DisplayName( "Show Tool Bar" )]
        [Description( "Shows a toolbar for the window" )]
        public bool ShowToolBar
        {
            get { return _ShowToolBar; }
            set { UpdateSetting( ref _ShowToolBar, value ); }
        }

        /// <summary>
        /// ToolBarLocations comes from the GameSettings namespace, and this field stores the chosen
        /// member with Top as the default.
        /// </summary>
        private ToolBarLocations _Location = ToolBarLocations.Top;

        [DefaultValue( ToolBarLocations.Top )]
        [SortedCategory( "ToolBar Display", 7 )]
        [DisplayName( "Location" )]
        [Description( "Toolbar Location" )]
        public ToolBarLocations Location
        {
            get { return _Location; }
            set { UpdateSetting( ref _Location, value ); }
        }

        #endregion

        #region Display

        private Size _StartupSize = new Size( 1024, 768 );

        /// <summary>
        /// This attribute gives the default as text, which is turned into a Size through the type's
        /// converter so the grid can compare against it and reset to it.
        /// </summary>
        [DefaultValue( typeof( Size ), "1024, 768" )]
        [SortedCategory( "Display", 1 )]
        [DisplayName( "Startup Size" )]
        [Description( "Window Size on startup" )]
        [XmlIgnore]
        public Size StartupSize
        {
            get { return _StartupSize; }
            set { UpdateSetting( ref _StartupSize, value ); }
        }

        [XmlElement( "StartupSize" )]
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( "1024, 768" )]
        public string XML_StartupSize
        {
            // Invariant conversion turns the default into "1024, 768" under any culture, which
            // equals this property's DefaultValue, so the serializer can leave the element out.
            get { return TypeDescriptor.GetConverter( typeof( Size ) ).ConvertToInvariantString( StartupSize ); }
            // The value is written through StartupSize, so loaded sizes also pass through
            // UpdateSetting; a string the Size converter cannot parse makes the conversion throw.
            set { StartupSize = (Size)TypeDescriptor.GetConverter( typeof( Size ) ).ConvertFromInvariantString( value ); }
        }

        #endregion
        #endregion
    }
}
