using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClientTests.Client;
using Crossfire.GameWindows.Character;
using Crossfire.GameWindows.DebugWindows;
using Crossfire.Utility.Controls;
using Xunit;

namespace ClientTests.Character
{
    /// <summary>
    /// Hero's stats block from the stand-in server in the Character window, the stats debug window (loaded by a
    /// lowered MinimumLoadPriority) and the status bar.
    /// </summary>
    public class CharacterWindowTests : PlayingClientTestBase
    {
        public CharacterWindowTests() : base(minimumLoadPriority: -6) { }

        internal static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        internal static void Raise(Control control, string method, System.EventArgs e) =>
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        internal static List<string> MessagesFrom(Crossfire.GameInstance game)
        {
            var messages = new List<string>();
            game.MessageManager.Message += (s, e) => { lock (messages) messages.Add(e.Message); };
            return messages;
        }

        [Fact]
        public void StatsBlockFillsTheCharacterWindowAndTheStatsList()
        {
            var window = Window<GameWindowCharacter>();
            var stats = Field<ListView>(window, "lvItems");
            // God is the last stat of the block.
            WaitUntil(() => stats.Items.Cast<ListViewItem>().Any(x => x.Text == "God"));
            Assert.Equal("5", Field<Label>(window, "lblLevel").Text);
            var exp = Field<LightstackLabel>(window, "llExp");
            // Level 5 of the exp_table: 8000 needed, Hero has 100 more; the bar runs to level 6's 16000.
            Assert.Equal(16000f, exp.MaxValue);
            Assert.Equal(8100f, exp.Value);
            Assert.Equal("Hero the fighter", Field<Label>(window, "lblPlayerTitle").Text);
            var rows = stats.Items.Cast<ListViewItem>().ToDictionary(x => x.Text, x => x.SubItems[1].Text);
            Assert.Equal("30%", rows["Fire"]);
            Assert.Equal("-10%", rows["Cold"]);
            Assert.Equal("16", rows["Strength"]);
            Assert.Equal("Information", rows["Attuned"]);
            Assert.Equal("the Sun", rows["God"]);
            Assert.False(rows.ContainsKey("Base Strength"));

            // Every stat received has its one row in the debug list, the level with the next level's experience.
            var list = Field<ListView>(Window<DebugWindowStatsList>(), "lvStatSkill").Items.Cast<ListViewItem>().ToList();
            // 61 stats, of which Exp and Exp64 share the row Experience.
            Assert.Equal(60, list.Count);
            Assert.Equal("5 (16000xp)", list.Single(x => x.Text == "Level").SubItems[1].Text);
            Assert.Equal("Resistances", list.Single(x => x.Text == "Fire").Group.Header);

            // The range rotates on the server; the last shoot type is a skill.
            var range = Field<Label>(window, "lblRange");
            Assert.Equal("Range: nothing", range.Text);
            Raise(Field<Label>(window, "lblRotateBackward"), "OnClick", System.EventArgs.Empty);
            WaitUntil(() => range.Text == "Skill: literacy");
            Raise(Field<Label>(window, "lblRotateForward"), "OnClick", System.EventArgs.Empty);
            WaitUntil(() => range.Text == "Range: nothing");
        }

        [Fact]
        public void AppliedEquipmentIsExaminedOnDoubleClickAndRunFireFollowTheServersFlags()
        {
            var messages = MessagesFrom(Game);
            var equipment = Field<ListBox>(Window<GameWindowCharacter>(), "lbEquipment");
            WaitUntil(() => equipment.Items.Count == 1);
            Assert.Equal("leather armour", Game.ItemManager.GetItemByTag((uint)equipment.Items[0]).Name);
            equipment.SelectedIndex = 0;
            Raise(equipment, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            WaitUntil(() => { lock (messages) return messages.Any(x => x.Contains("Soft armour")); });

            var runFire = Field<ToolStripStatusLabel>(Form, "slblRunFire");
            Assert.Equal(string.Empty, runFire.Text);
            Game.UserCommandManager.SendUserCommand("run 3; fire 3");
            WaitUntil(() => runFire.Text == "Fire, Run");
            Game.UserCommandManager.SendUserCommand("run_stop");
            WaitUntil(() => runFire.Text == "Fire");
        }
    }
}
