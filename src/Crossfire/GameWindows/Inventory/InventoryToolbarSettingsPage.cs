/*
 * Defines two stacked toolbar settings pages for the inventory window. The first adds only the
 * Find toolbar style, and the second derives from it and adds the Filter toolbar style. Both
 * settings land in the game-window toolbar category.
 */
using Common.WinForms;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Crossfire.GameWindows.Inventory
{
    /// <summary>
    /// Holds only the Find setting. InventoryToolbarSettingsPage inherits it, so a page built from
    /// this class shows Find without Filter.
    /// </summary>
    public class InventoryToolbarSettingsFindPage : ToolbarSettingsPage
    {
        private ToolbarDisplayStyles _FindToolbar = ToolbarDisplayStyles.Image;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Image)]
        [SortedCategory(CategoryGameWindowName, CategoryGameWindow)]
        [DisplayName("Find Toolbar")]
        [Description("Display style of Find toolbar buttons")]
        public ToolbarDisplayStyles FindToolbar { get { return _FindToolbar; } set { UpdateSetting(ref _FindToolbar, value); } }
    }

    /// <summary>
    /// Inherits FindToolbar and the base toolbar settings, then adds FilterToolbar. Both properties
    /// appear in the property grid under the same category.
    /// </summary>
    public class InventoryToolbarSettingsPage : InventoryToolbarSettingsFindPage
    {
        private ToolbarDisplayStyles _FilterToolbar = ToolbarDisplayStyles.Both;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Both)]
        [SortedCategory(CategoryGameWindowName, CategoryGameWindow)]
        [DisplayName("Filter Toolbar")]
        [Description("Display style of Filter toolbar buttons")]
        public ToolbarDisplayStyles FilterToolbar { get { return _FilterToolbar; } set { UpdateSetting(ref _FilterToolbar, value); } }
    }
}
