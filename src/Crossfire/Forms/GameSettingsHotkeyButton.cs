/*
 * Settings page describing one hotkey button: the command it runs, the text it shows and a face
 * number for its image. Each browsable property keeps a private field and routes assignments
 * through the base class's UpdateSetting, passing the field by reference and the property's name.
 * ButtonIndex is kept apart from the saved settings.
 */
using Common.Settings;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Crossfire.Forms
{
    [DefaultProperty("HotkeyCommand")]
    public class GameSettingsHotkeyButton : SettingsPage
    {
        public override string SettingsDefaultGroupName
        {
            get { return "Hotkey Window"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "Button"; }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing or reading this index, and the two browsing
        /// attributes hide it from property grids and editors, so it holds only what code assigns.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int ButtonIndex { get; set; }

        /// <summary>
        /// Each field initializer here equals its DefaultValue attribute, so a new button begins at
        /// the values the property grid treats as defaults.
        /// </summary>
        private string _HotkeyCommand = "";
        [DefaultValue("")]
        [SortedCategory("Display", 3)]
        [DisplayName("Command")]
        [Description("Command to run when the hotkey is clicked")]
        public string HotkeyCommand
        {
            get { return _HotkeyCommand; }
            set { UpdateSetting(ref _HotkeyCommand, value, nameof(HotkeyCommand)); }
        }

        private string _HotkeyText = "<None>";
        [DefaultValue("<None>")]
        [SortedCategory("Display", 3)]
        [DisplayName("Text")]
        [Description("Text display of the hotkey. If blank, will display the command")]
        public string HotkeyText
        {
            get { return _HotkeyText; }
            set { UpdateSetting(ref _HotkeyText, value, nameof(HotkeyText)); }
        }

        /// <summary>
        /// Zero is the starting face, and the setter passes any integer unchanged.
        /// </summary>
        private int _HotkeyFace = 0;
        [DefaultValue(0)]
        [SortedCategory("Display", 3)]
        [DisplayName("Face Number")]
        [Description("Face Number to display as an image. Note that face numbers may change depending on the server configuration")]
        public int HotkeyFace
        {
            get { return _HotkeyFace; }
            set { UpdateSetting(ref _HotkeyFace, value, nameof(HotkeyFace)); }
        }
    }
}
