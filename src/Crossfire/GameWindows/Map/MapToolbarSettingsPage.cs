/*
 * Adds a Zoom toolbar display-style setting for the map window on top of the shared toolbar
 * settings page.
 */
using Common.WinForms;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Crossfire.GameWindows.Map
{
    public class MapToolbarSettingsPage : ToolbarSettingsPage
    {
        /// <summary>
        /// Starts as Both (image and text). This matches DefaultValue, so an unchanged value is
        /// treated as the default.
        /// </summary>
        private ToolbarDisplayStyles _ZoomToolbar = ToolbarDisplayStyles.Both;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Both)]
        [SortedCategory(CategoryGameWindowName, CategoryGameWindow)]
        [DisplayName("Zoom Toolbar")]
        [Description("Display style of Zoom toolbar buttons")]
        public ToolbarDisplayStyles ZoomToolbar { get { return _ZoomToolbar; } set { UpdateSetting(ref _ZoomToolbar, value); } }
    }
}
