// A plain stand-in for the game server; it is not the real server. It listens on 127.0.0.1 and
// speaks the client's wire format (2-byte big-endian length, command word, space, payload),
// answering each message from a tiny world kept in memory. Usage: GameServer.exe <port>
using System;

namespace StandInServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("Usage: GameServer.exe <port>");
                return 1;
            }

            GameServer server = new GameServer(port);
            server.Start();
            Console.WriteLine("Stand-in game server listening on 127.0.0.1:{0} (account {1}, password {2})", server.Port, World.AccountName, World.AccountPassword);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
