using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.Utility;
using CrossfireCore.ServerInterface;

namespace Crossfire.Keybinding {
/// <summary>
/// The bindings of one location, as saved to its file.
/// </summary>
public class KeybindGroup {
  public List<KeyBind> KeyBindings { get; set; } = new List<KeyBind>();
  public List<ModifierBinding> ModifierBindings { get; set; } = new List<ModifierBinding>();
}

/// <summary>
/// Holds the key bindings of every location: the global ones, and those of the character being
/// played, which take precedence. Each location is kept in its own file in the working directory.
/// </summary>
public class KeybindManager {
  /// <summary>
  /// Numbered from 0 without gaps: the keybinds window uses the value as its group index.
  /// </summary>
  public enum KeybindLocations {
    [Description("Global Bindings")]
    Global = 0,
    [Description("Character Bindings")]
    Character = 1,
  }

  private readonly SocketConnection _Connection;
  private string _PlayerName = string.Empty;

  public Dictionary<KeybindLocations, KeybindGroup> BindingStore { get; } = new Dictionary<KeybindLocations, KeybindGroup>();

  public event EventHandler<KeybindsChangedEventArgs> KeybindsChanged;

  public KeybindManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler) {
    _Connection = Connection;

    BindingStore[KeybindLocations.Global] = LoadBindings(KeybindLocations.Global) ?? new KeybindGroup();
    BindingStore[KeybindLocations.Character] = new KeybindGroup();

    Handler.Player += (s, e) => SetPlayer(e.tag == 0 ? string.Empty : e.PlayerName);
    Connection.OnStatusChanged += (s, e) => { if (e.Status == ConnectionStatuses.Disconnected) SetPlayer(string.Empty); };
  }

  public KeyBind GetKeyBinding(Keys keyData) {
    return BindingStore[KeybindLocations.Character].KeyBindings
      .Concat(BindingStore[KeybindLocations.Global].KeyBindings)
      .FirstOrDefault(x => (x.Key | (Keys)x.Modifier) == keyData);
  }

  public ModifierBinding GetModifierBinding(Keys keyData, ModifierBinding.KeypressTypes keypressType) {
    return ModifierBinding.GetModifierBinding(BindingStore[KeybindLocations.Character].ModifierBindings
      .Concat(BindingStore[KeybindLocations.Global].ModifierBindings), keyData, keypressType);
  }

  public bool SaveBindings(KeybindLocations location) {
    var filename = GetLocationFilename(location);
    if (string.IsNullOrEmpty(filename)) { return false; }
    try {
      XmlHelper.ObjectToXml(BindingStore[location], filename);
      return true;
    } catch {
      return false;
    }
  }

  /// <summary>
  /// Global.keybinds, or host.player.keybinds for the character, like the window layouts.
  /// </summary>
  private string GetLocationFilename(KeybindLocations location) {
    if (location == KeybindLocations.Global) { return "Global.keybinds"; }
    if (_PlayerName == string.Empty) { return string.Empty; }
    return string.Format("{0}.{1}.keybinds", _Connection.Host ?? "unknown", _PlayerName);
  }

  private KeybindGroup LoadBindings(KeybindLocations location) {
    var filename = GetLocationFilename(location);
    if (string.IsNullOrEmpty(filename) || !File.Exists(filename)) { return null; }
    try {
      return XmlHelper.XmlToObject<KeybindGroup>(filename);
    } catch {
      return null;
    }
  }

  private void SetPlayer(string playerName) {
    if (playerName == _PlayerName) { return; }
    _PlayerName = playerName;
    BindingStore[KeybindLocations.Character] = LoadBindings(KeybindLocations.Character) ?? new KeybindGroup();
    KeybindsChanged?.Invoke(this, new KeybindsChangedEventArgs());
  }
}
}
