/*
 * Adds two toolbar display-style settings for the knowledge window, Knowledge and Search. Both sit
 * in the game-window toolbar category and are stored through the base page's UpdateSetting.
 */
using Common.WinForms;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Crossfire.GameWindows.Knowledge
{
    public class KnowledgeToolbarSettingsPage : ToolbarSettingsPage
    {
        /// <summary>
        /// Defaults to Both, so Knowledge buttons show image and text. The initializer and the
        /// DefaultValue attribute must stay in step.
        /// </summary>
        private ToolbarDisplayStyles _KnowledgeToolbar = ToolbarDisplayStyles.Both;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Both)]
        [SortedCategory(CategoryGameWindowName, CategoryGameWindow)]
        [DisplayName("Knowledge Toolbar")]
        [Description("Display style of Knowledge toolbar buttons")]
        public ToolbarDisplayStyles KnowledgeToolbar { get { return _KnowledgeToolbar; } set { UpdateSetting(ref _KnowledgeToolbar, value); } }

        /// <summary>
        /// Defaults to Image only, unlike the Knowledge toolbar. Again the initializer and the
        /// DefaultValue attribute must agree.
        /// </summary>
        private ToolbarDisplayStyles _SearchToolbar = ToolbarDisplayStyles.Image;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Image)]
        [SortedCategory(CategoryGameWindowName, CategoryGameWindow)]
        [DisplayName("Search Toolbar")]
        [Description("Display style of Search toolbar buttons")]
        public ToolbarDisplayStyles SearchToolbar { get { return _SearchToolbar; } set { UpdateSetting(ref _SearchToolbar, value); } }
    }
}
