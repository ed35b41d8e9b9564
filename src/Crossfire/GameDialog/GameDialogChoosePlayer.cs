/*
 * A character-selection dialog for one server account. It lists the account's characters and lets
 * the user play one, link an existing character, create a new one, change the account password,
 * disconnect, or quit. Server events fill the list: each AccountPlayer event's args object is
 * stored as a list item, and the owner-draw and selection code read those objects back. Picking a
 * character only sends a request. The dialog closes with OK when a Player event with a nonzero tag
 * arrives. Disconnect ends it with Cancel and Quit with Abort.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using static CrossfireCore.ServerInterface.MessageHandler;

using Common.Drawing;
using Common.Utility;
using Common.WinForms;

using Crossfire.Utility.Forms;

namespace Crossfire.GameDialog
{
    public class GameDialogChoosePlayer : GameDialogBase
    {
        /// <summary>
        /// This field is non-null only while the create-player dialog is open. It is set in
        /// btnNewCharacter_Click and cleared by that dialog's ShowDialog callback. While it is set,
        /// failure message boxes are suppressed and a second create dialog cannot be opened.
        /// </summary>
        private GameDialogCreatePlayer gdCreatePlayer;

        public GameDialogChoosePlayer()
        {
            InitializeComponent();
            lblTitle.EnableMoveFormOnMouseDown();
            lblSubtitle1.EnableMoveFormOnMouseDown();
            lblSubtitle2.EnableMoveFormOnMouseDown();
        }


        /// <summary>
        /// Keep this list matched with UnhookGameInstance. A handler that is subscribed here but
        /// never removed keeps this dialog referenced by the event source after it closes.
        /// </summary>
        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.ServerToClient.Failure += ServerToClient_Failure;
            gameInstance.ServerToClient.Player += ServerToClient_Player;
            gameInstance.ServerToClient.AccountPlayer += ServerToClient_AccountPlayer;

        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.ServerToClient.Failure -= ServerToClient_Failure;
            gameInstance.ServerToClient.Player -= ServerToClient_Player;
            gameInstance.ServerToClient.AccountPlayer -= ServerToClient_AccountPlayer;
        }

        /// <summary>
        /// Cancel marks this as the connection-lost exit, distinct from Abort (quit) and OK
        /// (character chosen).
        /// </summary>
        protected override void OnDisconnected()
        {
            DialogResult = DialogResult.Cancel;
        }

        private void ServerToClient_Failure(object sender, FailureEventArgs e)
        {
            // No failure message box is shown while the create-player dialog is open.
            if (gdCreatePlayer != null) return;

            this.UIThread(() =>
            {
                MessageBox.Show(this, $"Failure: {e.ProtocolCommand} {e.FailureString}", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            });
        }

        private void ServerToClient_Player(object sender, PlayerEventArgs e)
        {
            // A Player event with tag 0 leaves the dialog open. Any other tag ends it with OK.
            if (e.tag != 0)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void ServerToClient_AccountPlayer(object sender, AccountPlayerEventArgs e)
        {
            lbPlayerList.UIThread(() =>
            {
                // PlayerNumber 0 is a reset marker that empties the list, and every other number
                // appends an entry. For example, events numbered 0, 1 and 2 leave two items. The
                // args object itself is stored, so DrawItem and SelectPlayer cast items back to
                // AccountPlayerEventArgs.
                if (e.PlayerNumber == 0)
                    lbPlayerList.Items.Clear();
                else
                    lbPlayerList.Items.Add(e);

            });
        }

        private void lbPlayerList_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to draw. Items of any other type are skipped.
            if (e.Index == -1) return;

            var character = lbPlayerList.Items[e.Index] as AccountPlayerEventArgs;
            if (character == null) return;

            // Colours come from the item state, falling back to e.BackColor for the background and
            // WindowText for the text. The combined HotLight|Selected pair is listed ahead of the
            // single flags.
            var background = e.State.LookupFlags(e.BackColor,
                new List<KeyValuePair<DrawItemState, Color>>
                {
                    { DrawItemState.HotLight | DrawItemState.Selected, SystemColors.Highlight },
                    { DrawItemState.Selected, Color.FromArgb(217, 224, 248) },
                    { DrawItemState.HotLight, Color.FromArgb(201, 222, 245) },
                });

            var foreground = e.State.LookupFlags(SystemColors.WindowText,
                new List<KeyValuePair<DrawItemState, Color>>
                {
                    { DrawItemState.HotLight | DrawItemState.Selected, SystemColors.HighlightText },
                    { DrawItemState.Selected, SystemColors.WindowText },
                    { DrawItemState.HotLight, SystemColors.WindowText },
                });

            e.DrawBackground(background);

            var bounds = e.Bounds;
            // Layout for one row: one pixel is trimmed on the right and a square image area as
            // wide as the row height is sliced off the left. The remaining text area, after a 10
            // px indent, is split 65% for the name line and 35% for the level/map line. That lower
            // line is indented 10 px more and split 25% level, 75% map. With the designer's 60 px
            // rows, the image area is 60 px wide and the name line about 39 px tall.
            bounds.Shrink(left: 0, right: 1);

            var imgBounds = bounds.SliceLeft(sliceSize: bounds.Height, out var txtBounds);
            txtBounds.Shrink(left: 10);

            var nameBounds = txtBounds.SliceTopPercent(0.65f, out var lvlmapBounds);
            lvlmapBounds.Shrink(left: 10);

            var lvlBounds = lvlmapBounds.SliceLeftPercent(0.25f, out var mapBounds);

            // The callback repaints the whole list, so a face image delivered after this paint
            // gets drawn on the next one. Until then face can be null and only text is drawn.
            var face = gameInstance.FaceManager.GetFace(
                character.FaceNumber,
                img =>
                {
                    lbPlayerList.Invalidate();
                });

            if (face != null)
            {
                // The face keeps its aspect ratio inside the image area and is placed middle-left.
                var imgDest = new Rectangle(Point.Empty, face.Size).ScaleAspect(imgBounds);
                imgDest = imgDest.AlignInside(imgBounds, ContentAlignment.MiddleLeft);

                e.Graphics.DrawImage(face, imgDest);
            }

            // The name line uses an italic font 4 points larger than the list font. Both the font
            // and the StringFormat are disposed after this one call.
            var name = $"{character.Name} the {character.Race} {character.Class}";
            var level = $"Level: {character.Level}";
            var map = $"Map: {character.Map}";

            using (var format = new StringFormat
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center,
                FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip,
            })
            using (var font = new Font(e.Font.FontFamily, e.Font.Size + 4, FontStyle.Italic))
            {
                e.DrawString(name, nameBounds, font, foreground, format);
            }

            using (var format = new StringFormat
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center,
                FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip,
            })
            {
                e.DrawString(level, lvlBounds, null, foreground, format);
                e.DrawString(map, mapBounds, null, foreground, format);
            }

            // The focus rectangle is drawn last so it sits over the text.
            e.DrawFocusRectangle();
        }

        private void lbPlayerList_HottrackIndexChanged(object sender, EventArgs e)
        {
            // The hand cursor shows only while the pointer is over an item.
            this.Cursor = lbPlayerList.HottrackIndex == -1 ? Cursors.Default : Cursors.Hand;
            lbPlayerList.Invalidate();
        }

        private void lbPlayerList_MouseClick(object sender, MouseEventArgs e)
        {
            // A click uses the hovered index, not SelectedIndex, so clicking empty space (-1) does
            // nothing.
            SelectPlayer(lbPlayerList.HottrackIndex);
        }

        private void lbPlayerList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SelectPlayer(lbPlayerList.SelectedIndex);
            }
        }

        private void SelectPlayer(int index)
        {
            // The guard covers -1 and an index left over after an AccountPlayer reset emptied the
            // list. Only the name is sent, and the dialog waits for the Player event.
            if (index == -1 || index >= lbPlayerList.Items.Count) return;

            var characterEvent = lbPlayerList.Items[index] as AccountPlayerEventArgs;

            gameInstance.ClientToServer.SendAccountPlay(characterEvent.Name);
        }

        private void llQuit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DialogResult = DialogResult.Abort;
        }

        private void llDisconnect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // No DialogResult is set here. Only OnDisconnected sets Cancel.
            gameInstance.Connection.Disconnect();
        }

        private void btnImportCharacter_Click(object sender, EventArgs e)
        {
            // Whitespace-only names are rejected, but the password is only checked for empty, so a
            // password of spaces is sent.
            var characterName = FormPromptString.PromptString(this, "Username");
            if (string.IsNullOrWhiteSpace(characterName)) return;

            var characterPassword = FormPromptString.PromptPassword(this, $"{characterName}'s Password");
            if (string.IsNullOrEmpty(characterPassword)) return;

            gameInstance.ClientToServer.SendAccountAddPlayer(disclaimerAgreed: false, characterPassword, characterName);
        }

        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            // Cancelling or leaving any of the three prompts empty stops silently. Nothing is sent
            // until all three are filled and the new and confirm entries match.
            var oldPassword = FormPromptString.PromptPassword(this, "Current Password");
            if (string.IsNullOrEmpty(oldPassword)) return;

            var newPassword = FormPromptString.PromptPassword(this, "New Password");
            if (string.IsNullOrEmpty(newPassword)) return;

            var confirmPassword = FormPromptString.PromptPassword(this, "Confirm Password");
            if (string.IsNullOrEmpty(confirmPassword)) return;

            if (newPassword != confirmPassword)
            {
                MessageBox.Show(this, $"Password Mismatch", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            gameInstance.ClientToServer.SendAccountPW(oldPassword, newPassword);
        }

        private void btnNewCharacter_Click(object sender, EventArgs e)
        {
            // With LoginMethod 0 or 1, the character is created at once from a name plus the
            // stored account password. With 2 or more, the separate create-player dialog is opened
            // instead.
            if (gameInstance.LoginMethod <= 1) // create new character now
            {
                var characterName = FormPromptString.PromptString(this, "Username");
                if (string.IsNullOrWhiteSpace(characterName)) return;

                gameInstance.ClientToServer.SendCreatePlayer(characterName, gameInstance.AccountPassword);
            }
            else
            {
                // This blocks a second create dialog. The callback clears the field, which allows
                // another and re-enables failure boxes.
                if (gdCreatePlayer != null) return;

                gdCreatePlayer = new GameDialogCreatePlayer() { gameInstance = this.gameInstance, settingsManager = this.settingsManager };
                gdCreatePlayer.ShowDialog(this, rc =>
                {
                    gdCreatePlayer = null;
                });
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. lbPlayerList is owner-drawn with fixed 60 px rows, which the DrawItem
        /// layout relies on, and Escape maps to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameDialogChoosePlayer));
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubtitle1 = new System.Windows.Forms.Label();
            this.lblSubtitle2 = new System.Windows.Forms.Label();
            this.llQuit = new System.Windows.Forms.LinkLabel();
            this.btnImportCharacter = new Crossfire.Utility.Controls.DescriptionButton();
            this.btnNewCharacter = new Crossfire.Utility.Controls.DescriptionButton();
            this.lbPlayerList = new Common.WinForms.HottrackListBox();
            this.llDisconnect = new System.Windows.Forms.LinkLabel();
            this.btnChangePassword = new Crossfire.Utility.Controls.DescriptionButton();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(241, 36);
            this.lblTitle.TabIndex = 28;
            this.lblTitle.Text = "Character Selection";
            // 
            // lblSubtitle1
            // 
            this.lblSubtitle1.AutoSize = true;
            this.lblSubtitle1.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtitle1.Location = new System.Drawing.Point(12, 71);
            this.lblSubtitle1.Name = "lblSubtitle1";
            this.lblSubtitle1.Size = new System.Drawing.Size(184, 26);
            this.lblSubtitle1.TabIndex = 30;
            this.lblSubtitle1.Text = "Available Characters";
            // 
            // lblSubtitle2
            // 
            this.lblSubtitle2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSubtitle2.AutoSize = true;
            this.lblSubtitle2.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtitle2.Location = new System.Drawing.Point(395, 71);
            this.lblSubtitle2.Name = "lblSubtitle2";
            this.lblSubtitle2.Size = new System.Drawing.Size(166, 26);
            this.lblSubtitle2.TabIndex = 31;
            this.lblSubtitle2.Text = "Character Options";
            // 
            // llQuit
            // 
            this.llQuit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.llQuit.AutoSize = true;
            this.llQuit.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llQuit.Location = new System.Drawing.Point(499, 351);
            this.llQuit.Name = "llQuit";
            this.llQuit.Size = new System.Drawing.Size(147, 13);
            this.llQuit.TabIndex = 4;
            this.llQuit.TabStop = true;
            this.llQuit.Text = "Disconnect and Quit Crossfire";
            this.llQuit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llQuit_LinkClicked);
            // 
            // btnImportCharacter
            // 
            this.btnImportCharacter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImportCharacter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnImportCharacter.Description = "Link an existing character to this account";
            this.btnImportCharacter.DescriptionFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportCharacter.DescriptionTextColour = System.Drawing.Color.DimGray;
            this.btnImportCharacter.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportCharacter.Location = new System.Drawing.Point(400, 181);
            this.btnImportCharacter.Name = "btnImportCharacter";
            this.btnImportCharacter.Size = new System.Drawing.Size(246, 75);
            this.btnImportCharacter.TabIndex = 2;
            this.btnImportCharacter.Text = "Add Existing Character";
            this.btnImportCharacter.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnImportCharacter.UseVisualStyleBackColor = false;
            this.btnImportCharacter.Click += new System.EventHandler(this.btnImportCharacter_Click);
            // 
            // btnNewCharacter
            // 
            this.btnNewCharacter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewCharacter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnNewCharacter.Description = "Create a new character";
            this.btnNewCharacter.DescriptionFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewCharacter.DescriptionTextColour = System.Drawing.Color.DimGray;
            this.btnNewCharacter.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewCharacter.Location = new System.Drawing.Point(400, 100);
            this.btnNewCharacter.Name = "btnNewCharacter";
            this.btnNewCharacter.Size = new System.Drawing.Size(246, 75);
            this.btnNewCharacter.TabIndex = 1;
            this.btnNewCharacter.Text = "New Character";
            this.btnNewCharacter.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnNewCharacter.UseVisualStyleBackColor = false;
            this.btnNewCharacter.Click += new System.EventHandler(this.btnNewCharacter_Click);
            // 
            // lbPlayerList
            // 
            this.lbPlayerList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPlayerList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbPlayerList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbPlayerList.FormattingEnabled = true;
            this.lbPlayerList.ItemHeight = 60;
            this.lbPlayerList.Location = new System.Drawing.Point(12, 100);
            this.lbPlayerList.Name = "lbPlayerList";
            this.lbPlayerList.Size = new System.Drawing.Size(352, 240);
            this.lbPlayerList.TabIndex = 0;
            this.lbPlayerList.HottrackIndexChanged += new System.EventHandler(this.lbPlayerList_HottrackIndexChanged);
            this.lbPlayerList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbPlayerList_MouseClick);
            this.lbPlayerList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbPlayerList_DrawItem);
            this.lbPlayerList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbPlayerList_KeyDown);
            // 
            // llDisconnect
            // 
            this.llDisconnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llDisconnect.AutoSize = true;
            this.llDisconnect.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llDisconnect.Location = new System.Drawing.Point(9, 351);
            this.llDisconnect.Name = "llDisconnect";
            this.llDisconnect.Size = new System.Drawing.Size(205, 13);
            this.llDisconnect.TabIndex = 3;
            this.llDisconnect.TabStop = true;
            this.llDisconnect.Text = "Disconnect and return to Server Selection";
            this.llDisconnect.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDisconnect_LinkClicked);
            // 
            // btnChangePassword
            // 
            this.btnChangePassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangePassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnChangePassword.Description = "Changes the account password to a new password";
            this.btnChangePassword.DescriptionFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChangePassword.DescriptionTextColour = System.Drawing.Color.DimGray;
            this.btnChangePassword.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChangePassword.Location = new System.Drawing.Point(400, 262);
            this.btnChangePassword.Name = "btnChangePassword";
            this.btnChangePassword.Size = new System.Drawing.Size(246, 75);
            this.btnChangePassword.TabIndex = 32;
            this.btnChangePassword.Text = "Change Account Password";
            this.btnChangePassword.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnChangePassword.UseVisualStyleBackColor = false;
            this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            // 
            // GameDialogChoosePlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(658, 373);
            this.Controls.Add(this.btnChangePassword);
            this.Controls.Add(this.llDisconnect);
            this.Controls.Add(this.llQuit);
            this.Controls.Add(this.btnImportCharacter);
            this.Controls.Add(this.btnNewCharacter);
            this.Controls.Add(this.lblSubtitle2);
            this.Controls.Add(this.lblSubtitle1);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lbPlayerList);
            this.EscapeKeyDialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GameDialogChoosePlayer";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Holds AccountPlayerEventArgs objects added by ServerToClient_AccountPlayer.
        /// </summary>
        private Common.WinForms.HottrackListBox lbPlayerList;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSubtitle1;
        private System.Windows.Forms.Label lblSubtitle2;
        private Crossfire.Utility.Controls.DescriptionButton btnNewCharacter;
        private Crossfire.Utility.Controls.DescriptionButton btnImportCharacter;
        private System.Windows.Forms.LinkLabel llQuit;
        private System.Windows.Forms.LinkLabel llDisconnect;
        private Crossfire.Utility.Controls.DescriptionButton btnChangePassword;
    }
}
