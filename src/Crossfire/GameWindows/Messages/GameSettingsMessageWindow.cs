/*
 * Defines the options page for the messages window: mouse wheel behaviour, local echo, zoom, where
 * each kind of readable text appears, message formatting and the toolbar. Each setting is a
 * private field exposed through a property whose setter passes the field by reference, with the
 * new value, to the UpdateSetting method inherited from SettingsPage. The attributes on each
 * property control how it appears in a property grid: DisplayName and Description give its label
 * and help text, SortedCategory groups it, DefaultValue gives its default, and
 * EnumDescriptionConverter is attached to most enum settings.
 */
using System.ComponentModel;

using Common.Settings;
using Common.WinForms;

namespace Crossfire.GameWindows.Messages
{
    /// <summary>
    /// A property grid selects the property named by DefaultProperty when it first shows this page,
    /// so this name must match an existing property.
    /// </summary>
    [DefaultProperty("LocalEcho")]
    public class GameSettingsMessageWindow : SettingsPage
    {
        #region Overridden Properties

        /// <summary>
        /// Both overrides return fixed strings, so every instance of this page reports the same
        /// group and display name.
        /// </summary>
        public override string SettingsDefaultGroupName
        {
            get { return "Messages Window"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "General"; }
        }
        #endregion

        #region Mouse Behaviour Properties

        /// <summary>
        /// The field initializer and the DefaultValue attribute below must hold the same value,
        /// because a property grid treats a value equal to DefaultValue as unchanged (not shown in
        /// bold) and uses it when the setting is reset.
        /// </summary>
        private GameSettings.MouseScrollWheelAmounts _MouseWheelScrollAmount = GameSettings.MouseScrollWheelAmounts.Default;
        [TypeConverter(typeof(EnumDescriptionConverter)),
            DefaultValue(GameSettings.MouseScrollWheelAmounts.Default),
            SortedCategory("Mouse Behaviour", 0),
            DisplayName("Mouse Wheel Scroll"),
            Description("Amount to scroll the list when using the mouse scroll wheel")]
        public GameSettings.MouseScrollWheelAmounts MouseWheelScrollAmount
        {
            get { return _MouseWheelScrollAmount; }
            // Every setter in this class follows this pattern, passing the backing field by
            // reference rather than assigning it directly.
            set { UpdateSetting(ref _MouseWheelScrollAmount, value); }
        }
        
        /// <summary>
        /// Off by default, so Control plus the mouse wheel changes the font zoom only after the
        /// user turns this on.
        /// </summary>
        private bool _MouseWheelZoom = false;
        [DefaultValue(false),
            SortedCategory("Mouse Behaviour", 0),
            DisplayName("Mouse Wheel Zoom"),
            Description("Allow holding Control and moving Mouse Wheel to change the font zoom")]
        public bool MouseWheelZoom
        {
            get { return _MouseWheelZoom; }
            set { UpdateSetting(ref _MouseWheelZoom, value); }
        }
        #endregion

        #region Behaviour Properties

        /// <summary>
        /// Off by default, so text typed in the client window is not repeated in the messages list
        /// unless enabled.
        /// </summary>
        private bool _LocalEcho = false;
        [
            DefaultValue(false),
            SortedCategory("Behaviour", 1),
            DisplayName("Local Echo"),
            Description("Display messages typed in the client window")
        ]
        public bool LocalEcho
        {
            get { return _LocalEcho; }
            set { UpdateSetting(ref _LocalEcho, value); }
        }
        #endregion

        #region Display Properties

        private float _ZoomFactor = 1;
        /// <summary>
        /// The float cast makes the attribute store a boxed Single. An uncast 1 would store an
        /// Int32, which never equals the float 1 held by the property, so the grid would always
        /// treat the default zoom as changed.
        /// </summary>
        [
            DefaultValue((float)1),
            SortedCategory("Display", 2),
            DisplayName("Zoom Factor"),
            Description("Zoom level of message window")
        ]
        public float ZoomFactor
        {
            get { return _ZoomFactor; }
            set { UpdateSetting(ref _ZoomFactor, value); }
        }
        #endregion

        #region Message Location Properties

        /// <summary>
        /// The five message location settings below share the category "Message Locations" with
        /// number 3. Each one starts as PopupMessage, so books, cards, paper, monuments and signs
        /// all open in a popup until the user changes them.
        /// </summary>
        private MessageLocations _MessageLocationBooks = MessageLocations.PopupMessage;
        [
            DefaultValue(MessageLocations.PopupMessage),
            TypeConverter(typeof(EnumDescriptionConverter)),
            SortedCategory("Message Locations", 3),
            DisplayName("Books"),
            Description("Location to display message when reading books")
        ]
        public MessageLocations MessageLocationBooks
        {
            get { return _MessageLocationBooks; }
            set { UpdateSetting(ref _MessageLocationBooks, value); }
        }

