/*
 * Base dock window for game panels: attaches to a GameInstance and a SettingsManager through its
 * two properties. It sends keystrokes to the game, clears the window on disconnect or a new
 * player, applies interface and theme settings, builds the tab's context menu and saves layout.
 * Assigning gameInstance or settingsManager detaches everything from the old instance before
 * attaching the new one. At each step the setter calls the virtual Hook and Unhook methods and
 * then raises the matching changed event. Subclasses change behaviour by overriding the virtual
 * properties and the empty virtual methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Common.Settings;
using Crossfire.GameSettings;
using Crossfire.Managers;
using static CrossfireCore.ServerInterface.MessageHandler;
using CrossfireCore.ServerInterface;
using Crossfire.GameWindows.Settings;
using Crossfire.Utility;
using Crossfire.Utility.Forms;
using Common.WinForms;
using Common.Utility;

namespace Crossfire.GameWindows
{
	public partial class GameWindowBase : DockContent
	{
		/// <summary>
		/// Joins the window Name and its custom layout text in the persist string, as in
		/// "Name:layoutdata".
		/// </summary>
		public const char PersistSeparator = ':';

		/// <summary>
		/// Bit flags so both can be passed together: a disconnect clears with Server | Player, a
		/// player event with tag 0 clears with Player alone.
		/// </summary>
		[Flags]
		public enum ClearTypeFlags
		{
			Server = 1 << 0,
			Player = 1 << 1
		}

		public enum InitialStates
		{
			Visible,
			Hidden
		}

		public enum MenuDisplayLocations
		{
			None,
			Window,
			Options
		}

		/// <summary>
		/// Every window registers these same three commands, and its handler acts only when the
		/// command parameter equals the window's Name.
		/// </summary>
		private const string ShowUserCommand = "showwindow";
		private const string HideUserCommand = "hidewindow";
		private const string ToggleUserCommand = "togglewindow";

		private GameInstance _gameInstance;
		private SettingsManager _settingsManager;
		private ContextMenuStrip _GameWindowActions;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual ToolStripItemDisplayStyle ToolBarDisplayStyle { get; } = ToolStripItemDisplayStyle.Image;
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual MenuDisplayLocations MenuDisplayLocation { get; } = MenuDisplayLocations.Window;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Size SavedSize { get; set; } = Size.Empty;

		/// <summary>
		/// BuildTabPageMenu runs here, before a derived constructor body, so overrides of
		/// SettingsPages and the command properties must not depend on fields that a derived
		/// constructor sets. KeyPreview lets the form see key events before the focused control
		/// does.
		/// </summary>
		public GameWindowBase()
		{
			this.InitializeComponent();
			this.BuildTabPageMenu();
			KeyPreview = true;
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public GameInstance gameInstance
		{
			get { return _gameInstance; }
			set
			{
				// Assigning the same instance again does nothing, so handlers and user commands
				// are never attached twice.
				if (ReferenceEquals(_gameInstance, value))
					return;

				// Teardown runs while _gameInstance still holds the old instance. The base class
				// detaches its own handlers first, then UnhookGameInstance runs, then the Removing
				// event is raised.
				if (_gameInstance != null)
				{
					_gameInstance.Connection.OnStatusChanged -= this.Connection_OnStatusChanged;
					_gameInstance.ServerToClient.Player -= this.ServerToClient_Player;

					gameInstance.UserCommandManager.UnregisterUserCommand(ShowUserCommand);
					gameInstance.UserCommandManager.UnregisterUserCommand(HideUserCommand);
					gameInstance.UserCommandManager.UnregisterUserCommand(ToggleUserCommand);

					UnhookGameInstance(_gameInstance);
					GameInstanceChanged?.Invoke(this, new InstanceChangedEventArgs<GameInstance>() { Type = ChangeTypes.Removing, Instance = _gameInstance });
				}

				_gameInstance = value;

				// Assigning null only tears down. Otherwise the attach steps mirror the teardown
				// above, and the Adding event is raised after HookGameInstance.
				if (_gameInstance != null)
				{
					_gameInstance.Connection.OnStatusChanged += this.Connection_OnStatusChanged;
					_gameInstance.ServerToClient.Player += this.ServerToClient_Player;

					gameInstance.UserCommandManager.RegisterUserCommand(ShowUserCommand, this.UserCommandHandler, "Shows a given GameWindow");
					gameInstance.UserCommandManager.RegisterUserCommand(HideUserCommand, this.UserCommandHandler, "Hides a given GameWindow");
					gameInstance.UserCommandManager.RegisterUserCommand(ToggleUserCommand, this.UserCommandHandler, "Toggles a given GameWindow");

					HookGameInstance(_gameInstance);
					GameInstanceChanged?.Invoke(this, new InstanceChangedEventArgs<GameInstance>() { Type = ChangeTypes.Adding, Instance = _gameInstance });
				}
			}
		}

		public event EventHandler<InstanceChangedEventArgs<GameInstance>> GameInstanceChanged;
		public event EventHandler<InstanceChangedEventArgs<SettingsManager>> SettingsManagerChanged;

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SettingsManager settingsManager
		{
			get { return _settingsManager; }
			set
			{
				if (ReferenceEquals(_settingsManager, value))
					return;

				// The interface page handler is removed before UnhookSettings runs, so no setting
				// change reaches the window during the switch.
				if (gsInterface != null)
				{
					gsInterface.SettingChanged -= this.GsInterface_SettingChanged;
					gsInterface = null;
				}

				if (_settingsManager != null)
				{
					UnhookSettings(_settingsManager);
					SettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>() { Type = ChangeTypes.Removing, Instance = _settingsManager });
				}

				_settingsManager = value;

				if (_settingsManager != null)
				{
					// The window always listens to the "interface" page, whatever settings the
					// subclass hooks.
					gsInterface = _settingsManager.RequestSettingsPage<GameSettingsInterface>("interface");
					gsInterface.SettingChanged += this.GsInterface_SettingChanged;

					HookSettings(_settingsManager);
					SettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>() { Type = ChangeTypes.Adding, Instance = _settingsManager });
				}
			}
		}

		protected GameSettingsInterface gsInterface { get; private set; }

		/// <summary>
		/// Each change goes first to InterfaceSettingsChanged and then to ThemeChanged, which
		/// receives the same page viewed as the theme window.
		/// </summary>
		private void GsInterface_SettingChanged(object sender, SettingChangedEventArgs e)
		{
			this.InterfaceSettingsChanged(sender as GameSettingsInterface, e);
			this.ThemeChanged(gsThemeWindow, e);
		}

		/// <summary>
		/// The interface page is the theme page of the windows.
		/// </summary>
		protected GameSettingsThemeWindow gsThemeWindow { get { return gsInterface; } }

		/// <summary>
		/// The content panel stays hidden until a window puts controls in it, so it never covers
		/// the controls of windows that place them on the form itself.
		/// </summary>
		private void gwContent_ControlAdded(object sender, ControlEventArgs e)
		{
			gwContent.Visible = true;
		}

		/// <summary>
		/// The KeyCode mask strips modifier bits: Shift pressed alone arrives as ShiftKey | Shift,
		/// which masks to ShiftKey and returns true. Keys.Menu is the Alt key.
		/// </summary>
		public static bool CheckOnlyModifier(Keys keyData)
		{
			return
				((keyData & Keys.KeyCode) == Keys.ShiftKey) ||
				((keyData & Keys.KeyCode) == Keys.ControlKey) ||
				((keyData & Keys.KeyCode) == Keys.Menu);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Bit 24 of a Windows key message's lParam is the extended-key flag. It is set for the
			// separate arrow and navigation keys and clear for the numeric keypad with NumLock
			// off.
			bool isExtendedKey = (msg.LParam.ToInt32() >> 24 & 1) != 0;

			// Unmodified, non-extended navigation keys come from the keypad with NumLock off, so
			// they are renamed to the matching NumPad key plus Shift. For example, keypad 8
			// arrives as Up and becomes NumPad8 | Shift, while the separate Up arrow stays Up.
			if ((keyData & Keys.Modifiers) == Keys.None && !isExtendedKey)
			{
				switch (keyData)
				{
					case Keys.Select:
					case Keys.Print:
					case Keys.Execute:
					case Keys.Snapshot:
						break;

					case Keys.Insert:	keyData = Keys.NumPad0 | Keys.Shift; break;
					case Keys.End:		keyData = Keys.NumPad1 | Keys.Shift; break;
					case Keys.Down:		keyData = Keys.NumPad2 | Keys.Shift; break;
					case Keys.Next:		keyData = Keys.NumPad3 | Keys.Shift; break;
					case Keys.Left:		keyData = Keys.NumPad4 | Keys.Shift; break;
					case Keys.Clear:	keyData = Keys.NumPad5 | Keys.Shift; break;
					case Keys.Right:	keyData = Keys.NumPad6 | Keys.Shift; break;
					case Keys.Home:		keyData = Keys.NumPad7 | Keys.Shift; break;
					case Keys.Up:		keyData = Keys.NumPad8 | Keys.Shift; break;
					case Keys.Prior:	keyData = Keys.NumPad9 | Keys.Shift; break;
				}
			}

			// Escape hides a floating window only. ModifierKeys reads the live modifier state, so
			// Shift+Escape or a docked window passes Escape on.
			if ((keyData & Keys.KeyCode) == Keys.Escape && ModifierKeys == Keys.None && DockState == DockState.Float)
			{
				Hide();
				return true;
			}
			
			// When focus is inside a control the window lists, such as a text entry, keys get
			// normal WinForms handling instead of going to the game.
			if (DefaultKeyboardHandling != null)
			{
				foreach (Control c in DefaultKeyboardHandling)
					if (c.ContainsFocus)
						return base.ProcessCmdKey(ref msg, keyData);
			}

			// A modifier pressed alone is let through so that OnKeyDown and OnKeyUp receive it and
			// can report the press and the release.
			if (CheckOnlyModifier(keyData))
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}

			// Every other key goes to the game and is reported as handled, even with no game
			// instance, so child controls never receive it.
			if (_gameInstance != null)
				_gameInstance.HandleKeyPress(keyData);

			return true;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (DefaultKeyboardHandling != null)
			{
				foreach (Control c in DefaultKeyboardHandling)
					if (c.ContainsFocus)
					{
						base.OnKeyDown(e);
						return;
					}
			}

			// Modifier press and release events are sent to the game separately, so it can track
			// keys held down; Handled stops further processing.
			if (CheckOnlyModifier(e.KeyData))
			{
				if (_gameInstance != null)
					_gameInstance.HandleModifierDown(e.KeyData);
				e.Handled = true;
				return;
			}

			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (DefaultKeyboardHandling != null)
			{
				foreach (Control c in DefaultKeyboardHandling)
					if (c.ContainsFocus)
					{
						base.OnKeyUp(e);
						return;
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

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Image ToolMenuImage
		{
			[DebuggerStepThrough]
			get { return null; }
		}

		/// <summary>
		/// The default of null sends every non-modifier key to the game.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual IEnumerable<Control> DefaultKeyboardHandling
		{
			[DebuggerStepThrough]
			get { return null; }
		}

		/// <summary>
		/// A non-null value adds the Settings menu item and also filters which settings the
		/// settings form shows.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual IEnumerable<SettingsPage> SettingsPages
		{
			[DebuggerStepThrough]
			get { return null; }
		}

		/// <summary>
		/// Each key becomes a submenu title and its strings become the commands under it; a blank
		/// or whitespace key skips the whole group.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual IEnumerable<KeyValuePair<string, IEnumerable<string>>> GameWindowActionGroupCommands
		{
			[DebuggerStepThrough]
			get { return null; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual IEnumerable<string> GameWindowActionCommands
		{
			[DebuggerStepThrough]
			get { return null; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool DockStateVisible
		{
			// Unknown and Hidden both count as not shown, which is what the toggle command tests.
			[DebuggerStepThrough]
			get { return DockState != DockState.Unknown && DockState != DockState.Hidden; }
		}

		[Category("GameWindow")]
		[DefaultValue(InitialStates.Visible)]
		public InitialStates InitialState { get; set; } = InitialStates.Visible;
		[Category("GameWindow")]
		[DefaultValue(0)]
		public int LoadPriority { get; set; } = 0;

		public virtual bool HandleManualLayout(List<GameWindowBase> gameWindows) { return false; }

		// For attached Eventhandlers
		private void ServerToClient_Player(object sender, PlayerEventArgs e) { if (e.tag == 0) this.UIThread(delegate () { ClearGameWindow(ClearTypeFlags.Player); }); }
		/// <summary>
		/// A disconnect clears both the server and the player parts of the window; the player
		/// handler above clears only the player part, and only when the tag is 0.
		/// </summary>
		private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e) { if (e.Status == ConnectionStatuses.Disconnected) this.UIThread(delegate () { ClearGameWindow(ClearTypeFlags.Server | ClearTypeFlags.Player); }); }
		/// <summary>
		/// Names are compared with exact, case-sensitive equality. For example, "togglewindow" with
		/// the parameter "DebugWindowImages" shows or hides only the window of that Name, and every
		/// other window ignores it.
		/// </summary>
		private void UserCommandHandler(string Command, string CommandParameters)
		{
			switch (Command)
			{
				case (ShowUserCommand):
					if (Name == CommandParameters)
						this.Show();
					break;

				case (HideUserCommand):
					if (Name == CommandParameters)
						this.Hide();
					break;

				case (ToggleUserCommand):
					if (Name == CommandParameters)
					{
						if (DockStateVisible == false)
							this.Show();
						else
							this.Hide();
					}
					break;
			}
		}

		protected virtual void HookGameInstance(GameInstance gameInstance) { }
		protected virtual void UnhookGameInstance(GameInstance gameInstance) { }

		protected virtual void HookSettings(SettingsManager settingsManager) { }
		protected virtual void UnhookSettings(SettingsManager settingsManager) { }
		/// <summary>
		/// Settings are matched by name; each AutoSetInterface property lets a subclass keep its
		/// own colour or font instead of taking the interface value.
		/// </summary>
		protected virtual void InterfaceSettingsChanged(GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
		{
			switch (e.SettingName)
			{
				case ("BackgroundColour"):
					if (AutoSetInterfaceBackgroundColour)
						this.BackColor = InterfaceSettings.BackgroundColour;
					break;

				case ("ForegroundColour"):
					if (AutoSetInterfaceForegroundColour)
						this.ForeColor = InterfaceSettings.ForegroundColour;
					break;

				case ("Font"):
					if (AutoSetInterfaceFont)
						this.Font = InterfaceSettings.Font;
					break;
			}
		}

		/// <summary>
		/// These lists are empty by default, so ThemeChanged changes nothing until a subclass names
		/// the controls to theme.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual IEnumerable<Control> ApplyThemeBackgroundColour { get { return Enumerable.Empty<Control>(); } }
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual IEnumerable<Control> ApplyThemeForegroundColour { get { return Enumerable.Empty<Control>(); } }
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual IEnumerable<Control> ApplyThemeFont { get { return Enumerable.Empty<Control>(); } }
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual IEnumerable<ToolStrip> ApplyThemeToolStrip { get { return Enumerable.Empty<ToolStrip>(); } }

		/// <summary>
		/// Applies the theme page's colours and font to the controls the window lists, and the
		/// dock panel's theme to its tool strips.
		/// </summary>
		protected virtual void ThemeChanged(GameSettingsThemeWindow theme, SettingChangedEventArgs e)
		{
			switch (e.SettingName)
			{
				case nameof(GameSettingsThemeWindow.BackgroundColour):
					foreach (Control c in ApplyThemeBackgroundColour)
						c.BackColor = theme.BackgroundColour;
					break;

				case nameof(GameSettingsThemeWindow.ForegroundColour):
					foreach (Control c in ApplyThemeForegroundColour)
						c.ForeColor = theme.ForegroundColour;
					break;

				case nameof(GameSettingsThemeWindow.Font):
					foreach (Control c in ApplyThemeFont)
						c.Font = theme.Font;
					break;

				case nameof(GameSettingsThemeWindow.Theme):
					// A theme change reaches the tool strips only while the window sits in a
					// DockPanel that has a theme.
					if (DockPanel?.Theme != null)
						foreach (ToolStrip ts in ApplyThemeToolStrip)
							DockPanel.Theme.ApplyTo(ts);
					break;
			}
		}

		protected virtual void ClearGameWindow(ClearTypeFlags ClearTypes) { }


		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool AutoSetInterfaceBackgroundColour { get { return true; } }
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool AutoSetInterfaceForegroundColour { get { return true; } }
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool AutoSetInterfaceFont { get { return true; } }

		/// <summary>
		/// Setting the menu rebuilds the tab menu at once so the new actions appear.
		/// </summary>
		[Category("GameWindow")]
		public ContextMenuStrip GameWindowActionMenu
		{
			get { return _GameWindowActions; }
			set
			{
				_GameWindowActions = value;
				BuildTabPageMenu();
			}
		}

		/// <summary>
		/// The sections are added in a fixed order: Settings, action menu, grouped commands, then
		/// single commands, with a separator before each section after the first. With no sections
		/// the tab menu is null. Nothing is built while the form is in the designer.
		/// </summary>
		private void BuildTabPageMenu()
		{
			if ((LicenseManager.UsageMode == LicenseUsageMode.Designtime) || DesignMode)
				return;

			ContextMenuStrip GameWindowContextMenu = null;

			if (SettingsPages != null)
			{   // Add Settings
				if (GameWindowContextMenu == null)
					GameWindowContextMenu = new ContextMenuStrip();
				else
					GameWindowContextMenu.Items.Add(new ToolStripSeparator());

				ToolStripMenuItem item = new ToolStripMenuItem() { Text = "Settings", Image = Properties.Resources.SettingsOutline_16x };
				item.Click += this.SettingsMenuItem_Click;
				GameWindowContextMenu.Items.Add(item);
			}

			if (GameWindowActionMenu != null)
			{   // Add ActionsMenu
				if (GameWindowContextMenu == null)
					GameWindowContextMenu = new ContextMenuStrip();
				else
					GameWindowContextMenu.Items.Add(new ToolStripSeparator());

				// A ToolStripItem belongs to one ToolStrip at a time, so these items move out of
				// GameWindowActionMenu into the tab menu.
				GameWindowContextMenu.Items.AddRange(GameWindowActionMenu.Items);
			}

			if (GameWindowActionGroupCommands != null)
			{   // Add Commands
				if (GameWindowContextMenu == null)
					GameWindowContextMenu = new ContextMenuStrip();
				else
					GameWindowContextMenu.Items.Add(new ToolStripSeparator());

				foreach (KeyValuePair<string, IEnumerable<string>> kvp in GameWindowActionGroupCommands)
				{
					if (!string.IsNullOrWhiteSpace(kvp.Key))
					{
						ToolStripMenuItem item = new ToolStripMenuItem() { Text = kvp.Key };
						GameWindowContextMenu.Items.Add(item);

						foreach (string name in kvp.Value)
						{
							// A "{0}" placeholder is shown as "[Param]" in the menu text, while
							// Tag keeps the raw name so the click handler can detect the
							// placeholder.
							string friendlyName = name.ToTitleCase();
							if (friendlyName.Contains("{0}"))
								friendlyName = friendlyName.Replace("{0}", "[Param]");
							ToolStripMenuItem subItem = new ToolStripMenuItem() { Text = string.Format("Send Command: {0}", friendlyName), Tag = name, Image = Properties.Resources.Send_16x };
							subItem.Click += this.commandMenuItem_Click;
							item.DropDownItems.Add(subItem);
						}
					}
				}
			}

			if (GameWindowActionCommands != null)
			{   // Add Commands
				if (GameWindowContextMenu == null)
					GameWindowContextMenu = new ContextMenuStrip();
				else
					GameWindowContextMenu.Items.Add(new ToolStripSeparator());

				foreach (string name in GameWindowActionCommands)
				{
					string friendlyName = name.ToTitleCase();
					if (friendlyName.Contains("{0}"))
						friendlyName = friendlyName.Replace("{0}", "[Param]");
					ToolStripMenuItem item = new ToolStripMenuItem() { Text = string.Format("Send Command: {0}", friendlyName), Tag = name, Image = Properties.Resources.Send_16x };
					item.Click += this.commandMenuItem_Click;
					GameWindowContextMenu.Items.Add(item);
				}
			}

			this.TabPageContextMenuStrip = GameWindowContextMenu;
		}

		private void SettingsMenuItem_Click(object sender, EventArgs e)
		{
			// The form is not modal and is owned by this window; it lists only the settings
			// entries whose page is one of this window's SettingsPages.
			GameWindowSettings settingsForm = new GameWindowSettings()
			{
				SettingsDisplay = settingsManager.SettingsDisplay.Where(x => SettingsPages.Contains(x.SettingsPage)),
				FormBorderStyle = FormBorderStyle.SizableToolWindow,
				Text = this.Text + " Settings",
			};

			settingsForm.CenterToParent();
			settingsForm.Show(this);
		}

		private void commandMenuItem_Click(object sender, EventArgs e)
		{
			string command = (sender as ToolStripMenuItem).Tag as string;

			// Commands are sent only while a valid player exists; otherwise an error box is shown
			// and nothing is sent.
			if (gameInstance.ValidPlayer == false)
			{
				MessageBox.Show(this, "No character available", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// For example, the command "cast {0}" prompts with the placeholder removed. A reply of
			// " fire " sends "cast {0}" with the parameter "fire". A blank reply or a cancelled
			// prompt returns without sending anything and without calling Refocus.
			if (command.Contains("{0}"))
			{
				string actualCommand = command.Replace("{0}", "");
				string responce = FormPromptString.PromptString(this, string.Format("Enter param for '{0}'", actualCommand.ToTitleCase()), string.Empty, 0);

				if (string.IsNullOrWhiteSpace(responce))
					return;

				gameInstance.UserCommandManager.SendUserCommand(command, responce.Trim());
			}
			else
				gameInstance.UserCommandManager.SendUserCommand(command);

			gameInstance.Refocus();
		}

		protected override string GetPersistString()
		{
			// GetPersistString writes Name alone when the layout text is blank or whitespace, and
			// Name, the separator, then the layout text otherwise.
			string customLayout = SaveCustomLayout();
			if (string.IsNullOrWhiteSpace(customLayout))
				return Name;
			return Name + PersistSeparator.ToString() + customLayout;
		}

		/// <summary>
		/// The string forms carry the CustomLayoutData of windows that override the data forms.
		/// </summary>
		public virtual string SaveCustomLayout()
		{
			// The string form fills a fresh CustomLayoutData through the protected overload and
			// serialises it with ToString.
			CustomLayoutData layoutData = new CustomLayoutData();
			SaveCustomLayout(layoutData);
			return layoutData.ToString();
		}
		/// <summary>
		/// The string form parses the saved text into CustomLayoutData and passes it to the
		/// protected overload.
		/// </summary>
		public virtual void LoadCustomLayout(string layout) { LoadCustomLayout(new CustomLayoutData(layout)); }
		public virtual void ResetCustomLayout() { }

		protected virtual void SaveCustomLayout(CustomLayoutData layoutData) { }
		protected virtual void LoadCustomLayout(CustomLayoutData layoutData) { }
	}
}
