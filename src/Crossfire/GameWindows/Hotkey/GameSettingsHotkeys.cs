/*
 * Defines two settings pages for the hotkey window, both under the "Hotkey Window" group: one
 * holds the command, caption and face image of a single button, and the other holds the bar's
 * image size and its grid of rows and columns. Every setter goes through the inherited
 * UpdateSetting instead of assigning its backing field directly. The row and column setters clamp
 * their value before storing it.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Common.Settings;
using Common.WinForms;
using System.Xml.Serialization;

namespace Crossfire.GameWindows.Hotkey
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
        /// XmlIgnore keeps XmlSerializer from saving this value, and the two browsing attributes
        /// hide it from the property grid and from the editor. The index is therefore not persisted
        /// and must be assigned at run time.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int ButtonIndex { get; set; }

        string _HotkeyCommand = "";
        [DefaultValue("")]
        [SortedCategory("Display", 3)]
        [DisplayName("Command")]
        [Description("Command to run when the hotkey is clicked")]
        public string HotkeyCommand
        {
            get { return _HotkeyCommand; }
            set { UpdateSetting(ref _HotkeyCommand, value); }
        }

        /// <summary>
        /// The default caption is the literal "&lt;None&gt;", so an empty caption only occurs when
        /// a user clears this field.
        /// </summary>
        string _HotkeyText = "<None>";
        [DefaultValue("<None>")]
        [SortedCategory("Display", 3)]
        [DisplayName("Text")]
        [Description("Text display of the hotkey. If blank, will display the command")]
        public string HotkeyText
        {
            get { return _HotkeyText; }
            set { UpdateSetting(ref _HotkeyText, value); }
        }

        /// <summary>
        /// Zero is the default face number and is stored like any other value; nothing in this
        /// class checks whether the number is valid.
        /// </summary>
        int _HotkeyFace = 0;
        [DefaultValue(0)]
        [SortedCategory("Display", 3)]
        [DisplayName("Face Number")]
        [Description("Face Number to display as an image. Note that face numbers may change depending on the server configuration")]
        public int HotkeyFace
        {
            get { return _HotkeyFace; }
            set { UpdateSetting(ref _HotkeyFace, value); }
        }
    }

    [DefaultProperty("ImageSize")]
    public class GameSettingsHotkeyDisplay : SettingsPage
    {
        public override string SettingsDefaultGroupName
        {
            get { return "Hotkey Window"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "General"; }
        }

        GameSettings.RowDisplayHeights _ImageSize = GameSettings.RowDisplayHeights.Medium;
        [DefaultValue(GameSettings.RowDisplayHeights.Medium)]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [SortedCategory("Display", 1)]
        [DisplayName("Image Size")]
        public GameSettings.RowDisplayHeights ImageSize
        {
            get { return _ImageSize; }
            set { UpdateSetting(ref _ImageSize, value); }
        }

        int _Rows = 1;
        [DefaultValue(1)]
        [SortedCategory("Setup", 3)]
        [DisplayName("Rows")]
        [Description("Number of rows on the hotkey bar. Restart required.")]
        public int Rows
        {
            get { return _Rows; }
            // The value is clamped to the range 1 through 12 before it is stored: 0 or a negative
            // number becomes 1, and 20 becomes 12.
            set { UpdateSetting(ref _Rows, Math.Max(1, Math.Min(12, value))); }
        }

        int _Columns = 6;
        [DefaultValue(6)]
        [SortedCategory("Setup", 3)]
        [DisplayName("Columns")]
        [Description("Number of columns on the hotkey bar. Restart required.")]
        public int Columns
        {
            get { return _Columns; }
            // This uses the same 1 to 12 clamp as Rows, so the largest possible bar is 12 by 12,
            // or 144 buttons.
            set { UpdateSetting(ref _Columns, Math.Max(1, Math.Min(12, value))); }
        }
    }
}
