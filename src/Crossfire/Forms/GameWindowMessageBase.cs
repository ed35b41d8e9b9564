/*
 * A dockable window that shows game messages in a read-only rich text box and can host a one-line
 * command box for typing user commands. Hooking a game instance subscribes to its message and
 * user-command events, and the window claims the shared command-window slot if that slot is free.
 * Unhooking undoes both. HookSettings must run before any message arrives, because the message
 * handler reads both the message-window page and the colour page. Each message is filtered by
 * type, given a colour, optionally prefixed with its type and a timestamp, and then appended on
 * the UI thread as RTF.
 */
using Common;
using Common.Settings;
using Common.Utility;
using Common.WinForms;
using Crossfire.GameSettings;
using Crossfire.Managers;
using CrossfireCore.NewClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Crossfire.Forms
{
    public class GameWindowMessageBase : GameWindowBase, IGameWindowCommand
    {
        /// <summary>
        /// Matched as a case-insensitive prefix, so "ClearInfo" and any longer command that starts
        /// with "clearinfo" also clear the window.
        /// </summary>
        const string UserCommand = "clearinfo";

        /// <summary>
        /// Stays false until the saved zoom setting has been applied once. Until then,
        /// ContentsResized does not copy the box's starting zoom of 1 back over the saved value.
        /// </summary>
        bool _SetInitialZoom;

        public GameWindowMessageBase()
        {
            InitializeComponent();
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.MessageManager.Message += MessageManager_Message;
            gameInstance.UserCommandManager.OnUserCommand += UserCommandManager_OnUserCommand;
            // Only the first hooked window takes the command-window slot; later instances leave it
            // alone.
            if(gameInstance.CommandWindow == null)
                gameInstance.CommandWindow = this;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.MessageManager.Message -= MessageManager_Message;
            gameInstance.UserCommandManager.OnUserCommand -= UserCommandManager_OnUserCommand;
            // The slot is cleared only if this window holds it, so unhooking a second window keeps
            // the first one active.
            if(gameInstance.CommandWindow == this)
                gameInstance.CommandWindow = null;
        }

        public override Image ToolMenuImage => Properties.Resources.Text_16x;

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;

        public override IEnumerable<Control> DefaultKeyboardHandling => new Control[] { txtMessage, udRepeat };

        /// <summary>
        /// When the list is empty or null, every message type is shown; otherwise only the listed
        /// types are shown.
        /// </summary>
        public List<MsgTypes> MessageFilters { get; set; } = new List<MsgTypes>();
        GameSettingsMessageWindow gsMessageWindow;
        GameSettingsNDIColours gsNDIColours;

        /// <summary>
        /// Turns off the base class's automatic font handling. The font goes to txtMessage in
        /// InterfaceSettingsChanged, and its name goes into each appended message's RTF.
        /// </summary>
        protected override bool AutoSetInterfaceFont { get => false; }

        /// <summary>
        /// Each key is a group label. Entries that contain {0} are format templates with one
        /// placeholder.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, IEnumerable<string>>> GameWindowActionGroupCommands => new KeyValuePair<string, IEnumerable<string>>[]
        {
            new KeyValuePair<string, IEnumerable<string>>(
                "Party", new string[]{
                    "party_rejoin",
                    "party",
                    "party who",
                    "party list",
                    "party join {0}",
                    "party form {0}",
                    "party passwd {0}",
                    "party say {0}",
                    "party leave",
                    "help party"
                }
            ),
            new KeyValuePair<string, IEnumerable<string>>(
                "Help", new string[]{
                    "help",
                    "help topics",
                    "help commands"
                }
            )
        };

        protected override IEnumerable<string> GameWindowActionCommands => new string[]{
            "afk",
            "language",
            "listen {0}",
            "help listen"
        };

        protected override IEnumerable<SettingsPage> SettingsPages => new SettingsPage[]
        {
            gsMessageWindow
        };

        /// <summary>
        /// The panel starts hidden in the designer, so the command box appears only after this is
        /// set to true.
        /// </summary>
        public bool ShowCommandWindow
        {
            get => panelCommand.Visible;
            set => panelCommand.Visible = value;
        }

        void MessageManager_Message(object sender, MessageInfo e)
        {
            if (MessageFilters != null && MessageFilters.Count > 0)
                if (!MessageFilters.Contains(e.MessageType))
                    return;

            Color c;
            // Each NewDrawInfo value is looked up in the colour settings page, and any value not
            // listed falls back to the black setting. The colour is fixed when the message
            // arrives, so later colour changes affect only new messages.
            switch (e.Colour)
            {
                case NewDrawInfo.Black: c = gsNDIColours.NDI_Black; break;
                case NewDrawInfo.White: c = gsNDIColours.NDI_White; break;
                case NewDrawInfo.Navy: c = gsNDIColours.NDI_Navy; break;
                case NewDrawInfo.Red: c = gsNDIColours.NDI_Red; break;
                case NewDrawInfo.Orange: c = gsNDIColours.NDI_Orange; break;
                case NewDrawInfo.Blue: c = gsNDIColours.NDI_Blue; break;
                case NewDrawInfo.DarkOrange: c = gsNDIColours.NDI_DarkOrange; break;
                case NewDrawInfo.Green: c = gsNDIColours.NDI_Green; break;
                case NewDrawInfo.LightGreen: c = gsNDIColours.NDI_LightGreen; break;
                case NewDrawInfo.Grey: c = gsNDIColours.NDI_Grey; break;
                case NewDrawInfo.Brown: c = gsNDIColours.NDI_Brown; break;
                case NewDrawInfo.Gold: c = gsNDIColours.NDI_Gold; break;
                case NewDrawInfo.Tan: c = gsNDIColours.NDI_Tan; break;
                default: c = gsNDIColours.NDI_Black; break;
            }

            rtbMessages.UIThread(new MethodInvoker(() =>
            {
                // The newline goes before each message except the first, so the box never ends
                // with an empty line.
                if (rtbMessages.TextLength > 0)
                    rtbMessages.AppendText(Environment.NewLine);

                var m = e.Message;

                // A subtype is shown only when types are shown. The timestamp is added after the
                // type tag and goes in front of it, giving for example "14:05:09 [Type:Sub] text".
                if (gsMessageWindow.ShowMessageTypes)
                {
                    if (gsMessageWindow.ShowMessageSubTypes)
                        m = $"[{e.MessageType.GetDescription()}:{MessageManager.GetMessageSubType(e.MessageType, e.SubType)}] {m}";
                    else
                        m = $"[{e.MessageType.GetDescription()}] {m}";
                }

                if (gsMessageWindow.ShowTimeStamps)
                    m = $"{DateTime.Now.ToString("HH:mm:ss")} {m}";

                    rtbMessages.AppendRtf(TextFormat.FormatToRtf(m, c, gsInterface.Font.Name));
            }));
        }

        /// <summary>
        /// Any command that matches is handled here: the window is cleared and the event is marked
        /// cancelled.
        /// </summary>
        void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            if (e.Command.ToLower().StartsWith(UserCommand.ToLower()))
            {
                ClearClientMessages();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Return sends non-blank text, echoing it first with a "# " prefix when local echo is on,
        /// and then empties the box; blank text only refocuses. Escape discards the text. Up and
        /// Down step udRepeat. Tab is swallowed. Other keys return early so the text box handles
        /// them normally; the handled keys are suppressed so they insert no character.
        /// </summary>
        void txtMessage_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    var s = txtMessage.Text;

                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        if (gsMessageWindow.LocalEcho)
                            gameInstance.MessageManager.AddClientMessage("# " + s, MsgSubTypeClient.Notice);
                        gameInstance.UserCommandManager.SendUserCommand(s);
                        txtMessage.Text = string.Empty;
                    }
                    gameInstance.Refocus();
                    break;
                case Keys.Escape:
                    txtMessage.Text = string.Empty;
                    gameInstance.Refocus();
                    break;
                case Keys.Up:
                    udRepeat.UpButton();
                    break;
                case Keys.Down:
                    udRepeat.DownButton();
                    break;
                case Keys.Tab:
                    break;
                default:
                    return;
            }
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        void txtMessage_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Tab and Shift+Tab are marked as input keys so they reach KeyDown, where they are
            // swallowed, instead of moving focus away.
            if (e.KeyData == Keys.Tab || e.KeyData == (Keys.Shift | Keys.Tab))
                e.IsInputKey = true;
        }

        public void ClearClientMessages()
        {
            rtbMessages.UIThread(new MethodInvoker(() =>
            {
                // The zoom is saved before Clear and restored afterwards. Passing through 1 first
                // means the restore is a real change even when the saved value equals the current
                // property value.
                var b = rtbMessages.ZoomFactor;
                rtbMessages.Clear();
                rtbMessages.ZoomFactor = 1f;
                rtbMessages.ZoomFactor = b;
            }));
        }

        public string GetClientMessages()
        {
            string s = string.Empty;
            // If there is a selection, only it is returned; otherwise all text is returned. An
            // empty box gives an empty string.
            s = rtbMessages.SelectedText;
            if (string.IsNullOrEmpty(s))
                s = rtbMessages.Text;

            return s;
        }

        /// <summary>
        /// A null command is ignored. The caret is moved to the end, and both the text box and its
        /// form get focus, so typing continues after the inserted text.
        /// </summary>
        public void SetCommandText(string Command, bool Append)
        {
            if (Command == null)
                return;

            txtMessage.UIThread(new MethodInvoker(() =>
            {
                if (Append)
                    txtMessage.Text += Command;
                else
                    txtMessage.Text = Command;

                txtMessage.SelectionStart = txtMessage.TextLength;

                txtMessage.Focus();
                txtMessage.FindForm().Focus();
            }));
        }

        private void tsbClearMessages_Click(object sender, EventArgs e)
        {
            ClearClientMessages();
        }

        private void tsbCopyMessages_Click(object sender, EventArgs e)
        {
            var m = GetClientMessages();
            if (!string.IsNullOrEmpty(m))
                Clipboard.SetText(m);
        }

        private void rtbMessages_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            // Once the initial zoom is set, any zoom the box reports on a resize is written back
            // to settings, if it differs, so that it persists.
            if (_SetInitialZoom)
            {
                if (gsMessageWindow.ZoomFactor != rtbMessages.ZoomFactor)
                    gsMessageWindow.ZoomFactor = rtbMessages.ZoomFactor;
            }
        }

        private void tsbZoomIn_Click(object sender, EventArgs e)
        {
            // Steps of 0.2 are rounded to one decimal to keep float drift out of the stored value.
            // Starting from 1.0, the zoom goes 1.2, 1.4, 1.6, 1.8, 2.0 and then stops, because 2.0
            // is not less than 2.
            if (rtbMessages.ZoomFactor < 2f)
            {
                rtbMessages.ZoomFactor = (float)Math.Round(rtbMessages.ZoomFactor + 0.2f, 1);
                gsMessageWindow.ZoomFactor = rtbMessages.ZoomFactor;
            }
        }

        private void tsbZoomOut_Click(object sender, EventArgs e)
        {
            // Starting from 1.0, the zoom goes 0.8, 0.6 and then stops, because 0.6 is not greater
            // than 0.6.
            if (rtbMessages.ZoomFactor > 0.6f)
            {
                rtbMessages.ZoomFactor = (float)Math.Round(rtbMessages.ZoomFactor - 0.2f, 1);
                gsMessageWindow.ZoomFactor = rtbMessages.ZoomFactor;
            }
        }

        protected override void HookSettings(Common.Settings.SettingsManager settingsManager)
        {
            // Both pages are looked up by name and share one change handler, which tells them
            // apart by sender.
            gsMessageWindow = settingsManager.RequestSettingsPage<GameSettingsMessageWindow>("messagewindow", null, null);
            gsMessageWindow.SettingChanged += Settings_SettingsChanged;

            gsNDIColours = settingsManager.RequestSettingsPage<GameSettingsNDIColours>("ndicolours", null, null);
            gsNDIColours.SettingChanged += Settings_SettingsChanged;
        }

        protected override void UnhookSettings(Common.Settings.SettingsManager settingsManager)
        {
            // The handler is detached before each reference is dropped, so the pages no longer
            // call into this window.
            gsMessageWindow.SettingChanged -= Settings_SettingsChanged;
            gsMessageWindow = null;

            gsNDIColours.SettingChanged -= Settings_SettingsChanged;
            gsNDIColours = null;
        }

        protected override void InterfaceSettingsChanged(GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
        {
            base.InterfaceSettingsChanged(InterfaceSettings, e);

            switch (e.SettingName)
            {
                // The background goes to both boxes. The foreground goes only to the command box,
                // because each message carries its own RTF colour.
                case nameof(gsInterface.BackgroundColour):
                    rtbMessages.BackColor = gsInterface.BackgroundColour;
                    txtMessage.BackColor = gsInterface.BackgroundColour;
                    break;
                case nameof(gsInterface.ForegroundColour):
                    txtMessage.ForeColor = gsInterface.ForegroundColour;
                    break;
                case nameof(gsInterface.Font):
                    txtMessage.Font = gsInterface.Font;
                    break;
                case nameof(gsInterface.Theme):
                    // Theme changes are reapplied to the toolbar and the context menu by hand,
                    // because these strips do not pick up the dock panel theme on their own here.
                    DockPanel.Theme.ApplyTo(toolStrip1);
                    DockPanel.Theme.ApplyTo(cmsActions);
                    break;
            }
        }

        void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            // Changes from the colour page are ignored here; they only affect messages that arrive
            // later.
            if (sender == gsMessageWindow)
            {
                switch (e.SettingName)
                {
                    case nameof(gsMessageWindow.ShowToolBar):
                        toolStrip1.Visible = gsMessageWindow.ShowToolBar;
                        break;
                    case nameof(gsMessageWindow.ZoomFactor):
                        rtbMessages.ZoomFactor = gsMessageWindow.ZoomFactor;
                        // Setting the flag here lets ContentsResized start writing zoom changes
                        // back to settings.
                        _SetInitialZoom = true;
                        break;
                    case nameof(gsMessageWindow.Location):
                        // The stored location is cast directly to DockStyle. SendToBack makes
                        // WinForms dock the toolbar first, so it takes the chosen edge before the
                        // command panel and the message box fill the rest.
                        toolStrip1.Dock = (DockStyle)gsMessageWindow.Location;
                        toolStrip1.SendToBack();
                        break;
                    case nameof(gsMessageWindow.DisplayStyle):
                        // The style is applied to every toolbar item, separators included.
                        foreach (var t in toolStrip1.Items.OfType<ToolStripItem>())
                            t.DisplayStyle = (ToolStripItemDisplayStyle)gsMessageWindow.DisplayStyle;
                        break;
                }
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container, which owns the context menu, before the base class
        /// disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.panelCommand = new System.Windows.Forms.Panel();
            this.udRepeat = new System.Windows.Forms.NumericUpDown();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbClearMessages = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCopyMessages = new System.Windows.Forms.ToolStripButton();
            this.rtbMessages = new System.Windows.Forms.RichTextBox();
            this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udRepeat)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.cmsActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtMessage
            // 
            this.txtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMessage.Location = new System.Drawing.Point(0, 0);
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(312, 20);
            this.txtMessage.TabIndex = 30;
            this.txtMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMessage_KeyDown);
            this.txtMessage.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtMessage_PreviewKeyDown);
            // 
            // panelCommand
            // 
            this.panelCommand.Controls.Add(this.udRepeat);
            this.panelCommand.Controls.Add(this.txtMessage);
            this.panelCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelCommand.Location = new System.Drawing.Point(25, 137);
            this.panelCommand.Margin = new System.Windows.Forms.Padding(2);
            this.panelCommand.Name = "panelCommand";
            this.panelCommand.Size = new System.Drawing.Size(312, 21);
            this.panelCommand.TabIndex = 31;
            this.panelCommand.Visible = false;
            // 
            // udRepeat
            // 
            this.udRepeat.Dock = System.Windows.Forms.DockStyle.Right;
            this.udRepeat.Location = new System.Drawing.Point(256, 0);
            this.udRepeat.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.udRepeat.Name = "udRepeat";
            this.udRepeat.Size = new System.Drawing.Size(56, 20);
            this.udRepeat.TabIndex = 31;
            this.udRepeat.Visible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbClearMessages,
            this.toolStripSeparator2,
            this.tsbZoomIn,
            this.tsbZoomOut,
            this.toolStripSeparator1,
            this.tsbCopyMessages});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(1);
            this.toolStrip1.Size = new System.Drawing.Size(25, 158);
            this.toolStrip1.TabIndex = 32;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbClearMessages
            // 
            this.tsbClearMessages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClearMessages.Image = global::Crossfire.Properties.Resources.ClearCollection_16x;
            this.tsbClearMessages.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClearMessages.Name = "tsbClearMessages";
            this.tsbClearMessages.Size = new System.Drawing.Size(20, 20);
            this.tsbClearMessages.Text = "Clear Messages";
            this.tsbClearMessages.Click += new System.EventHandler(this.tsbClearMessages_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(20, 6);
            // 
            // tsbZoomIn
            // 
            this.tsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomIn.Image = global::Crossfire.Properties.Resources.IncreaseFontSize_16x;
            this.tsbZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomIn.Name = "tsbZoomIn";
            this.tsbZoomIn.Size = new System.Drawing.Size(20, 20);
            this.tsbZoomIn.Text = "Increase Font Size";
            this.tsbZoomIn.Click += new System.EventHandler(this.tsbZoomIn_Click);
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomOut.Image = global::Crossfire.Properties.Resources.DecreaseFontSize_16x;
            this.tsbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Size = new System.Drawing.Size(20, 20);
            this.tsbZoomOut.Text = "Decrease Font Size";
            this.tsbZoomOut.Click += new System.EventHandler(this.tsbZoomOut_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(20, 6);
            // 
            // tsbCopyMessages
            // 
            this.tsbCopyMessages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCopyMessages.Image = global::Crossfire.Properties.Resources.Copy_16x;
            this.tsbCopyMessages.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCopyMessages.Name = "tsbCopyMessages";
            this.tsbCopyMessages.Size = new System.Drawing.Size(20, 20);
            this.tsbCopyMessages.Text = "Copy to Clipboard";
            this.tsbCopyMessages.Click += new System.EventHandler(this.tsbCopyMessages_Click);
            // 
            // rtbMessages
            // 
            this.rtbMessages.AutoWordSelection = true;
            this.rtbMessages.BackColor = System.Drawing.Color.White;
            this.rtbMessages.ContextMenuStrip = this.cmsActions;
            this.rtbMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbMessages.HideSelection = false;
            this.rtbMessages.Location = new System.Drawing.Point(25, 0);
            this.rtbMessages.Name = "rtbMessages";
            this.rtbMessages.ReadOnly = true;
            this.rtbMessages.ShortcutsEnabled = false;
            this.rtbMessages.Size = new System.Drawing.Size(312, 137);
            this.rtbMessages.TabIndex = 33;
            this.rtbMessages.Text = "";
            this.rtbMessages.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.rtbMessages_ContentsResized);
            // 
            // cmsActions
            // 
            this.cmsActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToClipboardToolStripMenuItem,
            this.toolStripMenuItem1,
            this.clearToolStripMenuItem});
            this.cmsActions.Name = "contextMenuStrip1";
            this.cmsActions.Size = new System.Drawing.Size(173, 54);
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.Image = global::Crossfire.Properties.Resources.Copy_16x;
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.copyToClipboardToolStripMenuItem.Text = "Copy To Clipboard";
            this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.tsbCopyMessages_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(169, 6);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Image = global::Crossfire.Properties.Resources.ClearCollection_16x;
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.tsbClearMessages_Click);
            // 
            // GameWindowMessageBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 158);
            this.Controls.Add(this.rtbMessages);
            this.Controls.Add(this.panelCommand);
            this.Controls.Add(this.toolStrip1);
            this.HideOnClose = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GameWindowMessageBase";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            this.Text = "Messages";
            this.panelCommand.ResumeLayout(false);
            this.panelCommand.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udRepeat)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.cmsActions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.Panel panelCommand;
        /// <summary>
        /// It starts hidden, with a range from 0 to 32767, and is stepped by the Up and Down keys
        /// in the command box.
        /// </summary>
        private System.Windows.Forms.NumericUpDown udRepeat;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbClearMessages;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbCopyMessages;
        private System.Windows.Forms.RichTextBox rtbMessages;
        private System.Windows.Forms.ContextMenuStrip cmsActions;
        private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbZoomIn;
        private System.Windows.Forms.ToolStripButton tsbZoomOut;
    }
}
