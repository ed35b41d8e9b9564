// The stand-in server's tiny world: one account with its characters, the races, classes and
// starting maps new characters are made from, faces, skills, spells, quests, knowledge and a
// small map. Sessions copy what they change (items, position, stats); accounts are shared.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace StandInServer
{
    public class Character
    {
        public string Name, Password, Race, Class, Map = "Haven";
        public int Level = 1, Face = 3;
    }

    public class RaceClass
    {
        public string Arch, Name, Description, ChoiceName, ChoiceDescription;
        public int Face;
        public (int Stat, int Value)[] Stats = new (int, int)[0];
        public (string Arch, string Description)[] Choices = new (string, string)[0];
    }

    public class Face
    {
        public int Number;
        public string Name;
        public Color Colour;
        public byte[] Png;
    }

    public class World
    {
        public const string AccountName = "tester", AccountPassword = "secret";
        public const int PlayerTag = 1000;

        public readonly object Lock = new object();
        public Dictionary<string, string> Accounts = new Dictionary<string, string> { { AccountName, AccountPassword } };
        public Dictionary<string, List<Character>> AccountCharacters = new Dictionary<string, List<Character>>();
        /// <summary>
        /// Characters of no account, which accountaddplayer can add with their own password.
        /// </summary>
        public List<Character> FreeCharacters = new List<Character>
        {
            new Character { Name = "Wanderer", Password = "wander", Race = "dwarf_player", Class = "fighter_class", Level = 2, Face = 26 },
        };

        public List<Face> Faces;
        public Dictionary<int, int[]> Animations = new Dictionary<int, int[]> { { 1, new[] { 18, 19 } } };

        public List<RaceClass> Races = new List<RaceClass>
        {
            new RaceClass { Arch = "human_player", Name = "human", Face = 3, Description = "Humans are adaptable and plain.", Stats = new[] { (5, 0), (9, 1) } },
            new RaceClass { Arch = "elf_player", Name = "elf", Face = 4, Description = "Elves are quick and clever but frail.", Stats = new[] { (5, -1), (8, 2), (6, 1), (9, -2) } },
            new RaceClass { Arch = "dwarf_player", Name = "dwarf", Face = 26, Description = "Dwarves are tough and stubborn.", Stats = new[] { (5, 2), (9, 2), (8, -1), (10, -2) },
                ChoiceName = "clan", ChoiceDescription = "The clan you were born to", Choices = new[] { ("clan_iron", "iron clan"), ("clan_stone", "stone clan") } },
        };

        public List<RaceClass> Classes = new List<RaceClass>
        {
            new RaceClass { Arch = "fighter_class", Name = "fighter", Description = "Fighters live by the sword.", Stats = new[] { (5, 2), (9, 2), (6, -1) },
                ChoiceName = "weapon", ChoiceDescription = "Your first weapon", Choices = new[] { ("short_sword", "short sword"), ("axe", "axe") } },
            new RaceClass { Arch = "wizard_class", Name = "wizard", Description = "Wizards study the arcane.", Stats = new[] { (6, 2), (22, 2), (5, -1) } },
        };

        public (string Arch, string Name, string Description)[] StartingMaps =
        {
            ("haven_start", "Haven", "A quiet town by the sea."),
            ("lumen_start", "Port Lumen", "A busy harbour with many shops."),
        };

        public int StatPoints = 105, StatMin = 8, StatMax = 18;
        public string[] StatNames = { "Str", "Dex", "Con", "Wis", "Cha", "Int", "Pow" };

        public string[] Skills = { "one handed weapons", "evocation", "sorcery", "alchemy", "literacy" };
        public string[] SpellPaths = { "Protection", "Fire", "Frost", "Electricity", "Missiles", "Self", "Summoning", "Abjuration", "Restoration", "Detonation", "Mind", "Creation", "Teleportation", "Information" };
        public (string Type, string Name, int Face, int Attempt)[] KnowledgeTypes = { ("", "", 0, 0), ("monster", "monsters", 21, 0), ("alchemy", "alchemy", 23, 1) };

        /// <summary>
        /// Experience needed for levels 1..20.
        /// </summary>
        public long[] ExperienceTable = Enumerable.Range(1, 20).Select(l => l == 1 ? 0L : 1000L * (1L << (l - 2))).ToArray();

        /// <summary>
        /// The map: '#' wall, '.' grass, ',' a wooden floor, 'T' tree, '^' a hidden trap, 'L' a torch
        /// on a wall, '>' stairs down to the cellar on the right (out of sight of the rest), '<' back.
        /// </summary>
        public string[] Map =
        {
            "################             ########",
            "#..............#             #......#",
            "#..T.......T...#             #.<..T.#",
            "#..............#             #......#",
            "#.....####.....#             ########",
            "#.....#,,L.....#",
            "#..............#",
            "#..T...........#",
            "#.........^....#",
            "#...........>..#",
            "#..............#",
            "#...T......T...#",
            "#..............#",
            "#..............#",
            "#..............#",
            "################",
        };
        public const int StartX = 8, StartY = 8;

        public World()
        {
            AccountCharacters[AccountName] = new List<Character>
            {
                new Character { Name = "Hero", Password = AccountPassword, Race = "human_player", Class = "fighter_class", Level = 5, Face = 3 },
                new Character { Name = "Sage", Password = AccountPassword, Race = "elf_player", Class = "wizard_class", Level = 3, Face = 4 },
            };

            string[] names = { "grass", "wall", "human", "elf", "sword", "armour", "bread", "coin", "sack", "ring", "potion", "scroll", "amulet",
                "dagger", "book", "sign", "apple", "torch.1", "torch.2", "tree", "kobold", "rat", "flask", "quest", "spell", "dwarf", "stairs", "floor" };
            Faces = names.Select((name, i) => new Face { Number = i + 1, Name = name + ".111", Colour = Color.FromArgb(40 + (i * 67) % 200, 40 + (i * 113) % 200, 40 + (i * 29) % 200) }).ToList();
            foreach (Face face in Faces)
            {
                using (Bitmap bitmap = new Bitmap(32, 32))
                using (MemoryStream stream = new MemoryStream())
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                        g.Clear(face.Colour);
                    bitmap.Save(stream, ImageFormat.Png);
                    face.Png = stream.ToArray();
                }
            }
        }

        public uint Checksum(Face face) => (uint)face.Png.Sum(x => x);

        public char Tile(int x, int y) => y >= 0 && y < Map.Length && x >= 0 && x < Map[y].Length ? Map[y][x] : ' ';

        public RaceClass FindRaceClass(string arch) => Races.Concat(Classes).FirstOrDefault(x => x.Arch == arch);
    }
}
