// Items of the stand-in server: the player's inventory, the ground under the player and the
// open container (item2, upditem, delitem, delinv), and what the client does with them: apply,
// examine, move (take, drop, put in, take out, with a count), lock, mark and rename. The player's
// carried weight goes with upditem on the player's tag.
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class Session
    {
        private const int Applied = 0x000F, Unidentified = 0x0010, Cursed = 0x0800, Open = 0x2000, NoPick = 0x4000, Locked = 0x8000;
        private const int UpdLocation = 0x01, UpdFlags = 0x02, UpdWeight = 0x04, UpdName = 0x10, UpdNrof = 0x80;

        private class ItemData
        {
            public int Tag, Location, X = World.StartX, Y = World.StartY, Face, Weight, Nrof = 1, Type, Flags, Anim, AnimSpeed;
            public string Name, Plural, Kind, Description = "Nothing special.", OriginalName;

            public ItemData Copy() => (ItemData)MemberwiseClone();
        }

        private List<ItemData> Items;
        private ItemData OpenContainer;
        private int NextTag = 2000;
        private string ApplyMode = "nochoice", SearchItems = "";

        private static List<ItemData> NewItems()
        {
            const int P = World.PlayerTag;
            ItemData I(int tag, int loc, string name, string plural, string kind, int face, int weight, int type, int nrof = 1, int flags = 0, string text = null) =>
                new ItemData { Tag = tag, Location = loc, Name = name, Plural = plural, OriginalName = name, Kind = kind, Face = face, Weight = weight, Type = type, Nrof = nrof, Flags = flags, Description = text ?? "Nothing special." };

            return new List<ItemData>
            {
                I(1001, P, "short sword", "short swords", "weapon", 5, 1500, 101, text: "A plain blade. Damage 6."),
                I(1002, P, "leather armour", "leather armours", "armour", 6, 5000, 111, flags: 3, text: "Soft armour. Armour class 2."),
                I(1003, P, "bread", "breads", "food", 7, 200, 601, 3),
                I(1004, P, "gold coin", "gold coins", "money", 8, 10, 2001, 25),
                I(1005, P, "silver ring", "silver rings", "ring", 10, 20, 141, flags: Locked, text: "A ring you care about: it is locked."),
                I(1006, P, "sack", "sacks", "container", 9, 500, 1, text: "It can hold other things."),
                I(1007, 1006, "potion of healing", "potions of healing", "potion", 11, 500, 161),
                I(1008, 1006, "scroll of light", "scrolls of light", "scroll", 12, 100, 171),
                I(1009, P, "amulet", "amulets", "amulet", 13, 50, 151, flags: Unidentified, text: "You have not identified it."),
                I(1010, P, "dagger", "daggers", "weapon", 14, 800, 101, flags: Cursed, text: "It feels cold to the touch."),
                I(1011, P, "old book", "old books", "book", 15, 300, 181),
                I(1020, 0, "apple", "apples", "food", 17, 100, 602, 2),
                new ItemData { Tag = 1021, Name = "torch", Plural = "torches", OriginalName = "torch", Kind = "misc", Face = 18, Anim = 1, AnimSpeed = 4, Weight = 500, Type = 700 },
                I(1022, 0, "signpost", "signposts", "sign", 16, 0, 901, flags: NoPick),
                I(1023, 0, "rusty ring", "rusty rings", "ring", 10, 20, 141, text: "Someone must be missing it."),
            };
        }

        private ItemData FindItem(int tag) => Items.FirstOrDefault(x => x.Tag == tag);

        private ItemData FindItem(string nameOrTag) => int.TryParse(nameOrTag, out int tag) ? FindItem(tag)
            : Items.Where(Visible).FirstOrDefault(x => x.Name == nameOrTag || x.Name.StartsWith(nameOrTag));

        /// <summary>
        /// Carried: in the inventory or in a container there.
        /// </summary>
        private long CarriedWeight => Items.Where(x => x.Location == World.PlayerTag || FindItem(x.Location)?.Location == World.PlayerTag).Sum(x => (long)x.Weight * x.Nrof);

        private void SendPlayerWeight() => Send(new Packet("upditem").U8(UpdWeight).U32(World.PlayerTag).U32(CarriedWeight));

        private bool Visible(ItemData item) => item.Location == World.PlayerTag || (item.Location == 0 && item.X == X && item.Y == Y) || item.Location == OpenContainer?.Tag;

        private void SendItems(int location, IEnumerable<ItemData> items)
        {
            Packet p = new Packet("item2").U32(location);
            foreach (ItemData i in items)
                p.U32(i.Tag).U32(i.Flags).U32(i.Weight).U32(i.Face).Len8(i.Name + "\0" + i.Plural).U16(i.Anim).U8(i.AnimSpeed).U32(i.Nrof).U16(i.Type);
            Send(p);
        }

        private void SendGround()
        {
            Send(new Packet("delinv").Text("0"));
            SendItems(0, Items.Where(x => x.Location == 0 && x.X == X && x.Y == Y));
        }

        /// <summary>
        /// upditem: the field bits, the tag, then the fields in bit order.
        /// </summary>
        private void UpdateItem(ItemData item, int fields)
        {
            Packet p = new Packet("upditem").U8(fields).U32(item.Tag);
            if ((fields & UpdLocation) != 0) p.U32(item.Location);
            if ((fields & UpdFlags) != 0) p.U32(item.Flags);
            if ((fields & UpdName) != 0) p.Len8(item.Name + "\0" + item.Plural);
            if ((fields & UpdNrof) != 0) p.U32(item.Nrof);
            Send(p);
        }

        private void RemoveItem(ItemData item, int count)
        {
            if (item.Nrof > count)
            {
                item.Nrof -= count;
                UpdateItem(item, UpdNrof);
            }
            else
            {
                Items.Remove(item);
                Send(new Packet("delitem").U32(item.Tag));
            }
            SendPlayerWeight();
        }

        private void ApplyItem(ItemData item)
        {
            if (item == null)
                return;

            switch (item.Kind)
            {
                case "weapon":
                case "armour":
                case "ring":
                case "amulet":
                    if ((item.Flags & Applied) != 0)
                    {
                        if ((item.Flags & Cursed) != 0)
                        {
                            Message(3, 13, 2, $"No matter how hard you try, you just can't remove the {item.Name}.");
                            return;
                        }
                        item.Flags &= ~Applied;
                        Message(0, 13, 1, $"You unapply the {item.Name}.");
                    }
                    else
                    {
                        // Only a weapon replaces one that is already applied. Armour, rings and
                        // amulets are applied however many are already worn, unlike the real
                        // server, which limits them by body location.
                        ItemData wielded = item.Kind == "weapon" ? Items.FirstOrDefault(x => x != item && x.Kind == "weapon" && x.Location == World.PlayerTag && (x.Flags & Applied) != 0) : null;
                        if (wielded != null)
                            ApplyItem(wielded);
                        if (wielded != null && (wielded.Flags & Applied) != 0)
                            return;
                        item.Flags |= item.Kind == "weapon" ? 2 : 3;
                        Message(0, 13, 1, $"You {(item.Kind == "weapon" ? "wield" : "wear")} the {item.Name}.");
                    }
                    UpdateItem(item, UpdFlags);
                    SendSpellCosts();
                    break;
                case "container":
                    if (OpenContainer == item)
                    {
                        item.Flags &= ~Open;
                        OpenContainer = null;
                        UpdateItem(item, UpdFlags);
                        Send(new Packet("delinv").Text(item.Tag.ToString()));
                        Message(0, 13, 1, $"You close the {item.Name}.");
                        break;
                    }
                    if (OpenContainer != null)
                        ApplyItem(OpenContainer);
                    item.Flags |= Open;
                    OpenContainer = item;
                    UpdateItem(item, UpdFlags);
                    SendItems(item.Tag, Items.Where(x => x.Location == item.Tag));
                    Message(0, 13, 1, $"You open the {item.Name}.");
                    break;
                case "food":
                    RemoveItem(item, 1);
                    Stats[18] = 999;
                    SendStats(18);
                    Message(0, 13, 1, $"The {item.Name} tastes good.");
                    break;
                case "potion":
                    RemoveItem(item, 1);
                    Stats[1] = Stats[2];
                    SendStats(1);
                    Message(0, 11, 7, "You feel much better.");
                    break;
                case "book":
                    // Every book shows this same fixed text, and the item's own Description is not
                    // used.
                    Message(0, 1, 1, "A Short History of Haven\nLong ago a fisherman built a hut by the sea...");
                    break;
                case "sign":
                    Message(0, 4, 3, "Welcome to Haven! The well is to the north.");
                    break;
                default:
                    Message(0, 13, 2, $"You don't know how to apply the {item.Name}.");
                    break;
            }
        }

        private void ExamineItem(ItemData item)
        {
            if (item != null)
                Message(0, 10, 14, $"That is {(item.Nrof > 1 ? item.Nrof + " " + item.Plural : "a " + item.Name)}.\n{item.Description}\nIt weighs {item.Weight * item.Nrof / 1000.0:0.###} kg.");
        }

        /// <summary>
        /// Moves nrof of the item (0 = all) to the player, the ground (0) or a container.
        /// </summary>
        private void MoveItem(int to, ItemData item, int nrof)
        {
            ItemData container = to == 0 || to == World.PlayerTag ? null : FindItem(to);
            if (item == null || item.Location == to || item == container || (to != 0 && to != World.PlayerTag && container?.Kind != "container"))
                return;
            if ((item.Flags & NoPick) != 0)
            {
                Message(0, 13, 2, $"You can't pick up the {item.Name}.");
                return;
            }
            if ((item.Flags & Locked) != 0 && to == 0)
            {
                Message(0, 13, 2, $"The {item.Name} is locked.");
                return;
            }

            ItemData moving = item;
            if (nrof > 0 && nrof < item.Nrof)
            {
                moving = item.Copy();
                moving.Tag = NextTag++;
                moving.Nrof = nrof;
                item.Nrof -= nrof;
                Items.Add(moving);
                if (Visible(item))
                    UpdateItem(item, UpdNrof);
            }
            else
            {
                if (item == OpenContainer)
                    ApplyItem(item);
                if (Visible(item))
                    Send(new Packet("delitem").U32(item.Tag));
            }

            moving.Location = to;
            moving.X = X;
            moving.Y = Y;
            if (Visible(moving))
                SendItems(to, new[] { moving });

            string what = moving.Nrof > 1 ? $"{moving.Nrof} {moving.Plural}" : $"the {moving.Name}";
            Message(0, 13, 1, to == 0 ? $"You drop {what}." : to == World.PlayerTag ? $"You pick up {what}." : $"You put {what} in the {container.Name}.");
            SendPlayerWeight();

            // Picked up, then dropped again for its owner.
            if (moving.Name == "rusty ring")
                AdvanceQuest(1, to == World.PlayerTag ? 0 : to == 0 ? 1 : -1);
        }

        /// <summary>
        /// dropall [weapons|armor|misc]: nrof of each carried item (0 = all) that is neither applied nor locked.
        /// </summary>
        private void DropAll(string what, int nrof)
        {
            foreach (ItemData item in Items.Where(x => x.Location == World.PlayerTag && (x.Flags & (Applied | Locked)) == 0
                && (what == "" || what == (x.Kind == "weapon" ? "weapons" : x.Kind == "armour" ? "armor" : "misc"))).ToList())
                MoveItem(0, item, nrof);
        }

        /// <summary>
        /// empty &lt;container&gt;: its contents go to the ground.
        /// </summary>
        private void EmptyContainer(ItemData container)
        {
            if (container?.Kind != "container")
            {
                Message(3, 10, 11, "Syntax: empty <container>");
                return;
            }
            List<ItemData> contents = Items.Where(x => x.Location == container.Tag).ToList();
            if (contents.Count == 0)
                Message(0, 13, 2, $"The {container.Name} is empty.");
            foreach (ItemData item in contents)
                MoveItem(0, item, 0);
        }

        /// <summary>
        /// search-items &lt;text&gt;: stepping onto items whose name holds the text picks them up.
        /// </summary>
        private void PickUpSearchedItems()
        {
            foreach (ItemData item in Items.Where(x => SearchItems != "" && x.Location == 0 && x.X == X && x.Y == Y && x.Name.Contains(SearchItems) && (x.Flags & NoPick) == 0).ToList())
                MoveItem(World.PlayerTag, item, 0);
        }

        private void LockItem(int tag, bool locked)
        {
            ItemData item = FindItem(tag);
            if (item == null)
                return;
            item.Flags = locked ? item.Flags | Locked : item.Flags & ~Locked;
            UpdateItem(item, UpdFlags);
            Message(0, 13, 1, $"{(locked ? "Locked" : "Unlocked")} the {item.Name}.");
        }

        private void MarkItem(int tag)
        {
            ItemData item = FindItem(tag);
            // Marking only answers with a message and keeps no record of the item, unlike the real
            // server, which remembers the marked item for later commands.
            if (item != null)
                Message(0, 13, 1, $"Marked item {item.Name}.");
        }

        /// <summary>
        /// rename &lt;old&gt; to &lt;new&gt;; an empty new name gives the item its own name back.
        /// </summary>
        private void RenameItem(string args)
        {
            int split = args.IndexOf("> to <");
            ItemData item = split < 1 ? null : FindItem(args.Substring(1, split - 1));
            if (item == null || !args.EndsWith(">"))
            {
                Message(3, 10, 11, "Syntax: rename <old name> to <new name>");
                return;
            }
            string name = args.Substring(split + 6, args.Length - split - 7);
            item.Name = name.Length == 0 ? item.OriginalName : name;
            UpdateItem(item, UpdName);
            Message(0, 10, 12, $"You call it {item.Name}.");
        }
    }
}
