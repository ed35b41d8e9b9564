/*
 * Holds the knowledge window's settings as a SettingsPage under the group "Knowledge Window", page
 * "General": a row display size and three toolbar options for visibility, style and location. Each
 * property reads a private field and writes through the inherited UpdateSetting, passing the field
 * by reference and its own name as a string.
 */
using System.ComponentModel;
using Common.Settings;
using Common.WinForms;

namespace Crossfire.Forms
{
    [DefaultProperty("DisplaySize")]
    public class GameSettingsKnowledgeDisplay : SettingsPage
    {        
        public override string SettingsDefaultGroupName { get { return "Knowledge Window"; } }
        public override string SettingsDefaultDisplayName { get { return "General"; } }

        #region Properties

        private RowDisplayHeights _DisplaySize = RowDisplayHeights.Large;
        /// <summary>
        /// DisplaySize has no Description attribute, so the grid shows no help text for it. Its
        /// DefaultValue of Large matches the field initializer above.
        /// </summary>
        [DefaultValue(RowDisplayHeights.Large)]
        [SortedCategory("Display", 1)]
        [DisplayName("Display Size")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public RowDisplayHeights DisplaySize
        {
            get { return _DisplaySize; }
            set { UpdateSetting(ref _DisplaySize, value, "DisplaySize"); }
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
        /// Top is the default here, while the message window's Location defaults to Left. The
        /// attribute and the initializer must change together.
        /// </summary>
        private ToolBarLocations _Location = ToolBarLocations.Top;
        [DefaultValue(ToolBarLocations.Top)]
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
