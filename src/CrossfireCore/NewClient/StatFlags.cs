/*
 * Bits of stat 25. The parser reads it as 16 bits, and PlayerManager stores it as
 * Player.StatFlags.
 */
using System;
using System.ComponentModel;

namespace CrossfireCore.NewClient
{
    /// <summary>
    /// Bits of the Flags stat.
    /// </summary>
    [Flags]
    public enum StatFlags
    {
        [Description("Fire")]
        FireOn = 0x01,
        [Description("Run")]
        RunOn = 0x02,
        [Description("Blind")]
        Blind = 0x04,
        [Description("X-Ray")]
        XRays = 0x08,
        [Description("Infravision")]
        Infravision = 0x10,
    }
}
