using System;
using CrossfireCore.ManagedObjects;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the map the server sends (newmap, map2) as a MapObject in world coordinates.
    /// </summary>
    public class MapDataManager : DataObjectManager<MapObject>
    {
        public event EventHandler<EventArgs> BeforeMapClear;
        public event EventHandler<DataUpdatedEventArgs> AfterNewMap;
        public event EventHandler<EventArgs> AfterMapUpdated;

        public MapObject MapObject { get; private set; } = new MapObject();

        public MapDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
        }
    }
}
