// Quests, knowledge and spells of the stand-in server: addquest/updquest (a quest's last step
// ends it) with the quest commands, addknowledge with the knowledge commands, addspell and cast
// (magic mapping), updspell when a worn amulet changes what spells cost, delspell when a spell is
// forgotten.
using System.Collections.Generic;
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

        /// <summary>
        /// The mana cost of each spell the player knows, as last sent.
        /// </summary>
        private Dictionary<int, int> SpellCosts;

        private static QuestData[] NewQuests() => new[]
        {
            new QuestData { Code = 1, Title = "The Lost Ring", Steps = new[] { "Find the lost ring somewhere in town.", "Bring the rusty ring back to its owner.",
                "You left the rusty ring where its owner will find it." } },
            new QuestData { Code = 2, Title = "Rat Problem", End = 1, Steps = new[] { "You cleared the cellar of rats." } },
            new QuestData { Code = 3, Title = "Daily Bread", Replay = 1, End = 1, Steps = new[] { "You brought the baker his flour. He will want more tomorrow." } },
        };

        /// <summary>
        /// addquest: code, title (16-bit length), face, replay, parent, end, step (16-bit length).
        /// </summary>
        private void SendQuests()
        {
            Packet p = new Packet("addquest");
            // Every quest is sent at once, from the start, unlike the real server, which sends a
            // quest only once the player has begun it.
            foreach (QuestData q in Quests)
                p.U32(q.Code).Len16(q.Title).U32(q.Face).U8(q.Replay).U32(q.Parent).U8(q.End).Len16(q.Steps[q.Step]);
            Send(p);
        }

        /// <summary>
        /// Moves the quest on when it is at the given step.
        /// </summary>
        private void AdvanceQuest(int code, int fromStep)
        {
            QuestData q = Quests.First(x => x.Code == code);
            if (q.Step != fromStep || q.Step + 1 >= q.Steps.Length)
                return;
            q.Step++;
            q.End = q.Step + 1 == q.Steps.Length ? 1 : 0;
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
            else if (args[0] == "list" || args[0] == "" || args[0] == "search")
            {
                // list [type or its name], search <words in the title or text>
                string words = string.Join(" ", args.Skip(1));
                var known = Knowledge.Where(x => args[0] == "search" ? (x.Title + " " + x.Text).Contains(words)
                    : words == "" || World.KnowledgeTypes.Any(t => t.Type == x.Type && (t.Type == words || t.Name == words)));
                Message(0, 10, 8, known.Any() ? "You know:\n" + string.Join("\n", known.Select(x => $"{x.Id} {x.Type}: {x.Title}")) : "You know nothing of that.");
            }
            else
                Message(3, 10, 11, "Syntax: knowledge list [type] | knowledge search <text> | knowledge show <number>");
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
            foreach (var s in Spells.Where(x => SpellCosts.ContainsKey(x.Tag)))
            {
                // Casting time 1, grace 0 and face 25 are the same for every spell here, and
                // damage is nonzero only for tag 5001.
                p.U32(s.Tag).U16(s.Level).U16(1).U16(SpellCosts[s.Tag]).U16(0).U16(s.Tag == 5001 ? 4 : 0).U8(s.Skill).U32(s.Path).U32(25).Len8(s.Name).Len16(s.Text);
                if (SpellMon >= 2)
                    p.U8(0).Len8(string.Empty);
            }
            Send(p);
        }

        private (int Tag, string Name, int Level, int Mana, int Path, int Skill, string Text) KnownSpell(string name)
        {
            var spell = Spells.FirstOrDefault(x => name.Length > 0 && x.Name.StartsWith(name) && SpellCosts.ContainsKey(x.Tag));
            if (spell.Name == null)
                Message(3, 16, 1, $"You don't know the spell {name}.");
            return spell;
        }

        /// <summary>
        /// updspell: the field bits (1 mana), the tag, then the fields.
        /// </summary>
        private void SendSpellCosts()
        {
            bool amulet = Items.Any(x => x.Kind == "amulet" && x.Location == World.PlayerTag && (x.Flags & Applied) != 0);
            foreach (var s in Spells.Where(x => SpellCosts.ContainsKey(x.Tag)))
            {
                int mana = amulet ? (s.Mana + 1) / 2 : s.Mana;
                if (mana == SpellCosts[s.Tag])
                    continue;
                SpellCosts[s.Tag] = mana;
                if (SpellMon > 0)
                    Send(new Packet("updspell").U8(0x01).U32(s.Tag).U16(mana));
            }
        }

        private void ForgetSpell(string name)
        {
            var spell = KnownSpell(name);
            if (spell.Name == null)
                return;
            SpellCosts.Remove(spell.Tag);
            if (SpellMon > 0)
                Send(new Packet("delspell").U32(spell.Tag));
            Message(0, 16, 1, $"You forget {spell.Name}.");
        }

        private void Cast(string name)
        {
            var spell = KnownSpell(name);
            if (spell.Name == null)
                return;
            if (Stats[3] < SpellCosts[spell.Tag])
            {
                Message(3, 16, 1, "You don't have enough mana.");
                return;
            }
            Stats[3] -= SpellCosts[spell.Tag];
            SendStats(3);
            Message(0, 16, 1, $"You cast {spell.Name}.");
            // Only magic mapping has an effect here, and any other spell just spends its mana.
            if (spell.Tag == 5002)
                SendMagicMap();
        }
    }
}
