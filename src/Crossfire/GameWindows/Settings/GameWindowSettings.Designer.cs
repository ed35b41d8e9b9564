namespace Crossfire.GameWindows.Settings
{
  partial class GameWindowSettings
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
      this.components = new System.ComponentModel.Container();
      this.lvSettings = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.pgSettings = new System.Windows.Forms.PropertyGrid();
      this.cmsReset = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.cmsReset.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lvSettings
      // 
      this.lvSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lvSettings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
      this.lvSettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvSettings.FullRowSelect = true;
      this.lvSettings.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.lvSettings.HideSelection = false;
      this.lvSettings.Location = new System.Drawing.Point(3, 3);
      this.lvSettings.MultiSelect = false;
      this.lvSettings.Name = "lvSettings";
      this.lvSettings.Size = new System.Drawing.Size(194, 390);
      this.lvSettings.TabIndex = 0;
      this.lvSettings.UseCompatibleStateImageBehavior = false;
      this.lvSettings.View = System.Windows.Forms.View.Details;
      this.lvSettings.SelectedIndexChanged += new System.EventHandler(this.lvSettings_SelectedIndexChanged);
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Settings";
      // 
      // pgSettings
      // 
      this.pgSettings.ContextMenuStrip = this.cmsReset;
      this.pgSettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pgSettings.Location = new System.Drawing.Point(3, 3);
      this.pgSettings.Name = "pgSettings";
      this.pgSettings.PropertySort = System.Windows.Forms.PropertySort.Categorized;
      this.pgSettings.Size = new System.Drawing.Size(304, 390);
      this.pgSettings.TabIndex = 1;
      this.pgSettings.ToolbarVisible = false;
      this.pgSettings.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgSettings_PropertyValueChanged);
      // 
      // cmsReset
      // 
      this.cmsReset.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem});
      this.cmsReset.Name = "cmsReset";
      this.cmsReset.Size = new System.Drawing.Size(103, 26);
      this.cmsReset.Opening += new System.ComponentModel.CancelEventHandler(this.cmsReset_Opening);
      // 
      // resetToolStripMenuItem
      // 
      this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
      this.resetToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
      this.resetToolStripMenuItem.Text = "Reset";
      this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.Location = new System.Drawing.Point(0, 0);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.lvSettings);
      this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(3);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.pgSettings);
      this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(3);
      this.splitContainer1.Size = new System.Drawing.Size(514, 396);
      this.splitContainer1.SplitterDistance = 200;
      this.splitContainer1.TabIndex = 2;
      this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
      // 
      // GameWindowSettings
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(514, 396);
      this.Controls.Add(this.splitContainer1);
      this.HideOnClose = true;
      this.InitialState = GameWindowBase.InitialStates.Hidden;
      this.LoadPriority = 1;
      this.Margin = new System.Windows.Forms.Padding(2);
      this.Name = "GameWindowSettings";
      this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
      this.Text = "All Settings";
      this.cmsReset.ResumeLayout(false);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.ListView lvSettings;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.PropertyGrid pgSettings;
    private System.Windows.Forms.ContextMenuStrip cmsReset;
    private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
    private System.Windows.Forms.SplitContainer splitContainer1;
  }
}
