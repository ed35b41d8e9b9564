/*
 * Holds the client's account, server address and server-setup options as the "General" page of the
 * "Client" group. Account and server values are plain strings and numbers, and every write goes to
 * the base UpdateSetting with the field passed by reference. The Server Setup descriptions say
 * that changes take effect only after reconnecting. The password has no XmlIgnore, so it is stored
 * like the other settings, but it is hidden from the grid.
 */
namespace Crossfire.GameSettings
{
    using System.ComponentModel;

    using Common.Settings;
    using Common.WinForms;

    using static Crossfire.GameInstance;

    [DefaultProperty( "SavePlainTextPasswords" )]
    public class GameSettingsClient : SettingsPage
    {
        #region Properties

        public override string SettingsDefaultGroupName
        {
            get { return "Client"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "General"; }
        }

        #region Account

        /// <summary>
        /// The field has no initializer, so it starts false, matching its DefaultValue, and saving
        /// stays off until the user turns it on.
        /// </summary>
        private bool _SavePlainTextPasswords;

        [DefaultValue( false )]
        [SortedCategory( "Account", 1 )]
        [DisplayName( "Save Passwords" )]
        [Description( "Saves the password of the most recent login as PLAINTEXT (otherwise don't save passwords)" )]
        public bool SavePlainTextPasswords
        {
            get { return _SavePlainTextPasswords; }
            set { UpdateSetting( ref _SavePlainTextPasswords, value ); }
        }

        /// <summary>
        /// The account of the most recent login, filled in by the account login dialog.
        /// </summary>
        private string _Username = string.Empty;

        /// <summary>
        /// Username has no DisplayName attribute, so the grid labels it with the property name
        /// itself.
        /// </summary>
        [DefaultValue( "" )]
        [SortedCategory( "Account", 1 )]
        [Description( "Account name of the most recent login" )]
        public string Username
        {
            get { return _Username; }
            set { UpdateSetting( ref _Username, value ); }
        }

        /// <summary>
        /// Kept only while SavePlainTextPasswords is on.
        /// </summary>
        private string _Password = string.Empty;

        /// <summary>
        /// Browsable false only keeps the password out of the grid. It has no XmlIgnore, so XML
        /// serialization still writes it whenever it differs from the empty default.
        /// </summary>
        [Browsable( false )]
        [DefaultValue( "" )]
        public string Password
        {
            get { return _Password; }
            set { UpdateSetting( ref _Password, value ); }
        }

        #endregion

        #region Server

        /// <summary>
        /// The server the server chooser offers and connects to; it saves what the user enters.
        /// </summary>
        private string _Host = "127.0.0.1";

        [DefaultValue( "127.0.0.1" )]
        [SortedCategory( "Server", 3 )]
        [Description( "Host name or address of the game server" )]
        public string Host
        {
            get { return _Host; }
            set { UpdateSetting( ref _Host, value ); }
        }

        /// <summary>
        /// CSPORT also appears as an attribute argument, so it must be a compile-time constant; the
        /// initializer and the DefaultValue share it, which keeps the two in step.
        /// </summary>
        private int _Port = CrossfireCore.ServerConfig.Config.CSPORT;

        [DefaultValue( CrossfireCore.ServerConfig.Config.CSPORT )]
        [SortedCategory( "Server", 3 )]
        [Description( "Port of the game server" )]
        public int Port
        {
            get { return _Port; }
            set { UpdateSetting( ref _Port, value ); }
        }

        #endregion

        #region Server Setup

        /// <summary>
        /// This field starts at 0, the default set, and by the description 1 selects the alternate
        /// set; the setter accepts any other int as well.
        /// </summary>
        private int _FaceSet;

        [DefaultValue( 0 )]
        [SortedCategory( "Server Setup", 2 )]
        [DisplayName( "Face Set" )]
        [Description( "Changes the tileset. 0 = Default, 1 = Alternate. Changing this setting requires a reconnect to tafe effect." )]
        public int FaceSet
        {
            get { return _FaceSet; }
            set { UpdateSetting( ref _FaceSet, value ); }
        }

        private bool _Darkness = true;

        [DefaultValue( true )]
        [SortedCategory( "Server Setup", 2 )]
        [Description( "Use Darkness information. Changing this setting requires a reconnect to tafe effect." )]
        public bool Darkness
        {
            get { return _Darkness; }
            set { UpdateSetting( ref _Darkness, value ); }
        }

        /// <summary>
        /// With no initializer the field starts at the enum's zero value. DefaultValue names None,
        /// and the grid shows the members through EnumDescriptionConverter.
        /// </summary>
        private AudioSetttings _Audio;

        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(AudioSetttings.None)]
        [SortedCategory( "Server Setup", 2 )]
        [DisplayName( "Audio Settings" )]
        [Description( "Note: Audio is not currently supported. Changing this setting requires a reconnect to tafe effect." )]
        public AudioSetttings Audio
        {
            get { return _Audio; }
            set { UpdateSetting( ref _Audio, value ); }
        }

        #endregion

        #endregion
    }
}
