/*
 * Builds a GameWindowDungeonMaster outside FormMain, giving it a fresh GameInstance and a
 * SettingsManager on a temporary file. The tests check what the window makes from its game data:
 * its toolbars and tab menu, the commands their items send, the prompt for a parameter, and the
 * toolbar settings kept in its custom layout string. Sent collects each command through
 * OnUserCommand and cancels it, so no connection is needed. Dispose removes the window and the
 * temporary file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.Settings;
using Crossfire;
using Crossfire.GameWindows.DungeonMaster;
using Crossfire.Utility.Forms;
using CrossfireData;
using Xunit;

namespace ClientTests.ClientUi
{
    /// <summary>
    /// A window on the GameWindow base, given its game instance and settings as FormMain does.
    /// </summary>
    public class GameWindowDataTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates the file, so Dispose deletes it whether or not any settings were
        /// written.
        /// </summary>
        private readonly string SettingsFile = Path.GetTempFileName();
        private readonly GameWindowDungeonMaster Window = new GameWindowDungeonMaster();
        private readonly List<string> Sent = new List<string>();

        public GameWindowDataTests()
        {
            Window.gameInstance = new GameInstance();
            Window.settingsManager = new SettingsManager(SettingsFile);
            // Commands are caught on their way to the server.
            Window.gameInstance.UserCommandManager.OnUserCommand += (s, e) =>
            {
                // Trim drops the trailing space when a command has no parameters, so Become DM is
                // recorded as just "dm".
                Sent.Add((e.Command + " " + e.CommandParameters).Trim());
                // Cancel stops the command from going on toward the server, which this
                // GameInstance never connected to.
                e.Cancel = true;
            };
        }

        public void Dispose()
        {
            Window.Dispose();
            File.Delete(SettingsFile);
        }

        /// <summary>
        /// Single fails the test unless there is exactly one flow panel and exactly one toolbar
        /// with that name.
        /// </summary>
        private ToolStrip Toolbar(string name) =>
            Window.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<ToolStrip>().Single(x => x.Name == name);

        /// <summary>
        /// Separators are shown as "-" so they can be compared in the expected arrays.
        /// </summary>
        private static string[] Texts(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().Select(x => x is ToolStripSeparator ? "-" : x.Text).ToArray();

        [Fact]
        public void GameDataBuildsTheWindowsToolbarAndMenu()
        {
            ToolStrip commands = Toolbar("ToolStripGameWindowDungeonMaster_Commands");
            Assert.Equal(new[] { "Become DM", "Leave DM Mode", "-", "Goto Map", "Reset Map", "Create Item", "Players" }, Texts(commands.Items));
            Assert.Equal("dm", ((GameCommand)commands.Items[0].Tag).CommandString);
            // Players is the seventh item. It is a drop-down with its own commands, and Kick
            // Player sits after a separator.
            ToolStripDropDownButton players = Assert.IsType<ToolStripDropDownButton>(commands.Items[6]);
            Assert.Equal(new[] { "Summon Player", "Teleport To Player", "-", "Kick Player" }, Texts(players.DropDownItems));
            Assert.Equal(new[] { "Help" }, Texts(Toolbar("ToolStripGameWindowDungeonMaster_Help").Items));

            // The tab menu holds the same commands and help below the window's own items.
            string[] menu = Texts(Window.TabPageContextMenuStrip.Items);
            Assert.Equal(new[] { "Configure Toolbars", "-", "Become DM" }, menu.Take(3));
            Assert.Equal("Help", menu.Last());

            commands.Items[0].PerformClick();
            Assert.Equal(new[] { "dm" }, Sent);
        }

        [Fact]
        public void CommandWithParameterAsksBeforeSending()
        {
            ToolStripItem gotoMap = Toolbar("ToolStripGameWindowDungeonMaster_Commands").Items.Cast<ToolStripItem>().Single(x => x.Text == "Goto Map");
            List<string> prompts = new List<string>();
            string answer = null;

            // The prompt is modal, so PerformClick does not return until it closes. This WinForms
            // timer keeps ticking inside the prompt's message loop and answers the prompt from
            // there.
            using (Timer timer = new Timer() { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form prompt = Application.OpenForms.OfType<FormPromptString>().FirstOrDefault();
                    if (prompt == null)
                        return;
                    prompts.Add(prompt.Text);
                    prompt.Controls.OfType<TextBox>().Single().Text = answer;
                    // A null answer cancels the prompt instead of submitting an empty string.
                    prompt.DialogResult = answer == null ? DialogResult.Cancel : DialogResult.OK;
                };
                timer.Start();

                // The spaces around the path are removed before sending, as the assertion shows.
                answer = " /world/world_105_115 ";
                gotoMap.PerformClick();
                Assert.Equal(new[] { "goto /world/world_105_115" }, Sent);

                // A cancelled prompt sends nothing.
                answer = null;
                gotoMap.PerformClick();
                Assert.Single(Sent);
            }
            // Both clicks opened the prompt, the cancelled one included.
            Assert.Equal(new[] { "Enter Map Path", "Enter Map Path" }, prompts);
        }

        [Fact]
        public void ToolbarSettingsGoWithTheLayout()
        {
            // Layout strings are key=value pairs separated by semicolons.
            Window.LoadCustomLayout("tbshow=False;tbloc=Left");
            string layout = Window.SaveCustomLayout();
            Assert.Contains("tbshow=False", layout);
            Assert.Contains("tbloc=Left", layout);

            // Settings missing from a loaded layout go back to their defaults.
            Window.LoadCustomLayout("tbgrip=False");
            // Only settings that differ from their defaults are written. After this load the
            // layout holds just tbgrip, and after a reset it is empty.
            Assert.Equal("tbgrip=False", Window.SaveCustomLayout());
            Window.ResetCustomLayout();
            Assert.Equal(string.Empty, Window.SaveCustomLayout());
        }
    }
}
