/*
 * Takes a username and password, sends them as an account login or account creation, and reacts to
 * the server's answer. HookGameInstance and UnhookGameInstance attach and detach the two server
 * handlers, and LoadSettings fills the fields from the client settings page. Login uses the
 * gsClient that LoadSettings stores. Both server handlers go through UIThread, which runs them on
 * the form's thread and waits when called from another thread.
 */
using System;
using System.Windows.Forms;

using Common.Settings;
using Common.WinForms;

using Crossfire.GameSettings;
using static CrossfireCore.ServerInterface.MessageHandler;

namespace Crossfire.GameDialog
{
    /// <summary>
    /// Logs in to an account, or creates one, for servers whose login method uses accounts. The
    /// dialog stays open on a failure so the user can try again, and closes with OK when the
    /// server lists the account's characters.
    /// </summary>
    public class GameDialogAccountLogin : GameDialogBase
    {
        /// <summary>
        /// Set by LoadSettings. Login writes the entered username and password back into it.
        /// </summary>
        private GameSettingsClient gsClient;

        public GameDialogAccountLogin()
        {
            InitializeComponent();
            lblTitle.EnableMoveFormOnMouseDown();
            lblSubtitle1.EnableMoveFormOnMouseDown();
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.ServerToClient.Failure += ServerToClient_Failure;
            gameInstance.ServerToClient.AccountPlayer += ServerToClient_AccountPlayer;
            lblSubtitle1.Text = $"{gameInstance.Connection.Host}:{gameInstance.Connection.Port}";
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.ServerToClient.Failure -= ServerToClient_Failure;
            gameInstance.ServerToClient.AccountPlayer -= ServerToClient_AccountPlayer;
        }

        protected override void LoadSettings(SettingsManager settingsManager)
        {
            gsClient = settingsManager.RequestSettingsPage<GameSettingsClient>("client");
            txtUsername.Text = gsClient.Username;
            txtPassword.Text = gsClient.Password;
        }

        /// <summary>
        /// Ends the dialog with Cancel when the connection drops, including after the Disconnect
        /// link is clicked.
        /// </summary>
        protected override void OnDisconnected()
        {
            DialogResult = DialogResult.Cancel;
        }

