/*
 * Shows incoming game messages as coloured RTF in a read-only log, with an optional command line
 * below it for typing commands. Settings pages are fetched in HookSettings and must be in place
 * before messages or zoom and toolbar events arrive. HookGameInstance wires message delivery, the
 * clearinfo user command and, for the first such window, the game's command-window slot. Each
 * message is filtered, coloured, prefixed, converted to RTF and then routed to this log, a popup,
 * or both. Zoom is two-way: toolbar buttons change the stored setting, which is then applied to
 * the log, and zoom done on the log is written back to the setting.
 */
using Common.Settings;
using Common.Utility;
using Common.WinForms;
using Crossfire.GameSettings;
using Crossfire.Managers;
using Crossfire.Utility;
using Crossfire.Utility.Forms;
using CrossfireCore.Managers;
using CrossfireCore.NewClient;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Crossfire.GameWindows.Messages
{
    public partial class GameWindowMessageBase : GameWindowBase, IGameWindowCommand
    {
        /// <summary>
        /// User command registered with the game's command manager while hooked; UserCommandHandler
        /// matches on this same constant, so both must stay in step.
        /// </summary>
        private const string UserCommandClearMessages = "clearinfo";
        /// <summary>
        /// Zoom bounds for the toolbar buttons. Each bound is checked against the current value
        /// before a step is taken, and the result is rounded to one decimal.
        /// </summary>
        private const float MinZoom = 0.6f;
        private const float MaxZoom = 2.0f;
        private const float ZoomStep = 0.2f;

        /// <summary>
        /// Stays false until the stored zoom has been applied to the log once. Until then,
        /// ContentsResized does not copy the log's zoom back into the settings, so the saved value
        /// is not overwritten at startup.
        /// </summary>
        private bool _SetInitialZoom;
        /// <summary>
        /// Set only while Settings_SettingsChanged pushes the stored zoom into the log. Any
        /// ContentsResized raised during that push is then not written back to the setting.
        /// </summary>
        private bool _SettingZoomViaProperty;

        /// <summary>
        /// An empty or null list accepts every message type. Otherwise only the listed types are
        /// shown.
        /// </summary>
        public List<MsgTypes> MessageFilters { get; set; } = new List<MsgTypes>();

        private GameSettingsMessageWindow gsMessageWindow;
        private GameSettingsNDIColours gsNDIColours;

        public GameWindowMessageBase() : base()
        {
            InitializeComponent();

            // Mouse-wheel scrolling and Ctrl+wheel zoom go through rtbMessages_MouseWheel rather
            // than the control's own scrolling.
            rtbMessages.MouseWheel += rtbMessages_MouseWheel;
        }

        /// <summary>
        /// The first message window hooked to a game instance becomes its CommandWindow, and later
        /// ones leave it alone.
        /// </summary>
        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.MessageManager.Message += MessageManager_Message;

            gameInstance.UserCommandManager.RegisterUserCommand(UserCommandClearMessages, UserCommandHandler, "Clears the message window");

            if (gameInstance.CommandWindow == null)
            {
                gameInstance.CommandWindow = this;
            }
        }

        /// <summary>
        /// Clears CommandWindow only if this window holds it, so unhooking a secondary window
        /// leaves the primary's slot intact.
        /// </summary>
        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.MessageManager.Message -= MessageManager_Message;

            gameInstance.UserCommandManager.UnregisterUserCommand(UserCommandClearMessages);

            if (gameInstance.CommandWindow == this)
            {
                gameInstance.CommandWindow = null;
            }
        }

        #region Window Overrides
        public override Image ToolMenuImage => Properties.Resources.Text_16x;
        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;
        #endregion

        #region GameWindowBase Overrides
        /// <summary>
        /// These controls keep their own keyboard input, so typing in the command box and repeat
        /// counter is not treated as game keys.
        /// </summary>
        public override IEnumerable<Control> DefaultKeyboardHandling => new Control[] { txtMessage, udRepeat };

        /// <summary>
        /// Kept false because the interface font is applied by hand: txtMessage gets it in
        /// InterfaceSettingsChanged, and log text carries only the font name inside each RTF
        /// message.
        /// </summary>
        protected override bool AutoSetInterfaceFont => false;

        protected override IEnumerable<KeyValuePair<string, IEnumerable<string>>> GameWindowActionGroupCommands => new KeyValuePair<string, IEnumerable<string>>[]
        {
            new KeyValuePair<string, IEnumerable<string>>("Party", new[] { "party_rejoin", "party", "party who", "party list", "party join {0}", "party form {0}", "party passwd {0}", "party say {0}", "party leave", "help party" }),
            new KeyValuePair<string, IEnumerable<string>>("Help", new[] { "help", "help topics", "help commands" }),
        };

        protected override IEnumerable<string> GameWindowActionCommands => new[]
        {
            "afk", "language", "listen {0}", "help listen"
        };

        /// <summary>
        /// Returns gsMessageWindow, which is null until HookSettings has run.
        /// </summary>
        protected override IEnumerable<SettingsPage> SettingsPages => new SettingsPage[]
        {
            gsMessageWindow
        };

        /// <summary>
        /// The command panel starts hidden in the designer, so a window has no command line until
        /// this is set to true.
        /// </summary>
        protected bool ShowCommandWindow
        {
            get { return panelCommand.Visible; }
            set { panelCommand.Visible = value; }
        }

        /// <summary>
        /// Only when true are books, cards, paper, monuments and some signs routed by their own
        /// location settings. Otherwise every message that passes the filter goes to this log.
        /// </summary>
        protected bool PrimaryMessageWindow { get; set; }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Order is filter, colour, type prefix, timestamp, RTF conversion, routing. The timestamp
        /// is added last, so it ends up in front. With both prefixes on, text "Hi" becomes
        /// "12:00:05 [Type:Sub] Hi".
        /// </summary>
        private void MessageManager_Message(object sender, MessageInfo e)
        {
            if (MessageFilters != null && MessageFilters.Count > 0)
            {
                if (!MessageFilters.Contains(e.MessageType))
                {
                    return;
                }
            }

            Color c;

            // Maps the server's colour code to the user's configured colour. Any code not listed
            // falls back to the black setting.
            switch (e.Colour)
            {
                case NewDrawInfo.Gold:
                    c = gsNDIColours.NDI_Gold;
                    break;
                case NewDrawInfo.Black:
                    c = gsNDIColours.NDI_Black;
                    break;
                case NewDrawInfo.Blue:
                    c = gsNDIColours.NDI_Blue;
                    break;
                case NewDrawInfo.Brown:
                    c = gsNDIColours.NDI_Brown;
                    break;
                case NewDrawInfo.DarkOrange:
                    c = gsNDIColours.NDI_DarkOrange;
                    break;
                case NewDrawInfo.Green:
                    c = gsNDIColours.NDI_Green;
                    break;
                case NewDrawInfo.Grey:
                    c = gsNDIColours.NDI_Grey;
                    break;
                case NewDrawInfo.LightGreen:
                    c = gsNDIColours.NDI_LightGreen;
                    break;
                case NewDrawInfo.Navy:
                    c = gsNDIColours.NDI_Navy;
                    break;
                case NewDrawInfo.Orange:
                    c = gsNDIColours.NDI_Orange;
                    break;
                case NewDrawInfo.Red:
                    c = gsNDIColours.NDI_Red;
                    break;
                case NewDrawInfo.Tan:
                    c = gsNDIColours.NDI_Tan;
                    break;
                case NewDrawInfo.White:
                    c = gsNDIColours.NDI_White;
                    break;
                default:
                    c = gsNDIColours.NDI_Black;
                    break;
            }

            var sMessage = e.Message;

            if (gsMessageWindow.ShowMessageTypes)
            {
                if (gsMessageWindow.ShowMessageSubTypes)
                {
                    sMessage = string.Format("[{0}:{1}] {2}", e.MessageType.GetDescription(), MessageManager.GetMessageSubType(e.MessageType, e.SubType), sMessage);
                }
                else
                {
                    sMessage = string.Format("[{0}] {1}", e.MessageType.GetDescription(), sMessage);
                }
            }

            if (gsMessageWindow.ShowTimeStamps)
            {
                sMessage = string.Format("{0} {1}", DateTime.Now.ToString("HH:mm:ss"), sMessage);
            }

            // Only the interface font's name goes into the RTF. Size is governed by the log's zoom
            // factor.
            var message = TextFormat.FormatToRtf(sMessage, c, gsInterface.Font.Name);

            // Starts as the log itself, so any type not singled out below, and every type in a
            // non-primary window, ends up here.
            MessageLocations msgLocation = MessageLocations.MessagesWindow;

            if (PrimaryMessageWindow)
            {
                switch (e.MessageType)
                {
                    case MsgTypes.Book:
                        msgLocation = gsMessageWindow.MessageLocationBooks;
                        break;
                    case MsgTypes.Card:
                        msgLocation = gsMessageWindow.MessageLocationCards;
                        break;
                    case MsgTypes.Paper:
                        msgLocation = gsMessageWindow.MessageLocationPaper;
                        break;
                    case MsgTypes.Monument:
                        msgLocation = gsMessageWindow.MessageLocationMonuments;
                        break;
                    case MsgTypes.Sign:
                        // Only the four listed sign subtypes follow the signs setting. MagicMouth
                        // and any other subtype keep the default log location.
                        switch ((MsgSubTypeSign)e.SubType)
                        {
                            case MsgSubTypeSign.ReadableSignLetter:
                            case MsgSubTypeSign.SignComment:
                            case MsgSubTypeSign.Signboard:
                            case MsgSubTypeSign.TownSign:
                                msgLocation = gsMessageWindow.MessageLocationSigns;
                                break;
                            // Drop down
                            case MsgSubTypeSign.MagicMouth:
                                break;
                        }
                        break;
                }
            }

            // MessageLocations is a flag set, so a location may name both the log and a popup, and
            // the message then goes to both.
            if (msgLocation.HasFlag(MessageLocations.MessagesWindow))
            {
                rtbMessages.UIThread(() =>
                {
                    // A separator line is added only when the log already has text, so the first
                    // message does not start with a blank line.
                    if (rtbMessages.TextLength > 0)
                    {
                        // Appending RTF seems to undo the existing new line.
                        // So we insert a new line before appending new RTF messages.
                        rtbMessages.AppendText(Environment.NewLine);
                    }

                    rtbMessages.AppendRtf(message);
                });
            }

            // The popup shows the same RTF as the log, titled with the message type's description.
            if (msgLocation.HasFlag(MessageLocations.PopupMessage))
            {
                this.UIThread(
                () =>
                {
                    FormFormattedMessageBox.ShowRtf(this, message, e.MessageType.GetDescription());
                });
            }
        }

        /// <summary>
        /// Only clearinfo is handled here; other commands fall through without effect.
        /// </summary>
        private void UserCommandHandler(string Command, string CommandParameters)
        {
            switch (Command)
            {
                case UserCommandClearMessages:
                    ClearClientMessages();
                    break;
            }
        }

        /// <summary>
        /// Handled=true suppresses the control's default wheel behaviour. With Ctrl held and zoom
        /// allowed, the event is left unhandled so the RichTextBox zooms itself, and
        /// ContentsResized then saves the new zoom.
        /// </summary>
        private void rtbMessages_MouseWheel(object sender, MouseEventArgs e)
        {
            if (sender is RichTextBox rtb)
            {
                if (e is HandledMouseEventArgs he)
                {
                    if (ModifierKeys.HasFlag(Keys.Control))
                    {
                        // let the control event go through if we aren't handling CTRL + MouseWheel
                        if (gsMessageWindow.MouseWheelZoom == false)
                        {
                            // Suppress since we aren't handling it
                            he.Handled = true;
                        }

                        return;
                    }

                    // Suppress since we are handling it
                    he.Handled = true;

                    if (e.Delta == 0)
                    {
                        // No movement, strange as it is a mouse wheel event
                        return;
                    }

                    // Calculate number of lines in current view
                    int firstCharIndex = rtb.GetCharIndexFromPosition(new Point(1, 1));
                    int firstLineNumber = rtb.GetLineFromCharIndex(firstCharIndex);

                    int lastCharIndex = rtb.GetCharIndexFromPosition(new Point(1, rtb.Height - 1));
                    int lastLineNumber = rtb.GetLineFromCharIndex(lastCharIndex);

                    int numLines = lastLineNumber - firstLineNumber;

                    int scrollAmount;

                    // With numLines 20: SinglePage scrolls 20, HalfPage 10, ThirdPage 6 and
                    // QuarterPage 5. Default uses the Windows wheel-lines setting.
                    switch (gsMessageWindow.MouseWheelScrollAmount)
                    {
                        case MouseScrollWheelAmounts.Disabled:
                            return;
                        case MouseScrollWheelAmounts.SinglePage:
                            scrollAmount = numLines;
                            break;
                        case MouseScrollWheelAmounts.HalfPage:
                            scrollAmount = numLines / 2;
                            break;
                        case MouseScrollWheelAmounts.ThirdPage:
                            scrollAmount = numLines / 3;
                            break;
                        case MouseScrollWheelAmounts.QuarterPage:
                            scrollAmount = numLines / 4;
                            break;
                        case MouseScrollWheelAmounts.Default:
                        default:
                            scrollAmount = SystemInformation.MouseWheelScrollLines;
                            break;
                    }

                    // Windows reports a negative wheel-lines value when set to scroll a page at a
                    // time.
                    if (scrollAmount < 0)
                    {
                        // Scroll the whole page if system setting is < 0
                        scrollAmount = numLines;
                    }

                    // Keeps at least one line of movement. For example, with numLines 2,
                    // QuarterPage gives 0, which becomes 1.
                    if (scrollAmount <= 0)
                    {
                        scrollAmount = 1;
                    }
                    
                    // Scroll up or down
                    if (e.Delta > 0)
                    {
                        // Scrolls one line per WM_VSCROLL message, repeated scrollAmount times, so
                        // the step is counted in text lines rather than pixels.
                        for (int i = 0; i < scrollAmount; i++)
                        {
                            NativeMethods.SendMessage(rtb.Handle, NativeMethods.WM_VSCROLL, (IntPtr)NativeMethods.SB_LINEUP, IntPtr.Zero);
                        }
                    }
                    else if (e.Delta < 0)
                    {
                        for (int i = 0; i < scrollAmount; i++)
                        {
                            NativeMethods.SendMessage(rtb.Handle, NativeMethods.WM_VSCROLL, (IntPtr)NativeMethods.SB_LINEDOWN, IntPtr.Zero);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keys not listed hit the default return and stay unhandled, so ordinary typing reaches
        /// the text box. Listed keys are swallowed at the end.
        /// </summary>
        private void txtMessage_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    txtMessage.Text = string.Empty;
                    gameInstance.Refocus();
                    break;

                case Keys.Return:
                    // Blank or whitespace-only input is neither echoed nor sent, and the box keeps
                    // its text, but focus still returns to the game.
                    var s = txtMessage.Text;

                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        if (gsMessageWindow.LocalEcho)
                        {
                            // The local echo goes through the message manager, so it comes back
                            // into this log like any other message, prefixed with "# ".
                            gameInstance.MessageManager.AddClientMessage("# " + s, MsgSubTypeClient.Notice);
                        }

                        gameInstance.UserCommandManager.SendUserCommand(s);

                        txtMessage.Text = string.Empty;
                    }

                    gameInstance.Refocus();
                    break;

                case Keys.Up:
                    // Up and Down step the repeat counter, which is hidden by default, instead of
                    // moving the caret.
                    udRepeat.UpButton();
                    break;

                case Keys.Down:
                    udRepeat.DownButton();
                    break;

                // Tab, including Shift+Tab since KeyCode ignores modifiers, is swallowed without
                // action.
                case Keys.Tab:
                    break;

                default:
                    return;
            }

            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        private void txtMessage_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Marking Tab and Shift+Tab as input keys keeps them from moving focus, so they reach
            // txtMessage_KeyDown, where they are swallowed.
            if (e.KeyData == Keys.Tab || e.KeyData == (Keys.Shift | Keys.Tab))
            {
                e.IsInputKey = true;
            }
        }
        #endregion

        public void ClearClientMessages()
        {
            rtbMessages.UIThread(() =>
            {
                rtbMessages.Clear();
            });
        }

        /// <summary>
        /// Returns the selected text if there is any, otherwise the whole log. The result is empty
        /// only when the log is empty.
        /// </summary>
        public string GetClientMessages()
        {
            string txt = string.Empty;

            txt = rtbMessages.SelectedText;

            if (string.IsNullOrEmpty(txt))
            {
                txt = rtbMessages.Text;
            }

            return txt;
        }

        /// <summary>
        /// A null command is ignored. Otherwise the text is set or appended, the caret goes to the
        /// end, and the window is shown with focus in the command box.
        /// </summary>
        public void SetCommandText(string Command, bool Append)
        {
            if (Command == null)
            {
                return;
            }

            txtMessage.UIThread(() =>
            {
                if (Append)
                {
                    txtMessage.Text += Command;
                }
                else
                {
                    txtMessage.Text = Command;
                }

                txtMessage.SelectionStart = txtMessage.TextLength;
                txtMessage.Focus();

                Show();
            });
        }

        private void tsbClearMessages_Click(object sender, EventArgs e)
        {
            ClearClientMessages();
        }

        private void tsbCopyMessages_Click(object sender, EventArgs e)
        {
            string txt = GetClientMessages();

            // Clipboard.SetText rejects empty text, so an empty log copies nothing.
            if (!string.IsNullOrEmpty(txt))
            {
                Clipboard.SetText(txt);
            }
        }

        /// <summary>
        /// Writes zoom changes made on the log itself, such as Ctrl+wheel, back to the setting. The
        /// comparison avoids raising a setting change when the values already match.
        /// </summary>
        private void rtbMessages_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            if (!_SetInitialZoom || _SettingZoomViaProperty)
            {
                return;
            }

            if (gsMessageWindow.ZoomFactor != rtbMessages.ZoomFactor)
            {
                gsMessageWindow.ZoomFactor = rtbMessages.ZoomFactor;
            }
        }

        /// <summary>
        /// Changes only the setting; Settings_SettingsChanged then applies it to the log. For
        /// example, 1.0 becomes 1.2, and rounding trims float drift such as 1.4000001 to 1.4.
        /// </summary>
        private void tsbZoomIn_Click(object sender, EventArgs e)
        {
            if (gsMessageWindow.ZoomFactor < MaxZoom)
            {
                gsMessageWindow.ZoomFactor = (float)Math.Round(gsMessageWindow.ZoomFactor + ZoomStep, 1);
            }
        }

        private void tsbZoomOut_Click(object sender, EventArgs e)
        {
            if (gsMessageWindow.ZoomFactor > MinZoom)
            {
                gsMessageWindow.ZoomFactor = (float)Math.Round(gsMessageWindow.ZoomFactor - ZoomStep, 1);
            }
        }

        #region Settings Handling
        /// <summary>
        /// Both pages share one handler, but it acts only on message-window settings. Colour
        /// settings are read each time a message arrives, so a changed colour applies to later
        /// messages only.
        /// </summary>
        protected override void HookSettings(SettingsManager settingsManager)
        {
            gsMessageWindow = settingsManager.RequestSettingsPage<GameSettingsMessageWindow>("messagewindow");
            gsMessageWindow.SettingChanged += Settings_SettingsChanged;

            gsNDIColours = settingsManager.RequestSettingsPage<GameSettingsNDIColours>("ndicolours");
            gsNDIColours.SettingChanged += Settings_SettingsChanged;
        }

        protected override void UnhookSettings(SettingsManager settingsManager)
        {
            gsMessageWindow.SettingChanged -= Settings_SettingsChanged;
            gsMessageWindow = null;

            gsNDIColours.SettingChanged -= Settings_SettingsChanged;
            gsNDIColours = null;
        }

        /// <summary>
        /// The base handler runs first. Foreground colour goes only to the command box, because log
        /// text carries its colour inside each RTF message.
        /// </summary>
        protected override void InterfaceSettingsChanged(GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
        {
            base.InterfaceSettingsChanged(InterfaceSettings, e);

            switch (e.SettingName)
            {
                case nameof(InterfaceSettings.BackgroundColour):
                    rtbMessages.BackColor = gsInterface.BackgroundColour;
                    txtMessage.BackColor = gsInterface.BackgroundColour;
                    break;

                case nameof(InterfaceSettings.ForegroundColour):
                    txtMessage.ForeColor = gsInterface.ForegroundColour;
                    break;

                case nameof(InterfaceSettings.Font):
                    txtMessage.Font = gsInterface.Font;
                    break;

                // The theme is re-applied to the toolbar and context menu so they match the
                // docking theme.
                case nameof(InterfaceSettings.Theme):
                    DockPanel.Theme.ApplyTo(toolStrip1);
                    DockPanel.Theme.ApplyTo(cmsActions);
                    break;
            }
        }
        private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            if (sender == gsMessageWindow)
            {
                switch (e.SettingName)
                {
                    case nameof(GameSettingsMessageWindow.ShowToolBar):
                        toolStrip1.Visible = gsMessageWindow.ShowToolBar;
                        break;

                    case nameof(GameSettingsMessageWindow.ZoomFactor):
                        // The flag brackets the assignment so that resizing caused by it is not
                        // echoed back. Only after this first application does ContentsResized
                        // start saving user zoom.
                        _SettingZoomViaProperty = true;
                        rtbMessages.ZoomFactor = gsMessageWindow.ZoomFactor;
                        _SettingZoomViaProperty = false;
                        _SetInitialZoom = true;
                        break;

                    case nameof(GameSettingsMessageWindow.Location):
                        // The stored location is cast straight to DockStyle. SendToBack puts the
                        // toolbar first in WinForms docking order, so it takes the outer edge
                        // before the log and command panel fill the rest.
                        toolStrip1.Dock = (DockStyle)gsMessageWindow.Location;
                        toolStrip1.SendToBack();
                        break;

                    case nameof(GameSettingsMessageWindow.DisplayStyle):
                        // Every toolbar item, separators included, gets the configured display
                        // style.
                        var items = from ToolStripItem t in toolStrip1.Items
                                    select t;

                        foreach (var t in items)
                        {
                            t.DisplayStyle = (ToolStripItemDisplayStyle)gsMessageWindow.DisplayStyle;
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
