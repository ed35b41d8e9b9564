// Quests, knowledge and spells of the stand-in server: addquest/updquest with the quest
// commands, addknowledge with the knowledge commands, addspell and cast (magic mapping).
using System.Linq;

namespace StandInServer
{
    public partial class Session
    {
        private class QuestData
        {
            public int Code, Face = 24, Replay, Parent, End, Step;
            public string Title;
            public string[] Steps;
        }

        private QuestData[] Quests;

        private static readonly (int Id, string Type, string Title, int Face, string Text)[] Knowledge =
        {
            (1, "monster", "kobold", 21, "Kobolds are small, sly and cowardly."),
            (2, "monster", "giant rat", 22, "Giant rats live in cellars and bite."),
            (3, "alchemy", "water of the wise", 23, "Seven waters and a pinch of salt make a water of the wise."),
        };

        private static readonly (int Tag, string Name, int Level, int Mana, int Path, int Skill, string Text)[] Spells =
        {
            (5001, "magic missile", 1, 1, 1 << 4, 141, "Fires a bolt of force."),
            (5002, "magic mapping", 5, 15, 1 << 13, 142, "Shows the map of the area around you."),
            (5003, "minor healing", 1, 4, 1 << 8, 142, "Heals a few wounds."),
        };

        private static QuestData[] NewQuests() => new[]
        {
            new QuestData { Code = 1, Title = "The Lost Ring", Steps = new[] { "Find the lost ring somewhere in town.", "Bring the rusty ring back to its owner." } },
            new QuestData { Code = 2, Title = "Rat Problem", End = 1, Steps = new[] { "You cleared the cellar of rats." } },
            new QuestData { Code = 3, Title = "Daily Bread", Replay = 1, End = 1, Steps = new[] { "You brought the baker his flour. He will want more tomorrow." } },
        };

        /// <summary>
        /// addquest: code, title (16-bit length), face, replay, parent, end, step (16-bit length).
        /// </summary>
        private void SendQuests()
        {
            Packet p = new Packet("addquest");
            foreach (QuestData q in Quests)
                p.U32(q.Code).Len16(q.Title).U32(q.Face).U8(q.Replay).U32(q.Parent).U8(q.End).Len16(q.Steps[q.Step]);
            Send(p);
        }

        private void AdvanceQuest(int code)
        {
            QuestData q = Quests.First(x => x.Code == code);
            if (q.Step + 1 >= q.Steps.Length)
                return;
            q.Step++;
            Send(new Packet("updquest").U32(q.Code).U8(q.End).Len16(q.Steps[q.Step]));
            Message(0, 10, 9, $"New step in quest {q.Title}: {q.Steps[q.Step]}");
        }

        private void QuestCommand(string[] args)
        {
            QuestData quest = args.Length > 1 && int.TryParse(args[1], out int n) ? Quests.FirstOrDefault(x => (args[0] == "info_c" ? x.Code : System.Array.IndexOf(Quests, x) + 1) == n) : null;
            if ((args[0] == "info" || args[0] == "info_c") && quest != null)
                Message(0, 10, 9, $"{quest.Title}\n" + string.Join("\n", quest.Steps.Take(quest.Step + 1)));
            else if (args[0] == "list" || args[0] == "")
                Message(0, 10, 9, "Quests:\n" + string.Join("\n", Quests.Select((x, i) => $"{i + 1} {x.Title}{(x.End > 0 ? " (done)" : "")}")));
            else
                Message(3, 10, 11, "Syntax: quest list | quest info <number> | quest info_c <code>");
        }

        /// <summary>
        /// addknowledge: id, type and title (16-bit lengths), face.
        /// </summary>
        private void SendKnowledge()
        {
            Packet p = new Packet("addknowledge");
            foreach (var k in Knowledge)
                p.U32(k.Id).Len16(k.Type).Len16(k.Title).U32(k.Face);
            Send(p);
        }

        private void KnowledgeCommand(string[] args)
        {
            var entry = Knowledge.FirstOrDefault(x => args.Length > 1 && x.Id.ToString() == args[1]);
            if (args[0] == "show" && entry.Title != null)
                Message(0, 10, 8, $"{entry.Title}\n{entry.Text}");
            else if (args[0] == "list" || args[0] == "")
                Message(0, 10, 8, "You know:\n" + string.Join("\n", Knowledge.Select(x => $"{x.Id} {x.Type}: {x.Title}")));
            else
                Message(3, 10, 11, "Syntax: knowledge list | knowledge show <number>");
        }

        /// <summary>
        /// addspell: tag, level, casting time, mana, grace, damage, skill, path, face, name
        /// (8-bit length), description (16-bit length), and with spellmon 2 usage and requirements.
        /// </summary>
        private void SendSpells()
        {
            if (SpellMon == 0)
                return;
            Packet p = new Packet("addspell");
            foreach (var s in Spells)
            {
                p.U32(s.Tag).U16(s.Level).U16(1).U16(s.Mana).U16(0).U16(s.Tag == 5001 ? 4 : 0).U8(s.Skill).U32(s.Path).U32(25).Len8(s.Name).Len16(s.Text);
                if (SpellMon >= 2)
                    p.U8(0).Len8(string.Empty);
            }
            Send(p);
        }

        private void Cast(string name)
        {
            var spell = Spells.FirstOrDefault(x => name.Length > 0 && x.Name.StartsWith(name));
            if (spell.Name == null)
            {
                Message(3, 16, 1, $"You don't know the spell {name}.");
                return;
            }
            if (Stats[3] < spell.Mana)
            {
                Message(3, 16, 1, "You don't have enough mana.");
                return;
            }
            Stats[3] -= spell.Mana;
            SendStats(3);
            Message(0, 16, 1, $"You cast {spell.Name}.");
            if (spell.Tag == 5002)
                SendMagicMap();
        }
    }
}
