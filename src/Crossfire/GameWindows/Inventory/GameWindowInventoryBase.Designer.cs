namespace Crossfire.GameWindows.Inventory
{
    partial class GameWindowInventoryBase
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
            this.lbItems = new System.Windows.Forms.ListBox();
            this.toolStripFilter = new System.Windows.Forms.ToolStrip();
            this.tsbAll = new Common.WinForms.ToolStripRadioButton();
            this.tsbApplied = new Common.WinForms.ToolStripRadioButton();
            this.tsbUnapplied = new Common.WinForms.ToolStripRadioButton();
            this.tsbUnpaid = new Common.WinForms.ToolStripRadioButton();
            this.tsbCursed = new Common.WinForms.ToolStripRadioButton();
            this.tsbMagic = new Common.WinForms.ToolStripRadioButton();
            this.tsbNotMagic = new Common.WinForms.ToolStripRadioButton();
            this.tsbLocked = new Common.WinForms.ToolStripRadioButton();
            this.tsbUnlocked = new Common.WinForms.ToolStripRadioButton();
            this.tsbUnidentified = new Common.WinForms.ToolStripRadioButton();
            this.tsMisc = new System.Windows.Forms.ToolStrip();
            this.tslblTakeDrop = new System.Windows.Forms.ToolStripLabel();
            this.tsWeightSep = new System.Windows.Forms.ToolStripSeparator();
            this.tslblWeight = new System.Windows.Forms.ToolStripLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripFilter.SuspendLayout();
            this.tsMisc.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbItems
            // 
            this.lbItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbItems.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbItems.ItemHeight = 48;
            this.lbItems.Location = new System.Drawing.Point(0, 50);
            this.lbItems.Name = "lbItems";
            this.lbItems.Size = new System.Drawing.Size(346, 358);
            this.lbItems.TabIndex = 21;
            this.lbItems.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbItems_DrawItem);
            // 
            // toolStripFilter
            // 
            this.toolStripFilter.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAll,
            this.tsbApplied,
            this.tsbUnapplied,
            this.tsbUnpaid,
            this.tsbCursed,
            this.tsbMagic,
            this.tsbNotMagic,
            this.tsbLocked,
            this.tsbUnlocked,
            this.tsbUnidentified});
            this.toolStripFilter.Location = new System.Drawing.Point(0, 0);
            this.toolStripFilter.Name = "toolStripFilter";
            this.toolStripFilter.Padding = new System.Windows.Forms.Padding(1);
            this.toolStripFilter.Size = new System.Drawing.Size(346, 25);
            this.toolStripFilter.TabIndex = 22;
            this.toolStripFilter.Text = "toolStripFilter";
            // 
            // tsbAll
            // 
            this.tsbAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAll.Image = global::Crossfire.Properties.Resources.all;
            this.tsbAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAll.Name = "tsbAll";
            this.tsbAll.Size = new System.Drawing.Size(23, 20);
            this.tsbAll.Text = "All";
            this.tsbAll.CheckedChanged += new System.EventHandler(this.tsrbFilterList_CheckChanged);
            // 
            // tsbApplied
            // 
            this.tsbApplied.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbApplied.Image = global::Crossfire.Properties.Resources.hand;
            this.tsbApplied.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbApplied.Name = "tsbApplied";
            this.tsbApplied.Size = new System.Drawing.Size(23, 20);
            this.tsbApplied.Text = "Applied";
            this.tsbApplied.CheckedChanged += new System.EventHandler(this.tsrbFilterList_CheckChanged);
            // 
            // tsbUnapplied
            // 
            this.tsbUnapplied.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUnapplied.Image = global::Crossfire.Properties.Resources.hand2;
            this.tsbUnapplied.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUnapplied.Name = "tsbUnapplied";
            this.tsbUnapplied.Size = new System.Drawing.Size(23, 20);
            this.tsbUnapplied.Text = "Unapplied";
            this.tsbUnapplied.CheckedChanged += new System.EventHandler(this.tsrbFilterList_CheckChanged);
            // 
            // tsbUnpaid
            // 
            this.tsbUnpaid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUnpaid.Image = global::Crossfire.Properties.Resources.coin;
            this.tsbUnpaid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUnpaid.Name = "tsbUnpaid";
            this.tsbUnpaid.Size = new System.Drawing.Size(23, 20);
            this.tsbUnpaid.Text = "Unpaid";
            this.tsbUnpaid.CheckedChanged += new System.EventHandler(this.tsrbFilterList_CheckChanged);
            // 
            // tsbCursed
            // 
            this.tsbCursed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCursed.Image = global::Crossfire.Properties.Resources.skull;
            this.tsbCursed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCursed.Name = "tsbCursed";
            this.tsbCursed.Size = new System.Drawing.Size(23, 20);
            this.tsbCursed.Text = "Cursed";
            this.tsbCursed.CheckedChanged += new System.EventHandler(this.tsrbFilterList_CheckChanged);
            // 
            // tsbMagic
            // 
            this.tsbMagic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMagic.Image = global::Crossfire.Properties.Resources.magic;
            this.tsbMagic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMagic.Name = "tsbMagic";
            this.tsbMagic.Size = new System.Drawing.Size(23, 20);
            this.tsbMagic.Text = "Magical";
            this.tsbMagic.CheckedChanged += new System.EventHandler(this.tsrbFilterList_CheckChanged);
            // 
            // tsbNotMagic
            // 
            this.tsbNotMagic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNotMagic.Image = global::Crossfire.Properties.Resources.nonmagic;
            this.tsbNotMagic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNotMagic.Name = "tsbNotMagic";
            this.tsbNotMagic.Size = new System.Drawing.Size(23, 20);
            this.tsbNotMagic.Text = "Non-Magical";
            this.tsbNotMagic.CheckedChanged += new System.EventHandler(this.tsrbFilterList_CheckChanged);
            // 
            // tsbLocked
            // 
            this.tsbLocked.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLocked.Image = global::Crossfire.Properties.Resources.locked;
            this.tsbLocked.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLocked.Name = "tsbLocked";
            this.tsbLocked.Size = new System.Drawing.Size(23, 20);
            this.tsbLocked.Text = "Locked";
            this.tsbLocked.CheckedChanged += new System.EventHandler(this.tsrbFilterList_CheckChanged);
            // 
            // tsbUnlocked
            // 
            this.tsbUnlocked.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUnlocked.Image = global::Crossfire.Properties.Resources.unlocked;
            this.tsbUnlocked.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUnlocked.Name = "tsbUnlocked";
            this.tsbUnlocked.Size = new System.Drawing.Size(23, 20);
            this.tsbUnlocked.Text = "Unlocked";
            this.tsbUnlocked.CheckedChanged += new System.EventHandler(this.tsrbFilterList_CheckChanged);
            // 
            // tsbUnidentified
            // 
            this.tsbUnidentified.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUnidentified.Image = global::Crossfire.Properties.Resources.unidentified;
            this.tsbUnidentified.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUnidentified.Name = "tsbUnidentified";
            this.tsbUnidentified.Size = new System.Drawing.Size(23, 20);
            this.tsbUnidentified.Text = "Unidentified";
            this.tsbUnidentified.CheckedChanged += new System.EventHandler(this.tsrbFilterList_CheckChanged);
            // 
            // tsMisc
            // 
            this.tsMisc.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMisc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslblTakeDrop,
            this.tsWeightSep,
            this.tslblWeight});
            this.tsMisc.Location = new System.Drawing.Point(0, 25);
            this.tsMisc.Name = "tsMisc";
            this.tsMisc.Padding = new System.Windows.Forms.Padding(1);
            this.tsMisc.Size = new System.Drawing.Size(346, 25);
            this.tsMisc.TabIndex = 26;
            this.tsMisc.Text = "tsMisc";
            // 
            // tslblTakeDrop
            // 
            this.tslblTakeDrop.Name = "tslblTakeDrop";
            this.tslblTakeDrop.Size = new System.Drawing.Size(61, 20);
            this.tslblTakeDrop.Text = "Take/Drop";
            // 
            // tsWeightSep
            // 
            this.tsWeightSep.Name = "tsWeightSep";
            this.tsWeightSep.Size = new System.Drawing.Size(6, 23);
            // 
            // tslblWeight
            // 
            this.tslblWeight.Name = "tslblWeight";
            this.tslblWeight.Size = new System.Drawing.Size(73, 20);
            this.tslblWeight.Text = "Wt: 0.00/0kg";
            // 
            // GameWindowInventoryBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 408);
            this.Controls.Add(this.lbItems);
            this.Controls.Add(this.tsMisc);
            this.Controls.Add(this.toolStripFilter);
            this.HideOnClose = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GameWindowInventoryBase";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
            this.Text = "Inventory";
            this.Load += new System.EventHandler(this.GameWindowInventory_Load);
            this.SizeChanged += new System.EventHandler(this.GameWindowInventory_SizeChanged);
            this.toolStripFilter.ResumeLayout(false);
            this.toolStripFilter.PerformLayout();
            this.tsMisc.ResumeLayout(false);
            this.tsMisc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox lbItems;
        private System.Windows.Forms.ToolStrip toolStripFilter;
        private Common.WinForms.ToolStripRadioButton tsbAll;
        private Common.WinForms.ToolStripRadioButton tsbApplied;
        private Common.WinForms.ToolStripRadioButton tsbUnapplied;
        private Common.WinForms.ToolStripRadioButton tsbUnpaid;
        private Common.WinForms.ToolStripRadioButton tsbCursed;
        private Common.WinForms.ToolStripRadioButton tsbMagic;
        private Common.WinForms.ToolStripRadioButton tsbNotMagic;
        private Common.WinForms.ToolStripRadioButton tsbLocked;
        private Common.WinForms.ToolStripRadioButton tsbUnlocked;
        private Common.WinForms.ToolStripRadioButton tsbUnidentified;
        private System.Windows.Forms.ToolStrip tsMisc;
        private System.Windows.Forms.ToolStripSeparator tsWeightSep;
        private System.Windows.Forms.ToolStripLabel tslblWeight;
        private System.Windows.Forms.ToolTip toolTip1;
        protected System.Windows.Forms.ToolStripLabel tslblTakeDrop;
    }
}
