/*
 * These tests drive the Quests and Knowledge windows of a client that is already playing. They
 * reach private controls through the reflection helpers from CharacterWindowTests, press tool bar
 * buttons with PerformClick, and raise protected mouse handlers directly. Commands typed as the
 * user change quest state on the server. Every change reaches the UI asynchronously, so each check
 * after a server round trip goes through WaitUntil. Server text arrives through MessageManager
 * into a list that the handler fills under a lock, and the tests read it under that same lock.
 */
using System.Linq;
using System.Windows.Forms;
using ClientTests.Client;
using Crossfire.GameWindows.Knowledge;
using Crossfire.GameWindows.Quests;
using CrossfireCore.Objects;
using Xunit;
using static ClientTests.Character.CharacterWindowTests;

namespace ClientTests.Character
{
    /// <summary>
    /// Hero's quests and knowledge from the stand-in server in their windows, filtered as their tool bars choose.
    /// </summary>
    public class QuestKnowledgeWindowTests : PlayingClientTestBase
    {
        [Fact]
        public void QuestsFollowTheFilterAndAnUpdateMovesOneToCompleted()
        {
            var messages = MessagesFrom(Game);
            var window = Window<GameWindowQuests>();
            var tree = Field<TreeView>(window, "tvQuests");
            string[] Titles() => tree.Nodes.Cast<TreeNode>().Select(x => x.Text).ToArray();
            // Waiting on the QuestManager count rather than the tree makes sure all three quests
            // have arrived before the default view, which shows one title, is checked.
            WaitUntil(() => Game.QuestManager.Count() == 3);
            Assert.Equal(new[] { "The Lost Ring" }, Titles());
            Assert.True(tree.Height > window.ClientSize.Height / 2, "the tool strip leaves the tree its room");
            Assert.Equal("Find the lost ring somewhere in town.", tree.Nodes[0].ToolTipText);

            // Under the Completed filter two titles show in this order; pressing tsbReplay then
            // narrows them to one.
            Field<ToolStripItem>(window, "tsrbCompleted").PerformClick();
            Assert.Equal(new[] { "Rat Problem", "Daily Bread" }, Titles());
            Field<ToolStripItem>(window, "tsbReplay").PerformClick();
            Assert.Equal(new[] { "Rat Problem" }, Titles());

            // Picking up the rusty ring moves the quest on; dropping it for its owner takes it to its last step, which ends it.
            Field<ToolStripItem>(window, "tsrbActive").PerformClick();
            Game.UserCommandManager.SendUserCommand("take rusty ring");
            // The node's tooltip carries the quest's current step, so a change in its text shows
            // that the server moved the quest on.
            WaitUntil(() => tree.Nodes[0].ToolTipText == "Bring the rusty ring back to its owner.");
            Game.UserCommandManager.SendUserCommand("drop rusty ring");
            // An empty tree under the Active filter is the sign that the dropped ring ended the
            // quest.
            WaitUntil(() => Titles().Length == 0);
            Field<ToolStripItem>(window, "tsrbCompleted").PerformClick();
            Assert.Equal(new[] { "The Lost Ring", "Rat Problem" }, Titles());
            Field<ToolStripItem>(window, "tsrbAll").PerformClick();
            // tsbReplay is pressed a second time here, and with All chosen the three quests then
            // show.
            Field<ToolStripItem>(window, "tsbReplay").PerformClick();
            Assert.Equal(3, Titles().Length);

            // A double click asks the server for the quest by its code.
            tree.SelectedNode = tree.Nodes.Find("1", false).Single();
            Raise(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(tree.SelectedNode, MouseButtons.Left, 2, 0, 0));
            // The reply is expected as the title, a newline and the quest's full text.
            WaitUntil(() => { lock (messages) return messages.Any(x => x.StartsWith("The Lost Ring\nFind the lost ring") && x.EndsWith("where its owner will find it.")); });
        }

        [Fact]
        public void KnowledgeIsFilteredByTypeAndShownOnDoubleClick()
        {
            var messages = MessagesFrom(Game);
            var window = Window<GameWindowKnowledge>();
            var list = Field<ListBox>(window, "lbItems");
            var strip = Field<ToolStrip>(window, "tsFilter");
            string[] Titles() => list.Items.Cast<KnowledgeData>().Select(x => x.Title).ToArray();
            // Both the filter strip and the list are awaited before either is read, so neither is
            // checked half filled.
            WaitUntil(() => strip.Items.Count == 3 && list.Items.Count == 3);
            var filters = strip.Items.Cast<ToolStripItem>().ToList();
            Assert.Equal(new[] { "All Types", "Monsters", "Alchemy" }, filters.Select(x => x.Text));

            // Index 0 of the strip is All Types, so 1 and 2 are the two knowledge types in strip
            // order.
            filters[1].PerformClick();
            Assert.Equal(new[] { "kobold", "giant rat" }, Titles());
            filters[2].PerformClick();
            Assert.Equal(new[] { "water of the wise" }, Titles());

            // After the Alchemy filter the only entry, at index 0, is water of the wise.
            list.SelectedIndex = 0;
            Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            WaitUntil(() => { lock (messages) return messages.Contains("water of the wise\nSeven waters and a pinch of salt make a water of the wise."); });
        }
    }
}
