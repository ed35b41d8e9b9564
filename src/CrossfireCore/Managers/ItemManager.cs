/*
 * Turns the item messages (item2, upditem, delitem, delinv) and the player message into
 * DataManager changes on Item records keyed by tag. Each item2 record goes through AddOrUpdateData
 * inside a group update. An upditem gathers the changed property names over its UpdateItem events
 * and raises a single Updated at EndUpdateItem. After an add or update, UpdateContainer follows
 * the Open flag and raises ContainerChanged. Removals recurse into container contents, and move
 * requests go to the server through Builder.SendMove with the destination tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CrossfireCore.NewClient;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the items of the player's inventory, the ground and the open container. An item's
    /// location tag is the player's tag (carried), 0 (on the ground) or a container's tag; an item
    /// in a container takes the container's Location. The container whose Open flag is set is the
    /// open container.
    /// </summary>
    public class ItemManager : DataManager<Item>
    {
        public event EventHandler<ContainerModifiedEventArgs> ContainerChanged;

        /// <summary>
        /// Stays 0 until the player message arrives, and again after ClearData.
        /// </summary>
        private UInt32 _PlayerTag;
        /// <summary>
        /// Filled between BeginUpdateItem and EndUpdateItem for one upditem, then read once at its
        /// end.
        /// </summary>
        private readonly List<string> _UpdatedProperties = new List<string>();

        public ItemManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
            Handler.Player += (s, e) => _PlayerTag = e.tag;
            Handler.BeginItem2 += (s, e) => StartGroupUpdate();
            Handler.Item2 += Handler_Item2;
            Handler.EndItem2 += (s, e) => EndGroupUpdate();
            Handler.BeginUpdateItem += (s, e) => _UpdatedProperties.Clear();
            Handler.UpdateItem += Handler_UpdateItem;
            Handler.EndUpdateItem += Handler_EndUpdateItem;
            Handler.BeginDeleteItem += (s, e) => StartGroupUpdate();
            // An unknown tag gives null, which RemoveItem ignores.
            Handler.DeleteItem += (s, e) => RemoveItem(GetItemByTag(e.ObjectTag));
            Handler.EndDeleteItem += (s, e) => EndGroupUpdate();
            Handler.DeleteInventory += Handler_DeleteInventory;
        }

        public Item OpenContainer { get; protected set; }
        public bool HasOpenContainer => OpenContainer != null;
        /// <summary>
        /// The open container itself is left out; only items whose location tag is its tag are
        /// listed.
        /// </summary>
        public IEnumerable<Item> OpenContainerItems => this.Where(x => OpenContainer != null && x.LocationTag == OpenContainer.Tag);
        public IEnumerable<Item> PlayerHeldItems => this.Where(x => x.Location == ItemLocations.Player && !x.IsInContainer);
        public IEnumerable<Item> GroundItems => this.Where(x => x.Location == ItemLocations.Ground && !x.IsInContainer);

        public Item GetItemByTag(UInt32 tag) => GetData(x => x.Tag == tag);

        /// <summary>
        /// Carried and ground items give null, even though a carried item's LocationTag is the
        /// player's tag.
        /// </summary>
        public Item GetItemContainer(Item item) => item == null || !item.IsInContainer ? null : GetItemByTag(item.LocationTag);

        /// <summary>
        /// True for an item inside the open container, not for the container itself.
        /// </summary>
        public bool IsItemContainerOpen(Item item) => item != null && OpenContainer != null && item.LocationTag == OpenContainer.Tag;

        public void MoveItemToPlayer(Item item, int nrof) => MoveItem(item, _PlayerTag, nrof);

        public void MoveItemToGround(Item item, int nrof) => MoveItem(item, 0, nrof);

        public void MoveItemToOpenContainer(Item item, int nrof)
        {
            // Read once into a local so the null check and the tag come from the same reference;
            // nothing is sent when no container is open.
            Item container = OpenContainer;
            if (container != null)
                MoveItem(item, container.Tag, nrof);
        }

        /// <summary>
        /// Both tags go out as decimal strings, and nrof is passed unchanged.
        /// </summary>
        private void MoveItem(Item item, UInt32 to, int nrof) => Builder.SendMove(to.ToString(), item.Tag.ToString(), nrof);

        private void SetLocation(Item item, UInt32 location)
        {
            item.LocationTag = location;
            // With _PlayerTag 5: location 5 gives Player and not in a container; 0 gives Ground;
            // 12 gives in a container with item 12's Location at the time of this call, or Unknown
            // if tag 12 is not kept.
            item.IsInContainer = location != 0 && location != _PlayerTag;
            item.Location = location == 0 ? ItemLocations.Ground : location == _PlayerTag ? ItemLocations.Player
                : GetItemByTag(location)?.Location ?? ItemLocations.Unknown;
        }

        private void Handler_Item2(object sender, MessageHandler.Item2EventArgs e)
        {
            // A new record gets only its tag from create; fill then sets every field, and the base
            // raises Added, or an Updated that names all properties.
            Item item = AddOrUpdateData(x => x.Tag == e.item_tag, () => new Item { Tag = e.item_tag }, x =>
            {
                SetLocation(x, e.item_location);
                x.Flags = ItemFlagsExtensions.FromProtocol(e.item_flags);
                // The wire value is divided by 1000, so 2500 becomes 2.5.
                x.Weight = (Int32)e.item_weight / 1000f;
                x.Face = (int)e.item_face;
                x.Name = e.item_name;
                x.NamePlural = e.item_name_plural;
                x.Animation = e.item_anim;
                x.AnimationSpeed = e.item_animspeed;
                x.NumberOf = (int)e.item_nrof;
                x.ClientType = e.item_type;
            });
            // This runs after Added or Updated, so listeners see the item before Opened or Closed.
            UpdateContainer(item);
        }

        private void Handler_UpdateItem(object sender, MessageHandler.UpdateItemEventArgs e)
        {
            Item item = GetItemByTag(e.ObjectTag);
            // An unknown tag adds no name, and EndUpdateItem will find nothing to report either.
            if (item == null)
                return;

            switch (e.UpdateType)
            {
                case UpdateTypes.Location:
                    SetLocation(item, (UInt32)e.UpdateValue);
                    _UpdatedProperties.Add(nameof(Item.Location));
                    break;
                case UpdateTypes.Flags:
                    item.Flags = ItemFlagsExtensions.FromProtocol((UInt32)e.UpdateValue);
                    _UpdatedProperties.Add(nameof(Item.Flags));
                    break;
                case UpdateTypes.Weight:
                    // The same scaling as item2.
                    item.Weight = (Int32)(UInt32)e.UpdateValue / 1000f;
                    _UpdatedProperties.Add(nameof(Item.Weight));
                    break;
                case UpdateTypes.Face:
                    item.Face = (int)e.UpdateValue;
                    _UpdatedProperties.Add(nameof(Item.Face));
                    break;
                case UpdateTypes.Name:
                    item.Name = e.UpdateString;
                    item.NamePlural = e.UpdateStringPlural;
                    // Both names are recorded because one Name update sets both fields.
                    _UpdatedProperties.Add(nameof(Item.Name));
                    _UpdatedProperties.Add(nameof(Item.NamePlural));
                    break;
                case UpdateTypes.Animation:
                    item.Animation = (UInt16)e.UpdateValue;
                    _UpdatedProperties.Add(nameof(Item.Animation));
                    break;
                case UpdateTypes.AnimationSpeed:
                    item.AnimationSpeed = (byte)e.UpdateValue;
                    _UpdatedProperties.Add(nameof(Item.AnimationSpeed));
                    break;
                case UpdateTypes.NumberOf:
                    item.NumberOf = (int)e.UpdateValue;
                    _UpdatedProperties.Add(nameof(Item.NumberOf));
                    break;
            }
        }

        /// <summary>
        /// One upditem is one Updated event naming every field it changed.
        /// </summary>
        private void Handler_EndUpdateItem(object sender, MessageHandler.UpdateItemEventArgs e)
        {
            Item item = GetItemByTag(e.ObjectTag);
            // If the upditem had no handled update types, no event is raised.
            if (item == null || _UpdatedProperties.Count == 0)
                return;

            // Copied, because the list is cleared at the next BeginUpdateItem.
            UpdateData(item, _UpdatedProperties.ToArray());
            // A change to the Open flag reaches container tracking here.
            UpdateContainer(item);
        }

        /// <summary>
        /// delinv removes what the tag holds (0: the ground), with the contents of those items.
        /// </summary>
        private void Handler_DeleteInventory(object sender, MessageHandler.DeleteInventoryEventArgs e)
        {
            StartGroupUpdate();
            // Matches by location tag, so 0 takes everything on the ground; ToList fixes the set
            // before any removal.
            foreach (Item item in this.Where(x => x.LocationTag == (UInt32)e.ObjectTag).ToList())
                RemoveItem(item);
            EndGroupUpdate();
        }

        private void RemoveItem(Item item)
        {
            if (item == null)
                return;

            // The Closed event fires first, while the container is still in the list.
            if (item == OpenContainer)
                CloseContainer();
            // Depth first: nested contents go before their container, so each Removed event for
            // contents comes before its holder's.
            foreach (Item content in this.Where(x => x.IsInContainer && x.LocationTag == item.Tag).ToList())
                RemoveItem(content);
            RemoveData(item);
        }

        /// <summary>
        /// A container whose Open flag is set becomes the open container (closing the one before);
        /// the open container loses that state with its Open flag.
        /// </summary>
        private void UpdateContainer(Item item)
        {
            // Example: A is open and B arrives with Open set, so Closed is raised for A, then
            // Opened for B; a further update of B while it stays open raises nothing.
            if (item.IsOpen && OpenContainer != item)
            {
                if (OpenContainer != null)
                    CloseContainer();
                OpenContainer = item;
                ContainerChanged?.Invoke(this, new ContainerModifiedEventArgs { Modification = ContainerModifiedEventArgs.ModificationTypes.Opened, Item = item });
            }
            else if (!item.IsOpen && OpenContainer == item)
            {
                CloseContainer();
            }
        }

        /// <summary>
        /// Closed is raised while OpenContainer and its items are still there, so the windows can
        /// take their rows out.
        /// </summary>
        private void CloseContainer()
        {
            ContainerChanged?.Invoke(this, new ContainerModifiedEventArgs { Modification = ContainerModifiedEventArgs.ModificationTypes.Closed, Item = OpenContainer });
            OpenContainer = null;
        }

        protected override void ClearData()
        {
            // OpenContainer is dropped without a Closed event; the base then empties the list and
            // raises Cleared.
            OpenContainer = null;
            _PlayerTag = 0;
            base.ClearData();
        }
    }
}
