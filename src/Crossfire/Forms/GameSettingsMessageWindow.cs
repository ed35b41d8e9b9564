/*
 * Holds the message window's settings as a SettingsPage under "Messages Window", page "General":
 * local echo, a zoom factor, three switches for what is printed alongside each message, and the
 * toolbar options. Every setter passes its backing field by reference to the inherited
 * UpdateSetting together with the property name, so each name string must follow any rename.
 * Fields without an initializer start at false, which matches their DefaultValue(false)
 * attributes.
 */
using System.ComponentModel;
using Common.Settings;
using Common.WinForms;

namespace Crossfire.Forms
{
    /// <summary>
    /// The grid opens with LocalEcho selected, and the string must match that property's name.
    /// </summary>
    [DefaultProperty("LocalEcho")]
    public class GameSettingsMessageWindow : SettingsPage
    {
        public override string SettingsDefaultGroupName { get { return "Messages Window"; } }
        public override string SettingsDefaultDisplayName { get { return "General"; } }

        #region Properties

        private bool _LocalEcho;
        [DefaultValue(false)]
        [SortedCategory("Behaviour",1)]
        [DisplayName("Local Echo")]
        [Description("Display messages typed in the client window")]
        public bool LocalEcho
        {
            get { return _LocalEcho; }
            set { UpdateSetting(ref _LocalEcho, value, "LocalEcho"); }
        }

        private float _ZoomFactor = 1;
        /// <summary>
        /// The default is written as 1f so the boxed value is a float. DefaultValue(1) would box an
        /// int, which does not Equals a float 1, so the grid and the XML serializer would treat an
        /// unchanged zoom of 1 as modified.
        /// </summary>
        [DefaultValue(1f)]
        [SortedCategory("Display", 2)]
        [DisplayName("Zoom Factor")]
        [Description("Zoom level of message window")]
        public float ZoomFactor
        {
            get { return _ZoomFactor; }
            set { UpdateSetting(ref _ZoomFactor, value, "ZoomFactor"); }
        }       
        private bool _ShowTimeStamps;
        [DefaultValue(false)]
        [SortedCategory("Message Format", 3)]
        [DisplayName("Show Timestamps")]
        [Description("Display timestamps with each message")]
        public bool ShowTimeStamps
        {
            get { return _ShowTimeStamps; }
            set { UpdateSetting(ref _ShowTimeStamps, value, "ShowTimeStamps"); }
        }

        private bool _ShowMessageTypes;
        [DefaultValue(false)]
        [SortedCategory("Message Format", 3)]
        [DisplayName("Show Message Types")]
        [Description("Display message type with message")]
        public bool ShowMessageTypes
        {
            get { return _ShowMessageTypes; }
            set { UpdateSetting(ref _ShowMessageTypes, value, "ShowMessageTypes"); }
        }

        /// <summary>
        /// Sub-types are shown through a switch of their own; nothing in this class ties it to
        /// ShowMessageTypes, so either can be on without the other.
        /// </summary>
        private bool _ShowMessageSubTypes;
        [DefaultValue(false)]
        [SortedCategory("Message Format", 3)]
        [DisplayName("Show Message Sub-Types")]
        [Description("Display message subtype with message")]
        public bool ShowMessageSubTypes
        {
            get { return _ShowMessageSubTypes; }
            set { UpdateSetting(ref _ShowMessageSubTypes, value, "ShowMessageSubTypes"); }
        }

        private bool _ShowToolBar = true;
        [DefaultValue(true)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Show Tool Bar")]
        [Description("Shows a toolbar for the window")]
        public bool ShowToolBar
        {
            get { return _ShowToolBar; }
            set { UpdateSetting(ref _ShowToolBar, value, "ShowToolBar"); }
        }

        private ToolBarStyles _DisplayStyle = ToolBarStyles.Image;
        [DefaultValue(ToolBarStyles.Image)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Display Style")]
        [Description("Icon and Text Display Style")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public ToolBarStyles DisplayStyle
        {
            get { return _DisplayStyle; }
            set { UpdateSetting(ref _DisplayStyle, value, "DisplayStyle"); }
        }

        /// <summary>
        /// Left is the default here, unlike the Top default on the knowledge, quest and spell
        /// pages. The initializer and the attribute must stay equal.
        /// </summary>
        private ToolBarLocations _Location = ToolBarLocations.Left;
        [DefaultValue(ToolBarLocations.Left)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Location")]
        [Description("Toolbar Location")]
        public ToolBarLocations Location
        {
            get { return _Location; }
            set { UpdateSetting(ref _Location, value, "Location"); }
        }
        #endregion
    }
}
