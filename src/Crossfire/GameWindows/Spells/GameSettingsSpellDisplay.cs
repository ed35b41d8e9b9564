/*
 * Holds the spell window's toolbar settings: whether the toolbar is shown, its icon and text
 * style, and which edge it docks to. Each setter goes through UpdateSetting, and listeners tell
 * changes apart by property name.
 */
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using Common.Settings;

namespace Crossfire.GameWindows.Spells
{
    [DefaultProperty("DisplayStyle")]
    public class GameSettingsSpellDisplay : SettingsPage
    {
        public override string SettingsDefaultGroupName => "Spell Window";

        public override string SettingsDefaultDisplayName => "General";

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

        /// <summary>
        /// Defaults to ImageAndText, unlike the quest page's Image, so spell toolbar buttons show
        /// captions from the start.
        /// </summary>
        private GameSettings.ToolBarStyles _DisplayStyle = GameSettings.ToolBarStyles.ImageAndText;
        [TypeConverter(typeof(Common.WinForms.EnumDescriptionConverter))]
        [DefaultValue(GameSettings.ToolBarStyles.ImageAndText)]
        [SortedCategory("ToolBar Display", 7)]
        [DisplayName("Display Style")]
        [Description("Icon and Text Display Style")]
        public GameSettings.ToolBarStyles DisplayStyle
        {
            get { return _DisplayStyle; }
            set { UpdateSetting(ref _DisplayStyle, value); }
        }

        /// <summary>
        /// Defaults to Top. The quest window casts the same enum directly to DockStyle, so its
        /// members must keep DockStyle's numeric values.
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
    }
}
