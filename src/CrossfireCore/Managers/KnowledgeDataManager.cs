using CrossfireCore.Objects;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the knowledge entries of addknowledge.
    /// </summary>
    public class KnowledgeDataManager : DataManager<KnowledgeData>
    {
        public KnowledgeDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
        }
    }
}
