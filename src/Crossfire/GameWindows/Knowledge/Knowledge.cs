/*
 * Runs a dockable knowledge window with its own settings page: the window shows the player's
 * knowledge items in an owner-drawn list box. A row of radio buttons on the toolbar filters the
 * list by type. A knowledge_info reply from the server rebuilds those buttons, and changes in the
 * knowledge manager add, repaint or remove rows. Every row passes through ShowKnowledge, so the
 * checked button decides what is listed. Changes on the settings page are applied as they arrive,
 * and double-clicking a row asks the server to show that item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Composition;

using Common;
using Common.Drawing;
using Common.Settings;
using Common.Utility;
using Common.WinForms;
using Common.WinForms.ActionMenuHelper;

using Crossfire.Properties;
using Crossfire.GameSettings;

using CrossfireCore;
using CrossfireCore.Managers;
using CrossfireCore.Objects;
using static CrossfireCore.ServerInterface.ReplyInfo;
using CrossfireCore.ServerInterface;

namespace Crossfire.GameWindows.Knowledge
{
	[System.ComponentModel.DefaultProperty("DisplaySize")]
	public class GameSettingsKnowledgeDisplay : SettingsPage
	{
		public override string SettingsDefaultGroupName => "Knowledge Window";
		public override string SettingsDefaultDisplayName => "General";

		/// <summary>
		/// The value is cast to int and used directly as the list box row height in pixels when
		/// this setting changes.
		/// </summary>
		private RowDisplayHeights _DisplaySize = RowDisplayHeights.Large;
		[System.ComponentModel.TypeConverter(typeof(EnumDescriptionConverter))]
		[System.ComponentModel.DefaultValue(typeof(RowDisplayHeights), "Large")]
		[System.ComponentModel.SortedCategory("Display", 1)]
		[System.ComponentModel.DisplayName("Display Size")]
		public RowDisplayHeights DisplaySize
		{
			get { return _DisplaySize; }
			set { UpdateSetting(ref _DisplaySize, value); }
		}

		private bool _ShowToolBar = true;
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.SortedCategory("ToolBar Display", 7)]
		[System.ComponentModel.DisplayName("Show Tool Bar")]
		[System.ComponentModel.Description("Shows a toolbar for the window")]
		public bool ShowToolBar
		{
			get { return _ShowToolBar; }
			set { UpdateSetting(ref _ShowToolBar, value); }
		}

		/// <summary>
		/// Cast straight to ToolStripItemDisplayStyle when buttons are built or restyled, so the
		/// cast depends on the two enums sharing numeric values.
		/// </summary>
		private ToolBarStyles _DisplayStyle = ToolBarStyles.Image;
		[System.ComponentModel.TypeConverter(typeof(EnumDescriptionConverter))]
		[System.ComponentModel.DefaultValue(typeof(ToolBarStyles), "Image")]
		[System.ComponentModel.SortedCategory("ToolBar Display", 7)]
		[System.ComponentModel.DisplayName("Display Style")]
		[System.ComponentModel.Description("Icon and Text Display Style")]
		public ToolBarStyles DisplayStyle
		{
			get { return _DisplayStyle; }
			set { UpdateSetting(ref _DisplayStyle, value); }
		}

		/// <summary>
		/// Cast straight to DockStyle when applied to the filter toolbar.
		/// </summary>
		private ToolBarLocations _Location = ToolBarLocations.Top;
		[System.ComponentModel.DefaultValue(ToolBarLocations.Top)]
		[System.ComponentModel.SortedCategory("ToolBar Display", 7)]
		[System.ComponentModel.DisplayName("Location")]
		[System.ComponentModel.Description("Toolbar Location")]
		public ToolBarLocations Location
		{
			get { return _Location; }
			set { UpdateSetting(ref _Location, value); }
		}
	}

	[Export(typeof(GameWindowBase))]
	public class GameWindowKnowledge : GameWindowBase
	{
		/// <summary>
		/// Wraps lbItems to provide the row actions registered in SetupActions, including the
		/// double-click action.
		/// </summary>
		private ListBoxActionMenuHelper<KnowledgeData> _listBoxActionHelper;
		/// <summary>
		/// Null until HookSettings runs and again after UnhookSettings; Info_InfoAvailable checks
		/// for null and falls back to image-only buttons.
		/// </summary>
		private GameSettingsKnowledgeDisplay gsKnowledgeDisplay;

		public GameWindowKnowledge()
		{
			InitializeComponent();
			// Created after InitializeComponent because it needs the list box to exist.
			_listBoxActionHelper = new ListBoxActionMenuHelper<KnowledgeData>(lbItems);
			SetupActions();
		}

		#region Interface

		/// <summary>
		/// Each subscription here is removed in UnhookGameInstance; the two must stay paired or
		/// handlers stay attached to an old game instance.
		/// </summary>
		protected override void HookGameInstance(GameInstance gameInstance)
		{
			gameInstance.KnowledgeManager.DataChanged += KnowledgeManager_DataChanged;
			gameInstance.Info.InfoAvailable += Info_InfoAvailable;
		}

		protected override void UnhookGameInstance(GameInstance gameInstance)
		{
			gameInstance.KnowledgeManager.DataChanged -= KnowledgeManager_DataChanged;
			gameInstance.Info.InfoAvailable -= Info_InfoAvailable;
		}

		public override Image ToolMenuImage
		{
			get { return Resources.Education_16x; }
		}

		public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;

		protected override IEnumerable<KeyValuePair<string, IEnumerable<string>>> GameWindowActionGroupCommands
		{
			get
			{
				yield return new KeyValuePair<string, IEnumerable<string>>("Knowledge List ...", new[]
					{
						"knowledge list recipes",
						"knowledge list gods",
						"knowledge list messages",
						"knowledge list monsters"
					});
			}
		}

		protected override IEnumerable<string> GameWindowActionCommands
		{
			get
			{
				yield return "knowledge list";
				yield return "knowledge search {0}";
			}
		}

		protected override IEnumerable<SettingsPage> SettingsPages
		{
			get
			{
				yield return gsKnowledgeDisplay;
			}
		}

		/// <summary>
		/// The list is always emptied, but the filter buttons are only dropped on a Server clear,
		/// because they come from the server's knowledge_info reply.
		/// </summary>
		protected override void ClearGameWindow(ClearTypeFlags ClearTypes)
		{
			lbItems.UIThread(delegate ()
			{
				lbItems.Items.Clear();
			});

			if (ClearTypes.HasFlag(ClearTypeFlags.Server))
			{
				tsFilter.UIThread(delegate ()
				{
					tsFilter.Items.Clear();
				});
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// Row text bounds depend on the row width, so owner-drawn rows are repainted after a
			// resize.
			this.lbItems.Refresh();
		}

		#endregion

		private void Info_InfoAvailable(object sender, InfoAvailableEventArgs e)
		{
			// Info of any other type is ignored; only knowledge_info rebuilds the filters.
			if (e.InfoType != "knowledge_info") return;

			tsFilter.UIThread(delegate ()
			{
				// Old buttons are discarded together with their CheckedChanged handlers before new
				// ones are added.
				tsFilter.Items.Clear();

				foreach (var knowledgeInfo in gameInstance.Info.KnowledgeInfos)
				{
					// An entry with a blank name becomes the "All Types" button and is the only
					// one that starts checked; the other buttons show the title-cased name.
					var tsb = new ToolStripRadioButton()
					{
						Text = (!String.IsNullOrWhiteSpace(knowledgeInfo.Name)) ? knowledgeInfo.Name.ToTitleCase() : "All Types",
						Checked = String.IsNullOrWhiteSpace(knowledgeInfo.Name),
						DisplayStyle = (gsKnowledgeDisplay != null) ? (ToolStripItemDisplayStyle)gsKnowledgeDisplay.DisplayStyle : ToolStripItemDisplayStyle.Image,
						Tag = knowledgeInfo
					};

					// The face is passed to the callback, and the button image is set through
					// UIThread so the change happens on the toolbar's thread.
					gameInstance.FaceManager.SetFace(knowledgeInfo.Face, delegate (Image face)
					{
						tsFilter.UIThread(delegate ()
						{
							tsb.Image = face;
						});
					});

					tsb.CheckedChanged += TsbFilterKnowledge_CheckedChanged;

					tsFilter.Items.Add(tsb);
				}
			});

		}

		/// <summary>
		/// Rebuilds the list from scratch from every item in the knowledge manager, keeping only
		/// those that pass the current filter.
		/// </summary>
		private void TsbFilterKnowledge_CheckedChanged(object sender, EventArgs e)
		{
			lbItems.Items.Clear();

			foreach (KnowledgeData knowledge in gameInstance.KnowledgeManager)
			{

				if (ShowKnowledge(knowledge))
				{
					lbItems.Items.Add(knowledge);
				}
			}
		}

		/// <summary>
		/// Shows everything when no button is checked, when the checked button's tag is not a
		/// KnowledgeInfo, or when that tag has a blank name (All Types); otherwise an item is shown
		/// only if its type equals the tag's type.
		/// </summary>
		private bool ShowKnowledge(KnowledgeData knowledge)
		{
			var tssSelection = ToolStripRadioButton.GetCheckedItem(tsFilter.Items, 1);
			if (tssSelection == null) return true;

			var knowledgeInfo = tssSelection.Tag as KnowledgeInfo;
			if (knowledgeInfo == null) return true;
			if (String.IsNullOrWhiteSpace(knowledgeInfo.Name)) return true;

			return (knowledge.Type == knowledgeInfo.Type);
		}

		/// <summary>
		/// Keeps the list in step with the manager one item at a time instead of rebuilding it.
		/// </summary>
		private void KnowledgeManager_DataChanged(object sender, DataManager<KnowledgeData>.DataUpdatedEventArgs e)
		{
			lbItems.UIThread(() =>
			{
				switch (e.Modification)
				{
					case DataManager<KnowledgeData>.ModificationTypes.Added:
					{
						if (ShowKnowledge(e.Data)) lbItems.Items.Add(e.Data);
						break;
					}

					case DataManager<KnowledgeData>.ModificationTypes.Updated:
					{
						// An update can move an item across the filter: if it passes and is
						// listed, it is repainted; if it passes but is not listed, it is added; if
						// it fails and is listed, it is removed.
						if (ShowKnowledge(e.Data))
						{
							if (lbItems.Items.Contains(e.Data))
							{
								lbItems.Invalidate();
							}
							else
							{
								lbItems.Items.Add(e.Data);
							}
						}
						else
						{
							if (lbItems.Items.Contains(e.Data))
							{
								lbItems.Items.Remove(e.Data);
							}
						}
						break;
					}

					case DataManager<KnowledgeData>.ModificationTypes.Removed:
					{
						if (lbItems.Items.Contains(e.Data))
						{
							lbItems.Items.Remove(e.Data);
						}

						break;
					}

					case DataManager<KnowledgeData>.ModificationTypes.Cleared:
					{
						// Only the rows are cleared; the filter buttons stay in place.
						lbItems.Items.Clear();
						break;
					}
				}
			});
		}

		/// <summary>
		/// Each row has a face area on the left that is twice the row height wide, with the text in
		/// the rest. For example, a 48-pixel row in a 346-pixel list gets a 96×48 face area and a
		/// 250-pixel-wide text area starting 96 pixels in.
		/// </summary>
		private void lbItems_DrawItem(object sender, DrawItemEventArgs e)
		{
			// The index is -1 when there is no item to draw, for example in an empty list.
			if (e.Index == -1) return;

			var listbox = sender as ListBox;
			var knowledge = listbox.Items[e.Index] as KnowledgeData;

			var faceWidth = (e.Bounds.Height * 2);
			var faceBounds = new Rectangle(e.Bounds.X, e.Bounds.Y, faceWidth, e.Bounds.Height);
			var textBounds = new Rectangle(e.Bounds.X + faceBounds.Width, e.Bounds.Y, e.Bounds.Width - faceBounds.Width, e.Bounds.Height);

			e.DrawBackground();

			var face = gameInstance.FaceManager.GetFace(knowledge.Face);
			if (face != null)
			{
				// The face is scaled into the face area, keeping its aspect ratio, and then placed
				// middle-left in it.
				var faceDrawn = new Rectangle(Point.Empty, face.Size).ScaleAspect(faceBounds);
				faceDrawn = faceDrawn.AlignInside(faceBounds, ContentAlignment.MiddleLeft);

				e.Graphics.DrawImage(face, faceDrawn);
			}

			var sfText = new StringFormat()
			{
				Alignment = StringAlignment.Near,
				LineAlignment = StringAlignment.Center
			};

			// Uses the server's name for the type when one matches, else the raw type, giving text
			// such as "Title (recipes)".
			var type = gameInstance.Info.KnowledgeInfos.FirstOrDefault(x => x.Type == knowledge.Type)?.Name ?? knowledge.Type;
			var text = String.Format("{0} ({1})", knowledge.Title, type);

			// Selected rows use the system highlight text colour; other rows use a brush made from
			// the row's fore colour, which is disposed after drawing.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e.Graphics.DrawString(text, e.Font, SystemBrushes.HighlightText, textBounds, sfText);
			}
			else
			{
				using (var brush = new SolidBrush(e.ForeColor))
				{
					e.Graphics.DrawString(text, e.Font, brush, textBounds, sfText);
				}
			}

			e.DrawFocusRectangle();
		}

		private void SetupActions()
		{
			_listBoxActionHelper.AddAction(
				"Show Knowledge",
				null,
				delegate (KnowledgeData knowledge)
				{
					// Sends the item's KnowledgeID to the server through the user command manager.
					gameInstance.UserCommandManager.SendKnowledgeShow(knowledge.KnowledgeID);
				},
				ActionShortcuts.DoubleLeftClick);
		}

		protected override void HookSettings(SettingsManager settingsManager)
		{
			// Gets the page stored under the "knowledgedisplay" key and listens for its changes
			// until UnhookSettings.
			gsKnowledgeDisplay = settingsManager.RequestSettingsPage<GameSettingsKnowledgeDisplay>("knowledgedisplay");
			gsKnowledgeDisplay.SettingChanged += Settings_SettingsChanged;
		}

		protected override void UnhookSettings(SettingsManager settingsManager)
		{
			gsKnowledgeDisplay.SettingChanged -= Settings_SettingsChanged;
			gsKnowledgeDisplay = null;
		}

		/// <summary>
		/// Applies interface-wide colour, font and theme changes to the list, toolbar and action
		/// menu.
		/// </summary>
		protected override void InterfaceSettingsChanged(GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
		{
			base.InterfaceSettingsChanged(InterfaceSettings, e);

			switch (e.SettingName)
			{
				case "BackgroundColour":
				{
					lbItems.BackColor = InterfaceSettings.BackgroundColour;
					break;
				}

				case "ForegroundColour":
				{
					lbItems.ForeColor = InterfaceSettings.ForegroundColour;
					break;
				}

				case "Font":
				{
					lbItems.Font = InterfaceSettings.Font;
					break;
				}

				case "Theme":
				{
					DockPanel.Theme.ApplyTo(this.tsFilter);
					DockPanel.Theme.ApplyTo(this._listBoxActionHelper.ActionMenu);
					break;
				}
			}
		}

		private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
		{
			// Ignores change events from any page other than this window's own.
			if (sender == gsKnowledgeDisplay)
			{
				switch (e.SettingName)
				{
					case "ShowToolBar":
					{
						tsFilter.Visible = gsKnowledgeDisplay.ShowToolBar;
						break;
					}

					case "DisplaySize":
					{
						lbItems.ItemHeight = (int)gsKnowledgeDisplay.DisplaySize;
						break;
					}

					case "Location":
					{
						// Sending the toolbar to the back after redocking makes WinForms lay it
						// out first, so it takes its edge before lbItems fills the space left.
						tsFilter.Dock = (DockStyle)gsKnowledgeDisplay.Location;
						tsFilter.SendToBack();
						break;
					}

					case "DisplayStyle":
					{
						// Restyles the existing buttons; buttons built later read the style when
						// they are created.
						foreach (var item in tsFilter.Items.OfType<ToolStripItem>())
						{
							item.DisplayStyle = (ToolStripItemDisplayStyle)gsKnowledgeDisplay.DisplayStyle;
						}
						break;
					}
				}
			}
		}

		#region Designer Components
		private System.ComponentModel.IContainer components;
		private ListBox lbItems;
		private ToolStrip tsFilter;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Row height starts at 48 until the DisplaySize setting is applied; OwnerDrawFixed hands
		/// all row painting to lbItems_DrawItem.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbItems = new System.Windows.Forms.ListBox();
			this.tsFilter = new System.Windows.Forms.ToolStrip();
			this.SuspendLayout();
			// 
			// lbItems
			// 
			this.lbItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbItems.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbItems.FormattingEnabled = true;
			this.lbItems.ItemHeight = 48;
			this.lbItems.Location = new System.Drawing.Point(0, 25);
			this.lbItems.Name = "lbItems";
			this.lbItems.Size = new System.Drawing.Size(346, 383);
			this.lbItems.TabIndex = 21;
			this.lbItems.DrawItem += new System.Windows.Forms.DrawItemEventHandler(lbItems_DrawItem);
			// 
			// tsFilter
			// 
			this.tsFilter.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsFilter.Location = new System.Drawing.Point(0, 0);
			this.tsFilter.Name = "tsFilter";
			this.tsFilter.Size = new System.Drawing.Size(346, 25);
			this.tsFilter.TabIndex = 22;
			this.tsFilter.Text = "toolStrip1";
			// 
			// GameWindowKnowledge
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(346, 408);
			this.Controls.Add(this.lbItems);
			this.Controls.Add(this.tsFilter);
			this.HideOnClose = true;
			this.LoadPriority = 10;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "GameWindowKnowledge";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
			this.Text = "Knowledge";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
