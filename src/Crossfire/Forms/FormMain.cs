/*
 * Builds and runs the client's main window. It hosts plugin-loaded game windows in a
 * DockPanelSuite panel, saves and restores their arrangement as layout XML files, and walks the
 * user through the server, account and player dialogs. Network events from the game instance
 * update the status bar, trigger layout changes and open dialogs; UI work is marshalled with
 * UIThread because these events can arrive off the form's thread. The constructor must read
 * settings before anything uses them. Load then creates the windows and applies a layout, and
 * Shown starts the first connection. The gd* dialog fields and _CurrentLayout are shared state
 * that many handlers check before acting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;

using Crossfire.GameWindows;
using Crossfire.GameSettings;
using CrossfireCore.Managers;
using CrossfireCore.ServerInterface;
using Common.Utility;
using Common.Settings;
using CrossfireCore.NewClient;
using Crossfire.GameDialog;
using static CrossfireCore.ServerInterface.MessageHandler;
using Crossfire.GameWindows.Settings;
using System.Diagnostics;
using Crossfire.Utility;
using Crossfire.Properties;
using Common.WinForms;
using Common.Docking;
using Crossfire.Utility.Forms;

namespace Crossfire.Forms
{
    public class FormMain : Form
    {
        /// <summary>
        /// Created in FormMain_Load after this assembly is registered as a plugin location; its
        /// GameWindows are filtered and ordered there.
        /// </summary>
        private GameWindowLoader gameWindowLoader;
        /// <summary>
        /// The settings pages are all null until SetupSettings assigns them, so the constructor
        /// calls it before reading Theme, StartupSize or the dock portions.
        /// </summary>
        private GameSettingsInterface gsInterface;
        private GameSettingsClient gsClient;
        private GameSettingsClientCommands gsClientCommands;
        private GameSettingsClientAdvanced gsClientAdvanced;
        private GameSettingsMainDisplay gsMainDisplay;
        private GameSettingsMainAdvanced gsMainAdvanced;
        private GameSettingsNDIColours gsNDIColours;
        /// <summary>
        /// Set to true while SetDefaultLayout or LoadWindowLayout resynchronise window checkmarks;
        /// toolStripButtonGameWindow_Click returns at once while it is set.
        /// </summary>
        private bool _inhibitTsbClick;
        /// <summary>
        /// Index in the Options drop-down just after the settings groups and their separator, where
        /// Load inserts the promoted document-window submenus. With three groups present it is 4.
        /// </summary>
        private int _optionsIndex;
        /// <summary>
        /// The layout last applied successfully. It starts as Default (value 0), and
        /// SetDefaultLayout and LoadWindowLayout use it to skip reapplying Default or Global when
        /// not forced.
        /// </summary>
        private LayoutLocations _CurrentLayout;

        /// <summary>
        /// These names are registered in FormMain_Load and matched by UserCommandHandler's switch,
        /// so both places see the same strings.
        /// </summary>
        private const string ListCommandsUserCommand = "usercommands";
        private const string LoadLayoutUserCommand = "loadwindowlayout";
        private const string EchoMessageUserCommand = "echo";

        /// <summary>
        /// Each dialog field is non-null only while that dialog is open. Handlers treat a non-null
        /// field as "already showing" and return, which keeps the same dialog from opening twice.
        /// </summary>
        private GameDialogChooseServer gdChooseServer;
        private GameDialogAccountLogin gdAccountLogin;
        private GameDialogChoosePlayer gdChoosePlayer;

        private GameInstance gameInstance = new GameInstance();
        /// <summary>
        /// A relative path, so the file is resolved against the process working directory. The same
        /// manager is handed to every game window and dialog.
        /// </summary>
        private SettingsManager settingsManager = new SettingsManager("Settings.xml");
        /// <summary>
        /// Empty when no player is selected. In that case GetLocationFilename returns no name for
        /// the Character layout.
        /// </summary>
        private string _PlayerName = string.Empty;
        /// <summary>
        /// Holds windows in creation order, highest LoadPriority first. Layout code walks it
        /// forwards to attach windows and backwards to show them.
        /// </summary>
        private List<GameWindowBase> _GameWindows = new List<GameWindowBase>();

        /// <summary>
        /// Default has no file. The Description texts label the layout menu entries, and the Custom
        /// names become file names through their enum text, for example Custom3 gives
        /// "Custom3.layout". SetupLayoutMenu lists the values in numeric order.
        /// </summary>
        public enum LayoutLocations
        {
            Default = 0,
            [Description("Character Layout")]
            Character = 1,
            [Description("Global Layout")]
            Global = 2,
            [Description("Custom Layout 1")]
            Custom1 = 3,
            [Description("Custom Layout 2")]
            Custom2 = 4,
            [Description("Custom Layout 3")]
            Custom3 = 5,
            [Description("Custom Layout 4")]
            Custom4 = 6,
            [Description("Custom Layout 5")]
            Custom5 = 7,
        }

        /// <summary>
        /// Order matters here: the layout menu is built first, then settings are loaded, and only
        /// then can the options menu, theme, size and dock portions read the settings pages.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();

            SetupLayoutMenu();
            // The lock shows the dock panel's own state. DockPanelSuite keeps end-user docking off
            // under mono, where turning it on throws, so there the lock stays on.
            lockDockingToolStripMenuItem.Checked = !dpMain.AllowEndUserDocking;
            lockDockingToolStripMenuItem.Enabled = dpMain.AllowEndUserDocking;
            // This runs before SetupOptionsMenu and the theme switch below, because both
            // dereference the gs* fields it assigns.
            SetupSettings();
            _optionsIndex = SetupOptionsMenu();

            // Any theme value other than these three leaves the light theme set in
            // InitializeComponent.
            switch (gsInterface.Theme)
            {
                case GameSettingsInterface.Themes.Light:
                    dpMain.Theme = vS2015LightTheme1;
                    break;
                case GameSettingsInterface.Themes.Dark:
                    dpMain.Theme = vS2015DarkTheme1;
                    break;
                case GameSettingsInterface.Themes.Blue:
                    dpMain.Theme = vS2015BlueTheme1;
                    break;
            }

            // SetDefaultLayout copies the same dock portions again, because a loaded layout can
            // replace them.
            Size = gsMainDisplay.StartupSize;
            dpMain.DockLeftPortion = gsMainAdvanced.DockLeftPortion;
            dpMain.DockRightPortion = gsMainAdvanced.DockRightPortion;
            dpMain.DockTopPortion = gsMainAdvanced.DockTopPortion;
            dpMain.DockBottomPortion = gsMainAdvanced.DockBottomPortion;

            // The menu, tool and status strips are themed to match whichever dock panel theme was
            // chosen.
            dpMain.Theme.ApplyTo(MainMenuStrip);
            dpMain.Theme.ApplyTo(toolStripMain);
            dpMain.Theme.ApplyTo(statusStrip1);
        }

        #region Key management

        /// <summary>
        /// Returns false when a dock content is active or the dock panel holds focus, so normal
        /// processing carries on for that control. Otherwise every key that is not modifier-only
        /// goes to the game instance and is consumed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (dpMain.ActiveContent != null || dpMain.ContainsFocus)
            {
                return false;
            }

            // Bit 24 of a key message's lParam is the Windows extended-key flag. It is set for the
            // separate navigation block and clear for keypad keys pressed with NumLock off.
            bool isExtendedKey = ((msg.LParam.ToInt32() >> 24) & 0x01) != 0;

            // Only unmodified, non-extended navigation keys are remapped, so keypad 8 with NumLock
            // off (Keys.Up, not extended) becomes NumPad8 | Shift. The arrow-block Up key is
            // extended and stays Keys.Up.
            if ((keyData & Keys.Modifiers) == 0 && !isExtendedKey)
            {
                switch (keyData)
                {
                    case Keys.Insert: keyData = Keys.NumPad0 | Keys.Shift; break;
                    case Keys.End: keyData = Keys.NumPad1 | Keys.Shift; break;
                    case Keys.Down: keyData = Keys.NumPad2 | Keys.Shift; break;
                    case Keys.PageDown: keyData = Keys.NumPad3 | Keys.Shift; break;
                    case Keys.Left: keyData = Keys.NumPad4 | Keys.Shift; break;
                    case Keys.Clear: keyData = Keys.NumPad5 | Keys.Shift; break;
                    case Keys.Right: keyData = Keys.NumPad6 | Keys.Shift; break;
                    case Keys.Home: keyData = Keys.NumPad7 | Keys.Shift; break;
                    case Keys.Up: keyData = Keys.NumPad8 | Keys.Shift; break;
                    case Keys.PageUp: keyData = Keys.NumPad9 | Keys.Shift; break;
                }
            }

            // Modifier-only presses go to the base handler instead of the game, so the form's
            // OnKeyDown and OnKeyUp can report them as modifier state.
            if (GameWindowBase.CheckOnlyModifier(keyData))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // Returning true marks the key handled, so no control or menu mnemonic sees it.
            gameInstance.HandleKeyPress(keyData);
            return true;
        }

        /// <summary>
        /// Reports a modifier-only key going down to the game instance and marks the event handled.
        /// Every other key goes on to the base handler.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (GameWindowBase.CheckOnlyModifier(e.KeyData))
            {
                gameInstance.HandleModifierDown(e.KeyData);
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Mirrors OnKeyDown for release, so the game instance can track when a modifier goes up.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (GameWindowBase.CheckOnlyModifier(e.KeyData))
            {
                gameInstance.HandleModifierUp(e.KeyData);
                e.Handled = true;
                return;
            }
            
            base.OnKeyUp(e);
        }
        #endregion

        #region Form management
        /// <summary>
        /// Handlers are subscribed before any window exists, because game windows and layouts
        /// depend on them. Windows are then created, document context menus are promoted into
        /// Options, and a layout is applied. Finally a settings-changed pass lets windows refresh
        /// controls the layout may have moved.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            Text = "UNOFFICIAL Crossfire Windows Client";

            // Several of these events come from the connection side. Each handler below therefore
            // wraps UI work in UIThread rather than touching controls directly.
            gameInstance.OnLogin += GameInstance_OnLogin;

            gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
            gameInstance.Connection.OnError += Connection_OnError;

            gameInstance.ServerToClient.Failure += ServerToClient_Failure;
            gameInstance.ServerToClient.AccountPlayer += ServerToClient_AccountPlayer;
            gameInstance.ServerToClient.Player += ServerToClient_Player;
            gameInstance.ServerToClient.Query += ServerToClient_Query;

            gameInstance.MessageManager.Message += MessageManager_Message;

            gameInstance.PlayerManager.DataChanged += PlayerManager_DataChanged;

            gameInstance.ServerToClient.NewMap += ServerToClient_NewMap;

            // All three commands share one handler, which switches on the command name.
            gameInstance.UserCommandManager.RegisterUserCommand(ListCommandsUserCommand, UserCommandHandler, "Lists user commands: Optional [help] for details");
            gameInstance.UserCommandManager.RegisterUserCommand(LoadLayoutUserCommand, UserCommandHandler, "Loads a Layout: Format is Default|Global|Character|Custom1|Custom2|..");
            gameInstance.UserCommandManager.RegisterUserCommand(EchoMessageUserCommand, UserCommandHandler, "Adds a message to the message window");

            // GameWindows are just regular PlugIns
            Common.Plugins.GlobalSettings.AddPluginLocation(typeof(Program).Assembly);

            // Created after this assembly is added as a plugin location, so the game window types
            // defined here can be found.
            gameWindowLoader = new GameWindowLoader();

            // Layout is suspended while all windows are created and added, then resumed once at
            // the end.
            dpMain.SuspendLayout();

            // Init the game windows
            foreach (var window in gameWindowLoader.GameWindows
                .Where(x => x.LoadPriority >= gsClientAdvanced.MinimumLoadPriority)
                .OrderByDescending(x => x.LoadPriority))
            {
                // Windows below MinimumLoadPriority are never created. With priorities 10, 5 and 1
                // and a minimum of 5, windows 10 and 5 are added in that order.
                InitGameWindow(window);
                // Document windows get no button or menu entry. Other windows get them according
                // to their display settings.
                AddGameWindowToMenu(window);
            }

            dpMain.ResumeLayout();

            // Skipped when the form is built inside the designer, where no windows are shown.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime && !DesignMode)
            {
                // Counts the submenus inserted, so the trailing separator lands after the last
                // one.
                int count = 0;

                // Add Context menu items to the Options menu - this is so useful it deserves to be promoted!
                foreach (var gw in _GameWindows)
                {
                    // Only document windows that have a tab context menu are promoted into
                    // Options.
                    if (gw.ShowHint != DockState.Document)
                    {
                        continue;
                    }

                    if (gw.TabPageContextMenuStrip == null)
                    {
                        continue;
                    }

                    var subMenu = new ToolStripMenuItem(gw.Text + " Window");
                    // Every submenu goes in at the same index, so each new one sits above the
                    // previous ones. Windows A then B end up listed as B, A.
                    tsmOptions.DropDownItems.Insert(_optionsIndex, subMenu);

                    // A ToolStripItem has one owner at a time, so AddRange moves these items out
                    // of the tab context menu. ToArray takes a copy first because the source
                    // collection shrinks while the items move.
                    subMenu.DropDownItems.AddRange(gw.TabPageContextMenuStrip.Items.OfType<ToolStripItem>().ToArray());

                    count++;
                }

                if (count > 0)
                {
                    // With _optionsIndex 4 and two submenus, this separator goes in at index 6,
                    // right after them.
                    tsmOptions.DropDownItems.Insert(_optionsIndex + count, new ToolStripSeparator());
                }
            }

            // Both calls are forced. _CurrentLayout already equals Default here, so an unforced
            // SetDefaultLayout would return without attaching any window to the dock panel.
            if (!LoadWindowLayout(LayoutLocations.Global, true))
            {
                SetDefaultLayout(true);
            }

            // The layout may have swapped some windows around, so we update their buttons - a little redundant, but works
            settingsManager.ManuallyTriggerSettingChanged(false);
        }

        /// <summary>
        /// Detaches every window from the dock panel and disposes the float windows left behind, so
        /// a layout can be rebuilt from scratch. For floating windows, the hint goes through
        /// Unknown while IsFloat is cleared and then returns to Float, so the window leaves float
        /// state but keeps Float as its hint.
        /// </summary>
        private void CloseAllContents()
        {
            foreach (var gw in _GameWindows)
            {
                if (gw.ShowHint == DockState.Float)
                {
                    gw.ShowHint = DockState.Unknown;
                    gw.IsFloat = false;
                    gw.ShowHint = DockState.Float;
                }

                gw.DockPanel = null;
            }

            // The copy is needed because disposing a float window changes dpMain.FloatWindows
            // during the loop.
            foreach (var fw in dpMain.FloatWindows.ToList()) // Get a copy of the list
            {
                fw.Dispose();
            }
        }

        /// <summary>
        /// Fixes the stacking of the four dock edges before a layout is rebuilt. Top and bottom are
        /// updated first with false, then left and right with true.
        /// </summary>
        private void SetDockZOrder()
        {
            dpMain.UpdateDockWindowZOrder(DockStyle.Top, false);
            dpMain.UpdateDockWindowZOrder(DockStyle.Bottom, false);
            dpMain.UpdateDockWindowZOrder(DockStyle.Left, true);
            dpMain.UpdateDockWindowZOrder(DockStyle.Right, true);
        }

        /// <summary>
        /// Rebuilds the built-in arrangement: it detaches everything, resets the dock portions,
        /// lets each window place itself and then shows the visible ones. Without force it does
        /// nothing while Default is already current.
        /// </summary>
        private void SetDefaultLayout(bool force = false)
        {
            if (!force && _CurrentLayout == LayoutLocations.Default)
            {
                // Already using the default layout and not forced - so don't do anything
                return;
            }

            // Recorded before the rebuild, so a later unforced call sees Default even if this one
            // is still running.
            _CurrentLayout = LayoutLocations.Default;

            dpMain.SuspendLayout();

            CloseAllContents();
            SetDockZOrder();

            // Restores the configured dock portions, because a loaded layout file may have
            // replaced them.
            dpMain.DockLeftPortion = gsMainAdvanced.DockLeftPortion;
            dpMain.DockRightPortion = gsMainAdvanced.DockRightPortion;
            dpMain.DockTopPortion = gsMainAdvanced.DockTopPortion;
            dpMain.DockBottomPortion = gsMainAdvanced.DockBottomPortion;

            // ResetCustomLayout undoes per-window state that DeserializeContent may have applied
            // from a layout file.
            foreach (var window in _GameWindows)
            {
                LayoutGameWindow(window);
                window.ResetCustomLayout();
            }

            _inhibitTsbClick = true;

            // Walks windows from lowest to highest priority and shows only those marked Visible.
            // It then resyncs each window's checkmarks, because the DockStateChanged events raised
            // during Show run while the flag is set.
            foreach (var window in _GameWindows.ToArray().Reverse())
            {
                if (window.InitialState == GameWindowBase.InitialStates.Visible)
                {
                    window.Show();
                }

                GameWindow_DockStateChanged(window, EventArgs.Empty);
            }

            _inhibitTsbClick = false;

            dpMain.ResumeLayout();
        }

        /// <summary>
        /// Maps a location to a layout file in the working directory. Global gives "Global.layout",
        /// Character on host "myhost" with player "Bob" gives "myhost.Bob.layout", and Custom2
        /// gives "Custom2.layout". Default, and Character with no player, give an empty string,
        /// which callers treat as failure.
        /// </summary>
        private string GetLocationFilename(LayoutLocations location)
        {
            switch (location)
            {
                case LayoutLocations.Global:
                    return string.Format("Global.layout");
                case LayoutLocations.Character:
                    if (_PlayerName == string.Empty)
                    {
                        return string.Empty;
                    }
                    // A null connection uses "unknown" as the host part of the name.
                    return string.Format("{0}.{1}.layout", gameInstance.Connection?.Host ?? "unknown", _PlayerName);
                case LayoutLocations.Custom1:
                case LayoutLocations.Custom2:
                case LayoutLocations.Custom3:
                case LayoutLocations.Custom4:
                case LayoutLocations.Custom5:
                    return string.Format("{0}.layout", location);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns false when the location has no file name or when writing throws. Every exception
        /// is swallowed, so callers only learn success or failure.
        /// </summary>
        private bool SaveWindowLayout(LayoutLocations location)
        {
            var filename = GetLocationFilename(location);
            if (string.IsNullOrWhiteSpace(filename))
            {
                return false;
            }

            try
            {
                // SaveAsXml stores each content's persist string, which DeserializeContent later
                // splits back into a window name and its settings.
                dpMain.SaveAsXml(filename);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when the layout was applied, or for Global when it is already showing. It
        /// returns false for a missing name or file, or for any exception. Callers chain fallbacks
        /// on false, such as Character, then Global, then SetDefaultLayout.
        /// </summary>
        private bool LoadWindowLayout(LayoutLocations location, bool force = false)
        {
            // Default has no file, so it always reports success and forwards force.
            if (location == LayoutLocations.Default)
            {
                SetDefaultLayout(force);
                return true;
            }

            var filename = GetLocationFilename(location);
            if (string.IsNullOrWhiteSpace(filename))
            {
                return false;
            }

            if (!File.Exists(filename))
            {
                return false;
            }

            // Only Global is skipped when already current. Character and Custom layouts reload
            // every time they are requested.
            if (!force && location == LayoutLocations.Global && _CurrentLayout == LayoutLocations.Global)
            {
                // We are already showing the correct layout - no need to do it again
                return true;
            }

            try
            {
                // The finally block resumes layout even when loading throws.
                dpMain.SuspendLayout();

                // All windows are detached first, so the only windows attached afterwards are
                // those the deserializer returns or those placed by the loop below.
                CloseAllContents();
                SetDockZOrder();

                // DeserializeContent maps each saved persist string back to an existing game
                // window. No new windows are created.
                dpMain.LoadFromXml(filename, DeserializeContent);

                _inhibitTsbClick = true;

                // Now check all game windows are presented
                foreach (var gw in _GameWindows)
                {
                    // A null Pane means the file had no entry for this window, for example one
                    // added since the layout was saved.
                    if (gw.Pane == null)
                    {
                        // Game window wasn't in the layout - add it as a regular window
                        gameInstance.Logger.Warning("Saved layout does not contain window {0}", gw.Name);
                        LayoutGameWindow(gw);
                    }

                    GameWindow_DockStateChanged(gw, EventArgs.Empty);
                }

                _inhibitTsbClick = false;

                // Updated only after the loop finishes without throwing. If loading fails, the
                // previous value stays.
                _CurrentLayout = location;

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                dpMain.ResumeLayout();
            }
        }

        /// <summary>
        /// Splits a persist string at the first GameWindowBase.PersistSeparator.
        /// "Map&lt;sep&gt;abc" gives name "Map" and settings from position s + 1 on, while a string
        /// with no separator is taken whole as the name. A string that starts with the separator
        /// returns null at once.
        /// </summary>
        private IDockContent DeserializeContent(string persistString)
        {
            int s = persistString.IndexOf(GameWindowBase.PersistSeparator);
            string gwName = persistString;
            string gwSettings = string.Empty;

            if (s != -1)
            {
                if (s == 0) return null;
                gwName = persistString.Substring(0, s);
                gwSettings = persistString.Substring(s + 1);
            }

            // Returns the already-created window with that Name, or null for an unknown name. Null
            // is logged just below.
            var windowToReturn = _GameWindows
                .FirstOrDefault(x => x.Name == gwName);

            if (windowToReturn == null)
            {
                gameInstance.Logger.Error("Saved layout contains unknown window {0}", gwName);
            }

            // Custom settings are applied only when the window is known and the settings text is
            // not blank.
            if (windowToReturn != null && !string.IsNullOrWhiteSpace(gwSettings))
            {
                windowToReturn.LoadCustomLayout(gwSettings);
            }

            return windowToReturn;
        }

        /// <summary>
        /// Adds the window to _GameWindows and gives it the shared game instance and settings
        /// manager. Docking happens later, in LayoutGameWindow.
        /// </summary>
        private void InitGameWindow(GameWindowBase GameWindow)
        {
            _GameWindows.Add(GameWindow);

            // Make sure Game Window has access to interface objects
            GameWindow.gameInstance = gameInstance;
            GameWindow.settingsManager = settingsManager;
        }

        // The game window will be a content of the main dock panel, actual layout will be done later
        private void LayoutGameWindow(GameWindowBase GameWindow)
        {
            // Attaching to dpMain comes first, because the Hide, DockTo, FloatAt and Show calls
            // below all act on this panel.
            GameWindow.DockPanel = dpMain;

            // Set to default size in the centre of the screen
            if (GameWindow.SavedSize == Size.Empty)
            {
                // The window's size the first time it is laid out becomes its saved size. Later
                // layouts centre that same size.
                GameWindow.SavedSize = GameWindow.Size;
            }

            // The float rectangle centres SavedSize over the dock panel in screen coordinates.
            // With a 1008x658 panel, a 400x600 window and screen origin (100,200), it gives x =
            // 504 - 200 + 100 = 404 and y = 329 - 300 + 200 = 229.
            var topLeft = dpMain.PointToScreen(dpMain.Location);

            Rectangle floatRectangle = new Rectangle(
                dpMain.Width / 2 - GameWindow.SavedSize.Width / 2 + topLeft.X,
                dpMain.Height / 2 - GameWindow.SavedSize.Height / 2 + topLeft.Y,
                GameWindow.SavedSize.Width,
                GameWindow.SavedSize.Height);

            // A window that places itself, given the full window list, returns true, and nothing
            // further is done for it.
            if (GameWindow.HandleManualLayout(_GameWindows))
            {
                // Do nothing - handled
                return;
            }

            // Hidden windows are still docked or floated at their hint, so they have a position
            // when shown later, but the method returns without showing them. Visible windows fall
            // through to Show.
            switch (GameWindow.InitialState)
            {
                case GameWindowBase.InitialStates.Visible:
                    break;
                case GameWindowBase.InitialStates.Hidden:
                    GameWindow.Hide();
                    if(GameWindow.ShowHint == DockState.Float)
                    {
                        GameWindow.FloatAt(dpMain, floatRectangle);
                    }
                    else
                    {
                        GameWindow.DockTo(dpMain, GameWindow.ShowHint);
                    }
                    
                    return;
            }

            // Float windows open at the centred rectangle. All other hints dock straight to that
            // state.
            if (GameWindow.ShowHint == DockState.Float)
            {
                GameWindow.Show(dpMain, floatRectangle);
            }
            else
            {
                GameWindow.Show(dpMain, GameWindow.ShowHint);
            }
        }

        /// <summary>
        /// Creates an optional toolbar button and an optional menu item for a non-document window.
        /// Both are stored in the window's Tag, and both stay in sync through DockStateChanged.
        /// </summary>
        private void AddGameWindowToMenu(GameWindowBase GameWindow)
        {
            // Document windows are not added to the menu
            if (GameWindow.ShowHint == DockState.Document)
            {
                // We only set up the menu on Load, so this won't happen later, assuming ShowHint won't change once loaded
                return;
            }

            ToolStripButton tsb = null;
            ToolStripMenuItem tsm = null;

            // A display style of None means no toolbar button. Otherwise the button goes after any
            // existing toolbar items.
            if (GameWindow.ToolBarDisplayStyle != ToolStripItemDisplayStyle.None)
            {
                tsb = new ToolStripButton()
                {
                    Checked = GameWindow.DockStateVisible,
                    DisplayStyle = GameWindow.ToolBarDisplayStyle,
                    Image = GameWindow.ToolMenuImage,
                    Name = "tsb" + GameWindow.Name,
                    Text = GameWindow.Text,
                    Tag = GameWindow
                };
                tsb.Click += toolStripButtonGameWindow_Click;

                // Buttons are at the end of the list
                toolStripMain.Items.Add(tsb);
            }

            // The menu item goes under Windows or Options depending on MenuDisplayLocation. None
            // creates no item.
            if (GameWindow.MenuDisplayLocation != GameWindowBase.MenuDisplayLocations.None)
            {
                tsm = new ToolStripMenuItem()
                {
                    Checked = GameWindow.DockStateVisible,
                    Name = "tsm" + GameWindow.Name,
                    Text = GameWindow.Text,
                    Tag = GameWindow,
                    Image = GameWindow.ToolMenuImage
                };

                tsm.Click += toolStripMenuItemGameWindow_Click;

                switch (GameWindow.MenuDisplayLocation)
                {
                    case GameWindowBase.MenuDisplayLocations.Window:
                        tsmWindow.DropDownItems.Add(tsm);
                        break;
                    case GameWindowBase.MenuDisplayLocations.Options:
                        tsmOptions.DropDownItems.Add(tsm);
                        break;
                }

            }

            // Either element of the tuple may be null. Document windows never get this Tag, so
            // GameWindow_DockStateChanged returns early for them.
            GameWindow.Tag = Tuple.Create(tsb, tsm);
            GameWindow.DockStateChanged += GameWindow_DockStateChanged;
        }

        /// <summary>
        /// Copies DockStateVisible into the checkmark of the window's button and menu item. Layout
        /// code also calls it directly after rebuilding, to resync every window.
        /// </summary>
        private void GameWindow_DockStateChanged(object sender, EventArgs e)
        {
            var GameWindow = sender as GameWindowBase;
            if (GameWindow == null)
            {
                return;
            }

            var tag = GameWindow.Tag as Tuple<ToolStripButton, ToolStripMenuItem>;

            if (tag == null)
            {
                return;
            }

            if (tag.Item1 != null)
            {
                tag.Item1.Checked = GameWindow.DockStateVisible;
            }

            if (tag.Item2 != null)
            {
                tag.Item2.Checked = GameWindow.DockStateVisible;
            }
        }

        /// <summary>
        /// Toggles the window: a hidden one is shown, and a visible one is hidden.
        /// </summary>
        private void toolStripMenuItemGameWindow_Click(object sender, EventArgs e)
        {
            var menu = sender as ToolStripMenuItem;
            if (menu == null)
            {
                return;
            }

            var gw = menu.Tag as GameWindowBase;
            if (gw == null)
            {
                return;
            }

            if (!gw.DockStateVisible)
            {
                gw.Show();
                return;
            }

            gw.Hide();
        }

        /// <summary>
        /// Toggles like the menu item, except Shift-click always calls Show, so a visible window is
        /// shown again instead of hidden. Clicks are ignored while a layout is being applied.
        /// </summary>
        private void toolStripButtonGameWindow_Click(object sender, EventArgs e)
        {
            if (_inhibitTsbClick)
            {
                return;
            }

            var tsb = sender as ToolStripButton;

            if (tsb == null)
            {
                return;
            }

            var gw = tsb.Tag as GameWindowBase;
            if (gw == null)
            {
                return;
            }

            if (!gw.DockStateVisible || ModifierKeys.HasFlag(Keys.Shift))
            {
                gw.Show();
                return;
            }

            gw.Hide();
        }

        /// <summary>
        /// Shows the unofficial-client notice when enabled, then opens the server chooser for the
        /// first connection.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            if (gsClientAdvanced.UnofficialNotification)
            {
                string msg =
                "WARNING! This software is NOT SUPPORTED and NOT ENDORSED by the official Crossfire developers or community!\r\n\r\n" +
                "Official clients can be found at:\r\n" +
                "http://crossfire.real-time.com/clients/index.html\r\n\r\n" +
                "More information about Crossfire:\r\n" +
                "http://crossfire.real-time.com\r\n" +
                "https://sourceforge.net/projects/crossfire/";

                FormFormattedMessageBox.Show(this, msg, "UNOFFICIAL Crossfire Windows Client");
            }

            ConnectToServer();
        }

        /// <summary>
        /// Asks for confirmation only while Connected. Cancel keeps the form open, and any other
        /// state closes without asking.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (gameInstance.Connection.ConnectionStatus == ConnectionStatuses.Connected)
            {
                string msg = $"Connected to server - are you sure you wish to quit?";
                if ((MessageBox.Show(this, msg,
                    "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Closing the form always ends the connection.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            gameInstance.Connection.Disconnect();
        }

        /// <summary>
        /// A tag of 0 means no player. It clears the name and returns to Global or the default
        /// layout. Any other tag records the player, tries that player's layout, then Global, then
        /// default, and sends the configured OnChoosePlayer user command.
        /// </summary>
        private void ServerToClient_Player(object sender, PlayerEventArgs e)
        {
            if (e.tag == 0)
            {
                _PlayerName = string.Empty;
                statusStrip1.UIThread(() =>
                {
                    slblPlayer.Text = "<Unknown Player>";
                });

                // Layout work is marshalled to the form's thread because it rebuilds docked
                // controls.
                this.UIThread(() =>
                {
                    if (!LoadWindowLayout(LayoutLocations.Global))
                    {
                        SetDefaultLayout();
                    }
                });
            }
            else
            {
                // The name is stored before the layout load is queued, because GetLocationFilename
                // builds the Character file name from _PlayerName.
                _PlayerName = e.PlayerName;

                statusStrip1.UIThread(() =>
                {
                    slblPlayer.Text = e.PlayerName;
                });

                this.UIThread(() =>
                {
                    if (!LoadWindowLayout(LayoutLocations.Character))
                    {
                        if (!LoadWindowLayout(LayoutLocations.Global))
                        {
                            SetDefaultLayout();
                        }
                    }
                });

                // Sent from the event's thread right after the layout work is queued. It is not
                // marshalled.
                gameInstance.UserCommandManager.SendUserCommand(gsClientCommands.OnChoosePlayer);
            }
        }

        /// <summary>
        /// Opens the player chooser at most once at a time, only while connected, and only for the
        /// event whose PlayerNumber is 0. Events with other numbers return at once.
        /// </summary>
        private void ServerToClient_AccountPlayer(object sender, AccountPlayerEventArgs e)
        {
            if (gdChoosePlayer != null)
            {
                return;
            }

            if (gameInstance.Connection.ConnectionStatus != ConnectionStatuses.Connected)
            {
                return;
            }

            if (e.PlayerNumber != 0)
            {
                return;
            }

            // Assigned before marshalling, so more events that arrive before the dialog appears
            // see the field set and return.
            gdChoosePlayer = new GameDialogChoosePlayer() { gameInstance = gameInstance, settingsManager = settingsManager };

            this.UIThread(() =>
            {
                gdChoosePlayer.ShowDialog(this, (rc) =>
                {
                    switch (rc)
                    {
                        case DialogResult.Abort:
                            // Quitting opens no server chooser on this disconnect.
                            gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
                            gameInstance.Connection.Disconnect();
                            Close();
                            return;
                        case DialogResult.OK:
                            break;
                        default:
                            gameInstance.Connection.Disconnect();
                            break;
                    }

                    // Cleared after OK or any other non-Abort result, so a later account-player
                    // event can open the chooser again. The Abort path returns before this and
                    // leaves it set while the form closes.
                    gdChoosePlayer = null;
                });
            });
        }

        /// <summary>
        /// Failure messages get no box while the account login or player chooser dialog is open.
        /// </summary>
        private void ServerToClient_Failure(object sender, FailureEventArgs e)
        {
            if (gdAccountLogin != null || gdChoosePlayer != null)
            {
                return;
            }

            string msg = $"Failure: {e.ProtocolCommand} {e.FailureString}";
            this.UIThread(() =>
            {
                MessageBox.Show(this, msg,
                    "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            });
        }

        /// <summary>
        /// If bit 0x01 is set, a Yes/No box is shown and "y" or "n" is sent back. Otherwise a text
        /// query opens, with 0x02 choosing mode 1 and 0x04 hiding the input. For example, flags 6
        /// give mode 1 with hidden input, and flags 3 still give the Yes/No box. A blank answer
        /// sends no reply.
        /// </summary>
        private void ServerToClient_Query(object sender, QueryEventArgs e)
        {
            this.UIThread(() =>
            {
                if ((e.Flags & 0x01) == 1)
                {
                    var result = MessageBox.Show(this, e.QueryText,
                        "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    gameInstance.ClientToServer.SendReply(result == DialogResult.Yes ? "y" : "n");
                }
                else
                {
                    int mode = 0;
                    bool hide = false;
                    if ((e.Flags & 0x02) != 0)
                    {
                        mode = 1;
                    }

                    if ((e.Flags & 0x04) != 0)
                    {
                        hide = true;
                    }

                    var ans = FormQuery.Query(this, e.QueryText, mode, hide);

                    if (string.IsNullOrWhiteSpace(ans))
                    {
                        return;
                    }
                    gameInstance.ClientToServer.SendReply(ans);
                }
            });
        }
        #endregion //Form management

        #region Events

        /// <summary>
        /// Errors are not shown while the server chooser is open. The existing comment says why.
        /// </summary>
        private void Connection_OnError(object sender, ConnectionErrorEventArgs e)
        {
            if (gdChooseServer != null)
            {
                // This is just connection failure while choosing a server
                return;
            }

            this.UIThread(() =>
            {
                MessageBox.Show(this, e.ErrorMessage, "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            });
        }

        /// <summary>
        /// Keeps the connection label as "Status: host". On Disconnected it returns to the Global
        /// or default layout and reopens the server chooser. ConnectToServer returns if the chooser
        /// is already open.
        /// </summary>
        private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            statusStrip1.UIThread(() =>
            {
                slblConnection.Text = $"{e.Status}: {gameInstance.Connection.Host}";
            });

            if (e.Status == ConnectionStatuses.Disconnected)
            {
                // We should attach any UI calls to _this_ thing, incase the form is closing
                this.UIThread(() =>
                {
                    if (!LoadWindowLayout(LayoutLocations.Global))
                    {
                        SetDefaultLayout();
                    }
                    ConnectToServer();
                });
            }
        }

        /// <summary>
        /// The Default login method opens no dialog. Any other method opens the account login
        /// dialog on the form's thread.
        /// </summary>
        private void GameInstance_OnLogin(object sender, LoginEventArgs e)
        {
            if (e.LoginMethod == LoginMethods.Default)
            {
                return;
            }

            this.UIThread(() =>
            {
                LoginToAccount();
            });
        }

        /// <summary>
        /// Blank messages are ignored. Line breaks become spaces so the status label stays on one
        /// line, for example "a\r\nb" shows as "a  b".
        /// </summary>
        private void MessageManager_Message(object sender, MessageInfo e)
        {
            if (string.IsNullOrWhiteSpace(e.Message))
            {
                return;
            }

            statusStrip1.UIThread(() =>
            {
                slblMessages.Text = e.Message.
                    Replace('\r', ' ')
                    .Replace('\n', ' ');
            });
        }

        /// <summary>
        /// Reacts only to Updated modifications that changed StatFlags, showing the flag
        /// descriptions joined with ", ".
        /// </summary>
        private void PlayerManager_DataChanged(object sender, DataManager<Player>.DataUpdatedEventArgs e)
        {
            if (e.Modification == DataManager<Player>.ModificationTypes.Updated &&
                e.WasUpdated(nameof(Player.StatFlags)))
            {
                statusStrip1.UIThread(() =>
                {
                    slblRunFire.Text = e.Data.StatFlags.GetDescriptions(", ");
                });
            }
        }

        private void ServerToClient_NewMap(object sender, EventArgs e)
        {
            // We "receive" this message right after changing a map, so pass on the event
            gameInstance.UserCommandManager.SendUserCommand(gsClientCommands.OnNewMap);
        }
        #endregion Events

        /// <summary>
        /// Opens the server chooser only if it is not already open and the connection is
        /// Disconnected. OK or Abort clears the field and leaves the client running. Any other
        /// result disconnects and closes the form, leaving the field set.
        /// </summary>
        private void ConnectToServer()
        {
            if (gdChooseServer != null)
            {
                return;
            }

            if (gameInstance.Connection.ConnectionStatus != ConnectionStatuses.Disconnected)
            {
                return;
            }

            gdChooseServer = new GameDialogChooseServer() { gameInstance = gameInstance, settingsManager = settingsManager };

            gdChooseServer.ShowDialog(this, (rc) =>
            {
                switch (rc)
                {
                    case DialogResult.OK:
                    case DialogResult.Abort:
                        break;
                    default:
                        gameInstance.Connection.Disconnect();
                        Close();
                        return;
                }

                gdChooseServer = null;
            });
        }

        /// <summary>
        /// Opens the account login dialog once, only while Connected. Abort unhooks the status
        /// handler, disconnects and closes. OK keeps the connection, and any other result
        /// disconnects. Both of these clear the field, and the disconnect then reopens the server
        /// chooser through Connection_OnStatusChanged.
        /// </summary>
        private void LoginToAccount()
        {
            if (gdAccountLogin != null)
            {
                return;
            }

            if (gameInstance.Connection.ConnectionStatus != ConnectionStatuses.Connected)
            {
                return;
            }

            gdAccountLogin = new GameDialogAccountLogin() { gameInstance = gameInstance, settingsManager = settingsManager };

            gdAccountLogin.ShowDialog(this, (rc) =>
            {
                switch (rc)
                {
                    case DialogResult.Abort:
                        // Quitting opens no server chooser on this disconnect.
                        gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
                        gameInstance.Connection.Disconnect();
                        Close();
                        return;
                    case DialogResult.OK:
                        break;
                    default:
                        gameInstance.Connection.Disconnect();
                        break;
                }

                gdAccountLogin = null;
            });
        }

        /// <summary>
        /// Starts the connection flow only when Disconnected. Any other status, including one
        /// between connecting and connected, shows "Already connected".
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gameInstance.Connection.ConnectionStatus == ConnectionStatuses.Disconnected)
            {
                ConnectToServer();

                return;
            }

            MessageBox.Show(this, "Already connected", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Disconnects in any status except Disconnected.
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gameInstance.Connection.ConnectionStatus != ConnectionStatuses.Disconnected)
            {
                gameInstance.Connection.Disconnect();
                return;
            }

            MessageBox.Show(this, "Not connected", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds matching Save, Reload and Reset submenus from the enum in numeric order, skipping
        /// Default. A separator goes before Custom1, so each reads Character, Global, separator,
        /// Custom1 to Custom5. Each entry's Tag holds its location for the shared click handlers.
        /// Reload already holds Default and a separator from InitializeComponent.
        /// </summary>
        private void SetupLayoutMenu()
        {
            foreach (LayoutLocations location in Enum.GetValues(typeof(LayoutLocations)))
            {
                if (location == LayoutLocations.Default)
                {
                    continue;
                }

                if (location == LayoutLocations.Custom1)
                {
                    saveLayoutToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
                    reloadLayoutToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
                    resetLayoutToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
                }

                var entry = new ToolStripMenuItem()
                {
                    Text = location.GetDescription(),
                    Tag = location
                };

                entry.Click += saveLayoutToolStripMenuItem_Click;

                saveLayoutToolStripMenuItem.DropDownItems.Add(entry);

                entry = new ToolStripMenuItem()
                {
                    Text = location.GetDescription(),
                    Tag = location
                };

                entry.Click += reloadLayoutToolStripMenuItem_Click;

                reloadLayoutToolStripMenuItem.DropDownItems.Add(entry);

                entry = new ToolStripMenuItem()
                {
                    Text = location.GetDescription(),
                    Tag = location
                };

                entry.Click += resetLayoutToolStripMenuItem_Click;

                resetLayoutToolStripMenuItem.DropDownItems.Add(entry);
            }
        }

        /// <summary>
        /// The Default entry forces a rebuild even when the default layout is already current.
        /// </summary>
        private void reloadLayoutDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetDefaultLayout(true);
        }

        /// <summary>
        /// Saves the current arrangement under the entry's location and reports the result in a
        /// message box. Character with no player selected has no file name, so it reports failure.
        /// </summary>
        private void saveLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tsm = sender as ToolStripMenuItem;
            if (tsm == null || tsm.Tag == null)
            {
                return;
            }

            LayoutLocations location = (LayoutLocations)tsm.Tag;
            var name = location.GetDescription();

            if (!SaveWindowLayout(location))
            {
                MessageBox.Show(this, "Failed to save window layout: " + name,
                "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;
            }

            MessageBox.Show(this, "Saved window layout: " + name,
                "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Forced, so Global reloads even when current. A failure only shows a message, and the
        /// current arrangement is kept.
        /// </summary>
        private void reloadLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tsm = sender as ToolStripMenuItem;
            if (tsm == null || tsm.Tag == null)
            {
                return;
            }

            LayoutLocations location = (LayoutLocations)tsm.Tag;
            var name = location.GetDescription();

            if (!LoadWindowLayout(location, true))
            {
                MessageBox.Show(this, "Failed to load window layout: " + name,
                "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;
            }


        }

        /// <summary>
        /// After confirmation it deletes the location's file and forces the default layout. If no
        /// file name exists or the file is missing, it returns without touching the layout. A
        /// failed delete shows an error and still resets to default.
        /// </summary>
        private void resetLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tsm = sender as ToolStripMenuItem;
            if (tsm == null || tsm.Tag == null)
            {
                return;
            }

            LayoutLocations location = (LayoutLocations)tsm.Tag;
            var name = location.GetDescription();

            var message = "Are you sure you wish to remove and reset the following layout? " + name;

            if ((MessageBox.Show(this, message,
                "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel))
            {
                return;
            }

            var filename = GetLocationFilename(location);
            if (string.IsNullOrWhiteSpace(filename) || !File.Exists(filename))
            {
                return;
            }

            try
            {
                File.Delete(filename);
            }
            catch
            {
                MessageBox.Show(this, "Failed to remove layout: " + name,
                    "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            SetDefaultLayout(true);
        }

        #region UserCommands

        /// <summary>
        /// Runs the client-side commands registered in FormMain_Load. Unknown names fall through
        /// the switch and do nothing.
        /// </summary>
        private void UserCommandHandler(string Command, string CommandParameters)
        {
            switch (Command)
            {
                case ListCommandsUserCommand:
                    // Only the exact parameter "help" lists each command with its description. Any
                    // other parameter lists the bare names joined as "a, b, c".
                    if (CommandParameters == "help")
                    {
                        foreach (var cmd in gameInstance.UserCommandManager.UserCommandDescriptions)
                        {
                            gameInstance.MessageManager.AddClientMessage($"{cmd.Key} - {cmd.Value}", MsgSubTypeClient.Notice);
                        }

                        break;
                    }

                    var allCommands = string.Join(", ", gameInstance.UserCommandManager.UserCommands);
                    gameInstance.MessageManager.AddClientMessage(allCommands, MsgSubTypeClient.Notice);
                    break;

                case LoadLayoutUserCommand:
                    LayoutLocations location;
                    // Enum.TryParse is case-sensitive here and also accepts numbers. "Global"
                    // loads, "global" does nothing, and "3" selects Custom1. A number outside the
                    // enum, such as "42", has no file name, so the load fails and the error box
                    // appears.
                    if (Enum.TryParse(CommandParameters, out location))
                    {
                        var name = location.GetDescription();

                        if (!LoadWindowLayout(location, true))
                        {
                            MessageBox.Show(this, "Failed to load window layout: " + name,
                            "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    break;

                case EchoMessageUserCommand:
                    // Echo ignores blank text. Any other text is added as a client notice message.
                    if (!string.IsNullOrWhiteSpace(CommandParameters))
                    {
                        gameInstance.MessageManager.AddClientMessage(CommandParameters, MsgSubTypeClient.Notice);
                    }
                    break;
            }

        }
        #endregion

        #region Options Menu
        /// <summary>
        /// Each page is requested by key, hooked to the shared handler, and fired once with
        /// ManuallyTriggerSettingChanged(false). The current values reach the form, fonts and game
        /// instance before Load runs.
        /// </summary>
        private void SetupSettings()
        {
            gsClient = settingsManager.RequestSettingsPage<GameSettingsClient>("client");
            gsClient.SettingChanged += GsInterface_SettingChanged;
            gsClient.ManuallyTriggerSettingChanged(false);

            gsClientCommands = settingsManager.RequestSettingsPage<GameSettingsClientCommands>("clientcommands");
            gsClientCommands.SettingChanged += GsInterface_SettingChanged;
            gsClientCommands.ManuallyTriggerSettingChanged(false);

            gsClientAdvanced = settingsManager.RequestSettingsPage<GameSettingsClientAdvanced>("clientadvanced");
            gsClientAdvanced.SettingChanged += GsInterface_SettingChanged;
            gsClientAdvanced.ManuallyTriggerSettingChanged(false);

            gsInterface = settingsManager.RequestSettingsPage<GameSettingsInterface>("interface");
            gsInterface.SettingChanged += GsInterface_SettingChanged;
            gsInterface.ManuallyTriggerSettingChanged(false);

            gsNDIColours = settingsManager.RequestSettingsPage<GameSettingsNDIColours>("ndicolours");
            gsNDIColours.SettingChanged += GsInterface_SettingChanged;
            gsNDIColours.ManuallyTriggerSettingChanged(false);

            gsMainDisplay = settingsManager.RequestSettingsPage<GameSettingsMainDisplay>("maindisplay");
            gsMainDisplay.SettingChanged += GsInterface_SettingChanged;
            gsMainDisplay.ManuallyTriggerSettingChanged(false);

            gsMainAdvanced = settingsManager.RequestSettingsPage<GameSettingsMainAdvanced>("mainadvanced");
            gsMainAdvanced.SettingChanged += GsInterface_SettingChanged;
            gsMainAdvanced.ManuallyTriggerSettingChanged(false);
        }

        /// <summary>
        /// Dispatches on which page changed and on the setting name. Names not listed are ignored.
        /// </summary>
        private void GsInterface_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            if (sender == gsInterface)
            {
                switch (e.SettingName)
                {
                    case nameof(gsInterface.BackgroundColour):
                        BackColor = gsInterface.BackgroundColour;
                        break;
                    case nameof(gsInterface.ForegroundColour):
                        ForeColor = gsInterface.ForegroundColour;
                        break;
                    case nameof(gsInterface.Font):
                        Font = gsInterface.Font;
                        break;
                }
            }

            if (sender == gsNDIColours)
            {
                switch (e.SettingName)
                {
                    case nameof(gsNDIColours.FixedFont):
                        TextFormat.FontFixed = gsNDIColours.FixedFont;
                        break;
                    case nameof(gsNDIColours.ArcaneFont):
                        TextFormat.FontArcane = gsNDIColours.ArcaneFont;
                        break;
                    case nameof(gsNDIColours.HandwritingFont):
                        TextFormat.FontHandwriting = gsNDIColours.HandwritingFont;
                        break;
                    case nameof(gsNDIColours.StrangeFont):
                        TextFormat.FontStrange = gsNDIColours.StrangeFont;
                        break;
                }
            }

            if (sender == gsMainDisplay)
            {
                switch (e.SettingName)
                {
                    case nameof(gsMainDisplay.ShowToolBar):
                        toolStripMain.Visible = gsMainDisplay.ShowToolBar;
                        break;
                    case nameof(gsMainDisplay.Location):
                        // The stored location is cast straight to DockStyle, so its numeric values
                        // must line up with DockStyle's.
                        toolStripMain.Dock = (DockStyle)gsMainDisplay.Location;
                        break;
                }
            }

            if (sender == gsClient)
            {
                switch (e.SettingName)
                {
                    case nameof(gsClient.Darkness):
                        gameInstance.Darkness = gsClient.Darkness;
                        break;
                    case nameof(gsClient.FaceSet):
                        gameInstance.FaceSet = gsClient.FaceSet;
                        break;
                    case nameof(gsClient.Audio):
                        gameInstance.Audio = gsClient.Audio;
                        break;
                }
            }

            if (sender == gsClientAdvanced)
            {
                switch (e.SettingName)
                {
                    case nameof(gsClientAdvanced.LoginMethod):
                        gameInstance.LoginMethod = gsClientAdvanced.LoginMethod;
                        break;
                    case nameof(gsClientAdvanced.ExtendedStats):
                        gameInstance.ExtendedStats = gsClientAdvanced.ExtendedStats;
                        break;
                    case nameof(gsClientAdvanced.SpellMon):
                        gameInstance.SpellMon = gsClientAdvanced.SpellMon;
                        break;
                    case nameof(gsClientAdvanced.NotificationLevel):
                        gameInstance.NotificationLevel = gsClientAdvanced.NotificationLevel;
                        break;
                }
            }
        }

        /// <summary>
        /// Checked means locked, so end-user docking is the inverse of the checkmark.
        /// </summary>
        private void lockDockingToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            dpMain.AllowEndUserDocking = !lockDockingToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Shows build version, date and time, and adds the branch on a new line for any branch
        /// other than "main".
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string buildTime = $"Build {BuildInfo.BuildVersion}\r\nDate {BuildInfo.BuildDate} {BuildInfo.BuildTime}";

            if (BuildInfo.BuildBranch != "main")
            {
                buildTime += Environment.NewLine + BuildInfo.BuildBranch;
            }

            FormFormattedMessageBox.Show(this, buildTime, "UNOFFICIAL Crossfire Windows Client");
        }

        /// <summary>
        /// Adds one Options entry per settings group that has at least one display, labelled with
        /// the first display's group name. "&amp;" is doubled so "A&amp;B" shows literally instead
        /// of as a mnemonic. It then adds a separator and returns the item count, which becomes the
        /// insertion index for promoted menus.
        /// </summary>
        private int SetupOptionsMenu()
        {
            var groups = new SettingsPage[][] { new SettingsPage[] { gsClient, gsClientCommands },
                                                    new SettingsPage[] { gsInterface, gsNDIColours },
                                                    new SettingsPage[] { gsMainDisplay },
                                                };

            for (int i = 0; i < groups.Length; i++)
            {
                var pointer = groups[i];
                // Keeps the displays whose page belongs to this group. The array goes into the
                // entry's Tag for toolStripOptionItem_Click.
                var displays = settingsManager.SettingsDisplay.Where(x => pointer.Contains(x.SettingsPage)).ToArray();

                if (displays != null && displays.Length > 0)
                {
                    var entry = new ToolStripMenuItem()
                    {
                        Text = displays[0].SettingsGroupName.Replace("&", "&&"),
                        Image = Resources.SettingsOutline_16x,
                        Tag = displays
                    };
                    entry.Click += toolStripOptionItem_Click;

                    tsmOptions.DropDownItems.Add(entry);
                }
            }

            // Separator
            tsmOptions.DropDownItems.Add(new ToolStripSeparator());

            // Index for additional, i.e. ContextMenu entries
            return tsmOptions.DropDownItems.Count;
        }

        /// <summary>
        /// Opens a non-modal settings window owned by this form for the displays stored in the
        /// clicked entry's Tag, centred on this form.
        /// </summary>
        private void toolStripOptionItem_Click(object sender, EventArgs e)
        {
            var tsme = sender as ToolStripMenuItem;

            var displayPages = tsme.Tag as SettingsPageDisplay[];

            GameWindowSettings settings = new GameWindowSettings() { SettingsDisplay = displayPages };
            settings.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            settings.Text = tsme.Text + " Settings";
            settings.StartPosition = FormStartPosition.CenterParent;
            settings.StartPosition = FormStartPosition.Manual;
            // Centres using integer division. A 1008x729 form at (50,40) and a 400x300 window give
            // (304 + 50, 214 + 40) = (354, 254).
            settings.Location = new Point(
                (Width - settings.Width) / 2 + Location.X,
                (Height - settings.Height) / 2 + Location.Y);
            settings.Show(this);
        }
        #endregion

        #region Help Menu

        /// <summary>
        /// Hands the address to Process.Start, which opens it with the system's default handler.
        /// </summary>
        private void crossfireWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://crossfire.real-time.com/");
        }

        private void playersHandbookToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://crossfire.real-time.com/guides/handbook/index.html");
        }

        private void commandListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://wiki.cross-fire.org/dokuwiki/doku.php/player_commands");
        }
        #endregion

        #region Designer

        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private IContainer components = null;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel slblConnection;
        /// <summary>
        /// Set up in InitializeComponent with DockingSdi documents, a 400x600 default float size
        /// and the light theme. The constructor may swap the theme.
        /// </summary>
        private DockPanel dpMain;
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem tsmFile;
        private ToolStripMenuItem exitToolStripMenuItem;
        private VS2015LightTheme vS2015LightTheme1;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem disconnectToolStripMenuItem;
        private ToolStripStatusLabel slblPlayer;
        private ToolStrip toolStripMain;
        private ToolStripMenuItem tsmOptions;
        private ToolStripMenuItem connectToolStripMenuItem;
        private VS2015DarkTheme vS2015DarkTheme1;
        private VS2015BlueTheme vS2015BlueTheme1;
        private ToolStripMenuItem saveLayoutToolStripMenuItem;
        private ToolStripMenuItem reloadLayoutToolStripMenuItem;
        private ToolStripMenuItem resetLayoutToolStripMenuItem;
        private ToolStripMenuItem tsmWindow;
        private ToolStripMenuItem reloadLayoutDefaultToolStripMenuItem;
        private ToolStripMenuItem tsmLayout;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripStatusLabel slblMessages;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem lockDockingToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem crossfireWebsiteToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem playersHandbookToolStripMenuItem;
        private ToolStripMenuItem commandListToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripStatusLabel slblRunFire;

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base form release
        /// everything else.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the menus, tool strip, status labels and dock panel, and hooks the Load, Shown,
        /// FormClosing and FormClosed handlers above. The layout submenus get their entries later,
        /// in SetupLayoutMenu.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMain));
            this.statusStrip1 = new StatusStrip();
            this.slblConnection = new ToolStripStatusLabel();
            this.slblPlayer = new ToolStripStatusLabel();
            this.slblRunFire = new ToolStripStatusLabel();
            this.slblMessages = new ToolStripStatusLabel();
            this.dpMain = new DockPanel();
            this.vS2015LightTheme1 = new VS2015LightTheme();
            this.vS2015DarkTheme1 = new VS2015DarkTheme();
            this.mainMenuStrip = new MenuStrip();
            this.tsmFile = new ToolStripMenuItem();
            this.connectToolStripMenuItem = new ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.tsmWindow = new ToolStripMenuItem();
            this.tsmLayout = new ToolStripMenuItem();
            this.saveLayoutToolStripMenuItem = new ToolStripMenuItem();
            this.reloadLayoutToolStripMenuItem = new ToolStripMenuItem();
            this.reloadLayoutDefaultToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.resetLayoutToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.lockDockingToolStripMenuItem = new ToolStripMenuItem();
            this.tsmOptions = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.playersHandbookToolStripMenuItem = new ToolStripMenuItem();
            this.commandListToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripSeparator();
            this.crossfireWebsiteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripSeparator();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMain = new ToolStrip();
            this.vS2015BlueTheme1 = new VS2015BlueTheme();
            this.statusStrip1.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.slblConnection,
            this.slblPlayer,
            this.slblRunFire,
            this.slblMessages});
            this.statusStrip1.Location = new Point(0, 707);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new Padding(1, 0, 9, 0);
            this.statusStrip1.Size = new Size(1008, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // slblConnection
            // 
            this.slblConnection.AutoSize = false;
            this.slblConnection.BorderSides = ToolStripStatusLabelBorderSides.Right;
            this.slblConnection.BorderStyle = Border3DStyle.SunkenOuter;
            this.slblConnection.Name = "slblConnection";
            this.slblConnection.Size = new Size(200, 17);
            this.slblConnection.Text = "Disconnected";
            // 
            // slblPlayer
            // 
            this.slblPlayer.AutoSize = false;
            this.slblPlayer.BorderSides = ToolStripStatusLabelBorderSides.Right;
            this.slblPlayer.BorderStyle = Border3DStyle.Bump;
            this.slblPlayer.Name = "slblPlayer";
            this.slblPlayer.Size = new Size(200, 17);
            this.slblPlayer.Text = "<Unknown Player>";
            // 
            // slblRunFire
            // 
            this.slblRunFire.AutoSize = false;
            this.slblRunFire.BorderSides = ToolStripStatusLabelBorderSides.Right;
            this.slblRunFire.BorderStyle = Border3DStyle.Bump;
            this.slblRunFire.Name = "slblRunFire";
            this.slblRunFire.Size = new Size(200, 17);
            // 
            // slblMessages
            // 
            this.slblMessages.Name = "slblMessages";
            this.slblMessages.Size = new Size(0, 17);
            this.slblMessages.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dpMain
            // 
            this.dpMain.DefaultFloatWindowSize = new Size(400, 600);
            this.dpMain.Dock = DockStyle.Fill;
            this.dpMain.DockBackColor = Color.FromArgb(238, 238, 242);
            this.dpMain.DockTopPortion = 0.1D;
            this.dpMain.DocumentStyle = DocumentStyle.DockingSdi;
            this.dpMain.Location = new Point(0, 49);
            this.dpMain.Name = "dpMain";
            this.dpMain.ShowAutoHideContentOnHover = false;
            this.dpMain.Size = new Size(1008, 658);
            this.dpMain.TabIndex = 27;
            this.dpMain.Theme = this.vS2015LightTheme1;
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.tsmFile,
            this.tsmWindow,
            this.tsmLayout,
            this.tsmOptions,
            this.helpToolStripMenuItem});
            this.mainMenuStrip.Location = new Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new Size(1008, 24);
            this.mainMenuStrip.TabIndex = 31;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // tsmFile
            // 
            this.tsmFile.DropDownItems.AddRange(new ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.tsmFile.Name = "tsmFile";
            this.tsmFile.Size = new Size(37, 20);
            this.tsmFile.Text = "&File";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Image = Resources.Connect_16x;
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new Size(133, 22);
            this.connectToolStripMenuItem.Text = "&Connect";
            this.connectToolStripMenuItem.Click += new EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Image = Resources.Disconnect_16x;
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new Size(133, 22);
            this.disconnectToolStripMenuItem.Text = "&Disconnect";
            this.disconnectToolStripMenuItem.Click += new EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(130, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = Resources.Cancel_16x;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(133, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // tsmWindow
            // 
            this.tsmWindow.Name = "tsmWindow";
            this.tsmWindow.Size = new Size(68, 20);
            this.tsmWindow.Text = "&Windows";
            // 
            // tsmLayout
            // 
            this.tsmLayout.DropDownItems.AddRange(new ToolStripItem[] {
            this.saveLayoutToolStripMenuItem,
            this.reloadLayoutToolStripMenuItem,
            this.resetLayoutToolStripMenuItem,
            this.toolStripMenuItem3,
            this.lockDockingToolStripMenuItem});
            this.tsmLayout.Name = "tsmLayout";
            this.tsmLayout.Size = new Size(55, 20);
            this.tsmLayout.Text = "&Layout";
            // 
            // saveLayoutToolStripMenuItem
            // 
            this.saveLayoutToolStripMenuItem.Image = Resources.SaveTable_16x;
            this.saveLayoutToolStripMenuItem.Name = "saveLayoutToolStripMenuItem";
            this.saveLayoutToolStripMenuItem.Size = new Size(149, 22);
            this.saveLayoutToolStripMenuItem.Text = "Save Layout";
            // 
            // reloadLayoutToolStripMenuItem
            // 
            this.reloadLayoutToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.reloadLayoutDefaultToolStripMenuItem,
            this.toolStripMenuItem2});
            this.reloadLayoutToolStripMenuItem.Image = Resources.ResultToDataGrid_16x;
            this.reloadLayoutToolStripMenuItem.Name = "reloadLayoutToolStripMenuItem";
            this.reloadLayoutToolStripMenuItem.Size = new Size(149, 22);
            this.reloadLayoutToolStripMenuItem.Text = "Reload Layout";
            // 
            // reloadLayoutDefaultToolStripMenuItem
            // 
            this.reloadLayoutDefaultToolStripMenuItem.Name = "reloadLayoutDefaultToolStripMenuItem";
            this.reloadLayoutDefaultToolStripMenuItem.Size = new Size(112, 22);
            this.reloadLayoutDefaultToolStripMenuItem.Text = "Default";
            this.reloadLayoutDefaultToolStripMenuItem.Click += new EventHandler(this.reloadLayoutDefaultToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(109, 6);
            // 
            // resetLayoutToolStripMenuItem
            // 
            this.resetLayoutToolStripMenuItem.Image = Resources.Table_16x;
            this.resetLayoutToolStripMenuItem.Name = "resetLayoutToolStripMenuItem";
            this.resetLayoutToolStripMenuItem.Size = new Size(149, 22);
            this.resetLayoutToolStripMenuItem.Text = "Reset Layout";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(146, 6);
            // 
            // lockDockingToolStripMenuItem
            // 
            this.lockDockingToolStripMenuItem.CheckOnClick = true;
            this.lockDockingToolStripMenuItem.Image = Resources.Lock_16x;
            this.lockDockingToolStripMenuItem.Name = "lockDockingToolStripMenuItem";
            this.lockDockingToolStripMenuItem.Size = new Size(149, 22);
            this.lockDockingToolStripMenuItem.Text = "Lock Docking";
            this.lockDockingToolStripMenuItem.CheckedChanged += new EventHandler(this.lockDockingToolStripMenuItem_CheckedChanged);
            // 
            // tsmOptions
            // 
            this.tsmOptions.Name = "tsmOptions";
            this.tsmOptions.Size = new Size(61, 20);
            this.tsmOptions.Text = "&Options";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.playersHandbookToolStripMenuItem,
            this.commandListToolStripMenuItem,
            this.toolStripMenuItem5,
            this.crossfireWebsiteToolStripMenuItem,
            this.toolStripMenuItem4,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // playersHandbookToolStripMenuItem
            // 
            this.playersHandbookToolStripMenuItem.Name = "playersHandbookToolStripMenuItem";
            this.playersHandbookToolStripMenuItem.Size = new Size(173, 22);
            this.playersHandbookToolStripMenuItem.Text = "Player's Handbook";
            this.playersHandbookToolStripMenuItem.Click += new EventHandler(this.playersHandbookToolStripMenuItem_Click);
            // 
            // commandListToolStripMenuItem
            // 
            this.commandListToolStripMenuItem.Name = "commandListToolStripMenuItem";
            this.commandListToolStripMenuItem.Size = new Size(173, 22);
            this.commandListToolStripMenuItem.Text = "Command List";
            this.commandListToolStripMenuItem.Click += new EventHandler(this.commandListToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new Size(170, 6);
            // 
            // crossfireWebsiteToolStripMenuItem
            // 
            this.crossfireWebsiteToolStripMenuItem.Name = "crossfireWebsiteToolStripMenuItem";
            this.crossfireWebsiteToolStripMenuItem.Size = new Size(173, 22);
            this.crossfireWebsiteToolStripMenuItem.Text = "Crossfire Website";
            this.crossfireWebsiteToolStripMenuItem.Click += new EventHandler(this.crossfireWebsiteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(170, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(173, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStripMain
            // 
            this.toolStripMain.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripMain.Location = new Point(0, 24);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new Size(1008, 25);
            this.toolStripMain.TabIndex = 33;
            this.toolStripMain.Text = "toolStripMain";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1008, 729);
            this.Controls.Add(this.dpMain);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.mainMenuStrip);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mainMenuStrip;
            this.Margin = new Padding(2);
            this.Name = "FormMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Crossfire";
            this.FormClosing += new FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new EventHandler(this.FormMain_Load);
            this.Shown += new EventHandler(this.FormMain_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
