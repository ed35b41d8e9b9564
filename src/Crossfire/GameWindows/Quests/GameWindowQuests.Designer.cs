using System;
using Common.WinForms;

namespace Crossfire.GameWindows.Quests
{
    partial class GameWindowQuests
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tvQuests = new Common.WinForms.TreeViewEnableMiddleMouse();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsrbActive = new Common.WinForms.ToolStripRadioButton();
            this.tsrbCompleted = new Common.WinForms.ToolStripRadioButton();
            this.tsrbAll = new Common.WinForms.ToolStripRadioButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbReplay = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvQuests
            // 
            this.tvQuests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvQuests.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvQuests.FullRowSelect = true;
            this.tvQuests.Location = new System.Drawing.Point(88, 0);
            this.tvQuests.Name = "tvQuests";
            this.tvQuests.ShowLines = false;
            this.tvQuests.ShowNodeToolTips = true;
            this.tvQuests.ShowPlusMinus = false;
            this.tvQuests.ShowRootLines = false;
            this.tvQuests.Size = new System.Drawing.Size(457, 398);
            this.tvQuests.TabIndex = 5;
            this.tvQuests.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvQuests_BeforeCollapse);
            this.tvQuests.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvQuests_BeforeExpand);
            this.tvQuests.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvQuests_DrawNode);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsrbActive,
            this.tsrbCompleted,
            this.tsrbAll,
            this.toolStripSeparator1,
            this.tsbReplay});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(1);
            this.toolStrip1.Size = new System.Drawing.Size(545, 25);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsrbActive
            // 
            this.tsrbActive.Checked = true;
            this.tsrbActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsrbActive.Image = global::Crossfire.Properties.Resources.CheckBoxUnchecked_16x;
            this.tsrbActive.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrbActive.Name = "tsrbActive";
            this.tsrbActive.Size = new System.Drawing.Size(83, 20);
            this.tsrbActive.Text = "Active";
            this.tsrbActive.Click += new System.EventHandler(this.tsrbFilter_CheckedChanged);
            // 
            // tsrbCompleted
            // 
            this.tsrbCompleted.Image = global::Crossfire.Properties.Resources.CheckBoxChecked_16x;
            this.tsrbCompleted.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrbCompleted.Name = "tsrbCompleted";
            this.tsrbCompleted.Size = new System.Drawing.Size(83, 20);
            this.tsrbCompleted.Text = "Completed";
            this.tsrbCompleted.Click += new System.EventHandler(this.tsrbFilter_CheckedChanged);
            // 
            // tsrbAll
            // 
            this.tsrbAll.Image = global::Crossfire.Properties.Resources.CheckBoxMixed_16x;
            this.tsrbAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsrbAll.Name = "tsrbAll";
            this.tsrbAll.Size = new System.Drawing.Size(83, 20);
            this.tsrbAll.Text = "All Quests";
            this.tsrbAll.CheckedChanged += new System.EventHandler(this.tsrbFilter_CheckedChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(83, 6);
            // 
            // tsbReplay
            // 
            this.tsbReplay.Checked = true;
            this.tsbReplay.CheckOnClick = true;
            this.tsbReplay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbReplay.Image = global::Crossfire.Properties.Resources.Next_16x;
            this.tsbReplay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbReplay.Name = "tsbReplay";
            this.tsbReplay.Size = new System.Drawing.Size(83, 20);
            this.tsbReplay.Text = "Replayable";
            this.tsbReplay.Click += new System.EventHandler(this.tsrbFilter_CheckedChanged);
            // 
            // GameWindowQuests
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 398);
            this.Controls.Add(this.tvQuests);
            this.Controls.Add(this.toolStrip1);
            this.HideOnClose = true;
            this.LoadPriority = 13;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GameWindowQuests";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
            this.Text = "Quest List";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TreeViewEnableMiddleMouse tvQuests;
        #endregion

        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private ToolStripRadioButton tsrbAll;
        private ToolStripRadioButton tsrbActive;
        private ToolStripRadioButton tsrbCompleted;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbReplay;

    }
}
