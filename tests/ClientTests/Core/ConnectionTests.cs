/*
 * Runs a GameInstance against a GameServer and records events as short strings in Seen, under a
 * lock because the tests read them while more events may still arrive. The constructor hooks the
 * status, failure, account player and login events before any connect. Each test then connects,
 * waits for a note with WaitFor, and checks the order and content of what arrived. Dispose
 * disconnects the client and stops the server.
 */
using System.Collections.Generic;
using System.Linq;
using ClientTests.Client;
using Crossfire;
using CrossfireCore.ServerInterface;
using StandInServer;
using Xunit;

namespace ClientTests.Core
{
    /// <summary>
    /// GameInstance, as FormMain creates it, connecting to the stand-in server.
    /// </summary>
    public class ConnectionTests : ClientTestBase
    {
        private readonly GameServer Server = new GameServer(0);
        private readonly GameInstance Game;
        private readonly List<string> Seen = new List<string>();

        public ConnectionTests()
        {
            Server.Start();
            Game = new GameInstance();
            Game.Connection.OnStatusChanged += (s, e) => Note($"status {e.Status}");
            Game.ServerToClient.Failure += (s, e) => Note($"failure {e.ProtocolCommand}");
            Game.ServerToClient.AccountPlayer += (s, e) => Note($"player {e.PlayerNumber} {e.Name}");
            Game.OnLogin += (s, e) => Note($"login {e.LoginMethod}");
        }

        public override void Dispose()
        {
            Game.Connection.Disconnect();
            Server.Stop();
            base.Dispose();
        }

        private void Note(string text)
        {
            lock (Seen) Seen.Add(text);
        }

        /// <summary>
        /// Returns a copy, so callers can search it without holding the lock.
        /// </summary>
        private string[] Notes()
        {
            lock (Seen) return Seen.ToArray();
        }

        /// <summary>
        /// Polls copies of the notes until one matches this text exactly.
        /// </summary>
        private void WaitFor(string text) => WaitUntil(() => Notes().Contains(text));

        [Fact]
        public void HandshakeLoginAndServerDisconnect()
        {
            // Sizes out of the server's range: it answers 25x9, which GameInstance takes.
            Game.MapSizeX = 30;
            Game.MapSizeY = 5;
            Game.Connection.Connect("127.0.0.1", Server.Port);

            WaitFor("login 2");
            Assert.Equal("status Connected", Notes()[0]);
            Assert.Equal(new[] { 25, 9 }, new[] { Game.MapSizeX, Game.MapSizeY });
            ReplyInfo info = Game.Info;
            Assert.Equal("32x32", info.ImageInfo.ImageSets.Single(x => x.ID == 0).Geometry);
            Assert.True(info.ImageInfo.LastFace > 0);
            Assert.Equal("one handed weapons", info.SkillInfo[140]);
            Assert.Equal(7, info.NewCharacterInfo.StatNames.Count);
            Assert.Contains(info.StartingMaps, x => x.Arch == "haven_start" && x.Name == "Haven");
            // The rules and the race details are filled in later than the rest of Info, so the
            // test waits for them instead of reading them at once.
            WaitUntil(() => info.Rules != null && info.Races.TryGetValue("dwarf_player", out var race) && race.Choices != null);
            ReplyInfo.RaceClassInfo dwarf = info.Races["dwarf_player"];
            Assert.Equal("dwarf", dwarf.Name);
            Assert.Equal("2", dwarf.Stats.Single(x => x.Stat == CrossfireCore.NewClient.CharacterStats.Str).StatValue);
            Assert.Equal(new[] { "clan_iron", "clan_stone" }, dwarf.Choices.Select(x => x.ArchName));

            // A wrong password goes first, to get the accountlogin failure before the correct one
            // lists the characters.
            Game.ClientToServer.SendAccountLogin(World.AccountName, "wrong");
            WaitFor("failure accountlogin");
            Game.ClientToServer.SendAccountLogin(World.AccountName, World.AccountPassword);
            WaitFor("player 2 Sage");
            // A player 0 with an empty name comes first in the list, followed by Hero and Sage.
            Assert.Equal(new[] { "player 0 ", "player 1 Hero", "player 2 Sage" }, Notes().Where(x => x.StartsWith("player")));

            // Stopping the server ends the connection from the server side. There must be exactly
            // one Disconnected status note, and the image info is cleared from Info.
            Server.Stop();
            WaitFor("status Disconnected");
            Assert.Single(Notes(), "status Disconnected");
            Assert.Equal(ConnectionStatuses.Disconnected, Game.Connection.ConnectionStatus);
            Assert.Null(info.ImageInfo);
        }

        [Fact]
        public void FailedConnectRaisesError()
        {
            // OnError is hooked here rather than in the constructor, so only this test uses it.
            string error = null;
            Game.Connection.OnError += (s, e) => error = e.ErrorMessage;
            // Stopping the server first leaves nothing listening on the port, so Connect fails.
            Server.Stop();

            Game.Connection.Connect("127.0.0.1", Server.Port);

            // There is no wait: Connect has reported the error by the time it returns, and it has
            // raised no status note.
            Assert.False(string.IsNullOrEmpty(error));
            Assert.Equal(ConnectionStatuses.Disconnected, Game.Connection.ConnectionStatus);
            Assert.Empty(Notes());
        }
    }
}
