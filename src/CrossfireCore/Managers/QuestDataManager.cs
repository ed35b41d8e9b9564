/*
 * Keeps quests keyed by their code. Addquest creates a quest or overwrites every field of an
 * existing one. Updquest changes only End and Step, and only on a quest that is already known.
 * Enumeration works on a snapshot taken under the data lock and orders it so that each parent
 * comes before its children.
 */
using System.Collections.Generic;
using System.Linq;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the quests of addquest and updquest. Enumeration lists each quest after its parent.
    /// </summary>
    public class QuestDataManager : DataManager<Quest>
    {
        public QuestDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
            // The lookup, the factory for a new quest and the field setter are handed over
            // together, so a repeated code updates the existing quest instead of adding a second
            // one.
            Handler.AddQuest += (s, e) => AddOrUpdateData(x => x.QuestID == e.Code, () => new Quest { QuestID = e.Code }, x =>
            {
                x.Title = e.Title;
                x.Face = e.Face;
                x.Replay = e.Replay;
                x.ParentID = e.Parent;
                x.End = e.End;
                x.Step = e.Step;
            });
            Handler.UpdateQuest += (s, e) =>
            {
                Quest quest = GetData(x => x.QuestID == e.Code);
                // An update for a code that was never added is dropped.
                if (quest == null)
                    return;
                quest.End = e.End;
                quest.Step = e.Step;
                UpdateData(quest, nameof(Quest.End), nameof(Quest.Step));
            };
        }

        /// <summary>
        /// Quests of no known parent first, then the children of each listed quest.
        /// </summary>
        public override IEnumerator<Quest> GetEnumerator()
        {
            List<Quest> quests;
            // The list is copied under the lock, so the ordering below runs without holding it.
            lock (DataLock) quests = DataObjects.ToList();

            // Roots are quests with no parent and quests whose parent is not known.
            List<Quest> ordered = quests.Where(x => x.ParentID == 0 || !quests.Any(y => y.QuestID == x.ParentID)).ToList();
            // The list grows while this loop walks it, so children are reached level by level.
            // Example: quests 1 (parent 0), 2 (parent 1), 3 (parent 2) and 4 (parent 9, unknown)
            // start as [1,4], and the loop then appends 2 and later 3.
            for (int i = 0; i < ordered.Count; i++)
                ordered.AddRange(quests.Where(x => x.ParentID != 0 && x.ParentID == ordered[i].QuestID));
            return ordered.GetEnumerator();
        }
    }
}
