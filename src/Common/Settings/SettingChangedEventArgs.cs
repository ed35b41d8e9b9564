using System;

namespace Common.Settings
{
    /// <summary>
    /// Raised by SettingsPage.SettingChanged for one setting.
    /// </summary>
    public class SettingChangedEventArgs : EventArgs
    {
        public string SettingName { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }

        /// <summary>
        /// True for a resync from ManuallyTriggerSettingChanged rather than a real change.
        /// </summary>
        public bool ManualTrigger { get; set; }
    }
}
