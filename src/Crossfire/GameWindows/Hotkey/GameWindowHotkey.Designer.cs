namespace Crossfire.GameWindows.Hotkey
{
	partial class GameWindowHotkey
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
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tsHotkey = new System.Windows.Forms.ToolStrip();
            this.SuspendLayout();
            // 
            // tsHotkey
            // 
            this.tsHotkey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsHotkey.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsHotkey.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.tsHotkey.Location = new System.Drawing.Point(0, 0);
            this.tsHotkey.Name = "tsHotkey";
            this.tsHotkey.Padding = new System.Windows.Forms.Padding(1);
            this.tsHotkey.Size = new System.Drawing.Size(339, 398);
            this.tsHotkey.TabIndex = 7;
            this.tsHotkey.Text = "toolStrip1";
            // 
            // GameWindowHotkey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 398);
            this.Controls.Add(this.tsHotkey);
            this.HideOnClose = true;
            this.InitialState = GameWindowBase.InitialStates.Hidden;
            this.LoadPriority = 8;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GameWindowHotkey";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockTop;
            this.Text = "Hotkey Bar";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
        private System.Windows.Forms.ToolStrip tsHotkey;
    }
}
