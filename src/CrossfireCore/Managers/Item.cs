using System;
using CrossfireCore.NewClient;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// One item of item2/upditem: in the player's inventory, on the ground, or inside a container.
    /// </summary>
    public class Item
    {
        public UInt32 Tag { get; set; }
        /// <summary>
        /// Tag of what holds the item: the player's tag, a container's tag, or 0 for the ground.
        /// </summary>
        public UInt32 LocationTag { get; set; }
        public ItemLocations Location { get; set; }
        public bool IsInContainer { get; set; }
        public ItemFlags Flags { get; set; }
        public float Weight { get; set; }
        public int Face { get; set; }
        public string Name { get; set; }
        public string NamePlural { get; set; }
        public UInt16 Animation { get; set; }
        public byte AnimationSpeed { get; set; }
        public int NumberOf { get; set; }
        public UInt16 ClientType { get; set; }

        public string NameCase => ToDisplayCase(Name);
        public string NamePluralCase => ToDisplayCase(NamePlural);
        public ItemFlags FlagsNoPick => Flags & ~ItemFlags.NoPick;
        public float TotalWeight => Weight * Math.Max(1, NumberOf);
        public bool HasWeight => Weight > 0;
        public bool IsOnGround => Location == ItemLocations.Ground;

        public bool IsApplied => (Flags & (ItemFlags.Readied | ItemFlags.Wielded | ItemFlags.Worn | ItemFlags.Active | ItemFlags.Applied)) != 0;
        public bool IsUnpaid => Flags.HasFlag(ItemFlags.Unpaid);
        public bool IsMagic => Flags.HasFlag(ItemFlags.Magic);
        public bool IsCursed => Flags.HasFlag(ItemFlags.Cursed);
        public bool IsDamned => Flags.HasFlag(ItemFlags.Damned);
        public bool IsOpen => Flags.HasFlag(ItemFlags.Open);
        public bool IsNoPick => Flags.HasFlag(ItemFlags.NoPick);
        public bool IsLocked => Flags.HasFlag(ItemFlags.Locked);
        public bool IsBlessed => Flags.HasFlag(ItemFlags.Blessed);
        public bool IsRead => Flags.HasFlag(ItemFlags.Read);
        public bool IsUnidentified => Flags.HasFlag(ItemFlags.Unidentified);

        private static readonly string[] _NumberWords = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten" };

        public string NumberOfInWords => NumberOf >= 0 && NumberOf < _NumberWords.Length ? _NumberWords[NumberOf] : NumberOf.ToString();

        /// <summary>
        /// Arguments of the inventory's name formats: {0} Name, {1} NamePlural, {2} NumberOf,
        /// {3} NumberOfInWords, {4}/{5} the same without a count of 1, {6} Weight, {7} TotalWeight,
        /// {8} Tag, {9} Location, {10} Flags, {11} FlagsNoPick, {12} ClientType.
        /// </summary>
        public object[] FormatArgs => new object[]
        {
            NameCase, NamePluralCase, NumberOf, NumberOfInWords,
            NumberOf == 1 ? string.Empty : NumberOf.ToString(), NumberOf == 1 ? string.Empty : NumberOfInWords,
            Weight, TotalWeight, Tag, Location, Flags, FlagsNoPick, ClientType
        };

        private static string ToDisplayCase(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            return char.ToUpper(value[0]) + value.Substring(1);
        }

        public override string ToString()
        {
            return string.Format("Item[{0}]: {1} x{2}", Tag, Name, NumberOf);
        }
    }
}
