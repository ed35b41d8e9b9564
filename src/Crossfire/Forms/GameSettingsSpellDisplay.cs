/*
 * Holds the spell window's toolbar settings as a SettingsPage under "Spell Window", page
 * "General": whether the toolbar shows, its icon and text style, and its location. Each setter
 * passes its backing field by reference and its own name to the inherited UpdateSetting.
 */
using System.ComponentModel;
using Common.Settings;
using Common.WinForms;

namespace Crossfire.Forms
{
    /// <summary>
    /// The grid opens with DisplayStyle selected, and the string must match that property's name.
    /// </summary>
    [DefaultProperty("DisplayStyle")]
    public class GameSettingsSpellDisplay : SettingsPage
    {        
        public override string SettingsDefaultGroupName { get { return "Spell Window"; } }
        public override string SettingsDefaultDisplayName { get { return "General"; } }

        #region Properties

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

        /// <summary>
        /// ImageAndText is the default here, whereas the knowledge, quest and message pages default
        /// to Image. The attribute must match the initializer.
        /// </summary>
        private ToolBarStyles _DisplayStyle = ToolBarStyles.ImageAndText;
        [DefaultValue(ToolBarStyles.ImageAndText)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Display Style")]
        [Description("Icon and Text Display Style")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public ToolBarStyles DisplayStyle
        {
            get { return _DisplayStyle; }
            set { UpdateSetting(ref _DisplayStyle, value, "DisplayStyle"); }
        }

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
