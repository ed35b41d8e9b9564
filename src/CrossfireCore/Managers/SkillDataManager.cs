using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the skills the stats command sends (level and experience by skill number).
    /// </summary>
    public class SkillDataManager : DataManager<Skill>
    {
        public SkillDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
            Handler.Skills += (s, e) => AddOrUpdateData(x => x.SkillID == e.Skill, () => new Skill { SkillID = e.Skill }, x =>
            {
                x.Level = e.Level;
                x.Experience = e.Value;
            });
        }
    }
}
