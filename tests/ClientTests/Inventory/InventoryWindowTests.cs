/*
 * Plays Hero on a local server and works the inventory, ground, container and equipment windows
 * through their own controls. Private fields are read by reflection, and rows are selected and
 * action menu entries clicked as a user would. InventoryTestBase waits until both the inventory
 * and the ground are filled, so each fact starts from the same items. Changes made through the
 * server come back asynchronously, which is why most steps are followed by WaitUntil. Filter
 * clicks act on the client alone and are asserted at once.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClientTests.Client;
using Common.WinForms.ActionMenuHelper;
using Crossfire.GameWindows.Inventory;
using Crossfire.Utility.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace ClientTests.Inventory
{
    /// <summary>
    /// A client playing Hero on the stand-in server, with the inventory windows filled; their rows are read and
    /// their action menus clicked as the user does.
    /// </summary>
    public abstract class InventoryTestBase : PlayingClientTestBase
    {
        /// <summary>
        /// Waiting on both the sack and the two apples keeps a fact from starting before both
        /// windows have been filled from the server.
        /// </summary>
        protected InventoryTestBase(int minimumLoadPriority = 0) : base(minimumLoadPriority)
        {
            WaitUntil(() => Rows(Window<GameWindowInventory>()).Contains("sack") && Rows(Window<GameWindowGround>()).Contains("apple x2"));
        }

        /// <summary>
        /// Reads a private instance field declared on GameWindowInventoryBase, so it works for
        /// every derived window. A wrong name makes GetField return null and the GetValue call
        /// throw.
        /// </summary>
        protected static T Field<T>(GameWindowInventoryBase window, string name) =>
            (T)typeof(GameWindowInventoryBase).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);

        /// <summary>
        /// The window's rows as "name" or "name xN".
        /// </summary>
        protected string[] Rows(GameWindowInventoryBase window) => Field<ListBox>(window, "lbItems").Items.Cast<uint>()
            .Select(x => Game.ItemManager.GetItemByTag(x)).Where(x => x != null).Select(x => x.Name + (x.NumberOf > 1 ? " x" + x.NumberOf : "")).ToArray();

        /// <summary>
        /// Selects the item's row and clicks the action menu entry.
        /// </summary>
        protected void Act(GameWindowInventoryBase window, string item, string action)
        {
            ListBox list = Field<ListBox>(window, "lbItems");
            // FindIndex gives -1 when no row has that name, which leaves no row selected.
            list.SelectedIndex = list.Items.Cast<uint>().ToList().FindIndex(x => Game.ItemManager.GetItemByTag(x).Name == item);
            // Single throws unless exactly one menu entry starts with the action text, so an
            // action prefix must not match two entries.
            Field<ListBoxActionMenuHelper>(window, "_listBoxActionHelper").ActionMenu.Items.OfType<ToolStripMenuItem>()
                .Single(x => x.Text.StartsWith(action)).PerformClick();
        }
    }

    /// <summary>
    /// Equipment loads only with the lower minimum load priority; it lists what is applied.
    /// </summary>
    public class EquipmentWindowTests : InventoryTestBase
    {
        public EquipmentWindowTests() : base(-1) { }

        [Fact]
        public void EquipmentListsTheAppliedItems()
        {
            var equipment = Window<GameWindowEquipment>();
            // At the start, only the leather armour is applied.
            Assert.Equal(new[] { "leather armour" }, Rows(equipment));
            Act(Window<GameWindowInventory>(), "short sword", "Apply");
            // The newly applied sword is listed ahead of the armour.
            WaitUntil(() => Rows(equipment).SequenceEqual(new[] { "short sword", "leather armour" }));
            Act(Window<GameWindowInventory>(), "leather armour", "Apply");
            // Applying the armour a second time unapplies it, leaving only the sword.
            WaitUntil(() => Rows(equipment).SequenceEqual(new[] { "short sword" }));
        }
    }

    public class InventoryWindowTests : InventoryTestBase
    {
        [Fact]
        public void OpeningAContainerShowsItsWindowAndHidingTheWindowClosesIt()
        {
            var inventory = Window<GameWindowInventory>();
            var container = Window<GameWindowContainer>();
            // The container window stays hidden until a container is opened.
            Assert.Equal(DockState.Hidden, container.DockState);

            // Applying the sack opens it. The window then shows, lists the sack's two items and
            // puts the container's name in its caption.
            Act(inventory, "sack", "Apply");
            WaitUntil(() => container.DockState != DockState.Hidden && Rows(container).Length == 2);
            Assert.Equal(new[] { "potion of healing", "scroll of light" }, Rows(container));
            Assert.Equal("Container: Sack", container.Text);

            // Store puts one of the three breads into the open sack, Store again takes it out.
            Field<NumericUpDown>(inventory, "udNrof").Value = 1;
            Act(inventory, "bread", "Store");
            // Both windows must change before going on: the sack gains a single bread and the
            // inventory keeps two.
            WaitUntil(() => Rows(container).Contains("bread") && Rows(inventory).Contains("bread x2"));
            Act(container, "bread", "Store");
            WaitUntil(() => Rows(container).Length == 2 && Rows(inventory).Contains("bread"));

            // The window's close button hides it, which closes the sack on the server.
            container.Pane.CloseActiveContent();
            // Waiting on HasOpenContainer checks that hiding the window reached the server, not
            // only the window itself.
            WaitUntil(() => !Game.ItemManager.HasOpenContainer);
            Assert.Equal(DockState.Hidden, container.DockState);
            Assert.Empty(Rows(container));
            // Once the sack is closed, its contents appear neither in the container window nor
            // among the inventory rows.
            Assert.DoesNotContain("potion of healing", Rows(inventory));

            // Closed by applying the sack again, the window hides without opening it anew.
            Act(inventory, "sack", "Apply");
            WaitUntil(() => container.DockState != DockState.Hidden);
            // The second apply closes the sack, so the window must hide and no container may stay
            // open.
            Act(inventory, "sack", "Apply");
            WaitUntil(() => container.DockState == DockState.Hidden && !Game.ItemManager.HasOpenContainer);
            // One more command's round trip gives any late reopening from the server time to
            // arrive before the final check.
            ushort id = Game.UserCommandManager.SendUserCommand("inventory");
            WaitUntil(() => !Game.UserCommandManager.WaitingForCommand(id));
            Assert.False(Game.ItemManager.HasOpenContainer);
        }
        [Fact]
        public void DropAndEmptyMoveItemsToTheGroundTheCountBoxSettingTheCount()
        {
            var inventory = Window<GameWindowInventory>();
            var ground = Window<GameWindowGround>();

            // Drop Item moves the sword from the inventory rows to the ground rows.
            Act(inventory, "short sword", "Drop Item");
            WaitUntil(() => Rows(ground).Contains("short sword"));
            Assert.DoesNotContain("short sword", Rows(inventory));
            // Empty puts the potion and the scroll from the sack onto the ground.
            Act(inventory, "sack", "Empty");
            WaitUntil(() => Rows(ground).Contains("potion of healing") && Rows(ground).Contains("scroll of light"));

            // The count box gives drop its repeat: two of the three breads go.
            Field<NumericUpDown>(inventory, "udNrof").Value = 2;
            // This is sent as a typed command rather than a menu action, so the repeat comes only
            // from the inventory's box.
            Game.UserCommandManager.SendUserCommand("drop bread");
            WaitUntil(() => Rows(ground).Contains("bread x2"));
            // One bread is left and is listed without a count.
            Assert.Contains("bread", Rows(inventory));

            // The ground's box counts a take.
            Field<NumericUpDown>(ground, "udNrof").Value = 1;
            // With the ground's box at 1, one of the two apples is taken and the other stays on
            // the ground.
            Game.UserCommandManager.SendUserCommand("take apple");
            WaitUntil(() => Rows(inventory).Contains("apple") && Rows(ground).Contains("apple"));
        }

        [Fact]
        public void FiltersShowOnlyMatchingItemsAndLockAndRenameChangeTheListedItem()
        {
            var inventory = Window<GameWindowInventory>();
            // Find searches nested controls, and Single expects exactly one ToolStrip with that
            // name.
            ToolStripItemCollection filters = inventory.Controls.Find("toolStripFilter", true).OfType<ToolStrip>().Single().Items;

            // Each filter button replaces the previous filter rather than adding to it. Cursed
            // shows only the dagger, applied only the armour and locked only the ring.
            filters["tsbCursed"].PerformClick();
            Assert.Equal(new[] { "dagger" }, Rows(inventory));
            filters["tsbApplied"].PerformClick();
            Assert.Equal(new[] { "leather armour" }, Rows(inventory));
            filters["tsbLocked"].PerformClick();
            Assert.Equal(new[] { "silver ring" }, Rows(inventory));

            filters["tsbAll"].PerformClick();
            // Lock toggles. The book becomes locked, and the ring, already locked, is unlocked,
            // leaving the book as the only locked row.
            Act(inventory, "old book", "Lock");
            filters["tsbLocked"].PerformClick();
            WaitUntil(() => Rows(inventory).Contains("old book"));
            Act(inventory, "silver ring", "Lock");
            WaitUntil(() => Rows(inventory).SequenceEqual(new[] { "old book" }));

            // Rename shows a modal prompt, and Act does not return until it closes. The timer
            // ticks on the UI thread during that modal loop, types the new name and accepts it.
            using (Timer answerer = new Timer() { Interval = 50 })
            {
                answerer.Tick += (s, e) =>
                {
                    var prompt = Application.OpenForms.OfType<FormPromptString>().FirstOrDefault();
                    if (prompt != null)
                    {
                        prompt.Controls.Find("tbValue", true)[0].Text = "diary";
                        prompt.DialogResult = DialogResult.OK;
                    }
                };
                answerer.Start();
                Act(inventory, "old book", "Rename");
            }
            WaitUntil(() => Rows(inventory).SequenceEqual(new[] { "diary" }));
            // Reset gives the item back its own name.
            Act(inventory, "diary", "Reset");
            WaitUntil(() => Rows(inventory).SequenceEqual(new[] { "old book" }));
        }
    }
}
