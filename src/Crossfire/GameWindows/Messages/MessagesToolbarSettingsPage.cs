/*
 * Toolbar settings for the messages window. It pins the toolbar location default to Top and adds a
 * Messages toolbar display style.
 */
using Common.WinForms;
using System.ComponentModel;
using System.Windows.Forms;

namespace Crossfire.GameWindows.Messages
{
    public class MessagesToolbarSettingsPage : ToolbarSettingsPage
    {
        /// <summary>
        /// Assigns Top through the property, so a new page starts at Top whatever the base field's
        /// initial value is.
        /// </summary>
        public MessagesToolbarSettingsPage()
        {
            // Toolbar will completely hide if this is not set to top
            ToolbarLocation = TabAlignment.Top;
        }

        /// <summary>
        /// Overridden only to restate DefaultValue(Top) on this type. Reads and writes still go
        /// through the base property and its UpdateSetting.
        /// </summary>
        [DefaultValue(TabAlignment.Top)]
        public override TabAlignment ToolbarLocation { get => base.ToolbarLocation; set => base.ToolbarLocation = value; }

        /// <summary>
        /// Defaults to Image only; the DefaultValue attribute matches it.
        /// </summary>
        private ToolbarDisplayStyles _MessagesToolbar = ToolbarDisplayStyles.Image;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Image)]
        [SortedCategory(CategoryGameWindowName, CategoryGameWindow)]
        [DisplayName("Messages Toolbar")]
        [Description("Display style of Messages toolbar buttons")]
        public ToolbarDisplayStyles MessagesToolbar { get { return _MessagesToolbar; } set { UpdateSetting(ref _MessagesToolbar, value); } }
    }
}
