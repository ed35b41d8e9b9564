/*
 * Lets the user pick a server and connect to it. The Connect handler saves host and port to the
 * client settings page, opens a status dialog and starts the connection on a worker thread. The
 * connection's status and error events come back through UIThread and close the status dialog.
 * gdStatus is shared by the click and event handlers as the marker of an attempt in progress.
 * LoadSettings must run before Connect is clicked, because the click handler writes to gsClient.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

using Common.Settings;
using Common.WinForms;

using Crossfire.GameSettings;
using CrossfireCore.ServerInterface;

namespace Crossfire.GameDialog
{
    /// <summary>
    /// Asks for the server's host and port, kept on the client settings page, and connects to it
    /// while GameDialogStatus shows. Closes with OK once connected; Abort closes it without a
    /// connection and Cancel quits.
    /// </summary>
    public class GameDialogChooseServer : GameDialogBase
    {
        private GameSettingsClient gsClient;
        /// <summary>
        /// Non-null only while a status dialog is open for an attempt; its close callback sets it
        /// back to null.
        /// </summary>
        private GameDialogStatus gdStatus;

        public GameDialogChooseServer()
        {
            InitializeComponent();
            lblTitle.EnableMoveFormOnMouseDown();
            lblSubtitle1.EnableMoveFormOnMouseDown();
        }

        /// <summary>
        /// Unhook must remove the same two handlers, or the events would keep calling this dialog
        /// after it is gone.
        /// </summary>
        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
            gameInstance.Connection.OnError += Connection_OnError;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
            gameInstance.Connection.OnError -= Connection_OnError;
        }

        protected override void LoadSettings(SettingsManager settingsManager)
        {
            gsClient = settingsManager.RequestSettingsPage<GameSettingsClient>("client");
            txtHost.Text = gsClient.Host;
            nudPort.Value = gsClient.Port;
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // One attempt at a time: the status dialog stays open until it ends.
            if (gdStatus != null) return;

            string host = txtHost.Text.Trim();
            int port = (int)nudPort.Value;
            // Saved before connecting, so the settings keep the last host and port tried even if
            // the attempt fails.
            gsClient.Host = host;
            gsClient.Port = port;

            var connection = gameInstance.Connection;
            gdStatus = new GameDialogStatus() { SubTitle = $"{host}:{port}", Description = "Connecting to the server." };
            // A Cancel from the status dialog also disconnects, because a Connect already running
            // is not stopped by closing the dialog.
            gdStatus.ShowDialog(this, rc =>
            {
                gdStatus = null;
                if (rc == DialogResult.Cancel) connection.Disconnect();
            });

            // Connect blocks until the server answers or refuses, so it runs off the UI thread.
            Task.Run(() => connection.Connect(host, port));
        }

        private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            // Other statuses are ignored here, because failures arrive through OnError.
            if (e.Status != ConnectionStatuses.Connected) return;

            // Connect runs on a worker thread, so this event can arrive off the UI thread.
            this.UIThread(() =>
            {
                // Cancelled while the connection was being made.
                if (gdStatus == null)
                {
                    gameInstance.Connection.Disconnect();
                    return;
                }

                // Closes the status dialog before this one so its callback runs.
                gdStatus.DialogResult = DialogResult.OK;
                DialogResult = DialogResult.OK;
            });
        }

        /// <summary>
        /// FormMain leaves connection errors to this dialog while it is open; the user can try
        /// again.
        /// </summary>
        private void Connection_OnError(object sender, ConnectionErrorEventArgs e)
        {
            this.UIThread(() =>
            {
                if (gdStatus == null) return;

                // Abort closes the status dialog without disconnecting and clears gdStatus, so
                // Connect can be pressed again.
                gdStatus.DialogResult = DialogResult.Abort;
                MessageBox.Show(this, e.ErrorMessage, "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            });
        }

        private void llQuit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Pressing Escape gives the same Abort result.
        /// </summary>
        private void llClose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DialogResult = DialogResult.Abort;
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubtitle1 = new System.Windows.Forms.Label();
            this.lblHost = new System.Windows.Forms.Label();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.nudPort = new System.Windows.Forms.NumericUpDown();
            this.btnConnect = new Crossfire.Utility.Controls.DescriptionButton();
            this.llQuit = new System.Windows.Forms.LinkLabel();
            this.llClose = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(6, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Choose Server";
            // 
            // lblSubtitle1
            // 
            this.lblSubtitle1.AutoSize = true;
            this.lblSubtitle1.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtitle1.Location = new System.Drawing.Point(7, 56);
            this.lblSubtitle1.Name = "lblSubtitle1";
            this.lblSubtitle1.Text = "Game Server";
            // 
            // lblHost
            // 
            this.lblHost.AutoSize = true;
            this.lblHost.Location = new System.Drawing.Point(12, 103);
            this.lblHost.Name = "lblHost";
            this.lblHost.Text = "Host";
            // 
            // txtHost
            // 
            this.txtHost.Location = new System.Drawing.Point(60, 100);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(304, 20);
            this.txtHost.TabIndex = 0;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(12, 131);
            this.lblPort.Name = "lblPort";
            this.lblPort.Text = "Port";
            // 
            // nudPort
            // 
            this.nudPort.Location = new System.Drawing.Point(60, 128);
            this.nudPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPort.Name = "nudPort";
            this.nudPort.Size = new System.Drawing.Size(80, 20);
            this.nudPort.TabIndex = 1;
            this.nudPort.Value = new decimal(new int[] { 13327, 0, 0, 0 });
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnConnect.Description = "Connect to this server";
            this.btnConnect.DescriptionFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConnect.DescriptionTextColour = System.Drawing.Color.DimGray;
            this.btnConnect.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConnect.Location = new System.Drawing.Point(12, 160);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(352, 60);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "Connect";
            this.btnConnect.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // llQuit
            // 
            this.llQuit.AutoSize = true;
            this.llQuit.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llQuit.Location = new System.Drawing.Point(9, 232);
            this.llQuit.Name = "llQuit";
            this.llQuit.TabIndex = 4;
            this.llQuit.TabStop = true;
            this.llQuit.Text = "Quit Crossfire";
            this.llQuit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llQuit_LinkClicked);
            // 
            // llClose
            // 
            this.llClose.AutoSize = true;
            this.llClose.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llClose.Location = new System.Drawing.Point(230, 232);
            this.llClose.Name = "llClose";
            this.llClose.TabIndex = 3;
            this.llClose.TabStop = true;
            this.llClose.Text = "Close without connecting";
            this.llClose.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llClose_LinkClicked);
            // 
            // GameDialogChooseServer
            // 
            this.AcceptButton = this.btnConnect;
            this.ClientSize = new System.Drawing.Size(376, 256);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle1);
            this.Controls.Add(this.lblHost);
            this.Controls.Add(this.txtHost);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.nudPort);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.llQuit);
            this.Controls.Add(this.llClose);
            this.EscapeKeyDialogResult = System.Windows.Forms.DialogResult.Abort;
            this.Name = "GameDialogChooseServer";
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSubtitle1;
        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.NumericUpDown nudPort;
        private Crossfire.Utility.Controls.DescriptionButton btnConnect;
        private System.Windows.Forms.LinkLabel llQuit;
        private System.Windows.Forms.LinkLabel llClose;
    }
}
