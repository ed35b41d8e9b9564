// Playing in the stand-in server: entering the game (player, faces, stats, map, items, quests,
// knowledge, spells, messages, pickup), the stats, and the commands the client sends as ncom or
// as plain text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class Session
    {
        private Character Player;
        private readonly Dictionary<int, long> Stats = new Dictionary<int, long>();
        private int RangeIndex;
        private long PickupFlags;
        private Action<string> PendingReply;

        private const int StatRange = 20, StatTitle = 21, StatFlags = 25, StatGodName = 56, FireOn = 1, RunOn = 2;
        private static readonly string[] RangeNames = { "Range: nothing", "Range: short sword", "Spell: magic missile", "Skill: literacy" };
        private static readonly int[] StatsOf32Bits = { 11, 17, 19, 26, 29, 30, 31, 53, 54, 55, 57 };

        private void Play(Character character)
        {
            Player = character;
            X = World.StartX;
            Y = World.StartY;
            Items = NewItems();
            Quests = NewQuests();
            SpellCosts = Spells.ToDictionary(x => x.Tag, x => x.Mana);
            OpenContainer = null;
            RangeIndex = 0;
            Stats.Clear();
            RaceClass race = World.FindRaceClass(character.Race), cls = World.FindRaceClass(character.Class);
            int[] attributes = { 5, 6, 7, 8, 9, 10, 22 };
            for (int i = 0; i < attributes.Length; i++)
            {
                int raceBonus = race.Stats.Where(x => x.Stat == attributes[i]).Sum(x => x.Value), classBonus = cls.Stats.Where(x => x.Stat == attributes[i]).Sum(x => x.Value);
                Stats[attributes[i]] = 14 + raceBonus + classBonus;
                Stats[32 + i] = raceBonus;
                Stats[39 + i] = 14;
                Stats[46 + i] = classBonus;
            }
            long exp = World.ExperienceTable[character.Level - 1] + 100;
            foreach (var (stat, value) in new (int, long)[] { (1, 40), (2, 40), (3, 20), (4, 20), (11, exp), (12, character.Level), (13, 5), (14, 3), (15, 6),
                (16, 10), (17, 100000), (18, 500), (19, 80000), (23, 5), (24, 5), (25, 0), (26, 100000), (28, exp), (29, 1 << 13), (30, 0), (31, 1 << 2),
                (53, 0), (54, 0), (55, 0x200), (57, 0), (58, 3), (100, 10), (102, 30), (104, -10), (109, 50) })
                Stats[stat] = value;
            for (int i = 0; i < World.Skills.Length; i++)
                Stats[140 + i] = i + 1;

            Send(new Packet("player").U32(World.PlayerTag).U32(CarriedWeight).U32(character.Face).Len8(character.Name));
            foreach (Face face in World.Faces)
                SendFace(face, true);
            foreach (var animation in World.Animations)
                Send(animation.Value.Aggregate(new Packet("anim").U16(animation.Key).U16(0), (p, f) => p.U16(f)));
            SendStats(Stats.Keys.Concat(new[] { StatRange, StatTitle, StatGodName }).ToArray());
            Send(new Packet("newmap"));
            SendView(0, 0);
            SendItems(World.PlayerTag, Items.Where(x => x.Location == World.PlayerTag));
            SendGround();
            SendSpells();
            SendQuests();
            SendKnowledge();
            Send(new Packet("pickup").U32(PickupFlags));
            Send(new Packet("drawinfo").Text($"11 Welcome to the stand-in world, {character.Name}."));
            Message(0, 7, 1, "This is a plain stand-in for the game server. Try walking, applying, moving items, quests and spells.");
        }

        /// <summary>
        /// stats: each stat number and its value: Range, Title and God as 8-bit length text, skills
        /// (140 on) as a level byte and 64-bit experience, Exp64 in 64 bits, the 32-bit stats
        /// (speeds and overload times 100000), Flags and the rest in 16 bits.
        /// </summary>
        private void SendStats(params int[] stats)
        {
            Packet p = new Packet("stats");
            foreach (int stat in stats)
            {
                p.U8(stat);
                if (stat == StatRange) p.Len8(RangeNames[RangeIndex]);
                else if (stat == StatTitle) p.Len8($"Player: {Player.Name} the {World.FindRaceClass(Player.Class).Name}");
                else if (stat == StatGodName) p.Len8("the Sun");
                else if (stat >= 140) p.U8((int)Stats[stat]).U64(World.ExperienceTable[(int)Stats[stat] - 1] + 50);
                else if (stat == 28) p.U64(Stats[stat]);
                else if (StatsOf32Bits.Contains(stat)) p.U32(Stats[stat]);
                else p.U16((int)Stats[stat]);
            }
            Send(p);
        }

        private void SetStatFlag(long flag, bool on)
        {
            Stats[StatFlags] = on ? Stats[StatFlags] | flag : Stats[StatFlags] & ~flag;
            SendStats(StatFlags);
        }

        private void HandleReply(string text)
        {
            Action<string> reply = PendingReply;
            PendingReply = null;
            reply?.Invoke(text);
        }

        private void RunCommand(string text, int repeat)
        {
            string[] words = text.Trim().Split(new[] { ' ' }, 2);
            string command = words[0], args = words.Length > 1 ? words[1] : string.Empty;
            string[] argWords = args.Split(' ');

            if (Player == null)
            {
                Message(3, 10, 11, "You are not playing yet.");
                return;
            }

            int direction = Array.FindIndex(Directions, x => x.Name == command);
            if (direction < 0 && (command == "run" || command == "fire") && int.TryParse(args, out int number) && number >= 1 && number <= 8)
                direction = number - 1;

            switch (command)
            {
                case "run":
                    SetStatFlag(RunOn, true);
                    if (direction >= 0)
                        MovePlayer(Directions[direction].Dx, Directions[direction].Dy);
                    return;
                case "fire":
                    SetStatFlag(FireOn, true);
                    return;
                case "run_stop":
                    SetStatFlag(RunOn, false);
                    return;
                case "fire_stop":
                    SetStatFlag(FireOn, false);
                    return;
                case "stay":
                    return;
            }

            if (direction >= 0)
            {
                MovePlayer(Directions[direction].Dx, Directions[direction].Dy);
                return;
            }

            switch (command)
            {
                case "apply":
                    ApplyItem(FindItem(args));
                    break;
                case "examine":
                    ExamineItem(FindItem(args));
                    break;
                case "move":
                    if (argWords.Length == 3)
                        MoveItem(int.Parse(argWords[0]), FindItem(int.Parse(argWords[1])), int.Parse(argWords[2]));
                    break;
                case "take":
                    foreach (ItemData item in Items.Where(x => x.Location == 0 && x.X == X && x.Y == Y && (args == "" || x.Name.StartsWith(args))).ToList())
                        MoveItem(World.PlayerTag, item, repeat);
                    break;
                case "drop":
                    MoveItem(0, Items.FirstOrDefault(x => x.Location == World.PlayerTag && x.Name.StartsWith(args)), repeat);
                    break;
                case "rename":
                    RenameItem(args);
                    break;
                case "dropall":
                    DropAll(args, repeat);
                    break;
                case "empty":
                    EmptyContainer(FindItem(args));
                    break;
                case "inventory":
                    Message(0, 10, 15, string.Join("\n", Items.Where(x => x.Location == World.PlayerTag).Select(x => $"{(x.Nrof > 1 ? x.Nrof + " " + x.Plural : x.Name)}  {x.Weight * x.Nrof / 1000.0:0.###} kg"))
                        + $"\nTotal weight: {CarriedWeight / 1000.0:0.###} kg");
                    break;
                case "applymode":
                    ApplyMode = new[] { "nochoice", "never", "always" }.Contains(args) ? args : ApplyMode;
                    Message(0, 10, 7, $"Your apply mode is: {ApplyMode}");
                    break;
                case "search-items":
                    SearchItems = args;
                    Message(0, 10, 7, args == "" ? "Search mode turned off." : $"Searching for '{args}'.");
                    break;
                case "pickup":
                    PickupFlags = long.TryParse(args, out long flags) ? flags : PickupFlags;
                    Send(new Packet("pickup").U32(PickupFlags));
                    Message(0, 10, 7, $"Pickup mode set to {PickupFlags}.");
                    break;
                case "quest":
                    QuestCommand(args.Split(' '));
                    break;
                case "knowledge":
                    KnowledgeCommand(args.Split(' '));
                    break;
                case "cast":
                    Cast(args);
                    break;
                case "forget":
                    ForgetSpell(args);
                    break;
                case "rotateshoottype":
                    RangeIndex = (RangeIndex + (args == "-" ? RangeNames.Length - 1 : 1)) % RangeNames.Length;
                    SendStats(StatRange);
                    break;
                // say and shout only echo back to this session. The real server passes them on to
                // other players: say to those nearby, shout to everyone.
                case "say":
                    Message(0, 15, 1, $"You say: {args}");
                    break;
                case "shout":
                    Message(3, 15, 6, $"You shout: {args}");
                    break;
                case "resistances":
                    Message(0, 11, 3, string.Join("\n", Stats.Where(x => x.Key >= 100 && x.Key < 118 && x.Value != 0).Select(x => $"Resistance {x.Key - 100}: {x.Value}%")));
                    break;
                // who lists only this session's player, where the real server lists every player
                // online.
                case "who":
                    Send(new Packet("drawinfo").Text($"0 {Player.Name} the {World.FindRaceClass(Player.Race).Name} {World.FindRaceClass(Player.Class).Name} (level {Player.Level})"));
                    break;
                case "help":
                    Message(0, 10, 16, "Commands: directions, apply, examine, take, drop, dropall, empty, inventory, applymode, search-items, rename, pickup, quest, knowledge, cast, forget, rotateshoottype, say, shout, resistances, who, delete, password.");
                    break;
                // A yes to delete leaves the character in place here, unlike the real server,
                // which deletes it.
                case "delete":
                    PendingReply = answer => Message(0, 10, 12, answer.StartsWith("y") ? "You answered yes; but this stand-in keeps its characters." : "You answered no; nothing happens.");
                    Send(new Packet("query").Text("1 Do you really want to delete your character?"));
                    break;
                case "password":
                    PendingReply = current =>
                    {
                        if (current != Player.Password)
                        {
                            Failure("password", "The current password is wrong.");
                            return;
                        }
                        PendingReply = password =>
                        {
                            lock (World.Lock)
                                Player.Password = password;
                            Message(0, 10, 12, "Your password was changed.");
                        };
                        Send(new Packet("query").Text("4 Please enter your new password."));
                    };
                    Send(new Packet("query").Text("4 Password change.\nPlease enter your current password."));
                    break;
                default:
                    Message(3, 10, 11, $"Unknown command: {command}");
                    break;
            }
        }
    }
}