        private MessageLocations _MessageLocationCards = MessageLocations.PopupMessage;
        [
            DefaultValue(MessageLocations.PopupMessage),
            TypeConverter(typeof(EnumDescriptionConverter)),
            SortedCategory("Message Locations", 3),
            DisplayName("Cards"),
            Description("Location to display message when reading cards")
        ]
        public MessageLocations MessageLocationCards
        {
            get { return _MessageLocationCards; }
            set { UpdateSetting(ref _MessageLocationCards, value); }
        }

        private MessageLocations _MessageLocationPaper = MessageLocations.PopupMessage;
        [
            DefaultValue(MessageLocations.PopupMessage),
            TypeConverter(typeof(EnumDescriptionConverter)),
            SortedCategory("Message Locations", 3),
            DisplayName("Paper"),
            Description("Location to display message when reading paper")
        ]
        public MessageLocations MessageLocationPaper
        {
            get { return _MessageLocationPaper; }
            set { UpdateSetting(ref _MessageLocationPaper, value); }
        }

        private MessageLocations _MessageLocationMonuments = MessageLocations.PopupMessage;
        [
            DefaultValue(MessageLocations.PopupMessage),
            TypeConverter(typeof(EnumDescriptionConverter)),
            SortedCategory("Message Locations", 3),
            DisplayName("Monuments"),
            Description("Location to display message when reading monuments")
        ]
        public MessageLocations MessageLocationMonuments
        {
            get { return _MessageLocationMonuments; }
            set { UpdateSetting(ref _MessageLocationMonuments, value); }
        }

        private MessageLocations _MessageLocationSigns = MessageLocations.PopupMessage;
        [
            DefaultValue(MessageLocations.PopupMessage),
            TypeConverter(typeof(EnumDescriptionConverter)),
            SortedCategory("Message Locations", 3),
            DisplayName("Signs"),
            Description("Location to display message when reading signs")
        ]
        public MessageLocations MessageLocationSigns
        {
            get { return _MessageLocationSigns; }
            set { UpdateSetting(ref _MessageLocationSigns, value); }
        }
        #endregion

        #region Message Format Properties

        /// <summary>
        /// The three format flags in this group all start off, so by default messages are shown
        /// without a timestamp, type or subtype.
        /// </summary>
        private bool _ShowTimeStamps = false;
        [
            DefaultValue(false),
            SortedCategory("Message Format", 5),
            DisplayName("Show Timestamps"),
            Description("Display timestamps with each message")
        ]
        public bool ShowTimeStamps
        {
            get { return _ShowTimeStamps; }
            set { UpdateSetting(ref _ShowTimeStamps, value); }
        }

        private bool _ShowMessageTypes = false;
        [
            DefaultValue(false),
            SortedCategory("Message Format", 5),
            DisplayName("Show Message Types"),
            Description("Display message type with message")
        ]
        public bool ShowMessageTypes
        {
            get { return _ShowMessageTypes; }
            set { UpdateSetting(ref _ShowMessageTypes, value); }
        }

        private bool _ShowMessageSubTypes = false;
        [
            DefaultValue(false),
            SortedCategory("Message Format", 5),
            DisplayName("Show Message Sub-Types"),
            Description("Display message subtype with message")
        ]
        public bool ShowMessageSubTypes
        {
            get { return _ShowMessageSubTypes; }
            set { UpdateSetting(ref _ShowMessageSubTypes, value); }
        }
        #endregion

        #region ToolBarDisplay Properties
        /// <summary>
        /// This is the only boolean on the page that defaults to true, so the toolbar is visible
        /// unless the user hides it.
        /// </summary>
        private bool _ShowToolBar = true;
        [
            DefaultValue(true),
            SortedCategory("ToolBar Display", 7),
            DisplayName("Show Tool Bar"),
            Description("Shows a toolbar for the window")
        ]
        public bool ShowToolBar
        {
            get { return _ShowToolBar; }
            set { UpdateSetting(ref _ShowToolBar, value); }
        }

        /// <summary>
        /// Starts as Image, and uses EnumDescriptionConverter like the other enum settings here.
        /// </summary>
        private GameSettings.ToolBarStyles _DisplayStyle = GameSettings.ToolBarStyles.Image;
        [
            TypeConverter(typeof(EnumDescriptionConverter)),
            DefaultValue(GameSettings.ToolBarStyles.Image),
            SortedCategory("ToolBar Display", 7),
            DisplayName("Display Style"),
            Description("Icon and Text Display Style")
        ]
        public GameSettings.ToolBarStyles DisplayStyle
        {
            get { return _DisplayStyle; }
            set { UpdateSetting(ref _DisplayStyle, value); }
        }

        private GameSettings.ToolBarLocations _Location = GameSettings.ToolBarLocations.Left;
        /// <summary>
        /// No TypeConverter is attached here, so a property grid falls back to the standard enum
        /// converter and lists the ToolBarLocations member names as they are written.
        /// </summary>
        [
            DefaultValue(GameSettings.ToolBarLocations.Left),
            SortedCategory("ToolBar Display", 7),
            DisplayName("Location"),
            Description("Toolbar Location")
        ]
        public GameSettings.ToolBarLocations Location
        {
            get { return _Location; }
            set { UpdateSetting(ref _Location, value); }
        }
        #endregion
    }
}
