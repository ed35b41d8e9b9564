// A plain stand-in for the game server; it is not the real server. This class listens on
// 127.0.0.1 and runs one Session per connection; tests start it in-process on a free port
// (port 0) and stop it, which closes every connection.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandInServer
{
    public class GameServer : IDisposable
    {
        private readonly TcpListener _Listener;
        private readonly List<Session> _Sessions = new List<Session>();

        public World World { get; } = new World();
        public int Port { get; private set; }

        public GameServer(int port)
        {
            _Listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            _Listener.Start();
            Port = ((IPEndPoint)_Listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer" }.Start();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _Listener.AcceptTcpClient();
                    Session session = new Session(World, client);
                    lock (_Sessions) _Sessions.Add(session);
                    new Thread(session.Run) { IsBackground = true, Name = "Session" }.Start();
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
            }
        }

        public void Stop()
        {
            _Listener.Stop();
            lock (_Sessions)
            {
                _Sessions.ForEach(x => x.Close());
                _Sessions.Clear();
            }
        }

        public void Dispose() => Stop();
    }
}
