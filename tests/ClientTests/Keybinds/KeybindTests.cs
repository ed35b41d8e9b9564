/*
 * Exercises FormMain's key handling while Hero plays. Key presses reach its private ProcessCmdKey,
 * OnKeyDown and OnKeyUp by reflection, and every command the user command manager raises is
 * collected in Sent. Bindings are added straight to the global store, and hotkeys are set through
 * the settings manager. The bind command's editor dialog is answered by a timer. One fact starts a
 * second GameInstance to check that saved bindings load again: global ones at once, and character
 * ones once the character plays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.Settings;
using Crossfire;
using Crossfire.Forms;
using Crossfire.GameWindows.Hotkey;
using Crossfire.GameWindows.Keybinds;
using Crossfire.GameWindows.Messages;
using Crossfire.Keybinding;
using ClientTests.Client;
using StandInServer;
using Xunit;

namespace ClientTests.Keybinds
{
    /// <summary>
    /// Keys, bindings and hotkeys of the client playing Hero; every command the client sends is listed in Sent.
    /// </summary>
    public class KeybindTests : PlayingClientTestBase
    {
        private readonly List<string> Sent = new List<string>();
        private readonly List<KeyBind> Global;

        public KeybindTests()
        {
            // Trim drops the trailing space from commands without parameters, so "north" compares
            // as written.
            Game.UserCommandManager.OnUserCommand += (s, e) => Sent.Add((e.Command + " " + e.CommandParameters).Trim());
            Global = Game.KeybindManager.BindingStore[KeybindManager.KeybindLocations.Global].KeyBindings;
        }

        /// <summary>
        /// A key as the form gets it; keypad keys with NumLock off come without the extended-key flag (bit 24).
        /// </summary>
        private void Press(Keys keys, bool extended = true)
        {
            // 0x100 is WM_KEYDOWN. The wParam carries only the key code without modifiers, and the
            // lParam a repeat count of 1.
            var msg = Message.Create(Form.Handle, 0x100, (IntPtr)(int)(keys & Keys.KeyCode), (IntPtr)(extended ? 1 << 24 : 1));
            typeof(FormMain).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { msg, keys });
        }

        [Fact]
        public void BoundKeySendsItsCommandAndItsRepeatIsDroppedUntilComc()
        {
            var completed = new List<ushort>();
            // CompletedCommand may be raised off the test thread, so the list is locked both where
            // it is written and where it is read.
            Game.ServerToClient.CompletedCommand += (s, e) => { lock (completed) completed.Add(e.Packet); };
            Global.Add(new KeyBind() { Key = Keys.NumPad8, Command = "north" });
            Global.Add(new KeyBind() { Key = Keys.F6, Command = "say other" });
            int top = Game.MapManager.MapObject.MinY;

            // While the comc handling waits, the repeated key is dropped and another key is still sent.
            lock (typeof(Crossfire.Managers.UserCommandManager).GetField("_PendingCommands", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game.UserCommandManager))
            {
                Press(Keys.NumPad8);
                Press(Keys.NumPad8);
                Press(Keys.F6);
            }
            // Both comc replies are handled once the lock is released. Only after that does
            // NumPad8 send north again.
            WaitUntil(() => { lock (completed) return completed.Count == 2; });
            Press(Keys.NumPad8);

            // The dropped repeat never appears in Sent, which holds three commands with north
            // twice.
            Assert.Equal(new[] { "north", "say other", "north" }, Sent);
            // The stand-in moves Hero north twice; the map follows.
            WaitUntil(() => Game.MapManager.MapObject.MinY == top - 2);
        }

        [Fact]
        public void KeypadWithNumLockOffModifiersAndEditModeBindings()
        {
            Global.Add(new KeyBind() { Key = Keys.NumPad8, Modifier = ModifierBinding.ModifierKeys.Fire, Command = "fire 1" });
            Global.Add(new KeyBind() { Key = Keys.Up, Command = "say up" });
            Global.Add(new KeyBind() { Key = Keys.F5, EditMode = true, Command = "say hi" });
            var modifiers = Game.KeybindManager.BindingStore[KeybindManager.KeybindLocations.Global].ModifierBindings;
            modifiers.Add(new ModifierBinding(ModifierBinding.ModifierKeys.Run, ModifierBinding.KeypressTypes.Down, "run 3"));
            modifiers.Add(new ModifierBinding(ModifierBinding.ModifierKeys.Run, ModifierBinding.KeypressTypes.Up, "run_stop"));

            // Up without the extended flag counts as keypad 8 and runs the NumPad8 fire binding.
            // The extended Up is the arrow key and runs its own binding.
            Press(Keys.Up, extended: false);
            Press(Keys.Up);
            // Ctrl down comes with the Control flag, its release without.
            typeof(FormMain).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { new KeyEventArgs(Keys.ControlKey | Keys.Control) });
            typeof(FormMain).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { new KeyEventArgs(Keys.ControlKey) });
            // F5 is an edit-mode binding. It fills the command box instead of being sent, so it is
            // absent from Sent.
            Press(Keys.F5);

            Assert.Equal(new[] { "fire 1", "say up", "run 3", "run_stop" }, Sent);
            var commandBox = Window<GameWindowMessages>().Controls.Find("txtMessage", true).Single();
            // The command box text keeps a trailing space after the command.
            WaitUntil(() => commandBox.Text == "say hi ");
        }

        [Fact]
        public void BindOpensTheEditorWithTheCommandAndTheBindingIsLoadedAgainAfterARestart()
        {
            var seen = new List<string>();
            // One answer per dialog, in order. The first sets F7 and keeps the default place,
            // which the restart shows to be global. The second sets F8 for the character.
            var answers = new Queue<Action<FormEditKeybinds>>(new Action<FormEditKeybinds>[] {
                x => { x.Key = Keys.F7; },
                x => { x.Key = Keys.F8; x.BindLocation = KeybindManager.KeybindLocations.Character; } });
            var timer = new Timer() { Interval = 50 };
            // The bind command shows the editor modally, so SendUserCommand returns only after
            // this tick has answered it. Ticks that find no visible dialog do nothing.
            timer.Tick += (s, e) =>
            {
                var dialog = OpenForm<FormEditKeybinds>();
                if (dialog == null || !dialog.Visible) return;
                seen.Add(dialog.Command);
                answers.Dequeue()(dialog);
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
            Game.UserCommandManager.SendUserCommand("bind say hello");
            Game.UserCommandManager.SendUserCommand("bind say bye");
            timer.Dispose();
            Assert.Equal(new[] { "say hello", "say bye" }, seen);
            // The third column of the keybinds list holds the command.
            Assert.Equal(new[] { "say hello", "say bye" }, Window<GameWindowKeybinds>().Controls.Find("lvKeybinds", true).Cast<ListView>().Single()
                .Items.Cast<ListViewItem>().Select(x => x.SubItems[2].Text).Where(x => x.StartsWith("say")));

            // A restart: the global binding is there at once, the character's once Hero plays.
            var game = new GameInstance();
            // The new GameInstance reads the saved bindings. The global F7 binding is there before
            // connecting, but the character's F8 is not.
            Assert.Equal("say hello", game.KeybindManager.GetKeyBinding(Keys.F7)?.Command);
            Assert.Null(game.KeybindManager.GetKeyBinding(Keys.F8));
            game.Connection.Connect("127.0.0.1", Server.Port);
            game.ClientToServer.SendAccountLogin(World.AccountName, World.AccountPassword);
            game.ClientToServer.SendAccountPlay("Hero");
            // The character binding is loaded once the account plays Hero.
            WaitUntil(() => game.KeybindManager.GetKeyBinding(Keys.F8)?.Command == "say bye");
            game.Connection.Disconnect();
        }

        [Fact]
        public void HotkeyButtonSendsItsCommandOnClickAndByHotkeyCommand()
        {
            // The settings manager is private to FormMain and is read by reflection to set the
            // first hotkey button's command.
            var settings = (SettingsManager)typeof(FormMain).GetField("settingsManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
            settings.RequestSettingsPage<GameSettingsHotkeyButton>("hotkeybutton1").HotkeyCommand = "say hot";
            var bar = (ToolStrip)Window<GameWindowHotkey>().Controls.Find("tsHotkey", true).Single();

            // Item 1 of the strip is the button set up as hotkeybutton1, and clicking it sends
            // that command.
            bar.Items[1].PerformClick();
            Game.UserCommandManager.SendUserCommand("hotkey 2");

            // The hotkey command is recorded itself and then sends that same button's command.
            Assert.Equal(new[] { "say hot", "hotkey 2", "say hot" }, Sent);
        }
    }
}
