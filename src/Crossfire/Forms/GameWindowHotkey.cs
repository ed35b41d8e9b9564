/*
 * Provides a dockable bar of clickable hotkey buttons, each of which can send a stored user
 * command to the game. HookSettings reads the display page for the grid size, then AddHotkeys
 * builds one button per cell and one settings page per button. Settings_SettingsChanged copies
 * each button page's command, caption and face onto its button, and the face image is loaded again
 * on connect for buttons that still lack one. Typed user commands of the form "hotkeyN" are caught
 * and turned into a click on button N, so buttons and typed commands share one send path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.Settings;
using Common.WinForms;
using Crossfire.Managers;
using Crossfire.Properties;
using CrossfireCore.ServerInterface;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.Forms
{
    [Export(typeof(GameWindowBase))]
    public partial class GameWindowHotkey : GameWindowBase
    {
        /// <summary>
        /// Prefix matched case-insensitively against typed commands; the digits after it pick a
        /// button.
        /// </summary>
        private const string HotkeyCommand = "hotkey";

        private GameSettingsHotkeyDisplay gsHotkeyDisplay;

        /// <summary>
        /// Holds the display page and every button page, so UnhookSettings can detach the same
        /// handler from all of them.
        /// </summary>
        private List<SettingsPage> _SettingsPages = new List<SettingsPage>();

        /// <summary>
        /// Indexed by button number, which matches each button page's ButtonIndex; the bounds
        /// checks elsewhere rely on this order.
        /// </summary>
        private List<ToolStripButton> _HotkeyButtons = new List<ToolStripButton>();

        public GameWindowHotkey()
        {
            InitializeComponent();
        }

        public override Image ToolMenuImage
        {
            get
            {
                return Resources.Animation_16x;
            }
        }

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle
        {
            get
            {
                return ToolStripItemDisplayStyle.ImageAndText;
            }
        }

        protected override IEnumerable<SettingsPage> SettingsPages
        {
            get
            {
                return _SettingsPages;
            }
        }

        /// <summary>
        /// Buttons are numbered column by column, so button = c * rows + r; with 2 rows and 3
        /// columns, button 3 lands at column 1, row 1. Each button gets a settings page keyed
        /// "hotkeybutton" plus its zero-based number and titled from one, so button 0 is "Button
        /// 1".
        /// </summary>
        private void AddHotkeys(int rows, int columns)
        {
            // Skips building at design time, where settingsManager and the game are not available.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || DesignMode) return;

            int button = 0;

            TableLayoutSettings tls = tsHotkey.LayoutSettings as TableLayoutSettings;

            tls.RowCount = rows;
            tls.RowStyles.Clear();

            tls.ColumnCount = columns;
            tls.ColumnStyles.Clear();

            for (int c = 0; c < columns; c++)
            {
                tls.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f));

                for (int r = 0; r < rows; r++)
                {
                    GameSettingsHotkeyButton gsHotkey = settingsManager.RequestSettingsPage<GameSettingsHotkeyButton>("hotkeybutton" + button.ToString(), null, string.Format("Button {0}", button + 1));

                    // Subscribed before ButtonIndex is set, so any change raised afterwards can be
                    // mapped to its button.
                    gsHotkey.SettingChanged += Settings_SettingsChanged;
                    gsHotkey.ButtonIndex = button;

                    _SettingsPages.Add(gsHotkey);

                    ToolStripButton tsb = new ToolStripButton()
                    {
                        Text = "Hotkey " + (button + 1).ToString(),
                        DisplayStyle = ToolStripItemDisplayStyle.ImageAndText,
                        Dock = DockStyle.Fill,
                        Margin = new Padding(1),
                        Checked = true,
                        Tag = button,
                    };

                    tsb.Click += hotkey_Click;

                    tsHotkey.Items.Add(tsb);

                    tls.SetCellPosition(tsb, new TableLayoutPanelCellPosition(c, r));

                    tls.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f));

                    _HotkeyButtons.Add(tsb);

                    button++;
                }
            }
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
            gameInstance.UserCommandManager.OnUserCommand += UserCommandManager_OnUserCommand;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
            gameInstance.UserCommandManager.OnUserCommand -= UserCommandManager_OnUserCommand;
        }

        /// <summary>
        /// The display page is requested first because its Rows and Columns fix how many buttons
        /// and button pages AddHotkeys creates.
        /// </summary>
        protected override void HookSettings(SettingsManager settingsManager)
        {
            gsHotkeyDisplay = settingsManager.RequestSettingsPage<GameSettingsHotkeyDisplay>("hotkeydisplay", null, null);
            gsHotkeyDisplay.SettingChanged += Settings_SettingsChanged;

            _SettingsPages.Add(gsHotkeyDisplay);

            AddHotkeys(gsHotkeyDisplay.Rows, gsHotkeyDisplay.Columns);
        }

        protected override void UnhookSettings(SettingsManager settingsManager)
        {
            foreach (SettingsPage page in _SettingsPages)
            {
                page.SettingChanged -= Settings_SettingsChanged;
            }

            gsHotkeyDisplay = null;

            _SettingsPages.Clear();
        }

        /// <summary>
        /// Sends the command stored in Tag by Settings_SettingsChanged; a button whose Tag is not a
        /// string sends nothing.
        /// </summary>
        private void hotkey_Click(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;

            if (tsb != null)
            {
                string hotkeyCommand = tsb.Tag as string;

                if (hotkeyCommand != null)
                {
                    gameInstance.UserCommandManager.SendUserCommand(hotkeyCommand);
                }
            }
        }

        /// <summary>
        /// On connect, loads faces for buttons that have a face id but no image yet, so faces set
        /// before a connection existed still appear.
        /// </summary>
        private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            if (e.Status == ConnectionStatuses.Connected)
            {
                foreach (GameSettingsHotkeyButton gsHotkeyButton in _SettingsPages.OfType<GameSettingsHotkeyButton>())
                {
                    int index = gsHotkeyButton.ButtonIndex;

                    if (index >= 0 && index < _HotkeyButtons.Count)
                    {
                        ToolStripButton tsb = _HotkeyButtons[index];

                        if (tsb.Image == null && gsHotkeyButton.HotkeyFace != 0)
                        {
                            // The face arrives through a callback, so the image is assigned via
                            // UIThread to keep the control update on the UI thread.
                            gameInstance.FaceManager.SetFace(gsHotkeyButton.HotkeyFace, face =>
                            {
                                tsHotkey.UIThread(() => { tsb.Image = face; });
                            });
                        }
                    }
                }
            }
        }

        protected override void InterfaceSettingsChanged(GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
        {
            base.InterfaceSettingsChanged(InterfaceSettings, e);

            // Reapplies the dock theme to the tool strip so the buttons follow the newly chosen
            // theme.
            if (e.SettingName == "Theme")
            {
                DockPanel.Theme.ApplyTo(tsHotkey);
            }
        }

        private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            if (sender == gsHotkeyDisplay && e.SettingName == nameof(gsHotkeyDisplay.ImageSize))
            {
                int imageSize = (int)gsHotkeyDisplay.ImageSize;

                // ImageSize is cast to int and used as both width and height of the strip's image
                // scaling size.
                tsHotkey.ImageScalingSize = new Size(imageSize, imageSize);

                tsHotkey.PerformLayout();

                foreach (ToolStripItem tsi in tsHotkey.Items.OfType<ToolStripItem>())
                {
                    // Setting None and then SizeToFit on each item makes it apply its scaling
                    // again at the new size.
                    tsi.ImageScaling = ToolStripItemImageScaling.None;
                    tsi.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                }
            }

            GameSettingsHotkeyButton gsHotkey = sender as GameSettingsHotkeyButton;

            if (gsHotkey != null)
            {
                int index = gsHotkey.ButtonIndex;

                if (index >= 0 && index < _HotkeyButtons.Count)
                {
                    ToolStripButton tsb = _HotkeyButtons[index];

                    switch (e.SettingName)
                    {
                        case nameof(gsHotkey.HotkeyCommand):
                            tsb.Tag = gsHotkey.HotkeyCommand;
                            tsb.ToolTipText = gsHotkey.HotkeyCommand;

                            // When no caption is set, the command is shown in angle brackets, so
                            // command "apply" with blank text shows "<apply>".
                            if (string.IsNullOrWhiteSpace(gsHotkey.HotkeyText))
                            {
                                tsb.Text = string.Format("<{0}>", gsHotkey.HotkeyCommand);
                            }
                            break;

                        case nameof(gsHotkey.HotkeyText):
                            if (string.IsNullOrWhiteSpace(gsHotkey.HotkeyText))
                            {
                                tsb.Text = string.Format("<{0}>", gsHotkey.HotkeyCommand);
                            }
                            else
                            {
                                tsb.Text = gsHotkey.HotkeyText;
                            }
                            break;

                        case nameof(gsHotkey.HotkeyFace):
                            // Clears the old image first so a face id of zero leaves the button
                            // with no image.
                            tsb.Image = null;

                            if (gsHotkey.HotkeyFace != 0)
                            {

                                gameInstance.FaceManager.SetFace(gsHotkey.HotkeyFace, face =>
                                {
                                    tsHotkey.UIThread(() => { tsb.Image = face; });
                                });
                            }
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Any command starting with "hotkey" in any case is cancelled, even if no button matches.
        /// For "Hotkey3" the rest is "3", which becomes index 2 and clicks the third button; a bare
        /// "hotkey" leaves an empty rest that fails to parse, so nothing is clicked.
        /// </summary>
        private void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            if (e.Command.ToLower().StartsWith(HotkeyCommand.ToLower()))
            {
                int index;

                if (int.TryParse(e.Command.Substring(HotkeyCommand.Length), out index))
                {
                    // Typed hotkey numbers start at one, while the button list starts at zero.
                    index--;

                    if (index >= 0 && index < _HotkeyButtons.Count)
                    {
                        // Clicking through PerformClick reuses hotkey_Click, so a typed hotkey
                        // sends exactly what a mouse click would.
                        _HotkeyButtons[index].PerformClick();
                    }
                }

                e.Cancel = true;
            }
        }
    }
}
