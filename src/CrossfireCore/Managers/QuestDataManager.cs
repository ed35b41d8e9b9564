using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the quests of addquest and updquest.
    /// </summary>
    public class QuestDataManager : DataManager<Quest>
    {
        public QuestDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
        }
    }
}
