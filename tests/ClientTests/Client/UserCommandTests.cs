/*
 * Checks how GameInstance routes user commands against a live GameServer. A command registered
 * with RegisterUserCommand runs in the client and returns id 0. Any other command is sent and gets
 * a nonzero id, which CompletedCommand later reports.
 */
using System.Collections.Generic;
using Crossfire;
using StandInServer;
using Xunit;

namespace ClientTests.Client
{
    public class UserCommandTests : ClientTestBase
    {
        [Fact]
        public void RegisteredCommandIsHandledByTheClientAndAnyOtherIsSentToTheServer()
        {
            using (var server = new GameServer(0))
            {
                server.Start();
                var game = new GameInstance();
                var completed = new List<ushort>();
                // completed is locked here and in the wait below, because the event may fire on a
                // thread other than the test's.
                game.ServerToClient.CompletedCommand += (s, e) => { lock (completed) completed.Add(e.Packet); };
                game.Connection.Connect("127.0.0.1", server.Port);

                var handled = new List<string>();
                game.UserCommandManager.RegisterUserCommand("testcmd", (c, p) => handled.Add(c + "|" + p), "A test command");

                // The format argument is filled in before dispatch: "testcmd {0} b" with "a"
                // becomes command testcmd with parameters "a b", as handled shows.
                Assert.Equal(0, game.UserCommandManager.SendUserCommand("testcmd {0} b", "a"));
                ushort id = game.UserCommandManager.SendUserCommand("say hello");

                Assert.Equal(new[] { "testcmd|a b" }, handled);
                Assert.NotEqual(0, id);
                WaitUntil(() => { lock (completed) return completed.Contains(id); });
                Assert.False(game.UserCommandManager.WaitingForCommand(id));
                // Only one completion arrives, so the registered command sent nothing to the
                // server.
                Assert.Single(completed);
                game.Connection.Disconnect();
            }
        }
    }
}
