using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Crossfire.Keybinding {
/// <summary>
/// A key, with at most one game modifier, bound to a command. In edit mode the command is put on
/// the command line instead of being sent.
/// </summary>
public class KeyBind {
  [XmlIgnore]
  public Keys Key { get; set; }

  /// <summary>
  /// Keys is a flags enum, so it is saved by its name, e.g. NumPad8.
  /// </summary>
  [XmlAttribute("Key")]
  public string XML_Key {
    get { return Key.ToString(); }
    set { Key = (Keys)Enum.Parse(typeof(Keys), value); }
  }

  [XmlAttribute]
  [DefaultValue(ModifierBinding.ModifierKeys.None)]
  public ModifierBinding.ModifierKeys Modifier { get; set; } = ModifierBinding.ModifierKeys.None;

  [XmlAttribute]
  [DefaultValue(false)]
  public bool EditMode { get; set; }

  [XmlAttribute]
  [DefaultValue("")]
  public string Command { get; set; } = string.Empty;
}
}
