namespace CrossfireCore.NewClient
{
    /// <summary>
    /// Field bits of upditem; the fields follow in this order.
    /// </summary>
    public enum UpdateTypes
    {
        Location = 0x01,
        Flags = 0x02,
        Weight = 0x04,
        Face = 0x08,
        Name = 0x10,
        Animation = 0x20,
        AnimationSpeed = 0x40,
        NumberOf = 0x80,
    }
}
