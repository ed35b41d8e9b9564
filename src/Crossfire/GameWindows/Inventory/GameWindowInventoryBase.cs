/*
 * Shows game items in an owner-drawn list box for one of four window kinds: the player's held
 * items, the applied (equipped) ones, the ground, or an open container. The list holds only item
 * tags (UInt32), so drawing and every action look the item up again through the game instance's
 * item manager. Item manager events add, remove or repaint single rows, and group-update start and
 * end events bracket those changes with BeginUpdate and EndUpdate. Choosing a filter button, or
 * changing the inline-container setting, rebuilds the whole list through Refilter. Actions and
 * their mouse shortcuts are registered on a list box action helper in the constructor, and the
 * count passed to each move is read from the udNrof spin box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Linq.Expressions;

using CrossfireCore.NewClient;
using CrossfireCore.Managers;

using Crossfire.GameSettings;
using Crossfire.Utility.Forms;

using Common.Settings;
using Common.WinForms;

using Common.Utility;
using Common.Drawing;

using Common.WinForms.ActionMenuHelper;

using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.Inventory
{
    /// <summary>
    /// Allows for general features to be available for all inventory windows
    /// </summary>
    public partial class GameWindowInventoryBase : GameWindowBase
    {
        /// <summary>
        /// Chooses which items the window lists (see IsItemVisible and Refilter) and how
        /// AddItemToDisplay places new rows: Player and Equipment insert in sorted order, while
        /// Ground and Container append.
        /// </summary>
        public enum InventoryTypes
        {
            /// <summary>
            /// The InventoryType setter builds the window title from this Description attribute
            /// through GetDescription.
            /// </summary>
            [Description("Inventory")]
            Player,
            Ground,
            Container,
            Equipment
        }

        /// <summary>
        /// There need to be some help with the action menu
        /// </summary>
        private ListBoxActionMenuHelper _listBoxActionHelper;

        /// <summary>
        /// Need to Get Action IDs for some items which need to have their shortcuts changed
        /// </summary>
        private int _examineActionID = -1;
        /// <summary>
        /// Like _examineActionID, these hold the ids that AddAction returns in SetupActions, and -1
        /// until then. Settings_SettingsChanged passes them to SetShortcut when the alternate mouse
        /// bindings are toggled.
        /// </summary>
        private int _takedropActionID = -1;
        private int _pickUpActionID = -1;
        private int _putGroundActionID = -1;
        private int _toggleContainerActionID = -1;

        /// <summary>
        /// What type of inventory is this
        /// </summary>
        private InventoryTypes _InventoryType;

        /// <summary>
        /// Kept as preformatted text so that UpdateWeight can rebuild the whole label when only one
        /// of the two values changed. Both are reset to "0" by ClearGameWindow.
        /// </summary>
        private string _WeightCur = "0";
        private string _WeightMax = "0";

        /// <summary>
        /// The item count for every take, drop and container move. Its value is cast to Int32 and
        /// passed to the item manager's Move methods. The constructor inserts it into the lower
        /// toolbar, and it is protected so derived windows can reach it.
        /// </summary>
        protected NumericUpDown udNrof = new NumericUpDown()
        {
            Minimum = 0,
            Maximum = 65535,
            Value = 0,
            Width = 20
        };

        /// <summary>
        /// Null until HookSettings runs, and null again after UnhookSettings. Drawing, filtering
        /// and the dock-state handler read them without null checks, so the settings have to be
        /// hooked before those paths run.
        /// </summary>
        private GameSettingsInventoryDisplay gsInventoryDisplay;
        private GameSettingsInventoryItems gsInventoryItems;
        private GameSettingsInventoryAdvanced gsInventoryAdvanced;

        /// <summary>
        /// Raised only around the Hide call made when a container closes, so that
        /// OnDockStateChanged does not send a second apply to close a container that is already
        /// closed.
        /// </summary>
        private bool _ignoreDockStateChange;

        /// <summary>
        /// _canSmartUpdate is armed by a group-update start while the window is not hidden.
        /// _inSmartUpdate turns true once BeginUpdate has actually been called on lbItems, so
        /// EndSmartUpdate calls EndUpdate exactly once for it.
        /// </summary>
        private bool _canSmartUpdate;
        private bool _inSmartUpdate;

        /// <summary>
        /// Constructor for things like newly created containers
        /// </summary>
        public GameWindowInventoryBase()
        {
            // Must come first, because every statement below uses designer-created controls.
            InitializeComponent();

            // The wheel handler is attached here rather than in the designer. It replaces the list
            // box's own scrolling with the amount chosen in the display settings.
            this.lbItems.MouseWheel += new MouseEventHandler(this.LbItems_MouseWheel);

            this.udNrof.MouseWheel += new MouseEventHandler(this.UdNrof_MouseWheel);
            this.udNrof.MouseDoubleClick += new MouseEventHandler(this.UdNrof_MouseDoubleClick);
            // The tooltip lists the same steps that UdNrof_MouseWheel applies: 1, 10, 25 and 100,
            // and a double click resets the count.
            this.toolTip1.SetToolTip(udNrof, "MouseWheel:1  Shift-MW:10  Ctrl-MW:25  ShiftCtrl-MW:100  DblClick:Reset");

            // Index 1 places the spin box right after the Take/Drop label and before the weight
            // separator.
            this.tsMisc.Items.Insert(1, new ToolStripControlHost(udNrof));

            // Maps each filter button to (flags, result). IsItemVisible returns result if the item
            // has any of the flags and !result otherwise, and (null, false) means no filtering.
            // For example, tsbNotMagic is ([Magic], false): a magic item is hidden and a plain one
            // is shown.
            this.FlagVisibility = new Dictionary<ToolStripRadioButton, ValueTuple<ItemFlags[], bool>>()
            {
                { tsbAll, (null, false) },
                { tsbApplied, (new[]{ItemFlags.Readied, ItemFlags.Wielded, ItemFlags.Worn, ItemFlags.Active, ItemFlags.Applied}, true) },
                { tsbUnapplied, (new[]{ItemFlags.Readied, ItemFlags.Wielded, ItemFlags.Worn, ItemFlags.Active, ItemFlags.Applied}, false) },
                { tsbUnpaid, (new[]{ItemFlags.Unpaid}, true) },
                { tsbCursed, (new[]{ItemFlags.Cursed, ItemFlags.Damned}, true) },
                { tsbMagic, (new[]{ItemFlags.Magic}, true) },
                { tsbNotMagic, (new[]{ItemFlags.Magic}, false) },
                { tsbLocked, (new[]{ItemFlags.Locked}, true) },
                { tsbUnlocked, (new[]{ItemFlags.Locked}, false) },
                { tsbUnidentified, (new[]{ItemFlags.Unidentified}, true) },
            };

            // The helper must exist before SetupActions, which registers every menu action and
            // shortcut on it.
            this._listBoxActionHelper = new ListBoxActionMenuHelper(this.lbItems);
            this.SetupActions();
        }

        /// <summary>
        /// Window Image shown in the menu
        /// </summary>
        public override Image ToolMenuImage => Crossfire.Properties.Resources.Delegate_16x;

        /// <summary>
        /// For the menu which is attached to the main form to run existing windows
        /// </summary>
        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;

        /// <summary>
        /// Clicks the All button so that its CheckedChanged handler selects the unfiltered entry
        /// and runs Refilter, filling the list when the window first loads.
        /// </summary>
        private void GameWindowInventory_Load(Object sender, EventArgs e)
        {
            tsbAll.PerformClick();
        }

        /// <summary>
        /// Toggle on/off the filters at the top of the window to filter the items which get displayed.
        /// </summary>
        public Boolean ShowFilters
        {
            get
            {
                return this.toolStripFilter.Visible;
            }
            set
            {
                this.toolStripFilter.Visible = value;
            }
        }

        /// <summary>
        /// Toggle on/off the Player weight display at the bottom of the window
        /// </summary>
        public Boolean ShowPlayerWeight
        {
            get
            {
                // The getter reads only the label. The setter also toggles the separator so that
                // no stray divider is left. UpdateWeight skips writing while this is false, so the
                // label text changes only on a weight update received while it is shown.
                return this.tslblWeight.Visible;
            }
            set
            {
                this.tslblWeight.Visible = value;
                this.tsWeightSep.Visible = value;
            }
        }

        /// <summary>
        /// Toggle on/off the misc controls at the bottom of the window
        /// </summary>
        public Boolean ShowMiscToolbar
        {
            get
            {
                return this.tsMisc.Visible;
            }
            set
            {
                this.tsMisc.Visible = value;
            }
        }

        /// <summary>
        /// What type of inventory is this
        /// </summary>
        public InventoryTypes InventoryType
        {
            get
            {
                return _InventoryType;
            }
            set
            {
                _InventoryType = value;
                // Setting the type also resets the title. Container opening later replaces the
                // title with the description followed by the container's name, and closing
                // restores it.
                this.Text = _InventoryType.GetDescription();
            }
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            // Player data changes feed the Weight and WeightLimit display.
            gameInstance.PlayerManager.DataChanged += PlayerManager_DataChanged;

            // Item changes drive row add, remove and repaint. Container open and close events
            // drive the container window and the removal of contained rows.
            gameInstance.ItemManager.DataChanged += ItemManager_DataChanged;
            gameInstance.ItemManager.ContainerChanged += ItemManager_ContainerChanged;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            // Mirrors HookGameInstance one for one, so no handler of this window runs for a game
            // instance it has been detached from.
            gameInstance.PlayerManager.DataChanged -= PlayerManager_DataChanged;

            gameInstance.ItemManager.DataChanged -= ItemManager_DataChanged;
            gameInstance.ItemManager.ContainerChanged -= ItemManager_ContainerChanged;
        }

        /// <summary>
        /// The ClearTypes argument is not read: every call empties the list and resets both weight
        /// strings. The list is cleared through UIThread, and UpdateWeight writes its label through
        /// UIThread too.
        /// </summary>
        protected override void ClearGameWindow(ClearTypeFlags ClearTypes)
        {
            // Clearing the list does not change the filter selection, so rows added later still
            // pass through IsItemVisible with the current filter.
            this.lbItems.UIThread(() =>
            {
                this.lbItems.Items.Clear();
            });

            _WeightCur = "0";
            _WeightMax = "0";

            this.UpdateWeight();
        }

        /// <summary>
        /// Controls to allow for keyboard input to pass through to the main form
        /// </summary>
        public override IEnumerable<Control> DefaultKeyboardHandling => new Control[] { udNrof };

        /// <summary>
        /// Each pair is a group title and the commands listed under it, handed to the base window
        /// for its action area.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, IEnumerable<string>>> GameWindowActionGroupCommands => new[]
        {
            new KeyValuePair<string, IEnumerable<string>>("Drop All", new []
            {
                "dropall",
                "dropall weapons",
                "dropall armor",
                "dropall misc"
            }),
            new KeyValuePair<string, IEnumerable<string>>("Apply Mode", new []
            {
                "applymode",
                "applymode nochoice",
                "applymode never",
                "applymode always",
                "help applymode"
            })
        };

        /// <summary>
        /// Default commands to include in the left right column of actions
        /// </summary>
        protected override IEnumerable<string> GameWindowActionCommands => new[]
        {
            "inventory",
            "search-items {0}",
            "help use"
        };

        /// <summary>
        /// What settings to include in the settings screen
        /// </summary>
        protected override IEnumerable<SettingsPage> SettingsPages => new SettingsPage[]
        {
            gsInventoryDisplay,
            gsInventoryItems,
            gsInventoryAdvanced
        };

        /// <summary>
        /// Allow this to be hidden if it ever becomes visible, but doesn't have the item in it.
        /// See the container handling
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDockStateChanged(EventArgs e)
        {
            // The base class is notified first. The ignore flag only suppresses the
            // container-closing logic below.
            base.OnDockStateChanged(e);
            if (_ignoreDockStateChange)
            {
                return;
            }

            // Only a container window with the separate container window enabled reacts. A user
            // hiding that window closes the open container on the server by sending apply for its
            // tag, which is the same request that opens it.
            if (InventoryType == InventoryTypes.Container)
            {
                if (gsInventoryDisplay.UseContainerWindow)
                {
                    if (DockState == DockState.Hidden)
                    {
                        if (this.gameInstance.ItemManager.HasOpenContainer)
                        {
                            this.gameInstance.Logger.Debug("Send apply to close the OpenContainer {0}", this.gameInstance.ItemManager.OpenContainer);
                            // The tag is sent as its decimal string. The resulting
                            // container-closed event then removes the contained rows and hides the
                            // window with the ignore flag set.
                            this.gameInstance.ClientToServer.SendApply(this.gameInstance.ItemManager.OpenContainer.Tag.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the default wheel scrolling by moving TopIndex a number of rows taken from the
        /// MouseWheelScrollAmount setting.
        /// </summary>
        private void LbItems_MouseWheel(Object sender, MouseEventArgs e)
        {
            ListBox lbItems = sender as ListBox;
            if (lbItems == null)
            {
                return;
            }

            // Only HandledMouseEventArgs carries Handled. For any other argument type the handler
            // returns, and the list box scrolls as it normally would.
            var eHandled = e as HandledMouseEventArgs;
            if (eHandled == null)
            {
                return;
            }
            // Set before the remaining early returns, so a Disabled setting or a zero delta still
            // suppresses the default scroll.
            eHandled.Handled = true;

            if (e.Delta == 0)
            {
                return;
            }

            // The number of whole rows that fit. For example, 358 px of height with 48 px rows
            // gives 7.
            Int32 HeightIn = lbItems.Height / lbItems.ItemHeight;
            Int32 delta_count;
            // Page fractions use integer division of HeightIn. With 7 rows, HalfPage gives 3,
            // ThirdPage gives 2 and QuarterPage gives 1.
            switch (gsInventoryDisplay.MouseWheelScrollAmount)
            {
                case MouseScrollWheelAmounts.Disabled:
                    return;
                case MouseScrollWheelAmounts.SinglePage:
                    delta_count = HeightIn;
                    break;
                case MouseScrollWheelAmounts.HalfPage:
                    delta_count = HeightIn / 2;
                    break;
                case MouseScrollWheelAmounts.ThirdPage:
                    delta_count = HeightIn / 3;
                    break;
                case MouseScrollWheelAmounts.QuarterPage:
                    delta_count = HeightIn / 4;
                    break;
                case MouseScrollWheelAmounts.Default:
                default:
                    // SystemInformation.MouseWheelScrollLines is -1 when the system is set to
                    // scroll one screen per notch, so that case scrolls one visible page.
                    delta_count = SystemInformation.MouseWheelScrollLines;
                    if (delta_count == -1)
                    {
                        delta_count = HeightIn;
                    }
                    break;
            }

            // Small windows can yield 0, for example 2 visible rows with QuarterPage, so the step
            // is raised to 1 and the wheel always moves the list.
            if (delta_count <= 0)
            {
                delta_count = 1;
            }

            // Only the sign of Delta is used, so a fast spin that reports a large delta still
            // moves one step.
            if (e.Delta > 0)
            {
                if (lbItems.TopIndex > 0)
                {
                    // Clamped so TopIndex never drops below 0. For example, TopIndex 3 with a step
                    // of 7 moves 3 rows, to 0.
                    lbItems.TopIndex -= Math.Min(delta_count, lbItems.TopIndex);
                }
            }
            else if (e.Delta < 0)
            {
                if (lbItems.TopIndex < lbItems.Items.Count - 1)
                {
                    // Clamped to the last item's index. With 20 items, TopIndex 15 and a step of
                    // 7, it moves min(7, 4) = 4 rows, to 19.
                    lbItems.TopIndex += Math.Min(delta_count, lbItems.Items.Count - 1 - lbItems.TopIndex);
                }
            }
        }

        private void UdNrof_MouseWheel(Object sender, MouseEventArgs e)
        {
            NumericUpDown udNrof = sender as NumericUpDown;
            if (udNrof == null)
            {
                return;
            }

            var eHandled = e as HandledMouseEventArgs;
            if (eHandled == null)
            {
                return;
            }
            // Marking the event handled keeps the control's own wheel handling from also changing
            // the value.
            eHandled.Handled = true;

            int delta = 1;
            // Shift+Ctrl is tested first. With both keys held, the Ctrl-only branch would
            // otherwise win and give 25 instead of 100.
            if (ModifierKeys.HasFlag(Keys.Shift) && ModifierKeys.HasFlag(Keys.Control))
            {
                delta = 100;
            }
            else if (ModifierKeys.HasFlag(Keys.Control))
            {
                delta = 25;
            }
            else if (ModifierKeys.HasFlag(Keys.Shift))
            {
                delta = 10;
            }

            if (e.Delta > 0)
            {
                // Clamped to the control's range of 0 to 65535 before assigning. For example,
                // 65500 plus 100 becomes 65535.
                udNrof.Value = Math.Min(udNrof.Maximum, udNrof.Value + delta);
            }
            else if (e.Delta < 0)
            {
                // Clamped at the minimum. For example, 10 minus 100 becomes 0, and 60 minus 25
                // becomes 35.
                udNrof.Value = Math.Max(udNrof.Minimum, udNrof.Value - delta);
            }
        }

        private void UdNrof_MouseDoubleClick(Object sender, MouseEventArgs e)
        {
            NumericUpDown udNrof = sender as NumericUpDown;
            if (udNrof == null)
            {
                return;
            }

            // Resets to 0, or to Minimum if Minimum were ever raised above 0.
            udNrof.Value = Math.Max(udNrof.Minimum, 0);
        }

        private void PlayerManager_DataChanged(Object sender, CrossfireCore.Managers.DataManager<CrossfireCore.Managers.Player>.DataUpdatedEventArgs e)
        {
            // Only Updated modifications are used. Each of the two properties that changed
            // triggers its own label refresh.
            if (e.Modification == DataManager<Player>.ModificationTypes.Updated)
            {
                if (e.WasUpdated(nameof(Player.Weight)))
                {
                    // "n2" uses the current culture's number format with two decimals. In en-US,
                    // 1234.5 becomes "1,234.50".
                    _WeightCur = e.Data.Weight.ToString("n2");
                    this.UpdateWeight();
                }

                if (e.WasUpdated(nameof(Player.WeightLimit)))
                {
                    _WeightMax = e.Data.WeightLimit.ToString("n2");
                    this.UpdateWeight();
                }
            }
        }

        private void UpdateWeight()
        {
            if (!this.ShowPlayerWeight) return;

            this.tsMisc.UIThread(() =>
            {
                // The result reads like "12.30/150.00kg". It replaces the designer's placeholder
                // text, which had a "Wt:" prefix that is not written here.
                this.tslblWeight.Text = string.Format("{0}/{1}kg", _WeightCur, _WeightMax);
            });
        }

        /// <summary>
        /// Inserts the item's tag and returns its row index. It returns -1 only when a contained
        /// item is skipped in a non-container window. Every row must hold a UInt32 tag, since the
        /// searches below cast each entry.
        /// </summary>
        private Int32 AddItemToDisplay(Item item)
        {
            // If its contained, and the container is open
            if (item.IsInContainer && this.gameInstance.ItemManager.IsItemContainerOpen(item))
            {
                // Player, Equipment and Ground windows list contained items only when the
                // InlineContainedItems setting is on.
                if (this.InventoryType != InventoryTypes.Container && !gsInventoryDisplay.InlineContainedItems)
                {
                    // In most displays, we don't want to add contained items into the inventory
                    return -1;
                }

                // Retrieve the index of the item in the open container. We are currently always inserting them in the same order they appear originally
                Int32 iOC = this.gameInstance.ItemManager.OpenContainerItems.ToList().IndexOf(item);
                if (iOC != -1)
                {
                    // Find the container and insert the item after it
                    Int32 iOI = this.lbItems.Items.Cast<UInt32>().ToList().FindIndex(x => x == item.LocationTag);
                    // When the container itself is not listed, as in the container window, the
                    // item falls through to the code below and is appended, because Container is
                    // not a sorted type.
                    if (iOI != -1)
                    {
                        // Positions past the end fall back to Add. This happens when earlier
                        // contained items are not yet listed, so Insert never receives an index
                        // larger than Count.
                        if (iOI + 1 + iOC < this.lbItems.Items.Count)
                        {
                            this.lbItems.Items.Insert(iOI + 1 + iOC, item.Tag);
                        }
                        else
                        {
                            this.lbItems.Items.Add(item.Tag);
                        }

                        return iOI + iOC + 1;
                    }
                }
            }

            // Inserts before the first top-level row that has the same ClientType and a name
            // sorting after the new one, or before the first row with a larger ClientType.
            // Contained rows are skipped in this comparison. With rows [1 "axe", 1 "sword", 2
            // "helm"], a type 1 "dagger" goes before "sword" at index 1, and a type 1 "zweihander"
            // goes before "helm" at index 2.
            if (this.InventoryType == InventoryTypes.Player || this.InventoryType == InventoryTypes.Equipment)
            {
                // Order by the ClientType so Weapons, Armour, Misc are grouped together.
                // Within each group. order by item name

                for (Int32 i = 0; i < this.lbItems.Items.Count; i++)
                {
                    // loopItem is used without a null check, so every listed tag must still
                    // resolve through GetItemByTag.
                    Item loopItem = this.gameInstance.ItemManager.GetItemByTag((UInt32)this.lbItems.Items[i]);
                    if (!loopItem.IsInContainer)
                    {
                        if (loopItem.ClientType == item.ClientType)
                        {
                            // String.Compare uses culture-sensitive ordering, the same as the
                            // default comparer used by ThenBy(Name) in Refilter. This keeps
                            // incremental inserts in line with a full rebuild.
                            if (String.Compare(loopItem.Name, item.Name) > 0)
                            {
                                this.lbItems.Items.Insert(i, item.Tag);
                                return i;
                            }
                        }
                        else if (loopItem.ClientType > item.ClientType)
                        {
                            this.lbItems.Items.Insert(i, item.Tag);
                            return i;
                        }
                    }
                }
            }

            // Ground and container windows, an item inlined under a container that was not found,
            // and an item that sorts last all end up appended.
            this.lbItems.Items.Add(item.Tag);

            return this.lbItems.Items.Count - 1;
        }

        private void RemoveItemFromDisplay(Item item)
        {
            Int32 i = this.GetDisplayIndex(item);
            if (i != -1)
            {
                this.lbItems.Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// Copies every row tag into a new list and scans it, so each call is linear in the number
        /// of rows.
        /// </summary>
        private Int32 GetDisplayIndex(Item item)
        {
            return this.lbItems.Items.Cast<UInt32>().ToList().FindIndex(x => x == item.Tag);
        }

        /// <summary>
        /// If an item is selected, get it
        /// </summary>
        /// <returns></returns>
        private Item GetSelectedItem()
        {
            // Returns null with no selection. The move and action methods below dereference the
            // result directly, so they expect a selected row.
            if (this.lbItems.SelectedIndex == -1)
            {
                // Nothing selected
                return null;
            }

            return this.gameInstance.ItemManager.GetItemByTag((UInt32)this.lbItems.Items[this.lbItems.SelectedIndex]);
        }

        /// <summary>
        /// A group update has started, allow the display updates to be suspended
        /// </summary>
        private void BeginSmartUpdate()
        {
            // Any group still open is closed first, so an unpaired start cannot leave drawing
            // suspended. A hidden window never arms suspension, and its changes apply without
            // BeginUpdate.
            this.EndSmartUpdate();
            if (this.IsHidden) return;

            _canSmartUpdate = true;
        }

        /// <summary>
        /// Suspend display updates while within a group update
        /// </summary>
        private void SmartUpdate()
        {
            // BeginUpdate is taken lazily, on the first real change inside a group. A group with
            // no relevant change therefore never suspends drawing. Outside a group this does
            // nothing.
            if (this._canSmartUpdate && !_inSmartUpdate)
            {
                this._inSmartUpdate = true;

                this.lbItems.UIThread(() =>
                {
                    this.lbItems.BeginUpdate();
                });
            }
        }

        /// <summary>
        /// Group of inventory updates have stopped
        /// </summary>
        private void EndSmartUpdate()
        {
            // EndUpdate is only called if BeginUpdate was. Both flags are then cleared, so single
            // updates after the group repaint right away.
            if (this._inSmartUpdate)
            {
                this.lbItems.UIThread(() =>
                {
                    this.lbItems.EndUpdate();
                });
            }

            this._inSmartUpdate = false;
            this._canSmartUpdate = false;
        }

        /// <summary>
        /// An item in the inventory was updated. Update the display
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemManager_DataChanged(Object sender, DataManager<Item>.DataUpdatedEventArgs e)
        {
            // The whole switch runs through lbItems.UIThread, so list edits and the smart-update
            // flags are touched from that one path.
            this.lbItems.UIThread(() =>
            {
                switch (e.Modification)
                {
                    case DataManager<Item>.ModificationTypes.Added:
                        // New items pass the filter and window-type rules before being inserted in
                        // their ordered position.
                        if (!IsItemVisible(e.Data)) break;

                        SmartUpdate();
                        this.AddItemToDisplay(e.Data);
                        break;
                    case DataManager<Item>.ModificationTypes.Removed:
                        // Removal needs no visibility test: the row is removed if the tag is
                        // listed and ignored otherwise.
                        Int32 iR = this.GetDisplayIndex(e.Data);
                        if (iR == -1) break;

                        SmartUpdate();
                        this.lbItems.Items.RemoveAt(iR);
                        break;
                    case DataManager<Item>.ModificationTypes.Updated:
                        Boolean itemVisible = IsItemVisible(e.Data);

                        // Only Flags or Location changes can move an item in or out of this
                        // window. Listed-ness is compared with visibility and the row is added or
                        // removed to match. For example, applying an item adds it to the Equipment
                        // window, and unapplying it removes it.
                        if (e.WasUpdated(nameof(Item.Flags)) || e.WasUpdated(nameof(Item.Location)))
                        {
                            if ((this.GetDisplayIndex(e.Data) != -1) != itemVisible)
                            {
                                SmartUpdate();
                                if (itemVisible)
                                {
                                    this.AddItemToDisplay(e.Data);
                                }
                                else
                                {
                                    this.RemoveItemFromDisplay(e.Data);
                                }

                                break;
                            }
                        }

                        // Any other update to a visible row needs only a repaint.
                        if (!itemVisible) break;

                        SmartUpdate();
                        // Inside an armed group, SmartUpdate has just called BeginUpdate, so the
                        // invalidate is skipped and the repaint waits for EndUpdate at the end of
                        // the group.
                        if (this._inSmartUpdate) break;

                        this.lbItems.Invalidate();
                        break;
                    case DataManager<Item>.ModificationTypes.GroupUpdateStart:
                        BeginSmartUpdate();
                        break;
                    case DataManager<Item>.ModificationTypes.GroupUpdateEnd:
                        EndSmartUpdate();
                        break;
                    // A modification value that combines Added and Updated is ignored here.
                    case DataManager<Item>.ModificationTypes.Added | DataManager<Item>.ModificationTypes.Updated:
                        break;
                }
            });
        }

        /// <summary>
        /// User has opened a new container. Update the inventory display
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemManager_ContainerChanged(Object sender, ContainerModifiedEventArgs e)
        {
            // On Opened, only a container window that uses the separate container window acts: it
            // retitles itself and shows. Every window then returns without touching its list.
            // Closed falls through to the removal below, and any other modification is ignored.
            switch (e.Modification)
            {
                case ContainerModifiedEventArgs.ModificationTypes.Opened:
                    if (this.InventoryType == InventoryTypes.Container)
                    {
                        if (gsInventoryDisplay.UseContainerWindow)
                        {
                            this.UIThread(() =>
                            {
                                // The title becomes the type's description, a colon and the
                                // container's name as the item manager reports it.
                                this.Text = string.Format("{0}: {1}", this.InventoryType.GetDescription(), e.Item.NameCase);

                                this.Show();
                            });
                        }
                    }
                    return;
                // The rows removed are the ones OpenContainerItems still lists when this event is
                // raised. Rows inlined under a player or ground container go in the same pass.
                case ContainerModifiedEventArgs.ModificationTypes.Closed:
                    break;
                default:
                    return;
            }

            this.lbItems.UIThread(() =>
            {
                // A private BeginUpdate/EndUpdate pair here, separate from the smart-update flags,
                // batches the removals into one repaint.
                this.lbItems.BeginUpdate();

                foreach (Item item in this.gameInstance.ItemManager.OpenContainerItems)
                {
                    this.RemoveItemFromDisplay(item);
                }

                this.lbItems.EndUpdate();
            });

            if (this.InventoryType == InventoryTypes.Container)
            {
                if (gsInventoryDisplay.UseContainerWindow)
                {
                    this.UIThread(() =>
                    {
                        this.Text = this.InventoryType.GetDescription();

                        // The flag stops OnDockStateChanged from sending an apply for a container
                        // the server already closed.
                        _ignoreDockStateChange = true;
                        this.Hide();
                        _ignoreDockStateChange = false;
                    });
                }
            }
        }

        /// <summary>
        /// Render a ListBoxItem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbItems_DrawItem(Object sender, DrawItemEventArgs e)
        {
            // There is nothing to draw without a valid item index.
            if (e.Index == -1) return;

            ListBox lbItems = sender as ListBox;

            // If the tag no longer resolves, the method returns before any background is painted.
            Item item = this.gameInstance.ItemManager.GetItemByTag((UInt32)lbItems.Items[e.Index]);
            if (item == null) return;

            // The default text is the case-corrected singular name, or the count in words followed
            // by the plural name, as in "three arrows".
            String itemName = item.NumberOf == 1 ? item.NameCase : string.Format("{0} {1}", item.NumberOfInWords, item.NamePluralCase);
            // Weight text exists only for items with weight. Flag text exists only when
            // FlagsNoPick is non-zero, and is shown as "[ ... ]".
            String itemWeight = item.HasWeight ? string.Format("{0:n2} kg", item.TotalWeight) : string.Empty;
            String itemFlags = item.FlagsNoPick != 0 ? string.Format("[ {0} ]", item.FlagsNoPick) : string.Empty;

            // These arguments feed each of the custom advanced format strings below.
            Object[] args = item.FormatArgs;

            // A custom singular format replaces the default name only when NumberOf is exactly 1.
            // A malformed string, such as one with an unmatched brace, raises FormatException; the
            // default text is kept and an error is logged.
            if (item.NumberOf == 1 && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.ItemNameFormat))
            {
                try
                {
                    itemName = string.Format(gsInventoryAdvanced.ItemNameFormat, args);
                }
                catch (FormatException)
                {
                    this.gameInstance.Logger.Error("Invalid ItemNameFormat");
                }
            }

            // The plural format is used only for NumberOf greater than 1. A count of 0 keeps the
            // default plural text, because neither custom format applies.
            if (item.NumberOf > 1 && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.ItemPluralFormat))
            {
                try
                {
                    itemName = string.Format(gsInventoryAdvanced.ItemPluralFormat, args);
                }
                catch (FormatException)
                {
                    this.gameInstance.Logger.Error("Invalid ItemNameFormat");
                }
            }

            // The weight and flags formats replace their default text for every item, including
            // items whose default text is empty. showWeight and showFlags then decide whether that
            // text is drawn.
            if (!string.IsNullOrWhiteSpace(gsInventoryAdvanced.WeightFormat))
            {
                try
                {
                    itemWeight = string.Format(gsInventoryAdvanced.WeightFormat, args);
                }
                catch (FormatException)
                {
                    this.gameInstance.Logger.Error("Invalid WeightFormat");
                }
            }

            if (!string.IsNullOrWhiteSpace(gsInventoryAdvanced.FlagsFormat))
            {
                try
                {
                    itemFlags = string.Format(gsInventoryAdvanced.FlagsFormat, args);
                }
                catch (FormatException)
                {
                    this.gameInstance.Logger.Error("Invalid FlagsFormat");
                }
            }

            // Fixed pixel sizes: a 55 px column for the weight and a 10 px indent for the flags
            // line.
            Int32 iWeightWidth = 55;
            Int32 iFlagsSpacing = 10;

            Rectangle rectRemaining = e.Bounds;

            // The DisplaySize value doubles as a pixel size. The settings handler assigns the same
            // value to ItemHeight.
            Int32 displaySize = (Int32)gsInventoryDisplay.DisplaySize;
            if (item.IsInContainer && this.InventoryType != InventoryTypes.Container)
            {
                // Contained items shown inline in a non-container window are drawn in a narrower
                // area, shrunk by half the display size (16 px for a size of 32), so they stand
                // apart from top-level rows.
                rectRemaining.Shrink(displaySize / 2, 0, 0, 0);
            }

            // The face column is 1.25 times the display size wide, so 40 px for a size of 32.
            // rectRemaining becomes the area that is left over.
            Rectangle rectFace = rectRemaining.SliceLeft((Int32)(displaySize * 1.25), out rectRemaining);

            Rectangle rectWeight = Rectangle.Empty;
            Rectangle rectFlags = Rectangle.Empty;

            // A part is drawn only if its setting is on and its text is not blank.
            Boolean showWeight = gsInventoryDisplay.DisplayWeight && !string.IsNullOrWhiteSpace(itemWeight);
            Boolean showFlags = gsInventoryDisplay.DisplayFlags && !string.IsNullOrWhiteSpace(itemFlags);
            // Tiny and Small rows use one line, with the weight cut from the right of the name
            // area and no flags. Medium rows give the bottom 50 percent to a second line, and
            // Large and Huge rows give it 35 percent. For a 48 px Medium row, that second line is
            // 24 px.
            switch (gsInventoryDisplay.DisplaySize)
            {
                case RowDisplayHeights.Tiny:
                case RowDisplayHeights.Small:
                    // Single line of Name Weight, no Flags
                    if (showWeight)
                    {
                        rectWeight = rectRemaining.SliceRight(iWeightWidth, out rectRemaining);
                    }
                    break;
                case RowDisplayHeights.Medium:
                case RowDisplayHeights.Large:
                case RowDisplayHeights.Huge:
                    // Two lines of Name then Weight on first line, Flags on second line
                    Single dHeight = 0.35f; // For Large and Huge
                    if (gsInventoryDisplay.DisplaySize == RowDisplayHeights.Medium) dHeight = 0.5f; // For Medium

                    // With flags shown, the weight shares the flags line on its right. Without
                    // flags, the weight takes the whole bottom strip and is right-aligned when
                    // drawn.
                    if (showFlags)
                    {
                        rectFlags = rectRemaining.SliceBottomPercent(dHeight, out rectRemaining);
                        rectFlags.Shrink(iFlagsSpacing, 0, 0, 0);

                        if (showWeight)
                        {
                            rectWeight = rectFlags.SliceRight(iWeightWidth, out rectFlags);
                        }
                    }
                    else
                    {
                        if (showWeight)
                        {
                            rectWeight = rectRemaining.SliceBottomPercent(dHeight, out rectRemaining);
                        }
                    }
                    break;
            }

            // A row that is selected but not focused is painted in the list's own BackColor, so
            // the selection highlight shows only while the list has focus.
            if (e.State.HasFlag(DrawItemState.Selected) && !e.State.HasFlag(DrawItemState.Focus))
            {
                e.DrawBackground(lbItems.BackColor);
            }
            else
            {
                e.DrawBackground();
            }

            // A face that cannot be found leaves the face column empty. The text is still drawn.
            Image imgFace = this.gameInstance.FaceManager.GetFace(item.Face, null, true);
            if (imgFace != null)
            {
                // The image is scaled to fit the face column with its aspect ratio kept, then
                // placed middle-left in that column.
                Rectangle rectImage = new Rectangle(Point.Empty, imgFace.Size).ScaleAspect(rectFace);
                rectImage = rectImage.AlignInside(rectFace, ContentAlignment.MiddleLeft);
                e.Graphics.DrawImage(imgFace, rectImage);
            }

            // aC is the colour for the weight and flags text. In the selected-but-unfocused state
            // it switches to the list's ForeColor to match the plain background.
            Color aC = e.ForeColor;
            if (e.State.HasFlag(DrawItemState.Selected) && !e.State.HasFlag(DrawItemState.Focus))
            {
                aC = lbItems.ForeColor;
            }

            FontStyle aFS = FontStyle.Regular;
            // Only one colour applies, chosen in this fixed order: cursed, damned, magic, blessed,
            // unidentified, unpaid, open, applied, locked, read, untakeable. A Transparent setting
            // counts as no colour and the next state is tried. For example, a cursed magic item
            // whose cursed colour is Transparent takes the magic colour.
            Color itemColour = aC;
            if (item.IsCursed && gsInventoryItems.CursedItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.CursedItemForeColor;
            }
            else if (item.IsDamned && gsInventoryItems.DamnedItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.DamnedItemForeColor;
            }
            else if (item.IsMagic && gsInventoryItems.MagicItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.MagicItemForeColor;
            }
            else if (item.IsBlessed && gsInventoryItems.BlessedItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.BlessedItemForeColor;
            }
            else if (item.IsUnidentified && gsInventoryItems.UnidentifiedItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.UnidentifiedItemForeColor;
            }
            else if (item.IsUnpaid && gsInventoryItems.UnpaidItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.UnpaidItemForeColor;
            }
            else if (item.IsOpen && gsInventoryItems.OpenItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.OpenItemForeColor;
            }
            else if (item.IsApplied && gsInventoryItems.AppliedItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.AppliedItemForeColor;
            }
            else if (item.IsLocked && gsInventoryItems.LockedItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.LockedItemForeColor;
            }
            else if (item.IsRead && gsInventoryItems.ReadItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.ReadItemForeColor;
            }
            else if (item.IsNoPick && gsInventoryItems.UntakeableItemForeColor != Color.Transparent)
            {
                itemColour = gsInventoryItems.UntakeableItemForeColor;
            }

            // Unlike the colour, font styles are combined from every matching state. An applied
            // magic item with Bold for applied and Italic for magic is drawn bold italic.
            if (item.IsApplied)
            {
                aFS |= gsInventoryItems.AppliedItemFontStyle;
            }
            if (item.IsBlessed)
            {
                aFS |= gsInventoryItems.BlessedItemFontStyle;
            }
            if (item.IsCursed)
            {
                aFS |= gsInventoryItems.CursedItemFontStyle;
            }
            if (item.IsDamned)
            {
                aFS |= gsInventoryItems.DamnedItemFontStyle;
            }
            if (item.IsLocked)
            {
                aFS |= gsInventoryItems.LockedItemFontStyle;
            }
            if (item.IsMagic)
            {
                aFS |= gsInventoryItems.MagicItemFontStyle;
            }
            if (item.IsOpen)
            {
                aFS |= gsInventoryItems.OpenItemFontStyle;
            }
            if (item.IsRead)
            {
                aFS |= gsInventoryItems.ReadItemFontStyle;
            }
            if (item.IsUnidentified)
            {
                aFS |= gsInventoryItems.UnidentifiedItemFontStyle;
            }
            if (item.IsUnpaid)
            {
                aFS |= gsInventoryItems.UnpaidItemFontStyle;
            }
            if (item.IsNoPick)
            {
                aFS |= gsInventoryItems.UntakeableItemFontStyle;
            }

            // Each matching text format wraps the result of the previous one, in this fixed order.
            // With applied "{0} (worn)" and magic "*{0}", a worn magic sword reads "*sword
            // (worn)". One try covers all of them, so a FormatException stops the remaining wraps
            // but keeps the ones already applied.
            try
            {
                if (item.IsApplied && !string.IsNullOrWhiteSpace(gsInventoryItems.AppliedItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.AppliedItemTextFormat, itemName);
                }
                if (item.IsBlessed && !string.IsNullOrWhiteSpace(gsInventoryItems.BlessedItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.BlessedItemTextFormat, itemName);
                }
                if (item.IsCursed && !string.IsNullOrWhiteSpace(gsInventoryItems.CursedItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.CursedItemTextFormat, itemName);
                }
                if (item.IsDamned && !string.IsNullOrWhiteSpace(gsInventoryItems.DamnedItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.DamnedItemTextFormat, itemName);
                }
                if (item.IsLocked && !string.IsNullOrWhiteSpace(gsInventoryItems.LockedItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.LockedItemTextFormat, itemName);
                }
                if (item.IsMagic && !string.IsNullOrWhiteSpace(gsInventoryItems.MagicItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.MagicItemTextFormat, itemName);
                }
                if (item.IsOpen && !string.IsNullOrWhiteSpace(gsInventoryItems.OpenItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.OpenItemTextFormat, itemName);
                }
                if (item.IsRead && !string.IsNullOrWhiteSpace(gsInventoryItems.ReadItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.ReadItemTextFormat, itemName);
                }
                if (item.IsUnidentified && !string.IsNullOrWhiteSpace(gsInventoryItems.UnidentifiedItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.UnidentifiedItemTextFormat, itemName);
                }
                if (item.IsUnpaid && !string.IsNullOrWhiteSpace(gsInventoryItems.UnpaidItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.UnpaidItemTextFormat, itemName);
                }
                if (item.IsNoPick && !string.IsNullOrWhiteSpace(gsInventoryItems.UntakeableItemTextFormat))
                {
                    itemName = string.Format(gsInventoryItems.UntakeableItemTextFormat, itemName);
                }
            }
            catch (FormatException)
            {
                this.gameInstance.Logger.Error("Invalid TextFormat");
            }

            // One StringFormat serves all three strings. The name is drawn near-aligned; the
            // alignment is then switched to Far, so the weight and flags are right-aligned in
            // their areas. LineLimit draws only whole lines.
            using (StringFormat stringFormat = new StringFormat()
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center,
                FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip
            })
            {
                // The name font is one point larger than the list font and carries the combined
                // style. It is created and disposed for every row drawn.
                using (Font drawFont = new Font(e.Font.FontFamily, e.Font.Size + 1, aFS))
                {
                    e.DrawString(itemName.Trim(), rectRemaining, drawFont, itemColour, stringFormat);
                }

                // The weight and flag rectangles stay Empty unless the layout switch assigned
                // them, so disabled or blank parts are skipped here.
                if (rectWeight != Rectangle.Empty)
                {
                    stringFormat.Alignment = StringAlignment.Far;
                    e.DrawString(itemWeight.Trim(), rectWeight, null, aC, stringFormat);
                }

                if (rectFlags != Rectangle.Empty)
                {
                    stringFormat.Alignment = StringAlignment.Far;
                    e.DrawString(itemFlags.Trim(), rectFlags, null, aC, stringFormat);
                }
            }

            // Drawn last, so the focus rectangle is not covered by the text.
            e.DrawFocusRectangle();
        }

        private void GameWindowInventory_SizeChanged(Object sender, EventArgs e)
        {
            // Row layout depends on the row's width, because the weight column is cut from the
            // right side, so every row is redrawn when the window resizes.
            this.lbItems.Refresh();
        }

        /// <summary>
        /// Take the item from the ground or container
        /// </summary>
        private void takeItem()
        {
            Item item = this.GetSelectedItem();
            Int32 nrof = (Int32)this.udNrof.Value;

            // A locked item is refused unless it is inside a container. Otherwise the item moves
            // to the player with the spin box count.
            if (item.IsLocked && !item.IsInContainer)
            {
                this.gameInstance.MessageManager.AddClientMessage(item.NameCase + " is locked, cannot take", MsgSubTypeClient.Notice);
                return;
            }

            this.gameInstance.ItemManager.MoveItemToPlayer(item, nrof);
        }

        /// <summary>
        /// Drop the item on the ground, unless there is an open container. In which case drop into the open container
        /// </summary>
        private void dropItem()
        {
            Item item = this.GetSelectedItem();
            Int32 nrof = (Int32)this.udNrof.Value;

            // The checks run in order: locked, then not on the player. After that, a top-level
            // item goes into the open container if one exists, and otherwise onto the ground.
            if (item.IsLocked)
            {
                this.gameInstance.MessageManager.AddClientMessage(item.NameCase + " is locked, cannot drop", MsgSubTypeClient.Notice);
                return;
            }

            if (item.Location != ItemLocations.Player)
            {
                this.gameInstance.MessageManager.AddClientMessage(item.NameCase + " is not on player, cannot drop", MsgSubTypeClient.Notice);
                return;
            }

            if (!item.IsInContainer && this.gameInstance.ItemManager.HasOpenContainer)
            {
                this.gameInstance.ItemManager.MoveItemToOpenContainer(item, (Int32)this.udNrof.Value);
                return;
            }

            this.gameInstance.ItemManager.MoveItemToGround(item, nrof);
        }

        /// <summary>
        /// Toggle item between the player and the ground/container
        /// </summary>
        private void takedropItem()
        {
            Item item = this.GetSelectedItem();
            Int32 nrof = (Int32)this.udNrof.Value;

            // Locked items are refused unless they are on the ground.
            if (item.IsLocked && !item.IsOnGround)
            {
                this.gameInstance.MessageManager.AddClientMessage(item.NameCase + " is locked, cannot drop", MsgSubTypeClient.Notice);
                return;
            }

            // Ground items move to the player. For player items: the open container itself goes to
            // the ground; an item inside the open container moves back to the player; a top-level
            // item goes into the open container if there is one, and otherwise to the ground.
            // Items in a closed container and Unknown locations do nothing.
            switch (item.Location)
            {
                case ItemLocations.Unknown:
                    break;
                case ItemLocations.Ground:
                    this.gameInstance.ItemManager.MoveItemToPlayer(item, nrof);
                    break;
                case ItemLocations.Player:
                    if (this.gameInstance.ItemManager.OpenContainer == item)
                    {
                        this.gameInstance.ItemManager.MoveItemToGround(item, nrof);
                        break;
                    }

                    if (this.gameInstance.ItemManager.IsItemContainerOpen(item))
                    {
                        this.gameInstance.ItemManager.MoveItemToPlayer(item, nrof);
                        break;
                    }

                    if (!item.IsInContainer)
                    {
                        if (this.gameInstance.ItemManager.HasOpenContainer)
                        {
                            if (item.IsLocked)
                            {
                                this.gameInstance.MessageManager.AddClientMessage(item.NameCase + " is locked, cannot take", MsgSubTypeClient.Notice);
                                return;
                            }
                            this.gameInstance.ItemManager.MoveItemToOpenContainer(item, nrof);
                            break;
                        }

                        this.gameInstance.ItemManager.MoveItemToGround(item, nrof);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Move an item from the ground or ground container to the player
        /// </summary>
        private void pickupItemFromGround()
        {
            Item item = this.GetSelectedItem();

            // Location Ground covers items lying on the ground and items in a ground container.
            if (item.Location != ItemLocations.Ground)
            {
                this.gameInstance.MessageManager.AddClientMessage("Item is not on the ground or in a ground container", MsgSubTypeClient.Notice);
                return;
            }

            // An item lying directly on the ground is refused while a container on the ground is
            // open, and a notice names that container.
            if (item.IsOnGround && this.gameInstance.ItemManager.HasOpenContainer)
            {
                if (this.gameInstance.ItemManager.OpenContainer.IsOnGround)
                {
                    this.gameInstance.MessageManager.AddClientMessage(string.Format("Need to close '{0}' on the ground first", this.gameInstance.ItemManager.OpenContainer.Name), MsgSubTypeClient.Notice);
                    return;
                }
            }

            this.gameInstance.ItemManager.MoveItemToPlayer(item, (Int32)this.udNrof.Value);
        }

        /// <summary>
        /// Move an item to the ground
        /// </summary>
        private void putItemOnGround()
        {
            Item item = this.GetSelectedItem();

            // The checks run in order: already on the ground, then locked. Otherwise the spin box
            // count is moved to the ground.
            if (item.IsOnGround)
            {
                this.gameInstance.MessageManager.AddClientMessage(string.Format("{0} is already on the ground", item.NameCase), MsgSubTypeClient.Notice);
                return;
            }

            if (item.IsLocked)
            {
                this.gameInstance.MessageManager.AddClientMessage(item.NameCase + " is locked, cannot put on ground", MsgSubTypeClient.Notice);
                return;
            }

            this.gameInstance.ItemManager.MoveItemToGround(item, (Int32)this.udNrof.Value);
        }

        /// <summary>
        /// Move item into open container
        /// </summary>
        private void putItemInOpenContainer()
        {
            Item item = this.GetSelectedItem();

            // Refused when no container is open, when the item is already in the open container,
            // or when it is locked.
            if (!this.gameInstance.ItemManager.HasOpenContainer)
            {
                this.gameInstance.MessageManager.AddClientMessage("No container is open", MsgSubTypeClient.Notice);
                return;
            }

            if (this.gameInstance.ItemManager.IsItemContainerOpen(item))
            {
                this.gameInstance.MessageManager.AddClientMessage(string.Format("{0} is already in {1}", item.NameCase, this.gameInstance.ItemManager.OpenContainer.NameCase), MsgSubTypeClient.Notice);
                return;
            }

            if (item.IsLocked)
            {
                this.gameInstance.MessageManager.AddClientMessage(item.NameCase + " is locked, cannot take", MsgSubTypeClient.Notice);
                return;
            }

            this.gameInstance.ItemManager.MoveItemToOpenContainer(item, (Int32)this.udNrof.Value);
        }

        /// <summary>
        /// Move an item from an open container to the player
        /// </summary>
        private void takeItemOutOfOpenContainer()
        {
            Item item = this.GetSelectedItem();

            if (!this.gameInstance.ItemManager.HasOpenContainer)
            {
                this.gameInstance.MessageManager.AddClientMessage("No container is open", MsgSubTypeClient.Notice);
                return;
            }

            if (!this.gameInstance.ItemManager.IsItemContainerOpen(item))
            {
                this.gameInstance.MessageManager.AddClientMessage(string.Format("{0} is not in an open container", item.NameCase), MsgSubTypeClient.Notice);
            }

            // The target follows the item's location: Ground items go to MoveItemToGround and
            // Player items to MoveItemToPlayer. Any other location sends nothing.
            switch (item.Location)
            {
                case ItemLocations.Ground:
                    this.gameInstance.ItemManager.MoveItemToGround(item, (Int32)this.udNrof.Value);
                    break;
                case ItemLocations.Player:
                    this.gameInstance.ItemManager.MoveItemToPlayer(item, (Int32)this.udNrof.Value);
                    break;
            }
        }

        /// <summary>
        /// Store or Retrieve an item from an open container
        /// </summary>
        private void toggleItemOpenContainer()
        {
            Item item = this.GetSelectedItem();

            if (!this.gameInstance.ItemManager.HasOpenContainer)
            {
                this.gameInstance.MessageManager.AddClientMessage("No container is open", MsgSubTypeClient.Notice);
                return;
            }

            // An item inside the open container is taken out, and any other item is put in, each
            // through the checks of its own method.
            if (this.gameInstance.ItemManager.IsItemContainerOpen(item))
            {
                this.takeItemOutOfOpenContainer();
                return;
            }

            this.putItemInOpenContainer();
        }

        /// <summary>
        /// Registers the list's actions in menu order. The shortcuts given here match the default
        /// branch of the AlternateMouseBindings handler, and the ids of the actions that handler
        /// remaps are stored in fields. Each action receives the boxed UInt32 tag of the row it
        /// acts on, although several read GetSelectedItem instead.
        /// </summary>
        private void SetupActions()
        {
            Int32 ai_apply = _listBoxActionHelper.AddAction("Apply / Use Item", null, (object itemTag) =>
            {
                // Apply sends the tag as a decimal string. The same request opens and closes
                // containers elsewhere in this class.
                this.gameInstance.ClientToServer.SendApply(((UInt32)itemTag).ToString());
            }, ActionShortcuts.MiddleMouseClick);
            _listBoxActionHelper.SetTooltip(ai_apply, "Ready/Wield/Wear/Activate/Open/Close/Use/Read/Eat");
            _listBoxActionHelper.AddSeparator();

            this._examineActionID = _listBoxActionHelper.AddAction("Examine Item", null, (object itemTag) =>
            {
                this.gameInstance.ClientToServer.SendExamine(((UInt32)itemTag).ToString());
            }, ActionShortcuts.DoubleLeftClick);

            _listBoxActionHelper.AddSeparator();

            this._pickUpActionID = _listBoxActionHelper.AddAction("Pick Up Item (from Ground)", null, (object itemTag) =>
            {
                this.pickupItemFromGround();
            }, ActionShortcuts.ControlLeftClick);

            this._putGroundActionID = _listBoxActionHelper.AddAction("Drop Item (on Ground)", null, (object itemTag) =>
            {
                this.putItemOnGround();
            }, ActionShortcuts.ControlRightClick);

            _listBoxActionHelper.AddSeparator();

            this._toggleContainerActionID = _listBoxActionHelper.AddAction("Store / Retrieve Item (from Container)", null, (object itemTag) =>
            {
                this.toggleItemOpenContainer();
            }, ActionShortcuts.ControlMiddleClick);

            _listBoxActionHelper.AddAction("Empty Container (Put Items on Ground)", null, (object itemTag) =>
            {
                // The server command is given the item's name rather than its tag.
                this.gameInstance.UserCommandManager.SendUserCommand("empty {0}", this.GetSelectedItem().Name);
            });

            _listBoxActionHelper.AddSeparator();

            _listBoxActionHelper.AddAction("Lock / Unlock Item", null, (object itemTag) =>
            {
                // Sends unlock or lock depending on the item's current Locked state, so the same
                // action toggles it.
                if (this.GetSelectedItem().IsLocked)
                {
                    this.gameInstance.ClientToServer.SendUnlock((UInt32)itemTag);
                }
                else
                {
                    this.gameInstance.ClientToServer.SendLock((UInt32)itemTag);
                }
            }, ActionShortcuts.ShiftLeftClick);

            _listBoxActionHelper.AddAction("Mark Item", null, (object itemTag) =>
            {
                this.gameInstance.ClientToServer.SendMark((UInt32)itemTag);
            }, ActionShortcuts.ShiftMiddleClick);

            _listBoxActionHelper.AddSeparator();

            _listBoxActionHelper.AddAction("Rename Item", null, (object itemTag) =>
            {
                Item item = this.GetSelectedItem();

                // Nothing is sent for a blank result, an unchanged name, or a name containing
                // angle brackets, since the command wraps both names in angle brackets. The new
                // name is trimmed first.
                String result = FormPromptString.PromptString(this, "Rename Item", item.Name);

                if (string.IsNullOrWhiteSpace(result)) return;

                if (result == item.Name) return;

                result = result.Trim();

                if (result.Contains("<") || result.Contains(">")) return;

                this.gameInstance.UserCommandManager.SendUserCommand("rename <{0}> to <{1}>", item.Name, result);
            });

            _listBoxActionHelper.AddAction("Reset Custom Name", null, (object itemTag) =>
            {
                Item item = this.GetSelectedItem();

                // Empty brackets as the new name reset the custom name.
                this.gameInstance.UserCommandManager.SendUserCommand("rename <{0}> to <>", item.Name);
            });

            _listBoxActionHelper.AddSeparator();

            // Has no shortcut by default. The alternate mouse bindings assign it the right click.
            this._takedropActionID = _listBoxActionHelper.AddAction("Take / Drop Item (GTK Client)", null, (object itemTag) =>
            {
                this.takedropItem();
            });

            _listBoxActionHelper.AddSeparator();

            _listBoxActionHelper.AddAction("Add Keybind: Apply <Item>", null, (object itemTag) =>
            {
                // Sends a bind command that applies the item by its name.
                this.gameInstance.UserCommandManager.SendUserCommand("bind apply {0}", this.GetSelectedItem().Name);
            });
        }

        /// <summary>
        /// Starts as (null, false), which IsItemVisible treats as no filter. FlagVisibility is
        /// filled once in the constructor.
        /// </summary>
        private ValueTuple<ItemFlags[], Boolean> CurrentVisibility;
        private Dictionary<ToolStripRadioButton, ValueTuple<ItemFlags[], Boolean>> FlagVisibility;

        private void tsrbFilterList_CheckChanged(Object sender, EventArgs e)
        {
            ToolStripRadioButton rb = sender as ToolStripRadioButton;
            if (rb == null) return;

            // CheckedChanged fires for the button being unchecked as well. Only the newly checked
            // button is used, so each switch causes one rebuild.
            if (!rb.Checked)
            {
                return;
            }

            // Every filter button is a key of FlagVisibility, so the lookup matches one of the
            // tuples set up in the constructor.
            this.CurrentVisibility = this.FlagVisibility[rb];

            this.Refilter();
        }

        /// <summary>
        /// Rebuilds the list from the item manager inside one BeginUpdate/EndUpdate pair: it picks
        /// the source for the window type, keeps the items that pass IsItemVisible, then splices in
        /// the open container's items after the container's row.
        /// </summary>
        private void Refilter()
        {
            this.lbItems.UIThread(() =>
            {
                this.lbItems.BeginUpdate();

                this.lbItems.Items.Clear();

                IEnumerable<Item> itemsToDisplay;
                switch (InventoryType )
                {
                    case InventoryTypes.Player:
                    default:
                        // Order by ClientType and then by Name
                        itemsToDisplay = this.gameInstance.ItemManager.PlayerHeldItems.OrderBy(x => x.ClientType).ThenBy(x => x.Name);
                        break;
                    case InventoryTypes.Equipment:
                        // Order by ClientType and then by Name
                        itemsToDisplay = this.gameInstance.ItemManager.PlayerHeldItems.Where(x => x.IsApplied).OrderBy(x => x.ClientType).ThenBy(x => x.Name);
                        break;
                    case InventoryTypes.Ground:
                        // Ground items keep the item manager's order, which matches
                        // AddItemToDisplay appending them.
                        itemsToDisplay = this.gameInstance.ItemManager.GroundItems;
                        break;
                    case InventoryTypes.Container:
                        if (gsInventoryDisplay.UseContainerWindow)
                        {
                            itemsToDisplay = this.gameInstance.ItemManager.OpenContainerItems;
                        }
                        else
                        {
                            // With the separate container window off, a container window lists
                            // nothing, consistent with IsItemVisible rejecting everything for it.
                            itemsToDisplay = Enumerable.Empty<Item>();
                        }
                        break;
                }

                // Rows are stored as boxed tags, which is the form every cast to UInt32 in this
                // class expects.
                lbItems.Items.AddRange(itemsToDisplay.Where(x => IsItemVisible(x)).Select(x => (object)x.Tag).ToArray());

                if (gameInstance.ItemManager.HasOpenContainer)
                {
                    // The splice runs only for the container window or when contained items are
                    // shown inline. It needs the container's own row, so it does nothing in the
                    // container window unless the container itself is listed.
                    if (InventoryType == InventoryTypes.Container || gsInventoryDisplay.InlineContainedItems)
                    {
                        Int32 containerPosition = GetDisplayIndex(gameInstance.ItemManager.OpenContainer);
                        if (containerPosition != -1)
                        {
                            foreach (Item item in gameInstance.ItemManager.OpenContainerItems)
                            {
                                // Contained items follow the container in OpenContainerItems
                                // order. A container on row 2 with three items puts them on rows
                                // 3, 4 and 5.
                                containerPosition++;
                                if (containerPosition < lbItems.Items.Count)
                                {
                                    lbItems.Items.Insert(containerPosition, item.Tag);
                                }
                                else
                                {
                                    // Past the end of the list, Add is used instead of Insert.
                                    lbItems.Items.Add(item.Tag);
                                }

                            }
                        }
                    }
                }

                this.lbItems.EndUpdate();
            });

        }

        /// <summary>
        /// Check if the item matches the user set filter criteria
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private Boolean IsItemVisible(Item item)
        {
            // Window-type gates come first: Equipment needs an applied item, and Container needs
            // the separate container window enabled.
            if (InventoryType == InventoryTypes.Equipment)
            {
                if (!item.IsApplied)
                {
                    return false;
                }
            }

            if (InventoryType == InventoryTypes.Container)
            {
                if (!this.gsInventoryDisplay.UseContainerWindow)
                {
                    return false;
                }
            }

            // Items of the open container are accepted in Player and Equipment windows when the
            // container is on the player, and in Ground windows when it is on the ground. They
            // return true before the filter buttons are checked. Otherwise they fall through to
            // the rules below.
            if (this.gameInstance.ItemManager.OpenContainerItems.Contains(item))
            {
                switch (InventoryType)
                {
                    case InventoryTypes.Player:
                    case InventoryTypes.Equipment:

                        if (this.gameInstance.ItemManager.OpenContainer.Location == ItemLocations.Player)
                        {
                            return true;
                        }
                        break;
                    case InventoryTypes.Ground:

                        if (this.gameInstance.ItemManager.OpenContainer.IsOnGround)
                        {
                            return true;
                        }
                        break;
                }
            }

            // Check the type of window we are in and see if the item is allowed to be visible
            switch (InventoryType)
            {
                case InventoryTypes.Player:
                case InventoryTypes.Equipment:
                    // Player and Equipment windows show only top-level items on the player, and
                    // Ground windows only top-level items on the ground. The container window
                    // shows only the open container's items.
                    if (item.Location != ItemLocations.Player) return false;
                    if (item.IsInContainer) return false;
                    break;
                case InventoryTypes.Ground:
                    if (!item.IsOnGround) return false;
                    if (item.IsInContainer) return false;
                    break;
                case InventoryTypes.Container:
                    if (!this.gameInstance.ItemManager.OpenContainerItems.Contains(item)) return false;
                    break;
                default:
                    break;
            }

            // The All entry, (null, false), shows everything that passed the window rules.
            if (this.CurrentVisibility.Item1 == null && !this.CurrentVisibility.Item2)
            {
                // No flags to filter on, then its visible
                return true;
            }

            // With Cursed, ([Cursed, Damned], true), a damned item returns true and an item with
            // neither flag returns false. With Unapplied, a worn item returns false and an
            // unapplied item returns true.
            foreach (ItemFlags flag in CurrentVisibility.Item1)
            {
                if (item.Flags.HasFlag(flag))
                {
                    return CurrentVisibility.Item2;
                }
            }

            return !CurrentVisibility.Item2;
        }

        /// <summary>
        /// Initial loading of configuration
        /// </summary>
        /// <param name="settingsManager"></param>
        protected override void HookSettings(SettingsManager settingsManager)
        {
            // Each page is requested by its key, and all three pages share one change handler,
            // which tells them apart by sender.
            this.gsInventoryDisplay = settingsManager.RequestSettingsPage<GameSettingsInventoryDisplay>("inventorydisplay");
            this.gsInventoryDisplay.SettingChanged += Settings_SettingsChanged;

            this.gsInventoryItems = settingsManager.RequestSettingsPage<GameSettingsInventoryItems>("inventoryitems");
            this.gsInventoryItems.SettingChanged += Settings_SettingsChanged;

            this.gsInventoryAdvanced = settingsManager.RequestSettingsPage<GameSettingsInventoryAdvanced>("inventoryadvanced");
            this.gsInventoryAdvanced.SettingChanged += Settings_SettingsChanged;
        }

        protected override void UnhookSettings(SettingsManager settingsManager)
        {
            // Unsubscribes before clearing each field, so the handler no longer runs for a page
            // that this window has released.
            this.gsInventoryDisplay.SettingChanged -= Settings_SettingsChanged;
            this.gsInventoryDisplay = null;

            this.gsInventoryItems.SettingChanged -= Settings_SettingsChanged;
            this.gsInventoryItems = null;

            this.gsInventoryAdvanced.SettingChanged -= Settings_SettingsChanged;
            this.gsInventoryAdvanced = null;
        }

        protected override void InterfaceSettingsChanged(GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
        {
            // The base class handles the setting first. The cases below copy the colours and fonts
            // to controls the designer created, plus the spin box added in the constructor.
            base.InterfaceSettingsChanged(InterfaceSettings, e);

            switch (e.SettingName)
            {
                case nameof(GameSettingsInterface.BackgroundColour):
                    this.lbItems.BackColor = InterfaceSettings.BackgroundColour;
                    this.udNrof.BackColor = InterfaceSettings.BackgroundColour;
                    break;
                case nameof(GameSettingsInterface.ForegroundColour):
                    this.lbItems.ForeColor = InterfaceSettings.ForegroundColour;
                    this.udNrof.ForeColor = InterfaceSettings.ForegroundColour;
                    break;
                case nameof(GameSettingsInterface.Font):
                    this.lbItems.Font = InterfaceSettings.Font;
                    this.udNrof.Font = InterfaceSettings.Font;
                    this.tslblTakeDrop.Font = InterfaceSettings.Font;
                    this.tslblWeight.Font = InterfaceSettings.Font;
                    break;
                case nameof(GameSettingsInterface.Theme):
                    // A theme change is re-applied to both toolbars and to the action helper's
                    // menu, which is built outside the designer.
                    this.DockPanel.Theme.ApplyTo(this.toolStripFilter);
                    this.DockPanel.Theme.ApplyTo(this.tsMisc);
                    this.DockPanel.Theme.ApplyTo(this._listBoxActionHelper.ActionMenu);

                    return;
            }
        }

        private void Settings_SettingsChanged(Object sender, SettingChangedEventArgs e)
        {
            if (sender == this.gsInventoryDisplay)
            {
                switch (e.SettingName)
                {
                    // Alternate bindings move the context menu to Shift+right click, examine to a
                    // single left click and take/drop to right click, and clear the three Ctrl
                    // shortcuts. Turning them off restores the shortcuts given in SetupActions and
                    // leaves take/drop without one.
                    case nameof(GameSettingsInventoryDisplay.AlternateMouseBindings):
                        if (this.gsInventoryDisplay.AlternateMouseBindings)
                        {
                            this._listBoxActionHelper.ContextMenuShortcut = ActionShortcuts.ShiftRightClick;
                            this._listBoxActionHelper.SetShortcut(this._examineActionID, ActionShortcuts.LeftMouseClick);
                            this._listBoxActionHelper.SetShortcut(this._takedropActionID, ActionShortcuts.RightMouseClick);

                            this._listBoxActionHelper.SetShortcut(this._pickUpActionID, ActionShortcuts.None);
                            this._listBoxActionHelper.SetShortcut(this._putGroundActionID, ActionShortcuts.None);
                            this._listBoxActionHelper.SetShortcut(this._toggleContainerActionID, ActionShortcuts.None);
                        }
                        else
                        {
                            this._listBoxActionHelper.ContextMenuShortcut = ActionShortcuts.RightMouseClick;
                            this._listBoxActionHelper.SetShortcut(this._examineActionID, ActionShortcuts.DoubleLeftClick);
                            this._listBoxActionHelper.SetShortcut(this._takedropActionID, ActionShortcuts.None);

                            this._listBoxActionHelper.SetShortcut(this._pickUpActionID, ActionShortcuts.ControlLeftClick);
                            this._listBoxActionHelper.SetShortcut(this._putGroundActionID, ActionShortcuts.ControlRightClick);
                            this._listBoxActionHelper.SetShortcut(this._toggleContainerActionID, ActionShortcuts.ControlMiddleClick);
                        }
                        break;
                    case nameof(GameSettingsInventoryDisplay.DisplaySize):
                        // The DisplaySize value is the row height in pixels. The list is drawn
                        // with fixed-height rows, so this sets every row's size.
                        this.lbItems.ItemHeight = (Int32)gsInventoryDisplay.DisplaySize;
                        break;
                    case nameof(GameSettingsInventoryDisplay.DisplayWeight):
                    // These only change what each row draws, so a repaint is enough.
                    case nameof(GameSettingsInventoryDisplay.DisplayFlags):
                        this.lbItems.Invalidate();
                        break;
                    case nameof(GameSettingsInventoryDisplay.InlineContainedItems):
                        // Changing whether contained items appear inline changes which rows exist,
                        // so the list is rebuilt.
                        this.Refilter();
                        break;
                }
            }

            // The item and advanced pages only affect colours, fonts and text formats used while
            // drawing, so any change to them just repaints the list.
            if (sender == gsInventoryItems)
            {
                this.lbItems.Invalidate();
            }

            if (sender == gsInventoryAdvanced)
            {
                this.lbItems.Invalidate();
            }
        }
    }
}
