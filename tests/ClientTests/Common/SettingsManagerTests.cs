/*
 * Checks how SettingsManager saves, using a small SettingsPage. A manual change notice given false
 * leaves the file unwritten. A changed property is written at once, so a fresh manager on the same
 * file reads it back. A reset to the default is written as well.
 */
using System.ComponentModel;
using System.IO;
using Common.Settings;
using Xunit;

namespace ClientTests
{
    public class SettingsManagerTests
    {
        public class SettingsManagerTestPage : SettingsPage
        {
            public override string SettingsDefaultGroupName => "Test";
            public override string SettingsDefaultDisplayName => "Test";

            /// <summary>
            /// The field's starting value and its DefaultValue are both 1, the value the reset
            /// below is expected to restore.
            /// </summary>
            private int _Darkness = 1;
            [DefaultValue(1)]
            public int Darkness { get => _Darkness; set => UpdateSetting(ref _Darkness, value); }
        }

        /// <summary>
        /// Each call builds a new manager, so what it reads shows what reached the file, not what
        /// the first page holds in memory.
        /// </summary>
        private static SettingsManagerTestPage Request(string file) => new SettingsManager(file).RequestSettingsPage<SettingsManagerTestPage>("client");

        [Fact]
        public void ChangedSettingIsSavedAndReadBackByANewManager()
        {
            // A random name under the temp folder is used rather than GetTempFileName, so the file
            // does not exist yet and File.Exists can show whether anything wrote it.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                // As FormMain.SetupSettings: the startup resync must not write the file.
                SettingsManagerTestPage page = Request(file);
                page.ManuallyTriggerSettingChanged(false);
                Assert.False(File.Exists(file));

                page.Darkness = 5;
                Assert.Equal(5, Request(file).Darkness);

                // As GameWindow's layout loading: a reset to the default is saved too.
                page.ResetSettingToDefault(nameof(SettingsManagerTestPage.Darkness));
                Assert.True(page.CheckSettingIsDefault(nameof(SettingsManagerTestPage.Darkness)));
                Assert.Equal(1, Request(file).Darkness);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
