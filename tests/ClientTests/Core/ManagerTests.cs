using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Utility;
using CrossfireCore.ManagedObjects;
using CrossfireCore.Managers;
using CrossfireCore.NewClient;
using CrossfireCore.ServerInterface;
using StandInServer;
using Xunit;

namespace ClientTests.Core
{
    /// <summary>
    /// The managers wired as GameInstance wires them, playing in the stand-in server.
    /// </summary>
    public class ManagerTests : IDisposable
    {
        private readonly GameServer Server = new GameServer(0);
        private readonly SocketConnection Connection = new SocketConnection();
        private readonly MessageHandler Handler;
        private readonly MessageBuilder Builder;
        private readonly MessageManager Messages;
        private readonly ItemManager Items;
        private readonly PlayerManager Player;
        private readonly KnowledgeDataManager Knowledge;
        private readonly QuestDataManager Quests;
        private readonly SpellDataManager Spells;
        private readonly SkillDataManager Skills;
        private readonly MapDataManager Map;
        private readonly List<MessageInfo> Seen = new List<MessageInfo>();
        private readonly List<string> Log = new List<string>();

        public ManagerTests()
        {
            Server.Start();
            Handler = new MessageHandler(Connection);
            Builder = new MessageBuilder(Connection);
            Messages = new MessageManager(Connection, Builder, Handler);
            Items = new ItemManager(Connection, Builder, Handler);
            Player = new PlayerManager(Connection, Builder, Handler);
            Knowledge = new KnowledgeDataManager(Connection, Builder, Handler);
            Quests = new QuestDataManager(Connection, Builder, Handler);
            Spells = new SpellDataManager(Connection, Builder, Handler);
            Skills = new SkillDataManager(Connection, Builder, Handler);
            Map = new MapDataManager(Connection, Builder, Handler);

            Messages.Message += (s, e) => { lock (Seen) Seen.Add(e); };
            Items.DataChanged += (s, e) => Note($"{e.Modification} {e.Data?.Tag}".Trim());
            Items.ContainerChanged += (s, e) => Note($"{e.Modification} {e.Item.Tag} {Items.OpenContainerItems.Count()}");
            Player.DataChanged += (s, e) => Note($"Player {string.Join(",", e.UpdatedProperties ?? new string[0])}");
            Quests.DataChanged += (s, e) => Note($"Quest {e.Modification} {e.Data.QuestID}");
            Map.AfterNewMap += (s, e) => Note("AfterNewMap");

            Handler.Version += (s, e) =>
            {
                Builder.SendVersion(1023, 1039, "test");
                Builder.SendSetup("spellmon", 2);
                Builder.SendSetup("mapsize", "11x11");
                Connection.SendMessage("addme");
            };
            Connection.Connect("127.0.0.1", Server.Port);
            WaitForMessage("This is a plain stand-in");
        }

        public void Dispose() => Server.Stop();

        private void Note(string text)
        {
            lock (Log) Log.Add(text);
        }

        private string[] Notes(string prefix = "")
        {
            lock (Log) return Log.Where(x => x.StartsWith(prefix)).ToArray();
        }

        private static void WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(25);
            Assert.True(condition());
        }

        private void WaitForMessage(string start) => WaitUntil(() => { lock (Seen) return Seen.Any(x => x.Message.StartsWith(start)); });

        [Fact]
        public void PlayingFillsEachManager()
        {
            Assert.Equal("Hero", Player.Player.Name);
            Assert.True(Player.Player.ValidPlayer);
            Assert.Equal(100f, Player.Player.WeightLimit);

            Assert.Equal(new uint[] { 1001, 1002, 1003, 1004, 1005, 1006, 1009, 1010, 1011 }, Items.PlayerHeldItems.Select(x => x.Tag).OrderBy(x => x));
            Assert.Equal(new uint[] { 1020, 1021, 1022, 1023 }, Items.GroundItems.Select(x => x.Tag));
            Assert.True(Items.GetItemByTag(1002).Flags.HasFlag(ItemFlags.Worn) && Items.GetItemByTag(1002).IsApplied);
            Assert.True(Items.GetItemByTag(1005).IsLocked && Items.GetItemByTag(1010).IsCursed && Items.GetItemByTag(1022).IsNoPick);
            Assert.Equal(0.6f, Items.GetItemByTag(1003).TotalWeight, 3);

            Assert.Contains(Seen, x => x.MessageType == MsgTypes.Misc && x.Colour == NewDrawInfo.Gold && x.Message == "Welcome to the stand-in world, Hero.");
            Assert.Contains(Seen, x => x.MessageType == MsgTypes.MOTD);
            Assert.Equal(new[] { "The Lost Ring", "Rat Problem", "Daily Bread" }, Quests.Select(x => x.Title));
            Assert.Equal(new[] { "kobold", "giant rat", "water of the wise" }, Knowledge.Select(x => x.Title));
            Assert.Equal(new short[] { 1, 15, 4 }, Spells.Select(x => x.Mana));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, Skills.OrderBy(x => x.SkillID).Select(x => x.Level));

