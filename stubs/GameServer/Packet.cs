// Encoder of the stand-in server's messages (it does not share code with the client, so a fault
// in the client's parser is not mirrored here). Numbers are big-endian; text is UTF-8.
using System.IO;
using System.Text;

namespace StandInServer
{
    public class Packet
    {
        private readonly MemoryStream _Data = new MemoryStream();
        private readonly int _WordLength;

        public Packet(string command)
        {
            Text(command + " ");
            _WordLength = (int)_Data.Length;
        }

        public Packet Text(string text) => Bytes(Encoding.UTF8.GetBytes(text));
        public Packet Bytes(byte[] data) { _Data.Write(data, 0, data.Length); return this; }
        public Packet U8(int value) { _Data.WriteByte((byte)value); return this; }
        public Packet U16(int value) => U8(value >> 8).U8(value);
        public Packet U32(long value) => U16((int)(value >> 16)).U16((int)value);
        public Packet U64(long value) => U32(value >> 32).U32(value);

        public Packet Len8(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return U8(data.Length).Bytes(data);
        }

        public Packet Len16(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return U16(data.Length).Bytes(data);
        }

        public int Length => (int)_Data.Length;

        /// <summary>
        /// The message with its length prefix; a command with no payload goes without the space.
        /// </summary>
        public byte[] ToFrame()
        {
            byte[] data = _Data.ToArray();
            int length = data.Length == _WordLength ? data.Length - 1 : data.Length;
            byte[] frame = new byte[length + 2];
            frame[0] = (byte)(length >> 8);
            frame[1] = (byte)length;
            System.Array.Copy(data, 0, frame, 2, length);
            return frame;
        }
    }
}
