/*
 * Turns the server's byte stream into calls of the virtual Handle* methods, which a subclass
 * overrides. The connection's data event feeds ParseBuffer. It joins any leftover bytes with the
 * new ones, cuts out each length-prefixed message and passes it to ParseMessage. ParseMessage
 * splits off the command word and dispatches on it, using a Reader over the payload for fields and
 * helper methods for the larger messages. Messages with many parts wrap their handler calls in
 * Begin and End calls so a listener can batch them. Between messages the class keeps only the
 * incomplete tail in _SavedBuffer and the spellmon level, which changes how addspell entries are
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CrossfireCore.NewClient;

namespace CrossfireCore.ServerInterface
{
    /// <summary>
    /// Splits the bytes the connection receives into server messages (2-byte big-endian length,
    /// command word, space, payload) and decodes each one into a call of its Handle* method.
    /// Numbers in binary payloads are big-endian; text is UTF-8.
    /// </summary>
    public abstract class MessageParser
    {
        /// <summary>
        /// map2 coordinates are sent with this offset added.
        /// </summary>
        public const int Map2CoordOffset = 15;
        /// <summary>
        /// Stat numbers from SkillInfo (140) through 189 are treated as skills.
        /// </summary>
        public const int MaxSkills = 50;
        /// <summary>
        /// Scaled stats are divided by this value, so 150000 becomes 1.5f.
        /// </summary>
        public const float FloatMultiplier = 100000f;

        protected SocketConnection Connection { get; }
        /// <summary>
        /// Holds the bytes of a message whose end has not arrived yet; it is null when nothing is
        /// pending.
        /// </summary>
        private byte[] _SavedBuffer;
        /// <summary>
        /// Starts at 1. A setup reply for spellmon replaces it, and a value of 2 or more makes each
        /// addspell entry carry usage and requirements.
        /// </summary>
        private int _SpellMon = 1;

        protected MessageParser(SocketConnection Connection)
        {
            this.Connection = Connection;
            // Any status change drops partly received bytes, so a tail from one connection is
            // never joined to the next connection's data.
            Connection.OnStatusChanged += (s, e) => _SavedBuffer = null;
            // Both counts are discarded; the leftover bytes go back into the field through the ref
            // argument.
            Connection.OnDataReceived += data => ParseBuffer(ref _SavedBuffer, data, out _, out _);
        }

        /// <summary>
        /// Parses the complete messages in the saved bytes followed by Buffer; the bytes of an
        /// incomplete last message are left in SavedBuffer (null if none) for the next call.
        /// ByteCount is the number of bytes parsed, MessageCount the number of messages.
        /// </summary>
        protected virtual void ParseBuffer(ref byte[] SavedBuffer, byte[] Buffer, out int ByteCount, out int MessageCount)
        {
            // Saved bytes come first so that a message split across two reads is rebuilt in order.
            byte[] total = SavedBuffer == null ? Buffer : SavedBuffer.Concat(Buffer).ToArray();
            int offset = 0;
            MessageCount = 0;

            // At least the two length bytes are needed before a message's size is known.
            while (total.Length - offset >= 2)
            {
                // The length is big-endian and does not count its own two bytes; for example, 0x01
                // 0x2C gives 300 payload bytes.
                int length = (total[offset] << 8) | total[offset + 1];
                // An incomplete message stops the loop, and its bytes, prefix included, are kept
                // for the next call.
                if (offset + 2 + length > total.Length)
                    break;
                // A payload that is too short, or a number word that does not parse, throws from
                // here. Nothing here catches it, so the rest of the buffer is not parsed and
                // SavedBuffer is left as it was.
                ParseMessage(total, offset + 2, length);
                offset += 2 + length;
                MessageCount++;
            }

            // Example: 10 bytes holding one complete 6-byte message leave 4 bytes saved; a buffer
            // that ends exactly at a message boundary leaves null.
            SavedBuffer = offset < total.Length ? total.Skip(offset).ToArray() : null;
            ByteCount = offset;
        }

        /// <summary>
        /// Reads the fields of one payload in order.
        /// </summary>
        private class Reader
        {
            private readonly byte[] _Data;
            /// <summary>
            /// The end is exclusive: it is the index just past this payload, not the end of the
            /// whole buffer.
            /// </summary>
            private readonly int _End;
            /// <summary>
            /// Position is public so that a caller can take over at the current offset, as
            /// replyinfo does.
            /// </summary>
            public int Position;

            public Reader(byte[] data, int start, int end)
            {
                _Data = data;
                Position = start;
                _End = end;
            }

            /// <summary>
            /// More is false once the payload is used up, which is what ends every loop over
            /// repeated entries.
            /// </summary>
            public bool More => Position < _End;

            /// <summary>
            /// Reads the given number of bytes big-endian, so 0x01 0x02 gives 258. When too few
            /// bytes are left it throws before moving Position.
            /// </summary>
            public ulong Number(int bytes)
            {
                if (Position + bytes > _End)
                    throw new IndexOutOfRangeException("Message too short");
                ulong value = 0;
                for (int i = 0; i < bytes; i++)
                    value = (value << 8) | _Data[Position++];
                return value;
            }

            public byte Byte() => (byte)Number(1);
            public UInt16 UInt16() => (UInt16)Number(2);
            /// <summary>
            /// Narrowing keeps the bit pattern, so 0xFFFF reads as -1; Int32 does the same for 32
            /// bits.
            /// </summary>
            public Int16 Int16() => (Int16)Number(2);
            public UInt32 UInt32() => (UInt32)Number(4);
            public Int32 Int32() => (Int32)Number(4);

            public byte[] Bytes(int count)
            {
                if (Position + count > _End)
                    throw new IndexOutOfRangeException("Message too short");
                byte[] result = new byte[count];
                Array.Copy(_Data, Position, result, 0, count);
                Position += count;
                return result;
            }

            public string String(int count) => Encoding.UTF8.GetString(Bytes(count));
            /// <summary>
            /// Len8 reads a one-byte length and then that many UTF-8 bytes, at most 255; Len16 does
            /// the same with a two-byte length.
            /// </summary>
            public string Len8() => String(Byte());
            public string Len16() => String(UInt16());
            /// <summary>
            /// Rest takes every remaining byte and leaves Position at the end; Text decodes those
            /// bytes as UTF-8.
            /// </summary>
            public byte[] Rest() => Bytes(_End - Position);
            public string Text() => Encoding.UTF8.GetString(Rest());

            /// <summary>
            /// The next word of a text payload, up to a space.
            /// </summary>
            public string Word()
            {
                int start = Position;
                while (Position < _End && _Data[Position] != ' ')
                    Position++;
                // The word stops at a space or at the payload end. The space is consumed but not
                // returned, so two spaces in a row give an empty word.
                string word = Encoding.UTF8.GetString(_Data, start, Position - start);
                if (Position < _End)
                    Position++;
                return word;
            }
        }

        private void ParseMessage(byte[] data, int start, int length)
        {
            // The command word ends at the first space; a message with no space is all command and
            // has an empty payload.
            int end = start + length;
            int wordEnd = start;
            while (wordEnd < end && data[wordEnd] != ' ')
                wordEnd++;
            string command = Encoding.ASCII.GetString(data, start, wordEnd - start);
            // Math.Min keeps the payload start inside the message when no space follows the word.
            Reader r = new Reader(data, Math.Min(wordEnd + 1, end), end);

            // A command that matches no case is ignored.
            switch (command)
            {
                case "version":
                    // Two protocol numbers, then the rest of the payload as the version text.
                    HandleVersion(int.Parse(r.Word()), int.Parse(r.Word()), r.Text());
                    break;
                case "setup":
                    // A setup reply is a run of key and value word pairs, and each pair gets its
                    // own HandleSetup call.
                    while (r.More)
                    {
                        string key = r.Word(), value = r.Word();
                        // Spellmon is recorded before the handler runs, so later addspell entries
                        // are read with the agreed layout. A value that is not a number keeps the
                        // old level.
                        if (key == "spellmon" && int.TryParse(value, out int spellMon))
                            _SpellMon = spellMon;
                        HandleSetup(key, value);
                    }
                    break;
                case "failure":
                    HandleFailure(r.Word(), r.Text());
                    break;
                case "query":
                    HandleQuery(int.Parse(r.Word()), r.Text());
                    break;
                case "drawinfo":
                    // The first word is the colour number with its flag bits; the rest is the
                    // message.
                    HandleDrawInfo((NewDrawInfo)int.Parse(r.Word()), r.Text());
                    break;
                case "drawextinfo":
                    // The flags, message type and subtype come as words, then the message text.
                    HandleDrawExtInfo((NewDrawInfo)int.Parse(r.Word()), (MsgTypes)int.Parse(r.Word()), int.Parse(r.Word()), r.Text());
                    break;
                case "addme_success":
                    HandleAddmeSuccess();
                    break;
                case "addme_failed":
                    HandleAddmeFailed();
                    break;
                case "goodbye":
                    HandleGoodbye();
                    break;
                case "newmap":
                    HandleNewMap();
                    break;
                case "delinv":
                    // The whole payload is the tag written as decimal text.
                    HandleDeleteInventory(int.Parse(r.Text()));
                    break;
                case "music":
                    HandleMusic(r.Text());
                    break;
                case "replyinfo":
                    // Gets the raw payload because its request word may end at a newline as well
                    // as at a space.
                    ParseReplyInfo(data, r.Position, end);
                    break;
                case "magicmap":
                    // Width, height and the player's x and y come as words, then the rest of the
                    // payload as raw map bytes.
                    HandleMagicMap(int.Parse(r.Word()), int.Parse(r.Word()), int.Parse(r.Word()), int.Parse(r.Word()), r.Rest());
                    break;
                case "comc":
                    // A 16-bit packet number and a 32-bit time. The number matches the one
                    // MessageBuilder.SendNewCommand returned.
                    HandleCompletedCommand(r.UInt16(), r.UInt32());
                    break;
                case "tick":
                    HandleTick(r.UInt32());
                    break;
                case "pickup":
                    HandlePickup(r.UInt32());
                    break;
                case "player":
                    // Tag, weight and face as 32-bit numbers, then the name as a Len8 string.
                    HandlePlayer(r.UInt32(), r.UInt32(), r.UInt32(), r.Len8());
                    break;
                case "face2":
                    // Face number, faceset and checksum, then the file name as the rest of the
                    // payload.
                    HandleFace2(r.UInt16(), r.Byte(), r.UInt32(), r.Text());
                    break;
                case "image2":
                    {
                        UInt32 face = r.UInt32();
                        byte faceset = r.Byte();
                        // Read order is face, faceset, a 32-bit length, then that many image
                        // bytes.
                        HandleImage2(face, faceset, r.Bytes((int)r.UInt32()));
                    }
                    break;
                case "anim":
                    {
                        // Number and flags, then 16-bit face numbers until the payload ends.
                        UInt16 number = r.UInt16(), flags = r.UInt16();
                        List<UInt16> faces = new List<UInt16>();
                        while (r.More)
                            faces.Add(r.UInt16());
                        HandleAnimation(number, flags, faces.ToArray());
                    }
                    break;
                case "smooth":
                    // Pairs of a face and its smoothing face, one call per pair.
                    while (r.More)
                        HandleSmooth(r.UInt16(), r.UInt16());
                    break;
                case "sound2":
                    // Five single bytes, then two Len8 strings, read in the left-to-right order in
                    // which C# evaluates arguments.
                    HandleSound2(r.Byte(), r.Byte(), r.Byte(), r.Byte(), r.Byte(), r.Len8(), r.Len8());
                    break;
                case "item2":
                    ParseItem2(r);
                    break;
                case "upditem":
                    ParseUpdateItem(r);
                    break;
                case "delitem":
                    // Begin, then one call per 32-bit tag, then End.
                    HandleBeginDeleteItem();
                    while (r.More)
                        HandleDeleteItem(r.UInt32());
                    HandleEndDeleteItem();
                    break;
                case "stats":
                    ParseStats(r);
                    break;
                case "map2":
                    ParseMap2(r);
                    break;
                case "accountplayers":
                    ParseAccountPlayers(r);
                    break;
                case "addquest":
                    // Entries repeat until the payload ends: code, Len16 title, face, replay,
                    // parent code, end flag and Len16 step.
                    while (r.More)
                        HandleAddQuest(r.UInt32(), r.Len16(), r.Int32(), r.Byte(), r.UInt32(), r.Byte(), r.Len16());
                    break;
                case "updquest":
                    HandleUpdateQuest(r.UInt32(), r.Byte(), r.Len16());
                    break;
                case "addknowledge":
                    // Entries of ID, Len16 type, Len16 title and a 32-bit face.
                    while (r.More)
                        HandleAddKnowledge(r.UInt32(), r.Len16(), r.Len16(), r.Int32());
                    break;
                case "addspell":
                    while (r.More)
                    {
                        UInt32 tag = r.UInt32();
                        // Level, casting time, mana, grace and damage are consecutive signed
                        // 16-bit fields.
                        Int16 level = r.Int16(), castingTime = r.Int16(), mana = r.Int16(), grace = r.Int16(), damage = r.Int16();
                        byte skill = r.Byte();
                        UInt32 path = r.UInt32();
                        Int32 face = r.Int32();
                        string name = r.Len8(), description = r.Len16();
                        byte usage = 0;
                        string requirements = string.Empty;
                        // Below spellmon 2 an entry ends after the description. Reading the two
                        // extra fields anyway would shift every entry that follows.
                        if (_SpellMon >= 2)
                        {
                            usage = r.Byte();
                            requirements = r.Len8();
                        }
                        HandleAddSpell(tag, level, castingTime, mana, grace, damage, skill, path, face, name, description, usage, requirements);
                    }
                    break;
                case "updspell":
                    {
                        byte flags = r.Byte();
                        UInt32 tag = r.UInt32();
                        // Fields follow in bit order, so this array must keep that order. Example:
                        // flags 0x05 read two Int16 values, mana first and then damage.
                        foreach (UpdateSpellTypes type in new[] { UpdateSpellTypes.Mana, UpdateSpellTypes.Grace, UpdateSpellTypes.Damage })
                        {
                            if ((flags & (int)type) != 0)
                                HandleUpdateSpell(tag, type, r.Int16());
                        }
                    }
                    break;
                case "delspell":
                    HandleDeleteSpell(r.UInt32());
                    break;
            }
        }

        /// <summary>
        /// The request word ends at a space or a newline; the reply is everything after it.
        /// </summary>
        private void ParseReplyInfo(byte[] data, int start, int end)
        {
            int wordEnd = start;
            // Example: "skill_info\n..." gives the request skill_info, with the reply starting at
            // the byte after the newline.
            while (wordEnd < end && data[wordEnd] != ' ' && data[wordEnd] != '\n')
                wordEnd++;
            string request = Encoding.ASCII.GetString(data, start, wordEnd - start);
            // Math.Min gives an empty reply when the payload is only the request word.
            int replyStart = Math.Min(wordEnd + 1, end);
            byte[] reply = new byte[end - replyStart];
            Array.Copy(data, replyStart, reply, 0, reply.Length);
            HandleReplyInfo(request, reply);
        }

        private void ParseItem2(Reader r)
        {
            // One location is sent once and applies to every entry after it, until the payload
            // ends.
            UInt32 location = r.UInt32();
            HandleBeginItem2();
            while (r.More)
            {
                UInt32 tag = r.UInt32(), flags = r.UInt32(), weight = r.UInt32(), face = r.UInt32();
                // The name field holds the singular and the plural separated by a NUL byte; when
                // there is no NUL, the singular also serves as the plural.
                string[] names = r.Len8().Split('\0');
                UInt16 anim = r.UInt16();
                byte animSpeed = r.Byte();
                UInt32 nrof = r.UInt32();
                UInt16 type = r.UInt16();
                HandleItem2(location, tag, flags, weight, face, names[0], names.Length > 1 ? names[1] : names[0], anim, animSpeed, nrof, type);
            }
            HandleEndItem2();
        }

        /// <summary>
        /// upditem: the field bits, the tag, then each field whose bit is set, in bit order.
        /// </summary>
        private void ParseUpdateItem(Reader r)
        {
            // The field bits come first, then the tag, then only the fields whose bits are set.
            byte fields = r.Byte();
            UInt32 tag = r.UInt32();
            // Begin and End wrap the field calls so a listener can collect them; PlayerManager
            // clears and flushes its change list on these events.
            HandleBeginUpdateItem(tag);
            if ((fields & (int)UpdateTypes.Location) != 0) HandleUpdateItem(tag, UpdateTypes.Location, r.UInt32());
            if ((fields & (int)UpdateTypes.Flags) != 0) HandleUpdateItem(tag, UpdateTypes.Flags, r.UInt32());
            // Location, flags, weight, face and count are 32 bits wide; animation is 16 bits and
            // animation speed 8 bits.
            if ((fields & (int)UpdateTypes.Weight) != 0) HandleUpdateItem(tag, UpdateTypes.Weight, r.UInt32());
            if ((fields & (int)UpdateTypes.Face) != 0) HandleUpdateItem(tag, UpdateTypes.Face, r.UInt32());
            if ((fields & (int)UpdateTypes.Name) != 0)
            {
                string[] names = r.Len8().Split('\0');
                // The name is split the same way as in item2.
                HandleUpdateItem(tag, UpdateTypes.Name, names[0], names.Length > 1 ? names[1] : names[0]);
            }
            if ((fields & (int)UpdateTypes.Animation) != 0) HandleUpdateItem(tag, UpdateTypes.Animation, r.UInt16());
            if ((fields & (int)UpdateTypes.AnimationSpeed) != 0) HandleUpdateItem(tag, UpdateTypes.AnimationSpeed, r.Byte());
            if ((fields & (int)UpdateTypes.NumberOf) != 0) HandleUpdateItem(tag, UpdateTypes.NumberOf, r.UInt32());
            HandleEndUpdateItem(tag);
        }

        /// <summary>
        /// stats: a stat number, then its value in the stat's own width. Skills (SkillInfo and
        /// up) carry a level byte and 64-bit experience.
        /// </summary>
        private void ParseStats(Reader r)
        {
            // Each entry is a stat number byte followed by a value whose width depends on that
            // number.
            HandleBeginStats();
            while (r.More)
            {
                byte number = r.Byte();
                CharacterStats stat = (CharacterStats)number;

                // Example: number 142 is a skill. It carries a level byte and 8 bytes of
                // experience and is passed on with 142 as the skill's ID.
                if (number >= (int)CharacterStats.SkillInfo && number < (int)CharacterStats.SkillInfo + MaxSkills)
                {
                    HandleSkill(number, r.Byte(), r.Number(8));
                    continue;
                }

                switch (stat)
                {
                    case CharacterStats.Range:
                    case CharacterStats.Title:
                    case CharacterStats.GodName:
                        HandleStat(stat, r.Len8());
                        break;
                    case CharacterStats.Speed:
                    case CharacterStats.WeapSp:
                    case CharacterStats.Overload:
                        // A scaled integer, so 150000 gives 1.5f.
                        HandleStat(stat, r.Int32() / FloatMultiplier);
                        break;
                    case CharacterStats.Exp64:
                        HandleStat(stat, (Int64)r.Number(8));
                        break;
                    case CharacterStats.Exp:
                    case CharacterStats.WeightLim:
                    case CharacterStats.SpellAttune:
                    case CharacterStats.SpellRepel:
                    case CharacterStats.SpellDeny:
                    case CharacterStats.CharacterFlags:
                        HandleStat(stat, (Int64)r.UInt32());
                        break;
                    case CharacterStats.GolemHp:
                    case CharacterStats.GolemMaxHp:
                        HandleStat(stat, (Int64)r.Int32());
                        break;
                    case CharacterStats.Flags:
                        // The Flags stat is the only one read as unsigned 16 bits.
                        HandleStat(stat, (Int64)r.UInt16());
                        break;
                    default:
                        if (!Enum.IsDefined(typeof(CharacterStats), stat))
                        {
                            // The width of an unknown stat is not known, so the rest can't be read.
                            HandleEndStats();
                            // End was raised just before, so listeners still get a complete batch
                            // for the stats read so far.
                            return;
                        }
                        // Every other defined number is a signed 16-bit value; an undefined
                        // number, such as 27 or one above the skill range, ends the message.
                        HandleStat(stat, (Int64)r.Int16());
                        break;
                }
            }
            HandleEndStats();
        }

        /// <summary>
        /// map2: per cell a 16-bit coordinate (x in bits 10-15, y in bits 4-9, both offset by
        /// Map2CoordOffset; low bits 1 = scroll by x, y), then bytes of (length &lt;&lt; 5 | type)
        /// each followed by its data, ended by 0xff. Type 0 clears the cell, 1 sets darkness,
        /// 0x10 + layer sets a face (0 clears the layer; bit 15 = animation with its type in bits
        /// 13-14), with animation speed and/or smoothing when the length is 3 or 4.
        /// </summary>
        private void ParseMap2(Reader r)
        {
            HandleMap2Begin();
            while (r.More)
            {
                UInt16 coord = r.UInt16();
                // Example: coord 0x4150 gives x = 16 - 15 = 1 and y = 0x15 - 15 = 6. Its low bits
                // are 0, so cell data follows.
                int x = ((coord >> 10) & 0x3f) - Map2CoordOffset;
                int y = ((coord >> 4) & 0x3f) - Map2CoordOffset;

                // A scroll entry has no cell data, so parsing goes straight to the next
                // coordinate.
                if ((coord & 0xf) == 1)
                {
                    HandleMap2Scroll(x, y);
                    continue;
                }

                HandleMap2BeginLocation(x, y);
                while (r.More)
                {
                    byte b = r.Byte();
                    // 0xff ends this cell's entries.
                    if (b == 0xff)
                        break;

                    // The top three bits are the length and the low five the type; for example,
                    // 0x70 gives length 3 and type 0x10, which is layer 0.
                    int len = b >> 5;
                    int type = b & 0x1f;

                    if (type == 0)
                    {
                        HandleMap2Clear(x, y);
                    }
                    else if (type == 1)
                    {
                        // Darkness is one byte, whatever the length says.
                        HandleMap2Darkness(x, y, r.Byte());
                    }
                    else if (type >= 0x10 && type < 0x10 + ServerConfig.Map.MAP_LAYERS)
                    {
                        // Layer types run from 0x10 up to 0x10 + MAP_LAYERS - 1, and the layer is
                        // the offset from 0x10.
                        int layer = type - 0x10;
                        UInt16 face = r.UInt16();
                        // Example: 0xA005 has bit 15 set, so it is animation 5 with type (0xA005
                        // >> 13) & 3 = 1.
                        if ((face & 0x8000) != 0)
                        {
                            // A length of 3 adds the speed byte; a length of 4 adds the speed and
                            // then the smoothing byte.
                            byte speed = len >= 3 ? r.Byte() : (byte)0;
                            byte smooth = len >= 4 ? r.Byte() : (byte)0;
                            HandleMap2Animation(x, y, layer, (UInt16)(face & 0x1fff), (face >> 13) & 0x3, speed, smooth);
                        }
                        else if (face == 0)
                        {
                            HandleMap2ClearLayer(x, y, layer);
                        }
                        else
                        {
                            // A plain face reads one smoothing byte when the length is 3 or more.
                            HandleMap2Face(x, y, layer, face, len >= 3 ? r.Byte() : (byte)0);
                        }
                    }
                    else
                    {
                        // Unknown types are skipped by their length so the next entry byte lines
                        // up.
                        r.Bytes(len);
                    }
                }
                HandleMap2EndLocation(x, y);
            }
            HandleMap2End();
        }

        /// <summary>
        /// accountplayers: the number of characters, then for each a list of (length, type,
        /// data) entries ended by a 0 length; the length counts the type byte. Entry 0, with no
        /// character, starts the list; the characters are numbered from 1.
        /// </summary>
        private void ParseAccountPlayers(Reader r)
        {
            // The character count is a single byte.
            int count = r.Byte();
            // Entry 0 gives listeners the count before any character arrives.
            HandleAccountPlayer(count, 0, 0, 0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            for (int i = 1; i <= count; i++)
            {
                UInt16 level = 0, faceNumber = 0;
                string name = string.Empty, cls = string.Empty, race = string.Empty, face = string.Empty, party = string.Empty, map = string.Empty;

                // Each length counts its type byte too, so an entry holds len - 1 data bytes; for
                // example, length 6 with type 1 is a five-byte name.
                for (int len = r.Byte(); len != 0; len = r.Byte())
                {
                    byte type = r.Byte();
                    switch (type)
                    {
                        case 1: name = r.String(len - 1); break;
                        case 2: cls = r.String(len - 1); break;
                        case 3: race = r.String(len - 1); break;
                        // Level and face number are read as 16 bits, whatever the length byte
                        // says.
                        case 4: level = r.UInt16(); break;
                        case 5: face = r.String(len - 1); break;
                        case 6: party = r.String(len - 1); break;
                        case 7: map = r.String(len - 1); break;
                        case 8: faceNumber = r.UInt16(); break;
                        // Unknown entry types are skipped by their data length.
                        default: r.Bytes(len - 1); break;
                    }
                }
                // Characters are reported numbered from 1, each after all of its entries have been
                // read.
                HandleAccountPlayer(count, i, level, faceNumber, name, cls, race, face, party, map);
            }
        }

        /// <summary>
        /// Every handler does nothing here, so a message whose handler is not overridden is still
        /// parsed and then dropped.
        /// </summary>
        protected virtual void HandleAddKnowledge(UInt32 ID, string Type, string Title, Int32 Face) { }
        protected virtual void HandleReplyInfo(string request, byte[] reply) { }
        protected virtual void HandleAccountPlayer(int PlayerCount, int PlayerNumber, UInt16 Level, UInt16 FaceNumber, string Name, string Class, string Race, string Face, string Party, string Map) { }
        protected virtual void HandleMusic(string Song) { }
        protected virtual void HandleSound2(byte RelativeX, byte RelativeY, byte Direction, byte Volume, byte SoundType, string SubType, string Name) { }
        protected virtual void HandleDrawInfo(NewDrawInfo Color, string Message) { }
        protected virtual void HandleDrawExtInfo(NewDrawInfo Flags, MsgTypes MessageType, int SubType, string Message) { }
        protected virtual void HandleFailure(string ProtocolCommand, string FailureString) { }
        protected virtual void HandlePickup(UInt32 PickupFlags) { }
        protected virtual void HandleTick(UInt32 TickCount) { }
        protected virtual void HandleItem2(UInt32 item_location, UInt32 item_tag, UInt32 item_flags, UInt32 item_weight, UInt32 item_face, string item_name, string item_name_plural, UInt16 item_anim, byte item_animspeed, UInt32 item_nrof, UInt16 item_type) { }
        protected virtual void HandleBeginItem2() { }
        protected virtual void HandleEndItem2() { }
        /// <summary>
        /// Numeric upditem fields are widened to Int64 from their unsigned width, so they are never
        /// negative here.
        /// </summary>
        protected virtual void HandleUpdateItem(UInt32 ObjectTag, UpdateTypes UpdateType, Int64 UpdateValue) { }
        protected virtual void HandleUpdateItem(UInt32 ObjectTag, UpdateTypes UpdateType, string UpdateValue, string UpdateValuePlural) { }
        protected virtual void HandleBeginUpdateItem(UInt32 ObjectTag) { }
        protected virtual void HandleEndUpdateItem(UInt32 ObjectTag) { }
        protected virtual void HandleDeleteItem(UInt32 ObjectTag) { }
        protected virtual void HandleBeginDeleteItem() { }
        protected virtual void HandleEndDeleteItem() { }
        protected virtual void HandleDeleteInventory(int ObjectTag) { }
        protected virtual void HandleNewMap() { }
        protected virtual void HandleMap2Begin() { }
        protected virtual void HandleMap2End() { }
        protected virtual void HandleMap2BeginLocation(int x, int y) { }
        protected virtual void HandleMap2EndLocation(int x, int y) { }
        protected virtual void HandleMap2Animation(int x, int y, int layer, UInt16 animation, int animationtype, byte animationspeed, byte smooth) { }
        protected virtual void HandleMap2Clear(int x, int y) { }
        protected virtual void HandleMap2ClearLayer(int x, int y, int layer) { }
        protected virtual void HandleMap2Darkness(int x, int y, byte darkness) { }
        protected virtual void HandleMap2Face(int x, int y, int layer, UInt16 face, byte smooth) { }
        protected virtual void HandleMap2Scroll(int x, int y) { }
        protected virtual void HandleSmooth(UInt16 face, UInt16 smooth) { }
        protected virtual void HandlePlayer(UInt32 tag, UInt32 weight, UInt32 face, string Name) { }
        protected virtual void HandleSkill(int Skill, byte Level, UInt64 Value) { }
        /// <summary>
        /// Each stat arrives through exactly one of these three overloads, chosen by its type in
        /// ParseStats.
        /// </summary>
        protected virtual void HandleStat(CharacterStats Stat, Int64 Value) { }
        protected virtual void HandleStat(CharacterStats Stat, string Value) { }
        protected virtual void HandleStat(CharacterStats Stat, float Value) { }
        protected virtual void HandleBeginStats() { }
        protected virtual void HandleEndStats() { }
        protected virtual void HandleAnimation(UInt16 AnimationNumber, UInt16 AnimationFlags, UInt16[] AnimationFaces) { }
        protected virtual void HandleFace2(UInt16 face, byte faceset, UInt32 checksum, string filename) { }
        protected virtual void HandleImage2(UInt32 image_face, byte image_faceset, byte[] image_png) { }
        protected virtual void HandleMagicMap(int Width, int Height, int PlayerX, int PlayerY, byte[] MapData) { }
        protected virtual void HandleAddmeFailed() { }
        protected virtual void HandleAddmeSuccess() { }
        protected virtual void HandleGoodbye() { }
        protected virtual void HandleSetup(string SetupCommand, string SetupValue) { }
        protected virtual void HandleVersion(int csval, int scval, string verstring) { }
        protected virtual void HandleCompletedCommand(UInt16 comc_packet, UInt32 comc_time) { }
        protected virtual void HandleQuery(int Flags, string QueryText) { }
        protected virtual void HandleAddQuest(UInt32 Code, string Title, int Face, byte Replay, UInt32 Parent, byte End, string Step) { }
        protected virtual void HandleUpdateQuest(UInt32 Code, byte End, string Step) { }
        protected virtual void HandleAddSpell(UInt32 SpellTag, Int16 Level, Int16 CastingTime, Int16 Mana, Int16 Grace, Int16 Damage, byte Skill, UInt32 Path, Int32 Face, string Name, string Description, byte Usage, string Requirements) { }
        /// <summary>
        /// The value is the signed 16-bit field that updspell carried.
        /// </summary>
        protected virtual void HandleUpdateSpell(UInt32 SpellTag, UpdateSpellTypes UpdateType, Int64 UpdateValue) { }
        protected virtual void HandleDeleteSpell(UInt32 SpellTag) { }
    }
}
