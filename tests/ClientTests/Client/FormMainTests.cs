/*
 * Drives FormMain, the client's main window, through start-up, its menus, its dialogs and a
 * restart, reading its controls by name. The constructor writes Settings.xml before any FormMain
 * is made, and the tests rely on FormMain reading that same file: the theme test passes only
 * because a second form sees what the first one's settings page changed. Dialogs are found with
 * OpenForm and answered through their AcceptButton or by setting DialogResult. WaitUntil covers
 * the time before each dialog appears.
 */
using System.Linq;
using System.Windows.Forms;
using Common.Settings;
using Common.WinForms;
using Crossfire.Forms;
using Crossfire.GameDialog;
using Crossfire.GameSettings;
using Crossfire.GameWindows;
using StandInServer;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace ClientTests.Client
{
    /// <summary>
    /// The main window as Program starts it, in a working directory of its own.
    /// </summary>
    public class FormMainTests : ClientTestBase
    {
        /// <summary>
        /// Kept as a field so the theory below can add connection settings to the same manager the
        /// constructor wrote to.
        /// </summary>
        private readonly SettingsManager Settings;

        public FormMainTests()
        {
            // The unofficial notice is a modal box shown at start; these tests do without it.
            Settings = new SettingsManager("Settings.xml");
            Settings.RequestSettingsPage<GameSettingsClientAdvanced>("clientadvanced").UnofficialNotification = false;
        }

        [Fact]
        public void ExportedWindowsAreLoadedAndToggleFromTheirMenuItems()
        {
            var form = new FormMain();
            form.Show();
            // At start the server chooser opens; closing it with Abort keeps the client open.
            WaitUntil(() => OpenForm<GameDialogChooseServer>() != null);
            OpenForm<GameDialogChooseServer>().DialogResult = DialogResult.Abort;

            // Only entries whose Tag is a GameWindowBase toggle a docked window. The other entries
            // in the Window and Options menus, such as those carrying settings pages, are dropped
            // here.
            var items = new[] { "tsmWindow", "tsmOptions" }
                .SelectMany(x => ((ToolStripMenuItem)form.MainMenuStrip.Items[x]).DropDownItems.OfType<ToolStripMenuItem>())
                .Where(x => x.Tag is GameWindowBase).ToList();
            // The names are sorted so the check does not depend on menu order. The exact list
            // fixes both which windows are loaded and that none of them appears twice.
            Assert.Equal(new[] { "GameWindowCharacter", "GameWindowContainer", "GameWindowCriticalMessages", "GameWindowDungeonMaster",
                "GameWindowGround", "GameWindowHotkey", "GameWindowInventory", "GameWindowInventoryAlt", "GameWindowKeybinds", "GameWindowKnowledge",
                "GameWindowMagicMap", "GameWindowMessages", "GameWindowMiniMap", "GameWindowPickup", "GameWindowQuests", "GameWindowSettings" },
                items.Select(x => ((GameWindowBase)x.Tag).Name).OrderBy(x => x));

            // Each first click must flip the window's visibility and set the check mark to match.
            // The second click must restore the starting state, so the loop leaves every window as
            // FormMain laid it out.
            foreach (var item in items)
            {
                var window = (GameWindowBase)item.Tag;
                bool visible = window.DockStateVisible;
                item.PerformClick();
                Assert.NotEqual(visible, window.DockStateVisible);
                Assert.Equal(window.DockStateVisible, item.Checked);
                item.PerformClick();
                Assert.Equal(visible, window.DockStateVisible);
            }
            form.Close();
        }

        /// <summary>
        /// "Disconnect and Quit" in the login dialog or the character chooser ends the client: the disconnect opens
        /// no server chooser over the closing main window.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DisconnectAndQuitClosesTheMainWindow(bool fromCharacterChooser)
        {
            var server = new GameServer(0);
            server.Start();
            // These settings go into the same Settings.xml the constructor wrote, and they are set
            // before FormMain reads them. The port is whatever server.Port reports after Start.
            var client = Settings.RequestSettingsPage<GameSettingsClient>("client");
            client.Host = "127.0.0.1";
            client.Port = server.Port;
            client.Username = World.AccountName;
            client.Password = World.AccountPassword;
            // The finally block stops the server even when an assertion fails, so a later test can
            // start its own.
            try
            {
                var form = new FormMain();
                form.Show();
                WaitUntil(() => OpenForm<GameDialogChooseServer>() != null);
                ((IButtonControl)OpenForm<GameDialogChooseServer>().AcceptButton).PerformClick();
                WaitUntil(() => OpenForm<GameDialogAccountLogin>() != null);
                ModalForm dialog = OpenForm<GameDialogAccountLogin>();
                // With true, the login is accepted first, using the Username and Password set
                // above, and the Abort goes to the character chooser instead.
                if (fromCharacterChooser)
                {
                    ((IButtonControl)dialog.AcceptButton).PerformClick();
                    WaitUntil(() => OpenForm<GameDialogChoosePlayer>() != null);
                    dialog = OpenForm<GameDialogChoosePlayer>();
                }

                // Abort here is Disconnect and Quit. The two asserts follow with no wait, so the
                // main window must already be disposed, and no new server chooser open, by the
                // time setting DialogResult returns.
                dialog.DialogResult = DialogResult.Abort;
                Assert.True(form.IsDisposed);
                Assert.Null(OpenForm<GameDialogChooseServer>());
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void ThemeChangedOnItsSettingsPageIsInEffectAfterARestart()
        {
            // The first form is disposed before the second is made, so only the saved setting can
            // carry the theme across.
            using (var form = new FormMain())
            {
                // The Options entries carry the pages they open in the settings window.
                var page = ((ToolStripMenuItem)form.MainMenuStrip.Items["tsmOptions"]).DropDownItems.OfType<ToolStripMenuItem>()
                    .SelectMany(x => x.Tag as SettingsPageDisplay[] ?? new SettingsPageDisplay[0])
                    .Select(x => x.SettingsPage).OfType<GameSettingsInterface>().Single();
                // Light is the theme before any change. Dark is then set on the single
                // GameSettingsInterface page the Options menu offers; Single fails the test if
                // there is none or more than one.
                Assert.IsType<VS2015LightTheme>(((DockPanel)form.Controls["dpMain"]).Theme);
                page.Theme = GameSettingsThemeWindow.Themes.Dark;
            }

            using (var form = new FormMain())
            {
                Assert.IsType<VS2015DarkTheme>(((DockPanel)form.Controls["dpMain"]).Theme);
            }
        }
    }
}
