namespace Crossfire.GameWindows.Messages
{
    partial class GameWindowMessageBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.rtbMessages = new Common.WinForms.RichTextBoxEx();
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
        private System.Windows.Forms.NumericUpDown udRepeat;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbClearMessages;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbCopyMessages;
        private Common.WinForms.RichTextBoxEx rtbMessages;
        private System.Windows.Forms.ContextMenuStrip cmsActions;
        private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbZoomIn;
        private System.Windows.Forms.ToolStripButton tsbZoomOut;
    }
}
