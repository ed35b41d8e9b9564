/*
 * Holds the quest window's user settings: row height, toolbar visibility, style and placement, and
 * the colour of each quest's step text. Each setter goes through UpdateSetting. The quest window
 * reacts to a change by matching the property name in its SettingChanged handler, so renaming a
 * property means updating that switch too. The description colour is written to XML as an HTML
 * colour string through a hidden companion property.
 */
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using Common.Settings;

namespace Crossfire.GameWindows.Quests
{
    [DefaultProperty("DisplaySize")]
    public class GameSettingsQuestDisplay : SettingsPage
    {
        public override string SettingsDefaultGroupName => "Quest Window";

        public override string SettingsDefaultDisplayName => "General";

        /// <summary>
        /// The quest window casts this enum's numeric value straight to int and uses it as the tree
        /// view's ItemHeight in pixels, so each RowDisplayHeights member's value is its row height.
        /// </summary>
        private GameSettings.RowDisplayHeights _DisplaySize = GameSettings.RowDisplayHeights.Large;
        [TypeConverter(typeof(Common.WinForms.EnumDescriptionConverter))]
        [DefaultValue(GameSettings.RowDisplayHeights.Large)]
        [SortedCategory("Display", 1)]
        [DisplayName("Display Size")]
        public GameSettings.RowDisplayHeights DisplaySize
        {
            get { return _DisplaySize; }
            set { UpdateSetting(ref _DisplaySize, value); }
        }

        private bool _ShowToolBar = true;

        [DefaultValue(true)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Show Tool Bar")]
        [Description("Shows a toolbar for the window")]
        public bool ShowToolBar
        {
            get { return _ShowToolBar; }
            set { UpdateSetting(ref _ShowToolBar, value); }
        }

        private GameSettings.ToolBarStyles _DisplayStyle = GameSettings.ToolBarStyles.Image;
        [TypeConverter(typeof(Common.WinForms.EnumDescriptionConverter))]
        [DefaultValue(GameSettings.ToolBarStyles.Image)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Display Style")]
        [Description("Icon and Text Display Style")]
        public GameSettings.ToolBarStyles DisplayStyle
        {
            get { return _DisplayStyle; }
            set { UpdateSetting(ref _DisplayStyle, value); }
        }

        /// <summary>
        /// The quest window casts this value directly to DockStyle, so each ToolBarLocations member
        /// needs the same numeric value as the matching DockStyle member.
        /// </summary>
        private GameSettings.ToolBarLocations _Location = GameSettings.ToolBarLocations.Top;
        [DefaultValue(GameSettings.ToolBarLocations.Top)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Location")]
        [Description("Toolbar Location")]
        public GameSettings.ToolBarLocations Location
        {
            get { return _Location; }
            set { UpdateSetting(ref _Location, value); }
        }

        /// <summary>
        /// XmlIgnore keeps the Color itself out of XML serialization; its stored form is
        /// XML_DescriptionColor below.
        /// </summary>
        private Color _DescriptionColor = Color.LightGray;
        [DefaultValue(typeof(System.Drawing.Color), "LightGray")]
        [SortedCategory("Colours", 2)]
        [DisplayName("Description Color")]
        [Description("Colour of Quest Description")]
        [XmlIgnore]
        public Color DescriptionColor
        {
            get { return _DescriptionColor; }
            set { UpdateSetting(ref _DescriptionColor, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DescriptionColor"), DefaultValue("LightGrey")]
        public string XML_DescriptionColor
        {
            // ToHtml gives a named colour's HTML name or an #RRGGBB string, and FromHtml parses
            // either back, so the colour survives a save and load of the settings file.
            get => System.Drawing.ColorTranslator.ToHtml(DescriptionColor);
            set => DescriptionColor = System.Drawing.ColorTranslator.FromHtml(value);
        }
    }
}
