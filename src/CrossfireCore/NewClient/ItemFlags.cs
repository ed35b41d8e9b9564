using System;

namespace CrossfireCore.NewClient
{
    /// <summary>
    /// Item flags of item2/upditem. The protocol sends the applied state as a number (1 readied,
    /// 2 wielded, 3 worn, 4 active, 5 applied) in the low four bits; here each state is a bit of
    /// its own above the protocol's bits (see FromProtocol), so every member can be tested with
    /// HasFlag.
    /// </summary>
    [Flags]
    public enum ItemFlags : uint
    {
        None = 0,
        Unidentified = 0x0010,
        Read = 0x0020,
        Blessed = 0x0100,
        Unpaid = 0x0200,
        Magic = 0x0400,
        Cursed = 0x0800,
        Damned = 0x1000,
        Open = 0x2000,
        NoPick = 0x4000,
        Locked = 0x8000,
        Readied = 0x10000,
        Wielded = 0x20000,
        Worn = 0x40000,
        Active = 0x80000,
        Applied = 0x100000,
    }

    public static class ItemFlagsExtensions
    {
        public const uint AppliedMask = 0x000F;

        /// <summary>
        /// Turns the protocol's flags into ItemFlags: the applied number becomes its bit.
        /// </summary>
        public static ItemFlags FromProtocol(uint flags)
        {
            uint applied = flags & AppliedMask;
            ItemFlags result = (ItemFlags)(flags & ~AppliedMask);
            if (applied >= 1 && applied <= 5)
                result |= (ItemFlags)((uint)ItemFlags.Readied << (int)(applied - 1));
            return result;
        }
    }
}
