/*
 * Sends requestinfo requests through the MessageBuilder and parses the replies that MessageHandler
 * raises through its ReplyInfo event. The handler picks a parser by the reply's request name,
 * stores the result in a property, and then raises InfoAvailable with that name. A race or class
 * list reply resets its dictionary and asks for the details of each arch. The details replies then
 * fill those same entries, so a list reply that arrives after them drops their data.
 * ClearReplyInfo empties every collection and nulls the single-value properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CrossfireCore.NewClient;

namespace CrossfireCore.ServerInterface
{
    /// <summary>
    /// Asks the server for its requestinfo data, keeps each reply parsed, and raises
    /// InfoAvailable with the reply's name once it is.
    /// </summary>
    public class ReplyInfo
    {
        /// <summary>
        /// InfoType holds the request name of the reply, such as "race_info", so subscribers are
        /// notified once per arch for race and class details.
        /// </summary>
        public class InfoAvailableEventArgs : EventArgs
        {
            public string InfoType { get; set; }
        }

        public class ImageSet
        {
            public int ID { get; set; }
            public string Extension { get; set; }
            public string Name { get; set; }
            public int Fallback { get; set; }
            public string Geometry { get; set; }
            public string Extra { get; set; }
            public string Description { get; set; }
        }

        public class ImageInformation
        {
            public int LastFace { get; set; }
            public uint Checksum { get; set; }
            public List<ImageSet> ImageSets { get; } = new List<ImageSet>();
        }

        public class KnowledgeInfo
        {
            public string Type { get; set; }
            public string Name { get; set; }
            public int Face { get; set; }
            public bool Attempt { get; set; }
        }

        public class RaceClassStat
        {
            public CharacterStats Stat { get; set; }
            public string StatValue { get; set; }
        }

        public class RaceClassChoice
        {
            public string ArchName { get; set; }
            public string ArchDescription { get; set; }
        }

        public class RaceClassInfo
        {
            public string Arch { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public List<RaceClassStat> Stats { get; } = new List<RaceClassStat>();
            public string ChoiceName { get; set; }
            public string ChoiceDescription { get; set; }
            /// <summary>
            /// Choices stays null until a "choice" section is parsed, and each such section
            /// replaces it, while Stats is kept and cleared.
            /// </summary>
            public List<RaceClassChoice> Choices { get; set; }
        }

        public class StartingMap
        {
            public string Arch { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
        }

        public class NewCharacterInformation
        {
            public int Points { get; set; }
            public int StatMin { get; set; }
            public int StatMax { get; set; }
            public List<string> StatNames { get; } = new List<string>();
        }

        public event EventHandler<InfoAvailableEventArgs> InfoAvailable;

        /// <summary>
        /// ImageInfo is null until an image_info reply is parsed, and again after ClearReplyInfo.
        /// </summary>
        public ImageInformation ImageInfo { get; private set; }
        /// <summary>
        /// Keyed by skill number; a later reply overwrites equal numbers, and other entries stay
        /// because skill_info replies don't clear the dictionary first.
        /// </summary>
        public Dictionary<int, string> SkillInfo { get; } = new Dictionary<int, string>();
        /// <summary>
        /// Experience needed for each level, indexed by level (index 0 holds 0).
        /// </summary>
        public List<UInt64> ExperienceTable { get; } = new List<UInt64>();
        /// <summary>
        /// Keys are the path values parsed from the reply, matched against a mask with a bitwise
        /// AND in GetSpellPath.
        /// </summary>
        public Dictionary<UInt32, string> SpellPaths { get; } = new Dictionary<UInt32, string>();
        public List<KnowledgeInfo> KnowledgeInfos { get; } = new List<KnowledgeInfo>();
        /// <summary>
        /// Races and classes by arch name.
        /// </summary>
        public Dictionary<string, RaceClassInfo> Races { get; } = new Dictionary<string, RaceClassInfo>();
        public Dictionary<string, RaceClassInfo> Classes { get; } = new Dictionary<string, RaceClassInfo>();
        public List<StartingMap> StartingMaps { get; } = new List<StartingMap>();
        public NewCharacterInformation NewCharacterInfo { get; private set; }
        public string MOTD { get; private set; }
        public string News { get; private set; }
        public string Rules { get; private set; }

        /// <summary>
        /// Used both by the Request methods and by ParseList, which asks for each arch's details.
        /// </summary>
        private readonly MessageBuilder _Builder;

        public ReplyInfo(MessageBuilder Builder, MessageHandler Handler)
        {
            _Builder = Builder;
            // From construction on, every reply the handler raises goes through Handler_ReplyInfo.
            Handler.ReplyInfo += Handler_ReplyInfo;
        }

        public void RequestImageInfo() => _Builder.SendRequestInfo("image_info");
        /// <summary>
        /// The switch has no "image_sums" case, so this reply is not stored, though InfoAvailable
        /// still fires for it.
        /// </summary>
        public void RequestImageSums(int first, int last) => _Builder.SendRequestInfo($"image_sums {first} {last}");
        /// <summary>
        /// The parser keeps only the number and name of each line, so any face field in the reply
        /// is ignored.
        /// </summary>
        public void RequestSkillInfo() => _Builder.SendRequestInfo("skill_info 1");
        public void RequestExperienceTable() => _Builder.SendRequestInfo("exp_table");
        public void RequestSpellPaths() => _Builder.SendRequestInfo("spell_paths");
        public void RequestKnowledgeInfo() => _Builder.SendRequestInfo("knowledge_info");
        public void RequestRaces() => _Builder.SendRequestInfo("race_list");
        public void RequestClasses() => _Builder.SendRequestInfo("class_list");
        public void RequestStartingMap() => _Builder.SendRequestInfo("startingmap");
        public void RequestNewCharInfo() => _Builder.SendRequestInfo("newcharinfo");
        public void RequestMOTD() => _Builder.SendRequestInfo("motd");
        public void RequestNews() => _Builder.SendRequestInfo("news");
        public void RequestRules() => _Builder.SendRequestInfo("rules");

        /// <summary>
        /// Names of the spell paths set in the mask, comma separated.
        /// </summary>
        public string GetSpellPath(UInt32 pathMask)
        {
            // Example: with paths {1:"A", 2:"B", 4:"C"} and mask 5, paths 1 and 4 match, giving
            // "A, C"; a mask matching nothing, including 0, gives an empty string.
            return string.Join(", ", SpellPaths.Where(x => (x.Key & pathMask) != 0).Select(x => x.Value));
        }

        public void ClearReplyInfo()
        {
            // ImageInfo and NewCharacterInfo become null rather than empty, so readers must check
            // for null after a clear.
            ImageInfo = null;
            SkillInfo.Clear();
            ExperienceTable.Clear();
            SpellPaths.Clear();
            KnowledgeInfos.Clear();
            Races.Clear();
            Classes.Clear();
            StartingMaps.Clear();
            NewCharacterInfo = null;
            MOTD = News = Rules = null;
        }

        private static IEnumerable<string> Lines(byte[] reply)
        {
            // Empty lines are dropped, so a trailing newline adds no entry; carriage returns are
            // not removed.
            return Encoding.UTF8.GetString(reply).Split('\n').Where(x => x.Length > 0);
        }

        /// <summary>
        /// Unparsable text yields 0 instead of throwing, unlike the uint.Parse calls, which throw.
        /// </summary>
        private static int ToInt(string value) => int.TryParse(value, out int result) ? result : 0;

        private void Handler_ReplyInfo(object sender, MessageHandler.ReplyInfoEventArgs e)
        {
            byte[] reply = e.Reply;

            // A request name with no case is not parsed, but the event below is still raised for
            // it.
            switch (e.Request)
            {
                case "image_info":
                    {
                        // Face count, checksum, then one "id:extension:name:fallback:geometry:extra:description" line per set.
                        string[] lines = Lines(reply).ToArray();
                        // Needs at least two lines; an unparsable checksum makes uint.Parse throw,
                        // and then no ImageInfo is set and no event is raised.
                        ImageInformation info = new ImageInformation { LastFace = ToInt(lines[0]), Checksum = uint.Parse(lines[1]) };
                        foreach (string line in lines.Skip(2))
                        {
                            // The split is capped at 7 parts, so colons inside the description
                            // stay part of it; a line with fewer than six fields throws.
                            string[] parts = line.Split(new[] { ':' }, 7);
                            info.ImageSets.Add(new ImageSet
                            {
                                ID = ToInt(parts[0]), Extension = parts[1], Name = parts[2], Fallback = ToInt(parts[3]),
                                Geometry = parts[4], Extra = parts[5], Description = parts.Length > 6 ? parts[6] : string.Empty
                            });
                        }
                        ImageInfo = info;
                    }
                    break;
                case "skill_info":
                    // "number:name[:face]" per skill.
                    foreach (string[] parts in Lines(reply).Select(x => x.Split(':')))
                        SkillInfo[ToInt(parts[0])] = parts[1];
                    break;
                case "spell_paths":
                    // "bit:name" per path.
                    foreach (string[] parts in Lines(reply).Select(x => x.Split(new[] { ':' }, 2)))
                        SpellPaths[uint.Parse(parts[0])] = parts[1];
                    break;
                case "knowledge_info":
                    // "type:name:face:attempt" per type; the first line, with a blank type, stands for all types.
                    KnowledgeInfos.Clear();
                    foreach (string[] parts in Lines(reply).Select(x => x.Split(':')))
                        KnowledgeInfos.Add(new KnowledgeInfo { Type = parts[0], Name = parts[1], Face = ToInt(parts[2]), Attempt = parts.Length > 3 && parts[3] == "1" });
                    break;
                case "exp_table":
                    {
                        // Level count (16 bits), then the experience of each level from 1 (64 bits each).
                        int levels = (reply[0] << 8) | reply[1];
                        ExperienceTable.Clear();
                        // The leading 0 makes ExperienceTable[level] the experience for that
                        // level, since the reply starts at level 1.
                        ExperienceTable.Add(0);
                        for (int i = 0; i < levels; i++)
                        {
                            UInt64 exp = 0;
                            for (int b = 0; b < 8; b++)
                                exp = (exp << 8) | reply[2 + i * 8 + b];
                            ExperienceTable.Add(exp);
                        }
                    }
                    break;
                case "race_list":
                    // ParseList clears Races, so the list reply must come before the race_info
                    // replies it triggers, or their details are lost.
                    ParseList(reply, Races, "race_info");
                    break;
                case "class_list":
                    ParseList(reply, Classes, "class_info");
                    break;
                case "race_info":
                    ParseRaceClassInfo(reply, Races);
                    break;
                case "class_info":
                    ParseRaceClassInfo(reply, Classes);
                    break;
                case "startingmap":
                    ParseStartingMaps(reply);
                    break;
                case "newcharinfo":
                    ParseNewCharInfo(reply);
                    break;
                case "motd":
                    MOTD = Encoding.UTF8.GetString(reply);
                    break;
                case "news":
                    News = Encoding.UTF8.GetString(reply);
                    break;
                case "rules":
                    Rules = Encoding.UTF8.GetString(reply);
                    break;
            }

            // Raised after parsing, for every request name, including unhandled ones; if a parser
            // throws, the event is skipped.
            InfoAvailable?.Invoke(this, new InfoAvailableEventArgs { InfoType = e.Request });
        }

        /// <summary>
        /// "|arch|arch...": each arch gets an entry, and its details are asked for.
        /// </summary>
        private void ParseList(byte[] reply, Dictionary<string, RaceClassInfo> list, string infoRequest)
        {
            // Clearing discards details filled in by earlier info replies for this list.
            list.Clear();
            foreach (string arch in Encoding.UTF8.GetString(reply).Split('|').Select(x => x.Trim()).Where(x => x.Length > 0))
            {
                // Name defaults to the arch until a "name" section in the details reply replaces
                // it.
                list[arch] = new RaceClassInfo { Arch = arch, Name = arch };
                // Each arch costs one request, and its answer comes back through Handler_ReplyInfo
                // as race_info or class_info.
                _Builder.SendRequestInfo($"{infoRequest} {arch}");
            }
        }

        /// <summary>
        /// "arch\n", then "name " + 8-bit length text, "msg " + 16-bit length text, "stats " +
        /// (stat number, 16-bit value) pairs ended by 0, and "choice " + name and description
        /// (8-bit length each) + (arch, description) pairs ended by a 0 length.
        /// </summary>
        private void ParseRaceClassInfo(byte[] reply, Dictionary<string, RaceClassInfo> list)
        {
            // The first line is the arch; with no newline, IndexOf returns -1 and GetString
            // throws.
            int pos = Array.IndexOf(reply, (byte)'\n');
            string arch = Encoding.UTF8.GetString(reply, 0, pos).Trim();
            pos++;

            // An info reply for an arch not in the list, for example after ClearReplyInfo, still
            // gets its own entry.
            if (!list.TryGetValue(arch, out RaceClassInfo info))
                list[arch] = info = new RaceClassInfo { Arch = arch };

            // Reads length-prefixed text at the shared pos and moves past it; a 2-byte length is
            // big-endian, so Read(2) on 00 05 "Hello" returns "Hello" and advances pos by 7.
            string Read(int lengthBytes)
            {
                int length = lengthBytes == 1 ? reply[pos] : (reply[pos] << 8) | reply[pos + 1];
                pos += lengthBytes;
                string text = Encoding.UTF8.GetString(reply, pos, length);
                pos += length;
                return text;
            }

            while (pos < reply.Length)
            {
                // A key runs up to the next space; with no space left, IndexOf returns -1 and
                // GetString throws.
                int space = Array.IndexOf(reply, (byte)' ', pos);
                string key = Encoding.ASCII.GetString(reply, pos, space - pos);
                pos = space + 1;

                switch (key)
                {
                    case "name":
                        info.Name = Read(1);
                        break;
                    case "msg":
                        info.Description = Read(2);
                        break;
                    case "stats":
                        info.Stats.Clear();
                        // Each stat takes 3 bytes: its number and a signed big-endian value, so 01
                        // FF FE gives stat 1 with value -2; a 0 number ends the list.
                        while (reply[pos] != 0)
                        {
                            CharacterStats stat = (CharacterStats)reply[pos];
                            short value = (short)((reply[pos + 1] << 8) | reply[pos + 2]);
                            pos += 3;
                            info.Stats.Add(new RaceClassStat { Stat = stat, StatValue = value.ToString() });
                        }
                        // Skips the 0 that ends the stats list.
                        pos++;
                        break;
                    case "choice":
                        info.ChoiceName = Read(1);
                        info.ChoiceDescription = Read(1);
                        info.Choices = new List<RaceClassChoice>();
                        // The byte tested is the length that Read(1) would use for the next arch
                        // name, so a zero length ends the choices.
                        while (reply[pos] != 0)
                            info.Choices.Add(new RaceClassChoice { ArchName = Read(1), ArchDescription = Read(1) });
                        // Skips the zero length that ends the choices.
                        pos++;
                        break;
                    default:
                        // An unknown key ends parsing; fields already set are kept, and any
                        // remaining bytes are ignored.
                        return;
                }
            }
        }

        /// <summary>
        /// Entries of a type byte (1 arch, 2 name, 3 description) and 16-bit length text; an arch
        /// starts the next map.
        /// </summary>
        private void ParseStartingMaps(byte[] reply)
        {
            StartingMaps.Clear();
            StartingMap map = null;
            // The loop runs only while a full 3-byte header remains; each entry advances pos by 3
            // plus its text length.
            for (int pos = 0; pos + 3 <= reply.Length;)
            {
                byte type = reply[pos];
                int length = (reply[pos + 1] << 8) | reply[pos + 2];
                string text = Encoding.UTF8.GetString(reply, pos + 3, length);
                pos += 3 + length;

                // Name or description entries before the first arch are dropped, and unknown type
                // bytes are skipped.
                if (type == 1)
                    StartingMaps.Add(map = new StartingMap { Arch = text });
                else if (type == 2 && map != null)
                    map.Name = text;
                else if (type == 3 && map != null)
                    map.Description = text;
            }
        }

        /// <summary>
        /// Entries of 8-bit length text: "V points N", "V statrange MIN MAX", "V statname A B ...",
        /// and R/O lines naming the requests that tell the rest.
        /// </summary>
        private void ParseNewCharInfo(byte[] reply)
        {
            NewCharacterInformation info = new NewCharacterInformation();
            for (int pos = 0; pos < reply.Length;)
            {
                // One length byte per entry; NUL padding at the end of the text is trimmed before
                // splitting on spaces.
                int length = reply[pos];
                string[] words = Encoding.UTF8.GetString(reply, pos + 1, length).TrimEnd('\0').Split(' ');
                pos += 1 + length;

                // Only "V" entries with at least three words are used, so R and O entries are
                // skipped.
                if (words[0] != "V" || words.Length < 3)
                    continue;

                switch (words[1])
                {
                    case "points":
                        info.Points = ToInt(words[2]);
                        break;
                    case "statrange":
                        info.StatMin = ToInt(words[2]);
                        // Reads words[3], so a statrange entry must carry both bounds.
                        info.StatMax = ToInt(words[3]);
                        break;
                    case "statname":
                        // "V statname Str Dex Con" adds Str, Dex and Con; several statname entries
                        // append in order.
                        info.StatNames.AddRange(words.Skip(2));
                        break;
                }
            }
            // Set only after every entry is read, so a reply that throws leaves the previous
            // NewCharacterInfo in place.
            NewCharacterInfo = info;
        }
    }
}
