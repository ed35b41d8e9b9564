/*
 * Builds and runs a character-creation form from the server's new-character info. On load, one
 * stats-table row per server stat name is created, each backed by a StatBlock, and the race, class
 * and start lists are filled. Picking a race or class writes that entry's stat bonuses into every
 * StatBlock, which updates its Total and labels, while the numeric boxes feed the points counter.
 * Create checks the inputs and sends a create-player request. The form then waits: a positive
 * player tag closes it with OK, while cancel or disconnect closes it with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Common.Settings;
using Common.Utility;

using Common.WinForms;

using CrossfireCore.NewClient;
using static CrossfireCore.ServerInterface.ReplyInfo;

namespace Crossfire.GameDialog
{
    public partial class GameDialogCreatePlayer : GameDialogBase
    {
		/// <summary>
		/// One row of the stats table, holding the race bonus, class bonus and the points the
		/// player spent. Each setter recomputes Total and writes the new text into its label if one
		/// is attached. In Load's object initializer the labels are assigned before RaceStat,
		/// ClassStat and CharStat, so those first values already reach the labels.
		/// </summary>
		private class StatBlock
		{
			private int _RaceStat;
			private int _ClassStat;
			private int _CharStat;
			private int _Total;

			public CharacterStats Stat { get; set; }
			public string StatName { get; set; }
			public int RaceStat
			{
				get { return _RaceStat; }
				set
				{
					_RaceStat = value;
					// Total is recomputed from all three parts on every change, e.g. race 2, class
					// -1 and character 10 give 13.
					Total = _RaceStat + _ClassStat + CharStat;
					if (LabelRace != null)
					{
						// The format string gives a sign for non-zero values: 2 shows as "+2", -1
						// as "-1", and 0 as "0".
						LabelRace.Text = _RaceStat.ToString("+#;-#;0");
					}
				}
			}
			public int ClassStat
			{
				get { return _ClassStat; }
				set
				{
					_ClassStat = value;
					Total = RaceStat + _ClassStat + CharStat;
					if (LabelClass != null)
					{
						LabelClass.Text = _ClassStat.ToString("+#;-#;0");
					}
				}
			}
			public int CharStat
			{
				get { return _CharStat; }
				// No label update here, because the row's NumericUpDown shows this value; setting
				// CharStat does not write back to UpDownCharacter.
				set
				{
					_CharStat = value;
					Total = RaceStat + ClassStat + _CharStat;
				}
			}
			/// <summary>
			/// The setter is private, so Total changes only through the three part setters and
			/// always equals their sum.
			/// </summary>
			public int Total
			{
				get { return _Total; }
				private set
				{
					_Total = value;
					if (LabelTotal != null)
					{
						LabelTotal.Text = _Total.ToString();
					}
				}
			}

			public Label LabelStat { get; set; }
			public Label LabelRace { get; set; }
			public Label LabelClass { get; set; }
			public NumericUpDown UpDownCharacter { get; set; }
			public Label LabelTotal { get; set; }
		}
		/// <summary>
		/// One entry per server stat name, in server order, added in Load; that order is kept when
		/// the stats are sent to the server.
		/// </summary>
		private List<StatBlock> _StatBlock = new List<StatBlock>();

		public GameDialogCreatePlayer()
        {
            InitializeComponent();

            // Lets the user drag the borderless form by its title and subtitle labels.
            lblTitle.EnableMoveFormOnMouseDown();
            lblSubtitle1.EnableMoveFormOnMouseDown();
            lblSubtitle2.EnableMoveFormOnMouseDown();
        }
        /// <summary>
        /// Must stay paired with UnhookGameInstance, detaching the same two handlers, so no handler
        /// is left attached to the game instance.
        /// </summary>
        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.ServerToClient.Failure += ServerToClient_Failure;
            gameInstance.ServerToClient.Player += ServerToClient_Player;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.ServerToClient.Failure -= ServerToClient_Failure;
            gameInstance.ServerToClient.Player -= ServerToClient_Player;
        }

        /// <summary>
        /// Registers the saved character presets with the settings, so they are shown and kept.
        /// </summary>
        protected override void LoadSettings(SettingsManager settingsManager)
        {
            settingsManager.RequestSettingsPage<GameSettingsCreatePlayer>(GameSettingsCreatePlayer.ID);
        }

        protected override void OnDisconnected()
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Reports the failing protocol command and its reason without setting DialogResult, so the
        /// form stays open and the user can correct the input and retry.
        /// </summary>
        private void ServerToClient_Failure(object sender, CrossfireCore.ServerInterface.MessageHandler.FailureEventArgs e)
        {
            this.UIThread(delegate
            {
                MessageBox.Show(this, string.Format("Failure: {0} {1}", e.ProtocolCommand, e.FailureString), "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error );
            });
        }
        private void ServerToClient_Player(object sender, CrossfireCore.ServerInterface.MessageHandler.PlayerEventArgs e)
        {
            // Only a positive tag closes the form with OK; a tag of zero or less is ignored.
            if (e.tag > 0)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void llCancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void GameDialogCreatePlayer_Load(object sender, EventArgs e)
        {
			// Starts at 1 because row 0 holds the designer's header labels.
			int row = 1;
			// Spreads the points evenly with integer division, then clamps the result to the stat
			// range. For example, 115 points over 7 stats gives 16, leaving 3 unspent; with a
			// StatMax of 15 it becomes 15. The clamp matters because NumericUpDown throws if Value
			// falls outside Minimum..Maximum.
			int defaultStat = gameInstance.Info.NewCharacterInfo.Points / gameInstance.Info.NewCharacterInfo.StatNames.Count;
			if (defaultStat < gameInstance.Info.NewCharacterInfo.StatMin) { defaultStat = gameInstance.Info.NewCharacterInfo.StatMin; }
			if (defaultStat > gameInstance.Info.NewCharacterInfo.StatMax) { defaultStat = gameInstance.Info.NewCharacterInfo.StatMax; }

			foreach (string statName in gameInstance.Info.NewCharacterInfo.StatNames)
			{
				Label lblName = new Label() { Text = statName, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
				tlpStats.Controls.Add(lblName, 0, row);

				Label lblRace = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
				tlpStats.Controls.Add(lblRace, 1, row);

				Label lblClass = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
				tlpStats.Controls.Add(lblClass, 2, row);

				// In this initializer Minimum and Maximum are set before Value, so the clamped
				// default is accepted.
				NumericUpDown udCharStat = new NumericUpDown()
				{
					Text = "",
					Dock = DockStyle.Fill,
					Minimum = gameInstance.Info.NewCharacterInfo.StatMin,
					Maximum = gameInstance.Info.NewCharacterInfo.StatMax,
					Value = defaultStat
				};
				tlpStats.Controls.Add(udCharStat, 3, row);

				Label lblTotal = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
				tlpStats.Controls.Add(lblTotal, 4, row);

				StatBlock sb = new StatBlock()
				{
					StatName = statName,
					LabelStat = lblName,
					LabelRace = lblRace,
					LabelClass = lblClass,
					UpDownCharacter = udCharStat,
					LabelTotal = lblTotal,

					RaceStat = 0,
					ClassStat = 0,
					CharStat = defaultStat
				};
				// The name is parsed into CharacterStats so it can be matched against race and
				// class stats. If parsing fails, Stat keeps its default value and the failure is
				// logged.
				if (Enum.TryParse<CharacterStats>(statName, out CharacterStats stat))
				{
					sb.Stat = stat;
				}
				else
				{
					gameInstance.Logger.Critical("Failed to find stat from statname: {0}", statName);
				}
				_StatBlock.Add(sb);


				// The Tag links the control back to its StatBlock so one shared handler serves all
				// rows. The handler is attached after Value is set, so the initial value does not
				// trigger it.
				udCharStat.Tag = sb;
				udCharStat.ValueChanged += UdCharacter_ValueChanged;


				// Each stat row takes an equal share of the table height.
				tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
				row++;
			}
			//Hack to disable the resize behaviour of the last row
			tlpStats.RowStyles.Add(new RowStyle(SizeType.Absolute, 1));

			cmbClass.SetItems(gameInstance.Info.Classes.Select(x => new KeyValuePair<RaceClassInfo, string>(x.Value, x.Value.Name.ToTitleCase())));
			// A "(No Starting Map)" entry with an empty Arch is put first, so the start list has
			// an item even when the server sends no maps.
			cmbStart.SetItems(new KeyValuePair<StartingMap, string>[] { new KeyValuePair<StartingMap, string>(new StartingMap() { Name = "(No Starting Map)", Arch = string.Empty, Description = "No starting map - character will be sent to the nexus" }, "(No Starting Map)") }.Concat(gameInstance.Info.StartingMaps.Select(x => new KeyValuePair<StartingMap, string>(x, x.Name.ToTitleCase()))));
			cmbRace.SetItems(gameInstance.Info.Races.Select(x => new KeyValuePair<RaceClassInfo, string>(x.Value, x.Value.Name.ToTitleCase())));

			// Shows the starting sum of the default stats, e.g. "112 / 115" for 7 stats of 16.
			UpdateTotalPoints();
		}

		private void UdCharacter_ValueChanged(object sender, EventArgs e)
		{
			// The type checks ignore any sender that is not a stat NumericUpDown carrying a
			// StatBlock.
			if(sender is NumericUpDown nud && nud.Tag is StatBlock sb)
			{
				sb.CharStat = (int)nud.Value;
				UpdateTotalPoints();
			}
		}

		private void UpdateTotalPoints()
		{
			// Format is "spent / available". Only the player's own points count here, not race or
			// class bonuses.
			lblPoints.Text = $"{_StatBlock.Sum(x => x.CharStat)} / {gameInstance.Info.NewCharacterInfo.Points}";
		}

		private void btnCreateCharacter_Click(object sender, EventArgs e)
        {
            // Unlike the checks below, this one closes the form with Cancel instead of letting the
            // user try again.
            if(gameInstance.LoginMethod < 2)
            {
                MessageBox.Show(this, "This character creation method requires LoginMethod of 2+", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
                return;
            }

            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                MessageBox.Show(this, "Missing Name", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (cmbRace.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Please select a race", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (cmbClass.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Please select a class", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (cmbStart.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Please select a start", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

			// Spending more than the available points blocks creation. Spending fewer only asks
			// for confirmation, and Cancel is the default button.
			if(_StatBlock.Sum(x => x.CharStat) > gameInstance.Info.NewCharacterInfo.Points)
			{
                MessageBox.Show(this, "Character has used too many points", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
			if(_StatBlock.Sum(x => x.CharStat) < gameInstance.Info.NewCharacterInfo.Points)
			{
                DialogResult result = MessageBox.Show(this, "Character has unused points, continue?", "UNOFFICIAL Crossfire Windows Client", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if(result == DialogResult.Cancel)
                { 
                    return;
                }
            }

            // Each pair holds the choice name from the RaceClassInfo kept in the combo's Tag and
            // the selected option's arch. The Tag is set only when choices are loaded, and the
            // combo is cleared otherwise.
            List<KeyValuePair<string, string>> choices = new List<KeyValuePair<string, string>>();

			if (cmbRaceChoice.SelectedIndex != -1)
			{
				RaceClassChoice ch = cmbRaceChoice.GetSelectedItem<RaceClassChoice>();
				RaceClassInfo info = cmbRaceChoice.Tag as RaceClassInfo;
				choices.Add(new KeyValuePair<string, string>(info.ChoiceName, ch.ArchName));
			}

			if (cmbClassChoice.SelectedIndex != -1)
			{
				RaceClassChoice ch = cmbClassChoice.GetSelectedItem<RaceClassChoice>();
				RaceClassInfo info = cmbClassChoice.Tag as RaceClassInfo;
				choices.Add(new KeyValuePair<string, string>(info.ChoiceName, ch.ArchName));
			}

			// Sends arch names, not display names. The stats sent are the player-allocated values
			// in _StatBlock order, without race or class bonuses. The form stays open until a
			// player or failure event arrives.
			gameInstance.ClientToServer.SendCreatePlayer
			(
				txtName.Text,
				gameInstance.AccountPassword,
				cmbRace.GetSelectedItem<RaceClassInfo>().Arch,
				cmbClass.GetSelectedItem<RaceClassInfo>().Arch,
				_StatBlock.Select(x => new KeyValuePair<string, int>(x.StatName, x.CharStat)),
				cmbStart.GetSelectedItem<StartingMap>().Arch,
				choices
			);
        }

		private void cmbClass_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(cmbClass.SelectedIndex != -1)
			{
				RaceClassInfo items = cmbClass.GetSelectedItem<RaceClassInfo>();
				rtbInfo.Text = $"{items.Name.ToTitleCase()}\n===\n{items.Description}";

				foreach(StatBlock sb in _StatBlock)
				{
					RaceClassStat stat = items.Stats.FirstOrDefault(x => x.Stat == sb.Stat);
					// A stat the class does not list counts as 0. StatValue is text and is parsed
					// with int.Parse, which throws on a non-numeric value.
					sb.ClassStat = (stat == null ? 0 : int.Parse(stat.StatValue));
				}

				if(items.Choices != null && items.Choices.Count > 0)
				{
					cmbClassChoice.Enabled = true;
					cmbClassChoice.SetItems(items.Choices.Select(x => new KeyValuePair<RaceClassChoice, string>(x, x.ArchDescription.ToTitleCase())));
					cmbClassChoice.Tag = items;
				}
				else
				{
					// DataSource is cleared first because Items cannot be modified while a
					// DataSource is bound. Disabling the combo and clearing its Tag stop stale
					// choices from being sent.
					cmbClassChoice.DataSource = null;
					cmbClassChoice.Items.Clear();
					cmbClassChoice.Enabled = false;
					cmbClassChoice.Tag = null;
				}
				UpdateTotalPoints();
			}
		}

		private void cmbRace_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(cmbRace.SelectedIndex != -1)
			{
				RaceClassInfo items = cmbRace.GetSelectedItem<RaceClassInfo>();
				rtbInfo.Text = $"{items.Name.ToTitleCase()}\n===\n{items.Description}";

				foreach (StatBlock sb in _StatBlock)
				{
					RaceClassStat stat = items.Stats.FirstOrDefault(x => x.Stat == sb.Stat);
					// Same lookup as for the class: a missing stat counts as 0, and StatValue is
					// parsed as an integer.
					sb.RaceStat = (stat == null ? 0 : int.Parse(stat.StatValue));
				}

				if (items.Choices != null && items.Choices.Count > 0)
				{
					cmbRaceChoice.Enabled = true;
					cmbRaceChoice.SetItems(items.Choices.Select(x => new KeyValuePair<RaceClassChoice, string>(x, x.ArchDescription.ToTitleCase())));
					cmbRaceChoice.Tag = items;
				}
				else
				{
					cmbRaceChoice.DataSource = null;
					cmbRaceChoice.Items.Clear();
					cmbRaceChoice.Enabled = false;
					cmbRaceChoice.Tag = null;
				}
				UpdateTotalPoints();
			}
		}

		private void cmbClass_Enter(object sender, EventArgs e)
		{
			if(cmbClass.SelectedIndex != -1)
			{
				// Shows the description again when focus returns. It uses the combo's displayed,
				// title-cased text as the heading.
				rtbInfo.Text = $"{cmbClass.Text}\n===\n{cmbClass.GetSelectedItem<RaceClassInfo>().Description}";
			}
		}
		private void cmbRace_Enter(object sender, EventArgs e)
		{
			if(cmbRace.SelectedIndex != -1)
			{
				rtbInfo.Text = $"{cmbRace.Text}\n===\n{cmbRace.GetSelectedItem<RaceClassInfo>().Description}";
			}
		}
		/// <summary>
		/// The designer also wires this handler to cmbStart's Enter event, so it serves both focus
		/// and selection changes.
		/// </summary>
		private void cmbStart_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(cmbStart.SelectedIndex != -1)
			{
				rtbInfo.Text = $"{cmbStart.Text}\n===\n{cmbStart.GetSelectedItem<StartingMap>().Description}";
			}
		}

		private void cmbRaceChoice_Enter(object sender, EventArgs e)
		{
			if(cmbRaceChoice.SelectedIndex != -1)
			{
				// Shows the race's general ChoiceDescription, not a description of the selected
				// option.
				rtbInfo.Text = (cmbRaceChoice.Tag as RaceClassInfo).ChoiceDescription;
			}
		}

		private void cmbClassChoice_Enter(object sender, EventArgs e)
		{
			if (cmbClassChoice.SelectedIndex != -1)
			{
				// Uses the class's RaceClassInfo, which cmbClass_SelectedIndexChanged stored in
				// the Tag.
				rtbInfo.Text = (cmbClassChoice.Tag as RaceClassInfo).ChoiceDescription;
			}
		}
	}
}
