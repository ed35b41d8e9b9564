/*
 * Where an item lies; Unknown when its holder's place is unknown.
 */
namespace CrossfireCore.Managers
{
    public enum ItemLocations
    {
        Unknown,
        Player,
        Ground,
    }
}
