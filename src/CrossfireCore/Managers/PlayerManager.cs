using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the player from the player and stats commands.
    /// </summary>
    public class PlayerManager : DataManager<Player>
    {
        public Player Player { get; } = new Player();

        public PlayerManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
        }
    }
}
