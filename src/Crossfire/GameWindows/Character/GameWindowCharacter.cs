/*
 * Shows the player's character in a dock window and keeps it in step with server stat messages and
 * item changes. Each stat message either drives a bar or label (health, mana, grace, food,
 * experience, level, title, range) or becomes a row in the categorised list view, and the row is
 * keyed by the stat in its Tag. The list view groups are created at Load in StatTypes order, so a
 * row finds its group by the enum's integer value. The equipment list box holds only item tags of
 * applied items, sorted by client type and then name; each row is resolved through the item
 * manager when drawn. Item changes inside a server group update are batched into one
 * BeginUpdate/EndUpdate pair by the smart-update flags.
 */
namespace Crossfire.GameWindows.Character
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using Common.Drawing;
	using Common.Settings;
	using Common.Utility;
	using Common.WinForms;
	using Common.WinForms.ActionMenuHelper;
	using GameSettings;
	using CrossfireCore;
	using CrossfireCore.Managers;
	using static CrossfireCore.ServerInterface.MessageHandler;
	using Crossfire.Utility.Controls;

	/// <summary>
	/// Exported through MEF as a GameWindowBase, so the host finds the window without naming the
	/// class.
	/// </summary>
	[Export(typeof(GameWindowBase))]
	public class GameWindowCharacter : GameWindowBase
	{
		/// <summary>
		/// The categories for each stat
		/// </summary>
		private enum StatTypes
		{
			/// <summary>
			/// The integer values double as list view group indices: Load adds one group per value
			/// in this order, and rows look up Groups[(int)type].
			/// </summary>
			Character = 0,
			Equipment = 1,
			Resistances = 2,
			Stats = 3,
			Spell = 4,
			/// <summary>
			/// The Description text becomes the group header; members without one show no header
			/// text.
			/// </summary>
			[Description("Race Stats")]
			RaceStats = 5,
			[Description("Base Stats")]
			BaseStats = 6,
			[Description("Applied Item Stats")]
			AppliedStats = 7,
			Unknown = 8,
		}

		#region Variables

		/// <summary>
		/// Set in HookSettings and cleared in UnhookSettings, so it is null outside that span.
		/// </summary>
		private GameSettingsCharacterDisplay gsCharacterDisplay = null;
		/// <summary>
		/// Wraps lbEquipment to give its rows an action menu; SetupActions registers the actions on
		/// it.
		/// </summary>
		private ListBoxActionMenuHelper _listBoxActionHelper;
		/// <summary>
		/// True only between a group update start and end while the window is visible; it allows
		/// SmartUpdate to suspend list box painting.
		/// </summary>
		private bool _canSmartUpdate = false;
		/// <summary>
		/// True once BeginUpdate has been queued for the current batch, so EndSmartUpdate knows a
		/// matching EndUpdate is owed and SmartUpdate never nests calls.
		/// </summary>
		private bool _inSmartUpdate = false;

		#endregion

		public GameWindowCharacter()
		{
			InitializeComponent();

			// Must be created before SetupActions, which adds the Examine action to this helper.
			_listBoxActionHelper = new ListBoxActionMenuHelper(lbEquipment);

			SetupActions();
		}

		#region GameWindowBase Overrides / Properties

		protected override void HookGameInstance(GameInstance gameInstance)
		{
			// Stat values come from raw server messages, while name, face and applied items come
			// from the managers' change events.
			gameInstance.ServerToClient.Stats += new EventHandler<StatEventArgs>(ServerToClient_Stats);
			gameInstance.ServerToClient.BeginStats += new EventHandler<EventArgs>(ServerToClient_BeginStats);
			gameInstance.ServerToClient.EndStats += new EventHandler<EventArgs>(ServerToClient_EndStats);
			gameInstance.PlayerManager.DataChanged += new EventHandler<DataManager<Player>.DataUpdatedEventArgs>(PlayerManager_DataChanged);
			gameInstance.ItemManager.DataChanged += new EventHandler<DataManager<Item>.DataUpdatedEventArgs>(ItemManager_DataChanged);
		}

		protected override void UnhookGameInstance(GameInstance gameInstance)
		{
			// Removing a freshly built delegate works because delegates over the same method and
			// target compare equal.
			gameInstance.ServerToClient.Stats -= new EventHandler<StatEventArgs>(ServerToClient_Stats);
			gameInstance.ServerToClient.BeginStats -= new EventHandler<EventArgs>(ServerToClient_BeginStats);
			gameInstance.ServerToClient.EndStats -= new EventHandler<EventArgs>(ServerToClient_EndStats);
			gameInstance.PlayerManager.DataChanged -= new EventHandler<DataManager<Player>.DataUpdatedEventArgs>(PlayerManager_DataChanged);
			gameInstance.ItemManager.DataChanged -= new EventHandler<DataManager<Item>.DataUpdatedEventArgs>(ItemManager_DataChanged);
		}

		public override Image ToolMenuImage => Properties.Resources.UseCaseDiagram_16x;

		public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;

		/// <summary>
		/// Each pair is a menu group title with the commands it offers; entries with {0} are format
		/// strings that take an argument.
		/// </summary>
		protected override IEnumerable<KeyValuePair<string, IEnumerable<string>>> GameWindowActionGroupCommands => new KeyValuePair<string, IEnumerable<string>>[]{
			new KeyValuePair<string, IEnumerable<string>>("Combat and Movement", new string[] {
					"brace", "peaceful", "follow", "wimpy", "wimpy {0}",
					"help wimpy"
				}),
			new KeyValuePair<string, IEnumerable<string>>("Bow Mode", new string[] {
					"bowmode", "bowmode normal", "bowmode threewide", "bowmode spreadshot", "bowmode bestarrow",
					"help bowmode"
				}),
			new KeyValuePair<string, IEnumerable<string>>("Pet Mode", new string[] {
					"petmode", "petmode normal", "petmode sad", "petmode defend", "petmode arena",
					"showpets", "killpets",
					"help petmode", "help showpets", "help killpets"
				}),
			new KeyValuePair<string, IEnumerable<string>>("Use Keys", new string[] {
					"usekeys", "usekeys inventory", "usekeys keyrings", "usekeys containers",
					"help usekeys"
				}),
			new KeyValuePair<string, IEnumerable<string>>("Character", new string[] {
					"hiscore", "save", "delete"
				}),
		};

		protected override IEnumerable<string> GameWindowActionCommands => new string[] {
			"body", "cointoss", "orcknuckle", "reputation", "resistances", "statistics",
			"title {0}"
		};

		protected override IEnumerable<SettingsPage> SettingsPages => new SettingsPage[] { gsCharacterDisplay };

		protected override void HookSettings(SettingsManager settingsManager)
		{
			// Requests the character display page under the "characterdisplay" key and listens for
			// its changes, such as the equipment panel toggle.
			gsCharacterDisplay = settingsManager.RequestSettingsPage<GameSettingsCharacterDisplay>("characterdisplay", null, null);
			gsCharacterDisplay.SettingChanged += new System.EventHandler<SettingChangedEventArgs>(Settings_SettingsChanged);
		}

		protected override void UnhookSettings(SettingsManager settingsManager)
		{
			// Unsubscribes before dropping the reference so the settings page keeps no handler for
			// this window.
			gsCharacterDisplay.SettingChanged -= new System.EventHandler<SettingChangedEventArgs>(Settings_SettingsChanged);
			gsCharacterDisplay = null;
		}

		protected override void ClearGameWindow(ClearTypeFlags ClearTypes)
		{
			// Runs the reset on the UI thread because clearing can be triggered off it.
			this.UIThread(new MethodInvoker(() =>
			{
				llHealth.Value = llHealth.MaxValue = 0;
				llMana.Value = llMana.MaxValue = 0;
				llGrace.Value = llGrace.MaxValue = 0;
				// Only the value is reset here; food's maximum is left as set in the designer.
				llFood.Value = 0;
				llExp.Value = llExp.MaxValue = 0;

				lvItems.Items.Clear();
				lbEquipment.Items.Clear();

				lblPlayerTitle.Text = string.Empty;
				pbPlayer.Image = null;

				// The level label shows "0" rather than blank after a clear.
				lblLevel.Text = "0";
				lblRange.Text = string.Empty;
			}));
		}

		/// <summary>
		/// Only Updated modifications are handled; added or removed players leave the title and
		/// face as they are.
		/// </summary>
		private void PlayerManager_DataChanged(object sender, DataManager<Player>.DataUpdatedEventArgs e)
		{
			if (e.Modification == DataManager<Player>.ModificationTypes.Updated)
			{
				//Set our Title
				if (e.WasUpdated(nameof(Player.Name)))
				{
					lblPlayerTitle.UIThread(new MethodInvoker(delegate ()
					{
						lblPlayerTitle.Text = e.Data.Name;
					}));
				}

				//Set our Icon Face
				if (e.WasUpdated(nameof(Player.Face)))
				{
					// The face arrives through a callback, so the picture box is set on the UI
					// thread whenever the face manager supplies the image.
					gameInstance.FaceManager.SetFace(e.Data.Face, (face) =>
					{
						pbPlayer.UIThread(new MethodInvoker(delegate ()
						{
							pbPlayer.Image = face;
						}));
					});
				}
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Runs before stat messages are shown, and the caption labels take their text from the
		/// CharacterStats descriptions.
		/// </summary>
		private void GameWindowCharacter_Load(object sender, EventArgs e)
		{

			//Set our labels.
			lblHealth.Text = CrossfireCore.NewClient.CharacterStats.Hp.GetDescription();
			lblMana.Text = CrossfireCore.NewClient.CharacterStats.Sp.GetDescription();
			lblGrace.Text = CrossfireCore.NewClient.CharacterStats.Grace.GetDescription();
			lblFood.Text = CrossfireCore.NewClient.CharacterStats.Food.GetDescription();
			lblExp.Text = CrossfireCore.NewClient.CharacterStats.Exp.GetDescription();

			//Add our general stat groups
			foreach (StatTypes i in Enum.GetValues(typeof(StatTypes)))
			{
				// Groups are keyed by the enum name and added in declaration order, which keeps
				// group index equal to the StatTypes value.
				lvItems.Groups.Add(i.ToString(), i.GetDescription());
			}
		}

		/// <summary>
		/// Chooses a display group for the stat and then either feeds a bar or label or adds,
		/// updates or removes the stat's row in the list view. Values arrive as text and are parsed
		/// per stat.
		/// </summary>
		private void ServerToClient_Stats(object sender, StatEventArgs e)
		{
			//Determine our stat groups.
			StatTypes headerType;

			// First pass only picks the group; the second switch decides what is actually shown.
			switch (e.Stat)
			{
				case CrossfireCore.NewClient.CharacterStats.Str:
				case CrossfireCore.NewClient.CharacterStats.Int:
				case CrossfireCore.NewClient.CharacterStats.Wis:
				case CrossfireCore.NewClient.CharacterStats.Dex:
				case CrossfireCore.NewClient.CharacterStats.Con:
				case CrossfireCore.NewClient.CharacterStats.Cha:
				case CrossfireCore.NewClient.CharacterStats.Pow:
					headerType = StatTypes.Stats;
					break;

				case CrossfireCore.NewClient.CharacterStats.RaceStr:
				case CrossfireCore.NewClient.CharacterStats.RaceInt:
				case CrossfireCore.NewClient.CharacterStats.RaceWis:
				case CrossfireCore.NewClient.CharacterStats.RaceDex:
				case CrossfireCore.NewClient.CharacterStats.RaceCon:
				case CrossfireCore.NewClient.CharacterStats.RaceCha:
				case CrossfireCore.NewClient.CharacterStats.RacePow:
					headerType = StatTypes.RaceStats;
					break;

				case CrossfireCore.NewClient.CharacterStats.BaseStr:
				case CrossfireCore.NewClient.CharacterStats.BaseInt:
				case CrossfireCore.NewClient.CharacterStats.BaseWis:
				case CrossfireCore.NewClient.CharacterStats.BaseDex:
				case CrossfireCore.NewClient.CharacterStats.BaseCon:
				case CrossfireCore.NewClient.CharacterStats.BaseCha:
				case CrossfireCore.NewClient.CharacterStats.BasePow:
					headerType = StatTypes.BaseStats;
					break;

				case CrossfireCore.NewClient.CharacterStats.AppliedStr:
				case CrossfireCore.NewClient.CharacterStats.AppliedInt:
				case CrossfireCore.NewClient.CharacterStats.AppliedWis:
				case CrossfireCore.NewClient.CharacterStats.AppliedDex:
				case CrossfireCore.NewClient.CharacterStats.AppliedCon:
				case CrossfireCore.NewClient.CharacterStats.AppliedCha:
				case CrossfireCore.NewClient.CharacterStats.AppliedPow:
					headerType = StatTypes.AppliedStats;
					break;

				// Hp, Sp, Grace, Food, Exp64, Title, Level and Range are caught by special cases
				// below, so only the other members of these groups reach the list view.
				case CrossfireCore.NewClient.CharacterStats.GolemHp:
				case CrossfireCore.NewClient.CharacterStats.GolemMaxHp:
				case CrossfireCore.NewClient.CharacterStats.Hp:
				case CrossfireCore.NewClient.CharacterStats.MaxHp:
				case CrossfireCore.NewClient.CharacterStats.Sp:
				case CrossfireCore.NewClient.CharacterStats.MaxSp:
				case CrossfireCore.NewClient.CharacterStats.Exp:
				case CrossfireCore.NewClient.CharacterStats.Level:
				case CrossfireCore.NewClient.CharacterStats.Speed:
				case CrossfireCore.NewClient.CharacterStats.Food:
				case CrossfireCore.NewClient.CharacterStats.Title:
				case CrossfireCore.NewClient.CharacterStats.Grace:
				case CrossfireCore.NewClient.CharacterStats.MaxGrace:
				case CrossfireCore.NewClient.CharacterStats.Flags:
				case CrossfireCore.NewClient.CharacterStats.WeightLim:
				case CrossfireCore.NewClient.CharacterStats.Exp64:
				case CrossfireCore.NewClient.CharacterStats.CharacterFlags:
				case CrossfireCore.NewClient.CharacterStats.GodName:
				case CrossfireCore.NewClient.CharacterStats.Overload:
					headerType = StatTypes.Character;
					break;

				case CrossfireCore.NewClient.CharacterStats.ResPhys:
				case CrossfireCore.NewClient.CharacterStats.ResMag:
				case CrossfireCore.NewClient.CharacterStats.ResFire:
				case CrossfireCore.NewClient.CharacterStats.ResElec:
				case CrossfireCore.NewClient.CharacterStats.ResCold:
				case CrossfireCore.NewClient.CharacterStats.ResConf:
				case CrossfireCore.NewClient.CharacterStats.ResAcid:
				case CrossfireCore.NewClient.CharacterStats.ResDrain:
				case CrossfireCore.NewClient.CharacterStats.ResGhosthit:
				case CrossfireCore.NewClient.CharacterStats.ResPoison:
				case CrossfireCore.NewClient.CharacterStats.ResSlow:
				case CrossfireCore.NewClient.CharacterStats.ResPara:
				case CrossfireCore.NewClient.CharacterStats.TurnUndead:
				case CrossfireCore.NewClient.CharacterStats.ResFear:
				case CrossfireCore.NewClient.CharacterStats.ResDeplete:
				case CrossfireCore.NewClient.CharacterStats.ResDeath:
				case CrossfireCore.NewClient.CharacterStats.ResHolyword:
				case CrossfireCore.NewClient.CharacterStats.ResBlind:
					headerType = StatTypes.Resistances;
					break;

				case CrossfireCore.NewClient.CharacterStats.Wc:
				case CrossfireCore.NewClient.CharacterStats.Ac:
				case CrossfireCore.NewClient.CharacterStats.Dam:
				case CrossfireCore.NewClient.CharacterStats.Armour:
				case CrossfireCore.NewClient.CharacterStats.WeapSp:
				case CrossfireCore.NewClient.CharacterStats.Range:
				case CrossfireCore.NewClient.CharacterStats.ItemPower:
					headerType = StatTypes.Equipment;
					break;

				case CrossfireCore.NewClient.CharacterStats.SpellAttune:
				case CrossfireCore.NewClient.CharacterStats.SpellRepel:
				case CrossfireCore.NewClient.CharacterStats.SpellDeny:
					headerType = StatTypes.Spell;
					break;

				// Stats missing from these cases still get a row under the Unknown group.
				default:
					headerType = StatTypes.Unknown;
					break;
			}

			//Handle special cases.
			switch (e.Stat)
			{
				case CrossfireCore.NewClient.CharacterStats.Hp:
					llHealth.UIThread(new MethodInvoker(delegate ()
					{
						// Each bar update is marshalled to the control's UI thread; the value is
						// parsed as float, so 64-bit experience loses precision for very large
						// totals.
						llHealth.Value = float.Parse(e.Value);
					}));
					break;
				case CrossfireCore.NewClient.CharacterStats.MaxHp:
					llHealth.UIThread(new MethodInvoker(delegate ()
					{
						llHealth.MaxValue = float.Parse(e.Value);
					}));
					break;
				case CrossfireCore.NewClient.CharacterStats.Sp:
					llMana.UIThread(new MethodInvoker(delegate ()
					{
						llMana.Value = float.Parse(e.Value);
					}));
					break;
				case CrossfireCore.NewClient.CharacterStats.MaxSp:
					llMana.UIThread(new MethodInvoker(delegate ()
					{
						llMana.MaxValue = float.Parse(e.Value);
					}));
					break;
				case CrossfireCore.NewClient.CharacterStats.Grace:
					llGrace.UIThread(new MethodInvoker(delegate ()
					{
						llGrace.Value = float.Parse(e.Value);
					}));
					break;
				case CrossfireCore.NewClient.CharacterStats.MaxGrace:
					llGrace.UIThread(new MethodInvoker(delegate ()
					{
						llGrace.MaxValue = float.Parse(e.Value);
					}));
					break;
				case CrossfireCore.NewClient.CharacterStats.Food:
					llFood.UIThread(new MethodInvoker(delegate ()
					{
						llFood.Value = float.Parse(e.Value);
					}));
					break;
				// The bar tracks Exp64; the plain Exp stat falls through to the list view under
				// Character.
				case CrossfireCore.NewClient.CharacterStats.Exp64:
					llExp.UIThread(new MethodInvoker(delegate ()
					{
						llExp.Value = float.Parse(e.Value);
					}));
					break;
				case CrossfireCore.NewClient.CharacterStats.Title:
					{
						//The value sent is "Player: [name]"
						string title = e.Value;
						// A value without the prefix is shown unchanged.
						if (title.StartsWith("Player: "))
						{
							title = title.Remove(0, "Player: ".Length);
						}
						lblPlayerTitle.UIThread(new MethodInvoker(delegate ()
						{
							lblPlayerTitle.Text = title;
						}));
					}
					break;
				case CrossfireCore.NewClient.CharacterStats.Level:
					{
						// The bar's maximum is the experience entry for the next level: a Level of
						// 5 sets the maximum to ExperienceTable[6]. The lookup is done here, off
						// the UI thread, and only the result is captured.
						var potentialExp = gameInstance.Info.ExperienceTable[int.Parse(e.Value) + 1];
						llExp.UIThread(new MethodInvoker(delegate ()
						{
							llExp.MaxValue = (float)potentialExp;
						}));

						lblLevel.UIThread(new MethodInvoker(delegate ()
						{
							lblLevel.Text = e.Value;
						}));
					}
					break;
				case CrossfireCore.NewClient.CharacterStats.Range:
					lblRange.UIThread(new MethodInvoker(delegate ()
					{
						lblRange.Text = e.Value;
					}));
					break;

				// Speed is listed among the core stats instead of the Character group, then
				// handled like any other list stat.
				case CrossfireCore.NewClient.CharacterStats.Speed:
					//Show speed with the other stats
					headerType = StatTypes.Stats;
					goto default;

				case CrossfireCore.NewClient.CharacterStats.WeightLim:
				case CrossfireCore.NewClient.CharacterStats.Flags:
					//Not displayed
					break;

				// Race and base stats fall to the inner default and return without touching the
				// list view.
				default:
					switch (headerType)
					{
						case StatTypes.Character:
						case StatTypes.Spell:
						case StatTypes.Resistances:
						case StatTypes.Stats:
						case StatTypes.AppliedStats:
						case StatTypes.Equipment:
						case StatTypes.Unknown:
							//Add/Update the stat in the list.
							lvItems.UIThread(new MethodInvoker(delegate ()
							{
								// Unknown numeric stats fall back to the enum's ToString text;
								// defined stats use their Description.
								string statName = e.Stat.ToString();
								if (Enum.IsDefined(typeof(CrossfireCore.NewClient.CharacterStats), e.Stat))
								{
									statName = e.Stat.GetDescription();
								}

								//Make value a bit nicer looking.
								string strValue = e.Value;
								if (headerType == StatTypes.Spell)
								{
									// Spell stats are shown as a spell path name; when Info is
									// null the value becomes null and the row is skipped or
									// removed.
									strValue = gameInstance.Info?.GetSpellPath(uint.Parse(e.Value));
								}
								if (headerType == StatTypes.Resistances)
								{
									// A resistance sent as "25" is shown as "25%".
									strValue = $"{e.Value}%";
								}
								if (e.Stat == CrossfireCore.NewClient.CharacterStats.Flags)
								{
									//Status flags (hungry, poisoned, frightened, etc)
									strValue = ((CrossfireCore.NewClient.StatFlags)uint.Parse(e.Value)).GetDescriptions(", ");
								}
								if (e.Stat == CrossfireCore.NewClient.CharacterStats.CharacterFlags)
								{
									//Status flags (hungry, poisoned, frightened, etc)
									strValue = ((CrossfireCore.NewClient.CharacterFlags)uint.Parse(e.Value)).GetDescriptions(", ");
								}

								//Cycle through our listViewItems, find if we have one with our tag.
								var lvItem = lvItems.Items.OfType<ListViewItem>().Where(x => x.Tag != null).FirstOrDefault(x => (CrossfireCore.NewClient.CharacterStats)x.Tag == e.Stat);
								// At most one row exists per stat, found through the
								// CharacterStats value stored in its Tag.
								if (lvItem != null)
								{
									// An empty display value or a raw value of exactly "0" removes
									// the row, so a resistance dropping to 0 disappears from the
									// list.
									if (string.IsNullOrWhiteSpace(strValue) || e.Value == "0")
									{
										//Value is no longer valid, remove the item from our listview.
										lvItems.Items.Remove(lvItem);
									}
									else {
										//Update our value.
										lvItem.SubItems[1].Text = strValue;
										// The tooltip repeats the value so long text cut off by
										// the column can still be read.
										lvItem.ToolTipText = strValue;
									}
								}
								else
								{
									// Zero or empty values never create a row.
									if (!string.IsNullOrWhiteSpace(strValue) && e.Value != "0")
									{
										//Add a new item.
										lvItem = lvItems.Items.Add(statName);
										lvItem.SubItems.Add(strValue);
										lvItem.ToolTipText = strValue;

										//Set our group.
										lvItem.Group = lvItems.Groups[(int)headerType];

										//Set our tag.
										lvItem.Tag = e.Stat;
									}
								}
								//Adjust our column size.
								lvItems.AutoResizeLastColumn();
							}));
							// The column width is recomputed after every change because new values
							// can be wider than before.
							break;
						default:
							//Race and base stats are not displayed.
							return;
					}
					break;
			}
		}

		private void ServerToClient_BeginStats(object sender, EventArgs e)
		{
		}

		private void ServerToClient_EndStats(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Resizing stretches the value column and repaints the equipment rows, whose text fits the
		/// new width when drawn.
		/// </summary>
		private void GameWindowStats_SizeChanged(object sender, EventArgs e)
		{
			lvItems.AutoResizeLastColumn();
			lbEquipment.Invalidate();
		}

		/// <summary>
		/// The same layout pass runs on first show, when the final width is first known.
		/// </summary>
		private void GameWindowStats_Shown(object sender, EventArgs e)
		{
			lvItems.AutoResizeLastColumn();
			lbEquipment.Invalidate();
		}

		/// <summary>
		/// Inserts the item's tag before the first listed item that sorts after it: a higher
		/// ClientType, or the same ClientType with a name that compares greater. With Sword (type
		/// 100) and Shield (type 120) listed, Axe of type 100 lands at 0, and Helm of type 110
		/// lands at 1. Items in containers are skipped during the comparison, and with no match the
		/// tag is appended.
		/// </summary>
		private void AddSortedItem(Item item)
		{
			for (int i = 0; i < lbEquipment.Items.Count; i++)
			{
				Item thisItem = gameInstance.ItemManager.GetItemByTag((uint)lbEquipment.Items[i]);
				if (thisItem.IsInContainer)
				{
					continue;
				}
				if (thisItem.ClientType == item.ClientType)
				{
					//Sorting by name
					if (string.Compare(thisItem.Name, item.Name) > 0)
					{
						lbEquipment.Items.Insert(i, item.Tag);
						return;
					}
				}
				else if (thisItem.ClientType > item.ClientType)
				{
					lbEquipment.Items.Insert(i, item.Tag);
					return;
				}
			}
			lbEquipment.Items.Add(item.Tag);
		}
		/// <summary>
		/// Ends any open batch first so BeginUpdate calls never stack, then arms batching only
		/// while the window is visible.
		/// </summary>
		private void BeginSmartUpdate()
		{
			EndSmartUpdate();
			if (IsHidden)
			{
				//Window isn't open to do own
				return;
			}

			_canSmartUpdate = true;
		}

		/// <summary>
		/// Called before each change in a batch; only the first one calls BeginUpdate, later ones
		/// see _inSmartUpdate and do nothing.
		/// </summary>
		private void SmartUpdate()
		{
			if (_canSmartUpdate && !_inSmartUpdate)
			{
				_inSmartUpdate = true;
				lbEquipment.UIThread(new MethodInvoker(
					() =>
					{
						lbEquipment.BeginUpdate();
					}));
			}
		}

		/// <summary>
		/// Calls EndUpdate only when BeginUpdate was issued, then resets both flags so the next
		/// batch starts clean.
		/// </summary>
		private void EndSmartUpdate()
		{
			if (_inSmartUpdate)
			{
				lbEquipment.UIThread(new MethodInvoker(
					() =>
					{
						lbEquipment.EndUpdate();
					}));
			}
			_inSmartUpdate = false;
			_canSmartUpdate = false;
		}

		/// <summary>
		/// Keeps lbEquipment equal to the set of applied items. Adds and removals in a group update
		/// are batched through the smart-update methods, and all list work happens inside one
		/// UI-thread call.
		/// </summary>
		private void ItemManager_DataChanged(object sender, DataManager<Item>.DataUpdatedEventArgs e)
		{
			//Assumes items are sorted by ID order from server
			lbEquipment.UIThread(new MethodInvoker(
				() =>
				{
					switch (e.Modification)
					{
						case DataManager<Item>.ModificationTypes.Added:
							// Unapplied items are ignored when added; they join the list later
							// through an Updated event if applied.
							if (!e.Data.IsApplied)
								return;

							SmartUpdate();
							AddSortedItem(e.Data);
							break;
						case DataManager<Item>.ModificationTypes.Removed:
							{
								//Get first index of item to remove
								int remindex = lbEquipment.Items.Cast<uint>().ToList().FindIndex(x => (x == e.Data.Tag));
								// Removal of an item not in the list does nothing, and batching is
								// not started for it.
								if (remindex == -1)
									return;

								SmartUpdate();

								lbEquipment.Items.RemoveAt(remindex);
								break;
							}
						case DataManager<Item>.ModificationTypes.Updated:
							bool BeingApplied = e.Data.IsApplied;

							//Check that flags or location changed
							if (e.WasUpdated(nameof(Item.Flags)) || e.WasUpdated(nameof(Item.Location)))
							{
								// Whether the item counted as applied before is read from the list
								// itself, not from the item.
								bool wasApplied = lbEquipment.Items.Cast<uint>().Any(x => x == e.Data.Tag);

								//If information changed, check that it's an application update
								if (wasApplied != BeingApplied)
								{
									//It is an application change
									SmartUpdate();

									// A change in applied state adds or removes the tag, then
									// returns so the redraw below is skipped.
									if (BeingApplied)
									{
										//Item was applied
										AddSortedItem(e.Data);
									}
									else
									{
										//Item unapplied
										lbEquipment.Items.Remove(e.Data.Tag);
									}

									return;
								}
							}
							// An applied item whose other fields changed still needs repainting;
							// inside a batch EndUpdate repaints it, otherwise Invalidate does.
							if (BeingApplied)
							{
								//If this item is equipment, update the form
								SmartUpdate();
								if (!_inSmartUpdate)
								{
									//We are not doing an update, so invalidate the form directly
									lbEquipment.Invalidate();
								}
							}
							break;
						case DataManager<Item>.ModificationTypes.GroupUpdateStart:
							BeginSmartUpdate();
							break;
						case DataManager<Item>.ModificationTypes.GroupUpdateEnd:
							EndSmartUpdate();
							break;

						default:
							return;
					}
				}));
		}

		/// <summary>
		/// Index is -1 when the list has no item to draw. The list stores uint tags, resolved to
		/// items through the item manager for each paint.
		/// </summary>
		private void lbEquipment_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index == -1)
			{
				return;
			}

			ListBox lb = sender as ListBox;
			Item item = gameInstance.ItemManager.GetItemByTag((uint)lb.Items[e.Index]);
			// The equipment list uses the short form with no flags, tag or container line.
			GameWindowCharacter.DrawItem(e, item, gameInstance, lb, false);
		}

		/// <summary>
		/// Shared by other item lists: draws the item's face at the left and its text to the right,
		/// coloured by curse or magic state. Returns without drawing when any input is null.
		/// </summary>
		public static void DrawItem(DrawItemEventArgs e, Item item, GameInstance gameInstance, ListBox lb, bool fullDisplay = true)
		{
			if (e == null || item == null || gameInstance == null)
				return;

			// The face area is twice the row height wide: a 30-pixel row gives a 60x30 face box,
			// and the text starts 60 pixels in.
			int imageFaceSize = e.Bounds.Height * 2;

			//Set up our rectangles
			Rectangle imageFaceRectangle = new Rectangle(e.Bounds.X, e.Bounds.Y, imageFaceSize, e.Bounds.Height);
			Rectangle textRectangle = new Rectangle(e.Bounds.X + imageFaceRectangle.Width, e.Bounds.Y, e.Bounds.Width - imageFaceRectangle.Width, e.Bounds.Height);

			//Draw our background
			e.DrawBackground();

			//Draw our face
			Image face = gameInstance.FaceManager.GetFace(item.Face, null, true);
			if (face != null)
			{
				// The face is scaled to fit the box while keeping its aspect ratio, then placed at
				// the box's left middle.
				Rectangle scaledFaceSourceRectangle = new Rectangle(Point.Empty, face.Size).ScaleAspect(imageFaceRectangle);
				Rectangle scaledFaceDestinationRectangle = scaledFaceSourceRectangle.AlignInside(imageFaceRectangle, ContentAlignment.MiddleLeft);
				e.Graphics.DrawImage(face, scaledFaceDestinationRectangle);
			}

			//Set the formatting of the text.
			StringFormat stringFormat = new StringFormat()
			{
				Alignment = StringAlignment.Near,
				LineAlignment = StringAlignment.Center
			};

			//Decide on item display ('Apples (Unpaid) *M*' or 'Sword [cursed]')
			string drawText = string.Empty;
			// Stacks show count and plural name, so three arrows read as "3 Arrows"; a weight of
			// 1.5 then adds ": 1.500 kg".
			if (item.NumberOf >= 2)
			{
				drawText += $"{item.NumberOf} {item.NamePlural.ToTitleCase()}";
			}
			else {
				drawText = item.Name.ToTitleCase();
			}

			// Flags are shown only in the full display.
			if (fullDisplay && item.Flags != 0)
			{
				drawText = $"{drawText} ({item.Flags})";
			}

			if (item.HasWeight)
			{
				drawText = $"{drawText}: {item.Weight:n3} kg";
			}

			if (fullDisplay)
			{
				// The full display adds a second line with tag and client type, and a third with
				// the container name when the item is inside one.
				drawText += $"\n(Tag:{item.Tag}  ClientType:{item.ClientType})";

				if (item.IsInContainer)
				{
					Item container = gameInstance.ItemManager.GetItemContainer(item);
					if (container != null)
					{
						drawText += $"\n(Location:{container.Name.ToTitleCase()})";
					}
				}
			}

			//Set our text color
			Color drawColor = e.ForeColor;

			// Damned or cursed takes priority over magic, so a cursed magic item is drawn dark
			// red.
			if (item.IsDamned || item.IsCursed)
			{
				drawColor = Color.DarkRed;
			}
			else if (item.IsMagic)
			{
				drawColor = Color.SteelBlue;
			}

			//Draw our text.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				//Use the highlight color if we are selected.
				e.Graphics.DrawString(drawText, e.Font, SystemBrushes.HighlightText, textRectangle, stringFormat);
			}
			else
			{
				// The brush is created per row and disposed after drawing; a selected row uses the
				// system highlight brush instead.
				using (SolidBrush drawBrush = new SolidBrush(drawColor))
				{
					e.Graphics.DrawString(drawText, e.Font, drawBrush, textRectangle, stringFormat);
				}
			}

			e.DrawFocusRectangle();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Both arrow labels send a shoot-type rotation only when a valid player exists; "-" steps
		/// backward and no argument steps forward. Click and DoubleClick are both wired so rapid
		/// clicks each count.
		/// </summary>
		private void btnRotateBackward_Click(object sender, EventArgs e)
		{
			if (gameInstance.ValidPlayer)
			{
				gameInstance.UserCommandManager.SendUserCommand("rotateshoottype -");
			}
		}

		private void btnRotateForward_Click(object sender, EventArgs e)
		{
			if (gameInstance.ValidPlayer)
			{
				gameInstance.UserCommandManager.SendUserCommand("rotateshoottype");
			}
		}

		/// <summary>
		/// Double left click on an equipment row sends an examine request with the row's item tag
		/// as text.
		/// </summary>
		private void SetupActions()
		{
			//Some helper overrides
			_listBoxActionHelper.AddAction("Examine", null, (object itemTag) => { gameInstance.ClientToServer.SendExamine(((uint)itemTag).ToString()); }, ActionShortcuts.DoubleLeftClick);
		}

		/// <summary>
		/// Applies interface colours and fonts to this window's own controls after the base
		/// handling.
		/// </summary>
		protected override void InterfaceSettingsChanged(Crossfire.GameSettings.GameSettingsInterface InterfaceSettings, SettingChangedEventArgs e)
		{
			base.InterfaceSettingsChanged(InterfaceSettings, e);

			switch (e.SettingName)
			{
				case nameof(InterfaceSettings.BackgroundColour):
					lbEquipment.BackColor = InterfaceSettings.BackgroundColour;
					lvItems.BackColor = InterfaceSettings.BackgroundColour;
					tlpStats.BackColor = InterfaceSettings.BackgroundColour;
					lblRotateBackward.BackColor = InterfaceSettings.BackgroundColour;
					lblRotateForward.BackColor = InterfaceSettings.BackgroundColour;
					lblEquipment.BackColor = InterfaceSettings.BackgroundColour;
					break;
				case nameof(InterfaceSettings.ForegroundColour):
					lbEquipment.ForeColor = InterfaceSettings.ForegroundColour;
					lvItems.ForeColor = InterfaceSettings.ForegroundColour;
					tlpStats.ForeColor = InterfaceSettings.ForegroundColour;
					lblRotateBackward.ForeColor = InterfaceSettings.ForegroundColour;
					lblRotateForward.ForeColor = InterfaceSettings.ForegroundColour;
					lblEquipment.ForeColor = InterfaceSettings.ForegroundColour;
					break;
				case nameof(InterfaceSettings.Font):
					lbEquipment.Font = InterfaceSettings.Font;
					lvItems.Font = InterfaceSettings.Font;
					tlpStats.Font = InterfaceSettings.Font;
					// The rotate arrows, stat captions and level caption get bold copies of the
					// interface font; the player title is also two points larger.
					lblRotateBackward.Font = new Font(InterfaceSettings.Font.FontFamily, InterfaceSettings.Font.Size, InterfaceSettings.Font.Style | FontStyle.Bold);
					lblRotateForward.Font = new Font(InterfaceSettings.Font.FontFamily, InterfaceSettings.Font.Size, InterfaceSettings.Font.Style | FontStyle.Bold);
					lblEquipment.Font = InterfaceSettings.Font;

					//Some custom handling for stat display
					lblPlayerTitle.Font = new Font(InterfaceSettings.Font.FontFamily, InterfaceSettings.Font.Size + 2, InterfaceSettings.Font.Style | FontStyle.Bold);
					lblHealth.Font = new Font(InterfaceSettings.Font.FontFamily, InterfaceSettings.Font.Size, InterfaceSettings.Font.Style | FontStyle.Bold);
					lblMana.Font = new Font(InterfaceSettings.Font.FontFamily, InterfaceSettings.Font.Size, InterfaceSettings.Font.Style | FontStyle.Bold);
					lblGrace.Font = new Font(InterfaceSettings.Font.FontFamily, InterfaceSettings.Font.Size, InterfaceSettings.Font.Style | FontStyle.Bold);
					lblFood.Font = new Font(InterfaceSettings.Font.FontFamily, InterfaceSettings.Font.Size, InterfaceSettings.Font.Style | FontStyle.Bold);
					lblExp.Font = new Font(InterfaceSettings.Font.FontFamily, InterfaceSettings.Font.Size, InterfaceSettings.Font.Style | FontStyle.Bold);
					lblLevelText.Font = new Font(InterfaceSettings.Font.FontFamily, InterfaceSettings.Font.Size, InterfaceSettings.Font.Style | FontStyle.Bold);
					break;
				case nameof(InterfaceSettings.Theme):
					// The action menu is not in the control tree, so the dock theme has to be
					// applied to it separately.
					DockPanel.Theme.ApplyTo(_listBoxActionHelper.ActionMenu);
					break;
			}
		}

		private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
		{
			// Only changes from this window's own settings page are handled.
			if (sender == gsCharacterDisplay)
			{
				switch (e.SettingName)
				{
					case nameof(gsCharacterDisplay.ShowEquipment):
						// Hiding equipment collapses the lower split panel that holds the
						// equipment list.
						splitContainer1.Panel2Collapsed = !gsCharacterDisplay.ShowEquipment;
						break;
				}
			}
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Holds designer components that need disposing; Dispose releases them with the window.
		/// </summary>
		private IContainer components = null;
		private ListView lvItems;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private TableLayoutPanel tlpStats;
		private LightstackLabel llHealth;
		private LightstackLabel llMana;
		private LightstackLabel llGrace;
		private LightstackLabel llFood;
		private LightstackLabel llExp;
		private Label lblHealth;
		private Label lblMana;
		private Label lblGrace;
		private Label lblFood;
		private Label lblExp;
		private Label lblPlayerTitle;
		private PictureBox pbPlayer;
		/// <summary>
		/// Owner-drawn with 30-pixel rows; every row is painted by lbEquipment_DrawItem.
		/// </summary>
		private ListBox lbEquipment;
		/// <summary>
		/// The top panel holds the stat list view and the bottom panel the equipment list; the
		/// bottom panel keeps its size on resize.
		/// </summary>
		private SplitContainer splitContainer1;
		private Label lblLevel;
		private Label lblRange;
		private Label lblLevelText;
		private Panel panel1;
		private Label lblRotateForward;
		private Label lblRotateBackward;
		private Label lblEquipment;

		/// <summary>
		/// Disposes designer components only when called from Dispose, not from the finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls, lays out the stat table, and wires the click, draw, load, shown and
		/// resize handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvItems = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.tlpStats = new TableLayoutPanel();
			this.lblLevel = new Label();
			this.lblLevelText = new Label();
			this.llHealth = new LightstackLabel();
			this.llMana = new LightstackLabel();
			this.llGrace = new LightstackLabel();
			this.llFood = new LightstackLabel();
			this.llExp = new LightstackLabel();
			this.lblHealth = new Label();
			this.lblMana = new Label();
			this.lblGrace = new Label();
			this.lblFood = new Label();
			this.lblExp = new Label();
			this.lblPlayerTitle = new Label();
			this.pbPlayer = new PictureBox();
			this.panel1 = new Panel();
			this.lblRange = new Label();
			this.lblRotateForward = new Label();
			this.lblRotateBackward = new Label();
			this.lbEquipment = new ListBox();
			this.splitContainer1 = new SplitContainer();
			this.lblEquipment = new Label();
			this.tlpStats.SuspendLayout();
			((ISupportInitialize)(this.pbPlayer)).BeginInit();
			this.panel1.SuspendLayout();
			((ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvItems
			// 
			this.lvItems.Columns.AddRange(new ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2});
			this.lvItems.Dock = DockStyle.Fill;
			this.lvItems.FullRowSelect = true;
			this.lvItems.HeaderStyle = ColumnHeaderStyle.None;
			this.lvItems.Location = new Point(0, 0);
			this.lvItems.MultiSelect = false;
			this.lvItems.Name = "lvItems";
			this.lvItems.ShowItemToolTips = true;
			this.lvItems.Size = new Size(225, 297);
			this.lvItems.TabIndex = 4;
			this.lvItems.UseCompatibleStateImageBehavior = false;
			this.lvItems.View = View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Stat";
			this.columnHeader1.Width = 93;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Value";
			this.columnHeader2.Width = 120;
			// 
			// tlpStats
			// 
			this.tlpStats.BackColor = Color.White;
			this.tlpStats.ColumnCount = 2;
			this.tlpStats.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 85F));
			this.tlpStats.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpStats.Controls.Add(this.lblLevel, 1, 6);
			this.tlpStats.Controls.Add(this.lblLevelText, 0, 6);
			this.tlpStats.Controls.Add(this.llHealth, 1, 1);
			this.tlpStats.Controls.Add(this.llMana, 1, 2);
			this.tlpStats.Controls.Add(this.llGrace, 1, 3);
			this.tlpStats.Controls.Add(this.llFood, 1, 4);
			this.tlpStats.Controls.Add(this.llExp, 1, 5);
			this.tlpStats.Controls.Add(this.lblHealth, 0, 1);
			this.tlpStats.Controls.Add(this.lblMana, 0, 2);
			this.tlpStats.Controls.Add(this.lblGrace, 0, 3);
			this.tlpStats.Controls.Add(this.lblFood, 0, 4);
			this.tlpStats.Controls.Add(this.lblExp, 0, 5);
			this.tlpStats.Controls.Add(this.lblPlayerTitle, 1, 0);
			this.tlpStats.Controls.Add(this.pbPlayer, 0, 0);
			this.tlpStats.Controls.Add(this.panel1, 0, 7);
			this.tlpStats.Dock = DockStyle.Top;
			this.tlpStats.Location = new Point(0, 0);
			this.tlpStats.Name = "tlpStats";
			this.tlpStats.RowCount = 9;
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 28.06599F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 9.595209F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 9.595209F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 9.595209F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 9.595209F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 9.595209F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 9.596504F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 14.36145F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
			this.tlpStats.Size = new Size(225, 170);
			this.tlpStats.TabIndex = 5;
			// 
			// lblLevel
			// 
			this.lblLevel.Dock = DockStyle.Fill;
			this.lblLevel.Location = new Point(88, 127);
			this.lblLevel.Name = "lblLevel";
			this.lblLevel.Size = new Size(134, 16);
			this.lblLevel.TabIndex = 15;
			this.lblLevel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// lblLevelText
			// 
			this.lblLevelText.AutoSize = true;
			this.lblLevelText.Dock = DockStyle.Fill;
			this.lblLevelText.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblLevelText.Location = new Point(2, 127);
			this.lblLevelText.Margin = new Padding(2, 0, 2, 0);
			this.lblLevelText.Name = "lblLevelText";
			this.lblLevelText.Size = new Size(81, 16);
			this.lblLevelText.TabIndex = 12;
			this.lblLevelText.Text = "Level";
			this.lblLevelText.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// llHealth
			// 
			this.llHealth.Dock = DockStyle.Fill;
			this.llHealth.Location = new Point(87, 49);
			this.llHealth.Margin = new Padding(2);
			this.llHealth.Name = "llHealth";
			this.llHealth.Size = new Size(136, 12);
			this.llHealth.TabIndex = 0;
			this.llHealth.Text = "llHealth";
			// 
			// llMana
			// 
			this.llMana.Dock = DockStyle.Fill;
			this.llMana.Location = new Point(87, 65);
			this.llMana.Margin = new Padding(2);
			this.llMana.Name = "llMana";
			this.llMana.Size = new Size(136, 12);
			this.llMana.TabIndex = 3;
			this.llMana.Text = "lightstackLabel4";
			// 
			// llGrace
			// 
			this.llGrace.Dock = DockStyle.Fill;
			this.llGrace.Location = new Point(87, 81);
			this.llGrace.Margin = new Padding(2);
			this.llGrace.Name = "llGrace";
			this.llGrace.Size = new Size(136, 12);
			this.llGrace.TabIndex = 2;
			this.llGrace.Text = "lightstackLabel3";
			// 
			// llFood
			// 
			this.llFood.Dock = DockStyle.Fill;
			this.llFood.Location = new Point(87, 97);
			this.llFood.Margin = new Padding(2);
			this.llFood.MaxValue = 999F;
			this.llFood.Name = "llFood";
			this.llFood.Size = new Size(136, 12);
			this.llFood.TabIndex = 1;
			this.llFood.Text = "lightstackLabel2";
			// 
			// llExp
			// 
			this.llExp.Dock = DockStyle.Fill;
			this.llExp.LabelFormat = "{0:F0} / {1:F0}";
			this.llExp.Location = new Point(87, 113);
			this.llExp.Margin = new Padding(2);
			this.llExp.Name = "llExp";
			this.llExp.Size = new Size(136, 12);
			this.llExp.TabIndex = 4;
			this.llExp.Text = "lightstackLabel5";
			// 
			// lblHealth
			// 
			this.lblHealth.AutoSize = true;
			this.lblHealth.Dock = DockStyle.Fill;
			this.lblHealth.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblHealth.Location = new Point(2, 47);
			this.lblHealth.Margin = new Padding(2, 0, 2, 0);
			this.lblHealth.Name = "lblHealth";
			this.lblHealth.Size = new Size(81, 16);
			this.lblHealth.TabIndex = 5;
			this.lblHealth.Text = "Health";
			this.lblHealth.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblMana
			// 
			this.lblMana.AutoSize = true;
			this.lblMana.Dock = DockStyle.Fill;
			this.lblMana.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblMana.Location = new Point(2, 63);
			this.lblMana.Margin = new Padding(2, 0, 2, 0);
			this.lblMana.Name = "lblMana";
			this.lblMana.Size = new Size(81, 16);
			this.lblMana.TabIndex = 6;
			this.lblMana.Text = "Mana";
			this.lblMana.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblGrace
			// 
			this.lblGrace.AutoSize = true;
			this.lblGrace.Dock = DockStyle.Fill;
			this.lblGrace.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblGrace.Location = new Point(2, 79);
			this.lblGrace.Margin = new Padding(2, 0, 2, 0);
			this.lblGrace.Name = "lblGrace";
			this.lblGrace.Size = new Size(81, 16);
			this.lblGrace.TabIndex = 7;
			this.lblGrace.Text = "Grace";
			this.lblGrace.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblFood
			// 
			this.lblFood.AutoSize = true;
			this.lblFood.Dock = DockStyle.Fill;
			this.lblFood.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblFood.Location = new Point(2, 95);
			this.lblFood.Margin = new Padding(2, 0, 2, 0);
			this.lblFood.Name = "lblFood";
			this.lblFood.Size = new Size(81, 16);
			this.lblFood.TabIndex = 8;
			this.lblFood.Text = "Hunger";
			this.lblFood.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblExp
			// 
			this.lblExp.AutoSize = true;
			this.lblExp.Dock = DockStyle.Fill;
			this.lblExp.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblExp.Location = new Point(2, 111);
			this.lblExp.Margin = new Padding(2, 0, 2, 0);
			this.lblExp.Name = "lblExp";
			this.lblExp.Size = new Size(81, 16);
			this.lblExp.TabIndex = 9;
			this.lblExp.Text = "Experience";
			this.lblExp.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblPlayerTitle
			// 
			this.lblPlayerTitle.AutoSize = true;
			this.lblPlayerTitle.Dock = DockStyle.Fill;
			this.lblPlayerTitle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblPlayerTitle.Location = new Point(88, 0);
			this.lblPlayerTitle.Name = "lblPlayerTitle";
			this.lblPlayerTitle.Size = new Size(134, 47);
			this.lblPlayerTitle.TabIndex = 10;
			this.lblPlayerTitle.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// pbPlayer
			// 
			this.pbPlayer.Dock = DockStyle.Fill;
			this.pbPlayer.Location = new Point(3, 3);
			this.pbPlayer.Name = "pbPlayer";
			this.pbPlayer.Size = new Size(79, 41);
			this.pbPlayer.SizeMode = PictureBoxSizeMode.Zoom;
			this.pbPlayer.TabIndex = 11;
			this.pbPlayer.TabStop = false;
			// 
			// panel1
			// 
			this.tlpStats.SetColumnSpan(this.panel1, 2);
			this.panel1.Controls.Add(this.lblRange);
			this.panel1.Controls.Add(this.lblRotateForward);
			this.panel1.Controls.Add(this.lblRotateBackward);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(0, 143);
			this.panel1.Margin = new Padding(0, 0, 0, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(225, 23);
			this.panel1.TabIndex = 16;
			// 
			// lblRange
			// 
			this.lblRange.BorderStyle = BorderStyle.FixedSingle;
			this.lblRange.Dock = DockStyle.Fill;
			this.lblRange.Location = new Point(16, 0);
			this.lblRange.Name = "lblRange";
			this.lblRange.Size = new Size(193, 23);
			this.lblRange.TabIndex = 14;
			this.lblRange.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// lblRotateForward
			// 
			this.lblRotateForward.BackColor = SystemColors.Control;
			this.lblRotateForward.BorderStyle = BorderStyle.FixedSingle;
			this.lblRotateForward.Dock = DockStyle.Right;
			this.lblRotateForward.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblRotateForward.Location = new Point(209, 0);
			this.lblRotateForward.Name = "lblRotateForward";
			this.lblRotateForward.Size = new Size(16, 23);
			this.lblRotateForward.TabIndex = 16;
			this.lblRotateForward.Text = "+";
			this.lblRotateForward.TextAlign = ContentAlignment.MiddleCenter;
			this.lblRotateForward.Click += new EventHandler(this.btnRotateForward_Click);
			this.lblRotateForward.DoubleClick += new EventHandler(this.btnRotateForward_Click);
			// 
			// lblRotateBackward
			// 
			this.lblRotateBackward.BackColor = SystemColors.Control;
			this.lblRotateBackward.BorderStyle = BorderStyle.FixedSingle;
			this.lblRotateBackward.Dock = DockStyle.Left;
			this.lblRotateBackward.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblRotateBackward.Location = new Point(0, 0);
			this.lblRotateBackward.Name = "lblRotateBackward";
			this.lblRotateBackward.Size = new Size(16, 23);
			this.lblRotateBackward.TabIndex = 15;
			this.lblRotateBackward.Text = "-";
			this.lblRotateBackward.TextAlign = ContentAlignment.MiddleCenter;
			this.lblRotateBackward.Click += new EventHandler(this.btnRotateBackward_Click);
			this.lblRotateBackward.DoubleClick += new EventHandler(this.btnRotateBackward_Click);
			// 
			// lbEquipment
			// 
			this.lbEquipment.Dock = DockStyle.Fill;
			this.lbEquipment.DrawMode = DrawMode.OwnerDrawFixed;
			this.lbEquipment.FormattingEnabled = true;
			this.lbEquipment.ItemHeight = 30;
			this.lbEquipment.Location = new Point(0, 17);
			this.lbEquipment.Name = "lbEquipment";
			this.lbEquipment.Size = new Size(225, 220);
			this.lbEquipment.TabIndex = 6;
			this.lbEquipment.DrawItem += new DrawItemEventHandler(this.lbEquipment_DrawItem);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.FixedPanel = FixedPanel.Panel2;
			this.splitContainer1.Location = new Point(0, 170);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.lvItems);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.lbEquipment);
			this.splitContainer1.Panel2.Controls.Add(this.lblEquipment);
			this.splitContainer1.Size = new Size(225, 538);
			this.splitContainer1.SplitterDistance = 297;
			this.splitContainer1.TabIndex = 7;
			// 
			// lblEquipment
			// 
			this.lblEquipment.BackColor = Color.White;
			this.lblEquipment.BorderStyle = BorderStyle.FixedSingle;
			this.lblEquipment.Dock = DockStyle.Top;
			this.lblEquipment.Location = new Point(0, 0);
			this.lblEquipment.Name = "lblEquipment";
			this.lblEquipment.Size = new Size(225, 17);
			this.lblEquipment.TabIndex = 7;
			this.lblEquipment.Text = "Equipment (Applied Items)";
			this.lblEquipment.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// GameWindowCharacter
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(225, 708);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.tlpStats);
			this.HideOnClose = true;
			this.LoadPriority = 19;
			this.Margin = new Padding(2);
			this.Name = "GameWindowCharacter";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
			this.Text = "Character";
			this.Load += new EventHandler(this.GameWindowCharacter_Load);
			this.Shown += new EventHandler(this.GameWindowStats_Shown);
			this.SizeChanged += new EventHandler(this.GameWindowStats_SizeChanged);
			this.tlpStats.ResumeLayout(false);
			this.tlpStats.PerformLayout();
			((ISupportInitialize)(this.pbPlayer)).EndInit();
			this.panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
