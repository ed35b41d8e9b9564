using System.Collections.Generic;
using System.Xml.Serialization;

namespace CrossfireData
{
    /// <summary>
    /// A node of the game data's command tree.
    /// </summary>
    public class GameCommandBase
    {
        [XmlAttribute]
        public string ID { get; set; }
    }

    /// <summary>
    /// A node holding other nodes; the top-level menus, toolbars and actions are these.
    /// </summary>
    public class GameCommandGroupBase : GameCommandBase
    {
        [XmlElement("Command", typeof(GameCommand))]
        [XmlElement("Group", typeof(GameCommandGroup))]
        [XmlElement("CommandRef", typeof(GameCommandRef))]
        [XmlElement("GroupRef", typeof(GameGroupRef))]
        [XmlElement("Separator", typeof(GameCommandSeperator))]
        public List<GameCommandBase> SubItems { get; set; } = new List<GameCommandBase>();
    }

    /// <summary>
    /// A sub-menu or drop-down. Image names an image of GameResourceLoader or of the program's
    /// resources.
    /// </summary>
    public class GameCommandGroup : GameCommandGroupBase
    {
        [XmlAttribute]
        public string Title { get; set; }

        [XmlAttribute]
        public string Image { get; set; }

        [XmlAttribute]
        public string ToolTip { get; set; }
    }

    /// <summary>
    /// A command sent to the server. Each {name} in CommandString is asked of the player before
    /// sending, titled by the parameter with that ParameterID.
    /// </summary>
    public class GameCommand : GameCommandBase
    {
        [XmlAttribute]
        public string Title { get; set; }

        [XmlAttribute]
        public string Image { get; set; }

        [XmlAttribute]
        public string ToolTip { get; set; }

        [XmlAttribute]
        public string CommandString { get; set; }

        [XmlElement("Parameter")]
        public List<GameCommandParameter> CommandParameters { get; set; } = new List<GameCommandParameter>();
    }

    public class GameCommandParameter
    {
        [XmlAttribute]
        public string ParameterID { get; set; }

        [XmlAttribute]
        public string Title { get; set; }
    }

    /// <summary>
    /// Stands for the command of GameData.Commands with this ID.
    /// </summary>
    public class GameCommandRef : GameCommandBase
    {
    }

    /// <summary>
    /// Stands for the group of GameData.CommandGroups with this ID.
    /// </summary>
    public class GameGroupRef : GameCommandBase
    {
    }

    public class GameCommandSeperator : GameCommandBase
    {
    }
}
