using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the skills the stats command sends, named from skill_info.
    /// </summary>
    public class SkillDataManager
    {
        public SkillDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
        {
        }
    }
}