        private void ServerToClient_Failure(object sender, FailureEventArgs e)
        {
            this.UIThread(() =>
            {
                // Shows the failing command and the server's text. Nothing else is reset, so the
                // entered username and password stay in place for another attempt.
                MessageBox.Show(this, $"Failure: {e.ProtocolCommand} {e.FailureString}", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            });
        }

        private void ServerToClient_AccountPlayer(object sender, AccountPlayerEventArgs e)
        {
            this.UIThread(() =>
            {
                // Any account player message, whatever its contents, counts as success and ends
                // the dialog with OK.
                DialogResult = DialogResult.OK;
            });
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            Login(false);
        }

        private void btnNewAccount_Click(object sender, EventArgs e)
        {
            Login(true);
        }

        /// <summary>
        /// The account is kept on the game instance for the character dialogs, and in the settings:
        /// the username always, the password only while Save Passwords is on.
        /// </summary>
        private void Login(bool newAccount)
        {
            // The username must contain more than whitespace, but the password only has to be
            // non-empty. A password made of spaces is therefore accepted and sent as typed.
            if (string.IsNullOrWhiteSpace(txtUsername.Text) || string.IsNullOrEmpty(txtPassword.Text))
            {
                MessageBox.Show(this, "Missing username or password", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The username is trimmed before it is stored or sent, so " player1 " becomes
            // "player1". The password is kept exactly as typed, spaces included.
            gameInstance.AccountUsername = txtUsername.Text.Trim();
            gameInstance.AccountPassword = txtPassword.Text;

            gsClient.Username = gameInstance.AccountUsername;
            // With Save Passwords off, this clears any previously saved password rather than
            // leaving it in the settings.
            gsClient.Password = gsClient.SavePlainTextPasswords ? gameInstance.AccountPassword : string.Empty;

            if (newAccount)
                gameInstance.ClientToServer.SendAccountNew(gameInstance.AccountUsername, gameInstance.AccountPassword);
            else
                gameInstance.ClientToServer.SendAccountLogin(gameInstance.AccountUsername, gameInstance.AccountPassword);
        }

        private void llQuit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Abort sets this link apart from Escape and from disconnection, which both end the
            // dialog with Cancel.
            DialogResult = DialogResult.Abort;
        }

        private void llDisconnect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // OnDisconnected closes the dialog.
            gameInstance.Connection.Disconnect();
        }

        /// <summary>
        /// AcceptButton makes Enter press Login, and EscapeKeyDialogResult makes Escape close the
        /// dialog with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubtitle1 = new System.Windows.Forms.Label();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnLogin = new Crossfire.Utility.Controls.DescriptionButton();
            this.btnNewAccount = new Crossfire.Utility.Controls.DescriptionButton();
            this.llDisconnect = new System.Windows.Forms.LinkLabel();
            this.llQuit = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(6, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Account Login";
            // 
            // lblSubtitle1
            // 
            this.lblSubtitle1.AutoSize = true;
            this.lblSubtitle1.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtitle1.Location = new System.Drawing.Point(7, 56);
            this.lblSubtitle1.Name = "lblSubtitle1";
            this.lblSubtitle1.Text = "Host:Port";
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(12, 103);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Text = "Username";
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(80, 100);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(284, 20);
            this.txtUsername.TabIndex = 0;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 131);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(80, 128);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(284, 20);
            this.txtPassword.TabIndex = 1;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnLogin.Description = "Log in to this account";
            this.btnLogin.DescriptionFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLogin.DescriptionTextColour = System.Drawing.Color.DimGray;
            this.btnLogin.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLogin.Location = new System.Drawing.Point(12, 160);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(172, 60);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "Login";
            this.btnLogin.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnLogin.UseVisualStyleBackColor = false;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnNewAccount
            // 
            this.btnNewAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnNewAccount.Description = "Create this account";
            this.btnNewAccount.DescriptionFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewAccount.DescriptionTextColour = System.Drawing.Color.DimGray;
            this.btnNewAccount.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewAccount.Location = new System.Drawing.Point(192, 160);
            this.btnNewAccount.Name = "btnNewAccount";
            this.btnNewAccount.Size = new System.Drawing.Size(172, 60);
            this.btnNewAccount.TabIndex = 3;
            this.btnNewAccount.Text = "New Account";
            this.btnNewAccount.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnNewAccount.UseVisualStyleBackColor = false;
            this.btnNewAccount.Click += new System.EventHandler(this.btnNewAccount_Click);
            // 
            // llDisconnect
            // 
            this.llDisconnect.AutoSize = true;
            this.llDisconnect.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llDisconnect.Location = new System.Drawing.Point(9, 232);
            this.llDisconnect.Name = "llDisconnect";
            this.llDisconnect.TabIndex = 4;
            this.llDisconnect.TabStop = true;
            this.llDisconnect.Text = "Disconnect";
            this.llDisconnect.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDisconnect_LinkClicked);
            // 
            // llQuit
            // 
            this.llQuit.AutoSize = true;
            this.llQuit.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llQuit.Location = new System.Drawing.Point(210, 232);
            this.llQuit.Name = "llQuit";
            this.llQuit.TabIndex = 5;
            this.llQuit.TabStop = true;
            this.llQuit.Text = "Disconnect and Quit Crossfire";
            this.llQuit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llQuit_LinkClicked);
            // 
            // GameDialogAccountLogin
            // 
            this.AcceptButton = this.btnLogin;
            this.ClientSize = new System.Drawing.Size(376, 256);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle1);
            this.Controls.Add(this.lblUsername);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnNewAccount);
            this.Controls.Add(this.llDisconnect);
            this.Controls.Add(this.llQuit);
            this.EscapeKeyDialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Name = "GameDialogAccountLogin";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSubtitle1;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private Crossfire.Utility.Controls.DescriptionButton btnLogin;
        private Crossfire.Utility.Controls.DescriptionButton btnNewAccount;
        private System.Windows.Forms.LinkLabel llDisconnect;
        private System.Windows.Forms.LinkLabel llQuit;
    }
}
