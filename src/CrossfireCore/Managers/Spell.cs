/*
 * Holds the fields of one addspell entry. The matching manager overwrites them all on addspell,
 * and updspell later changes Mana, Grace or Damage.
 */
using System;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// One spell of addspell; updspell changes its Mana, Grace or Damage.
    /// </summary>
    public class Spell
    {
        public UInt32 Tag { get; set; }
        public Int16 Level { get; set; }
        public Int16 CastingTime { get; set; }
        public Int16 Mana { get; set; }
        public Int16 Grace { get; set; }
        public Int16 Damage { get; set; }
        public byte Skill { get; set; }
        public UInt32 Path { get; set; }
        public int Face { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The parser reads Usage and Requirements only when spellmon is 2 or more; otherwise it
        /// supplies 0 and an empty string.
        /// </summary>
        public byte Usage { get; set; }
        public string Requirements { get; set; }
    }
}
