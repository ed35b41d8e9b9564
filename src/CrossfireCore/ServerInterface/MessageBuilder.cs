using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CrossfireCore.ServerInterface
{
    /// <summary>
    /// Builds the client's requests (command word, space, payload) and hands each one to the
    /// connection, which adds the length prefix.
    /// </summary>
    public class MessageBuilder
    {
        private readonly SocketConnection _Connection;
        private readonly object _PacketLock = new object();
        private ushort _LastPacket = 0;

        public MessageBuilder(SocketConnection Connection)
        {
            _Connection = Connection;
        }

        private void SendText(string command, string payload)
        {
            _Connection.SendMessage(string.IsNullOrEmpty(payload) ? command : command + " " + payload);
        }

        /// <summary>
        /// Starts a binary command: the word and the space are written, the caller adds the payload.
        /// </summary>
        private static BinaryWriter Begin(string command, out MemoryStream stream)
        {
            stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(Encoding.ASCII.GetBytes(command + " "));
            return writer;
        }

        private static void WriteLen8(BinaryWriter writer, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            int length = Math.Min(bytes.Length, 255);
            writer.Write((byte)length);
            writer.Write(bytes, 0, length);
        }

        /// <summary>
        /// A binary command whose payload is each value as a length-prefixed string.
        /// </summary>
        private void SendLen8Strings(string command, params string[] values)
        {
            BinaryWriter writer = Begin(command, out MemoryStream stream);
            foreach (string value in values)
                WriteLen8(writer, value);
            Send(stream);
        }

        private static void WriteBE(BinaryWriter writer, uint value, int bytes)
        {
            for (int i = bytes - 1; i >= 0; i--)
                writer.Write((byte)(value >> (8 * i)));
        }

        private void Send(MemoryStream stream)
        {
            _Connection.SendMessage(stream.ToArray());
        }

        public void SendVersion(int ClientToServer, int ServerToClient, string ClientName)
        {
            SendText("version", $"{ClientToServer} {ServerToClient} {ClientName}");
        }

        public void SendSetup(string SetupCommand, string SetupValue)
        {
            SendText("setup", $"{SetupCommand} {SetupValue}");
        }

        public void SendSetup(string SetupCommand, int SetupValue)
        {
            SendSetup(SetupCommand, SetupValue.ToString());
        }

        public void SendSetup(string SetupCommand, bool SetupValue)
        {
            SendSetup(SetupCommand, SetupValue ? "1" : "0");
        }

        public void SendRequestInfo(string Request)
        {
            SendText("requestinfo", Request);
        }

        public void SendAskFace(int Face)
        {
            SendText("askface", Face.ToString());
        }

        public void SendApply(string tag)
        {
            SendText("apply", tag);
        }

        public void SendExamine(string tag)
        {
            SendText("examine", tag);
        }

        public void SendLock(UInt32 tag)
        {
            SendLock(tag, true);
        }

        public void SendUnlock(UInt32 tag)
        {
            SendLock(tag, false);
        }

        private void SendLock(UInt32 tag, bool locked)
        {
            BinaryWriter writer = Begin("lock", out MemoryStream stream);
            writer.Write((byte)(locked ? 1 : 0));
            WriteBE(writer, tag, 4);
            Send(stream);
        }

        public void SendMark(UInt32 tag)
        {
            BinaryWriter writer = Begin("mark", out MemoryStream stream);
            WriteBE(writer, tag, 4);
            Send(stream);
        }

        /// <summary>
        /// Moves nrof of the item tag into to (a container's tag, the player's tag, or 0 for the
        /// ground); 0 moves all of them.
        /// </summary>
        public void SendMove(string to, string tag, int nrof)
        {
            SendText("move", $"{to} {tag} {nrof}");
        }

        public void SendReply(string Reply)
        {
            SendText("reply", Reply);
        }

        public void SendAccountLogin(string username, string password)
        {
            SendLen8Strings("accountlogin", username, password);
        }

        public void SendAccountNew(string username, string password)
        {
            SendLen8Strings("accountnew", username, password);
        }

        public void SendAccountPlay(string PlayerName)
        {
            SendText("accountplay", PlayerName);
        }

        /// <summary>
        /// Adds an existing character to the account; disclaimerAgreed forces it over a
        /// character already on another account.
        /// </summary>
        public void SendAccountAddPlayer(bool disclaimerAgreed, string password, string name)
        {
            BinaryWriter writer = Begin("accountaddplayer", out MemoryStream stream);
            writer.Write((byte)(disclaimerAgreed ? 1 : 0));
            WriteLen8(writer, name);
            WriteLen8(writer, password);
            Send(stream);
        }

        public void SendAccountPW(string oldPassword, string newPassword)
        {
            SendLen8Strings("accountpw", oldPassword, newPassword);
        }

        public void SendCreatePlayer(string name, string password)
        {
            SendCreatePlayer(name, password, null, null, null, null, null);
        }

        /// <summary>
        /// Each value after name and password goes as one length-prefixed "key value" string:
        /// race, class, one per stat (e.g. "Str 14"), starting_map and choice.
        /// </summary>
        public void SendCreatePlayer(string name, string password, string raceArch, string classArch,
            IEnumerable<KeyValuePair<string, int>> stats, string startMapArch, IEnumerable<KeyValuePair<string, string>> choices)
        {
            BinaryWriter writer = Begin("createplayer", out MemoryStream stream);
            WriteLen8(writer, name);
            WriteLen8(writer, password);
            if (!string.IsNullOrEmpty(raceArch))
                WriteLen8(writer, "race " + raceArch);
            if (!string.IsNullOrEmpty(classArch))
                WriteLen8(writer, "class " + classArch);
            foreach (var stat in stats ?? new KeyValuePair<string, int>[0])
                WriteLen8(writer, $"{stat.Key} {stat.Value}");
            if (!string.IsNullOrEmpty(startMapArch))
                WriteLen8(writer, "starting_map " + startMapArch);
            foreach (var choice in choices ?? new KeyValuePair<string, string>[0])
                WriteLen8(writer, $"choice {choice.Key} {choice.Value}");
            Send(stream);
        }

        /// <summary>
        /// Sends a command as ncom and returns its packet number, which the server's comc
        /// completes. Numbers run 1..65535 and wrap past 0.
        /// </summary>
        public ushort SendNewCommand(string command, int repeat = 0)
        {
            ushort packet;
            lock (_PacketLock)
            {
                if (++_LastPacket == 0)
                    _LastPacket = 1;
                packet = _LastPacket;
            }

            BinaryWriter writer = Begin("ncom", out MemoryStream stream);
            WriteBE(writer, packet, 2);
            WriteBE(writer, (uint)repeat, 4);
            writer.Write(Encoding.UTF8.GetBytes(command ?? string.Empty));
            Send(stream);
            return packet;
        }
    }
}
