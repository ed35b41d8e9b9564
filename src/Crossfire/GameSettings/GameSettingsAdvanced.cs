/*
 * Defines the "Advanced Options" settings page, stored under the ID "advanced", with one integer:
 * the minimum load priority for game windows. The setter passes through UpdateSetting on the
 * SettingsPage base. The property's own text says a change only applies after a restart.
 */
using Common.Settings;
using System.ComponentModel;

namespace Crossfire.GameSettings
{
    [DefaultProperty("MinimumLoadPriority")]
    public class GameSettingsAdvanced : SettingsPage
    {
        public const string ID = "advanced";
        public override string SettingsDefaultGroupName { get { return "Advanced Options"; } }
        public override string SettingsDefaultDisplayName { get { return "General"; } }

        private int _MinimumLoadPriority = 0;

        [DefaultValue(0), SortedCategory("Plugins", 9), DisplayName("Minimum Load Priority")]
        [Description("Minimum priority of GameWindows. Requires restart to take effect.")]
        public int MinimumLoadPriority
        {
            get { return _MinimumLoadPriority; }
            set { UpdateSetting(ref _MinimumLoadPriority, value); }
        }
    }
}
