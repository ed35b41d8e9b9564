/*
 * A docked window for sending commands to the game by hand. Nine buttons laid out as a compass
 * grid share buttonSendTag_Click, which sends the button's Tag in lower case as a command. The
 * text box sends its text as a command through the Send button or the Enter key, or passes it to
 * the connection unchanged through Send Raw. Only the Enter key clears the box after sending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.Unused
{
    [Export(typeof(GameWindowBase))]
    public class GameWindowCommand : GameWindowBase
    {
        private System.ComponentModel.IContainer components;
        private Button btnMoveNorth;
        private Button btnMoveEast;
        private Button btnMoveWest;
        private Button btnMoveSouth;
        private Panel panel1;
        private Button btnSendRaw;
        private Button btnSendMessage;
        private TextBox txtMessage;
        private Button btnMoveNorthWest;
        private Button btnMoveNorthEast;
        private Button btnStay;
        private Button btnMoveSouthWest;
        private Button btnMoveSouthEast;

        public GameWindowCommand()
        {
            InitializeComponent();
        }

        public override Image ToolMenuImage => Properties.Resources.GlobalOffset_16x;

        /// <summary>
        /// The message box keeps its keys, so text typed there is not sent to the game as key presses.
        /// </summary>
        public override IEnumerable<Control> DefaultKeyboardHandling => new Control[] { txtMessage };

        /// <summary>
        /// Each button wired here must carry a string Tag, or the cast gives null and ToLower
        /// throws.
        /// </summary>
        private void buttonSendTag_Click(object sender, EventArgs e)
        {
            // For example, a Tag of "NorthWest" is sent as "northwest", with 0 as the second
            // argument.
            string Command = ((sender as Button).Tag as string).ToLower();
            gameInstance.ClientToServer.SendNewCommand(Command, 0);
        }

        private void btnSendMessage_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only text shows an error dialog and nothing is sent.
            if (string.IsNullOrWhiteSpace(txtMessage.Text))
            {
                MessageBox.Show(this, "Missing Command", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                gameInstance.ClientToServer.SendNewCommand(txtMessage.Text);
            }
        }

        private void btnSendRaw_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtMessage.Text))
            {
                MessageBox.Show(this, "Missing Message", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Goes straight to the connection, skipping the command formatting used by Send.
                gameInstance.Connection.SendMessage(txtMessage.Text);
            }
        }

        private void txtMessage_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with blank text does nothing; the text box is cleared only after a send made
            // this way.
            if (e.KeyCode == Keys.Return && !string.IsNullOrWhiteSpace(txtMessage.Text))
            {
                gameInstance.ClientToServer.SendNewCommand(txtMessage.Text);
                txtMessage.Text = string.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnMoveNorth = new Button();
            btnMoveEast = new Button();
            btnMoveWest = new Button();
            btnMoveSouth = new Button();
            panel1 = new Panel();
            btnStay = new Button();
            btnMoveSouthWest = new Button();
            btnMoveSouthEast = new Button();
            btnMoveNorthWest = new Button();
            btnMoveNorthEast = new Button();
            btnSendRaw = new Button();
            btnSendMessage = new Button();
            txtMessage = new TextBox();
            panel1.SuspendLayout();
            SuspendLayout();

            btnMoveNorth.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnMoveNorth.Location = new Point(49, 5);
            btnMoveNorth.Name = "btnMoveNorth";
            btnMoveNorth.Size = new Size(43, 23);
            btnMoveNorth.TabIndex = 23;
            btnMoveNorth.Tag = "North";
            btnMoveNorth.Text = "N";
            btnMoveNorth.UseVisualStyleBackColor = true;
            btnMoveNorth.Click += buttonSendTag_Click;

            btnMoveEast.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnMoveEast.Location = new Point(97, 31);
            btnMoveEast.Name = "btnMoveEast";
            btnMoveEast.Size = new Size(43, 23);
            btnMoveEast.TabIndex = 26;
            btnMoveEast.Tag = "East";
            btnMoveEast.Text = "E";
            btnMoveEast.UseVisualStyleBackColor = true;
            btnMoveEast.Click += buttonSendTag_Click;

            btnMoveWest.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnMoveWest.Location = new Point(2, 31);
            btnMoveWest.Name = "btnMoveWest";
            btnMoveWest.Size = new Size(43, 23);
            btnMoveWest.TabIndex = 24;
            btnMoveWest.Tag = "West";
            btnMoveWest.Text = "W";
            btnMoveWest.UseVisualStyleBackColor = true;
            btnMoveWest.Click += buttonSendTag_Click;

            btnMoveSouth.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnMoveSouth.Location = new Point(49, 58);
            btnMoveSouth.Name = "btnMoveSouth";
            btnMoveSouth.Size = new Size(43, 23);
            btnMoveSouth.TabIndex = 25;
            btnMoveSouth.Tag = "South";
            btnMoveSouth.Text = "S";
            btnMoveSouth.UseVisualStyleBackColor = true;
            btnMoveSouth.Click += buttonSendTag_Click;

            panel1.Controls.Add(btnStay);
            panel1.Controls.Add(btnMoveSouthWest);
            panel1.Controls.Add(btnMoveSouthEast);
            panel1.Controls.Add(btnMoveNorthWest);
            panel1.Controls.Add(btnMoveNorth);
            panel1.Controls.Add(btnMoveSouth);
            panel1.Controls.Add(btnMoveNorthEast);
            panel1.Controls.Add(btnMoveEast);
            panel1.Controls.Add(btnMoveWest);
            panel1.Dock = DockStyle.Left;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(145, 85);
            panel1.TabIndex = 27;

            btnStay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnStay.Location = new Point(49, 31);
            btnStay.Margin = new Padding(2);
            btnStay.Name = "btnStay";
            btnStay.Size = new Size(43, 23);
            btnStay.TabIndex = 29;
            btnStay.Tag = "Stay";
            btnStay.Text = "Stay";
            btnStay.UseVisualStyleBackColor = true;
            btnStay.Click += buttonSendTag_Click;

            btnMoveSouthWest.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnMoveSouthWest.Location = new Point(2, 58);
            btnMoveSouthWest.Name = "btnMoveSouthWest";
            btnMoveSouthWest.Size = new Size(43, 23);
            btnMoveSouthWest.TabIndex = 28;
            btnMoveSouthWest.Tag = "SouthWest";
            btnMoveSouthWest.Text = "SW";
            btnMoveSouthWest.UseVisualStyleBackColor = true;
            btnMoveSouthWest.Click += buttonSendTag_Click;

            btnMoveSouthEast.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnMoveSouthEast.Location = new Point(97, 58);
            btnMoveSouthEast.Name = "btnMoveSouthEast";
            btnMoveSouthEast.Size = new Size(43, 23);
            btnMoveSouthEast.TabIndex = 27;
            btnMoveSouthEast.Tag = "SouthEast";
            btnMoveSouthEast.Text = "SE";
            btnMoveSouthEast.UseVisualStyleBackColor = true;
            btnMoveSouthEast.Click += buttonSendTag_Click;

            btnMoveNorthWest.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnMoveNorthWest.Location = new Point(2, 5);
            btnMoveNorthWest.Name = "btnMoveNorthWest";
            btnMoveNorthWest.Size = new Size(43, 23);
            btnMoveNorthWest.TabIndex = 23;
            btnMoveNorthWest.Tag = "NorthWest";
            btnMoveNorthWest.Text = "NW";
            btnMoveNorthWest.UseVisualStyleBackColor = true;
            btnMoveNorthWest.Click += buttonSendTag_Click;

            btnMoveNorthEast.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnMoveNorthEast.Location = new Point(97, 5);
            btnMoveNorthEast.Name = "btnMoveNorthEast";
            btnMoveNorthEast.Size = new Size(43, 23);
            btnMoveNorthEast.TabIndex = 26;
            btnMoveNorthEast.Tag = "NorthEast";
            btnMoveNorthEast.Text = "NE";
            btnMoveNorthEast.UseVisualStyleBackColor = true;
            btnMoveNorthEast.Click += buttonSendTag_Click;

            btnSendRaw.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSendRaw.Location = new Point(161, 58);
            btnSendRaw.Name = "btnSendRaw";
            btnSendRaw.Size = new Size(70, 23);
            btnSendRaw.TabIndex = 30;
            btnSendRaw.Text = "Send Raw";
            btnSendRaw.UseVisualStyleBackColor = true;
            btnSendRaw.Click += btnSendRaw_Click;

            btnSendMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSendMessage.Location = new Point(161, 31);
            btnSendMessage.Name = "btnSendMessage";
            btnSendMessage.Size = new Size(70, 23);
            btnSendMessage.TabIndex = 28;
            btnSendMessage.Text = "Send";
            btnSendMessage.UseVisualStyleBackColor = true;
            btnSendMessage.Click += btnSendMessage_Click;

            txtMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtMessage.Location = new Point(161, 7);
            txtMessage.Name = "txtMessage";
            txtMessage.Size = new Size(71, 20);
            txtMessage.TabIndex = 29;
            txtMessage.KeyDown += txtMessage_KeyDown;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(240, 85);
            Controls.Add(btnSendRaw);
            Controls.Add(btnSendMessage);
            Controls.Add(txtMessage);
            Controls.Add(panel1);
            HideOnClose = true;
            LoadPriority = -10;
            Margin = new Padding(2);
            Name = "GameWindowCommand";
            ShowHint = DockState.DockBottom;
            Text = "Command Window";
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
