/*
 * Adds a MiniMap toolbar display-style setting to the shared toolbar settings page, in the
 * game-window toolbar category.
 */
using Common.WinForms;
using System.ComponentModel;
using System.Windows.Forms;

namespace Crossfire.GameWindows.MiniMap
{
    public class MiniMapToolbarSettingsPage : ToolbarSettingsPage
    {
        /// <summary>
        /// Starts as Image only, which matches DefaultValue, so an untouched value counts as the
        /// default.
        /// </summary>
        private ToolbarDisplayStyles _MiniMapToolbar = ToolbarDisplayStyles.Image;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Image)]
        [SortedCategory(CategoryGameWindowName, CategoryGameWindow)]
        [DisplayName("MiniMap Toolbar")]
        [Description("Display style of MiniMap toolbar buttons")]
        public ToolbarDisplayStyles MiniMapToolbar { get { return _MiniMapToolbar; } set { UpdateSetting(ref _MiniMapToolbar, value); } }
    }
}
