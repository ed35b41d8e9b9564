/*
 * Checks the bytes MessageBuilder writes to a SocketConnection by sending over a loopback TCP pair
 * and comparing them with frames built by hand. Capture runs the sends and collects what the
 * accepting end reads. Frame builds the expected wire form: a two-byte big-endian length followed
 * by the body. Each fact joins the expected frames in the same order as its sends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CrossfireCore.ServerInterface;
using Xunit;

namespace ClientTests.Core
{
    public class MessageBuilderTests
    {
        /// <summary>
        /// Sends through a real connection and returns the bytes the other end receives.
        /// </summary>
        private static byte[] Capture(System.Action<MessageBuilder> send)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the connect.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            SocketConnection connection = new SocketConnection();
            connection.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            using (TcpClient server = listener.AcceptTcpClient())
            {
                send(new MessageBuilder(connection));
                // Disconnecting before reading is what ends the stream. Read returns 0 only once
                // the client side has closed, so without this the loop below would wait forever.
                connection.Disconnect();
                listener.Stop();
                List<byte> bytes = new List<byte>();
                byte[] buffer = new byte[4096];
                for (int n; (n = server.GetStream().Read(buffer, 0, buffer.Length)) > 0;)
                    bytes.AddRange(buffer.Take(n));
                return bytes.ToArray();
            }
        }

        private static byte[] Frame(params object[] parts)
        {
            List<byte> body = new List<byte>();
            foreach (object part in parts)
                body.AddRange(part is string s ? Encoding.ASCII.GetBytes(s) : (byte[])part);
            // The high byte comes first, so a 12-byte body such as "setup tick 1" gets the prefix
            // 0, 12.
            return new[] { (byte)(body.Count >> 8), (byte)body.Count }.Concat(body).ToArray();
        }

        [Fact]
        public void NewCommandsAreNumberedAndFramed()
        {
            ushort first = 0, second = 0;
            byte[] sent = Capture(b => { first = b.SendNewCommand("north"); second = b.SendNewCommand("drop bread", 2); });

            Assert.Equal(1, first);
            Assert.Equal(2, second);
            // Each ncom body is the text "ncom ", then a two-byte number (1, then 2), then a
            // four-byte repeat count (0 when none is given, 2 here), then the command.
            Assert.Equal(Frame("ncom ", new byte[] { 0, 1, 0, 0, 0, 0 }, "north").Concat(Frame("ncom ", new byte[] { 0, 2, 0, 0, 0, 2 }, "drop bread")), sent);
        }

        [Fact]
        public void BuildsTextAndBinaryRequests()
        {
            byte[] sent = Capture(b =>
            {
                b.SendSetup("tick", true);
                // The lock body is a single 1 byte followed by the tag 0x01020304 in big-endian
                // order, and the true passed to setup is written as "1".
                b.SendLock(0x01020304);
                b.SendAccountLogin("tester", "secret");
                b.SendCreatePlayer("Bob", "pw", "dwarf_player", "fighter_class", new[] { new KeyValuePair<string, int>("Str", 15) }, "",
                    new[] { new KeyValuePair<string, string>("weapon", "axe") });
            });

            // Each string field in accountlogin and createplayer carries a one-byte length, so
            // "race dwarf_player" gets 17. The empty argument adds no field at all.
            Assert.Equal(Frame("setup tick 1")
                .Concat(Frame("lock ", new byte[] { 1, 1, 2, 3, 4 }))
                .Concat(Frame("accountlogin ", new byte[] { 6 }, "tester", new byte[] { 6 }, "secret"))
                .Concat(Frame("createplayer ", new byte[] { 3 }, "Bob", new byte[] { 2 }, "pw", new byte[] { 17 }, "race dwarf_player",
                    new byte[] { 19 }, "class fighter_class", new byte[] { 6 }, "Str 15", new byte[] { 17 }, "choice weapon axe")), sent);
        }
    }
}
