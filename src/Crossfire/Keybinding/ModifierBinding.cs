/*
 * Maps a modifier key press or release to a command string stored as XML attributes. GetModifiers
 * turns a key event's key code into one modifier flag, and GetModifierBinding uses that flag and
 * the press type to pick the first matching binding from a list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Crossfire.Keybinding {

public class ModifierBinding {
  public enum KeypressTypes { Down, Up }

  [XmlAttribute]
  [DefaultValue(KeypressTypes.Up)]
  public KeypressTypes KeypressType { get; set; } = KeypressTypes.Up;

  [XmlAttribute]
  [DefaultValue("")]
  public string Command { get; set; } = string.Empty;

  public ModifierBinding() { }

  public ModifierBinding(ModifierKeys ModifierKey, KeypressTypes KeypressType, string Command) {
    this.ModifierKey = ModifierKey;
    this.KeypressType = KeypressType;
    this.Command = Command;
  }

  /// <summary>
  /// Each value is a distinct single bit, so values can be combined with bitwise OR.
  /// </summary>
  public enum ModifierKeys { None = 0, Fire = 1 << 16, Run = 1 << 17, Alt = 1 << 18 }

  [XmlAttribute]
  [DefaultValue(ModifierKeys.None)]
  public ModifierKeys ModifierKey { get; set; } = 0;

  public static ModifierKeys GetModifiers(Keys KeyData) {
    var result = ModifierKeys.None;
    // Fire
    if ((KeyData & Keys.KeyCode) == Keys.ShiftKey) {
      result |= Enum.GetValues(typeof(ModifierKeys)).Cast<ModifierKeys>().FirstOrDefault(x => x == ModifierKeys.Fire);
    }
    // Run
    if ((KeyData & Keys.KeyCode) == Keys.ControlKey) {
      result |= Enum.GetValues(typeof(ModifierKeys)).Cast<ModifierKeys>().FirstOrDefault(x => x == ModifierKeys.Run);
    }
    // Alt
    if ((KeyData & Keys.KeyCode) == Keys.Menu) {
      result |= Enum.GetValues(typeof(ModifierKeys)).Cast<ModifierKeys>().FirstOrDefault(x => x == ModifierKeys.Alt);
    }
    return result;
  }

  public static ModifierBinding GetModifierBinding(System.Collections.Generic.IEnumerable<ModifierBinding> Bindings, Keys KeyData, KeypressTypes KeypressType) {
    var ActiveModifier = GetModifiers(KeyData);
    // Non-modifier keys return null without searching the bindings.
    if (ActiveModifier == ModifierKeys.None) { return null; }
    return Bindings.FirstOrDefault(x => x.ModifierKey == ActiveModifier && x.KeypressType == KeypressType);
  }
}

}
