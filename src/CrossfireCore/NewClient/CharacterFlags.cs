/*
 * Bits of stat 55, which the parser reads as a 32-bit value. Several bits may be set at once; for
 * example, 0x202 means Poisoned and Hungry.
 */
using System;
using System.ComponentModel;

namespace CrossfireCore.NewClient
{
    /// <summary>
    /// Bits of the CharacterFlags stat.
    /// </summary>
    [Flags]
    public enum CharacterFlags
    {
        /// <summary>
        /// Each Description is the display text for its own bit.
        /// </summary>
        [Description("Confused")]
        Confused = 0x01,
        [Description("Poisoned")]
        Poisoned = 0x02,
        [Description("Blind")]
        Blind = 0x04,
        [Description("X-Ray")]
        XRay = 0x08,
        [Description("Paralyzed")]
        Paralyzed = 0x10,
        [Description("Wizard")]
        Wizard = 0x20,
        [Description("Not Perfect")]
        NotPerfect = 0x40,
        [Description("Hostile")]
        Hostile = 0x80,
        [Description("Stealthy")]
        Stealthy = 0x100,
        [Description("Hungry")]
        Hungry = 0x200,
        [Description("Starving")]
        Starving = 0x400,
        [Description("Frightened")]
        Frightened = 0x800,
    }
}
