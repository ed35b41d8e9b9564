// One client connection of the stand-in server: reads the client's messages and answers each
// from the world and this session's state. Split by area: Accounts, Items, Map, Quests, Commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace StandInServer
{
    public partial class Session
    {
        private readonly World World;
        private readonly TcpClient _Client;
        private readonly NetworkStream _Stream;
        private readonly object _SendLock = new object();

        private int MapWidth = 11, MapHeight = 11, SpellMon = 0;
        private readonly Dictionary<string, string> _Setup = new Dictionary<string, string>();

        public Session(World world, TcpClient client)
        {
            World = world;
            _Client = client;
            _Stream = client.GetStream();
        }

        /// <summary>
        /// Reads a payload's fields in order (big-endian numbers, length-prefixed text).
        /// </summary>
        private class Reader
        {
            private readonly byte[] _Data;
            private int _Position;

            public Reader(byte[] data, int position) { _Data = data; _Position = position; }

            public bool More => _Position < _Data.Length;
            public int U8() => _Data[_Position++];
            public int U16() => (U8() << 8) | U8();
            public long U32() => ((long)U16() << 16) | (long)U16();
            public string Text(int length) { string s = Encoding.UTF8.GetString(_Data, _Position, length); _Position += length; return s; }
            public string Len8() => Text(U8());
            public string Rest() => Text(_Data.Length - _Position);
        }

        public void Run()
        {
            try
            {
                Send(new Packet("version").Text("1023 1039 Stand-in game server"));
                byte[] header = new byte[2];
                while (ReadExactly(header))
                {
                    byte[] message = new byte[(header[0] << 8) | header[1]];
                    if (!ReadExactly(message))
                        break;
                    Dispatch(message);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is SocketException)
            {
            }
            Close();
        }

        private bool ReadExactly(byte[] buffer)
        {
            for (int read = 0, count; read < buffer.Length; read += count)
            {
                if ((count = _Stream.Read(buffer, read, buffer.Length - read)) == 0)
                    return false;
            }
            return true;
        }

        public void Close() => _Client.Close();

        private void Send(Packet packet)
        {
            byte[] frame = packet.ToFrame();
            lock (_SendLock)
                _Stream.Write(frame, 0, frame.Length);
        }

        private void Dispatch(byte[] message)
        {
            int space = Array.IndexOf(message, (byte)' ');
            string word = Encoding.ASCII.GetString(message, 0, space < 0 ? message.Length : space);
            Reader r = new Reader(message, space < 0 ? message.Length : space + 1);

            switch (word)
            {
                // The client's version is read past and is neither stored nor checked.
                case "version":
                    break;
                case "setup":
                    HandleSetup(r.Rest());
                    break;
                case "requestinfo":
                    HandleRequestInfo(r.Rest());
                    break;
                case "askface":
                    {
                        int number = int.Parse(r.Rest());
                        Face face = World.Faces.FirstOrDefault(x => x.Number == number);
                        if (face != null)
                            SendFace(face, false);
                    }
                    break;
                case "addme":
                    HandleAddme();
                    break;
                case "accountlogin":
                    HandleAccountLogin(r.Len8(), r.Len8());
                    break;
                case "accountnew":
                    HandleAccountNew(r.Len8(), r.Len8());
                    break;
                case "accountplay":
                    HandleAccountPlay(r.Rest());
                    break;
                case "accountaddplayer":
                    HandleAccountAddPlayer(r.U8() != 0, r.Len8(), r.Len8());
                    break;
                case "accountpw":
                    HandleAccountPassword(r.Len8(), r.Len8());
                    break;
                case "createplayer":
                    {
                        string name = r.Len8(), password = r.Len8();
                        List<string> values = new List<string>();
                        while (r.More)
                            values.Add(r.Len8());
                        HandleCreatePlayer(name, password, values);
                    }
                    break;
                case "ncom":
                    {
                        int packet = r.U16();
                        int repeat = (int)r.U32();
                        DateTime start = DateTime.Now;
                        RunCommand(r.Rest(), repeat);
                        Send(new Packet("comc").U16(packet).U32((long)(DateTime.Now - start).TotalMilliseconds));
                    }
                    break;
                case "reply":
                    HandleReply(r.Rest());
                    break;
                case "lock":
                    {
                        bool locked = r.U8() != 0;
                        LockItem((int)r.U32(), locked);
                    }
                    break;
                case "mark":
                    MarkItem((int)r.U32());
                    break;
                default:
                    RunCommand(Encoding.UTF8.GetString(message), 0);
                    break;
            }
        }

        /// <summary>
        /// Echoes each accepted setup with the value in use; "FALSE" for what it doesn't know.
        /// </summary>
        private void HandleSetup(string text)
        {
            string[] words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder reply = new StringBuilder();
            for (int i = 0; i + 1 < words.Length; i += 2)
            {
                string key = words[i], value = words[i + 1];
                switch (key)
                {
                    case "mapsize":
                        string[] size = value.Split('x');
                        MapWidth = Math.Max(9, Math.Min(25, int.Parse(size[0])));
                        MapHeight = Math.Max(9, Math.Min(25, int.Parse(size[1])));
                        value = $"{MapWidth}x{MapHeight}";
                        break;
                    case "spellmon":
                        SpellMon = Math.Min(2, int.Parse(value));
                        value = SpellMon.ToString();
                        break;
                    case "loginmethod":
                        value = Math.Min(2, int.Parse(value)).ToString();
                        break;
                    case "faceset":
                        // Any faceset the client asks for is answered with 0, because this stub
                        // describes only the one face set that image_info lists.
                        value = "0";
                        break;
                    case "notifications": case "tick": case "want_pickup": case "facecache": case "darkness": case "extended_stats":
                    case "map2cmd": case "newmapcmd": case "num_look_objects": case "sound2": case "beat":
                        break;
                    default:
                        value = "FALSE";
                        break;
                }
                _Setup[key] = value;
                reply.Append(reply.Length > 0 ? " " : "").Append(key).Append(' ').Append(value);
            }
            Send(new Packet("setup").Text(reply.ToString()));
        }

        private void HandleRequestInfo(string text)
        {
            string[] words = text.Split(' ');
            string request = words[0];
            Packet p = new Packet("replyinfo");

            switch (request)
            {
                case "image_info":
                    p.Text($"image_info\n{World.Faces.Count}\n{World.Faces.Sum(x => World.Checksum(x))}\n0:base:standard:0:32x32:none:Standard 32x32 images\n");
                    break;
                case "image_sums":
                    {
                        int first = int.Parse(words[1]), last = int.Parse(words[2]);
                        p.Text($"image_sums {first} {last} ");
                        foreach (Face face in World.Faces.Where(x => x.Number >= first && x.Number <= last))
                            p.U16(face.Number).U32(World.Checksum(face)).U8(0).Len8(face.Name);
                    }
                    break;
                case "skill_info":
                    p.Text("skill_info\n" + string.Concat(World.Skills.Select((x, i) => $"{140 + i}:{x}\n")));
                    break;
                case "exp_table":
                    p.Text("exp_table\n").U16(World.ExperienceTable.Length);
                    foreach (long exp in World.ExperienceTable)
                        p.U64(exp);
                    break;
                case "spell_paths":
                    p.Text("spell_paths\n" + string.Concat(World.SpellPaths.Select((x, i) => $"{1 << i}:{x}\n")));
                    break;
                case "knowledge_info":
                    p.Text("knowledge_info\n" + string.Concat(World.KnowledgeTypes.Select(x => $"{x.Type}:{x.Name}:{x.Face}:{x.Attempt}\n")));
                    break;
                case "race_list":
                    p.Text("race_list " + string.Concat(World.Races.Select(x => "|" + x.Arch)));
                    break;
                case "class_list":
                    p.Text("class_list " + string.Concat(World.Classes.Select(x => "|" + x.Arch)));
                    break;
                case "race_info":
                case "class_info":
                    {
                        RaceClass info = World.FindRaceClass(words.Length > 1 ? words[1] : string.Empty);
                        p.Text($"{request} {(words.Length > 1 ? words[1] : string.Empty)}\n");
                        if (info != null)
                        {
                            p.Text("name ").Len8(info.Name).Text("msg ").Len16(info.Description).Text("stats ");
                            foreach (var stat in info.Stats)
                                p.U8(stat.Stat).U16(stat.Value);
                            p.U8(0);
                            if (info.Choices.Length > 0)
                            {
                                p.Text("choice ").Len8(info.ChoiceName).Len8(info.ChoiceDescription);
                                foreach (var choice in info.Choices)
                                    p.Len8(choice.Arch).Len8(choice.Description);
                                p.U8(0);
                            }
                        }
                    }
                    break;
                case "startingmap":
                    p.Text("startingmap\n");
                    foreach (var map in World.StartingMaps)
                        p.U8(1).Len16(map.Arch).U8(2).Len16(map.Name).U8(3).Len16(map.Description);
                    break;
                case "newcharinfo":
                    p.Text("newcharinfo\n").Len8($"V points {World.StatPoints}").Len8($"V statrange {World.StatMin} {World.StatMax}")
                        .Len8("V statname " + string.Join(" ", World.StatNames)).Len8("R race requestinfo").Len8("R class requestinfo").Len8("O startingmap requestinfo");
                    break;
                case "motd":
                    // The message of the day, the news and the rules are fixed texts here.
                    p.Text("motd\nWelcome to the stand-in game server.");
                    break;
                case "news":
                    p.Text("news\nNothing new in this little world.");
                    break;
                case "rules":
                    p.Text("rules\nBe kind to the rats.");
                    break;
                default:
                    p.Text(request + "\n");
                    break;
            }
            Send(p);
        }

        /// <summary>
        /// face2 tells the face's name and checksum; image2 carries its PNG.
        /// </summary>
        private void SendFace(Face face, bool withName)
        {
            if (face == null)
                return;
            if (withName)
                Send(new Packet("face2").U16(face.Number).U8(0).U32(World.Checksum(face)).Text(face.Name));
            Send(new Packet("image2").U32(face.Number).U8(0).U32(face.Png.Length).Bytes(face.Png));
        }

        private void Message(int colour, int type, int subType, string text)
        {
            Send(new Packet("drawextinfo").Text($"{colour} {type} {subType} {text}"));
        }

        private void Failure(string command, string text)
        {
            Send(new Packet("failure").Text($"{command} {text}"));
        }
    }
}
