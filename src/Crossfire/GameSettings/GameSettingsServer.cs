/*
 * Holds the general server options (face set, darkness and audio mode) for a settings page in the
 * Server Setup group. Each property returns its private field and sends writes through the base
 * UpdateSetting with a ref to that field. Per the descriptions, a change only applies after
 * reconnecting.
 */
using Common.Settings;
using Common.WinForms;
using System.ComponentModel;

namespace Crossfire.GameSettings
{
	public class GameSettingsServer : SettingsPage
	{
		/// <summary>
		/// Identifier string for this page; the advanced page uses "serveradvanced" instead.
		/// </summary>
		public const string ID = "server";

		public override string SettingsDefaultGroupName => "Server Setup";
		public override string SettingsDefaultDisplayName => "General";

		/// <summary>
		/// Each initializer must match its property's DefaultValue attribute, because tools compare
		/// values against the attribute, not the field.
		/// </summary>
		private bool _Darkness = true;
		private int _FaceSet;
		private GameInstance.AudioSetttings _Audio;

		[DefaultValue(0)]
		[SortedCategory("Server Options", 2)]
		[DisplayName("Face Set")]
		[Description("Changes the tileset. 0 = Default, 1 = Alternate. Changing this setting requires a reconnect to take effect.")]
		public int FaceSet
		{
			get { return _FaceSet; }
			set { UpdateSetting(ref _FaceSet, value); }
		}

		[DefaultValue(true)]
		[SortedCategory("Server Options", 2)]
		[Description("Use Darkness information. Changing this setting requires a reconnect to take effect.")]
		public bool Darkness
		{
			get { return _Darkness; }
			set { UpdateSetting(ref _Darkness, value); }
		}

		[DefaultValue(GameInstance.AudioSetttings.None)]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		[SortedCategory("Server Options", 2)]
		[DisplayName("Audio Settings")]
		[Description("Note: Audio is not currently supported. Changing this setting requires a reconnect to take effect.")]
		public GameInstance.AudioSetttings Audio
		{
			get { return _Audio; }
			set { UpdateSetting(ref _Audio, value); }	
		}
	}
}
