using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.Pickup
{
	partial class GameWindowPickup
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
			this.flpForm = new System.Windows.Forms.FlowLayoutPanel();
			this.gbGeneral = new System.Windows.Forms.GroupBox();
			this.flpGeneral = new System.Windows.Forms.FlowLayoutPanel();
			this.chkNothing = new System.Windows.Forms.CheckBox();
			this.gbOptions = new System.Windows.Forms.GroupBox();
			this.flpOptions = new System.Windows.Forms.FlowLayoutPanel();
			this.chkInhibit = new System.Windows.Forms.CheckBox();
			this.chkStop = new System.Windows.Forms.CheckBox();
			this.chkNotCursed = new System.Windows.Forms.CheckBox();
			this.gbWeapons = new System.Windows.Forms.GroupBox();
			this.flpWeapons = new System.Windows.Forms.FlowLayoutPanel();
			this.chkMissileWeapons = new System.Windows.Forms.CheckBox();
			this.chkBow = new System.Windows.Forms.CheckBox();
			this.chkMeleeWeapons = new System.Windows.Forms.CheckBox();
			this.chkArrow = new System.Windows.Forms.CheckBox();
			this.gbGear = new System.Windows.Forms.GroupBox();
			this.flpGear = new System.Windows.Forms.FlowLayoutPanel();
			this.chkArmour = new System.Windows.Forms.CheckBox();
			this.chkBoots = new System.Windows.Forms.CheckBox();
			this.chkCloaks = new System.Windows.Forms.CheckBox();
			this.chkGloves = new System.Windows.Forms.CheckBox();
			this.chkHelmet = new System.Windows.Forms.CheckBox();
			this.chkShield = new System.Windows.Forms.CheckBox();
			this.gbFood = new System.Windows.Forms.GroupBox();
			this.flpFood = new System.Windows.Forms.FlowLayoutPanel();
			this.chkFood = new System.Windows.Forms.CheckBox();
			this.chkDrink = new System.Windows.Forms.CheckBox();
			this.chkFlesh = new System.Windows.Forms.CheckBox();
			this.gbMisc = new System.Windows.Forms.GroupBox();
			this.flpMisc = new System.Windows.Forms.FlowLayoutPanel();
			this.chkKeys = new System.Windows.Forms.CheckBox();
			this.chkValuables = new System.Windows.Forms.CheckBox();
			this.chkJewels = new System.Windows.Forms.CheckBox();
			this.chkContainer = new System.Windows.Forms.CheckBox();
			this.gbReadables = new System.Windows.Forms.GroupBox();
			this.flpReadables = new System.Windows.Forms.FlowLayoutPanel();
			this.chkSpellbook = new System.Windows.Forms.CheckBox();
			this.chkSkillscroll = new System.Windows.Forms.CheckBox();
			this.chkReadables = new System.Windows.Forms.CheckBox();
			this.gbMagical = new System.Windows.Forms.GroupBox();
			this.flpMagical = new System.Windows.Forms.FlowLayoutPanel();
			this.chkMagical = new System.Windows.Forms.CheckBox();
			this.chkPotion = new System.Windows.Forms.CheckBox();
			this.chkMagicDevice = new System.Windows.Forms.CheckBox();
			this.gbRatio = new System.Windows.Forms.GroupBox();
			this.flpRatio = new System.Windows.Forms.FlowLayoutPanel();
			this.rbRatioOff = new System.Windows.Forms.RadioButton();
			this.rbRatio5 = new System.Windows.Forms.RadioButton();
			this.rbRatio10 = new System.Windows.Forms.RadioButton();
			this.rbRatio15 = new System.Windows.Forms.RadioButton();
			this.rbRatio20 = new System.Windows.Forms.RadioButton();
			this.rbRatio25 = new System.Windows.Forms.RadioButton();
			this.rbRatio30 = new System.Windows.Forms.RadioButton();
			this.rbRatio35 = new System.Windows.Forms.RadioButton();
			this.rbRatio40 = new System.Windows.Forms.RadioButton();
			this.rbRatio45 = new System.Windows.Forms.RadioButton();
			this.rbRatio50 = new System.Windows.Forms.RadioButton();
			this.cmsAction = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.bindPickupOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.flpForm.SuspendLayout();
			this.gbGeneral.SuspendLayout();
			this.flpGeneral.SuspendLayout();
			this.gbOptions.SuspendLayout();
			this.flpOptions.SuspendLayout();
			this.gbWeapons.SuspendLayout();
			this.flpWeapons.SuspendLayout();
			this.gbGear.SuspendLayout();
			this.flpGear.SuspendLayout();
			this.gbFood.SuspendLayout();
			this.flpFood.SuspendLayout();
			this.gbMisc.SuspendLayout();
			this.flpMisc.SuspendLayout();
			this.gbReadables.SuspendLayout();
			this.flpReadables.SuspendLayout();
			this.gbMagical.SuspendLayout();
			this.flpMagical.SuspendLayout();
			this.gbRatio.SuspendLayout();
			this.flpRatio.SuspendLayout();
			this.cmsAction.SuspendLayout();
			this.SuspendLayout();
			// 
			// flpForm
			// 
			this.flpForm.AutoScroll = true;
			this.flpForm.Controls.Add(this.gbGeneral);
			this.flpForm.Controls.Add(this.gbOptions);
			this.flpForm.Controls.Add(this.gbWeapons);
			this.flpForm.Controls.Add(this.gbGear);
			this.flpForm.Controls.Add(this.gbFood);
			this.flpForm.Controls.Add(this.gbMisc);
			this.flpForm.Controls.Add(this.gbReadables);
			this.flpForm.Controls.Add(this.gbMagical);
			this.flpForm.Controls.Add(this.gbRatio);
			this.flpForm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpForm.Location = new System.Drawing.Point(0, 0);
			this.flpForm.Name = "flpForm";
			this.flpForm.Size = new System.Drawing.Size(442, 634);
			this.flpForm.TabIndex = 0;
			// 
			// gbGeneral
			// 
			this.gbGeneral.Controls.Add(this.flpGeneral);
			this.gbGeneral.Location = new System.Drawing.Point(3, 3);
			this.gbGeneral.Name = "gbGeneral";
			this.gbGeneral.Size = new System.Drawing.Size(183, 92);
			this.gbGeneral.TabIndex = 6;
			this.gbGeneral.TabStop = false;
			this.gbGeneral.Text = "General";
			// 
			// flpGeneral
			// 
			this.flpGeneral.Controls.Add(this.chkNothing);
			this.flpGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpGeneral.Location = new System.Drawing.Point(3, 16);
			this.flpGeneral.Name = "flpGeneral";
			this.flpGeneral.Size = new System.Drawing.Size(177, 73);
			this.flpGeneral.TabIndex = 0;
			// 
			// chkNothing
			// 
			this.chkNothing.AutoSize = true;
			this.chkNothing.Location = new System.Drawing.Point(3, 3);
			this.chkNothing.Name = "chkNothing";
			this.chkNothing.Size = new System.Drawing.Size(177, 17);
			this.chkNothing.TabIndex = 3;
			this.chkNothing.Text = "Don't Pick Up (Clear Selections)";
			this.chkNothing.UseVisualStyleBackColor = true;
			this.chkNothing.CheckedChanged += new System.EventHandler(this.chkNothing_CheckedChanged);
			// 
			// gbOptions
			// 
			this.gbOptions.Controls.Add(this.flpOptions);
			this.gbOptions.Location = new System.Drawing.Point(192, 3);
			this.gbOptions.Name = "gbOptions";
			this.gbOptions.Size = new System.Drawing.Size(183, 92);
			this.gbOptions.TabIndex = 19;
			this.gbOptions.TabStop = false;
			this.gbOptions.Text = "Options";
			// 
			// flpOptions
			// 
			this.flpOptions.AutoScroll = true;
			this.flpOptions.Controls.Add(this.chkInhibit);
			this.flpOptions.Controls.Add(this.chkStop);
			this.flpOptions.Controls.Add(this.chkNotCursed);
			this.flpOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpOptions.Location = new System.Drawing.Point(3, 16);
			this.flpOptions.Name = "flpOptions";
			this.flpOptions.Size = new System.Drawing.Size(177, 73);
			this.flpOptions.TabIndex = 5;
			// 
			// chkInhibit
			// 
			this.chkInhibit.AutoSize = true;
			this.chkInhibit.Location = new System.Drawing.Point(3, 3);
			this.chkInhibit.Name = "chkInhibit";
			this.chkInhibit.Size = new System.Drawing.Size(147, 17);
			this.chkInhibit.TabIndex = 3;
			this.chkInhibit.Text = "Temporarily Inhibit Pickup";
			this.chkInhibit.UseVisualStyleBackColor = true;
			this.chkInhibit.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkStop
			// 
			this.chkStop.AutoSize = true;
			this.chkStop.Location = new System.Drawing.Point(3, 26);
			this.chkStop.Name = "chkStop";
			this.chkStop.Size = new System.Drawing.Size(118, 17);
			this.chkStop.TabIndex = 4;
			this.chkStop.Text = "Stop Before Pickup";
			this.chkStop.UseVisualStyleBackColor = true;
			this.chkStop.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkNotCursed
			// 
			this.chkNotCursed.AutoSize = true;
			this.chkNotCursed.Location = new System.Drawing.Point(3, 49);
			this.chkNotCursed.Name = "chkNotCursed";
			this.chkNotCursed.Size = new System.Drawing.Size(92, 17);
			this.chkNotCursed.TabIndex = 5;
			this.chkNotCursed.Text = "Ignore Cursed";
			this.chkNotCursed.UseVisualStyleBackColor = true;
			this.chkNotCursed.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// gbWeapons
			// 
			this.gbWeapons.Controls.Add(this.flpWeapons);
			this.gbWeapons.Location = new System.Drawing.Point(3, 101);
			this.gbWeapons.Name = "gbWeapons";
			this.gbWeapons.Size = new System.Drawing.Size(183, 92);
			this.gbWeapons.TabIndex = 4;
			this.gbWeapons.TabStop = false;
			this.gbWeapons.Text = "Weapons";
			// 
			// flpWeapons
			// 
			this.flpWeapons.AutoScroll = true;
			this.flpWeapons.AutoSize = true;
			this.flpWeapons.Controls.Add(this.chkMissileWeapons);
			this.flpWeapons.Controls.Add(this.chkBow);
			this.flpWeapons.Controls.Add(this.chkMeleeWeapons);
			this.flpWeapons.Controls.Add(this.chkArrow);
			this.flpWeapons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpWeapons.Location = new System.Drawing.Point(3, 16);
			this.flpWeapons.Name = "flpWeapons";
			this.flpWeapons.Size = new System.Drawing.Size(177, 73);
			this.flpWeapons.TabIndex = 1;
			// 
			// chkMissileWeapons
			// 
			this.chkMissileWeapons.AutoSize = true;
			this.chkMissileWeapons.Location = new System.Drawing.Point(3, 3);
			this.chkMissileWeapons.Name = "chkMissileWeapons";
			this.chkMissileWeapons.Size = new System.Drawing.Size(104, 17);
			this.chkMissileWeapons.TabIndex = 15;
			this.chkMissileWeapons.Text = "Missle Weapons";
			this.chkMissileWeapons.UseVisualStyleBackColor = true;
			this.chkMissileWeapons.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkBow
			// 
			this.chkBow.AutoSize = true;
			this.chkBow.Location = new System.Drawing.Point(113, 3);
			this.chkBow.Name = "chkBow";
			this.chkBow.Size = new System.Drawing.Size(52, 17);
			this.chkBow.TabIndex = 6;
			this.chkBow.Text = "Bows";
			this.chkBow.UseVisualStyleBackColor = true;
			this.chkBow.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkMeleeWeapons
			// 
			this.chkMeleeWeapons.AutoSize = true;
			this.chkMeleeWeapons.Location = new System.Drawing.Point(3, 26);
			this.chkMeleeWeapons.Name = "chkMeleeWeapons";
			this.chkMeleeWeapons.Size = new System.Drawing.Size(104, 17);
			this.chkMeleeWeapons.TabIndex = 16;
			this.chkMeleeWeapons.Text = "Melee Weapons";
			this.chkMeleeWeapons.UseVisualStyleBackColor = true;
			this.chkMeleeWeapons.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkArrow
			// 
			this.chkArrow.AutoSize = true;
			this.chkArrow.Location = new System.Drawing.Point(113, 26);
			this.chkArrow.Name = "chkArrow";
			this.chkArrow.Size = new System.Drawing.Size(58, 17);
			this.chkArrow.TabIndex = 7;
			this.chkArrow.Text = "Arrows";
			this.chkArrow.UseVisualStyleBackColor = true;
			this.chkArrow.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// gbGear
			// 
			this.gbGear.Controls.Add(this.flpGear);
			this.gbGear.Location = new System.Drawing.Point(192, 101);
			this.gbGear.Name = "gbGear";
			this.gbGear.Size = new System.Drawing.Size(183, 92);
			this.gbGear.TabIndex = 5;
			this.gbGear.TabStop = false;
			this.gbGear.Text = "Gear";
			// 
			// flpGear
			// 
			this.flpGear.AutoScroll = true;
			this.flpGear.AutoSize = true;
			this.flpGear.Controls.Add(this.chkArmour);
			this.flpGear.Controls.Add(this.chkBoots);
			this.flpGear.Controls.Add(this.chkCloaks);
			this.flpGear.Controls.Add(this.chkGloves);
			this.flpGear.Controls.Add(this.chkHelmet);
			this.flpGear.Controls.Add(this.chkShield);
			this.flpGear.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpGear.Location = new System.Drawing.Point(3, 16);
			this.flpGear.Name = "flpGear";
			this.flpGear.Size = new System.Drawing.Size(177, 73);
			this.flpGear.TabIndex = 1;
			// 
			// chkArmour
			// 
			this.chkArmour.Location = new System.Drawing.Point(3, 3);
			this.chkArmour.Name = "chkArmour";
			this.chkArmour.Size = new System.Drawing.Size(60, 17);
			this.chkArmour.TabIndex = 10;
			this.chkArmour.Text = "Armour";
			this.chkArmour.UseVisualStyleBackColor = true;
			this.chkArmour.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkBoots
			// 
			this.chkBoots.Location = new System.Drawing.Point(69, 3);
			this.chkBoots.Name = "chkBoots";
			this.chkBoots.Size = new System.Drawing.Size(60, 17);
			this.chkBoots.TabIndex = 11;
			this.chkBoots.Text = "Boots";
			this.chkBoots.UseVisualStyleBackColor = true;
			this.chkBoots.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkCloaks
			// 
			this.chkCloaks.Location = new System.Drawing.Point(3, 26);
			this.chkCloaks.Name = "chkCloaks";
			this.chkCloaks.Size = new System.Drawing.Size(60, 17);
			this.chkCloaks.TabIndex = 13;
			this.chkCloaks.Text = "Cloaks";
			this.chkCloaks.UseVisualStyleBackColor = true;
			this.chkCloaks.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkGloves
			// 
			this.chkGloves.Location = new System.Drawing.Point(69, 26);
			this.chkGloves.Name = "chkGloves";
			this.chkGloves.Size = new System.Drawing.Size(60, 17);
			this.chkGloves.TabIndex = 12;
			this.chkGloves.Text = "Gloves";
			this.chkGloves.UseVisualStyleBackColor = true;
			this.chkGloves.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkHelmet
			// 
			this.chkHelmet.Location = new System.Drawing.Point(3, 49);
			this.chkHelmet.Name = "chkHelmet";
			this.chkHelmet.Size = new System.Drawing.Size(60, 17);
			this.chkHelmet.TabIndex = 8;
			this.chkHelmet.Text = "Helmets";
			this.chkHelmet.UseVisualStyleBackColor = true;
			this.chkHelmet.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkShield
			// 
			this.chkShield.Location = new System.Drawing.Point(69, 49);
			this.chkShield.Name = "chkShield";
			this.chkShield.Size = new System.Drawing.Size(60, 17);
			this.chkShield.TabIndex = 9;
			this.chkShield.Text = "Shields";
			this.chkShield.UseVisualStyleBackColor = true;
			this.chkShield.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// gbFood
			// 
			this.gbFood.Controls.Add(this.flpFood);
			this.gbFood.Location = new System.Drawing.Point(3, 199);
			this.gbFood.Name = "gbFood";
			this.gbFood.Size = new System.Drawing.Size(183, 92);
			this.gbFood.TabIndex = 17;
			this.gbFood.TabStop = false;
			this.gbFood.Text = "Food";
			// 
			// flpFood
			// 
			this.flpFood.AutoScroll = true;
			this.flpFood.Controls.Add(this.chkFood);
			this.flpFood.Controls.Add(this.chkDrink);
			this.flpFood.Controls.Add(this.chkFlesh);
			this.flpFood.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpFood.Location = new System.Drawing.Point(3, 16);
			this.flpFood.Name = "flpFood";
			this.flpFood.Size = new System.Drawing.Size(177, 73);
			this.flpFood.TabIndex = 5;
			// 
			// chkFood
			// 
			this.chkFood.AutoSize = true;
			this.chkFood.Location = new System.Drawing.Point(3, 3);
			this.chkFood.Name = "chkFood";
			this.chkFood.Size = new System.Drawing.Size(50, 17);
			this.chkFood.TabIndex = 3;
			this.chkFood.Text = "Food";
			this.chkFood.UseVisualStyleBackColor = true;
			this.chkFood.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkDrink
			// 
			this.chkDrink.AutoSize = true;
			this.chkDrink.Location = new System.Drawing.Point(59, 3);
			this.chkDrink.Name = "chkDrink";
			this.chkDrink.Size = new System.Drawing.Size(51, 17);
			this.chkDrink.TabIndex = 4;
			this.chkDrink.Text = "Drink";
			this.chkDrink.UseVisualStyleBackColor = true;
			this.chkDrink.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkFlesh
			// 
			this.chkFlesh.AutoSize = true;
			this.chkFlesh.Location = new System.Drawing.Point(116, 3);
			this.chkFlesh.Name = "chkFlesh";
			this.chkFlesh.Size = new System.Drawing.Size(51, 17);
			this.chkFlesh.TabIndex = 5;
			this.chkFlesh.Text = "Flesh";
			this.chkFlesh.UseVisualStyleBackColor = true;
			this.chkFlesh.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// gbMisc
			// 
			this.gbMisc.Controls.Add(this.flpMisc);
			this.gbMisc.Location = new System.Drawing.Point(192, 199);
			this.gbMisc.Name = "gbMisc";
			this.gbMisc.Size = new System.Drawing.Size(180, 92);
			this.gbMisc.TabIndex = 19;
			this.gbMisc.TabStop = false;
			this.gbMisc.Text = "Misc";
			// 
			// flpMisc
			// 
			this.flpMisc.AutoScroll = true;
			this.flpMisc.Controls.Add(this.chkKeys);
			this.flpMisc.Controls.Add(this.chkValuables);
			this.flpMisc.Controls.Add(this.chkJewels);
			this.flpMisc.Controls.Add(this.chkContainer);
			this.flpMisc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpMisc.Location = new System.Drawing.Point(3, 16);
			this.flpMisc.Name = "flpMisc";
			this.flpMisc.Size = new System.Drawing.Size(174, 73);
			this.flpMisc.TabIndex = 5;
			// 
			// chkKeys
			// 
			this.chkKeys.AutoSize = true;
			this.chkKeys.Location = new System.Drawing.Point(3, 3);
			this.chkKeys.Name = "chkKeys";
			this.chkKeys.Size = new System.Drawing.Size(49, 17);
			this.chkKeys.TabIndex = 14;
			this.chkKeys.Text = "Keys";
			this.chkKeys.UseVisualStyleBackColor = true;
			this.chkKeys.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkValuables
			// 
			this.chkValuables.AutoSize = true;
			this.chkValuables.Location = new System.Drawing.Point(58, 3);
			this.chkValuables.Name = "chkValuables";
			this.chkValuables.Size = new System.Drawing.Size(72, 17);
			this.chkValuables.TabIndex = 5;
			this.chkValuables.Text = "Valuables";
			this.chkValuables.UseVisualStyleBackColor = true;
			this.chkValuables.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkJewels
			// 
			this.chkJewels.AutoSize = true;
			this.chkJewels.Location = new System.Drawing.Point(3, 26);
			this.chkJewels.Name = "chkJewels";
			this.chkJewels.Size = new System.Drawing.Size(58, 17);
			this.chkJewels.TabIndex = 15;
			this.chkJewels.Text = "Jewels";
			this.chkJewels.UseVisualStyleBackColor = true;
			this.chkJewels.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkContainer
			// 
			this.chkContainer.AutoSize = true;
			this.chkContainer.Location = new System.Drawing.Point(67, 26);
			this.chkContainer.Name = "chkContainer";
			this.chkContainer.Size = new System.Drawing.Size(76, 17);
			this.chkContainer.TabIndex = 16;
			this.chkContainer.Text = "Containers";
			this.chkContainer.UseVisualStyleBackColor = true;
			this.chkContainer.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// gbReadables
			// 
			this.gbReadables.Controls.Add(this.flpReadables);
			this.gbReadables.Location = new System.Drawing.Point(3, 297);
			this.gbReadables.Name = "gbReadables";
			this.gbReadables.Size = new System.Drawing.Size(183, 92);
			this.gbReadables.TabIndex = 19;
			this.gbReadables.TabStop = false;
			this.gbReadables.Text = "Readables";
			// 
			// flpReadables
			// 
			this.flpReadables.AutoScroll = true;
			this.flpReadables.Controls.Add(this.chkSpellbook);
			this.flpReadables.Controls.Add(this.chkSkillscroll);
			this.flpReadables.Controls.Add(this.chkReadables);
			this.flpReadables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpReadables.Location = new System.Drawing.Point(3, 16);
			this.flpReadables.Name = "flpReadables";
			this.flpReadables.Size = new System.Drawing.Size(177, 73);
			this.flpReadables.TabIndex = 5;
			// 
			// chkSpellbook
			// 
			this.chkSpellbook.AutoSize = true;
			this.chkSpellbook.Location = new System.Drawing.Point(3, 3);
			this.chkSpellbook.Name = "chkSpellbook";
			this.chkSpellbook.Size = new System.Drawing.Size(82, 17);
			this.chkSpellbook.TabIndex = 3;
			this.chkSpellbook.Text = "Spell Books";
			this.chkSpellbook.UseVisualStyleBackColor = true;
			this.chkSpellbook.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkSkillscroll
			// 
			this.chkSkillscroll.AutoSize = true;
			this.chkSkillscroll.Location = new System.Drawing.Point(91, 3);
			this.chkSkillscroll.Name = "chkSkillscroll";
			this.chkSkillscroll.Size = new System.Drawing.Size(79, 17);
			this.chkSkillscroll.TabIndex = 4;
			this.chkSkillscroll.Text = "Skill Scrolls";
			this.chkSkillscroll.UseVisualStyleBackColor = true;
			this.chkSkillscroll.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkReadables
			// 
			this.chkReadables.AutoSize = true;
			this.chkReadables.Location = new System.Drawing.Point(3, 26);
			this.chkReadables.Name = "chkReadables";
			this.chkReadables.Size = new System.Drawing.Size(77, 17);
			this.chkReadables.TabIndex = 5;
			this.chkReadables.Text = "Readables";
			this.chkReadables.UseVisualStyleBackColor = true;
			this.chkReadables.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// gbMagical
			// 
			this.gbMagical.Controls.Add(this.flpMagical);
			this.gbMagical.Location = new System.Drawing.Point(192, 297);
			this.gbMagical.Name = "gbMagical";
			this.gbMagical.Size = new System.Drawing.Size(180, 92);
			this.gbMagical.TabIndex = 18;
			this.gbMagical.TabStop = false;
			this.gbMagical.Text = "Magical";
			// 
			// flpMagical
			// 
			this.flpMagical.AutoScroll = true;
			this.flpMagical.Controls.Add(this.chkMagical);
			this.flpMagical.Controls.Add(this.chkPotion);
			this.flpMagical.Controls.Add(this.chkMagicDevice);
			this.flpMagical.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpMagical.Location = new System.Drawing.Point(3, 16);
			this.flpMagical.Name = "flpMagical";
			this.flpMagical.Size = new System.Drawing.Size(174, 73);
			this.flpMagical.TabIndex = 5;
			// 
			// chkMagical
			// 
			this.chkMagical.AutoSize = true;
			this.chkMagical.Location = new System.Drawing.Point(3, 3);
			this.chkMagical.Name = "chkMagical";
			this.chkMagical.Size = new System.Drawing.Size(83, 17);
			this.chkMagical.TabIndex = 3;
			this.chkMagical.Text = "Magic Items";
			this.chkMagical.UseVisualStyleBackColor = true;
			this.chkMagical.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkPotion
			// 
			this.chkPotion.AutoSize = true;
			this.chkPotion.Location = new System.Drawing.Point(92, 3);
			this.chkPotion.Name = "chkPotion";
			this.chkPotion.Size = new System.Drawing.Size(61, 17);
			this.chkPotion.TabIndex = 4;
			this.chkPotion.Text = "Potions";
			this.chkPotion.UseVisualStyleBackColor = true;
			this.chkPotion.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// chkMagicDevice
			// 
			this.chkMagicDevice.AutoSize = true;
			this.chkMagicDevice.Location = new System.Drawing.Point(3, 26);
			this.chkMagicDevice.Name = "chkMagicDevice";
			this.chkMagicDevice.Size = new System.Drawing.Size(105, 17);
			this.chkMagicDevice.TabIndex = 5;
			this.chkMagicDevice.Text = "Magical Devices";
			this.chkMagicDevice.UseVisualStyleBackColor = true;
			this.chkMagicDevice.CheckedChanged += new System.EventHandler(this.Chkbox_CheckedChanged);
			// 
			// gbRatio
			// 
			this.gbRatio.Controls.Add(this.flpRatio);
			this.gbRatio.Location = new System.Drawing.Point(3, 395);
			this.gbRatio.Name = "gbRatio";
			this.gbRatio.Size = new System.Drawing.Size(183, 165);
			this.gbRatio.TabIndex = 18;
			this.gbRatio.TabStop = false;
			this.gbRatio.Text = "Ratio Pickup";
			// 
			// flpRatio
			// 
			this.flpRatio.AutoScroll = true;
			this.flpRatio.Controls.Add(this.rbRatioOff);
			this.flpRatio.Controls.Add(this.rbRatio5);
			this.flpRatio.Controls.Add(this.rbRatio10);
			this.flpRatio.Controls.Add(this.rbRatio15);
			this.flpRatio.Controls.Add(this.rbRatio20);
			this.flpRatio.Controls.Add(this.rbRatio25);
			this.flpRatio.Controls.Add(this.rbRatio30);
			this.flpRatio.Controls.Add(this.rbRatio35);
			this.flpRatio.Controls.Add(this.rbRatio40);
			this.flpRatio.Controls.Add(this.rbRatio45);
			this.flpRatio.Controls.Add(this.rbRatio50);
			this.flpRatio.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpRatio.Location = new System.Drawing.Point(3, 16);
			this.flpRatio.Name = "flpRatio";
			this.flpRatio.Size = new System.Drawing.Size(177, 146);
			this.flpRatio.TabIndex = 5;
			// 
			// rbRatioOff
			// 
			this.rbRatioOff.Location = new System.Drawing.Point(3, 3);
			this.rbRatioOff.Name = "rbRatioOff";
			this.rbRatioOff.Size = new System.Drawing.Size(60, 17);
			this.rbRatioOff.TabIndex = 6;
			this.rbRatioOff.TabStop = true;
			this.rbRatioOff.Text = "Off";
			this.rbRatioOff.UseVisualStyleBackColor = true;
			this.rbRatioOff.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// rbRatio5
			// 
			this.rbRatio5.Location = new System.Drawing.Point(69, 3);
			this.rbRatio5.Name = "rbRatio5";
			this.rbRatio5.Size = new System.Drawing.Size(60, 17);
			this.rbRatio5.TabIndex = 7;
			this.rbRatio5.TabStop = true;
			this.rbRatio5.Text = ">= 5";
			this.rbRatio5.UseVisualStyleBackColor = true;
			this.rbRatio5.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// rbRatio10
			// 
			this.rbRatio10.Location = new System.Drawing.Point(3, 26);
			this.rbRatio10.Name = "rbRatio10";
			this.rbRatio10.Size = new System.Drawing.Size(60, 17);
			this.rbRatio10.TabIndex = 8;
			this.rbRatio10.TabStop = true;
			this.rbRatio10.Text = ">= 10";
			this.rbRatio10.UseVisualStyleBackColor = true;
			this.rbRatio10.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// rbRatio15
			// 
			this.rbRatio15.Location = new System.Drawing.Point(69, 26);
			this.rbRatio15.Name = "rbRatio15";
			this.rbRatio15.Size = new System.Drawing.Size(60, 17);
			this.rbRatio15.TabIndex = 9;
			this.rbRatio15.TabStop = true;
			this.rbRatio15.Text = ">= 15";
			this.rbRatio15.UseVisualStyleBackColor = true;
			this.rbRatio15.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// rbRatio20
			// 
			this.rbRatio20.Location = new System.Drawing.Point(3, 49);
			this.rbRatio20.Name = "rbRatio20";
			this.rbRatio20.Size = new System.Drawing.Size(60, 17);
			this.rbRatio20.TabIndex = 10;
			this.rbRatio20.TabStop = true;
			this.rbRatio20.Text = ">= 20";
			this.rbRatio20.UseVisualStyleBackColor = true;
			this.rbRatio20.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// rbRatio25
			// 
			this.rbRatio25.Location = new System.Drawing.Point(69, 49);
			this.rbRatio25.Name = "rbRatio25";
			this.rbRatio25.Size = new System.Drawing.Size(60, 17);
			this.rbRatio25.TabIndex = 11;
			this.rbRatio25.TabStop = true;
			this.rbRatio25.Text = ">= 25";
			this.rbRatio25.UseVisualStyleBackColor = true;
			this.rbRatio25.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// rbRatio30
			// 
			this.rbRatio30.Location = new System.Drawing.Point(3, 72);
			this.rbRatio30.Name = "rbRatio30";
			this.rbRatio30.Size = new System.Drawing.Size(60, 17);
			this.rbRatio30.TabIndex = 12;
			this.rbRatio30.TabStop = true;
			this.rbRatio30.Text = ">= 30";
			this.rbRatio30.UseVisualStyleBackColor = true;
			this.rbRatio30.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// rbRatio35
			// 
			this.rbRatio35.Location = new System.Drawing.Point(69, 72);
			this.rbRatio35.Name = "rbRatio35";
			this.rbRatio35.Size = new System.Drawing.Size(60, 17);
			this.rbRatio35.TabIndex = 13;
			this.rbRatio35.TabStop = true;
			this.rbRatio35.Text = ">= 35";
			this.rbRatio35.UseVisualStyleBackColor = true;
			this.rbRatio35.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// rbRatio40
			// 
			this.rbRatio40.Location = new System.Drawing.Point(3, 95);
			this.rbRatio40.Name = "rbRatio40";
			this.rbRatio40.Size = new System.Drawing.Size(60, 17);
			this.rbRatio40.TabIndex = 14;
			this.rbRatio40.TabStop = true;
			this.rbRatio40.Text = ">= 40";
			this.rbRatio40.UseVisualStyleBackColor = true;
			this.rbRatio40.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// rbRatio45
			// 
			this.rbRatio45.Location = new System.Drawing.Point(69, 95);
			this.rbRatio45.Name = "rbRatio45";
			this.rbRatio45.Size = new System.Drawing.Size(60, 17);
			this.rbRatio45.TabIndex = 15;
			this.rbRatio45.TabStop = true;
			this.rbRatio45.Text = ">= 45";
			this.rbRatio45.UseVisualStyleBackColor = true;
			this.rbRatio45.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// rbRatio50
			// 
			this.rbRatio50.Location = new System.Drawing.Point(3, 118);
			this.rbRatio50.Name = "rbRatio50";
			this.rbRatio50.Size = new System.Drawing.Size(60, 17);
			this.rbRatio50.TabIndex = 16;
			this.rbRatio50.TabStop = true;
			this.rbRatio50.Text = ">= 50";
			this.rbRatio50.UseVisualStyleBackColor = true;
			this.rbRatio50.CheckedChanged += new System.EventHandler(this.rbRatio_CheckedChanged);
			// 
			// cmsAction
			// 
			this.cmsAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.bindPickupOptionsToolStripMenuItem});
			this.cmsAction.Name = "cmsAction";
			this.cmsAction.Size = new System.Drawing.Size(183, 26);
			// 
			// bindPickupOptionsToolStripMenuItem
			// 
			this.bindPickupOptionsToolStripMenuItem.Name = "bindPickupOptionsToolStripMenuItem";
			this.bindPickupOptionsToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.bindPickupOptionsToolStripMenuItem.Text = "Bind Pickup Options";
			this.bindPickupOptionsToolStripMenuItem.Click += new System.EventHandler(this.bindPickupOptionsToolStripMenuItem_Click);
			// 
			// GameWindowPickup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(442, 634);
			this.Controls.Add(this.flpForm);
			this.GameWindowActionMenu = this.cmsAction;
			this.HideOnClose = true;
			this.InitialState = InitialStates.Hidden;
			this.LoadPriority = 2;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "GameWindowPickup";
			this.ShowHint = DockState.Float;
			this.Text = "Auto Pickup";
			this.flpForm.ResumeLayout(false);
			this.gbGeneral.ResumeLayout(false);
			this.flpGeneral.ResumeLayout(false);
			this.flpGeneral.PerformLayout();
			this.gbOptions.ResumeLayout(false);
			this.flpOptions.ResumeLayout(false);
			this.flpOptions.PerformLayout();
			this.gbWeapons.ResumeLayout(false);
			this.gbWeapons.PerformLayout();
			this.flpWeapons.ResumeLayout(false);
			this.flpWeapons.PerformLayout();
			this.gbGear.ResumeLayout(false);
			this.gbGear.PerformLayout();
			this.flpGear.ResumeLayout(false);
			this.gbFood.ResumeLayout(false);
			this.flpFood.ResumeLayout(false);
			this.flpFood.PerformLayout();
			this.gbMisc.ResumeLayout(false);
			this.flpMisc.ResumeLayout(false);
			this.flpMisc.PerformLayout();
			this.gbReadables.ResumeLayout(false);
			this.flpReadables.ResumeLayout(false);
			this.flpReadables.PerformLayout();
			this.gbMagical.ResumeLayout(false);
			this.flpMagical.ResumeLayout(false);
			this.flpMagical.PerformLayout();
			this.gbRatio.ResumeLayout(false);
			this.flpRatio.ResumeLayout(false);
			this.cmsAction.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.FlowLayoutPanel flpForm;
		private System.Windows.Forms.CheckBox chkNothing;
		private System.Windows.Forms.GroupBox gbWeapons;
		private System.Windows.Forms.FlowLayoutPanel flpWeapons;
		private System.Windows.Forms.CheckBox chkBow;
		private System.Windows.Forms.CheckBox chkArrow;
		private System.Windows.Forms.CheckBox chkMissileWeapons;
		private System.Windows.Forms.CheckBox chkMeleeWeapons;
		private System.Windows.Forms.GroupBox gbGear;
		private System.Windows.Forms.FlowLayoutPanel flpGear;
		private System.Windows.Forms.CheckBox chkArmour;
		private System.Windows.Forms.CheckBox chkBoots;
		private System.Windows.Forms.CheckBox chkCloaks;
		private System.Windows.Forms.CheckBox chkGloves;
		private System.Windows.Forms.CheckBox chkHelmet;
		private System.Windows.Forms.CheckBox chkShield;
		private System.Windows.Forms.GroupBox gbFood;
		private System.Windows.Forms.FlowLayoutPanel flpFood;
		private System.Windows.Forms.CheckBox chkFood;
		private System.Windows.Forms.CheckBox chkDrink;
		private System.Windows.Forms.CheckBox chkFlesh;
		private System.Windows.Forms.GroupBox gbMisc;
		private System.Windows.Forms.FlowLayoutPanel flpMisc;
		private System.Windows.Forms.CheckBox chkKeys;
		private System.Windows.Forms.CheckBox chkValuables;
		private System.Windows.Forms.CheckBox chkJewels;
		private System.Windows.Forms.CheckBox chkMagical;
		private System.Windows.Forms.GroupBox gbRatio;
		private System.Windows.Forms.FlowLayoutPanel flpRatio;
		private System.Windows.Forms.GroupBox gbMagical;
		private System.Windows.Forms.FlowLayoutPanel flpMagical;
		private System.Windows.Forms.GroupBox gbReadables;
		private System.Windows.Forms.FlowLayoutPanel flpReadables;
		private System.Windows.Forms.CheckBox chkSpellbook;
		private System.Windows.Forms.CheckBox chkSkillscroll;
		private System.Windows.Forms.CheckBox chkReadables;
		private System.Windows.Forms.GroupBox gbOptions;
		private System.Windows.Forms.FlowLayoutPanel flpOptions;
		private System.Windows.Forms.CheckBox chkInhibit;
		private System.Windows.Forms.CheckBox chkPotion;
		private System.Windows.Forms.CheckBox chkMagicDevice;
		private System.Windows.Forms.CheckBox chkStop;
		private System.Windows.Forms.CheckBox chkNotCursed;
		private System.Windows.Forms.GroupBox gbGeneral;
		private System.Windows.Forms.FlowLayoutPanel flpGeneral;
		private System.Windows.Forms.RadioButton rbRatioOff;
		private System.Windows.Forms.RadioButton rbRatio5;
		private System.Windows.Forms.RadioButton rbRatio10;
		private System.Windows.Forms.RadioButton rbRatio15;
		private System.Windows.Forms.RadioButton rbRatio20;
		private System.Windows.Forms.RadioButton rbRatio25;
		private System.Windows.Forms.RadioButton rbRatio30;
		private System.Windows.Forms.RadioButton rbRatio35;
		private System.Windows.Forms.RadioButton rbRatio40;
		private System.Windows.Forms.RadioButton rbRatio45;
		private System.Windows.Forms.RadioButton rbRatio50;
		private System.Windows.Forms.CheckBox chkContainer;
		private System.Windows.Forms.ContextMenuStrip cmsAction;
		private System.Windows.Forms.ToolStripMenuItem bindPickupOptionsToolStripMenuItem;
	}
}
