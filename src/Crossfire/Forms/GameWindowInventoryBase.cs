/*
 * Shows one view of the game's items (player inventory, ground, open container or applied
 * equipment) as an owner-drawn list whose rows hold only item tags; every row is looked up in the
 * item manager when it is drawn or acted on. Item manager events keep the list current one row at
 * a time. Add, remove and update events pass through IsItemVisible, and changes that arrive inside
 * a group update are batched with BeginUpdate/EndUpdate. The filter buttons instead set
 * CurrentVisibility and rebuild the whole list through Refilter. Row actions, shortcuts and the
 * "takedrop" user command turn the selected row into server or user commands. Drawing and
 * mouse-wheel scrolling read the two settings pages, so HookSettings must have run before either
 * happens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CrossfireCore.NewClient;
using System.ComponentModel;
using Common.Drawing;
using Crossfire.Managers;
using Common.Utility;
using Common.WinForms;
using Common.Settings;
using WeifenLuo.WinFormsUI.Docking;
using static Crossfire.Forms.GameSettingsInventoryDisplay;

namespace Crossfire.Forms
{
    public partial class GameWindowInventoryBase : GameWindowBase
    {
        /// <summary>
        /// Owns the list's action menu and mouse shortcuts. The IDs below keep the values returned
        /// when the four rebindable actions are registered, so Settings_SettingsChanged can move
        /// their shortcuts later.
        /// </summary>
        private ListBoxActionMenuHelper _listBoxActionHelper;
        /// <summary>
        /// All four IDs stay at -1 until SetupActions runs in the constructor.
        /// </summary>
        private int _examineActionID = -1;
        private int _takedropActionID = -1;
        private int _takeActionID = -1;
        private int _dropActionID = -1;

        /// <summary>
        /// Matched case-insensitively as a prefix of any user command, so "takedrop" and "TakeDrop
        /// 3" both trigger takedropItem.
        /// </summary>
        private const string UserCommandTakeDrop = "takedrop";

        /// <summary>
        /// Current and maximum weight are kept as text that is already formatted, so either one can
        /// change on its own and the label can be rebuilt from both. ClearGameWindow resets them to
        /// "0".
        /// </summary>
        private string _WeightCur = "0";
        private string _WeightMax = "0";

        /// <summary>
        /// Changing the type through the InventoryType property also sets the window title. This
        /// field only holds the value.
        /// </summary>
        private InventoryTypes _InventoryType = InventoryTypes.Player;

        /// <summary>
        /// Both pages are null until HookSettings runs and become null again after UnhookSettings.
        /// </summary>
        private GameSettingsInventoryDisplay gsInventoryDisplay;
        private GameSettingsInventoryAdvanced gsInventoryAdvanced;

        /// <summary>
        /// Raised around the Hide() that follows a server-side container close. OnDockStateChanged
        /// then does not send another apply for a container that is already closing.
        /// </summary>
        private bool _ignoreDockStateChange = false;

        public GameWindowInventoryBase() : base()
        {
            // The designer controls must exist before the lines below use them as dictionary keys
            // and handler targets.
            InitializeComponent();
            // Wheel scrolling is handled by hand so the step size can follow the
            // MouseWheelScrollAmount setting instead of the system default.
            lbItems.MouseWheel += LbItems_MouseWheel;

            // The misc strip holds the label, the separator and the weight label, in that order.
            // Inserting at 1 puts the count box between "Take/Drop" and the separator, so it stays
            // visible when ShowPlayerWeight hides the separator and the weight.
            tsMisc.Items.Insert(1, new ToolStripControlHost(udNrof));

            // Each filter button maps to (flags, pass). When pass is true, an item is shown if it
            // has any of the flags; when pass is false, it is shown if it has none of them.
            // tsbAll's (null, false) shows everything. Applied and Unapplied share one flag list
            // and differ only in pass.
            FlagVisibility = new Dictionary<ToolStripRadioButton, (ItemFlags[] flags, bool pass)>
            {
                { tsbAll, (null, false) },
                { tsbApplied, (new[] { ItemFlags.Readied, ItemFlags.Wielded, ItemFlags.Worn, ItemFlags.Active, ItemFlags.Applied }, true) },
                { tsbUnapplied, (new[] { ItemFlags.Readied, ItemFlags.Wielded, ItemFlags.Worn, ItemFlags.Active, ItemFlags.Applied }, false) },
                { tsbUnpaid, (new[] { ItemFlags.Unpaid }, true) },
                { tsbCursed, (new[] { ItemFlags.Cursed, ItemFlags.Damned }, true) },
                { tsbMagic, (new[] { ItemFlags.Magic }, true) },
                { tsbNotMagic, (new[] { ItemFlags.Magic }, false) },
                { tsbLocked, (new[] { ItemFlags.Locked }, true) },
                { tsbUnlocked, (new[] { ItemFlags.Locked }, false) },
                { tsbUnidentified, (new[] { ItemFlags.Unidentified }, true) }
            };
            // Must be created before SetupActions, which registers every action on it.
            _listBoxActionHelper = new ListBoxActionMenuHelper(lbItems);

            SetupActions();
        }

        public override Image ToolMenuImage {
            get { return Properties.Resources.Delegate_16x; }
        }
        public override ToolStripItemDisplayStyle ToolBarDisplayStyle {
            get { return ToolStripItemDisplayStyle.ImageAndText; }
        }

        /// <summary>
        /// Clicking All fires tsrbFilterList_CheckChanged, which sets CurrentVisibility and runs
        /// the first Refilter. Before that, CurrentVisibility holds its default (null, false),
        /// which also lets everything through.
        /// </summary>
        private void GameWindowInventory_Load(object sender, EventArgs e)
        {
            tsbAll.PerformClick();
        }

        public bool ShowFilters
        {
            get { return toolStripFilter.Visible; }
            set { toolStripFilter.Visible = value; }
        }

        /// <summary>
        /// The separator is toggled together with the label so the strip does not end in a stray
        /// divider. While the weight is hidden, UpdateWeight skips the label, so the label may show
        /// stale text until the next weight change after it is shown again.
        /// </summary>
        public bool ShowPlayerWeight
        {
            get { return tslblWeight.Visible; }
            set { tslblWeight.Visible = value; tsWeightSep.Visible = value; }
        }

        public bool ShowMiscToolbar {
            get { return tsMisc.Visible; }
            set { tsMisc.Visible = value; }
        }

        /// <summary>
        /// The title comes from the enum's Description attribute, so Player shows as "Inventory".
        /// </summary>
        public InventoryTypes InventoryType {
            get { return _InventoryType; }
            set {
                _InventoryType = value;
                Text = _InventoryType.GetDescription();
            }
        }

        /// <summary>
        /// The count that take, drop and take/drop pass as nrof to the item manager, limited to
        /// 0..65535. It is hosted in tsMisc by the constructor and also listed in
        /// DefaultKeyboardHandling.
        /// </summary>
        protected NumericUpDown udNrof = new NumericUpDown() { Minimum = 0, Maximum = 65535, Value = 0, Width = 20 };

        /// <summary>
        /// Subscribes to player, item, container and user-command events. UnhookGameInstance
        /// removes exactly the same four handlers.
        /// </summary>
        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.PlayerManager.DataChanged += PlayerManager_DataChanged;
            gameInstance.ItemManager.DataChanged += ItemManager_DataChanged;
            gameInstance.ItemManager.ContainerChanged += ItemManager_ContainerChanged;
            gameInstance.UserCommandManager.OnUserCommand += UserCommandManager_OnUserCommand;
        }
        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.PlayerManager.DataChanged -= PlayerManager_DataChanged;
            gameInstance.ItemManager.DataChanged -= ItemManager_DataChanged;
            gameInstance.ItemManager.ContainerChanged -= ItemManager_ContainerChanged;
            gameInstance.UserCommandManager.OnUserCommand -= UserCommandManager_OnUserCommand;
        }
        /// <summary>
        /// Ignores ClearTypes and always clears both the rows and the weight. The weight label is
        /// rebuilt right away as "0/0kg" if it is shown.
        /// </summary>
        protected override void ClearGameWindow(ClearTypeFlags ClearTypes)
        {
            lbItems.UIThread(delegate {
                lbItems.Items.Clear();
            });

            _WeightCur = "0";
            _WeightMax = "0";

            UpdateWeight();
        }

        public override IEnumerable<Control> DefaultKeyboardHandling {
            get {
                return new Control[] { udNrof };
            }
        }

        /// <summary>
        /// Grouped command entries for the window's action menu, given as a title and the commands
        /// beneath it.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, IEnumerable<string>>> GameWindowActionGroupCommands {
            get {
                return new KeyValuePair<string, IEnumerable<string>>[]
                {
                    new KeyValuePair<string, IEnumerable<string>>("Drop All", new[] { "dropall", "dropall weapons", "dropall armor", "dropall misc" }),
                    new KeyValuePair<string, IEnumerable<string>>("Apply Mode", new[] { "applymode", "applymode nochoice", "applymode never", "applymode always", "help applymode" })
                };
            }
        }

        protected override IEnumerable<string> GameWindowActionCommands {
            get {
                return new[] { "inventory", "search-items {0}", "help use" };
            }
        }

        protected override IEnumerable<SettingsPage> SettingsPages {
            get {
                return new SettingsPage[] {
                    gsInventoryDisplay,
                    gsInventoryAdvanced
                };
            }
        }

        /// <summary>
        /// Base handling runs first. For the container window only, hiding it while a container is
        /// open sends an apply on that container, so the user closing the panel also closes the
        /// container on the server.
        /// </summary>
        protected override void OnDockStateChanged(EventArgs e)
        {
            base.OnDockStateChanged(e);

            if (_ignoreDockStateChange) return;

            if (InventoryType == InventoryTypes.Container)
            {
                if (DockState == DockState.Hidden && gameInstance.ItemManager.OpenContainer != null)
                {
                    gameInstance.Logger.Debug("Send apply to close the OpenContainer {0}", gameInstance.ItemManager.OpenContainer);
                    gameInstance.ClientToServer.SendApply(gameInstance.ItemManager.OpenContainer.Tag.ToString());
                }
            }
        }

        #region Events
        /// <summary>
        /// Handled is set even when scrolling is disabled, so the list's own wheel scrolling never
        /// runs. Each event moves one fixed step whatever the Delta size. For example, a 358 px
        /// list with 48 px rows gives 7 rows per page, so HalfPage scrolls 3 rows, ThirdPage 2 and
        /// QuarterPage 1.
        /// </summary>
        private void LbItems_MouseWheel(object sender, MouseEventArgs e)
        {
            if (sender is ListBox lb)
            {
                if (e is HandledMouseEventArgs me)
                {
                    me.Handled = true;
                    if (e.Delta == 0) return;

                    int scrollAmount;
                    int itemsPerPage = lb.Height / lb.ItemHeight;
                    switch (gsInventoryDisplay.MouseWheelScrollAmount)
                    {
                        default:
                            // The system setting is in lines, here used as rows. A value of -1 is
                            // the Windows "one screen per notch" setting and becomes a full page.
                            scrollAmount = SystemInformation.MouseWheelScrollLines;
                            if (scrollAmount == -1) scrollAmount = itemsPerPage;
                            break;
                        case MouseScrollWheelAmounts.Disabled:
                            return;
                        case MouseScrollWheelAmounts.SinglePage:
                            scrollAmount = itemsPerPage;
                            break;
                        case MouseScrollWheelAmounts.HalfPage:
                            scrollAmount = itemsPerPage / 2;
                            break;
                        case MouseScrollWheelAmounts.ThirdPage:
                            scrollAmount = itemsPerPage / 3;
                            break;
                        case MouseScrollWheelAmounts.QuarterPage:
                            scrollAmount = itemsPerPage / 4;
                            break;
                    }

                    // Small lists can make the page fractions round down to 0 (for example, 2 rows
                    // per page with QuarterPage), so each notch always moves at least one row.
                    if (scrollAmount <= 0) scrollAmount = 1;

                    if (e.Delta > 0)
                    {
                        // Scrolling up is clamped so TopIndex never goes below 0. For example,
                        // TopIndex 2 with a step of 3 moves by 2.
                        if (lb.TopIndex > 0) lb.TopIndex -= Math.Min(scrollAmount, lb.TopIndex);
                    }
                    else if (e.Delta < 0)
                    {
                        // Scrolling down is clamped to the last row index. For example, 10 rows,
                        // TopIndex 8 and a step of 3 moves by 1, to 9.
                        if (lb.TopIndex < lb.Items.Count - 1) lb.TopIndex += Math.Min(scrollAmount, (lb.Items.Count - 1) - lb.TopIndex);
                    }
                }
            }
        }
        #endregion

        #region GameData
        /// <summary>
        /// Only in-place player updates matter. Weight and limit are checked separately because one
        /// update may change either or both. "n2" gives two decimals with the culture's group
        /// separators, for example 1234.5 becomes "1,234.50".
        /// </summary>
        private void PlayerManager_DataChanged(object sender, Managers.DataManager<Player>.DataUpdatedEventArgs e)
        {
            if (e.Modification == Managers.DataManager<Player>.ModificationTypes.Updated)
            {
                if (e.WasUpdated("Weight"))
                {
                    _WeightCur = e.Data.Weight.ToString("n2");
                    UpdateWeight();
                }
                if (e.WasUpdated("WeightLimit"))
                {
                    _WeightMax = e.Data.WeightLimit.ToString("n2");
                    UpdateWeight();
                }
            }
        }

        /// <summary>
        /// Produces text such as "12.50/150.00kg". The label is set on the UI thread because player
        /// events may arrive on another thread.
        /// </summary>
        private void UpdateWeight()
        {
            if (!ShowPlayerWeight)
                return;

            tsMisc.UIThread(delegate {
                tslblWeight.Text = $"{_WeightCur}/{_WeightMax}kg";
            });
        }

        /// <summary>
        /// Inserts the item's tag where a full Refilter would place it and returns that index. An
        /// item inside the open container goes directly below the container's row, offset by its
        /// position in OpenContainerItems. For example, with the container at row 4 and the item
        /// third in the container, it goes to row 4+1+2=7, or is appended if the list is shorter.
        /// </summary>
        private int AddItemToDisplay(Item item)
        {
            if (item.IsInContainer)
            {
                if (gameInstance.ItemManager.IsItemContainerOpen(item))
                {
                    int itemIndex = gameInstance.ItemManager.OpenContainerItems.ToList().IndexOf(item);
                    if (itemIndex != -1)
                    {
                        int containerIndex = lbItems.Items.Cast<uint>().ToList().FindIndex(x => x == item.LocationTag);
                        if (containerIndex != -1)
                        {
                            if ((containerIndex + 1 + itemIndex) < lbItems.Items.Count) lbItems.Items.Insert(containerIndex + 1 + itemIndex, item.Tag);
                            else lbItems.Items.Add(item.Tag);

                            return containerIndex + itemIndex + 1;
                        }
                    }
                }
            }

            // Player and Equipment lists are kept sorted by ClientType, then by Name, the same
            // order Refilter uses. Container rows are skipped so that contained items stay grouped
            // under their container.
            if (InventoryType == InventoryTypes.Player || InventoryType == InventoryTypes.Equipment)
            {
                for (int index = 0; index < lbItems.Items.Count; index++)
                {
                    Item listItem = gameInstance.ItemManager.GetItemByTag((uint)lbItems.Items[index]);
                    if (listItem.IsInContainer)
                        continue;

                    if (listItem.ClientType == item.ClientType)
                    {
                        // string.Compare is culture-aware, like the default string ordering used
                        // by Refilter's ThenBy. The new item is placed before the first top-level
                        // row of its type whose name sorts after it.
                        if (string.Compare(listItem.Name, item.Name) > 0)
                        {
                            lbItems.Items.Insert(index, item.Tag);
                            return index;
                        }
                    }
                    else if (listItem.ClientType > item.ClientType)
                    {
                        lbItems.Items.Insert(index, item.Tag);
                        return index;
                    }
                }
            }

            // Ground and Container lists keep arrival order. In sorted lists this also covers an
            // item that sorts after every top-level row.
            lbItems.Items.Add(item.Tag);
            return lbItems.Items.Count - 1;
        }

        /// <summary>
        /// Does nothing when the item has no row.
        /// </summary>
        private void RemoveItemFromDisplay(Item item)
        {
            int index = GetDisplayIndex(item);
            if (index != -1)
            {
                lbItems.Items.RemoveAt(index);
            }
        }

        /// <summary>
        /// A linear search over the stored tags. It needs every row to hold a uint tag, which all
        /// the add paths in this class ensure.
        /// </summary>
        private int GetDisplayIndex(Item item)
        {
            return lbItems.Items.Cast<uint>().ToList().FindIndex(x => x == item.Tag);
        }

        /// <summary>
        /// Returns null when nothing is selected. Otherwise the item comes from the manager by the
        /// selected row's tag.
        /// </summary>
        private Item GetSelectedItem()
        {
            if (lbItems.SelectedIndex == -1) return null;
            return gameInstance.ItemManager.GetItemByTag((uint)lbItems.Items[lbItems.SelectedIndex]);
        }

        /// <summary>
        /// Batching state for a server group update. _canSmartUpdate means a group is in progress.
        /// _inSmartUpdate means BeginUpdate was actually called, which happens only once a change
        /// in the group touches the list.
        /// </summary>
        private bool _canSmartUpdate = false;
        private bool _inSmartUpdate = false;

        /// <summary>
        /// Any batch still open is ended first, so BeginUpdate and EndUpdate stay paired even if a
        /// group end was missed. Hidden windows do not batch at all.
        /// </summary>
        private void BeginSmartUpdate()
        {
            EndSmartUpdate();

            if (IsHidden)
                return;

            _canSmartUpdate = true;
        }

        /// <summary>
        /// Only the first change in a group suspends painting. Later changes find _inSmartUpdate
        /// already set. Outside a group this does nothing, so changes repaint right away.
        /// </summary>
        private void SmartUpdate()
        {
            if (_canSmartUpdate && !_inSmartUpdate)
            {
                _inSmartUpdate = true;
                lbItems.UIThread(delegate {
                    lbItems.BeginUpdate();
                });
            }
        }

        /// <summary>
        /// Resumes painting only if a BeginUpdate was issued. Both flags are cleared in every case,
        /// so later single changes are not batched.
        /// </summary>
        private void EndSmartUpdate()
        {
            if (_inSmartUpdate)
            {
                lbItems.UIThread(delegate {
                    lbItems.EndUpdate();
                });
            }
            _inSmartUpdate = false;
            _canSmartUpdate = false;
        }

        /// <summary>
        /// The whole switch runs on the UI thread, so list changes and the smart-update flags are
        /// never touched from the event thread.
        /// </summary>
        private void ItemManager_DataChanged(object sender, Managers.DataManager<Item>.DataUpdatedEventArgs e)
        {
            lbItems.UIThread(delegate {
                switch (e.Modification)
                {
                    case Managers.DataManager<Item>.ModificationTypes.Added:
                        if (IsItemVisible(e.Data))
                        {
                            SmartUpdate();
                            AddItemToDisplay(e.Data);
                        }
                        break;
                    // Removal skips the visibility check. Whatever row holds the tag is removed,
                    // even if the filter changed since the row was added.
                    case Managers.DataManager<Item>.ModificationTypes.Removed:
                        int index = GetDisplayIndex(e.Data);
                        if (index != -1)
                        {
                            SmartUpdate();
                            lbItems.Items.RemoveAt(index);
                        }
                        break;
                    // A change to Flags or Location can move an item in or out of this view. Its
                    // row is added or removed only when "has a row" disagrees with "should be
                    // visible". Other updates just repaint. A visible item that is updated in
                    // place keeps its current position.
                    case Managers.DataManager<Item>.ModificationTypes.Updated:
                        bool isVisible = IsItemVisible(e.Data);
                        if (e.WasUpdated("Flags") || e.WasUpdated("Location"))
                        {
                            if ((GetDisplayIndex(e.Data) != -1) != isVisible)
                            {
                                SmartUpdate();
                                if (isVisible)
                                    AddItemToDisplay(e.Data);
                                else
                                    RemoveItemFromDisplay(e.Data);
                                break;
                            }
                        }
                        // Outside a group, SmartUpdate leaves _inSmartUpdate false, so the list is
                        // invalidated right away. Inside a group, the repaint is left to
                        // EndSmartUpdate.
                        if (isVisible)
                        {
                            SmartUpdate();
                            if (!_inSmartUpdate)
                                lbItems.Invalidate();
                        }
                        break;
                    case Managers.DataManager<Item>.ModificationTypes.GroupUpdateStart:
                        BeginSmartUpdate();
                        break;
                    case Managers.DataManager<Item>.ModificationTypes.GroupUpdateEnd:
                        EndSmartUpdate();
                        break;
                }
            });
        }

        /// <summary>
        /// On Opened, only the container window reacts: it retitles itself with the container's
        /// name and shows itself. On Closed, every window removes the rows of the items the manager
        /// lists as OpenContainerItems at that moment.
        /// </summary>
        private void ItemManager_ContainerChanged(object sender, ContainerModifiedEventArgs e)
        {
            switch (e.Modification)
            {
                case ContainerModifiedEventArgs.ModificationTypes.Opened:
                    if (InventoryType == InventoryTypes.Container)
                    {
                        this.UIThread(delegate
                        {
                            Text = $"{InventoryType.GetDescription()}: {e.Item.Name.ToTitleCase()}";
                            Show();
                        });
                    }
                    break;
                case ContainerModifiedEventArgs.ModificationTypes.Closed:
                    lbItems.UIThread(delegate
                    {
                        lbItems.BeginUpdate();
                        foreach (var item in gameInstance.ItemManager.OpenContainerItems)
                        {
                            RemoveItemFromDisplay(item);
                        }
                        lbItems.EndUpdate();
                    });
                    // Hide() changes the dock state. The flag keeps OnDockStateChanged from
                    // sending a second apply for a container the server has already closed.
                    if (InventoryType == InventoryTypes.Container)
                    {
                        this.UIThread(delegate
                        {
                            Text = InventoryType.GetDescription();
                            _ignoreDockStateChange = true;
                            Hide();
                            _ignoreDockStateChange = false;
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Draws one row in three areas: the face on the left, the name on top, and an optional
        /// strip below with weight and flags. Rows whose tag no longer maps to an item are left
        /// undrawn.
        /// </summary>
        private void lbItems_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index == -1)
                return;

            ListBox listbox = sender as ListBox;

            Item item = gameInstance.ItemManager.GetItemByTag((uint)listbox.Items[e.Index]);
            if (item == null)
                return;

            Rectangle itemBounds = e.Bounds;
            // In player and ground views, items inside a container are indented 30 px so they read
            // as children of the container row above them.
            if (item.IsInContainer && InventoryType != InventoryTypes.Container)
            {
                itemBounds.Shrink(30, 0, 0, 0);
            }

            // The face area is 1.5 times the row height. With 48 px rows, that is 72 px on the
            // left, and the rest goes to text.
            Rectangle faceRect = itemBounds.SliceLeft((int)(itemBounds.Height * 1.5), out Rectangle textRect);
            Rectangle rectWeight = Rectangle.Empty;
            Rectangle rectFlags = Rectangle.Empty;
            if (gsInventoryDisplay.DisplayFlags || gsInventoryDisplay.DisplayWeight)
            {
                // When weight or flags are shown, the name gets the top 60% (Large rows) or 50% of
                // the text area. The bottom strip is indented 10 px. When both details are shown,
                // weight takes 40% of its width and flags the rest.
                if (gsInventoryDisplay.DisplaySize == RowDisplayHeights.Large)
                {
                    textRect = textRect.SliceTopPercent(0.6f, out itemBounds);
                }
                else
                {
                    textRect = textRect.SliceTopPercent(0.5f, out itemBounds);
                }
                itemBounds.Shrink(10, 0, 0, 0);
                if (gsInventoryDisplay.DisplayFlags && gsInventoryDisplay.DisplayWeight)
                {
                    rectWeight = itemBounds.SliceLeftPercent(0.4f, out rectFlags);
                }
                else if (gsInventoryDisplay.DisplayFlags)
                {
                    rectFlags = itemBounds;
                }
                else if (gsInventoryDisplay.DisplayWeight)
                {
                    rectWeight = itemBounds;
                }
            }

            // A row that is selected while the list lacks focus gets the plain list background, so
            // the selection highlight shows only while the list has focus.
            if (e.State.HasFlag(DrawItemState.Selected) && !e.State.HasFlag(DrawItemState.Focus))
                e.DrawBackground(listbox.BackColor);
            else
                e.DrawBackground();

            // The face is scaled to fit its area while keeping its aspect ratio, then centred
            // vertically against the left edge.
            Image face = gameInstance.FaceManager.GetFace(item.Face, null, true);
            if (face != null)
            {
                Rectangle imageRectangle = new Rectangle(Point.Empty, face.Size).ScaleAspect(faceRect);
                imageRectangle = imageRectangle.AlignInside(faceRect, ContentAlignment.MiddleLeft);

                e.Graphics.DrawImage(face, imageRectangle);
            }

            // One argument set feeds the name, flags and weight formats. Each format falls back to
            // a plain value and logs if its settings string is malformed.
            var formatArgs = item.FormatArgs;

            string itemName = item.NameCase;
            try
            {
                // The singular format is used only when NumberOf is exactly 1. Every other count,
                // including 0, uses the plural format.
                if (item.NumberOf == 1)
                    itemName = string.Format(gsInventoryAdvanced.ItemNameFormat, formatArgs);
                else
                    itemName = string.Format(gsInventoryAdvanced.ItemPluralFormat, formatArgs);
            }
            catch (FormatException)
            {
                gameInstance.Logger.Error("Invalid ItemNameFormat");
            }

            // NoPick is masked out first, so an item whose only flag is NoPick shows no flags
            // text. If FlagsFormat fails, the enum's own ToString is used.
            ItemFlags flags = item.Flags & ~ItemFlags.NoPick;
            string itemFlags = string.Empty;
            if (flags != 0)
            {
                itemFlags = flags.ToString();
                try
                {
                    itemFlags = string.Format(gsInventoryAdvanced.FlagsFormat, formatArgs);
                }
                catch (FormatException)
                {
                    gameInstance.Logger.Error("Invalid FlagsFormat");
                }
            }

            string itemWeight = string.Empty;
            // Items without weight get an empty weight string instead of a formatted zero.
            if (item.HasWeight)
            {
                itemWeight = item.Weight.ToString();
                try
                {
                    itemWeight = string.Format(gsInventoryAdvanced.WeightFormat, formatArgs);
                }
                catch (FormatException)
                {
                    gameInstance.Logger.Error("Invalid WeightFormat");
                }
            }

            // A selected row without focus also uses the list's foreground, to match the plain
            // background drawn above.
            Color fore = e.ForeColor;
            if (e.State.HasFlag(DrawItemState.Selected) && !e.State.HasFlag(DrawItemState.Focus))
                fore = listbox.ForeColor;

            // Only the first matching property in the chain below sets the text colour, in the
            // fixed order cursed, damned, magic, blessed, unidentified, unpaid, applied, locked,
            // open, read, untakeable. Color.Transparent means no colour is set, so the chain moves
            // on to the next matching property.
            FontStyle style = FontStyle.Regular;

            // Item property styles
            if (item.IsCursed && gsInventoryAdvanced.CursedItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.CursedItemForeColor;
            else if (item.IsDamned && gsInventoryAdvanced.DamnedItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.DamnedItemForeColor;
            else if (item.IsMagic && gsInventoryAdvanced.MagicItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.MagicItemForeColor;
            else if (item.IsBlessed && gsInventoryAdvanced.BlessedItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.BlessedItemForeColor;
            else if (item.IsUnidentified && gsInventoryAdvanced.UnidentifiedItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.UnidentifiedItemForeColor;
            else if (item.IsUnpaid && gsInventoryAdvanced.UnpaidItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.UnpaidItemForeColor;
            else if (item.IsApplied && gsInventoryAdvanced.AppliedItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.AppliedItemForeColor;
            else if (item.IsLocked && gsInventoryAdvanced.LockedItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.LockedItemForeColor;
            else if (item.IsOpen && gsInventoryAdvanced.OpenItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.OpenItemForeColor;
            else if (item.IsRead && gsInventoryAdvanced.ReadItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.ReadItemForeColor;
            else if (item.IsNoPick && gsInventoryAdvanced.UntakeableItemForeColor != Color.Transparent)
                fore = gsInventoryAdvanced.UntakeableItemForeColor;

            // Styles are OR'd for different combinations of matching item properties
            if (item.IsApplied)
                style |= gsInventoryAdvanced.AppliedItemFontStyle;
            if (item.IsBlessed)
                style |= gsInventoryAdvanced.BlessedItemFontStyle;
            if (item.IsCursed)
                style |= gsInventoryAdvanced.CursedItemFontStyle;
            if (item.IsDamned)
                style |= gsInventoryAdvanced.DamnedItemFontStyle;
            if (item.IsLocked)
                style |= gsInventoryAdvanced.LockedItemFontStyle;
            if (item.IsMagic)
                style |= gsInventoryAdvanced.MagicItemFontStyle;
            if (item.IsOpen)
                style |= gsInventoryAdvanced.OpenItemFontStyle;
            if (item.IsRead)
                style |= gsInventoryAdvanced.ReadItemFontStyle;
            if (item.IsUnidentified)
                style |= gsInventoryAdvanced.UnidentifiedItemFontStyle;
            if (item.IsUnpaid)
                style |= gsInventoryAdvanced.UnpaidItemFontStyle;
            if (item.IsNoPick)
                style |= gsInventoryAdvanced.UntakeableItemFontStyle;

            // Each matching text format wraps the result of the previous one. For example, applied
            // "{0} (worn)" followed by cursed "*{0}*" gives "*Sword (worn)*". A bad format stops
            // the remaining wrappers but keeps those already applied.
            try
            {
                // Modify itemName text
                if (item.IsApplied && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.AppliedItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.AppliedItemTextFormat, itemName);
                if (item.IsBlessed && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.BlessedItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.BlessedItemTextFormat, itemName);
                if (item.IsCursed && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.CursedItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.CursedItemTextFormat, itemName);
                if (item.IsDamned && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.DamnedItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.DamnedItemTextFormat, itemName);
                if (item.IsLocked && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.LockedItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.LockedItemTextFormat, itemName);
                if (item.IsMagic && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.MagicItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.MagicItemTextFormat, itemName);
                if (item.IsOpen && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.OpenItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.OpenItemTextFormat, itemName);
                if (item.IsRead && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.ReadItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.ReadItemTextFormat, itemName);
                if (item.IsUnidentified && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.UnidentifiedItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.UnidentifiedItemTextFormat, itemName);
                if (item.IsUnpaid && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.UnpaidItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.UnpaidItemTextFormat, itemName);
                if (item.IsNoPick && !string.IsNullOrWhiteSpace(gsInventoryAdvanced.UntakeableItemTextFormat))
                    itemName = string.Format(gsInventoryAdvanced.UntakeableItemTextFormat, itemName);
            }
            catch (FormatException)
            {
                gameInstance.Logger.Error("Invalid TextFormat");
            }

            // NoClip and FitBlackBox let glyphs extend past the rectangles. LineLimit keeps partly
            // visible lines from being drawn.
            using (StringFormat sf = new StringFormat() {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center,
                FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip
            })
            {
                // The name uses the list font one point larger, with the combined style. The font
                // is created and disposed on each draw.
                using (Font font = new Font(e.Font.FontFamily, e.Font.Size + 1, style))
                {
                    e.DrawString(itemName.Trim(), textRect, font, fore, sf);
                }
                // Weight and flags are aligned to the top of their strip, while the name is
                // centred vertically.
                sf.LineAlignment = StringAlignment.Near;
                if (gsInventoryDisplay.DisplayWeight)
                {
                    e.DrawString(itemWeight.Trim(), rectWeight, null, fore, sf);
                }
                if (gsInventoryDisplay.DisplayFlags)
                {
                    e.DrawString(itemFlags.Trim(), rectFlags, null, fore, sf);
                }
            }

            e.DrawFocusRectangle();
        }
        #endregion

        /// <summary>
        /// Resizing changes the width each row lays out in, so every row is repainted right away.
        /// </summary>
        private void GameWindowInventory_SizeChanged(object sender, EventArgs e)
        {
            lbItems.Refresh();
        }

        /// <summary>
        /// Take moves a top-level item from the player into the open container, refusing locked
        /// items with a notice, or moves a ground item to the player. Items already inside a
        /// container on the player, and any other location, are left alone. The amount is the count
        /// box value.
        /// </summary>
        private void takeItem()
        {
            Item item = GetSelectedItem();
            int nrof = (int)udNrof.Value;

            switch (item.Location)
            {
                case ItemLocations.Player:
                    if (!item.IsInContainer && gameInstance.ItemManager.OpenContainer != null)
                    {
                        if (item.IsLocked)
                        {
                            gameInstance.MessageManager.AddClientMessage($"{item.Name.ToTitleCase()} is locked, cannot take", MsgSubTypeClient.Notice);
                            break;
                        }
                        gameInstance.ItemManager.MoveItemToContainer(item, gameInstance.ItemManager.OpenContainer, nrof);
                    }
                    break;
                case ItemLocations.Ground:
                    gameInstance.ItemManager.MoveItemToPlayer(item, nrof);
                    break;
            }
        }

        /// <summary>
        /// Drop refuses locked items in every location. For a ground item, only one inside a
        /// container is moved out, onto the ground. For a player item, a contained one comes out to
        /// the player and a top-level one goes to the ground.
        /// </summary>
        private void dropItem()
        {
            Item item = GetSelectedItem();
            int nrof = (int)udNrof.Value;

            if (item.IsLocked)
            {
                gameInstance.MessageManager.AddClientMessage($"{item.Name.ToTitleCase()} is locked, cannot drop", MsgSubTypeClient.Notice);
                return;
            }

            switch (item.Location)
            {
                case ItemLocations.Ground:
                    if (item.IsInContainer)
                        gameInstance.ItemManager.MoveItemToGround(item, nrof);
                    break;
                case ItemLocations.Player:
                    if (item.IsInContainer)
                        gameInstance.ItemManager.MoveItemToPlayer(item, nrof);
                    else
                        gameInstance.ItemManager.MoveItemToGround(item, nrof);
                    break;
            }
        }

        /// <summary>
        /// Take/Drop picks a direction from where the selected item is. Ground items go to the
        /// player. On the player, the open container itself is dropped to the ground, and its
        /// contents are taken out to the player. Top-level items go into the open container if one
        /// exists, otherwise to the ground. Items in a closed container are left alone.
        /// </summary>
        private void takedropItem()
        {
            Item item = GetSelectedItem();
            if (item == null)
                return;
            int nrof = (int)udNrof.Value;

            // Locked items may still be picked up from the ground but cannot be moved away from
            // the player.
            if (item.IsLocked && !item.IsOnGround)
            {
                gameInstance.MessageManager.AddClientMessage($"{item.Name.ToTitleCase()} is locked, cannot drop", MsgSubTypeClient.Notice);
                return;
            }

            switch (item.Location)
            {
                case ItemLocations.Ground:
                    gameInstance.ItemManager.MoveItemToPlayer(item, nrof);
                    break;
                case ItemLocations.Player:
                    if (gameInstance.ItemManager.OpenContainer == item)
                    {
                        gameInstance.ItemManager.MoveItemToGround(item, nrof);
                    }
                    else if (gameInstance.ItemManager.IsItemContainerOpen(item))
                    {
                        gameInstance.ItemManager.MoveItemToPlayer(item, nrof);
                    }
                    else if (!item.IsInContainer)
                    {
                        if (gameInstance.ItemManager.OpenContainer != null)
                        {
                            if (item.IsLocked)
                            {
                                gameInstance.MessageManager.AddClientMessage($"{item.Name.ToTitleCase()} is locked, cannot take", MsgSubTypeClient.Notice);
                                break;
                            }
                            gameInstance.ItemManager.MoveItemToContainer(item, gameInstance.ItemManager.OpenContainer, nrof);
                        }
                        else
                        {
                            gameInstance.ItemManager.MoveItemToGround(item, nrof);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Registration order sets the menu order and where the separators go. Each action gets the
        /// row's tag as an object holding a uint. Only the four IDs that are kept can later be
        /// rebound by the AlternateMouseBindings setting.
        /// </summary>
        private void SetupActions()
        {
            _listBoxActionHelper.AddAction("Apply (Ready/Wield/Wear/Activate/Open/Read/Eat/Use/...)", null, (object itemTag) =>
            {
                // Apply and its variants send the tag as its decimal string, while lock, unlock
                // and mark send the uint itself.
                gameInstance.ClientToServer.SendApply(((uint)itemTag).ToString());
            }, ActionShortcuts.MiddleMouseClick);

            _examineActionID = _listBoxActionHelper.AddAction("Examine", null, (object itemTag) =>
            {
                gameInstance.ClientToServer.SendExamine(((uint)itemTag).ToString());
            }, ActionShortcuts.DoubleLeftClick);

            _takeActionID = _listBoxActionHelper.AddAction("Take (Pick up from ground / Put in active container)", null, (object itemTag) =>
            {
                takeItem();
            }, ActionShortcuts.ControlLeftClick);

            _dropActionID = _listBoxActionHelper.AddAction("Drop (Put on ground / Remove from open container)", null, (object itemTag) =>
            {
                dropItem();
            }, ActionShortcuts.ControlRightClick);

            _listBoxActionHelper.AddAction("Lock / Unlock (Toggle)", null, (object itemTag) =>
            {
                // Toggles from the lock state of the selected row's item.
                if (GetSelectedItem().IsLocked)
                    gameInstance.ClientToServer.SendUnlock((uint)itemTag);
                else
                    gameInstance.ClientToServer.SendLock((uint)itemTag);
            }, ActionShortcuts.ShiftLeftClick);

            _listBoxActionHelper.AddAction("Mark Item", null, (object itemTag) =>
            {
                gameInstance.ClientToServer.SendMark((uint)itemTag);
            }, ActionShortcuts.ShiftMiddleClick);

            _listBoxActionHelper.AddSeparator();

            // Empty and unchanged names cancel the rename. Names with "<" or ">" are dropped
            // because the rename command uses angle brackets to delimit both names.
            _listBoxActionHelper.AddAction("Rename Item", null, (object itemTag) =>
            {
                Item item = GetSelectedItem();

                string name = FormPromptString.PromptString(this, "Rename Item", item.Name);
                if (string.IsNullOrWhiteSpace(name)) return;
                if (name == item.Name) return;
                
                name = name.Trim();
                if (name.Contains("<") || name.Contains(">")) return;

                gameInstance.UserCommandManager.SendUserCommand("rename <{0}> to <{1}>", item.Name, name);
            }, ActionShortcuts.None);

            _listBoxActionHelper.AddAction("Clear Custom Name", null, (object itemTag) =>
            {
                Item item = GetSelectedItem();
                // An empty target between the brackets clears the custom name.
                gameInstance.UserCommandManager.SendUserCommand("rename <{0}> to <>", item.Name);
            }, ActionShortcuts.None);

            _listBoxActionHelper.AddSeparator();

            _listBoxActionHelper.AddAction("Apply -o (apply and always open containers)", null, (object itemTag) =>
            {
                gameInstance.ClientToServer.SendApplyOpen(((uint)itemTag).ToString());
            }, ActionShortcuts.None);

            _listBoxActionHelper.AddAction("Empty Container of Items", null, (object itemTag) =>
            {
                Item item = GetSelectedItem();
                gameInstance.UserCommandManager.SendUserCommand("empty {0}", item.Name);
            }, ActionShortcuts.None);

            _listBoxActionHelper.AddSeparator();

            _takedropActionID = _listBoxActionHelper.AddAction("Take / Drop", null, (object itemTag) =>
            {
                takedropItem();
            }, ActionShortcuts.None);

            _listBoxActionHelper.AddAction("Apply -a (apply and don't unnapply)", null, (object itemTag) =>
            {
                gameInstance.ClientToServer.SendApplyOnly(((uint)itemTag).ToString());
            }, ActionShortcuts.None);

            _listBoxActionHelper.AddAction("Apply -u (unapply and don't apply)", null, (object itemTag) =>
            {
                gameInstance.ClientToServer.SendApplyUnapply(((uint)itemTag).ToString());
            }, ActionShortcuts.None);

            _listBoxActionHelper.AddAction("Lock Item", null, (object itemTag) =>
            {
                gameInstance.ClientToServer.SendLock((uint)itemTag);
            }, ActionShortcuts.None);
            _listBoxActionHelper.AddAction("Unlock Item", null, (object itemTag) =>
            {
                gameInstance.ClientToServer.SendUnlock((uint)itemTag);
            }, ActionShortcuts.None);

            _listBoxActionHelper.AddSeparator();

            _listBoxActionHelper.AddAction("Add Apply Keybind to Item", null, (object itemTag) =>
            {
                gameInstance.UserCommandManager.SendUserCommand("bind apply {0}", GetSelectedItem().Name);
            }, ActionShortcuts.None);
        }
        #region Filters
        /// <summary>
        /// Each filter button's (flags, pass) rule. CurrentVisibility holds the rule for the
        /// checked button and defaults to (null, false), which shows all items.
        /// </summary>
        Dictionary<ToolStripRadioButton, (ItemFlags[] flags, bool pass)> FlagVisibility;
        (ItemFlags[] flags, bool pass) CurrentVisibility;

        /// <summary>
        /// Radio buttons raise CheckedChanged on both the button being checked and the one being
        /// cleared. Only the checked one applies its rule, so the list is rebuilt once per click.
        /// </summary>
        private void tsrbFilterList_CheckChanged(object sender, EventArgs e)
        {
            if (!(sender is ToolStripRadioButton rb)) return;
            if (!rb.Checked) return;

            CurrentVisibility = FlagVisibility[rb];
            Refilter();
        }

        /// <summary>
        /// Rebuilds the list from scratch with painting suspended. The source depends on the view:
        /// player items sorted by ClientType then Name (Equipment keeps only applied ones), ground
        /// items in manager order, or the open container's items.
        /// </summary>
        private void Refilter()
        {
            lbItems.UIThread(delegate
            {
                lbItems.BeginUpdate();
                lbItems.Items.Clear();

                IEnumerable<Item> items;

                switch (InventoryType)
                {
                    default:
                        items = gameInstance.ItemManager.PlayerHeldItems.OrderBy(x => x.ClientType).ThenBy(x => x.Name);
                        break;
                    case InventoryTypes.Equipment:
                        items = gameInstance.ItemManager.PlayerHeldItems.Where(x => x.IsApplied).OrderBy(x => x.ClientType).ThenBy(x => x.Name);
                        break;
                    case InventoryTypes.Ground:
                        items = gameInstance.ItemManager.GroundItems;
                        break;
                    case InventoryTypes.Container:
                        items = gameInstance.ItemManager.OpenContainerItems;
                        break;
                }

                // Only items that pass IsItemVisible are added, and all are added in one AddRange
                // call.
                lbItems.Items.AddRange(items.Where(x => IsItemVisible(x)).Select(x => (object)x.Tag).ToArray());

                // If the open container has a row, its items are placed in order directly below
                // it. For example, a container at row 3 holding two items puts them at rows 4 and
                // 5, appending once the end of the list is reached.
                if (gameInstance.ItemManager.OpenContainer != null)
                {
                    int index = GetDisplayIndex(gameInstance.ItemManager.OpenContainer);
                    if (index != -1)
                    {
                        foreach (var item in gameInstance.ItemManager.OpenContainerItems)
                        {
                            index++;
                            if (index < lbItems.Items.Count)
                                lbItems.Items.Insert(index, item.Tag);
                            else
                                lbItems.Items.Add(item.Tag);
                        }
                    }
                }

                lbItems.EndUpdate();
            });
        }

        /// <summary>
        /// First applies the view's rule and then the flag filter. Equipment requires the item to
        /// be applied. Items in the open container are shown in the player views when the container
        /// is on the player, and in the ground view when it is on the ground, and these items skip
        /// the flag filter. Otherwise the player views need top-level player items, the ground view
        /// needs top-level ground items, and the container view needs the container's contents.
        /// </summary>
        private bool IsItemVisible(Item item)
        {
            if (InventoryType == InventoryTypes.Equipment && !item.IsApplied)
            {
                return false;
            }
            if (gameInstance.ItemManager.OpenContainerItems.Contains(item))
            {
                switch (InventoryType)
                {
                    case InventoryTypes.Player:
                    case InventoryTypes.Equipment:
                        if (gameInstance.ItemManager.OpenContainer.Location == ItemLocations.Player)
                            return true;
                        break;
                    case InventoryTypes.Ground:
                        if (gameInstance.ItemManager.OpenContainer.IsOnGround)
                            return true;
                        break;
                }
            }
            switch (InventoryType)
            {
                case InventoryTypes.Player:
                case InventoryTypes.Equipment:
                    if (item.Location != ItemLocations.Player)
                        return false;
                    if (item.IsInContainer)
                        return false;
                    break;
                case InventoryTypes.Ground:
                    if (!item.IsOnGround)
                        return false;
                    if (item.IsInContainer)
                        return false;
                    break;
                case InventoryTypes.Container:
                    if (!gameInstance.ItemManager.OpenContainerItems.Contains(item))
                        return false;
                    break;
            }

            // The All rule shows everything. Any other rule with a null flag list would fail in
            // the loop, and no entry in FlagVisibility has one.
            if ((CurrentVisibility.flags == null) && !CurrentVisibility.pass)
                return true;

            // The first flag the item has decides the result. If it has none of them, the result
            // is the opposite of pass. For example, NotMagic (Magic, false) hides magic items and
            // shows the rest, and Cursed shows items that are cursed or damned.
            foreach (ItemFlags flag in CurrentVisibility.flags)
            {
                if (item.Flags.HasFlag(flag))
                {
                    return CurrentVisibility.pass;
                }
            }
            return !CurrentVisibility.pass;
        }
        #endregion

        /// <summary>
        /// Both pages are fetched by key and share one change handler, which tells them apart by
        /// sender.
        /// </summary>
        protected override void HookSettings(SettingsManager settingsManager)
        {
            gsInventoryDisplay = settingsManager.RequestSettingsPage<GameSettingsInventoryDisplay>("inventorydisplay");
            gsInventoryDisplay.SettingChanged += Settings_SettingsChanged;

            gsInventoryAdvanced = settingsManager.RequestSettingsPage<GameSettingsInventoryAdvanced>("inventoryadvanced");
            gsInventoryAdvanced.SettingChanged += Settings_SettingsChanged;
        }

        /// <summary>
        /// Unsubscribes before dropping each reference, so the page objects no longer call back
        /// into this window.
        /// </summary>
        protected override void UnhookSettings(SettingsManager settingsManager)
        {
            gsInventoryDisplay.SettingChanged -= Settings_SettingsChanged;
            gsInventoryDisplay = null;

            gsInventoryAdvanced.SettingChanged -= Settings_SettingsChanged;
            gsInventoryAdvanced = null;
        }

        /// <summary>
        /// Interface colours and font go to both the list and the count box. Theme changes are
        /// applied to both strips and the action menu.
        /// </summary>
        protected override void InterfaceSettingsChanged(GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
        {
            base.InterfaceSettingsChanged(InterfaceSettings, e);
            switch (e.SettingName)
            {
                case "BackgroundColour":
                    lbItems.BackColor = InterfaceSettings.BackgroundColour;
                    udNrof.BackColor = InterfaceSettings.BackgroundColour;
                    break;
                case "ForegroundColour":
                    lbItems.ForeColor = InterfaceSettings.ForegroundColour;
                    udNrof.ForeColor = InterfaceSettings.ForegroundColour;
                    break;
                case "Font":
                    lbItems.Font = InterfaceSettings.Font;
                    udNrof.Font = InterfaceSettings.Font;
                    break;
                case "Theme":
                    DockPanel.Theme.ApplyTo(toolStripFilter);
                    DockPanel.Theme.ApplyTo(tsMisc);
                    DockPanel.Theme.ApplyTo(_listBoxActionHelper.ActionMenu);
                    break;
            }
        }

        /// <summary>
        /// The alternate scheme moves the context menu to Shift+Right. Left click then examines and
        /// right click does take/drop, and the Ctrl-click take and drop shortcuts are cleared. The
        /// default scheme restores exactly the shortcuts that SetupActions assigned.
        /// </summary>
        private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            if (sender == gsInventoryDisplay)
            {
                switch (e.SettingName)
                {
                    case "AlternateMouseBindings":
                        if (gsInventoryDisplay.AlternateMouseBindings)
                        {
                            _listBoxActionHelper.ContextMenuShortcut = ActionShortcuts.ShiftRightClick;
                            _listBoxActionHelper.SetShortcut(_examineActionID, ActionShortcuts.LeftMouseClick);
                            _listBoxActionHelper.SetShortcut(_takedropActionID, ActionShortcuts.RightMouseClick);
                            _listBoxActionHelper.SetShortcut(_takeActionID, ActionShortcuts.None);
                            _listBoxActionHelper.SetShortcut(_dropActionID, ActionShortcuts.None);

                        }
                        else
                        {
                            _listBoxActionHelper.ContextMenuShortcut = ActionShortcuts.RightMouseClick;
                            _listBoxActionHelper.SetShortcut(_examineActionID, ActionShortcuts.DoubleLeftClick);
                            _listBoxActionHelper.SetShortcut(_takedropActionID, ActionShortcuts.None);
                            _listBoxActionHelper.SetShortcut(_takeActionID, ActionShortcuts.ControlLeftClick);
                            _listBoxActionHelper.SetShortcut(_dropActionID, ActionShortcuts.ControlRightClick);
                        }
                        break;
                    case "DisplaySize":
                        // The DisplaySize enum value is used directly as the row height in pixels.
                        lbItems.ItemHeight = (int)gsInventoryDisplay.DisplaySize;
                        break;
                }
            }
            if (sender == gsInventoryAdvanced)
            {
                //Invalidate list
                lbItems.Invalidate();
            }
        }

        /// <summary>
        /// Any command starting with "takedrop" acts on the selected row and is marked as cancelled
        /// after it runs. With no row selected, takedropItem does nothing, but the command is still
        /// cancelled.
        /// </summary>
        private void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            if (e.Command.ToLower().StartsWith(UserCommandTakeDrop.ToLower()))
            {
                takedropItem();
                e.Cancel = true;
            }
        }
    }
}
