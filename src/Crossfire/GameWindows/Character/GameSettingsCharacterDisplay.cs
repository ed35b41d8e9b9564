/*
 * Settings page for the character window, listed under the group "Character Window" as "General",
 * with one boolean option for showing equipped items that defaults to false.
 */
using Common.Settings;
using System.ComponentModel;

namespace Crossfire.GameWindows.Character
{
    [DefaultProperty("ShowEquipment")]
    public class GameSettingsCharacterDisplay : SettingsPage
    {
        bool _ShowEquipment;

        public override string SettingsDefaultGroupName
        {
            get { return "Character Window"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "General"; }
        }

        [DefaultValue(false)]
        [SortedCategory("Display", 1)]
        [DisplayName("Show Equipment")]
        [Description("Display characters equipped items")]
        public bool ShowEquipment
        {
            get { return _ShowEquipment; }
            // Assignment goes through the base class's UpdateSetting, which receives the backing
            // field by reference.
            set { UpdateSetting(ref _ShowEquipment, value); }
        }
    }
}
