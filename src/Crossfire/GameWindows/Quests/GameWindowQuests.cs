/*
 * Shows the player's quests as a tree that is kept fully expanded. Each node is keyed by its quest
 * ID string, tagged with its Quest, and owner-drawn with its title above its current step.
 * QuestManager's DataChanged events are marshalled to the UI thread, where ShowQuest decides
 * whether a quest's node is added, refreshed or removed. Toolbar filter changes instead rebuild
 * the whole tree through RefilterQuests. Face images are fetched once per face ID and kept in
 * imageList, and settings from the quest page and the shared interface page restyle the tree and
 * toolbar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using CrossfireCore;
using CrossfireCore.Managers;

using Crossfire.GameWindows;
using Crossfire.Utility.Forms;

using Common;
using Common.Drawing;
using Common.Settings;
using Common.WinForms;
using Common.WinForms.ActionMenuHelper;
using WeifenLuo.WinFormsUI.Docking;
using Crossfire.GameWindows.Inventory;

namespace Crossfire.GameWindows.Quests
{
    [Export(typeof(GameWindowBase))]
    public partial class GameWindowQuests : GameWindowBase
    {
        /// <summary>
        /// Binds the double-click and middle-click actions from SetupActions to tvQuests and owns
        /// their context menu, which the Theme setting restyles.
        /// </summary>
        TreeViewActionMenuHelper _treeViewActionHelper;
        GameSettingsQuestDisplay gsQuestDisplay;
        /// <summary>
        /// Maps a face ID to its index in imageList so each face is scaled and added only once; it
        /// is emptied along with the images on a server clear, since its indices would then point
        /// at nothing.
        /// </summary>
        Dictionary<int, int> _FaceLookup = new Dictionary<int, int>();
        /// <summary>
        /// True only while AddQuest calls ExpandAll. This lets the BeforeExpand and BeforeCollapse
        /// handlers tell that expansion apart from the user's, which they cancel.
        /// </summary>
        bool _AddingQuest = false;

        public GameWindowQuests()
        {
            InitializeComponent();
            _treeViewActionHelper = new TreeViewActionMenuHelper(tvQuests);
            // SetupActions registers its actions on the helper, so the helper must exist first.
            SetupActions();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // DrawNode sizes each row from tvQuests.Width, so a resize must repaint every row.
            tvQuests.Invalidate();
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.QuestManager.DataChanged += QuestManager_DataChanged;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.QuestManager.DataChanged -= QuestManager_DataChanged;
        }

        public override Image ToolMenuImage => Properties.Resources.TaskList_16x;

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;

        protected override IEnumerable<string> GameWindowActionCommands => new[]
        {
            "quest list",
            "quest list all",
            "quest info {0}",
            "help quest"
        };

        protected override IEnumerable<SettingsPage> SettingsPages => new[] {
            gsQuestDisplay
        };

        protected override void ClearGameWindow(ClearTypeFlags ClearTypes)
        {
            tvQuests.UIThread(() =>
            {
                tvQuests.Nodes.Clear();

                // A server-level clear also drops the face images and cache. The ImageList is
                // detached here and reattached by AddQuest's face callback when the next face
                // arrives.
                if (ClearTypes.HasFlag(ClearTypeFlags.Server))
                {
                    tvQuests.ImageList = null;
                    imageList.Images.Clear();
                    _FaceLookup.Clear();
                }
            });
        }
        /// <summary>
        /// Builds the node font from the tree's current font. Quests with End &gt; 0 are struck out
        /// and those with Replay &gt; 0 are bold, so End 1 with Replay 1 gives both. It is run
        /// again over every node when the interface font changes.
        /// </summary>
        void StyleNode(TreeNode node, Quest quest)
        {
            FontStyle fontStyle = FontStyle.Regular;

            if (quest.End > 0)
            {
                fontStyle |= FontStyle.Strikeout;
            }

            if (quest.Replay > 0)
            {
                fontStyle |= FontStyle.Bold;
            }

            node.NodeFont = new Font(tvQuests.Font, fontStyle);
        }

        void AddQuest(Quest quest)
        {
            TreeNode node;
            // ParentID 0 marks a top-level quest. The node key is the quest ID as text so Find can
            // later locate it for children, updates and removals.
            if (quest.ParentID == 0)
            {
                node = tvQuests.Nodes.Add(quest.QuestID.ToString(), quest.Title);
            }
            else
            {
                // Find searches the whole tree. More than one match means a duplicate key; no
                // match means the parent is not in the tree, for example because the filter hid
                // it. In both cases the quest is logged and skipped.
                var lookup = tvQuests.Nodes.Find(quest.ParentID.ToString(), true);
                if (lookup == null || lookup.Length > 1)
                {
                    gameInstance.Logger.Error("Error trying to add quest id {0}", quest.QuestID);
                    return;
                }

                if (lookup.Length != 1)
                {
                    gameInstance.Logger.Error("Failed to find parent quest id {0}", quest.ParentID);
                    return;
                }

                node = lookup[0].Nodes.Add(quest.QuestID.ToString(), quest.Title);
            }
            node.Tag = quest;

            // The step is stored as the tooltip, and DrawNode also paints it as the second line of
            // the row.
            node.ToolTipText = quest.Step;

            if (quest.Face != 0)
            {
                if (_FaceLookup.TryGetValue(quest.Face, out var imageIndex))
                {
                    node.SelectedImageIndex = imageIndex;
                    node.ImageIndex = imageIndex;
                }
                else
                {
                    // On a cache miss the face is requested from FaceManager. The callback runs on
                    // the UI thread, reattaches imageList if a server clear detached it, scales
                    // the face in, and records its index for later quests with the same face.
                    gameInstance.FaceManager.SetFace(quest.Face, (face) =>
                    {
                        tvQuests.UIThread(() =>
                        {
                            if (tvQuests.ImageList == null)
                            {
                                tvQuests.ImageList = imageList;
                            }

                            imageIndex = imageList.AddScaledImage(face, System.Drawing.ContentAlignment.MiddleCenter);
                            _FaceLookup[quest.Face] = imageIndex;

                            node.SelectedImageIndex = imageIndex;
                            node.ImageIndex = imageIndex;
                        });
                    });
                }
            }

            StyleNode(node, quest);

            // Eat any messages that opening/closing the node has triggered.
            _AddingQuest = true;

            // ExpandAll raises BeforeExpand for each node, which is cancelled unless _AddingQuest
            // is set, so the flag brackets exactly this call.
            tvQuests.ExpandAll();

            _AddingQuest = false;
        }

        /// <summary>
        /// Refreshes only the step text and font of an existing node; its title and parent stay as
        /// they were. The repaint makes DrawNode show the new step.
        /// </summary>
        void UpdateQuest(TreeNode node, Quest quest)
        {
            node.ToolTipText = quest.Step;
            StyleNode(node, quest);
            tvQuests.Invalidate();
        }

        void RefilterQuests()
        {
            // Rebuilds from scratch in QuestManager's enumeration order. A child is attached only
            // if its parent was already added and passed the filter; otherwise AddQuest logs and
            // drops it.
            tvQuests.Nodes.Clear();

            foreach(var quest in gameInstance.QuestManager)
            {
                if( ShowQuest(quest) )
                {
                    AddQuest(quest);
                }
            }
        }

        /// <summary>
        /// The Replayable toggle is checked first, so it hides replayable quests even under All
        /// Quests. Otherwise All shows everything, while Active admits End 0 and Completed admits
        /// non-zero End. Example: End 3, Replay 0, with All and Completed unchecked, gives false.
        /// </summary>
        bool ShowQuest(Quest quest)
        {
            if (quest.Replay != 0 && !tsbReplay.Checked)
            {
                return false;
            }

            if (tsrbAll.Checked)
            {
                return true;
            }

            if (quest.End != 0 && !tsrbCompleted.Checked)
            {
                return false;
            }
            
            if (quest.End == 0 && tsrbActive.Checked == false)
            {
                return false;
            }

            return true;
        }

        private void QuestManager_DataChanged(object sender, DataManager<Quest>.DataUpdatedEventArgs e)
        {
            tvQuests.UIThread(() =>
            {
                switch (e.Modification)
                {
                    case DataManager<Quest>.ModificationTypes.Cleared:
                        tvQuests.Nodes.Clear();
                        break;

                    case DataManager<Quest>.ModificationTypes.Added:
                        if(ShowQuest(e.Data) == true)
                        {
                            AddQuest(e.Data);
                        }
                        break;

                    // An update can change whether the quest passes the filter. A now-visible
                    // quest without a node is added, a visible one with a node is refreshed, and a
                    // now-hidden one has its node removed.
                    case DataManager<Quest>.ModificationTypes.Updated:
                        {
                            var lookup = tvQuests.Nodes.Find(e.Data.QuestID.ToString(), true);
                            if (lookup == null || lookup.Length > 1)
                            {
                                gameInstance.Logger.Error("Error trying to update quest id {0}", e.Data.QuestID);
                                break;
                            }

                            if( ShowQuest(e.Data) == true )
                            {
                                if (lookup.Length == 0)
                                {
                                    AddQuest(e.Data);
                                }
                                else
                                {
                                    UpdateQuest(lookup[0], e.Data);
                                }
                            }
                            else
                            {
                                if( lookup.Length == 1 )
                                {
                                    lookup[0].Remove();
                                }
                            }
                        }
                        break;

                    case DataManager<Quest>.ModificationTypes.Removed:
                        {
                            var lookup = tvQuests.Nodes.Find(e.Data.QuestID.ToString(), true);
                            if (lookup == null || lookup.Length > 1)
                            {
                                gameInstance.Logger.Error("Error trying to remove quest id {0}", e.Data.QuestID);
                                break;
                            }

                            // No node means the quest was filtered out, so there is nothing to
                            // remove.
                            if (lookup.Length != 1)
                            {
                                break;
                            }

                            lookup[0].Remove();
                        }
                        break;
                }
            });
        }
        private void tvQuests_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            var treeView = sender as TreeView;

            var bounds = e.Bounds;

            if (tvQuests.ImageList != null)
            {
                // With images attached, the row runs from the node's left edge to the tree's right
                // edge, less one image width. Example: a 545-pixel tree, node X of 40 and 32-pixel
                // images give a width of 473.
                bounds.Width = tvQuests.Width - e.Bounds.X - tvQuests.ImageList.ImageSize.Width;
            }
            if (e.State.HasFlag(TreeNodeStates.Selected))
            {
                // Mono paints no highlight behind owner-drawn text, so the selected node paints its own.
                e.Graphics.FillRectangle(SystemBrushes.Highlight, bounds);
            }
            bounds.Shrink(0, 1, 0, 0);
            // The upper slice holds the title and bottomRect holds the step text, both laid out
            // with the same StringFormat.
            bounds = bounds.SliceTopPercent(0.4f, out var bottomRect);

            
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoClip | StringFormatFlags.LineLimit;

            using(stringFormat)
            {
                using (Brush foreBrush = new SolidBrush(gsInterface.ForegroundColour))
                {
                    // NodeFont carries the strikeout and bold styles from StyleNode. Selected rows
                    // use the highlight-text brush so the title stays readable over the highlight
                    // fill.
                    e.Graphics.DrawString(e.Node.Text, e.Node.NodeFont ?? treeView.Font, e.State.HasFlag(TreeNodeStates.Selected) ? SystemBrushes.HighlightText : foreBrush, bounds, stringFormat);
                }

                using (Brush detailsBrush = new SolidBrush(gsQuestDisplay.DescriptionColor))
                {
                    // The step text always uses the plain tree font and the configured description
                    // colour, switching to light grey on a selected row.
                    e.Graphics.DrawString(e.Node.ToolTipText, treeView.Font, e.State.HasFlag(TreeNodeStates.Selected) ? Brushes.LightGray : detailsBrush, bottomRect, stringFormat);
                }
            }
        }

        private void tvQuests_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if(_AddingQuest == false)
            {
                //
                // Stop user expanding a node by swallowing message
                //
                e.Cancel = true;
            }
        }

        private void tvQuests_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (_AddingQuest == false)
            {
                //
                // Stop user collapsing a node by swallowing message
                //
                e.Cancel = true;
            }
        }

        private void tsrbFilter_CheckedChanged(object sender, EventArgs e)
        {
            // Any filter change rebuilds the tree instead of adjusting existing nodes.
            RefilterQuests();
        }

        void SetupActions()
        {
            // The action receives the Quest stored in the node's Tag and, on double-click, asks
            // the server for that quest's info by ID.
            _treeViewActionHelper.AddAction<Quest>("Quest Info", null, (quest) =>
            {
                gameInstance.UserCommandManager.SendUserCommand("quest info_c {0}", quest.QuestID);
            }, ActionShortcuts.DoubleLeftClick, "Tag");

            _treeViewActionHelper.AddAction("Show Description", null, (node) =>
            {
                // Uses the selected node's step text as the message and its title as the caption.
                FormFormattedMessageBox.Show(this, tvQuests.SelectedNode.ToolTipText, tvQuests.SelectedNode.Text );
                
            }, ActionShortcuts.MiddleMouseClick);
        }

        protected override void HookSettings(SettingsManager settingsManager)
        {
            // The page is fetched under the "questdisplay" key and is also what SettingsPages
            // returns. UnhookSettings unsubscribes from it and drops the reference.
            gsQuestDisplay = settingsManager.RequestSettingsPage<GameSettingsQuestDisplay>("questdisplay");
            gsQuestDisplay.SettingChanged += Settings_SettingsChanged;
        }

        protected override void UnhookSettings(SettingsManager settingsManager)
        {
            gsQuestDisplay.SettingChanged -= Settings_SettingsChanged;
            gsQuestDisplay = null;
        }

        protected override void InterfaceSettingsChanged(GameSettings.GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
        {
            base.InterfaceSettingsChanged(InterfaceSettings, e);

            switch (e.SettingName)
            {
                case nameof(InterfaceSettings.BackgroundColour):
                    tvQuests.BackColor = InterfaceSettings.BackgroundColour;
                    break;
                case nameof(InterfaceSettings.ForegroundColour):
                    tvQuests.ForeColor = InterfaceSettings.ForegroundColour;
                    break;
                case nameof(InterfaceSettings.Font):
                    tvQuests.Font = InterfaceSettings.Font;
                    // Nodes holds only the top-level nodes, so the recursive walk is needed to
                    // rebuild every node's font from the new tree font.
                    foreach(TreeNode node in tvQuests.Nodes)
                    {
                        StyleNodeRecursive(node);
                    }
                    break;
                case nameof(InterfaceSettings.Theme):
                    DockPanel.Theme.ApplyTo(toolStrip1);
                    DockPanel.Theme.ApplyTo(_treeViewActionHelper.ActionMenu);
                    break;
            }
        }

        void StyleNodeRecursive(TreeNode node)
        {
            // Tag holds the Quest set in AddQuest, and its End and Replay decide the style.
            StyleNode(node, node.Tag as Quest);

            foreach (TreeNode childNode in node.Nodes)
            {
                StyleNodeRecursive(childNode);
            }
        }

        private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            // Only changes raised by this window's own quest page are handled, matched by property
            // name.
            if (sender == gsQuestDisplay)
            {
                switch (e.SettingName)
                {
                    case nameof(GameSettingsQuestDisplay.ShowToolBar):
                        toolStrip1.Visible = gsQuestDisplay.ShowToolBar;
                        break;

                    case nameof(GameSettingsQuestDisplay.DisplaySize):
                        // The enum's numeric value becomes the row height in pixels.
                        tvQuests.ItemHeight = (int)gsQuestDisplay.DisplaySize;
                        break;

                    case nameof(GameSettingsQuestDisplay.Location):
                        toolStrip1.Dock = (DockStyle)gsQuestDisplay.Location;
                        // WinForms docks controls in reverse z-order. SendToBack makes the tool
                        // strip take its edge first, so the filled tree view gets the remaining
                        // space.
                        toolStrip1.SendToBack();
                        break;

                    case nameof(GameSettingsQuestDisplay.DisplayStyle):
                        foreach (var item in toolStrip1.Items.OfType<ToolStripItem>())
                        {
                            // The ToolBarStyles value is cast to ToolStripItemDisplayStyle and
                            // applied to every item, separator included.
                            item.DisplayStyle = (ToolStripItemDisplayStyle)gsQuestDisplay.DisplayStyle;
                        }
                        break;

                    case nameof(GameSettingsQuestDisplay.DescriptionColor):
                        tvQuests.Invalidate();
                        break;
                }
            }
        }
    }
}
