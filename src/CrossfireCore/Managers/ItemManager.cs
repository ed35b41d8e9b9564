using System;
using System.Collections.Generic;
using System.Linq;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the items of the player's inventory, the ground and the open container.
    /// </summary>
    public class ItemManager : DataManager<Item>
    {
        public event EventHandler<ContainerModifiedEventArgs> ContainerChanged;

        public ItemManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
        }

        public Item OpenContainer { get; protected set; }
        public bool HasOpenContainer => OpenContainer != null;
        public IEnumerable<Item> OpenContainerItems => this.Where(x => OpenContainer != null && x.LocationTag == OpenContainer.Tag);
        public IEnumerable<Item> PlayerHeldItems => this.Where(x => x.Location == ItemLocations.Player && !x.IsInContainer);
        public IEnumerable<Item> GroundItems => this.Where(x => x.Location == ItemLocations.Ground && !x.IsInContainer);

        public Item GetItemByTag(UInt32 tag) => GetData(x => x.Tag == tag);

        public Item GetItemContainer(Item item) => item == null || !item.IsInContainer ? null : GetItemByTag(item.LocationTag);

        public bool IsItemContainerOpen(Item item) => item != null && OpenContainer != null && item.LocationTag == OpenContainer.Tag;

        public void MoveItemToPlayer(Item item, int nrof)
        {
        }

        public void MoveItemToGround(Item item, int nrof)
        {
        }

        public void MoveItemToOpenContainer(Item item, int nrof)
        {
        }
    }
}
