/*
 * Holds the client's less common options as the "Advanced" page of the "Client" group: a startup
 * notice, values for what is asked of the server, and a plugin load threshold. Several of these
 * settings are raw ints whose meanings come only from their description text. Their setters store
 * any int the user enters, and all writes go through the base UpdateSetting.
 */
namespace Crossfire.GameSettings
{
    using System.ComponentModel;

    using Common.Settings;

    [DefaultProperty( "ExtendedStats" )]
    public class GameSettingsClientAdvanced : SettingsPage
    {
        #region Properties

        public override string SettingsDefaultGroupName
        {
            get { return "Client"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "Advanced"; }
        }

        #region Display

        private bool _UnofficialNotification = true;

        /// <summary>
        /// Each property in a category passes the same name and number to SortedCategory; a new
        /// property should copy both so it joins the same group.
        /// </summary>
        [DefaultValue( true )]
        [SortedCategory( "Display", 1 )]
        [DisplayName( "Unofficial Notification" )]
        [Description( "Display unofficial notification on startup" )]
        public bool UnofficialNotification
        {
            get { return _UnofficialNotification; }
            set { UpdateSetting( ref _UnofficialNotification, value ); }
        }

        #endregion

        #region Server Setup

        /// <summary>
        /// This page opens on this property, because the class's DefaultProperty names it.
        /// </summary>
        private bool _ExtendedStats = true;

        [DefaultValue( true )]
        [SortedCategory( "Server Setup", 2 )]
        [DisplayName( "Extended Stats" )]
        [Description( "Display extended stats (base, max, race, applied)" )]
        public bool ExtendedStats
        {
            get { return _ExtendedStats; }
            set { UpdateSetting( ref _ExtendedStats, value ); }
        }

        /// <summary>
        /// The default 2 means knowledge on the description's scale, where 1 is quest and 3 is
        /// extra stats; the grid accepts numbers outside that scale.
        /// </summary>
        private int _NotificationLevel = 2;

        [DefaultValue( 2 )]
        [SortedCategory( "Server Setup", 2 )]
        [DisplayName( "Notification Level" )]
        [Description( "1 = quest, 2 = knowledge, 3 = extra stats" )]
        public int NotificationLevel
        {
            get { return _NotificationLevel; }
            set { UpdateSetting( ref _NotificationLevel, value ); }
        }

        /// <summary>
        /// The default 2 is the method the description calls new, while 0 and 1 pick the older
        /// methods.
        /// </summary>
        private int _LoginMethod = 2;

        [DefaultValue( 2 )]
        [SortedCategory( "Server Setup", 2 )]
        [DisplayName( "Login Method" )]
        [Description( "0 = old, 1 = jx, 2 = new" )]
        public int LoginMethod
        {
            get { return _LoginMethod; }
            set { UpdateSetting( ref _LoginMethod, value ); }
        }

        /// <summary>
        /// The default 2 turns monitoring on and includes spell usage; 0 turns it off, and 1 turns
        /// it on without usage.
        /// </summary>
        private int _SpellMon = 2;

        [DefaultValue( 2 )]
        [SortedCategory( "Server Setup", 2 )]
        [DisplayName( "Monitor Spells" )]
        [Description( "Monitor spell list changes: 0 = off, 1 = on, 2 = on with spell usage" )]
        public int SpellMon
        {
            get { return _SpellMon; }
            set { UpdateSetting( ref _SpellMon, value ); }
        }

        #endregion

        #region Plugins

        /// <summary>
        /// The field has no initializer, so it starts at 0, matching its DefaultValue. The
        /// description says a change takes effect only after a restart.
        /// </summary>
        private int _MinimumLoadPriority;

        [DefaultValue(0)]
        [SortedCategory("Plugins", 9)]
        [DisplayName("Minimum Load Priority")]
        [Description("Minimum priority of GameWindows. Requires restart to take effect.")]
        public int MinimumLoadPriority
        {
            get { return _MinimumLoadPriority; }
            set { UpdateSetting( ref _MinimumLoadPriority, value ); }
        }

        #endregion
        #endregion
    }
}
