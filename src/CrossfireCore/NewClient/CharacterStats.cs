/*
 * Numbers the stats command uses to label each value that follows. The parser picks how many bytes
 * to read from the number, and each Description is the text shown for that stat. A number missing
 * from this list, such as 27, is undefined, and the parser stops reading the rest of that message
 * when it meets one.
 */
using System.ComponentModel;

namespace CrossfireCore.NewClient
{
    /// <summary>
    /// Stat numbers of the stats command. Skills follow from SkillInfo (140) on, one number per
    /// skill; the names of the seven attributes are the names newcharinfo sends.
    /// </summary>
    public enum CharacterStats
    {
        /// <summary>
        /// Any defined stat without a special case in the parser is read as a signed 16-bit value;
        /// this covers HP, SP, the attributes and the resistances.
        /// </summary>
        [Description("HP")]
        Hp = 1,
        [Description("Max HP")]
        MaxHp = 2,
        [Description("SP")]
        Sp = 3,
        [Description("Max SP")]
        MaxSp = 4,
        [Description("Strength")]
        Str = 5,
        [Description("Intelligence")]
        Int = 6,
        [Description("Wisdom")]
        Wis = 7,
        [Description("Dexterity")]
        Dex = 8,
        [Description("Constitution")]
        Con = 9,
        [Description("Charisma")]
        Cha = 10,
        /// <summary>
        /// Exp is read as an unsigned 32-bit value.
        /// </summary>
        [Description("Experience")]
        Exp = 11,
        [Description("Level")]
        Level = 12,
        [Description("Weapon Class")]
        Wc = 13,
        [Description("Armour Class")]
        Ac = 14,
        [Description("Damage")]
        Dam = 15,
        [Description("Armour")]
        Armour = 16,
        /// <summary>
        /// Speed, WeapSp and Overload arrive as 32-bit integers divided by 100000, so 150000
        /// becomes 1.5.
        /// </summary>
        [Description("Speed")]
        Speed = 17,
        [Description("Food")]
        Food = 18,
        [Description("Weapon Speed")]
        WeapSp = 19,
        /// <summary>
        /// Range, Title and GodName are strings with a one-byte length prefix.
        /// </summary>
        [Description("Range")]
        Range = 20,
        [Description("Title")]
        Title = 21,
        [Description("Power")]
        Pow = 22,
        [Description("Grace")]
        Grace = 23,
        [Description("Max Grace")]
        MaxGrace = 24,
        /// <summary>
        /// Flags is read as 16 bits and holds StatFlags bits.
        /// </summary>
        [Description("Flags")]
        Flags = 25,
        /// <summary>
        /// WeightLim is read as an unsigned 32-bit value; PlayerManager divides it by 1000.
        /// </summary>
        [Description("Weight Limit")]
        WeightLim = 26,
        /// <summary>
        /// Exp64 is read as 8 bytes. It shares the display text "Experience" with Exp.
        /// </summary>
        [Description("Experience")]
        Exp64 = 28,
        /// <summary>
        /// The three spell-path stats, like CharacterFlags, are read as unsigned 32-bit values.
        /// </summary>
        [Description("Attuned")]
        SpellAttune = 29,
        [Description("Repelled")]
        SpellRepel = 30,
        [Description("Denied")]
        SpellDeny = 31,
        [Description("Race Strength")]
        RaceStr = 32,
        [Description("Race Intelligence")]
        RaceInt = 33,
        [Description("Race Wisdom")]
        RaceWis = 34,
        [Description("Race Dexterity")]
        RaceDex = 35,
        [Description("Race Constitution")]
        RaceCon = 36,
        [Description("Race Charisma")]
        RaceCha = 37,
        [Description("Race Power")]
        RacePow = 38,
        [Description("Base Strength")]
        BaseStr = 39,
        [Description("Base Intelligence")]
        BaseInt = 40,
        [Description("Base Wisdom")]
        BaseWis = 41,
        [Description("Base Dexterity")]
        BaseDex = 42,
        [Description("Base Constitution")]
        BaseCon = 43,
        [Description("Base Charisma")]
        BaseCha = 44,
        [Description("Base Power")]
        BasePow = 45,
        [Description("Applied Strength")]
        AppliedStr = 46,
        [Description("Applied Intelligence")]
        AppliedInt = 47,
        [Description("Applied Wisdom")]
        AppliedWis = 48,
        [Description("Applied Dexterity")]
        AppliedDex = 49,
        [Description("Applied Constitution")]
        AppliedCon = 50,
        [Description("Applied Charisma")]
        AppliedCha = 51,
        [Description("Applied Power")]
        AppliedPow = 52,
        /// <summary>
        /// The golem stats are read as signed 32-bit values.
        /// </summary>
        [Description("Golem HP")]
        GolemHp = 53,
        [Description("Golem Max HP")]
        GolemMaxHp = 54,
        /// <summary>
        /// CharacterFlags holds CharacterFlags bits.
        /// </summary>
        [Description("Character Flags")]
        CharacterFlags = 55,
        [Description("God")]
        GodName = 56,
        [Description("Overload")]
        Overload = 57,
        [Description("Item Power")]
        ItemPower = 58,
        /// <summary>
        /// Resistances run from 100 to 117.
        /// </summary>
        [Description("Physical")]
        ResPhys = 100,
        [Description("Magic")]
        ResMag = 101,
        [Description("Fire")]
        ResFire = 102,
        [Description("Electricity")]
        ResElec = 103,
        [Description("Cold")]
        ResCold = 104,
        [Description("Confusion")]
        ResConf = 105,
        [Description("Acid")]
        ResAcid = 106,
        [Description("Drain")]
        ResDrain = 107,
        [Description("Ghost Hit")]
        ResGhosthit = 108,
        [Description("Poison")]
        ResPoison = 109,
        [Description("Slow")]
        ResSlow = 110,
        [Description("Paralysis")]
        ResPara = 111,
        [Description("Turn Undead")]
        TurnUndead = 112,
        [Description("Fear")]
        ResFear = 113,
        [Description("Deplete")]
        ResDeplete = 114,
        [Description("Death")]
        ResDeath = 115,
        [Description("Holy Word")]
        ResHolyword = 116,
        [Description("Blind")]
        ResBlind = 117,
        /// <summary>
        /// Numbers from 140 up to 189 are skills. Each carries a level byte and 8 bytes of
        /// experience instead of a single value.
        /// </summary>
        SkillInfo = 140,
    }
}
