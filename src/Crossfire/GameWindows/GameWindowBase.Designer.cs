using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows
{
	partial class GameWindowBase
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
			this.gwContent = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// gwContent
			// 
			this.gwContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gwContent.Location = new System.Drawing.Point(0, 0);
			this.gwContent.Name = "gwContent";
			this.gwContent.TabIndex = 0;
			this.gwContent.Visible = false;
			this.gwContent.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.gwContent_ControlAdded);
			// 
			// GameWindowBase
			// 
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
			this.Controls.Add(this.gwContent);
			this.Name = "GameWindowBase";
			this.ResumeLayout(false);

		}

		#endregion

		protected System.Windows.Forms.Panel gwContent;
	}
}
