/*
 * Shows each character stat the server reports as one row of a grouped ListView, kept current as
 * new values arrive. HookGameInstance subscribes ServerToClient_Stats to the server's Stats event,
 * and UnhookGameInstance removes it. Each event picks a group name and sometimes rewrites the
 * value, then adds or updates the row whose text equals the stat's description. ClearGameWindow
 * empties the list, and a SizeChanged handler keeps the value column filling the window.
 */
using Common.Utility;
using Common.WinForms;
using CrossfireCore.NewClient;
using static CrossfireCore.ServerInterface.MessageHandler;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.DebugWindows
{
    [Export(typeof(GameWindowBase))]
    public class DebugWindowStatsList : GameWindowBase
    {
        private System.ComponentModel.IContainer components;
        private ListView lvStatSkill;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;

        public DebugWindowStatsList()
        {
            InitializeComponent();
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            // Must stay paired with the removal in UnhookGameInstance, or one update could be
            // handled twice.
            gameInstance.ServerToClient.Stats += ServerToClient_Stats;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.ServerToClient.Stats -= ServerToClient_Stats;
        }

        protected override void ClearGameWindow(ClearTypeFlags ClearTypes)
        {
            // ClearTypes is not checked, so every clear removes all rows.
            lvStatSkill.UIThread(delegate ()
            {
                lvStatSkill.Items.Clear();
            });
        }

        private void DebugWindowStats_SizeChanged(object sender, EventArgs e)
        {
            // The value column takes the width left after the stat column, less 10 pixels; for
            // example, a 225-wide client area and a 93-wide first column give 122.
            lvStatSkill.Columns[1].Width = lvStatSkill.ClientSize.Width - lvStatSkill.Columns[0].Width - 10;
        }

        private void ServerToClient_Stats(object sender, StatEventArgs e)
        {
            var StatName = e.Stat.GetDescription();
            var StatValue = e.Value;
            // Stats matched by no case below keep this group.
            var Group = "Unknown";

            switch (e.Stat)
            {
                case CharacterStats.Hp:
                case CharacterStats.MaxHp:
                case CharacterStats.Sp:
                case CharacterStats.MaxSp:
                case CharacterStats.Speed:
                case CharacterStats.Food:
                case CharacterStats.Title:
                case CharacterStats.Grace:
                case CharacterStats.MaxGrace:
                case CharacterStats.WeightLim:
                case CharacterStats.Exp64:
                    Group = "Character";
                    break;
                case CharacterStats.Level:
                    Group = "Character";
                    // The level is shown with the experience-table entry at level + 1, so a value
                    // of "5" reads entry 6; e.Value must parse as an int here.
                    StatValue = $"{e.Value} ({gameInstance.Info.ExperienceTable[int.Parse(e.Value) + 1]}xp)";
                    break;
                case CharacterStats.Str:
                case CharacterStats.Int:
                case CharacterStats.Wis:
                case CharacterStats.Dex:
                case CharacterStats.Con:
                case CharacterStats.Cha:
                case CharacterStats.Pow:
                    Group = "Ability Scores";
                    break;
                case CharacterStats.Wc:
                case CharacterStats.Ac:
                case CharacterStats.Dam:
                case CharacterStats.Armour:
                case CharacterStats.WeapSp:
                case CharacterStats.Range:
                    Group = "Equipment";
                    break;
                case CharacterStats.SpellAttune:
                case CharacterStats.SpellRepel:
                case CharacterStats.SpellDeny:
                    Group = "Spellcasting";
                    // The numeric value is replaced by its spell-path text; if Info is null the
                    // shown value becomes null.
                    StatValue = gameInstance.Info?.GetSpellPath(uint.Parse(e.Value));
                    break;
                // These stats are left in the "Unknown" group.
                case CharacterStats.Exp:
                case CharacterStats.Flags:
                    break;
                default:
                    // Stat codes 100 to 117 inclusive count as resistances; any other code stays
                    // "Unknown".
                    if ((int)e.Stat >= 100 && (int)e.Stat <= 117)
                    {
                        Group = "Resistances";
                    }
                    break;
            }

            lvStatSkill.UIThread(delegate ()
            {
                // Rows are keyed by description text, so stats with the same description share one
                // row.
                var item = lvStatSkill.Items.OfType<ListViewItem>().FirstOrDefault(x => x.Text == StatName);
                if (item == null)
                {
                    item = lvStatSkill.Items.Add(StatName);
                    item.SubItems.Add(StatValue);
                    // The group is found by name or created with the same name and header, and is
                    // set only when the row is first added.
                    item.Group = lvStatSkill.Groups.OfType<ListViewGroup>().FirstOrDefault(x => x.Name == Group) ?? lvStatSkill.Groups.Add(Group, Group);
                }
                else
                {
                    item.SubItems[1].Text = StatValue;
                }
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lvStatSkill = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            SuspendLayout();

            lvStatSkill.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
            lvStatSkill.Dock = DockStyle.Fill;
            lvStatSkill.FullRowSelect = true;
            lvStatSkill.HideSelection = false;
            lvStatSkill.Location = new Point(0, 0);
            lvStatSkill.MultiSelect = false;
            lvStatSkill.Name = "lvStatSkill";
            lvStatSkill.Size = new Size(225, 398);
            lvStatSkill.TabIndex = 4;
            lvStatSkill.UseCompatibleStateImageBehavior = false;
            lvStatSkill.View = View.Details;

            columnHeader1.Text = "Stat";
            columnHeader1.Width = 93;

            columnHeader2.Text = "Value";
            columnHeader2.Width = 141;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(225, 398);
            Controls.Add(lvStatSkill);
            HideOnClose = true;
            LoadPriority = -6;
            Margin = new Padding(2);
            Name = "DebugWindowStatsList";
            ShowHint = DockState.DockLeft;
            Text = "Stats List";
            SizeChanged += DebugWindowStats_SizeChanged;
            ResumeLayout(false);
        }
    }
}
