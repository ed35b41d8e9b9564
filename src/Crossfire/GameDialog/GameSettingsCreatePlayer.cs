/*
 * Holds three character-creation presets as comma-separated strings on a settings page titled
 * "Character Creation Presets" under "Advanced Options". Attributes from System.ComponentModel
 * give each preset its display name, category, format description and default value, which a
 * property editor can use to show and reset it. Every setter passes its backing field by
 * reference, together with the property's own name, to the inherited UpdateSetting.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Common.Settings;

namespace Crossfire.GameDialog
{
    /// <summary>
    /// Names the property that a property grid selects first when this page is shown.
    /// </summary>
    [DefaultPropertyAttribute("CharacterPreset1")]
    public class GameSettingsCreatePlayer : SettingsPage
    {
        public const string ID = "createplayer";

        public override string SettingsDefaultGroupName
        {
            get
            {
                return "Advanced Options";
            }
        }

        public override string SettingsDefaultDisplayName
        {
            get
            {
                return "Character Creation Presets";
            }
        }

        /// <summary>
        /// Holds fourteen fields in the order given in the Description: title "Melee", empty name,
        /// race "Human", empty racechoice, class "Warrior", empty classchoice and start, then seven
        /// stats from str 18 to pow 6. The initializer must match DefaultValue, or a property
        /// editor will show the starting value as changed.
        /// </summary>
        private String _CharacterPreset1 = "Melee,,Human,,Warrior,,,18,17,15,11,8,9,6";

        [SortedCategoryAttribute("Character Presets", 3)]
        [DisplayName("Preset 1")]
        [Description("Preset Character Format: [title],[name],[race],[racechoice],[class],[classchoice],[start],[str],[dex],[con],[wis],[cha],[int],[pow]")]
        [DefaultValue("Melee,,Human,,Warrior,,,18,17,15,11,8,9,6")]
        public string CharacterPreset1
        {
            get
            {
                return (_CharacterPreset1);
            }
            set
            {
                // Passing the field by ref lets UpdateSetting replace the field itself. The string
                // repeats the property name as plain text.
                UpdateSetting(ref _CharacterPreset1, value, "CharacterPreset1");
            }
        }

        private String _CharacterPreset2 = "Ranged,,Fenx,,Ranger,,,15,18,15,11,8,9,8";

        [SortedCategoryAttribute("Character Presets", 3)]
        [DisplayName("Preset 2")]
        [Description("Preset Character Format: [title],[name],[race],[racechoice],[class],[classchoice],[start],[str],[dex],[con],[wis],[cha],[int],[pow]")]
        [DefaultValue("Ranged,,Fenx,,Ranger,,,15,18,15,11,8,9,8")]
        public string CharacterPreset2
        {
            get
            {
                return (_CharacterPreset2);
            }
            set
            {
                UpdateSetting(ref _CharacterPreset2, value, "CharacterPreset2");
            }
        }

        private String _CharacterPreset3 = "Spell Caster,,Elf,,Evoker,,,12,12,13,7,7,18,15";

        [SortedCategoryAttribute("Character Presets", 3)]
        [DisplayName("Preset 3")]
        [Description("Preset Character Format: [title],[name],[race],[racechoice],[class],[classchoice],[start],[str],[dex],[con],[wis],[cha],[int],[pow]")]
        [DefaultValue("Spell Caster,,Elf,,Evoker,,,12,12,13,7,7,18,15")]
        public string CharacterPreset3
        {
            get
            {
                return (_CharacterPreset3);
            }
            set
            {
                UpdateSetting(ref _CharacterPreset3, value, "CharacterPreset3");
            }
        }
    }
}
