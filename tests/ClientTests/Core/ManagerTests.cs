/*
 * Plays the account's Hero character through a GameInstance and checks how its managers fill and
 * change as server messages arrive. The constructor hooks manager events into Log as short strings
 * and answers the login and the character list as the dialogs would. It then waits for a known
 * message, so every test starts in the game. Tests send commands through ClientToServer and wait
 * for the message the server sends back, since manager changes arrive asynchronously. Log is
 * cleared before each step whose events a test checks in order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClientTests.Client;
using Common.Utility;
using Crossfire;
using CrossfireCore.ManagedObjects;
using CrossfireCore.Managers;
using CrossfireCore.NewClient;
using StandInServer;
using Xunit;

namespace ClientTests.Core
{
    /// <summary>
    /// GameInstance's managers, as FormMain creates it, playing Hero in the stand-in server.
    /// </summary>
    public class ManagerTests : ClientTestBase
    {
        private readonly GameServer Server = new GameServer(0);
        private readonly GameInstance Game;
        private readonly ItemManager Items;
        /// <summary>
        /// Seen and Log are written by event handlers and read by the tests, so every access to
        /// them locks the list.
        /// </summary>
        private readonly List<MessageInfo> Seen = new List<MessageInfo>();
        private readonly List<string> Log = new List<string>();

        public ManagerTests()
        {
            Server.Start();
            Game = new GameInstance();
            Items = Game.ItemManager;
            Game.MessageManager.Message += (s, e) => { lock (Seen) Seen.Add(e); };
            // Group markers carry no Data, so the tag is missing and Trim leaves just
            // GroupUpdateStart or GroupUpdateEnd.
            Items.DataChanged += (s, e) => Note($"{e.Modification} {e.Data?.Tag}".Trim());
            // The count of open container items is taken when the event fires. The close test
            // expects 3 here, because the note comes before the removals.
            Items.ContainerChanged += (s, e) => Note($"{e.Modification} {e.Item.Tag} {Items.OpenContainerItems.Count()}");
            // UpdatedProperties may be null, which leaves the note as just "Player".
            Game.PlayerManager.DataChanged += (s, e) => Note($"Player {string.Join(",", e.UpdatedProperties ?? new string[0])}");
            Game.QuestManager.DataChanged += (s, e) => Note($"Quest {e.Modification} {e.Data?.QuestID}");
            Game.MapManager.AfterNewMap += (s, e) => Note("AfterNewMap");

            // What the account login and the character chooser send.
            Game.OnLogin += (s, e) => Game.ClientToServer.SendAccountLogin(World.AccountName, World.AccountPassword);
            // Only Hero is played; any other character in the list is ignored.
            Game.ServerToClient.AccountPlayer += (s, e) => { if (e.Name == "Hero") Game.ClientToServer.SendAccountPlay(e.Name); };
            Game.Connection.Connect("127.0.0.1", Server.Port);
            // Waiting here means the constructor returns only once the game has started.
            WaitForMessage("This is a plain stand-in");
        }

        public override void Dispose()
        {
            Game.Connection.Disconnect();
            Server.Stop();
            base.Dispose();
        }

        private void Note(string text)
        {
            lock (Log) Log.Add(text);
        }

        /// <summary>
        /// An empty prefix matches every note.
        /// </summary>
        private string[] Notes(string prefix = "")
        {
            lock (Log) return Log.Where(x => x.StartsWith(prefix)).ToArray();
        }

        private void WaitForMessage(string start) => WaitUntil(() => { lock (Seen) return Seen.Any(x => x.Message.StartsWith(start)); });

        [Fact]
        public void PlayingFillsEachManager()
        {
            Assert.Equal("Hero", Game.PlayerManager.Player.Name);
            Assert.True(Game.ValidPlayer);
            Assert.Equal(100f, Game.PlayerManager.Player.WeightLimit);

            // Held items are sorted before comparing; the ground items are compared in the order
            // they arrived.
            Assert.Equal(new uint[] { 1001, 1002, 1003, 1004, 1005, 1006, 1009, 1010, 1011 }, Items.PlayerHeldItems.Select(x => x.Tag).OrderBy(x => x));
            Assert.Equal(new uint[] { 1020, 1021, 1022, 1023 }, Items.GroundItems.Select(x => x.Tag));
            Assert.True(Items.GetItemByTag(1002).Flags.HasFlag(ItemFlags.Worn) && Items.GetItemByTag(1002).IsApplied);
            Assert.True(Items.GetItemByTag(1005).IsLocked && Items.GetItemByTag(1010).IsCursed && Items.GetItemByTag(1022).IsNoPick);
            // The third argument is the number of decimal places compared, since float weights are
            // not exact.
            Assert.Equal(0.6f, Items.GetItemByTag(1003).TotalWeight, 3);

            Assert.Contains(Seen, x => x.MessageType == MsgTypes.Misc && x.Colour == NewDrawInfo.Gold && x.Message == "Welcome to the stand-in world, Hero.");
            Assert.Contains(Seen, x => x.MessageType == MsgTypes.MOTD);
            Assert.Equal(new[] { "The Lost Ring", "Rat Problem", "Daily Bread" }, Game.QuestManager.Select(x => x.Title));
            Assert.Equal(new[] { "kobold", "giant rat", "water of the wise" }, Game.KnowledgeManager.Select(x => x.Title));
            Assert.Equal(new short[] { 1, 15, 4 }, Game.SpellManager.Select(x => x.Mana));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, Game.SkillManager.OrderBy(x => x.SkillID).Select(x => x.Level));

            Assert.Equal(new[] { "AfterNewMap" }, Notes("After"));
            MapObject map = Game.MapManager.MapObject;
            // 121 cells is an 11 by 11 view; the step east below widens the map to 12 columns.
            Assert.Equal(121, map.Cells.Count);
            // Layers[6] holds the player's face at 5,5, and the step east moves it to 6,5.
            Assert.Equal(3, map.GetCell(5, 5).Layers[6].Face);
            Assert.True(map.GetCell(6, 2).Layers[1].IsAnimation);

            // updspell and delspell.
            Game.ClientToServer.SendApply("1009");
            Game.ClientToServer.SendNewCommand("forget magic missile");
            WaitForMessage("You forget");
            Assert.Equal(new short[] { 8, 2 }, Game.SpellManager.Select(x => x.Mana));

            // A step east scrolls: the column left behind stays, out of sight; the player's old cell loses its face.
            Game.ClientToServer.SendNewCommand("east");
            // The width growing to 12 shows that the scroll has been processed.
            WaitUntil(() => Game.MapManager.MapObject.Width == 12);
            Assert.False(map.GetCell(0, 5).Visible);
            // The cell keeps its old ground face while it is out of sight.
            Assert.Equal(1, map.GetCell(0, 5).Layers[0].Face);
            Assert.True(map.GetCell(11, 5).Visible);
            Assert.Equal(0, map.GetCell(5, 5).Layers[6].Face);
            Assert.Equal(3, map.GetCell(6, 5).Layers[6].Face);
        }

        [Fact]
        public void SavedMapLoadsEqual()
        {
            // The files are written to the working directory. The round trip compares the XML
            // text, so any field lost in loading would show up as a difference.
            XmlHelper.ObjectToXml(Game.MapManager.MapObject.SaveMap(), "first.xml");
            MapObject loaded = XmlHelper.XmlToObject<MapObject>("first.xml");
            XmlHelper.ObjectToXml(loaded, "second.xml");

            Assert.Equal(File.ReadAllText("first.xml"), File.ReadAllText("second.xml"));
            Assert.Equal(Game.MapManager.MapObject.Width, loaded.Width);
            // The animated cell at 6,2 still has face 1 after loading.
            Assert.Equal(1, loaded.GetCell(6, 2).Layers[1].Face);
        }

        [Fact]
        public void PickingUpMovesTheItemAndAdvancesTheQuest()
        {
            Quest quest = Game.QuestManager.Single(x => x.QuestID == 1);
            float weight = Game.PlayerManager.Player.Weight;
            // Cleared so that the notes checked below come only from the pickup.
            lock (Log) Log.Clear();

            Items.MoveItemToPlayer(Items.GetItemByTag(1023), 0);
            WaitForMessage("New step in quest");

            Assert.Equal(ItemLocations.Player, Items.GetItemByTag(1023).Location);
            // The move arrives as a removal group and then an addition group, followed by the
            // player's weight and the quest update, in that order.
            Assert.Equal(new[] { "GroupUpdateStart", "Removed 1023", "GroupUpdateEnd", "GroupUpdateStart", "Added 1023", "GroupUpdateEnd", "Player Weight", "Quest Updated 1" }, Notes());
            // The ring weighs 0.02, and that is added to the player's weight.
            Assert.Equal(weight + 0.02f, Game.PlayerManager.Player.Weight, 3);
            // The quest is updated in place: it is the same object, now holding its new step.
            Assert.Same(quest, Game.QuestManager.Single(x => x.QuestID == 1));
            Assert.StartsWith("Bring the rusty ring", quest.Step);
        }

        [Fact]
        public void ContainerOpensTakesAnItemAndEmptiesOnClose()
        {
            Game.ClientToServer.SendApply("1006");
            WaitForMessage("You open the sack");
            // The potion reports location Player even though it is inside the sack; IsInContainer
            // and GetItemContainer tell the two cases apart.
            Item sack = Items.OpenContainer, potion = Items.GetItemByTag(1007);
            Assert.Equal(1006u, sack.Tag);
            Assert.Equal(new uint[] { 1007, 1008 }, Items.OpenContainerItems.Select(x => x.Tag));
            Assert.True(potion.IsInContainer && potion.Location == ItemLocations.Player && Items.GetItemContainer(potion) == sack);

            Items.MoveItemToOpenContainer(Items.GetItemByTag(1011), 0);
            WaitForMessage("You put the old book");
            Item book = Items.GetItemByTag(1011);
            Assert.True(book.IsInContainer && book.Location == ItemLocations.Player && Items.IsItemContainerOpen(book));
            // Items in the open container are not listed among PlayerHeldItems.
            Assert.DoesNotContain(book, Items.PlayerHeldItems);

            lock (Log) Log.Clear();
            Game.ClientToServer.SendApply("1006");
            WaitForMessage("You close the sack");
            // Closing first updates the sack, then reports the close while all three items are
            // still listed, then removes them as one group. Player notes are left out of this
            // comparison.
            Assert.Equal(new[] { "Updated 1006", "Closed 1006 3", "GroupUpdateStart", "Removed 1007", "Removed 1008", "Removed 1011", "GroupUpdateEnd" }, Notes().Where(x => !x.StartsWith("Player")));
            Assert.False(Items.HasOpenContainer);
            // After the close the book is no longer tracked, while the sack stays among the
            // player's items.
            Assert.Null(Items.GetItemByTag(1011));
            Assert.Contains(sack, Items.PlayerHeldItems);
        }
    }
}
