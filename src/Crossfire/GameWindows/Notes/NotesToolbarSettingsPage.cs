/*
 * Adds a Notes toolbar display-style setting to the toolbar settings page, shown with a category,
 * label, description and enum-description converter, and stored through UpdateSetting under the
 * key "NotesToolbar".
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Common.WinForms;

namespace Crossfire.GameWindows.Notes
{
    public class NotesToolbarSettingsPage : ToolbarSettingsPage
    {
        /// <summary>
        /// Starts at Both to match the DefaultValue attribute, so keep the two in step.
        /// </summary>
        private ToolbarDisplayStyles _NotesToolbar = ToolbarDisplayStyles.Both;

        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Both)]
        [SortedCategory(CategoryGameWindowName, CategoryGameWindow)]
        [DisplayName("Notes Toolbar")]
        [Description("Display style of Notes toolbar buttons")]
        public ToolbarDisplayStyles NotesToolbar
        {
            get => _NotesToolbar;
            set => UpdateSetting(ref _NotesToolbar, value, "NotesToolbar");
        }
    }
}
