/*
 * Adds a Panel toolbar display-style setting to the shared toolbar settings page. It sits in the
 * game-window toolbar category and is stored through the base page's UpdateSetting.
 */
using Common.WinForms;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Crossfire.GameWindows.Character
{
    public class CharacterToolbarSettingsPage : ToolbarSettingsPage
    {
        /// <summary>
        /// There is no initializer, so the field starts at Hidden (the enum's first member, value
        /// 0), which matches the DefaultValue attribute.
        /// </summary>
        private ToolbarDisplayStyles _PanelToolbar;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Hidden)]
        [SortedCategory(CategoryGameWindowName, CategoryGameWindow)]
        [DisplayName("Panel Toolbar")]
        [Description("Display style of Panel toolbar buttons")]
        public ToolbarDisplayStyles PanelToolbar { get { return _PanelToolbar; } set { UpdateSetting(ref _PanelToolbar, value); } }
    }
}
