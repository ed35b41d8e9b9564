using System;

namespace CrossfireCore.Managers
{
    public class Quest
    {
        public UInt32 QuestID { get; set; }
        /// <summary>
        /// 0 for a quest of its own; else the code of the quest it belongs to.
        /// </summary>
        public UInt32 ParentID { get; set; }
        public string Title { get; set; }
        public int Face { get; set; }
        public byte Replay { get; set; }
        /// <summary>
        /// Above 0 once the quest is done.
        /// </summary>
        public byte End { get; set; }
        public string Step { get; set; }
    }
}
