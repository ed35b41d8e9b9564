using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using ClientTests.Client;
using Crossfire.GameWindows;
using Crossfire.GameWindows.MiniMap;
using CrossfireCore.ManagedObjects;
using Xunit;

namespace ClientTests.MiniMap
{
    /// <summary>
    /// The mini map of the client playing Hero on the stand-in server, opened from its menu item.
    /// </summary>
    public class MiniMapTests : PlayingClientTestBase
    {
        private readonly GameWindowMiniMap Window;
        private readonly ListBox SavedMaps;

        public MiniMapTests()
        {
            // Mono's file dialog opens in the folder it last used, kept in ~/.mono/mwf_config. An earlier run's test
            // folder is gone, and there the dialog's Save does nothing.
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "mwf_config"));
            Window = Window<GameWindowMiniMap>();
            ((ToolStripMenuItem)Form.MainMenuStrip.Items["tsmWindow"]).DropDownItems.OfType<ToolStripMenuItem>().Single(x => x.Tag == Window).PerformClick();
            SavedMaps = Field<ListBox>("lbSavedMaps");
            WaitUntil(() => Map.Cells.Any(x => x.Layers[6].Face != 0));
        }

        private T Field<T>(string name) => (T)typeof(GameWindowMiniMap).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window);

        private MapObject Map => Game.MapManager.MapObject;

        private MapObject Saved(int row) => (MapObject)SavedMaps.Items[row].GetType().GetProperty("Map").GetValue(SavedMaps.Items[row]);

        private void Walk(params string[] directions)
        {
            foreach (string direction in directions)
            {
                MapCell player = Map.Cells.Single(x => x.Layers[6].Face != 0);
                Game.UserCommandManager.SendUserCommand(direction);
                WaitUntil(() => Map.Cells.SingleOrDefault(x => x.Layers[6].Face != 0) is MapCell now && now != player);
            }
        }

        /// <summary>
        /// The colour the mini map draws at the middle of a cell of the live map.
        /// </summary>
        private Color Drawn(MapCell cell)
        {
            Control control = Field<Control>("mapControl1");
            Rectangle canvas = control.DisplayRectangle;
            canvas.Inflate(-GameWindowMiniMap.MapControlOffset, -GameWindowMiniMap.MapControlOffset);
            int tile = Math.Min(canvas.Width / Map.Width, canvas.Height / Map.Height);
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                return bitmap.GetPixel(canvas.X + canvas.Width / 2 - Map.Width * tile / 2 + (cell.WorldX - Map.MinX) * tile + tile / 2,
                    canvas.Y + canvas.Height / 2 - Map.Height * tile / 2 + (cell.WorldY - Map.MinY) * tile + tile / 2);
            }
        }

        /// <summary>
        /// The colour of the top face of a cell, as the stand-in made its image.
        /// </summary>
        private Color TopColour(MapCell cell) => Server.World.Faces.Single(x => x.Number == cell.Layers.Last(l => l.Face != 0).Face).Colour;

        private static string Xml(MapObject map)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(MapObject)).Serialize(writer, map);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Answers the next file dialog with the path, typed into its name box and accepted.
        /// </summary>
        private static void AnswerFileDialog(string path)
        {
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "DialogForm");
                if (form == null)
                    return;
                timer.Dispose();
                object dialog = form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void LiveMapIsDrawnAsThePlayerMoves()
        {
            Assert.Same(Window, Game.MapWindow);
            Assert.Equal(11, Map.Width);
            MapCell start = Map.Cells.Single(x => x.Layers[6].Face != 0);
            WaitUntil(() => Drawn(start) == TopColour(start));

            // A step east scrolls the view: the map grows by a column and the player is drawn one cell on.
            Walk("east");
            MapCell player = Map.Cells.Single(x => x.Layers[6].Face != 0);
            Assert.Equal((12, start.WorldX + 1, start.WorldY), (Map.Width, player.WorldX, player.WorldY));
            WaitUntil(() => Drawn(player) == TopColour(player) && Drawn(start) == TopColour(start) && TopColour(start) != TopColour(player));
        }

        [Fact]
        public void SavedMapsAreKeptSavedLoadedAndMergedBack()
        {
            // Down the stairs and up again: each new map keeps the one before as a saved map, newest first.
            Walk("southeast", "east", "east", "east");
            Assert.Equal(8, Map.Width);
            Walk("east", "west");
            Assert.Equal(3, SavedMaps.Items.Count);
            MapObject haven = Saved(2), cellar = Saved(1);
            Assert.Equal((13, 12, 8, 5), (haven.Width, haven.Height, cellar.Width, cellar.Height));

            // Saved to a file and loaded back: a row of its own below the live map, equal to the saved one.
            string file = Path.GetFullPath("haven.cfmap");
            SavedMaps.SelectedIndex = 2;
            AnswerFileDialog(file);
            Field<ToolStripButton>("tsbSaveMap").PerformClick();
            AnswerFileDialog(file);
            Field<ToolStripButton>("tsbLoadMap").PerformClick();
            Assert.Equal((4, 1, "haven"), (SavedMaps.Items.Count, SavedMaps.SelectedIndex, SavedMaps.Items[1].ToString()));
            Assert.Equal(Xml(haven), Xml(Saved(1)));

            // The cellar matches nothing here and stays; Haven goes into the live map, which keeps its own cells
            // and gains those it lacked, where they lie now (the view starts 4 east and 1 south of the first visit's).
            SavedMaps.SelectedIndex = 2;
            Field<ToolStripButton>("tsbMerge").PerformClick();
            Assert.Contains("Unable to merge", MessageBoxes.Single());
            // A file that can't be written is told.
            AnswerFileDialog("/proc/cellar.cfmap");
            Field<ToolStripButton>("tsbSaveMap").PerformClick();
            Assert.Equal("Failed to save map", MessageBoxes.Last());
            // Haven is merged as a map from another visit, whose cells lie elsewhere: a copy moved 50 east and 30 south.
            MapObject far = new MapObject();
            foreach (MapCell cell in haven.Cells)
            {
                MapCell moved = cell.SaveCell();
                (moved.WorldX, moved.WorldY) = (cell.WorldX + 50, cell.WorldY + 30);
                far.SetCell(moved);
            }
            Common.Utility.XmlHelper.ObjectToXml(far, file);
            AnswerFileDialog(file);
            Field<ToolStripButton>("tsbLoadMap").PerformClick();
            MapCell[] own = Map.Cells.ToArray();
            SavedMaps.SelectedIndex = 1;
            Field<ToolStripButton>("tsbMerge").PerformClick();
            Assert.Equal(4, SavedMaps.Items.Count);
            Assert.All(own, x => Assert.Same(x, Map.GetCell(x.WorldX, x.WorldY)));
            Assert.All(haven.Cells, x => Assert.Equal(x.Layers[0].Face, Map.GetCell(x.WorldX - 4, x.WorldY - 1).Layers[0].Face));
            Assert.True(Map.Cells.Count > own.Length);
        }
    }
}
