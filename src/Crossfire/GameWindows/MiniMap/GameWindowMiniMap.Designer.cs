namespace Crossfire.GameWindows.MiniMap
{
    partial class GameWindowMiniMap
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private global::Crossfire.Utility.Controls.SelectableControl mapControl1;
        private System.Windows.Forms.ListBox lbSavedMaps;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mapControl1 = new global::Crossfire.Utility.Controls.SelectableControl();
            this.lbSavedMaps = new System.Windows.Forms.ListBox();
            this.tsMiniMap = new IxriTo.WinForms.Controls.ExtendedToolStrip();
            this.tsbToggleMapList = new IxriTo.WinForms.Controls.BindableToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSaveMap = new System.Windows.Forms.ToolStripButton();
            this.tsbLoadMap = new System.Windows.Forms.ToolStripButton();
            this.tsbRenameMap = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMerge = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDeleteMap = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClearSavedMaps = new System.Windows.Forms.ToolStripButton();
            this.gwContent.SuspendLayout();
            this.tsMiniMap.SuspendLayout();
            this.SuspendLayout();
            //
            // gwContent
            //
            this.gwContent.Controls.Add(this.mapControl1);
            this.gwContent.Controls.Add(this.lbSavedMaps);
            this.gwContent.Controls.Add(this.tsMiniMap);
            this.gwContent.Size = new System.Drawing.Size(534, 386);
            //
            // mapControl1
            //
            this.mapControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapControl1.Location = new System.Drawing.Point(120, 25);
            this.mapControl1.Name = "mapControl1";
            this.mapControl1.Size = new System.Drawing.Size(414, 361);
            this.mapControl1.TabIndex = 0;
            this.mapControl1.Text = "mapControl1";
            this.mapControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.mapControl_Paint);
            //
            // lbSavedMaps
            //
            this.lbSavedMaps.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbSavedMaps.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbSavedMaps.FormattingEnabled = true;
            this.lbSavedMaps.ItemHeight = 40;
            this.lbSavedMaps.Location = new System.Drawing.Point(0, 25);
            this.lbSavedMaps.Name = "lbSavedMaps";
            this.lbSavedMaps.Size = new System.Drawing.Size(120, 361);
            this.lbSavedMaps.TabIndex = 1;
            this.lbSavedMaps.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbSavedMaps_DrawItem);
            this.lbSavedMaps.SelectedIndexChanged += new System.EventHandler(this.lbMaps_SelectedIndexChanged);
            //
            // tsMiniMap
            //
            this.tsMiniMap.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMiniMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbToggleMapList,
            this.toolStripSeparator1,
            this.tsbSaveMap,
            this.tsbLoadMap,
            this.tsbRenameMap,
            this.toolStripSeparator2,
            this.tsbMerge,
            this.toolStripSeparator3,
            this.tsbDeleteMap,
            this.toolStripSeparator4,
            this.tsbClearSavedMaps});
            this.tsMiniMap.Location = new System.Drawing.Point(0, 0);
            this.tsMiniMap.Name = "tsMiniMap";
            this.tsMiniMap.Padding = new System.Windows.Forms.Padding(1);
            this.tsMiniMap.Size = new System.Drawing.Size(534, 25);
            this.tsMiniMap.TabIndex = 35;
            this.tsMiniMap.Text = "tsZoom";
            //
            // tsbToggleMapList
            //
            this.tsbToggleMapList.CheckOnClick = true;
            this.tsbToggleMapList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbToggleMapList.Image = global::Crossfire.Properties.Resources.DetailDataView_16x;
            this.tsbToggleMapList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbToggleMapList.Name = "tsbToggleMapList";
            this.tsbToggleMapList.Size = new System.Drawing.Size(23, 20);
            this.tsbToggleMapList.Text = "Toggle Map List";
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            //
            // tsbSaveMap
            //
            this.tsbSaveMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSaveMap.Image = global::Crossfire.Properties.Resources.SaveTable_16x;
            this.tsbSaveMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSaveMap.Name = "tsbSaveMap";
            this.tsbSaveMap.Size = new System.Drawing.Size(23, 20);
            this.tsbSaveMap.Text = "Save Selected Map";
            this.tsbSaveMap.Click += new System.EventHandler(this.tsbSaveMap_Click);
            //
            // tsbLoadMap
            //
            this.tsbLoadMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLoadMap.Image = global::Crossfire.Properties.Resources.Download_16x;
            this.tsbLoadMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLoadMap.Name = "tsbLoadMap";
            this.tsbLoadMap.Size = new System.Drawing.Size(23, 20);
            this.tsbLoadMap.Text = "Load Maps";
            this.tsbLoadMap.Click += new System.EventHandler(this.tsbLoadMap_Click);
            //
            // tsbRenameMap
            //
            this.tsbRenameMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRenameMap.Image = global::Crossfire.Properties.Resources.Rename_16x;
            this.tsbRenameMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRenameMap.Name = "tsbRenameMap";
            this.tsbRenameMap.Size = new System.Drawing.Size(23, 20);
            this.tsbRenameMap.Text = "Rename Selected Map";
            this.tsbRenameMap.Click += new System.EventHandler(this.tsbRenameMap_Click);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
            //
            // tsbMerge
            //
            this.tsbMerge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMerge.Image = global::Crossfire.Properties.Resources.Merge_16x;
            this.tsbMerge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMerge.Name = "tsbMerge";
            this.tsbMerge.Size = new System.Drawing.Size(23, 20);
            this.tsbMerge.Text = "Merge Map (SLOW)";
            this.tsbMerge.Click += new System.EventHandler(this.tsbMerge_Click);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
            //
            // tsbDeleteMap
            //
            this.tsbDeleteMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDeleteMap.Image = global::Crossfire.Properties.Resources.Cancel_16x;
            this.tsbDeleteMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeleteMap.Name = "tsbDeleteMap";
            this.tsbDeleteMap.Size = new System.Drawing.Size(23, 20);
            this.tsbDeleteMap.Text = "Delete Selected Map";
            this.tsbDeleteMap.Click += new System.EventHandler(this.tsbDeleteMap_Click);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 23);
            //
            // tsbClearSavedMaps
            //
            this.tsbClearSavedMaps.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClearSavedMaps.Image = global::Crossfire.Properties.Resources.DeleteAllRows_16x;
            this.tsbClearSavedMaps.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClearSavedMaps.Name = "tsbClearSavedMaps";
            this.tsbClearSavedMaps.Size = new System.Drawing.Size(23, 20);
            this.tsbClearSavedMaps.Text = "Clear All Saved Maps";
            this.tsbClearSavedMaps.Click += new System.EventHandler(this.tsbClearSavedMaps_Click);
            //
            // GameWindowMiniMap
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 411);
            this.HideOnClose = true;
            this.InitialState = GameWindowBase.InitialStates.Hidden;
            this.LoadPriority = 5;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GameWindowMiniMap";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            this.Text = "Mini Map";
            this.SizeChanged += new System.EventHandler(this.GameWindowMap_SizeChanged);
            this.gwContent.ResumeLayout(false);
            this.gwContent.PerformLayout();
            this.tsMiniMap.ResumeLayout(false);
            this.tsMiniMap.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IxriTo.WinForms.Controls.ExtendedToolStrip tsMiniMap;
        private System.Windows.Forms.ToolStripButton tsbClearSavedMaps;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private IxriTo.WinForms.Controls.BindableToolStripButton tsbToggleMapList;
        private System.Windows.Forms.ToolStripButton tsbSaveMap;
        private System.Windows.Forms.ToolStripButton tsbLoadMap;
        private System.Windows.Forms.ToolStripButton tsbRenameMap;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbDeleteMap;
        private System.Windows.Forms.ToolStripButton tsbMerge;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    }
}
