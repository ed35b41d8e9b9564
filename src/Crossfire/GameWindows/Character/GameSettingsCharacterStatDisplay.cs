/*
 * Holds the three colours the character window uses to highlight a stat value: bonus, penalty, or
 * both at once. Each colour has a browsable Color property for the property grid, marked
 * XmlIgnore. Beside it sits a hidden string property that carries the colour in XML under the same
 * element name. The string side converts with ColorTranslator, so saved files hold either a colour
 * name or a hex value.
 */
using Common.Settings;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Crossfire.GameWindows.Character
{
    [DefaultProperty("StatBonus")]
    public class GameSettingsCharacterStatDisplay : SettingsPage
    {
        public const string ID = "characterstatdisplay";

        public override string SettingsDefaultGroupName { get { return "Character Window"; } }
        public override string SettingsDefaultDisplayName { get { return "Stat Highlight"; } }

        /// <summary>
        /// The initializer and the DefaultValue attribute must name the same colour, or reset and
        /// serialization will disagree about what the default is.
        /// </summary>
        private Color _StatBonus = Color.SteelBlue;
        [DefaultValue(typeof(Color), "SteelBlue")]
        [SortedCategory("Colours", 2)]
        [DisplayName("Bonus Colour")]
        [Description("Colour of stat value when it has a bonus")]
        [XmlIgnore]
        public Color StatBonus { get { return _StatBonus; } set { UpdateSetting(ref _StatBonus, value); } }

        /// <summary>
        /// Round-trips StatBonus as text. ToHtml gives "SteelBlue" for the named default, which
        /// equals the string DefaultValue, so an unchanged colour is not written. A colour built
        /// from RGB (255, 0, 0) is written as "#FF0000". FromHtml on load parses either form and
        /// goes through the StatBonus setter.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("StatBonus")]
        [DefaultValue("SteelBlue")]
        public string XML_StatBonus { get { return ColorTranslator.ToHtml(StatBonus); } set { StatBonus = ColorTranslator.FromHtml(value); } }

        private Color _StatPenalty = Color.DarkRed;
        [DefaultValue(typeof(Color), "DarkRed")]
        [SortedCategory("Colours", 2)]
        [DisplayName("Penalty Colour")]
        [Description("Colour of stat value when it has a penalty")]
        [XmlIgnore]
        public Color StatPenalty { get { return _StatPenalty; } set { UpdateSetting(ref _StatPenalty, value); } }

        /// <summary>
        /// Same text round-trip as XML_StatBonus, for StatPenalty. The string default "DarkRed"
        /// matches what ToHtml returns for the named initial colour.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("StatPenalty")]
        [DefaultValue("DarkRed")]
        public string XML_StatPenalty { get { return ColorTranslator.ToHtml(StatPenalty); } set { StatPenalty = ColorTranslator.FromHtml(value); } }

        /// <summary>
        /// Per its description, this colour applies when bonus and penalty are both present and the
        /// shown value is 0.
        /// </summary>
        private Color _StatBoth = Color.Orange;
        [DefaultValue(typeof(Color), "Orange")]
        [SortedCategory("Colours", 2)]
        [DisplayName("Bonus && Penalty Colour")]
        [Description("Colour of stat value when it has both a bonus and penalty but the value is 0")]
        [XmlIgnore]
        public Color StatBoth { get { return _StatBoth; } set { UpdateSetting(ref _StatBoth, value); } }

        /// <summary>
        /// Same text round-trip for StatBoth. "Orange" is what ToHtml returns for the named initial
        /// colour, so the DefaultValue attribute matches it.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("StatBoth")]
        [DefaultValue("Orange")]
        public string XML_StatBoth { get { return ColorTranslator.ToHtml(StatBoth); } set { StatBoth = ColorTranslator.FromHtml(value); } }
    }
}
