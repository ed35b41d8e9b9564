/*
 * Settings page for the hotkey window's general layout: image size, plus the number of rows and
 * columns on the hotkey bar. Assignments go through the base class's UpdateSetting with the
 * property name. The row and column setters clamp their input to between 1 and 12 first.
 */
using Common.Settings;
using Common.WinForms;
using System;
using System.ComponentModel;

namespace Crossfire.Forms
{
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

        private RowDisplayHeights _ImageSize = RowDisplayHeights.Medium;
        /// <summary>
        /// EnumDescriptionConverter is the converter the property grid uses to show and parse the
        /// RowDisplayHeights values.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(RowDisplayHeights.Medium)]
        [SortedCategory("Display", 1)]
        [DisplayName("Image Size")]
        public RowDisplayHeights ImageSize
        {
            get { return _ImageSize; }
            set { UpdateSetting(ref _ImageSize, value, nameof(ImageSize)); }
        }

        private int _Rows = 1;
        [DefaultValue(1)]
        [SortedCategory("Setup", 3)]
        [DisplayName("Rows")]
        [Description("Number of rows on the hotkey bar. Restart required.")]
        public int Rows
        {
            get { return _Rows; }
            // Math.Min caps the value at 12 and Math.Max lifts it to at least 1, so 20 is stored
            // as 12 and 0 or -5 as 1.
            set { UpdateSetting(ref _Rows, Math.Max(1, Math.Min(12,value)), nameof(Rows)); }
        }

        private int _Columns = 6;
        [DefaultValue(6)]
        [SortedCategory("Setup", 3)]
        [DisplayName("Columns")]
        [Description("Number of columns on the hotkey bar. Restart required.")]
        public int Columns
        {
            get { return _Columns; }
            // Same 1 to 12 clamp as Rows, for example 15 becomes 12, so a bar always has at least
            // one column.
            set { UpdateSetting(ref _Columns, Math.Max(1, Math.Min(12, value)), nameof(Columns)); }
        }
    }
}
