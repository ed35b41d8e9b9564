/*
 * Lists three animation modes with fixed integer values 0, 1 and 2.
 */
namespace CrossfireCore.ManagedObjects
{
    public enum AnimationTypes
    {
        Normal = 0,
        Randomize = 1,
        Synchronize = 2
    }
}
