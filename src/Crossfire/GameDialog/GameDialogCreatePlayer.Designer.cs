namespace Crossfire.GameDialog
{
    partial class GameDialogCreatePlayer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameDialogCreatePlayer));
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubtitle1 = new System.Windows.Forms.Label();
            this.lblSubtitle2 = new System.Windows.Forms.Label();
            this.llCancel = new System.Windows.Forms.LinkLabel();
            this.btnCreateCharacter = new Crossfire.Utility.Controls.DescriptionButton();
            this.label3 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.cmbRace = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbClass = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbStart = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rtbInfo = new System.Windows.Forms.RichTextBox();
            this.tlpStats = new System.Windows.Forms.TableLayoutPanel();
            this.lblHeaderRace = new System.Windows.Forms.Label();
            this.lblHeaderTotal = new System.Windows.Forms.Label();
            this.lblHeaderCharacter = new System.Windows.Forms.Label();
            this.lblHeaderClass = new System.Windows.Forms.Label();
            this.lblHeaderStat = new System.Windows.Forms.Label();
            this.lblPoints = new System.Windows.Forms.Label();
            this.cmbRaceChoice = new System.Windows.Forms.ComboBox();
            this.cmbClassChoice = new System.Windows.Forms.ComboBox();
            this.tlpStats.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(234, 36);
            this.lblTitle.TabIndex = 28;
            this.lblTitle.Text = "Character Creation";
            // 
            // lblSubtitle1
            // 
            this.lblSubtitle1.AutoSize = true;
            this.lblSubtitle1.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtitle1.Location = new System.Drawing.Point(12, 71);
            this.lblSubtitle1.Name = "lblSubtitle1";
            this.lblSubtitle1.Size = new System.Drawing.Size(166, 26);
            this.lblSubtitle1.TabIndex = 30;
            this.lblSubtitle1.Text = "Character Options";
            // 
            // lblSubtitle2
            // 
            this.lblSubtitle2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSubtitle2.AutoSize = true;
            this.lblSubtitle2.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtitle2.Location = new System.Drawing.Point(395, 71);
            this.lblSubtitle2.Name = "lblSubtitle2";
            this.lblSubtitle2.Size = new System.Drawing.Size(141, 26);
            this.lblSubtitle2.TabIndex = 31;
            this.lblSubtitle2.Text = "Character Stats";
            // 
            // llCancel
            // 
            this.llCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.llCancel.AutoSize = true;
            this.llCancel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llCancel.Location = new System.Drawing.Point(515, 348);
            this.llCancel.Name = "llCancel";
            this.llCancel.Size = new System.Drawing.Size(131, 13);
            this.llCancel.TabIndex = 100;
            this.llCancel.TabStop = true;
            this.llCancel.Text = "Cancel Character Creation";
            this.llCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llCancel_LinkClicked);
            // 
            // btnCreateCharacter
            // 
            this.btnCreateCharacter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateCharacter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnCreateCharacter.Description = "Create a new character using the selected choices";
            this.btnCreateCharacter.DescriptionFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreateCharacter.DescriptionTextColour = System.Drawing.Color.DimGray;
            this.btnCreateCharacter.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreateCharacter.Location = new System.Drawing.Point(400, 274);
            this.btnCreateCharacter.Name = "btnCreateCharacter";
            this.btnCreateCharacter.Size = new System.Drawing.Size(246, 65);
            this.btnCreateCharacter.TabIndex = 99;
            this.btnCreateCharacter.Text = "Create Character";
            this.btnCreateCharacter.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnCreateCharacter.UseVisualStyleBackColor = false;
            this.btnCreateCharacter.Click += new System.EventHandler(this.btnCreateCharacter_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(15, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 16);
            this.label3.TabIndex = 34;
            this.label3.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.Location = new System.Drawing.Point(96, 107);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(232, 22);
            this.txtName.TabIndex = 0;
            // 
            // cmbRace
            // 
            this.cmbRace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRace.FormattingEnabled = true;
            this.cmbRace.Location = new System.Drawing.Point(96, 135);
            this.cmbRace.Name = "cmbRace";
            this.cmbRace.Size = new System.Drawing.Size(106, 21);
            this.cmbRace.TabIndex = 1;
            this.cmbRace.SelectedIndexChanged += new System.EventHandler(this.cmbRace_SelectedIndexChanged);
            this.cmbRace.Enter += new System.EventHandler(this.cmbRace_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(15, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 16);
            this.label1.TabIndex = 36;
            this.label1.Text = "Race";
            // 
            // cmbClass
            // 
            this.cmbClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClass.FormattingEnabled = true;
            this.cmbClass.Location = new System.Drawing.Point(96, 162);
            this.cmbClass.Name = "cmbClass";
            this.cmbClass.Size = new System.Drawing.Size(106, 21);
            this.cmbClass.TabIndex = 3;
            this.cmbClass.SelectedIndexChanged += new System.EventHandler(this.cmbClass_SelectedIndexChanged);
            this.cmbClass.Enter += new System.EventHandler(this.cmbClass_Enter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(15, 163);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 16);
            this.label2.TabIndex = 38;
            this.label2.Text = "Class";
            // 
            // cmbStart
            // 
            this.cmbStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStart.FormattingEnabled = true;
            this.cmbStart.Location = new System.Drawing.Point(96, 189);
            this.cmbStart.Name = "cmbStart";
            this.cmbStart.Size = new System.Drawing.Size(232, 21);
            this.cmbStart.TabIndex = 5;
            this.cmbStart.SelectedIndexChanged += new System.EventHandler(this.cmbStart_SelectedIndexChanged);
            this.cmbStart.Enter += new System.EventHandler(this.cmbStart_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(15, 189);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 16);
            this.label4.TabIndex = 40;
            this.label4.Text = "Start";
            // 
            // rtbInfo
            // 
            this.rtbInfo.BackColor = System.Drawing.Color.White;
            this.rtbInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbInfo.Location = new System.Drawing.Point(9, 225);
            this.rtbInfo.Name = "rtbInfo";
            this.rtbInfo.ReadOnly = true;
            this.rtbInfo.Size = new System.Drawing.Size(335, 136);
            this.rtbInfo.TabIndex = 6;
            this.rtbInfo.Text = "";
            // 
            // tlpStats
            // 
            this.tlpStats.ColumnCount = 5;
            this.tlpStats.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpStats.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpStats.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpStats.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpStats.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpStats.Controls.Add(this.lblHeaderRace, 1, 0);
            this.tlpStats.Controls.Add(this.lblHeaderTotal, 4, 0);
            this.tlpStats.Controls.Add(this.lblHeaderCharacter, 3, 0);
            this.tlpStats.Controls.Add(this.lblHeaderClass, 2, 0);
            this.tlpStats.Controls.Add(this.lblHeaderStat, 0, 0);
            this.tlpStats.Location = new System.Drawing.Point(350, 107);
            this.tlpStats.Name = "tlpStats";
            this.tlpStats.RowCount = 1;
            this.tlpStats.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStats.Size = new System.Drawing.Size(296, 154);
            this.tlpStats.TabIndex = 42;
            // 
            // lblHeaderRace
            // 
            this.lblHeaderRace.AutoSize = true;
            this.lblHeaderRace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeaderRace.Location = new System.Drawing.Point(62, 0);
            this.lblHeaderRace.Name = "lblHeaderRace";
            this.lblHeaderRace.Size = new System.Drawing.Size(53, 154);
            this.lblHeaderRace.TabIndex = 47;
            this.lblHeaderRace.Text = "Race";
            this.lblHeaderRace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblHeaderTotal
            // 
            this.lblHeaderTotal.AutoSize = true;
            this.lblHeaderTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeaderTotal.Location = new System.Drawing.Point(239, 0);
            this.lblHeaderTotal.Name = "lblHeaderTotal";
            this.lblHeaderTotal.Size = new System.Drawing.Size(54, 154);
            this.lblHeaderTotal.TabIndex = 46;
            this.lblHeaderTotal.Text = "Total";
            this.lblHeaderTotal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblHeaderCharacter
            // 
            this.lblHeaderCharacter.AutoSize = true;
            this.lblHeaderCharacter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeaderCharacter.Location = new System.Drawing.Point(180, 0);
            this.lblHeaderCharacter.Name = "lblHeaderCharacter";
            this.lblHeaderCharacter.Size = new System.Drawing.Size(53, 154);
            this.lblHeaderCharacter.TabIndex = 45;
            this.lblHeaderCharacter.Text = "Character";
            this.lblHeaderCharacter.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblHeaderClass
            // 
            this.lblHeaderClass.AutoSize = true;
            this.lblHeaderClass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeaderClass.Location = new System.Drawing.Point(121, 0);
            this.lblHeaderClass.Name = "lblHeaderClass";
            this.lblHeaderClass.Size = new System.Drawing.Size(53, 154);
            this.lblHeaderClass.TabIndex = 44;
            this.lblHeaderClass.Text = "Class";
            this.lblHeaderClass.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblHeaderStat
            // 
            this.lblHeaderStat.AutoSize = true;
            this.lblHeaderStat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeaderStat.Location = new System.Drawing.Point(3, 0);
            this.lblHeaderStat.Name = "lblHeaderStat";
            this.lblHeaderStat.Size = new System.Drawing.Size(53, 154);
            this.lblHeaderStat.TabIndex = 43;
            this.lblHeaderStat.Text = "Stat";
            this.lblHeaderStat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblPoints
            // 
            this.lblPoints.Location = new System.Drawing.Point(555, 74);
            this.lblPoints.Name = "lblPoints";
            this.lblPoints.Size = new System.Drawing.Size(91, 23);
            this.lblPoints.TabIndex = 43;
            this.lblPoints.Text = "0 / 0";
            this.lblPoints.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbRaceChoice
            // 
            this.cmbRaceChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRaceChoice.FormattingEnabled = true;
            this.cmbRaceChoice.Location = new System.Drawing.Point(204, 135);
            this.cmbRaceChoice.Name = "cmbRaceChoice";
            this.cmbRaceChoice.Size = new System.Drawing.Size(124, 21);
            this.cmbRaceChoice.TabIndex = 2;
            this.cmbRaceChoice.Enter += new System.EventHandler(this.cmbRaceChoice_Enter);
            // 
            // cmbClassChoice
            // 
            this.cmbClassChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClassChoice.FormattingEnabled = true;
            this.cmbClassChoice.Location = new System.Drawing.Point(204, 162);
            this.cmbClassChoice.Name = "cmbClassChoice";
            this.cmbClassChoice.Size = new System.Drawing.Size(124, 21);
            this.cmbClassChoice.TabIndex = 4;
            this.cmbClassChoice.Enter += new System.EventHandler(this.cmbClassChoice_Enter);
            // 
            // GameDialogCreatePlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(658, 373);
            this.Controls.Add(this.cmbClassChoice);
            this.Controls.Add(this.cmbRaceChoice);
            this.Controls.Add(this.lblPoints);
            this.Controls.Add(this.tlpStats);
            this.Controls.Add(this.rtbInfo);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbStart);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbClass);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbRace);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnCreateCharacter);
            this.Controls.Add(this.llCancel);
            this.Controls.Add(this.lblSubtitle2);
            this.Controls.Add(this.lblSubtitle1);
            this.Controls.Add(this.lblTitle);
            this.EscapeKeyDialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GameDialogCreatePlayer";
            this.Load += new System.EventHandler(this.GameDialogCreatePlayer_Load);
            this.tlpStats.ResumeLayout(false);
            this.tlpStats.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSubtitle1;
        private System.Windows.Forms.Label lblSubtitle2;
        private System.Windows.Forms.LinkLabel llCancel;
        private Crossfire.Utility.Controls.DescriptionButton btnCreateCharacter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.ComboBox cmbRace;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbClass;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbStart;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RichTextBox rtbInfo;
        private System.Windows.Forms.TableLayoutPanel tlpStats;
        private System.Windows.Forms.Label lblHeaderRace;
        private System.Windows.Forms.Label lblHeaderTotal;
        private System.Windows.Forms.Label lblHeaderCharacter;
        private System.Windows.Forms.Label lblHeaderClass;
        private System.Windows.Forms.Label lblHeaderStat;
        private System.Windows.Forms.Label lblPoints;
        private System.Windows.Forms.ComboBox cmbRaceChoice;
        private System.Windows.Forms.ComboBox cmbClassChoice;
    }
}
