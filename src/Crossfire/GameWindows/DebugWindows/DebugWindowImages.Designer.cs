namespace Crossfire.GameWindows.DebugWindows
{
	partial class DebugWindowImages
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
			this.lbImages = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lbImages
			// 
			this.lbImages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbImages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbImages.FormattingEnabled = true;
			this.lbImages.ItemHeight = 60;
			this.lbImages.Location = new System.Drawing.Point(0, 0);
			this.lbImages.Name = "lbImages";
			this.lbImages.Size = new System.Drawing.Size(225, 398);
			this.lbImages.TabIndex = 19;
			this.lbImages.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
			// 
			// DebugWindowImages
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(225, 398);
			this.Controls.Add(this.lbImages);
			this.HideOnClose = true;
			this.LoadPriority = -5;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "DebugWindowImages";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
			this.Text = "Debug Images";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ListBox lbImages;
	}
}
