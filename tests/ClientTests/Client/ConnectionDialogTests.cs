using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.Settings;
using Common.WinForms;
using Crossfire;
using Crossfire.GameDialog;
using Crossfire.GameSettings;
using CrossfireCore.ServerInterface;
using StandInServer;
using Xunit;

namespace ClientTests.Client
{
    /// <summary>
    /// The connection dialogs opened as FormMain opens them, against the stand-in server.
    /// </summary>
    public class ConnectionDialogTests : ClientTestBase
    {
        private readonly GameServer Server = new GameServer(0);
        private readonly GameInstance Game = new GameInstance();
        private readonly SettingsManager Settings = new SettingsManager("Settings.xml");
        private readonly GameSettingsClient Client;
        /// <summary>
        /// Stays -1 until the GameInstance raises OnLogin; Connect then waits for the value 2.
        /// </summary>
        private int LoginMethod = -1;

        public ConnectionDialogTests()
        {
            Server.Start();
            Client = Settings.RequestSettingsPage<GameSettingsClient>("client");
            Client.Host = "127.0.0.1";
            Client.Port = Server.Port;
            Game.OnLogin += (s, e) => LoginMethod = e.LoginMethod;
        }

        public override void Dispose()
        {
            Game.Connection.Disconnect();
            Server.Stop();
            base.Dispose();
        }

        /// <summary>
        /// Pressing the accept button at once submits whatever the settings already hold, so the
        /// dialog acts without typing. A dialog with no accept button is only shown. The getter
        /// reads the captured result, which the ShowDialog callback sets.
        /// </summary>
        private Func<DialogResult?> Open(GameDialogBase dialog)
        {
            DialogResult? result = null;
            dialog.gameInstance = Game;
            dialog.settingsManager = Settings;
            dialog.ShowDialog(null, rc => result = rc);
            ((IButtonControl)dialog.AcceptButton)?.PerformClick();
            return () => result;
        }

        private void Connect()
        {
            var chooser = Open(new GameDialogChooseServer());
            // Both conditions are needed: the chooser closing with OK and the login method the
            // server announces.
            WaitUntil(() => chooser() == DialogResult.OK && LoginMethod == 2);
        }

        [Fact]
        public void ConnectLogInAndPlayACharacter()
        {
            Connect();
            Assert.Equal(ConnectionStatuses.Connected, Game.Connection.ConnectionStatus);

            // FormMain opens the character chooser on the first entry of the account's list.
            var chooser = new GameDialogChoosePlayer() { gameInstance = Game };
            Client.Username = World.AccountName;
            Client.Password = World.AccountPassword;
            var login = Open(new GameDialogAccountLogin());
            WaitUntil(() => login() == DialogResult.OK);
            Assert.Equal(World.AccountPassword, Game.AccountPassword);
            // After a successful login the password is kept on the GameInstance and cleared from
            // the saved settings.
            Assert.Equal(string.Empty, Client.Password);

            var played = Open(chooser);
            var list = (ListBox)chooser.Controls["lbPlayerList"];
            WaitUntil(() => list.Items.Count == 2);
            // What a click or Return on the first row does.
            typeof(GameDialogChoosePlayer).GetMethod("SelectPlayer", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chooser, new object[] { 0 });
            WaitUntil(() => played() == DialogResult.OK);
            Assert.True(Game.ValidPlayer);
            Assert.Equal("Hero", Game.PlayerManager.Player.Name);
        }

        [Fact]
        public void CharacterCreatedFromAChosenRaceAndClassIsAddedToTheAccount()
        {
            Connect();
            Client.Username = World.AccountName;
            Client.Password = World.AccountPassword;
            var login = Open(new GameDialogAccountLogin());
            WaitUntil(() => login() == DialogResult.OK);
            // The create dialog fills its fields from Game.Info. The test therefore waits for the
            // new-character info, the starting maps, more than one race and a name on every race
            // and class before opening it.
            WaitUntil(() => Game.Info.NewCharacterInfo != null && Game.Info.StartingMaps.Count > 0
                && Game.Info.Races.Count > 1 && Game.Info.Races.Values.Concat(Game.Info.Classes.Values).All(x => x.Name != null));

            var dialog = new GameDialogCreatePlayer();
            var created = Open(dialog);
            dialog.Controls["txtName"].Text = "Newcomer";
            var race = (ComboBox)dialog.Controls["cmbRace"];
            var cls = (ComboBox)dialog.Controls["cmbClass"];
            // The last entry of each box is taken, and the checks compare against the selected
            // item's Arch, so no particular list order is assumed.
            race.SelectedIndex = race.Items.Count - 1;
            cls.SelectedIndex = cls.Items.Count - 1;
            ((Button)dialog.Controls["btnCreateCharacter"]).PerformClick();

            WaitUntil(() => created() == DialogResult.OK);
            // The server's own account list is read, and the new character is expected at its end.
            var character = Server.World.AccountCharacters[World.AccountName].Last();
            Assert.Equal("Newcomer", character.Name);
            Assert.Equal(race.GetSelectedItem<ReplyInfo.RaceClassInfo>().Arch, character.Race);
            Assert.Equal(cls.GetSelectedItem<ReplyInfo.RaceClassInfo>().Arch, character.Class);
        }

        [Fact]
        public void WrongPasswordShowsTheFailureAndLetsTheUserTryAgain()
        {
            Connect();
            Client.Username = World.AccountName;
            Client.Password = "wrong";
            var dialog = new GameDialogAccountLogin();
            var login = Open(dialog);

            // The message box closer in ClientTestBase records and closes the failure box. The
            // login getter stays null, so the dialog is still open for a second try.
            WaitUntil(() => MessageBoxes.Count == 1);
            Assert.StartsWith("Failure: accountlogin", MessageBoxes[0]);
            Assert.Null(login());

            // Typing the right password and accepting again must succeed on the same connection.
            dialog.Controls["txtPassword"].Text = World.AccountPassword;
            ((IButtonControl)dialog.AcceptButton).PerformClick();
            WaitUntil(() => login() == DialogResult.OK);
        }

        [Fact]
        public void RefusedConnectionShowsTheErrorAndKeepsTheChooserOpen()
        {
            // Stopping the server first makes the connection attempt fail. The chooser must stay
            // without a result, show no status dialog, and leave the connection Disconnected.
            Server.Stop();
            var chooser = Open(new GameDialogChooseServer());

            WaitUntil(() => MessageBoxes.Count == 1);
            Assert.False(string.IsNullOrWhiteSpace(MessageBoxes[0]));
            Assert.Null(chooser());
            Assert.Null(OpenForm<GameDialogStatus>());
            Assert.Equal(ConnectionStatuses.Disconnected, Game.Connection.ConnectionStatus);
        }
    }
}
