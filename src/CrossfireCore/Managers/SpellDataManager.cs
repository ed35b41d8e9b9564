using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the spells of addspell, updspell and delspell.
    /// </summary>
    public class SpellDataManager
    {
        public SpellDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
        {
        }
    }
}
