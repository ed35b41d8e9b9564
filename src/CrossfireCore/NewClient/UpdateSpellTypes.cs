namespace CrossfireCore.NewClient
{
    /// <summary>
    /// Field bits of updspell; the fields follow in this order.
    /// </summary>
    public enum UpdateSpellTypes
    {
        Mana = 0x01,
        Grace = 0x02,
        Damage = 0x04,
    }
}