            Assert.Equal(new[] { "AfterNewMap" }, Notes("After"));
            MapObject map = Map.MapObject;
            Assert.Equal(121, map.Cells.Count);
            Assert.Equal(3, map.GetCell(5, 5).Layers[6].Face);
            Assert.True(map.GetCell(6, 2).Layers[1].IsAnimation);

            // updspell and delspell.
            Builder.SendApply("1009");
            Builder.SendNewCommand("forget magic missile");
            WaitForMessage("You forget");
            Assert.Equal(new short[] { 8, 2 }, Spells.Select(x => x.Mana));

            // A step east scrolls: the column left behind stays, out of sight; the player's old cell loses its face.
            Builder.SendNewCommand("east");
            WaitUntil(() => Map.MapObject.Width == 12);
            Assert.False(map.GetCell(0, 5).Visible);
            Assert.Equal(1, map.GetCell(0, 5).Layers[0].Face);
            Assert.True(map.GetCell(11, 5).Visible);
            Assert.Equal(0, map.GetCell(5, 5).Layers[6].Face);
            Assert.Equal(3, map.GetCell(6, 5).Layers[6].Face);
        }

        [Fact]
        public void SavedMapLoadsEqual()
        {
            string first = Path.GetTempFileName(), second = Path.GetTempFileName();
            try
            {
                XmlHelper.ObjectToXml(Map.MapObject.SaveMap(), first);
                MapObject loaded = XmlHelper.XmlToObject<MapObject>(first);
                XmlHelper.ObjectToXml(loaded, second);

                Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
                Assert.Equal(Map.MapObject.Width, loaded.Width);
                Assert.Equal(1, loaded.GetCell(6, 2).Layers[1].Face);
            }
            finally
            {
                File.Delete(first);
                File.Delete(second);
            }
        }

        [Fact]
        public void PickingUpMovesTheItemAndAdvancesTheQuest()
        {
            Quest quest = Quests.Single(x => x.QuestID == 1);
            float weight = Player.Player.Weight;
            lock (Log) Log.Clear();

            Items.MoveItemToPlayer(Items.GetItemByTag(1023), 0);
            WaitForMessage("New step in quest");

            Assert.Equal(ItemLocations.Player, Items.GetItemByTag(1023).Location);
            Assert.Equal(new[] { "GroupUpdateStart", "Removed 1023", "GroupUpdateEnd", "GroupUpdateStart", "Added 1023", "GroupUpdateEnd", "Player Weight", "Quest Updated 1" }, Notes());
            Assert.Equal(weight + 0.02f, Player.Player.Weight, 3);
            Assert.Same(quest, Quests.Single(x => x.QuestID == 1));
            Assert.StartsWith("Bring the rusty ring", quest.Step);
        }

        [Fact]
        public void ContainerOpensTakesAnItemAndEmptiesOnClose()
        {
            Builder.SendApply("1006");
            WaitForMessage("You open the sack");
            Item sack = Items.OpenContainer, potion = Items.GetItemByTag(1007);
            Assert.Equal(1006u, sack.Tag);
            Assert.Equal(new uint[] { 1007, 1008 }, Items.OpenContainerItems.Select(x => x.Tag));
            Assert.True(potion.IsInContainer && potion.Location == ItemLocations.Player && Items.GetItemContainer(potion) == sack);

            Items.MoveItemToOpenContainer(Items.GetItemByTag(1011), 0);
            WaitForMessage("You put the old book");
            Item book = Items.GetItemByTag(1011);
            Assert.True(book.IsInContainer && book.Location == ItemLocations.Player && Items.IsItemContainerOpen(book));
            Assert.DoesNotContain(book, Items.PlayerHeldItems);

            lock (Log) Log.Clear();
            Builder.SendApply("1006");
            WaitForMessage("You close the sack");
            Assert.Equal(new[] { "Updated 1006", "Closed 1006 3", "GroupUpdateStart", "Removed 1007", "Removed 1008", "Removed 1011", "GroupUpdateEnd" }, Notes().Where(x => !x.StartsWith("Player")));
            Assert.False(Items.HasOpenContainer);
            Assert.Null(Items.GetItemByTag(1011));
            Assert.Contains(sack, Items.PlayerHeldItems);
        }
    }
}
