/*
 * Mirrors the server's pickup bitmask in a docked options window and sends user edits back. Server
 * pickup events overwrite the stored mask and repaint every box and ratio button; user clicks edit
 * the same stored mask and send it with SendPickup. The inhibitSendFlags field stops those
 * repaints from being echoed to the server as user edits. The two dictionaries map each control to
 * its bits, so the server handler and the shared click handler treat every category box alike.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Common.WinForms;

using Crossfire.Properties;

using static CrossfireCore.ServerInterface.MessageHandler;

namespace Crossfire.GameWindows.Pickup
{
	[Export(typeof(GameWindowBase))]
	public partial class GameWindowPickup : GameWindowBase
	{
		public GameWindowPickup()
		{
			InitializeComponent();
			// Built after InitializeComponent because the controls must exist. chkNothing is left
			// out and has its own handler.
			CheckBoxes = new Dictionary<CheckBox, PickupFlags>
			{
				{ chkInhibit, PickupFlags.Inhibit },
				{ chkStop, PickupFlags.Stop },

				{ chkFood, PickupFlags.Food },
				{ chkDrink, PickupFlags.Drink },
				{ chkValuables, PickupFlags.Valuables },

				{ chkBow, PickupFlags.Bow },
				{ chkArrow, PickupFlags.Arrow },
				{ chkHelmet, PickupFlags.Helmet },
				{ chkShield, PickupFlags.Shield },
				{ chkArmour, PickupFlags.Armour },
				{ chkBoots, PickupFlags.Boots },
				{ chkGloves, PickupFlags.Gloves },
				{ chkCloaks, PickupFlags.Cloaks },
				{ chkKeys, PickupFlags.Keys },

				{ chkMissileWeapons, PickupFlags.MissileWeapons },
				{ chkMeleeWeapons, PickupFlags.MeleeWeapons },
				{ chkMagical, PickupFlags.Magical },
				{ chkPotion, PickupFlags.Potion },
				{ chkSpellbook, PickupFlags.Spellbook },
				{ chkSkillscroll, PickupFlags.Skillscroll },
				{ chkReadables, PickupFlags.Readables },
				{ chkMagicDevice, PickupFlags.MagicDevice },
				{ chkNotCursed, PickupFlags.NotCursed },

				{ chkJewels, PickupFlags.Jewels },
				{ chkFlesh, PickupFlags.Flesh },
				{ chkContainer, PickupFlags.Container },
			};

			// rbRatioOff maps to Nothing (0), so choosing it only clears the ratio bits.
			RadioButtons = new Dictionary<RadioButton, PickupFlags>
			{
				{ rbRatioOff, PickupFlags.Nothing },
				{ rbRatio5, PickupFlags.Ratio5 },
				{ rbRatio10, PickupFlags.Ratio10 },
				{ rbRatio15, PickupFlags.Ratio15 },
				{ rbRatio20, PickupFlags.Ratio20 },
				{ rbRatio25, PickupFlags.Ratio25 },
				{ rbRatio30, PickupFlags.Ratio30 },
				{ rbRatio35, PickupFlags.Ratio35 },
				{ rbRatio40, PickupFlags.Ratio40 },
				{ rbRatio45, PickupFlags.Ratio45 },
				{ rbRatio50, PickupFlags.Ratio50 },
			};
		}

		/// <summary>
		/// The low four bits hold the ratio as a number from 1 to 10, not as independent bits. For
		/// example 0x3 is Ratio15 and 0x6 is Ratio30. Category flags use bits 4 to 27, and the
		/// control flags use the top four bits.
		/// </summary>
		[Flags]
		public enum PickupFlags : uint
		{
			Nothing = 0x00000000,
			Debug = 0x10000000,
			Inhibit = 0x20000000,
			Stop = 0x40000000,
			NewMode = 0x80000000,
			RatioMask = 0x0000000F,
			Ratio5 = 0x00000001,
			Ratio10 = 0x00000002,
			Ratio15 = 0x00000003,
			Ratio20 = 0x00000004,
			Ratio25 = 0x00000005,
			Ratio30 = 0x00000006,
			Ratio35 = 0x00000007,
			Ratio40 = 0x00000008,
			Ratio45 = 0x00000009,
			Ratio50 = 0x0000000A,
			Food = 0x00000010,
			Drink = 0x00000020,
			Valuables = 0x00000040,
			Bow = 0x00000080,
			Arrow = 0x00000100,
			Helmet = 0x00000200,
			Shield = 0x00000400,
			Armour = 0x00000800,
			Boots = 0x00001000,
			Gloves = 0x00002000,
			Cloaks = 0x00004000,
			Keys = 0x00008000,
			MissileWeapons = 0x00010000,
			MeleeWeapons = 0x00020000,
			Magical = 0x00040000,
			Potion = 0x00080000,
			Spellbook = 0x00100000,
			Skillscroll = 0x00200000,
			Readables = 0x00400000,
			MagicDevice = 0x00800000,
			NotCursed = 0x01000000,
			Jewels = 0x02000000,
			Flesh = 0x04000000,
			Container = 0x08000000,
		}

		/// <summary>
		/// The current mask, shared by the server handler and every user handler. Each user edit
		/// starts from it.
		/// </summary>
		private PickupFlags _PickupFlags = PickupFlags.Nothing;
		private bool inhibitSendFlags = false;

		private Dictionary<CheckBox, PickupFlags> CheckBoxes;
		private Dictionary<RadioButton, PickupFlags> RadioButtons;

		protected override void HookGameInstance(GameInstance gameInstance)
		{
			gameInstance.ServerToClient.Pickup += ServerToClient_Pickup;
		}
		protected override void UnhookGameInstance(GameInstance gameInstance)
		{
			gameInstance.ServerToClient.Pickup -= ServerToClient_Pickup;
		}

		public override Image ToolMenuImage =>
			Resources.ColumnOption_16x;

		public override MenuDisplayLocations MenuDisplayLocation =>
			MenuDisplayLocations.Options;

		protected override void ClearGameWindow(ClearTypeFlags ClearTypes)
		{
			_PickupFlags = PickupFlags.Nothing;

			// Unchecking the controls here would otherwise raise CheckedChanged and send pickup
			// commands while the window is being cleared.
			inhibitSendFlags = true;
			chkNothing.UIThread(() =>
			{
				chkNothing.Checked = false;
				RadioButtons.Keys.ToList().ForEach(x => x.Checked = false);
				CheckBoxes.Keys.ToList().ForEach(x => x.Checked = false);
			});
			inhibitSendFlags = false;
		}

		private void ServerToClient_Pickup(object sender, PickupEventArgs e)
		{
			// The server's value replaces local state entirely; nothing is merged.
			_PickupFlags = (PickupFlags)e.Flags;

			// Suppresses the CheckedChanged handlers so that repainting the controls from the
			// server's mask is not sent back as a user change.
			inhibitSendFlags = true;
			if (_PickupFlags == PickupFlags.Nothing)
			{
				// Pickup nothing
				chkNothing.UIThread(() =>
				{
					chkNothing.Checked = true;
					RadioButtons.Keys.ToList().ForEach(x => x.Checked = false);
					CheckBoxes.Keys.ToList().ForEach(x => x.Checked = false);
				});
			}
			else
			{
				chkNothing.UIThread(() => chkNothing.Checked = false);

				// Check checked checkboxes
				foreach (var kv in CheckBoxes)
					kv.Key.UIThread(() => kv.Key.Checked = _PickupFlags.HasFlag(kv.Value));

				// Check radio buttons for ratio
				foreach (var kv in RadioButtons)
					kv.Key.UIThread(() => kv.Key.Checked = (_PickupFlags & PickupFlags.RatioMask) == kv.Value);

				// Clear known bits from PickupFlags and see if we have any mystery
				// bits set.
				var mysteryBits = _PickupFlags;
				// GetValues also returns Nothing and RatioMask. Clearing Nothing changes nothing,
				// and RatioMask removes any low ratio nibble. For example 0x80000013 (NewMode,
				// Food, Ratio15) ends at 0, so no warning is logged.
				foreach (PickupFlags bit in Enum.GetValues(typeof(PickupFlags)))
				{
					if (mysteryBits.HasFlag(bit))
						mysteryBits = mysteryBits & ~bit;
				}
				if (mysteryBits != PickupFlags.Nothing)
					gameInstance.Logger.Warning("Pickup: unknown flags {0:X}", mysteryBits);
			}
			inhibitSendFlags = false;
		}

		private void chkNothing_CheckedChanged(object sender, EventArgs e)
		{
			if (inhibitSendFlags) return;

			// Unchecking this box by hand is refused. It is cleared only through the server
			// handler or ClearGameWindow.
			if (!chkNothing.Checked)
			{
				chkNothing.Checked = true;
				return;
			}

			_PickupFlags = PickupFlags.Nothing;
			gameInstance.UserCommandManager.SendPickup((uint)_PickupFlags);
		}

		private void Chkbox_CheckedChanged(object sender, EventArgs e)
		{
			if (inhibitSendFlags) return;

			var chk = sender as CheckBox;
			var bits = CheckBoxes[chk];

			// Checking sets NewMode with the category. Unchecking keeps NewMode.
			if (chk.Checked)
				_PickupFlags |= bits | PickupFlags.NewMode;
			else
				_PickupFlags = _PickupFlags & ~bits;

			// For example, with only Food set (0x80000010), unchecking Food leaves 0x80000000,
			// which is sent as 0 instead.
			if (_PickupFlags == PickupFlags.NewMode)
				_PickupFlags = PickupFlags.Nothing;

			gameInstance.UserCommandManager.SendPickup((uint)_PickupFlags);
		}

		private void rbRatio_CheckedChanged(object sender, EventArgs e)
		{
			if (inhibitSendFlags) return;

			var rb = sender as RadioButton;
			// Both the old and new radio button raise CheckedChanged. Only the newly checked one
			// sends, so there is one command per ratio change.
			if (!rb.Checked) return;

			// The mask below keeps every named flag except the ratio nibble. For example
			// 0x80000013 becomes 0x80000010, and picking rbRatio30 then gives 0x80000016.
			var bits = RadioButtons[rb];

			// Clear the ratio bits
			_PickupFlags = _PickupFlags & (PickupFlags.Debug | PickupFlags.Inhibit |
				PickupFlags.Stop | PickupFlags.NewMode | PickupFlags.Food |
				PickupFlags.Drink | PickupFlags.Valuables | PickupFlags.Bow |
				PickupFlags.Arrow | PickupFlags.Helmet | PickupFlags.Shield |
				PickupFlags.Armour | PickupFlags.Boots | PickupFlags.Gloves |
				PickupFlags.Cloaks | PickupFlags.Keys | PickupFlags.MissileWeapons |
				PickupFlags.MeleeWeapons | PickupFlags.Magical | PickupFlags.Potion |
				PickupFlags.Spellbook | PickupFlags.Skillscroll | PickupFlags.Readables |
				PickupFlags.MagicDevice | PickupFlags.NotCursed | PickupFlags.Jewels |
				PickupFlags.Flesh | PickupFlags.Container);

			if (rb.Checked)
				_PickupFlags |= bits | PickupFlags.NewMode;

			// Picking Off with nothing else selected collapses to 0, the same rule the checkbox
			// handler applies.
			if (_PickupFlags == PickupFlags.NewMode)
				_PickupFlags = PickupFlags.Nothing;

			gameInstance.UserCommandManager.SendPickup((uint)_PickupFlags);
		}

		private void bindPickupOptionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Sends the current stored mask as an unsigned number, so the command reflects
			// whatever was last received or sent.
			gameInstance.UserCommandManager.SendUserCommand("bind pickup {0}",
				(uint)_PickupFlags);
		}
	}
}
