/*
 * Event arguments that carry one KeyBind to their handlers.
 */
using Crossfire.Keybinding;
using System;

namespace Crossfire.Keybinding {
public class KeybindsChangedEventArgs : EventArgs {
  public KeyBind KeyBind { get; set; }
}
}
