/*
 * Gives each sign subtype its number, 1 through 5; no member is 0, so a default value matches no
 * subtype.
 */
namespace CrossfireCore.NewClient
{
    /// <summary>
    /// Subtypes of MsgTypes.Sign.
    /// </summary>
    public enum MsgSubTypeSign
    {
        ReadableSignLetter = 1,
        SignComment = 2,
        Signboard = 3,
        TownSign = 4,
        MagicMouth = 5,
    }
}
