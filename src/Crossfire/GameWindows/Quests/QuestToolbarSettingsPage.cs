/*
 * Adds a Quest toolbar display-style setting for the quests window, grouped with the other
 * game-window toolbar settings.
 */
using Common.WinForms;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Crossfire.GameWindows.Quests
{
    public class QuestToolbarSettingsPage : ToolbarSettingsPage
    {
        /// <summary>
        /// Starts as Both (image and text), matching DefaultValue, so an unchanged value counts as
        /// the default.
        /// </summary>
        private ToolbarDisplayStyles _QuestToolbar = ToolbarDisplayStyles.Both;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Both)]
        [SortedCategory(CategoryGameWindowName, CategoryGameWindow)]
        [DisplayName("Quest Toolbar")]
        [Description("Display style of Quest toolbar buttons")]
        public ToolbarDisplayStyles QuestToolbar { get { return _QuestToolbar; } set { UpdateSetting(ref _QuestToolbar, value); } }
    }
}
