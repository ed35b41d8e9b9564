/*
 * Settings page for the character window's general options, holding one flag for whether equipped
 * items are displayed. The value lives in a private field, and each assignment goes through the
 * base class's UpdateSetting, which gets the field by reference and the property name.
 */
using System.ComponentModel;
using Crossfire.Properties;
using Common.Settings;

namespace Crossfire.Forms
{
    [DefaultProperty("ShowEquipment")]
    public class GameSettingsCharacterDisplay : SettingsPage
    {
        public override string SettingsDefaultGroupName
        {
            get { return "Character Window"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "General"; }
        }

        private bool _ShowEquipment;
        /// <summary>
        /// The field starts as false, matching this DefaultValue, so a fresh page already reports
        /// the default.
        /// </summary>
        [DefaultValue(false)]
        [SortedCategory("Display", 1)]
        [DisplayName("Show Equipment")]
        [Description("Display characters equipped items")]
        public bool ShowEquipment
        {
            get { return _ShowEquipment; }
            set { UpdateSetting(ref _ShowEquipment, value, nameof(ShowEquipment)); }
        }

    }
}
