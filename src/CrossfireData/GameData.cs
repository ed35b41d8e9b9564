using System.Collections.Generic;
using System.Xml.Serialization;

namespace CrossfireData
{
    /// <summary>
    /// The game data: shared commands and groups, and the menus, toolbars and actions each window
    /// looks up by the ID "&lt;window type&gt;_Commands" or "&lt;window type&gt;_Help".
    /// </summary>
    [XmlRoot("GameData")]
    public class GameData
    {
        [XmlArrayItem("Command")]
        public List<GameCommand> Commands { get; set; } = new List<GameCommand>();

        [XmlArrayItem("Group")]
        public List<GameCommandGroup> CommandGroups { get; set; } = new List<GameCommandGroup>();

        [XmlArrayItem("Menu")]
        public List<GameCommandGroupBase> Menus { get; set; } = new List<GameCommandGroupBase>();

        [XmlArrayItem("Toolbar")]
        public List<GameCommandGroupBase> Toolbars { get; set; } = new List<GameCommandGroupBase>();

        [XmlArrayItem("Action")]
        public List<GameCommandGroupBase> Actions { get; set; } = new List<GameCommandGroupBase>();
    }
}
