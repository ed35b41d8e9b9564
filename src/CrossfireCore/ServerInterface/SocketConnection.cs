using System;
using System.Net.Sockets;
using System.Threading;

namespace CrossfireCore.ServerInterface
{
    public enum ConnectionStatuses
    {
        Disconnected,
        Connected,
    }

    public class ConnectionStatusEventArgs : EventArgs
    {
        public ConnectionStatuses Status { get; set; }
    }

    public class ConnectionErrorEventArgs : EventArgs
    {
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// The TCP connection to the server. Every message goes out with a 2-byte big-endian length
    /// before it; received bytes are read on a background thread and handed to the parser as they
    /// come, so the parser's events arrive on that thread.
    /// </summary>
    public class SocketConnection
    {
        public event EventHandler<ConnectionStatusEventArgs> OnStatusChanged;
        public event EventHandler<ConnectionErrorEventArgs> OnError;

        /// <summary>
        /// Raised on the reader thread with each block of bytes read.
        /// </summary>
        internal event Action<byte[]> OnDataReceived;

        public string Host { get; private set; }
        public int Port { get; private set; }
        public ConnectionStatuses ConnectionStatus { get; private set; } = ConnectionStatuses.Disconnected;

        private TcpClient _Client;
        private NetworkStream _Stream;
        private readonly object _Lock = new object();

        public void Connect(string host, int port)
        {
            Disconnect();

            Host = host;
            Port = port;

            TcpClient client = new TcpClient();
            try
            {
                client.Connect(host, port);
            }
            catch (Exception ex)
            {
                client.Close();
                OnError?.Invoke(this, new ConnectionErrorEventArgs { ErrorMessage = ex.Message });
                return;
            }

            lock (_Lock)
            {
                _Client = client;
                _Stream = client.GetStream();
                ConnectionStatus = ConnectionStatuses.Connected;
            }
            OnStatusChanged?.Invoke(this, new ConnectionStatusEventArgs { Status = ConnectionStatuses.Connected });

            new Thread(() => ReadLoop(client)) { IsBackground = true, Name = "SocketConnection" }.Start();
        }

        public void Disconnect()
        {
            Close(null);
        }

        /// <summary>
        /// Ends the connection it is given if it is still the open one; raises Disconnected once.
        /// </summary>
        private void Close(TcpClient client)
        {
            lock (_Lock)
            {
                if (_Client == null || (client != null && client != _Client))
                    return;

                _Client.Close();
                _Client = null;
                _Stream = null;
                ConnectionStatus = ConnectionStatuses.Disconnected;
            }
            OnStatusChanged?.Invoke(this, new ConnectionStatusEventArgs { Status = ConnectionStatuses.Disconnected });
        }

        private void ReadLoop(TcpClient client)
        {
            byte[] buffer = new byte[65536];
            try
            {
                NetworkStream stream = client.GetStream();
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] data = new byte[count];
                    Array.Copy(buffer, data, count);
                    OnDataReceived?.Invoke(data);
                }
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is ObjectDisposedException || ex is SocketException || ex is InvalidOperationException)
            {
            }
            Close(client);
        }

        /// <summary>
        /// Sends a raw text command.
        /// </summary>
        public void SendMessage(string message)
        {
            SendMessage(System.Text.Encoding.UTF8.GetBytes(message));
        }

        /// <summary>
        /// Sends a whole command (word, space, payload); the length prefix is added here.
        /// </summary>
        public void SendMessage(byte[] message)
        {
            byte[] packet = new byte[message.Length + 2];
            packet[0] = (byte)(message.Length >> 8);
            packet[1] = (byte)message.Length;
            Array.Copy(message, 0, packet, 2, message.Length);

            TcpClient client;
            lock (_Lock)
            {
                client = _Client;
                if (_Stream == null)
                    return;
                try
                {
                    _Stream.Write(packet, 0, packet.Length);
                    return;
                }
                catch (Exception ex) when (ex is System.IO.IOException || ex is ObjectDisposedException)
                {
                }
            }
            Close(client);
        }
    }
}
