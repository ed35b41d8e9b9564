using System.ComponentModel;
using Common.Settings;

namespace Crossfire.GameSettings
{
    /// <summary>
    /// Settings that control game commands
    /// </summary>
    [DefaultProperty( nameof( DisplayCommands ) )]
    public class GameSettingsCommands : SettingsPage
	{
        /// <summary>
        /// Unique identifier for this settings page type
        /// </summary>
        public const string ID = "commands";

        /// <summary>
        /// The suggested or default menu group
        /// </summary>
        public override string SettingsDefaultGroupName => "Setup";

		/// <summary>
		/// The suggested or default menu item
		/// </summary>
		public override string SettingsDefaultDisplayName => "Commands";



		#region DisplayCommands

		/// <summary>
		/// On by default, so sent commands show in the message window until turned off.
		/// </summary>
		private bool _DisplayCommands = true;

        /// <summary>
        /// Gets or sets whether to display command messages sent to the server by buttons and menus in the message window
        /// </summary>
        [DefaultValue( true )]
		[SortedCategory( "Commands", 1 )]
		[DisplayName( "Display Commands" )]
		[Description( "Display command messages sent to server by buttons and menus in the message window" )]
		public bool DisplayCommands
		{
			get
			{
				return this._DisplayCommands;
			}
			set
			{
				// UpdateSetting stores the value through the base settings page, not by a plain
				// field write.
				this.UpdateSetting( ref this._DisplayCommands, value );
			}
		}

		#endregion DisplayCommands
		#region OnChoosePlayer

		/// <summary>
		/// An empty string means no commands are run after choosing a player.
		/// </summary>
		private string _OnChoosePlayer = "";

		/// <summary>
		/// Gets or sets a list of commands to run after choosing a player
		/// </summary>
		[DefaultValue( "" )]
        [SortedCategory( "Events", 2 )]
        [DisplayName( "On Choose Player" )]
		[Description( "List of commands to run after choosing a player. Use ; to delimit commands." )]
		public string OnChoosePlayer
		{
			get
			{
				return this._OnChoosePlayer;
			}
			set
			{
				this.UpdateSetting( ref this._OnChoosePlayer, value );
			}
		}

		#endregion OnChoosePlayer
		#region OnNewMap

		/// <summary>
		/// An empty string means nothing runs when the server sends a new map.
		/// </summary>
		private string _OnNewMap = "";

		/// <summary>
		/// Gets or sets a list of commands to run after the server sends a new map
		/// </summary>
		[DefaultValue( "" )]
        [SortedCategory( "Events", 2 )]
        [DisplayName( "On New Map" )]
		[Description( "List of commands to run when the server sends a new map. Use ; to delimit commands." )]
		public string OnNewMap
		{
			get
			{
				return this._OnNewMap;
			}
			set
			{
				this.UpdateSetting( ref this._OnNewMap, value );
			}
		}

		#endregion OnNewMap
	}
}
