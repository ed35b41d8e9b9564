/*
 * Base for tests that need a client already playing. The constructor starts the GameServer, writes
 * the connection and advanced settings, builds FormMain, and walks it through each dialog it opens
 * until GameInstance reports a valid player. Derived tests then read the game through Game and the
 * loaded windows through Window. Dispose undoes the setup in reverse order: it disconnects, stops
 * the server and disposes the form.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.Settings;
using Crossfire;
using Crossfire.Forms;
using Crossfire.GameDialog;
using Crossfire.GameSettings;
using Crossfire.GameWindows;
using StandInServer;

namespace ClientTests.Client
{
    /// <summary>
    /// The main window as Program starts it, pointed at the stand-in server through its settings, and taken through
    /// the server chooser, the account login and the character chooser until it plays Hero.
    /// </summary>
    public abstract class PlayingClientTestBase : ClientTestBase
    {
        protected readonly GameServer Server = new GameServer(0);
        protected readonly FormMain Form;
        protected readonly GameInstance Game;

        /// <summary>
        /// minimumLoadPriority is written into the advanced settings before FormMain exists, so
        /// each derived class can choose its own value.
        /// </summary>
        protected PlayingClientTestBase(int minimumLoadPriority = 0)
        {
            Server.Start();
            var settings = new SettingsManager("Settings.xml");
            var client = settings.RequestSettingsPage<GameSettingsClient>("client");
            client.Host = "127.0.0.1";
            client.Port = Server.Port;
            client.Username = World.AccountName;
            client.Password = World.AccountPassword;
            var advanced = settings.RequestSettingsPage<GameSettingsClientAdvanced>("clientadvanced");
            advanced.UnofficialNotification = false;
            advanced.MinimumLoadPriority = minimumLoadPriority;

            Form = new FormMain();
            // gameInstance is a private field of FormMain. It is read by reflection right after
            // construction, so the tests hold the very instance the form plays with.
            Game = (GameInstance)typeof(FormMain).GetField("gameInstance", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
            Form.Show();
            Accept<GameDialogChooseServer>();
            Accept<GameDialogAccountLogin>();
            // Waits until the chooser exists and its list holds two rows before the first one is
            // chosen.
            WaitUntil(() => OpenForm<GameDialogChoosePlayer>()?.Controls["lbPlayerList"] is ListBox list && list.Items.Count == 2);
            // What a click or Return on the first row does.
            typeof(GameDialogChoosePlayer).GetMethod("SelectPlayer", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(OpenForm<GameDialogChoosePlayer>(), new object[] { 0 });
            // Playing has started once GameInstance has a valid player and the chooser has closed
            // itself.
            WaitUntil(() => Game.ValidPlayer && OpenForm<GameDialogChoosePlayer>() == null);
        }

        /// <summary>
        /// Waits for a dialog of type T to open, then clicks its AcceptButton.
        /// </summary>
        private void Accept<T>() where T : Form
        {
            WaitUntil(() => OpenForm<T>() != null);
            ((IButtonControl)OpenForm<T>().AcceptButton).PerformClick();
        }

        /// <summary>
        /// The window of that type FormMain loaded.
        /// </summary>
        protected T Window<T>() where T : GameWindowBase => Application.OpenForms.OfType<T>().FirstOrDefault()
            ?? ((ToolStripMenuItem)Form.MainMenuStrip.Items["tsmWindow"]).DropDownItems.OfType<ToolStripMenuItem>()
                .Concat(((ToolStripMenuItem)Form.MainMenuStrip.Items["tsmOptions"]).DropDownItems.OfType<ToolStripMenuItem>())
                .Select(x => x.Tag).OfType<T>().FirstOrDefault();

        public override void Dispose()
        {
            Game.Connection.Disconnect();
            Server.Stop();
            Form.Dispose();
            base.Dispose();
        }
    }
}
