using System;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// One skill of the stats command: its stat number (from CharacterStats.SkillInfo on, the
    /// numbers skill_info names), level and experience.
    /// </summary>
    public class Skill
    {
        public int SkillID { get; set; }
        public byte Level { get; set; }
        public UInt64 Experience { get; set; }
    }
}
