using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CrossfireCore.ServerInterface;
using StandInServer;
using Xunit;

namespace ClientTests.Core
{
    /// <summary>
    /// The core classes wired as GameInstance wires them, against the stand-in server.
    /// </summary>
    public class ConnectionTests : IDisposable
    {
        private readonly GameServer Server = new GameServer(0);
        private readonly SocketConnection Connection = new SocketConnection();
        private readonly MessageHandler Handler;
        private readonly MessageBuilder Builder;
        private readonly ReplyInfo Info;
        private readonly List<string> Seen = new List<string>();

        public ConnectionTests()
        {
            Server.Start();
            Handler = new MessageHandler(Connection);
            Builder = new MessageBuilder(Connection);
            Info = new ReplyInfo(Builder, Handler);
            Connection.OnStatusChanged += (s, e) => Note($"status {e.Status}");
            Handler.Setup += (s, e) => Note($"setup {e.SetupCommand} {e.SetupValue}");
            Handler.Failure += (s, e) => Note($"failure {e.ProtocolCommand}");
            Handler.AccountPlayer += (s, e) => Note($"player {e.PlayerNumber} {e.Name}");
            Info.InfoAvailable += (s, e) => Note($"info {e.InfoType}");
        }

        public void Dispose() => Server.Stop();

        private void Note(string text)
        {
            lock (Seen) Seen.Add(text);
        }

        private static void WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(25);
            Assert.True(condition());
        }

        private void WaitFor(string text) => WaitUntil(() => Seen.ToArray().Contains(text));

        [Fact]
        public void HandshakeLoginAndServerDisconnect()
        {
            Handler.Version += (s, e) =>
            {
                Note($"version {e.ClientToServerProtocolVersion} {e.ServerToClientProtocolVersion}");
                Builder.SendVersion(1023, 1039, "test");
                Info.RequestSkillInfo();
                Info.RequestImageInfo();
                Info.RequestRaces();
                Info.RequestNewCharInfo();
                Info.RequestStartingMap();
                Builder.SendSetup("mapsize", "11x11");
                Builder.SendSetup("loginmethod", 2);
            };
            Connection.Connect("127.0.0.1", Server.Port);

            WaitFor("setup loginmethod 2");
            WaitFor("info startingmap");
            Assert.Equal(new[] { "status Connected", "version 1023 1039" }, Seen.Take(2));
            Assert.Contains("setup mapsize 11x11", Seen);
            Assert.Equal("32x32", Info.ImageInfo.ImageSets.Single(x => x.ID == 0).Geometry);
            Assert.True(Info.ImageInfo.LastFace > 0);
            Assert.Equal("one handed weapons", Info.SkillInfo[140]);
            Assert.Equal(7, Info.NewCharacterInfo.StatNames.Count);
            Assert.Contains(Info.StartingMaps, x => x.Arch == "haven_start" && x.Name == "Haven");

            Builder.SendAccountLogin(World.AccountName, "wrong");
            WaitFor("failure accountlogin");
            Builder.SendAccountLogin(World.AccountName, World.AccountPassword);
            WaitFor("player 2 Sage");
            Assert.Equal(new[] { "player 0 ", "player 1 Hero", "player 2 Sage" }, Seen.Where(x => x.StartsWith("player")));

            WaitUntil(() => Seen.ToArray().Count(x => x == "info race_info") == 3);
            ReplyInfo.RaceClassInfo dwarf = Info.Races["dwarf_player"];
            Assert.Equal("dwarf", dwarf.Name);
            Assert.Equal("2", dwarf.Stats.Single(x => x.Stat == CrossfireCore.NewClient.CharacterStats.Str).StatValue);
            Assert.Equal(new[] { "clan_iron", "clan_stone" }, dwarf.Choices.Select(x => x.ArchName));

            Server.Stop();
            WaitFor("status Disconnected");
            Assert.Single(Seen, "status Disconnected");
            Assert.Equal(ConnectionStatuses.Disconnected, Connection.ConnectionStatus);
        }

        [Fact]
        public void FailedConnectRaisesError()
        {
            string error = null;
            Connection.OnError += (s, e) => error = e.ErrorMessage;
            Server.Stop();

            Connection.Connect("127.0.0.1", Server.Port);

            Assert.False(string.IsNullOrEmpty(error));
            Assert.Equal(ConnectionStatuses.Disconnected, Connection.ConnectionStatus);
            Assert.Empty(Seen);
        }
    }
}
