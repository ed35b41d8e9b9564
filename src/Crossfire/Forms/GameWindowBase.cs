/*
 * Provides the shared base for the client's dockable game windows. Setting gameInstance or
 * settingsManager subscribes the window to connection, player, user-command and interface-setting
 * events, unsubscribing from the previous object first; subclasses attach their own handlers
 * through the Hook and Unhook overrides. Keyboard input is sent to the game instance unless a
 * control listed in DefaultKeyboardHandling has focus. The tab context menu is built from
 * subclass-supplied settings pages, an action menu and command lists. The persist string stores
 * the window Name plus an optional custom layout string.
 */
using System.Drawing;
using System.Windows.Forms;
using Common.Utility;
using Common.WinForms;
using Crossfire.Managers;
using Crossfire.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common.Settings;
using CrossfireCore.ServerInterface;
using CrossfireCore.ServerInterface.MessageParser;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.Forms
{
    public class GameWindowBase : DockContent
    {
        /// <summary>
        /// Change this only through the gameInstance setter, so event subscriptions are always
        /// removed from the instance they were added to.
        /// </summary>
        private GameInstance _gameInstance;
        private SettingsManager _settingsManager;

        /// <summary>
        /// Hidden from the designer; subclasses override it to choose how their toolbar items
        /// render, with Image as the default.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual ToolStripItemDisplayStyle ToolBarDisplayStyle { get; } = ToolStripItemDisplayStyle.Image;

        /// <summary>
        /// Defaults to Window; subclasses override it to place their menu entry elsewhere or
        /// nowhere.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual MenuDisplayLocations MenuDisplayLocation { get; } = MenuDisplayLocations.Window;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Size SavedSize { get; set; } = Size.Empty;

        /// <summary>
        /// KeyPreview is required so the form's OnKeyDown and OnKeyUp see modifier presses before
        /// the focused child control does.
        /// </summary>
        public GameWindowBase()
        {
            InitializeComponent();
            // This calls the virtual menu-source properties from the base constructor, so their
            // overrides run before the derived constructor body. A menu that depends on state set
            // there must be rebuilt later, for example by assigning GameWindowActionMenu.
            BuildTabPageMenu();
            KeyPreview = true;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GameInstance gameInstance
        {
            get => _gameInstance;
            set
            {
                // Assigning the same instance again returns early, so handlers are never
                // subscribed twice.
                if (_gameInstance == value) return;
                // The base handlers are removed before UnhookGameInstance runs, so a subclass
                // detaches from an instance that no longer drives this window.
                if (_gameInstance != null)
                {
                    _gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
                    _gameInstance.ServerToClient.Player -= ServerToClient_Player;
                    _gameInstance.UserCommandManager.OnUserCommand -= UserCommandManager_OnUserCommand;
                    UnhookGameInstance(_gameInstance);
                }
                _gameInstance = value;
                if (_gameInstance != null)
                {
                    _gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
                    _gameInstance.ServerToClient.Player += ServerToClient_Player;
                    _gameInstance.UserCommandManager.OnUserCommand += UserCommandManager_OnUserCommand;
                    // This runs after the field is updated, so overrides may read gameInstance as
                    // well as the parameter.
                    HookGameInstance(_gameInstance);
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SettingsManager settingsManager
        {
            get => _settingsManager;
            set
            {
                if (_settingsManager == value) return;
                // The interface page is released before the old manager is unhooked, so no setting
                // change reaches this window during the swap.
                if (gsInterface != null)
                {
                    gsInterface.SettingChanged -= GsInterface_SettingChanged;
                    gsInterface = null;
                }
                if (_settingsManager != null)
                    UnhookSettings(_settingsManager);

                _settingsManager = value;

                if (_settingsManager != null)
                {
                    // Only changes raised after this subscription reach InterfaceSettingsChanged;
                    // current colour and font values are not applied here.
                    gsInterface = _settingsManager.RequestSettingsPage<GameSettingsInterface>("interface");
                    gsInterface.SettingChanged += GsInterface_SettingChanged;
                    HookSettings(_settingsManager);
                }
            }
        }

        /// <summary>
        /// Null whenever no settings manager is assigned; only the settingsManager setter changes
        /// it.
        /// </summary>
        protected GameSettingsInterface gsInterface { get; private set; }

        /// <summary>
        /// If the sender is not a GameSettingsInterface, the handler receives null as the settings
        /// object.
        /// </summary>
        private void GsInterface_SettingChanged(object sender, SettingChangedEventArgs e) => InterfaceSettingsChanged(sender as GameSettingsInterface, e);

        #region Keyboard Processing
        /// <summary>
        /// The modifier bits are masked off before comparing, so the result depends only on the key
        /// code. For example, ShiftKey|Shift gives true, but A|Shift gives false; Menu is the Alt
        /// key.
        /// </summary>
        public static bool CheckOnlyModifier(Keys keyData) =>
            ((keyData & Keys.KeyCode) == Keys.ShiftKey ||
            (keyData & Keys.KeyCode) == Keys.ControlKey ||
            (keyData & Keys.KeyCode) == Keys.Menu);

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Bit 24 of a keyboard message's lParam is the Windows extended-key flag. The
            // dedicated arrow and navigation keys set it; keypad keys with Num Lock off do not.
            var isExtendedKey = ((msg.LParam.ToInt32() >> 24) & 1) != 0;

            //  Handle Keypad being sent as other keys if num lock is off
            if ((keyData & Keys.Modifiers) == 0 && !isExtendedKey)
                switch (keyData)
                {
                    // These non-extended keys pass through unchanged.
                    case Keys.Select:
                    case Keys.Print:
                    case Keys.Execute:
                    case Keys.Snapshot:
                        break;
                    // A keypad key with Num Lock off arrives as a navigation key, so it is turned
                    // back into its keypad digit plus Shift. For example, keypad 8 arrives as a
                    // non-extended Up and becomes NumPad8|Shift.
                    case Keys.Insert:
                        keyData = Keys.NumPad0 | Keys.Shift;
                        break;
                    case Keys.End:
                        keyData = Keys.NumPad1 | Keys.Shift;
                        break;
                    case Keys.Down:
                        keyData = Keys.NumPad2 | Keys.Shift;
                        break;
                    case Keys.Next:
                        keyData = Keys.NumPad3 | Keys.Shift;
                        break;
                    case Keys.Left:
                        keyData = Keys.NumPad4 | Keys.Shift;
                        break;
                    case Keys.Clear:
                        keyData = Keys.NumPad5 | Keys.Shift;
                        break;
                    case Keys.Right:
                        keyData = Keys.NumPad6 | Keys.Shift;
                        break;
                    case Keys.Home:
                        keyData = Keys.NumPad7 | Keys.Shift;
                        break;
                    case Keys.Up:
                        keyData = Keys.NumPad8 | Keys.Shift;
                        break;
                    case Keys.Prior:
                        keyData = Keys.NumPad9 | Keys.Shift;
                        break;
                }

            // ModifierKeys is read live rather than from keyData. Plain Escape only hides a
            // floating window, and the key is consumed.
            if ((keyData & Keys.KeyCode) == Keys.Escape && ModifierKeys == Keys.None && DockState == DockState.Float)
            {
                Hide();
                return true;
            }

            // While any listed control has focus, for example a text box, keys take the normal
            // WinForms path and never reach the game.
            if (DefaultKeyboardHandling != null)
            {
                foreach (var c in DefaultKeyboardHandling)
                {
                    if (c.ContainsFocus)
                        return base.ProcessCmdKey(ref msg, keyData);
                }
            }

            // Lone modifiers are passed on so OnKeyDown and OnKeyUp can report them to the game as
            // press and release.
            if (CheckOnlyModifier(keyData))
                return base.ProcessCmdKey(ref msg, keyData);

            // Every other key is consumed by returning true, even when no game instance is set.
            if (_gameInstance != null)
                _gameInstance.HandleKeyPress(keyData);
            return true;
        }

        /// <summary>
        /// The focus check is the same as in ProcessCmdKey. Here only modifier-only presses are
        /// reported, and they are marked handled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (DefaultKeyboardHandling != null)
            {
                foreach (var c in DefaultKeyboardHandling)
                {
                    if (c.ContainsFocus)
                    {
                        base.OnKeyDown(e);
                        return;
                    }
                }
            }

            if (CheckOnlyModifier(e.KeyData))
            {
                if (_gameInstance != null)
                    _gameInstance.HandleModifierDown(e.KeyData);
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Mirrors OnKeyDown so that each reported modifier press gets a matching release.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (DefaultKeyboardHandling != null)
            {
                foreach (var c in DefaultKeyboardHandling)
                {
                    if (c.ContainsFocus)
                    {
                        base.OnKeyUp(e);
                        return;
                    }
                }
            }

            if (CheckOnlyModifier(e.KeyData))
            {
                if (_gameInstance != null)
                    _gameInstance.HandleModifierUp(e.KeyData);
                e.Handled = true;
                return;
            }

            base.OnKeyUp(e);
        }
        #endregion

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Image ToolMenuImage { get; }

        /// <summary>
        /// Controls that keep standard keyboard handling while they contain focus; null sends all
        /// non-modifier keys to the game.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual IEnumerable<Control> DefaultKeyboardHandling { get; }

        /// <summary>
        /// When non-null, adds a Settings item to the tab menu and limits the settings dialog to
        /// these pages.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual IEnumerable<SettingsPage> SettingsPages { get; }

        /// <summary>
        /// Each key becomes a submenu title and each value string becomes a command item under it;
        /// keys that are blank or whitespace are skipped.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual IEnumerable<KeyValuePair<string, IEnumerable<string>>> GameWindowActionGroupCommands { get; }

        /// <summary>
        /// Command strings added as top-level tab menu items; a "{0}" in a string makes a click
        /// prompt for a parameter.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual IEnumerable<string> GameWindowActionCommands { get; }

        /// <summary>
        /// True when the window is docked, floating or an auto-hide tab, and false only for Unknown
        /// and Hidden.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool DockStateVisible => (DockState != DockState.Unknown && DockState != DockState.Hidden);

        [Category("GameWindow")]
        [DefaultValue(InitialStates.Visible)]
        public InitialStates InitialState { get; set; }

        [Category("GameWindow")]
        [DefaultValue(0)]
        public int LoadPriority { get; set; }

        /// <summary>
        /// Returns false by default; an override returns true when it has arranged its layout using
        /// the supplied windows.
        /// </summary>
        public virtual bool HandleManualLayout(List<GameWindowBase> gameWindows) => false;

        /// <summary>
        /// Only tag 0 clears player-scoped state; the clear is passed through UIThread because it
        /// runs from a server event.
        /// </summary>
        private void ServerToClient_Player(object sender, PlayerEventArgs e)
        {
            if (e.tag != 0)
                return;
            this.UIThread(delegate { ClearGameWindow(ClearTypeFlags.Player); });
        }

        private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            if (e.Status != ConnectionStatusFlags.Disconnected)
                return;
            // A disconnect clears both flags, value 3, so windows drop server and player state
            // together.
            this.UIThread(delegate { ClearGameWindow(ClearTypeFlags.Server | ClearTypeFlags.Player); });
        }

        /// <summary>
        /// Prefixes are matched without regard to case, but the remainder must equal Name exactly.
        /// For example, "ToggleWindow Inventory" matches "togglewindow " (13 characters), leaving
        /// "Inventory". Cancel is set for any matching prefix, even when the name belongs to
        /// another window.
        /// </summary>
        private void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            if (e.Command.ToLower().StartsWith(ShowUserCommand.ToLower()))
            {
                if (Name == e.Command.Substring(ShowUserCommand.Length))
                    Show();
                e.Cancel = true;
            }

            if (e.Command.ToLower().StartsWith(HideUserCommand.ToLower()))
            {
                if (Name == e.Command.Substring(HideUserCommand.Length))
                    Hide();
                e.Cancel = true;
            }

            if (e.Command.ToLower().StartsWith(ToggleUserCommand.ToLower()))
            {
                if (Name == e.Command.Substring(ToggleUserCommand.Length))
                {
                    // Any state other than Unknown and Hidden counts as visible, so toggling an
                    // auto-hidden window hides it.
                    if (!DockStateVisible)
                        Show();
                    else
                        Hide();
                }
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Empty by default; overrides subscribe to the game instance and are paired with
        /// UnhookGameInstance.
        /// </summary>
        protected virtual void HookGameInstance(GameInstance gameInstance)
        {
        }

        protected virtual void UnhookGameInstance(GameInstance gameInstance)
        {
        }

        /// <summary>
        /// Called after gsInterface is set, so overrides can use it.
        /// </summary>
        protected virtual void HookSettings(SettingsManager settingsManager)
        {
        }

        protected virtual void UnhookSettings(SettingsManager settingsManager)
        {
        }

        /// <summary>
        /// Matches setting names as strings; subclasses opt out of individual properties by
        /// overriding the AutoSet flags.
        /// </summary>
        protected virtual void InterfaceSettingsChanged(GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
        {
            switch (e.SettingName)
            {
                case "BackgroundColour":
                    if (AutoSetInterfaceBackgroundColour)
                        BackColor = InterfaceSettings.BackgroundColour;
                    break;
                case "ForegroundColour":
                    if (AutoSetInterfaceForegroundColour)
                        ForeColor = InterfaceSettings.ForegroundColour;
                    break;
                case "Font":
                    if (AutoSetInterfaceFont)
                        Font = InterfaceSettings.Font;
                    break;
            }
        }

        /// <summary>
        /// Empty by default; ClearTypes may combine both flags, so overrides should test each flag
        /// separately.
        /// </summary>
        protected virtual void ClearGameWindow(ClearTypeFlags ClearTypes)
        {
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual bool AutoSetInterfaceBackgroundColour => true;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual bool AutoSetInterfaceForegroundColour => true;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual bool AutoSetInterfaceFont => true;

        /// <summary>
        /// The values are distinct bits, so Server | Player gives 3 and both can be tested
        /// independently.
        /// </summary>
        [Flags]
        public enum ClearTypeFlags
        {
            Server = 1,
            Player = 2
        }

        /// <summary>
        /// Assigning a menu rebuilds the tab context menu at once, so its items appear alongside
        /// the settings and command sections.
        /// </summary>
        [Category("GameWindow")]
        public ContextMenuStrip GameWindowActionMenu
        {
            get => _GameWindowActions;
            set
            {
                _GameWindowActions = value;
                BuildTabPageMenu();
            }
        }

        private System.Windows.Forms.ContextMenuStrip _GameWindowActions;

        /// <summary>
        /// Sections are added in a fixed order: settings, action menu, grouped commands, flat
        /// commands. A separator goes before each section except the first. When every source is
        /// null, TabPageContextMenuStrip is set to null. This does nothing in the designer.
        /// </summary>
        private void BuildTabPageMenu()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || DesignMode)
                return;
            ContextMenuStrip cmenu = null;

            if (SettingsPages != null)
            {
                if (cmenu == null)
                {
                    cmenu = new ContextMenuStrip();
                }
                else
                {
                    cmenu.Items.Add(new ToolStripSeparator());
                }
                var itmSettings = new ToolStripMenuItem {Text = "Settings", Image = Resources.SettingsOutline_16x};
                itmSettings.Click += SettingsMenuItem_Click;
                cmenu.Items.Add(itmSettings);
            }

            if (GameWindowActionMenu != null)
            {
                if (cmenu == null)
                    cmenu = new ContextMenuStrip();
                else
                    cmenu.Items.Add(new ToolStripSeparator());
                cmenu.Items.AddRange(GameWindowActionMenu.Items);
            }

            if (GameWindowActionGroupCommands != null)
            {
                if (cmenu == null)
                    cmenu = new ContextMenuStrip();
                else
                    cmenu.Items.Add(new ToolStripSeparator());
                foreach (var kvp in GameWindowActionGroupCommands)
                {
                    if (string.IsNullOrWhiteSpace(kvp.Key))
                        continue;
                    var tSubItem = new ToolStripMenuItem {Text = kvp.Key};
                    cmenu.Items.Add(tSubItem);
                    foreach (var c in kvp.Value)
                    {
                        // The label is title-cased with "{0}" shown as "[Param]". Tag keeps the
                        // raw string, so the command sent still contains the placeholder.
                        var cmd = StringExtensions.ToTitleCase(c);
                        if (cmd.Contains("{0}"))
                        {
                            cmd = cmd.Replace("{0}", "[Param]");
                        }
                        var tmi = new ToolStripMenuItem
                        {
                            Text = $"Send Command: {cmd}",
                            Tag = c,
                            Image = Resources.Send_16x
                        };
                        tmi.Click += commandMenuItem_Click;
                        tSubItem.DropDownItems.Add(tmi);
                    }
                }
            }

            if (GameWindowActionCommands != null)
            {
                if (cmenu == null)
                    cmenu = new ContextMenuStrip();
                else
                    cmenu.Items.Add(new ToolStripSeparator());
                foreach (var c in GameWindowActionCommands)
                {
                    var cmd = StringExtensions.ToTitleCase(c);
                    if (cmd.Contains("{0}"))
                        cmd = cmd.Replace("{0}", "[Param]");
                    var tmi = new ToolStripMenuItem
                    {
                        Text = $"Send Command: {cmd}",
                        Tag = c,
                        Image = Resources.Send_16x
                    };
                    tmi.Click += commandMenuItem_Click;
                    cmenu.Items.Add(tmi);
                }
            }

            TabPageContextMenuStrip = cmenu;
        }

        /// <summary>
        /// Needs settingsManager to be set; only the displays whose page is listed in SettingsPages
        /// are shown.
        /// </summary>
        private void SettingsMenuItem_Click(object sender, EventArgs e)
        {
            var f = new GameWindowSettings
            {
                SettingsDisplay = settingsManager.SettingsDisplay.Where(x => SettingsPages.Contains(x.SettingsPage)),
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                Text = Text + " Settings"
            };
            f.CenterToParent();
            f.Show(this);
        }

        private void commandMenuItem_Click(object sender, EventArgs e)
        {
            var comm = (sender as ToolStripMenuItem).Tag as string;
            // Commands are refused with a message box until a valid player exists.
            if (!gameInstance.ValidPlayer)
            {
                MessageBox.Show(this, "No character available", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }
            if (comm.Contains("{0}"))
            {
                // The placeholder is removed only for the prompt text; the unmodified command is
                // what gets sent.
                var pCommand = comm.Replace("{0}", "");
                var param = FormPromptString.PromptString(this, $"Enter param for '{pCommand.ToTitleCase()}'");
                // A blank or cancelled prompt abandons the command, and the parameter is trimmed
                // before sending.
                if (string.IsNullOrWhiteSpace(param))
                    return;
                gameInstance.UserCommandManager.SendUserCommand(comm, param.Trim());
            }
            else
            {
                gameInstance.UserCommandManager.SendUserCommand(comm);
            }
            // Focus is returned to the game after every sent command, so typing goes back to the
            // game.
            gameInstance.Refocus();
        }

        /// <summary>
        /// Produces the plain Name when there is no custom layout; otherwise Name, the separator
        /// and the layout. For example, "Inventory" and "cols=3" give "Inventory:cols=3".
        /// </summary>
        protected override string GetPersistString()
        {
            var custom = SaveCustomLayout();
            return string.IsNullOrWhiteSpace(custom)
                ? Name
                : $"{Name}{PersistSeparator}{custom}";
        }

        /// <summary>
        /// Returns empty by default, which keeps the persist string equal to the window Name.
        /// </summary>
        public virtual string SaveCustomLayout() => string.Empty;

        /// <summary>
        /// Receives the custom part of a saved persist string; does nothing by default.
        /// </summary>
        public virtual void LoadCustomLayout(string layout)
        {
        }

        public virtual void ResetCustomLayout()
        {
        }

        public enum InitialStates
        {
            Visible,
            Hidden
        }

        /// <summary>
        /// Separates the window Name from its custom layout text in the persist string.
        /// </summary>
        public const char PersistSeparator = ':';

        public enum MenuDisplayLocations
        {
            None,
            Window,
            Options,
        }

        /// <summary>
        /// Allows floating and all four edges but not the document area.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GameWindowBase
            // 
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            this.Name = "GameWindowBase";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each prefix includes its trailing space, so the window name is the text after that
        /// space.
        /// </summary>
        const string ShowUserCommand = "showwindow ";
        const string HideUserCommand = "hidewindow ";
        const string ToggleUserCommand = "togglewindow ";
    }
}
