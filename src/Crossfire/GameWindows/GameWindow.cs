/*
 * Hosts a game window's content under a toolbar panel and gives its tab page a context menu. The
 * constructor builds the designer controls, loads an optional data file, then builds the toolbars
 * and then the menu, in that order. Game-data strips are looked up by the runtime type name plus
 * "_Commands" or "_Help". Each strip registered with a settings property name is recorded in a
 * lookup that drives setting changes and layout save, load and reset. Clicked commands get their
 * placeholders filled by prompts and go to the game's user command manager, echoed when the
 * commands settings page asks for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Crossfire.GameSettings;
using Crossfire.GameWindowDataBuilder;
using Crossfire.GameWindows.Settings;
using Crossfire.Utility;
using Crossfire.Utility.DockContent;
using Crossfire.Utility.Forms;

using Common.Settings;
using Common.Utility;

using CrossfireData;

using IxriTo.System.Extensions;
using IxriTo.WinForms.Controls;

using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows
{
    /// <summary>
    /// Derived windows customise it by overriding CustomToolbarSettingsPage, SettingsPages and
    /// CustomDataFile, and add strips of their own through RegisterToolbar or RegisterViewToolbar.
    /// </summary>
    public class GameWindow : GameWindowBase
    {
        /// <summary>
        /// Set only while a settings manager is attached. Both command handlers read
        /// DisplayCommands from it, so they depend on a manager having been added first.
        /// </summary>
        private GameSettingsCommands gsCommands;

        public GameWindow()
        {
            // Must run first: BuildToolbar and the theme code use flpToolBar, tsSettings and
            // cmsToolbar, which are created here.
            InitializeComponent();

            SettingsManagerChanged += GameWindow_SettingsManagerChanged;

            // Any subclass-supplied data file is loaded before the toolbar and menu builders run.
            if (CustomDataFile != null)
            {
                GameDataLoader.LoadGameDataFile(CustomDataFile);
            }

            // BuildToolbar must come before BuildTabPageMenu, because the menu adds its "Configure
            // Toolbars" entry only when BuildToolbar has set _ToolbarSettingsPage.
            BuildToolbar();
            BuildTabPageMenu();
        }

        /// <summary>
        /// Requests the "commands" page from a manager when it is added and drops it when the
        /// manager is removed. Any other change type leaves gsCommands as it was.
        /// </summary>
        private void GameWindow_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    gsCommands = e.Instance.RequestSettingsPage<GameSettingsCommands>("commands");
                    break;
                case ChangeTypes.Removing:
                    gsCommands = null;
                    break;
            }
        }

        /// <summary>
        /// Backing field for GameWindowActionMenu. Its items are copied into the tab-page menu each
        /// time that menu is rebuilt.
        /// </summary>
        private ContextMenuStrip _GameWindowActions;

        /// <summary>
        /// Defaults to a fresh page. A subclass that returns null here turns off the toolbar
        /// features: BuildToolbar then hides flpToolBar, and RegisterToolbar returns false.
        /// </summary>
        [Category("GameWindow Setup"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual ToolbarSettingsPage CustomToolbarSettingsPage
        {
            get;
        } = new ToolbarSettingsPage();

        /// <summary>
        /// Captured once in BuildToolbar from CustomToolbarSettingsPage. Every later toolbar method
        /// checks this field rather than reading the virtual property again.
        /// </summary>
        private ToolbarSettingsPage _ToolbarSettingsPage;
        /// <summary>
        /// The slot for the next prepended strip. For example, two prepended strips land at panel
        /// indexes 0 and 1, ahead of tsSettings and the command and help strips.
        /// </summary>
        private int customToolbarCount = 0;
        /// <summary>
        /// Maps a settings property name, such as "CommandsToolbar", to the Name of the ToolStrip
        /// it styles. The setting-change handler and the three layout methods walk only the entries
        /// held here.
        /// </summary>
        private Dictionary<string, string> _ToolbarPropertyNameToToolbarNameLookup = new Dictionary<string, string>();

        /// <summary>
        /// Concat and OfType are deferred, so the panel's strips are enumerated at each read.
        /// Strips registered after construction are therefore themed as well.
        /// </summary>
        protected override IEnumerable<ToolStrip> ApplyThemeToolStrip
        {
            get
            {
                return base.ApplyThemeToolStrip.Concat(cmsToolbar).Concat(flpToolBar.Controls.OfType<ToolStrip>());
            }
        }

        /// <summary>
        /// An explicit background colour is applied only when the dock theme has no active
        /// main-window background. When the theme itself changes and supplies one, that colour
        /// wins. If it supplies none, the panel keeps its current colour.
        /// </summary>
        protected override void ThemeChanged(GameSettingsThemeWindow theme, SettingChangedEventArgs e)
        {
            base.ThemeChanged(theme, e);

            switch (e.SettingName)
            {
                case nameof(GameSettingsThemeWindow.BackgroundColour):
                    if (DockPanel?.Theme?.ColorPalette?.MainWindowActive?.Background != null)
                    {
                        return;
                    }

                    flpToolBar.BackColor = theme.BackgroundColour;
                    break;

                case nameof(GameSettingsThemeWindow.Theme):
                    if (DockPanel?.Theme?.ColorPalette?.MainWindowActive?.Background != null)
                    {
                        flpToolBar.BackColor = DockPanel.Theme.ColorPalette.MainWindowActive.Background;
                    }
                    break;
            }
        }

        /// <summary>
        /// When null, no "Settings" menu entry is made, the settings strip is hidden, and
        /// ShowSettings does nothing.
        /// </summary>
        [Category("GameWindow Setup"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual IEnumerable<SettingsPage> SettingsPages
        {
            get;
        }

        [Category("GameWindow Setup"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual string CustomDataFile
        {
            get;
        }

        /// <summary>
        /// Assigning a menu rebuilds the tab-page menu straight away, so the new items appear
        /// without other calls.
        /// </summary>
        [Category("GameWindow Setup")]
        public ContextMenuStrip GameWindowActionMenu
        {
            get => _GameWindowActions;
            set
            {
                _GameWindowActions = value;
                BuildTabPageMenu();
            }
        }

        /// <summary>
        /// DesignMode alone is false while a constructor runs, so the LicenseManager check also
        /// covers the menu build called from the constructor under the designer.
        /// </summary>
        protected bool InDesignMode
        {
            get => LicenseManager.UsageMode == LicenseUsageMode.Designtime || DesignMode;
        }

        /// <summary>
        /// Builds a new menu on every call, in this order: Settings, Configure Toolbars, action
        /// items, then command and help data. A separator goes in only when something already
        /// precedes the section. A menu left empty becomes null, so no context menu is shown.
        /// </summary>
        private void BuildTabPageMenu()
        {
            if (InDesignMode)
            {
                return;
            }

            ContextMenuStrip menu = new ContextMenuStrip();

            if (SettingsPages != null)
            {
                if (menu.Items.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                }

                ToolStripMenuItem tsmiSettings = new ToolStripMenuItem()
                {
                    Text = "Settings",
                    Image = Properties.Resources.SettingsOutline_16x,
                };
                tsmiSettings.Click += SettingsMenuItem_Click;

                menu.Items.Add(tsmiSettings);
            }

            if (_ToolbarSettingsPage != null)
            {
                if (menu.Items.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                }

                ToolStripMenuItem tsmiSettings = new ToolStripMenuItem()
                {
                    Text = "Configure Toolbars",
                    Image = Properties.Resources.ToolBar_16x,
                };
                tsmiSettings.Click += tsmiConfigureToolbar_Click;

                menu.Items.Add(tsmiSettings);
            }

            if (GameWindowActionMenu != null)
            {
                if (menu.Items.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                }
                menu.Items.AddRange(GameWindowActionMenu.Items);
            }

            // Keyed by the runtime type name, so a subclass named X reads "X_Commands" and
            // "X_Help". Clicks on the built items go to ExecuteGameCommand_Click.
            GameWindowDataMenuBuilder gameData = new GameWindowDataMenuBuilder();
            gameData.CommandClick += ExecuteGameCommand_Click;
            string name = GetType().Name;
            ContextMenuStrip data;

            data = gameData.BuildData(name + "_Commands");
            if (data != null)
            {
                if (menu.Items.Count > 0)
                {
                    // The separator is inserted into the data strip itself, so it is carried
                    // across together with that strip's items.
                    data.Items.Insert(0, new ToolStripSeparator());
                }
                // Appended rather than merged: mono merges only one strip into a target.
                menu.Items.AddRange(data.Items.OfType<ToolStripItem>().ToArray());
            }

            data = gameData.BuildData(name + "_Help");
            if (data != null)
            {
                if (menu.Items.Count > 0)
                {
                    data.Items.Insert(0, new ToolStripSeparator());
                }
                menu.Items.AddRange(data.Items.OfType<ToolStripItem>().ToArray());
            }

            TabPageContextMenuStrip = menu.Items.Count > 0 ? menu : null;
        }

        private void SettingsMenuItem_Click(object sender, EventArgs e)
        {
            ShowSettings();
        }

        /// <summary>
        /// Shows only the settings manager's displays whose page appears in SettingsPages. The
        /// dialog title is the window text followed by " Settings".
        /// </summary>
        protected void ShowSettings()
        {
            if (SettingsPages == null)
            {
                return;
            }

            var settingsDisplays = settingsManager.SettingsDisplay.Where(x => SettingsPages.Contains(x.SettingsPage));

            GameWindowSettings gws = new GameWindowSettings
            {
                SettingsDisplay = settingsDisplays,
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                Text = Text + " Settings"
            };
            gws.ShowCenterToParent(this);
        }

        /// <summary>
        /// Runs the GameCommand stored in the clicked item's Tag. Each {name} token prompts for a
        /// value, titled by the matching parameter's Title, or by the raw name when no parameter
        /// matches. For "cast {spell}", entering " fire " sends "cast fire". A blank or cancelled
        /// answer to any prompt drops the whole command. A token that repeats prompts again, and
        /// the last answer fills every copy.
        /// </summary>
        protected void ExecuteGameCommand_Click(object sender, EventArgs e)
        {
            ToolStripItem tbButton = sender as ToolStripItem;
            if (tbButton == null)
            {
                return;
            }

            GameCommand gameCommand = tbButton.Tag as GameCommand;
            if (gameCommand == null)
            {
                return;
            }

            string regPattern = @"{(\w+)}";

            string commandString = gameCommand.CommandString;
            Dictionary<string, string> replacements = new Dictionary<string, string>();
            foreach(Match m in Regex.Matches(commandString, regPattern, RegexOptions.IgnoreCase))
            {
                string param = m.Groups[1].Value;
                string paramTitle = gameCommand.CommandParameters.FirstOrDefault(x => x.ParameterID == param)?.Title ?? param;

                string result = FormPromptString.PromptString(this, $"Enter {paramTitle}");
                if (string.IsNullOrWhiteSpace(result))
                {
                    return;
                }

                // Keyed by the full token with braces, so the Replace below swaps "{spell}"
                // itself.
                replacements[m.Value] = result.Trim();
            }

            foreach (var kvp in replacements)
            {
                commandString = commandString.Replace(kvp.Key, kvp.Value);
            }

            // The echo uses a "# " prefix. The command is sent whether or not it is echoed.
            if (gsCommands.DisplayCommands)
            {
                gameInstance.MessageManager.AddClientMessage("# " + commandString, CrossfireCore.NewClient.MsgSubTypeClient.Notice);
            }
            gameInstance.UserCommandManager.SendUserCommand(commandString);
            gameInstance.Refocus();
        }

        /// <summary>
        /// Handles a menu item whose Tag is a string.Format pattern using {0}, and optionally {1}.
        /// With no valid player, a message box is shown and nothing is sent. A pattern holding only
        /// {1} matches neither branch and is sent unchanged.
        /// </summary>
        private void commandMenuItem_Click(object sender, EventArgs e)
        {
            string command = (sender as ToolStripMenuItem).Tag as string;

            if (gameInstance.ValidPlayer == false)
            {
                MessageBox.Show(this, "No character available", "Crossfire DockWindow Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (command.Contains("{0}") && command.Contains("{1}"))
            {
                // Removing the placeholders leaves a readable label for the prompt. For example,
                // "tell {0} {1}" becomes "tell  ", title-cased, and answers "bob" and "hi" give
                // "tell bob hi".
                string param = command.Replace("{0}", "");
                param = param.Replace("{1}", "");

                string result = FormPromptString.PromptString(this, string.Format("Enter 1st param for {0}", param.ToTitleCase()));
                if (string.IsNullOrWhiteSpace(result))
                {
                    return;
                }

                string result1 = FormPromptString.PromptString(this, string.Format("Enter 2nd param for {0}", param.ToTitleCase()));
                if (string.IsNullOrWhiteSpace(result1))
                {
                    return;
                }

                try
                {
                    // string.Format throws on stray braces or indexes past {1}. That is caught,
                    // and the command is silently dropped.
                    command = string.Format(command, result.Trim(), result1.Trim());
                }
                catch
                {
                    return;
                }
            }
            else if (command.Contains("{0}"))
            {
                string param = command.Replace("{0}", "");

                string result = FormPromptString.PromptString(this, string.Format("Enter param for {0}", param.ToTitleCase()));
                if (string.IsNullOrWhiteSpace(result))
                {
                    return;
                }

                try
                {
                    command = string.Format(command, result.Trim());
                }
                catch
                {
                    return;
                }
            }

            if (gsCommands.DisplayCommands)
            {
                gameInstance.MessageManager.AddClientMessage("# " + command, CrossfireCore.NewClient.MsgSubTypeClient.Notice);
            }
            gameInstance.UserCommandManager.SendUserCommand(command);
            gameInstance.Refocus();
        }

        /// <summary>
        /// Left and Right stack strips top-down on a vertical edge, while Top and Bottom run them
        /// left-to-right. Any unknown value falls back to Top. Each property is written only when
        /// it differs, so repeated calls cost no extra layout.
        /// </summary>
        private void SetToolbarLocation(TabAlignment toolbarAlignment)
        {
            FlowDirection flowAlignment;
            DockStyle dockAlignment;

            switch (toolbarAlignment)
            {
                case TabAlignment.Left:
                    flowAlignment = FlowDirection.TopDown;
                    dockAlignment = DockStyle.Left;
                    break;
                case TabAlignment.Right:
                    flowAlignment = FlowDirection.TopDown;
                    dockAlignment = DockStyle.Right;
                    break;
                case TabAlignment.Bottom:
                    flowAlignment = FlowDirection.LeftToRight;
                    dockAlignment = DockStyle.Bottom;
                    break;
                case TabAlignment.Top:
                default:
                    flowAlignment = FlowDirection.LeftToRight;
                    dockAlignment = DockStyle.Top;
                    break;
            }

            if (flpToolBar.FlowDirection != flowAlignment)
            {
                flpToolBar.FlowDirection = flowAlignment;
            }

            if (flpToolBar.Dock != dockAlignment)
            {
                flpToolBar.Dock = dockAlignment;
            }

            foreach (var ts in flpToolBar.Controls.OfType<ToolStrip>())
            {
                if (ts.Dock != dockAlignment)
                {
                    ts.Dock = dockAlignment;
                }
            }
        }

        /// <summary>
        /// With a settings page present, binds panel visibility to ShowToolbars, places the panel,
        /// then registers the command, help and settings strips. These are appended in that order
        /// after any strips already in the panel.
        /// </summary>
        private void BuildToolbar()
        {
            _ToolbarSettingsPage = CustomToolbarSettingsPage;

            if (_ToolbarSettingsPage == null)
            {
                flpToolBar.Visible = false;
                return;
            }

            _ToolbarSettingsPage.SettingChanged += _ToolbarSettingsPage_SettingChanged;

            _ToolbarSettingsPage.BindSetting(flpToolBar, nameof(Visible), nameof(ToolbarSettingsPage.ShowToolbars));

            SetToolbarLocation(_ToolbarSettingsPage.ToolbarLocation);

            ToolStrip ts;
            string name = GetType().Name;

            // Add game command
            var gameData = new GameWindowDataToolBarBuilder();
            gameData.CommandClick += ExecuteGameCommand_Click;
            // When the type has no command data, no strip is registered and the page's
            // PropertyGridShowCommandsToolbar flag is cleared. Help data is handled the same way
            // below.
            ts = gameData.BuildData(name + "_Commands");
            if (ts != null)
            {
                RegisterToolbar(ts, false, "CommandsToolbar");
            }
            else
            {
                _ToolbarSettingsPage.PropertyGridShowCommandsToolbar = false;
            }

            ts = gameData.BuildData(name + "_Help");
            if (ts != null)
            {
                RegisterToolbar(ts, false, "HelpToolbar");
            }
            else
            {
                _ToolbarSettingsPage.PropertyGridShowHelpToolbar = false;
            }

            // tsSettings is already in the panel from InitializeComponent. Registering it
            // therefore only applies docking, grips and the stored display style.
            if (SettingsPages == null)
            {
                _ToolbarSettingsPage.PropertyGridShowSettingsToolbar = false;
                tsSettings.Visible = false;
            }
            else
            {
                RegisterToolbar(tsSettings, false, "SettingsToolbar");
            }
        }

        /// <summary>
        /// Docks the strip to the current location, sets its grip, and adds it to the panel if
        /// absent, optionally in the prepend slot. With a property name, it also requires a
        /// non-blank strip Name and an unused property. It then records the mapping and applies the
        /// stored style. Both name checks run after the strip is already in the panel, so a false
        /// result there leaves it added.
        /// </summary>
        protected bool RegisterToolbar(ToolStrip toolStrip, bool prepend, string toolbarSettingsProperty = null)
        {
            if (_ToolbarSettingsPage == null || toolStrip == null)
            {
                return false;
            }

            if (_ToolbarSettingsPage != null)
            {
                DockStyle dockAlignment;

                switch (_ToolbarSettingsPage.ToolbarLocation)
                {
                    case TabAlignment.Left:
                        dockAlignment = DockStyle.Left;
                        break;
                    case TabAlignment.Right:
                        dockAlignment = DockStyle.Right;
                        break;
                    case TabAlignment.Bottom:
                        dockAlignment = DockStyle.Bottom;
                        break;
                    case TabAlignment.Top:
                    default:
                        dockAlignment = DockStyle.Top;
                        break;
                }

                if (toolStrip.Dock != dockAlignment)
                {
                    toolStrip.Dock = dockAlignment;
                }

                ToolStripGripStyle tsGgrip = _ToolbarSettingsPage.ShowGrips ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
                if (toolStrip.GripStyle != tsGgrip)
                {
                    toolStrip.GripStyle = tsGgrip;
                }
            }

            if (flpToolBar.Controls.Contains(toolStrip) == false)
            {
                flpToolBar.Controls.Add(toolStrip);
            }

            if (prepend && flpToolBar.Controls.Count > 0)
            {
                flpToolBar.Controls.SetChildIndex(toolStrip, customToolbarCount++);
            }

            if (toolbarSettingsProperty == null)
            {
                return true;
            }

            if (String.IsNullOrWhiteSpace(toolStrip.Name) || String.IsNullOrWhiteSpace(toolbarSettingsProperty))
            {
                return false;
            }

            if (_ToolbarPropertyNameToToolbarNameLookup.ContainsKey(toolbarSettingsProperty))
            {
                return false;
            }

            // The mapping is recorded before the style lookup, so later setting changes and layout
            // saves still cover the strip even when GetSetting fails.
            _ = _ToolbarPropertyNameToToolbarNameLookup[toolbarSettingsProperty] = toolStrip.Name;

            ToolbarSettingsPage.ToolbarDisplayStyles value;
            if (_ToolbarSettingsPage != null && _ToolbarSettingsPage.GetSetting(toolbarSettingsProperty, out value))
            {
                foreach (var ts in toolStrip.Items.OfType<ToolStripItem>())
                {
                    // The cast requires ToolbarDisplayStyles to share the numeric values of
                    // ToolStripItemDisplayStyle.
                    if (ts.DisplayStyle != (ToolStripItemDisplayStyle)value)
                    {
                        ts.DisplayStyle = (ToolStripItemDisplayStyle)value;
                    }
                }

                // A None style hides the whole strip, not just its item contents.
                bool visible = (ToolStripItemDisplayStyle)value != ToolStripItemDisplayStyle.None;
                toolStrip.Visible = visible;
            }

            return true;
        }

        /// <summary>
        /// Every strip registered this way shares the "ViewToolbar" property. A second call
        /// therefore fails the duplicate check and returns false, after its strip is already docked
        /// and in the panel.
        /// </summary>
        protected bool RegisterViewToolbar(ToolStrip toolStrip, bool prepend)
        {
            if (RegisterToolbar(toolStrip, prepend, "ViewToolbar") == false)
            {
                return false;
            }

            if (_ToolbarSettingsPage != null)
            {
                _ToolbarSettingsPage.PropertyGridShowViewToolbar = true;
            }

            return true;
        }

        /// <summary>
        /// Location and grip changes go to every strip in the panel. ShowToolbars needs no work
        /// here, because BuildToolbar bound it to the panel's Visible property. Any other setting
        /// is treated as a per-toolbar style, found through the lookup and then by strip Name. If
        /// two strips share a Name, the first one wins.
        /// </summary>
        private void _ToolbarSettingsPage_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            ToolbarSettingsPage tbsp = sender as ToolbarSettingsPage;
            if (tbsp == null)
            {
                return;
            }

            switch (e.SettingName)
            {
                case nameof(ToolbarSettingsPage.ToolbarLocation):
                    SetToolbarLocation(tbsp.ToolbarLocation);

                    break;

                case nameof(ToolbarSettingsPage.ShowGrips):
                    foreach (var gripToolStrip in flpToolBar.Controls.OfType<ToolStrip>())
                    {
                        ToolStripGripStyle tsGgrip = tbsp.ShowGrips ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
                        if (gripToolStrip.GripStyle != tsGgrip)
                        {
                            gripToolStrip.GripStyle = tsGgrip;
                        }
                    }
                    break;

                case nameof(ToolbarSettingsPage.ShowToolbars): break;

                default:
                    string toolbarName;
                    if (_ToolbarPropertyNameToToolbarNameLookup.TryGetValue(e.SettingName, out toolbarName) == false)
                    {
                        break;
                    }

                    ToolStrip toolStrip = flpToolBar.Controls.OfType<ToolStrip>().FirstOrDefault(x => x.Name == toolbarName);
                    if (toolStrip == null)
                    {
                        break;
                    }

                    ToolbarSettingsPage.ToolbarDisplayStyles value;
                    if (_ToolbarSettingsPage.GetSetting(e.SettingName, out value) == false)
                    {
                        break;
                    }

                    foreach (var ts in toolStrip.Items.OfType<ToolStripItem>())
                    {
                        if (ts.DisplayStyle != (ToolStripItemDisplayStyle)value)
                        {
                            ts.DisplayStyle = (ToolStripItemDisplayStyle)value;
                        }
                    }

                    bool visible = (ToolStripItemDisplayStyle)value != ToolStripItemDisplayStyle.None;
                    if (toolStrip.Visible != visible)
                    {
                        toolStrip.Visible = visible;
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes only settings that differ from their defaults. The fixed settings use the keys
        /// "tbshow", "tbgrip" and "tbloc", and each toolbar style uses its own property name. For
        /// example, a Left location saves "tbloc" as "Left".
        /// </summary>
        protected override void SaveCustomLayout(CustomLayoutData layoutData)
        {
            base.SaveCustomLayout(layoutData);

            if (_ToolbarSettingsPage != null)
            {
                if (_ToolbarSettingsPage.CheckSettingIsDefault(nameof(ToolbarSettingsPage.ShowToolbars)) == false)
                {
                    layoutData.Save("tbshow", _ToolbarSettingsPage.ShowToolbars.ToString());
                }

                if (_ToolbarSettingsPage.CheckSettingIsDefault(nameof(ToolbarSettingsPage.ShowGrips)) == false)
                {
                    layoutData.Save("tbgrip", _ToolbarSettingsPage.ShowGrips.ToString());
                }

                if (_ToolbarSettingsPage.CheckSettingIsDefault(nameof(ToolbarSettingsPage.ToolbarLocation)) == false)
                {
                    layoutData.Save("tbloc", _ToolbarSettingsPage.ToolbarLocation.ToString());
                }

                foreach (var kvp in _ToolbarPropertyNameToToolbarNameLookup)
                {
                    ToolbarSettingsPage.ToolbarDisplayStyles value;
                    if (_ToolbarSettingsPage.CheckSettingIsDefault(kvp.Key) == false &&
                        _ToolbarSettingsPage.GetSetting(kvp.Key, out value))
                    {
                        layoutData.Save(kvp.Key, value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Reverses SaveCustomLayout: any key that is missing or fails to parse resets that setting
        /// to its default. Only toolbars already in the lookup are restored, so strips registered
        /// after this runs keep their defaults.
        /// </summary>
        protected override void LoadCustomLayout(CustomLayoutData layoutData)
        {
            base.LoadCustomLayout(layoutData);

            if (_ToolbarSettingsPage != null)
            {
                bool boolValue;
                TabAlignment tabAlignmentValue;

                string stringValue;

                if (layoutData.Load("tbshow", out stringValue) && bool.TryParse(stringValue, out boolValue))
                {
                    _ToolbarSettingsPage.ShowToolbars = boolValue;
                }
                else
                {
                    _ToolbarSettingsPage.ResetSettingToDefault(nameof(ToolbarSettingsPage.ShowToolbars));
                }

                if (layoutData.Load("tbgrip", out stringValue) && bool.TryParse(stringValue, out boolValue))
                {
                    _ToolbarSettingsPage.ShowGrips = boolValue;
                }
                else
                {
                    _ToolbarSettingsPage.ResetSettingToDefault(nameof(ToolbarSettingsPage.ShowGrips));
                }

                if (layoutData.Load("tbloc", out stringValue) && Enum.TryParse(stringValue, out tabAlignmentValue))
                {
                    _ToolbarSettingsPage.ToolbarLocation = tabAlignmentValue;
                }
                else
                {
                    _ToolbarSettingsPage.ResetSettingToDefault(nameof(ToolbarSettingsPage.ToolbarLocation));
                }

                foreach (var kvp in _ToolbarPropertyNameToToolbarNameLookup)
                {
                    ToolbarSettingsPage.ToolbarDisplayStyles value;
                    if (layoutData.Load(kvp.Key, out stringValue) && Enum.TryParse(stringValue, out value))
                    {
                        _ToolbarSettingsPage.SetSetting(kvp.Key, value);
                    }
                    else
                    {
                        _ToolbarSettingsPage.ResetSettingToDefault(kvp.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the same settings that SaveCustomLayout can write: the three fixed ones plus
        /// every registered toolbar style.
        /// </summary>
        public override void ResetCustomLayout()
        {
            base.ResetCustomLayout();

            if (_ToolbarSettingsPage != null)
            {
                _ToolbarSettingsPage.ResetSettingToDefault(nameof(ToolbarSettingsPage.ShowToolbars));
                _ToolbarSettingsPage.ResetSettingToDefault(nameof(ToolbarSettingsPage.ShowGrips));
                _ToolbarSettingsPage.ResetSettingToDefault(nameof(ToolbarSettingsPage.ToolbarLocation));

                foreach (var kvp in _ToolbarPropertyNameToToolbarNameLookup)
                {
                    _ToolbarSettingsPage.ResetSettingToDefault(kvp.Key);
                }
            }
        }

        /// <summary>
        /// Opens a dialog holding only the toolbar page. Its group name is prefixed with the window
        /// text, so each window's toolbars are labelled separately.
        /// </summary>
        private void tsmiConfigureToolbar_Click(object sender, EventArgs e)
        {
            if (_ToolbarSettingsPage == null)
            {
                return;
            }

            GameWindowSettings gws = new GameWindowSettings();
            gws.SettingsDisplay = new[] { new SettingsPageDisplay() { SettingsPage = _ToolbarSettingsPage, SettingsDisplayName = _ToolbarSettingsPage.SettingsDefaultDisplayName, SettingsGroupName = $"{this.Text} {_ToolbarSettingsPage.SettingsDefaultGroupName}" } };
            gws.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            gws.Text = "Configure Toolbars";
            gws.ShowCenterToParent(this);
        }

        private IContainer components = null;
        protected FlowLayoutPanel flpToolBar;
        private ExtendedToolStrip tsSettings;
        private ToolStripButton tsbSettings;
        private ContextMenuStrip cmsToolbar;
        private ToolStripMenuItem tsmiConfigureToolbar;

        /// <summary>
        /// Disposes the designer container, which owns cmsToolbar, before the base class disposal
        /// runs.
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
        /// tsSettings starts inside flpToolBar. The two SetChildIndex calls leave gwContent at
        /// index 0 and flpToolBar at 1. WinForms docks higher indexes first, so the toolbar claims
        /// its edge before gwContent is laid out.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.flpToolBar = new FlowLayoutPanel();
            this.cmsToolbar = new ContextMenuStrip(this.components);
            this.tsmiConfigureToolbar = new ToolStripMenuItem();
            this.tsSettings = new ExtendedToolStrip();
            this.tsbSettings = new ToolStripButton();
            this.flpToolBar.SuspendLayout();
            this.cmsToolbar.SuspendLayout();
            this.tsSettings.SuspendLayout();
            this.SuspendLayout();
            //
            // gwContent
            //
            this.gwContent.Location = new Point(0, 25);
            this.gwContent.Size = new Size(284, 236);
            //
            // flpToolBar
            //
            this.flpToolBar.AutoSize = true;
            this.flpToolBar.ContextMenuStrip = this.cmsToolbar;
            this.flpToolBar.Controls.Add(this.tsSettings);
            this.flpToolBar.Dock = DockStyle.Top;
            this.flpToolBar.Location = new Point(0, 0);
            this.flpToolBar.Name = "flpToolBar";
            this.flpToolBar.Size = new Size(284, 25);
            this.flpToolBar.TabIndex = 0;
            //
            // cmsToolbar
            //
            this.cmsToolbar.Items.AddRange(new ToolStripItem[] {
            this.tsmiConfigureToolbar});
            this.cmsToolbar.Name = "cmsToolbar";
            this.cmsToolbar.Size = new Size(170, 26);
            //
            // tsmiConfigureToolbar
            //
            this.tsmiConfigureToolbar.Image = Properties.Resources.ToolBar_16x;
            this.tsmiConfigureToolbar.Name = "tsmiConfigureToolbar";
            this.tsmiConfigureToolbar.Size = new Size(169, 22);
            this.tsmiConfigureToolbar.Text = "Configure Toolbars";
            this.tsmiConfigureToolbar.Click += new EventHandler(this.tsmiConfigureToolbar_Click);
            //
            // tsSettings
            //
            this.tsSettings.Items.AddRange(new ToolStripItem[] {
            this.tsbSettings});
            this.tsSettings.Location = new Point(0, 0);
            this.tsSettings.Name = "tsSettings";
            this.tsSettings.Padding = new Padding(1);
            this.tsSettings.Size = new Size(67, 25);
            this.tsSettings.TabIndex = 0;
            this.tsSettings.Text = "Settings";
            //
            // tsbSettings
            //
            this.tsbSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbSettings.Image = Properties.Resources.SettingsOutline_16x;
            this.tsbSettings.ImageTransparentColor = Color.Magenta;
            this.tsbSettings.Name = "tsbSettings";
            this.tsbSettings.Size = new Size(23, 20);
            this.tsbSettings.Text = "Settings";
            this.tsbSettings.Click += new EventHandler(this.SettingsMenuItem_Click);
            //
            // GameWindow
            //
            this.ClientSize = new Size(284, 261);
            this.Controls.Add(this.flpToolBar);
            this.Name = "GameWindow";
            this.Controls.SetChildIndex(this.flpToolBar, 0);
            this.Controls.SetChildIndex(this.gwContent, 0);
            this.flpToolBar.ResumeLayout(false);
            this.flpToolBar.PerformLayout();
            this.cmsToolbar.ResumeLayout(false);
            this.tsSettings.ResumeLayout(false);
            this.tsSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
