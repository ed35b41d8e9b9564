/*
 * Settings page for the minimap window: how many maps to keep and whether to list the saved maps.
 * Both are stored through UpdateSetting.
 */
using Common.Settings;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Crossfire.GameWindows.MiniMap
{
    [DefaultProperty("SavedMapCount")]
    public class GameSettingsMiniMapDisplay : SettingsPage
    {
        public override string SettingsDefaultGroupName { get { return "MiniMap Window"; } }
        public override string SettingsDefaultDisplayName { get { return "General"; } }

        /// <summary>
        /// Starts at 25, matching DefaultValue. The setter accepts any int, including zero or
        /// negatives.
        /// </summary>
        private int _SavedMapCount = 25;
        [DefaultValue(25)]
        [SortedCategory("Display", 1)]
        [DisplayName("Saved Map Count")]
        [Description("Number of maps to save")]
        public int SavedMapCount { get { return _SavedMapCount; } set { UpdateSetting(ref _SavedMapCount, value); } }

        /// <summary>
        /// Off by default; the initializer and the attribute agree.
        /// </summary>
        private bool _ShowSavedMaps = false;
        [DefaultValue(false)]
        [SortedCategory("Display", 1)]
        [DisplayName("Show Saved Maps")]
        [Description("Display list of saved maps")]
        public bool ShowSavedMaps { get { return _ShowSavedMaps; } set { UpdateSetting(ref _ShowSavedMaps, value); } }
    }
}
