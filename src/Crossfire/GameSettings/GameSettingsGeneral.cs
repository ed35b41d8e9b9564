/*
 * Defines the "Setup" general settings page, stored under the ID "general", with two boolean
 * flags. Each setter passes through UpdateSetting on the SettingsPage base. One flag shows an
 * unofficial-build notice at startup and is on by default. The other keeps the password of the
 * most recent login and is off by default.
 */
using System.ComponentModel;
using Common.Settings;

namespace Crossfire.GameSettings
{
    [DefaultProperty("UnofficialNotification")]
    public class GameSettingsGeneral : SettingsPage
    {
        public const string ID = "general";
        public override string SettingsDefaultGroupName { get { return "Setup"; } }
        public override string SettingsDefaultDisplayName { get { return "General"; } }

        private bool _UnofficialNotification = true;
        private bool _SavePlainTextPasswords = false;

        [DefaultValue(true), SortedCategory("Notifications", 2), DisplayName("Unofficial Notification")]
        [Description("Display unofficial notification on startup")]
        public bool UnofficialNotification
        {
            get { return _UnofficialNotification; }
            set { UpdateSetting(ref _UnofficialNotification, value); }
        }

        /// <summary>
        /// DefaultValue(false) matches the field initializer, so the option starts off. Per its
        /// description, leaving it off means no password is stored at all.
        /// </summary>
        [DefaultValue(false), SortedCategory("Account", 3), DisplayName("Save Passwords")]
        [Description("Saves the password of the most recent login as PLAINTEXT (otherwise don't save passwords)")]
        public bool SavePlainTextPasswords
        {
            get { return _SavePlainTextPasswords; }
            set { UpdateSetting(ref _SavePlainTextPasswords, value); }
        }
    }
}
