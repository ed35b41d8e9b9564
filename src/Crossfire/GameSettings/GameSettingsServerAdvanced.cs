/*
 * Holds advanced server options for the Server Setup group: the stats and notification requests,
 * the login method, spell monitoring, the client identification string and the protocol version
 * overrides. Like the general page, every property reads its backing field and writes through
 * UpdateSetting. The attributes put the first five properties under one category and the three
 * protocol properties under another.
 */
using Common.Settings;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Crossfire.GameSettings
{
	/// <summary>
	/// Makes ExtendedStats the property a property grid selects first.
	/// </summary>
	[DefaultProperty("ExtendedStats")]
	public class GameSettingsServerAdvanced : SettingsPage
	{
		public const string ID = "serveradvanced";
		public override string SettingsDefaultGroupName => "Server Setup";
		public override string SettingsDefaultDisplayName => "Advanced";

		/// <summary>
		/// These initializers are the real starting values. Each must equal the DefaultValue
		/// attribute on its property, or the untouched default will show up as a changed value.
		/// </summary>
		private bool _ExtendedStats = true;
		private int _NotificationLevel = 3;
		private int _LoginMethod = 2;
		private string _ClientVersionString = "Crossfire DockWindow Client";
		private int _SpellMon = 2;
		private int _ClientProtocolVersion = 1023;
		private int _ServerProtocolVersion = 1029;
		private bool _DisconnectOnProtocolMismatch = true;

		[DefaultValue(true)]
		[SortedCategory("Advanced Server Options", 2)]
		[DisplayName("Extended Stats")]
		[Description("Request extended stats (base, max, race, applied)")]
		public bool ExtendedStats
		{
			get { return _ExtendedStats; }
			set { UpdateSetting(ref _ExtendedStats, value); }
		}

		[DefaultValue(3)]
		[SortedCategory("Advanced Server Options", 2)]
		[DisplayName("Notification Level")]
		[Description("1 = quest, 2 = knowledge, 3 = extra stats and character status flags")]
		public int NotificationLevel
		{
			get { return _NotificationLevel; }
			set { UpdateSetting(ref _NotificationLevel, value); }
		}

		/// <summary>
		/// Stored as a plain int, and nothing here limits it to the three listed codes, so any int
		/// is accepted and kept.
		/// </summary>
		[DefaultValue(2)]
		[SortedCategory("Advanced Server Options", 2)]
		[DisplayName("Login Method")]
		[Description("0 = old, 1 = jx, 2 = new")]
		public int LoginMethod
		{
			get { return _LoginMethod; }
			set { UpdateSetting(ref _LoginMethod, value); }
		}

		[DefaultValue("Crossfire DockWindow Client")]
		[SortedCategory("Advanced Server Options", 2)]
		[DisplayName("Client Version String")]
		[Description("Client Version to send to the server, for identification purposes")]
		public string ClientVersionString
		{
			get { return _ClientVersionString; }
			// A null or empty string goes to UpdateSetting unchanged, because no validation
			// happens here.
			set { UpdateSetting(ref _ClientVersionString, value); }
		}

		[DefaultValue(2)]
		[SortedCategory("Advanced Server Options", 2)]
		[DisplayName("Monitor Spells")]
		[Description("Monitor spell list changes: 0 = off, 1 = on, 2 = on with spell usage")]
		public int SpellMon
		{
			// Same int-only storage as LoginMethod, so values outside 0 to 2 are kept as given.
			get { return _SpellMon; }
			set { UpdateSetting(ref _SpellMon, value); }
		}

		/// <summary>
		/// Set independently of ServerProtocolVersion, since nothing here relates the two, so any
		/// pair of ints is accepted.
		/// </summary>
		[DefaultValue(1023)]
		[SortedCategory("Protocol Versions", 4)]
		[DisplayName("Client Protocol Version")]
		[Description("Overrides the protocol version number the client understands. Should be equal to (or above) what the server requires. Note this does not change the actual protocol.")]
		public int ClientProtocolVersion
		{
			get { return _ClientProtocolVersion; }
			set { UpdateSetting(ref _ClientProtocolVersion, value); }
		}

		[DefaultValue(1029)]
		[SortedCategory("Protocol Versions", 4)]
		[DisplayName("Server Protocol Version")]
		[Description("Overrides the protocol version number the client sends. Should be equal to (or below) what the server understands. Note this does not change the actual protocol.")]
		public int ServerProtocolVersion
		{
			get { return _ServerProtocolVersion; }
			set { UpdateSetting(ref _ServerProtocolVersion, value); }
		}

		[DefaultValue(true)]
		[SortedCategory("Protocol Versions", 4)]
		[DisplayName("Disconnect on protocol mismatch")]
		[Description("If the protocol versions would cause issues with playing, disconnect")]
		public bool DisconnectOnProtocolMismatch
		{
			get { return _DisconnectOnProtocolMismatch; }
			set { UpdateSetting(ref _DisconnectOnProtocolMismatch, value); }
		}
	}
}
