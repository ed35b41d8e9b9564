namespace Crossfire.GameDialog
{
	partial class GameDialogStatus
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameDialogStatus));
			this.lblSubtitle1 = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.llCancelConnection = new System.Windows.Forms.LinkLabel();
			this.lblDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblSubtitle1
			// 
			this.lblSubtitle1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblSubtitle1.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSubtitle1.Location = new System.Drawing.Point(7, 56);
			this.lblSubtitle1.Name = "lblSubtitle1";
			this.lblSubtitle1.Size = new System.Drawing.Size(357, 36);
			this.lblSubtitle1.TabIndex = 37;
			this.lblSubtitle1.Text = "Host:Port";
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(6, 9);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(167, 36);
			this.lblTitle.TabIndex = 36;
			this.lblTitle.Text = "Connecting...";
			// 
			// llCancelConnection
			// 
			this.llCancelConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.llCancelConnection.AutoSize = true;
			this.llCancelConnection.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.llCancelConnection.Location = new System.Drawing.Point(9, 174);
			this.llCancelConnection.Name = "llCancelConnection";
			this.llCancelConnection.Size = new System.Drawing.Size(97, 13);
			this.llCancelConnection.TabIndex = 4;
			this.llCancelConnection.TabStop = true;
			this.llCancelConnection.Text = "Cancel Connection";
			this.llCancelConnection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llCancelConnection_LinkClicked);
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDescription.Location = new System.Drawing.Point(9, 102);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(355, 62);
			this.lblDescription.TabIndex = 38;
			this.lblDescription.Text = "Description";
			// 
			// GameDialogStatus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(376, 196);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.llCancelConnection);
			this.Controls.Add(this.lblSubtitle1);
			this.Controls.Add(this.lblTitle);
			this.EscapeKeyDialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GameDialogStatus";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblSubtitle1;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.LinkLabel llCancelConnection;
		private System.Windows.Forms.Label lblDescription;
	}
}
