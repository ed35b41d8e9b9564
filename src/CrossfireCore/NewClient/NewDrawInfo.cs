namespace CrossfireCore.NewClient
{
    /// <summary>
    /// Colour numbers of drawinfo/drawextinfo (the low byte of the flags); the bits above them
    /// are the protocol's delivery flags.
    /// </summary>
    public enum NewDrawInfo
    {
        Black = 0,
        White = 1,
        Navy = 2,
        Red = 3,
        Orange = 4,
        Blue = 5,
        DarkOrange = 6,
        Green = 7,
        LightGreen = 8,
        Grey = 9,
        Brown = 10,
        Gold = 11,
        Tan = 12,
        ColourMask = 0xff,
        Unique = 0x100,
        All = 0x200,
        AllDMs = 0x400,
        Delayed = 0x800,
        NoTranslate = 0x1000,
    }
}
