using CrossfireCore.Objects;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the knowledge entries of addknowledge; an entry sent again updates the one kept.
    /// </summary>
    public class KnowledgeDataManager : DataManager<KnowledgeData>
    {
        public KnowledgeDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
            Handler.AddKnowledge += (s, e) => AddOrUpdateData(x => x.KnowledgeID == e.ID, () => new KnowledgeData { KnowledgeID = e.ID }, x =>
            {
                x.Type = e.Type;
                x.Title = e.Title;
                x.Face = e.Face;
            });
        }
    }
}
