/*
 * Builds a dockable grid of hotkey buttons, one per cell of a rows-by-columns table read from the
 * display settings page, each backed by its own settings page holding a command, label text and
 * face number. HookSettings must run first: it fetches the display page and calls AddHotkeys,
 * which fills _SettingsPages and _HotkeyButtons in step so a page's ButtonIndex selects its
 * button. Setting changes flow through Settings_SettingsChanged onto the buttons, a click sends
 * the command stored in the button's Tag, and the registered "hotkey" user command clicks a button
 * by its 1-based number.
 */
using Common;
using Common.Settings;
using Common.WinForms;
using Crossfire.GameSettings;
using Crossfire.Managers;
using Crossfire.Properties;
using CrossfireCore.ServerInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.Hotkey
{
    [Export(typeof(GameWindowBase))]
    public partial class GameWindowHotkey : GameWindowBase
    {
        /// <summary>
        /// Name under which UserCommandHandler is registered and unregistered, and the command word
        /// it checks for.
        /// </summary>
        private const string HotkeyCommand = "hotkey";

        /// <summary>
        /// Holds the display page plus one page per button, exposed through SettingsPages;
        /// UnhookSettings detaches and clears them.
        /// </summary>
        List<SettingsPage> _SettingsPages = new List<SettingsPage>();
        /// <summary>
        /// Buttons in creation order, so a button's list position equals its ButtonIndex; both the
        /// settings handler and the user command index into it.
        /// </summary>
        List<ToolStripButton> _HotkeyButtons = new List<ToolStripButton>();

        GameSettingsHotkeyDisplay gsHotkeyDisplay;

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
        /// Buttons are numbered column by column, so index = col * rows + row: with 2 rows and 3
        /// columns, button 3 sits in column 1, row 1. Each button gets a settings page keyed
        /// "hotkeybutton" plus its index and shown as "Button" plus index + 1.
        /// </summary>
        private void AddHotkeys(int rows, int columns)
        {
            // Stops at design time so the designer creates no settings pages or buttons.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || this.DesignMode)
                return;

            int ButtonIndex = 0;

            // InitializeComponent sets the strip's LayoutStyle to Table, so LayoutSettings is a
            // TableLayoutSettings here.
            TableLayoutSettings ls = tsHotkey.LayoutSettings as TableLayoutSettings;
            ls.RowCount = rows;
            ls.RowStyles.Clear();

            ls.ColumnCount = columns;
            ls.ColumnStyles.Clear();

            for (int col = 0; col < columns; col++)
            {
                // Each column and row gets an equal Percent share, so the buttons split the strip
                // evenly.
                ls.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f));

                for (int row = 0; row < rows; row++)
                {
                    // Create the Page
                    GameSettingsHotkeyButton gsHotkeyButton = settingsManager.RequestSettingsPage<GameSettingsHotkeyButton>("hotkeybutton" + ButtonIndex.ToString(), null, string.Format("Button {0}", ButtonIndex + 1));
                    gsHotkeyButton.SettingChanged += Settings_SettingsChanged;
                    // ButtonIndex links this page to the button at the same position in
                    // _HotkeyButtons.
                    gsHotkeyButton.ButtonIndex = ButtonIndex;
                    this._SettingsPages.Add(gsHotkeyButton);

                    // Create the Tool Strip
                    ToolStripButton tsbHotkeyButton = new ToolStripButton()
                    {
                        Text = "Hotkey " + (ButtonIndex + 1).ToString(),
                        DisplayStyle = ToolStripItemDisplayStyle.ImageAndText,
                        Dock = DockStyle.Fill,
                        Margin = new Padding(1),
                        Checked = true,
                        Tag = ButtonIndex,
                    };
                    tsbHotkeyButton.Click += hotkey_Click;
                    tsHotkey.Items.Add(tsbHotkeyButton);
                    ls.SetCellPosition(tsbHotkeyButton, new TableLayoutPanelCellPosition(col, row));
                    ls.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f));
                    this._HotkeyButtons.Add(tsbHotkeyButton);

                    ButtonIndex++;
                }
            }
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
            // Lets typed or bound commands such as "hotkey 3" reach UserCommandHandler.
            gameInstance.UserCommandManager.RegisterUserCommand(HotkeyCommand, UserCommandHandler, "Triggers a Hotkey Command");
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
            gameInstance.UserCommandManager.UnregisterUserCommand(HotkeyCommand);
        }

        protected override void HookSettings(SettingsManager settingsManager)
        {
            this.gsHotkeyDisplay = settingsManager.RequestSettingsPage<GameSettingsHotkeyDisplay>("hotkeydisplay");
            this.gsHotkeyDisplay.SettingChanged += Settings_SettingsChanged;
            this._SettingsPages.Add(this.gsHotkeyDisplay);

            // The display page must be fetched first because its Rows and Columns size the grid.
            AddHotkeys(this.gsHotkeyDisplay.Rows, this.gsHotkeyDisplay.Columns);
        }

        protected override void UnhookSettings(SettingsManager settingsManager)
        {
            foreach (SettingsPage sp in this._SettingsPages)
                sp.SettingChanged -= Settings_SettingsChanged;

            this.gsHotkeyDisplay = null;

            this._SettingsPages.Clear();
        }

        private void hotkey_Click(object sender, EventArgs e)
        {
            ToolStripButton tsbHotkeyButton = sender as ToolStripButton;

            if (tsbHotkeyButton != null)
            {
                // Tag starts as the int index and becomes a string only when a HotkeyCommand
                // change stores one there, so until then the cast gives null and nothing is sent.
                string tCommand = tsbHotkeyButton.Tag as string;
                if (tCommand != null)
                    gameInstance.UserCommandManager.SendUserCommand(tCommand);
            }
        }

        private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            // Faces are requested once connected, only for buttons that have a nonzero face and no
            // image yet, so images already shown are not fetched again.
            if (e.Status == ConnectionStatuses.Connected)
            {
                foreach (GameSettingsHotkeyButton gsHotkeyButton in this._SettingsPages.OfType<GameSettingsHotkeyButton>())
                {
                    int ButtonIndex = gsHotkeyButton.ButtonIndex;
                    if (ButtonIndex >= 0 && ButtonIndex < _HotkeyButtons.Count)
                    {
                        ToolStripButton tsb = _HotkeyButtons[ButtonIndex];

                        if (tsb.Image == null && gsHotkeyButton.HotkeyFace != 0)
                        {
                            this.gameInstance.FaceManager.SetFace(gsHotkeyButton.HotkeyFace, face =>
                            {
                                // The face arrives through a callback, so the assignment is passed
                                // to the strip's UI thread.
                                tsHotkey.UIThread((MethodInvoker)delegate
                                {
                                    tsb.Image = face;
                                });
                            });
                        }
                    }
                }
            }
        }

        protected override void InterfaceSettingsChanged(GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
        {
            base.InterfaceSettingsChanged(InterfaceSettings, e);

            switch (e.SettingName)
            {
                case "Font":
                    foreach (ToolStripItem tsItem in tsHotkey.Items.OfType<ToolStripItem>())
                    {
                        tsItem.Font = InterfaceSettings.Font;
                    }
                    break;

                case "Theme":
                    this.DockPanel.Theme.ApplyTo(this.tsHotkey);
                    break;
            }
        }

        private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            // Look for ImageSize changed
            if (sender == gsHotkeyDisplay)
            {
                // ImageSize becomes a square ImageScalingSize, for example 32 gives 32x32, and
                // then the layout reruns.
                if (e.SettingName == "ImageSize")
                {
                    int _size = (int)gsHotkeyDisplay.ImageSize;
                    tsHotkey.ImageScalingSize = new Size(_size, _size);

                    tsHotkey.PerformLayout();

                    foreach (ToolStripItem toolstripItem in tsHotkey.Items.OfType<ToolStripItem>())
                    {
                        // Switching to None and back makes the property actually change, so each
                        // item rescales to the new size; assigning SizeToFit alone would match the
                        // current value.
                        toolstripItem.ImageScaling = ToolStripItemImageScaling.None;
                        toolstripItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    }
                }
            }

            if (sender is GameSettingsHotkeyButton)
            {
                GameSettingsHotkeyButton gsHotkeyButon = sender as GameSettingsHotkeyButton;

                int Index = gsHotkeyButon.ButtonIndex;
                if (Index >= 0 && Index < _HotkeyButtons.Count)
                {
                    ToolStripButton tsbHotkeyButton = _HotkeyButtons[Index];
                    switch (e.SettingName)
                    {
                        case "HotkeyCommand":
                            // The command goes into Tag for hotkey_Click and into the tooltip; the
                            // label shows "<command>" only while no custom text is set.
                            tsbHotkeyButton.Tag = gsHotkeyButon.HotkeyCommand;
                            tsbHotkeyButton.ToolTipText = gsHotkeyButon.HotkeyCommand;
                            if (string.IsNullOrWhiteSpace(gsHotkeyButon.HotkeyText))
                                tsbHotkeyButton.Text = string.Format("<{0}>", gsHotkeyButon.HotkeyCommand);
                            break;

                        case "HotkeyText":
                            // Blank or whitespace text falls back to the command in angle
                            // brackets, for example "<say hi>".
                            if (string.IsNullOrWhiteSpace(gsHotkeyButon.HotkeyText))
                                tsbHotkeyButton.Text = string.Format("<{0}>", gsHotkeyButon.HotkeyCommand);
                            else
                                tsbHotkeyButton.Text = gsHotkeyButon.HotkeyText;
                            break;

                        case "HotkeyFace":
                            // Clearing first means a zero face leaves no image, while a nonzero
                            // one appears once FaceManager returns it.
                            tsbHotkeyButton.Image = null;

                            if (gsHotkeyButon.HotkeyFace != 0)
                            {
                                this.gameInstance.FaceManager.SetFace(gsHotkeyButon.HotkeyFace, face =>
                                {
                                    tsHotkey.UIThread((MethodInvoker)delegate
                                    {
                                        tsbHotkeyButton.Image = face;
                                    });
                                });
                            }
                            break;
                    }
                }
            }
        }

        private void UserCommandHandler(string Command, string CommandParameters)
        {
            int idx;
            // Parameters should be the hotkey button number
            if (Command == HotkeyCommand && Int32.TryParse(CommandParameters, out idx))
            {
                // Users give 1-based numbers, so "hotkey 1" clicks button 0; out-of-range or
                // non-numeric parameters are ignored.
                idx--; // Convert to index as buttons are 0-based

                if (idx >= 0 && idx < _HotkeyButtons.Count)
                    _HotkeyButtons[idx].PerformClick();
            }
        }
    }
}
