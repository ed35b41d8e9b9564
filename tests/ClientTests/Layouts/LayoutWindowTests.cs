/*
 * Checks windows that need the lowest load priority. These are the pickup window against flags the
 * server echoes, the command window's move button with the magic map, and layouts saved, reloaded
 * and reset through the Layout menu. Controls are found by name and private members are reached by
 * reflection. Cell paints the magic map into a bitmap to read a colour at a cell's centre. Replies
 * from the server arrive asynchronously, so changes are awaited with WaitUntil.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClientTests.Client;
using Crossfire.Forms;
using Crossfire.GameWindows;
using Crossfire.GameWindows.MagicMap;
using Crossfire.GameWindows.Messages;
using Crossfire.GameWindows.Pickup;
using Crossfire.GameWindows.Settings;
using Crossfire.GameWindows.Unused;
using StandInServer;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace ClientTests.Layouts
{
    /// <summary>
    /// Auto pickup, the magic map, the command window and the window layouts of the client playing Hero in the
    /// stand-in server, with every window loaded (the command window has LoadPriority -10).
    /// </summary>
    public class LayoutWindowTests : PlayingClientTestBase
    {
        public LayoutWindowTests() : base(-10) { }

        /// <summary>
        /// Searches nested controls and takes the first match. A missing name throws.
        /// </summary>
        private static T Find<T>(Control window, string name) where T : Control => (T)window.Controls.Find(name, true)[0];

        [Fact]
        public void PickupFlagsFromTheServerCheckTheirBoxesAndAChangeSendsAndBindsTheNewFlags()
        {
            var pickup = Window<GameWindowPickup>();
            pickup.Show();
            // The flags last echoed by the server in a pickup message. It stays null until one
            // arrives.
            uint? flags = null;
            Game.ServerToClient.Pickup += (s, e) => flags = e.Flags;

            // New mode with food, bows and a ratio of 10.
            Game.UserCommandManager.SendUserCommand("pickup 2147483794");
            // Waiting on the check box as well as the flags makes sure the window has applied the
            // echoed value.
            WaitUntil(() => flags == 0x80000092u && Find<CheckBox>(pickup, "chkFood").Checked);
            Assert.True(Find<CheckBox>(pickup, "chkBow").Checked);
            Assert.True(Find<RadioButton>(pickup, "rbRatio10").Checked);
            Assert.False(Find<CheckBox>(pickup, "chkDrink").Checked || Find<CheckBox>(pickup, "chkNothing").Checked);

            Find<CheckBox>(pickup, "chkDrink").Checked = true;
            // Ticking drink adds bit 0x20, turning 0x80000092 into 0x800000B2, which the window
            // sends and the server echoes.
            WaitUntil(() => flags == 0x800000B2u);

            string bind = null;
            // Cancelling the bind command captures its text without opening the editor.
            Game.UserCommandManager.OnUserCommand += (s, e) => { bind = e.Command + " " + e.CommandParameters; e.Cancel = true; };
            pickup.TabPageContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(x => x.Text == "Bind Pickup Options").PerformClick();
            // The flags go into the bind command as the decimal 2147483826.
            Assert.Equal("bind pickup " + 0x800000B2u, bind);
        }

        [Fact]
        public void CommandWindowMoveShowsOnTheMagicMapWhichPaintsThePlayersCellAndClearsOnMiddleClick()
        {
            var magicMap = Window<GameWindowMagicMap>();
            var map = Find<Control>(magicMap, "mapControl1");
            // The command window shares the messages' pane; its tab is brought up as a click on it does.
            Window<GameWindowCommand>().Show();
            // A move on its own leaves the magic map window hidden.
            Find<Button>(Window<GameWindowCommand>(), "btnMoveNorth").PerformClick();
            Assert.True(magicMap.IsHidden);

            // Magic mapping shows the magic map window once the server's answer arrives.
            Game.UserCommandManager.SendUserCommand("cast magic mapping");
            WaitUntil(() => !magicMap.IsHidden);
            // The player's cell blinks blue once a second; walls are grey.
            WaitUntil(() => Cell(map, World.StartX, World.StartY - 1) == Color.Blue.ToArgb(), 5);
            // The move put Hero one cell north of the start, which is the cell that turns blue,
            // while cell 0,0 is a wall.
            Assert.Equal(Color.Gray.ToArgb(), Cell(map, 0, 0));

            // The middle click is sent as a press and a release through Control's protected
            // handlers. It clears the map, so the player's cell reads black.
            foreach (var press in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(press, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Middle, 1, 5, 5, 0) });
            Assert.Equal(Color.Black.ToArgb(), Cell(map, World.StartX, World.StartY - 1));
        }

        /// <summary>
        /// The colour at the middle of a cell of the stand-in's map as the magic map paints it.
        /// </summary>
        private int Cell(Control map, int x, int y)
        {
            int width = Server.World.Map[0].Length, height = Server.World.Map.Length;
            var r = map.ClientRectangle;
            // Cells are square and sized to fit the client area less 6 pixels each way, and the
            // map is centred. For example, with a 306x206 area and a 30x20 map the size is 10, and
            // cell 0,0 is sampled at 153 - 150 + 5 = 8 across.
            int size = Math.Min((r.Width - 6) / width, (r.Height - 6) / height);
            using (var bitmap = new Bitmap(r.Width, r.Height))
            {
                map.DrawToBitmap(bitmap, r);
                return bitmap.GetPixel(r.Width / 2 - width * size / 2 + x * size + size / 2, r.Height / 2 - height * size / 2 + y * size + size / 2).ToArgb();
            }
        }

        [Fact]
        public void SavedLayoutLoadsBackWithEachWindowInPlaceAndResetRemovesItForTheDefault()
        {
            // Every window listed in the Window and Options menus, taken from each entry's Tag.
            var windows = new[] { "tsmWindow", "tsmOptions" }.SelectMany(x => ((ToolStripMenuItem)Form.MainMenuStrip.Items[x]).DropDownItems.OfType<ToolStripItem>())
                .Select(x => x.Tag).OfType<GameWindowBase>().ToList();
            // One line per window giving its dock state, hidden flag, pane state and the windows
            // sharing its pane, so whole layouts compare as strings.
            string Places() => string.Join("\n", windows.Select(w => $"{w.Name} {w.DockState} {w.IsHidden} {w.Pane?.DockState}: "
                + string.Join(",", w.Pane?.Contents.OfType<GameWindowBase>().Select(x => x.Name) ?? new string[0])));
            var splitter = Find<SplitContainer>(Window<GameWindowSettings>(), "splitContainer1");
            var layout = (ToolStripMenuItem)Form.MainMenuStrip.Items["tsmLayout"];
            // Picks the location's entry under a Layout submenu. An entry without a Tag stands for
            // Default.
            void Click(string menu, FormMain.LayoutLocations location) => ((ToolStripMenuItem)layout.DropDownItems[menu]).DropDownItems
                .OfType<ToolStripMenuItem>().First(x => (x.Tag ?? FormMain.LayoutLocations.Default).Equals(location)).PerformClick();

            string defaults = Places();
            int defaultSplitter = splitter.SplitterDistance;
            Window<GameWindowCriticalMessages>().Hide();
            Window<GameWindowMagicMap>().Show();
            Window<GameWindowSettings>().Show();
            // The splitter distance is part of what a saved layout brings back.
            splitter.SplitterDistance = defaultSplitter + 40;
            string saved = Places();

            Click("saveLayoutToolStripMenuItem", FormMain.LayoutLocations.Custom1);
            // Saving to Custom1 writes Custom1.layout in the working directory.
            Assert.True(File.Exists("Custom1.layout"));
            Click("reloadLayoutToolStripMenuItem", FormMain.LayoutLocations.Default);
            Assert.Equal(defaults, Places());
            Window<GameWindowSettings>().Show();
            // The splitter returns to its default distance through the reload, which this waits
            // for.
            WaitUntil(() => splitter.SplitterDistance == defaultSplitter);
            Click("reloadLayoutToolStripMenuItem", FormMain.LayoutLocations.Custom1);
            Assert.Equal(saved, Places());
            WaitUntil(() => splitter.SplitterDistance == defaultSplitter + 40);

            // A global layout is saved as well, and the disconnect below loads it.
            Click("saveLayoutToolStripMenuItem", FormMain.LayoutLocations.Global);

            // Reset asks for confirmation in a message box. Answering OK deletes the file and
            // restores the default layout.
            AnswerOk(() => Click("resetLayoutToolStripMenuItem", FormMain.LayoutLocations.Custom1));
            Assert.False(File.Exists("Custom1.layout"));
            Assert.Equal(defaults, Places());
            // A disconnect brings back the global layout.
            Game.Connection.Disconnect();
            WaitUntil(() => Places() == saved);

            // Docking is locked where DockPanelSuite can't allow it (mono), and the lock shows it.
            var dock = (DockPanel)Form.Controls["dpMain"];
            var locked = (ToolStripMenuItem)layout.DropDownItems["lockDockingToolStripMenuItem"];
            // The lock item is checked exactly when end-user docking is off, both before and after
            // a click.
            Assert.Equal(!dock.AllowEndUserDocking, locked.Checked);
            locked.PerformClick();
            Assert.Equal(!dock.AllowEndUserDocking, locked.Checked);
        }

        /// <summary>
        /// Answers the message box the action shows with OK; the base closes boxes unanswered, so it waits meanwhile.
        /// </summary>
        private void AnswerOk(Action action)
        {
            // The base's timer closes message boxes unanswered, so it is stopped while this answer
            // runs and started again afterwards.
            var closer = (Timer)typeof(ClientTestBase).GetField("_MessageBoxCloser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
            closer.Stop();
            using (var answer = new Timer { Interval = 20 })
            {
                // Message boxes are found by their form type's name and accepted by setting
                // DialogResult.
                answer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList().ForEach(x => x.DialogResult = DialogResult.OK);
                answer.Start();
                action();
            }
            closer.Start();
        }
    }
}
