/*
 * Connects one socket to a handler for incoming server messages, a builder for outgoing ones, a
 * reply-info requester and a set of data managers, all built around those same objects. When the
 * server announces its version, the client sends its own version, requests the reference data it
 * needs and sends its setup options. The server's setup replies then decide how login proceeds and
 * which map size is used. A disconnect clears the per-session state. Key presses are mapped to
 * commands through the keybind manager and sent through the user command manager, and a repeat of
 * the same key is dropped while its earlier command is still pending.
 */
using Crossfire.GameWindows;
using Crossfire.Keybinding;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Crossfire
{
    public class GameInstance
    {
        /// <summary>
        /// The login method asked for in the "loginmethod" setup message. The server's reply is
        /// compared with it and logged, but this property is never overwritten.
        /// </summary>
        public int LoginMethod { get; set; } = 2;
        /// <summary>
        /// Sent together with MapSizeY as "XxY", so the defaults give "11x11". A "mapsize" reply
        /// that differs overwrites both values.
        /// </summary>
        public int MapSizeX { get; set; } = 11;
        public int MapSizeY { get; set; } = 11;
        public int MinimumMapSize { get; set; } = 9;
        public int MaximumMapSize { get; set; } = 25;
        public bool Darkness { get; set; } = true;
        /// <summary>
        /// Sets how many "spellmon" setup messages are sent, numbered 1 up to this value. The
        /// default of 2 sends "spellmon 1" and then "spellmon 2", and 0 sends none.
        /// </summary>
        public int SpellMon { get; set; } = 2;
        public int NotificationLevel { get; set; } = 2;
        /// <summary>
        /// Maps an animation number to its face numbers. Animation messages fill it, and a repeated
        /// number replaces the earlier faces. It is cleared on disconnect, and the constructor
        /// hands this same dictionary object to AnimationManager.
        /// </summary>
        public Dictionary<ushort, ushort[]> Animations = new Dictionary<ushort, ushort[]>();
        /// <summary>
        /// The account username and AccountPassword are both reset to empty strings on disconnect.
        /// </summary>
        public string AccountUsername { get; set; } = string.Empty;
        public string AccountPassword { get; set; } = string.Empty;
        /// <summary>
        /// Raised after every "loginmethod" setup reply and carries the method the server reported,
        /// which can differ from LoginMethod.
        /// </summary>
        public event EventHandler<LoginEventArgs> OnLogin;

        public CrossfireCore.ServerInterface.MessageHandler ServerToClient { get; }
        public CrossfireCore.ServerInterface.MessageBuilder ClientToServer { get; }
        public CrossfireCore.ServerInterface.SocketConnection Connection { get; }
        public CrossfireCore.ServerInterface.ReplyInfo Info { get; }

        public CrossfireCore.Managers.MessageManager   MessageManager   { get; }
        public CrossfireCore.Managers.ItemManager      ItemManager      { get; }
        public Managers.FaceManager FaceManager    { get; }
        public CrossfireCore.Managers.PlayerManager    PlayerManager    { get; }
        public CrossfireCore.Managers.KnowledgeDataManager KnowledgeManager { get; }
        public CrossfireCore.Managers.QuestDataManager QuestManager      { get; }
        public CrossfireCore.Managers.SpellDataManager SpellManager      { get; }
        public CrossfireCore.Managers.SkillDataManager SkillManager      { get; }
        public Managers.UserCommandManager UserCommandManager { get; }
        public KeybindManager KeybindManager { get; }
        public CrossfireCore.Managers.MapDataManager MapManager { get; }
        public Managers.AnimationDataManager AnimationManager { get; }

        public Common.Logger Logger => _Logger;
        /// <summary>
        /// Static, so every GameInstance writes through one logger.
        /// </summary>
        private static Common.Logger _Logger = new Common.Logger("GameInstance", Common.Logger.Levels.Info);
        public IGameWindowCommand CommandWindow { get; set; }
        public IGameWindowMap MapWindow { get; set; }

        /// <summary>
        /// Zero means no command is pending. It only takes a nonzero ID returned by SendUserCommand
        /// and is reset to zero on disconnect.
        /// </summary>
        private ushort WaitingForCommandID = 0;
        /// <summary>
        /// The key that sent the pending command. A repeat of this key is dropped while that
        /// command is still outstanding.
        /// </summary>
        private Keys DebounceKey = Keys.None;

        #region Setup Values
        public bool ExtendedStats { get; set; }
        public int FaceSet { get; set; }
        public bool FaceCache { get; set; }
        public bool Heartbeat { get; set; }
        public bool RequestImageSums { get; set; }
        public int NumLookObjects { get; set; }
        /// <summary>
        /// Cast to int for the "sound2" setup message, so None sends 0, Sound sends 1, Music sends
        /// 2 and SoundMusic sends 3.
        /// </summary>
        public AudioSetttings Audio { get; set; }
        [Flags]
        public enum AudioSetttings
        {
            None = 0,
            Sound = 1 << 0,
            Music = 1 << 1,
            [Description("Sound + Music")]
            SoundMusic = Sound | Music,
        }
        #endregion Setup Values

        public bool ValidPlayer => PlayerManager.Player.ValidPlayer;

        /// <summary>
        /// Connection is created first because every later object takes it. Info needs both the
        /// builder and the handler, so it comes after them. The handlers are subscribed last, once
        /// every manager they use already exists.
        /// </summary>
        public GameInstance()
        {
            Connection = new CrossfireCore.ServerInterface.SocketConnection();
            ServerToClient = new CrossfireCore.ServerInterface.MessageHandler(Connection);
            ClientToServer = new CrossfireCore.ServerInterface.MessageBuilder(Connection);
            Info = new CrossfireCore.ServerInterface.ReplyInfo(ClientToServer, ServerToClient);

            MessageManager   = new CrossfireCore.Managers.MessageManager  (Connection, ClientToServer, ServerToClient);
            ItemManager      = new CrossfireCore.Managers.ItemManager     (Connection, ClientToServer, ServerToClient);
            FaceManager      = new Managers.FaceManager     (Connection, ClientToServer, ServerToClient);
            PlayerManager    = new CrossfireCore.Managers.PlayerManager   (Connection, ClientToServer, ServerToClient);
            KnowledgeManager = new CrossfireCore.Managers.KnowledgeDataManager(Connection, ClientToServer, ServerToClient);
            QuestManager     = new CrossfireCore.Managers.QuestDataManager(Connection, ClientToServer, ServerToClient);
            SpellManager     = new CrossfireCore.Managers.SpellDataManager(Connection, ClientToServer, ServerToClient);
            SkillManager     = new CrossfireCore.Managers.SkillDataManager(Connection, ClientToServer, ServerToClient);
            UserCommandManager = new Managers.UserCommandManager(Connection, ClientToServer, ServerToClient);

            KeybindManager = new KeybindManager(Connection, ClientToServer, ServerToClient);
            MapManager = new CrossfireCore.Managers.MapDataManager(Connection, ClientToServer, ServerToClient);
            AnimationManager = new Managers.AnimationDataManager(Animations);

            Connection.OnStatusChanged += Connection_OnStatusChanged;
            ServerToClient.Version += ServerToClient_Version;
            ServerToClient.Setup += ServerToClient_Setup;
            ServerToClient.Animation += ServerToClient_Animation;
            ServerToClient.Goodbye += ServerToClient_Goodbye;

            Info.InfoAvailable += Info_InfoAvailable;
        }

        /// <summary>
        /// Only the Disconnected status does anything here. It clears the animations, the
        /// pending-command debounce, the stored credentials and any cached reply info, so the next
        /// session starts from nothing.
        /// </summary>
        private void Connection_OnStatusChanged(object sender, CrossfireCore.ServerInterface.ConnectionStatusEventArgs e)
        {
            if (e.Status == CrossfireCore.ServerInterface.ConnectionStatuses.Disconnected)
            {
                Animations.Clear();
                WaitingForCommandID = 0;
                DebounceKey = Keys.None;
                AccountUsername = string.Empty;
                AccountPassword = string.Empty;
                Info.ClearReplyInfo();
            }
        }

        /// <summary>
        /// The server's goodbye closes the socket, which in turn raises the disconnect cleanup
        /// above.
        /// </summary>
        private void ServerToClient_Goodbye(object sender, EventArgs e)
        {
            Connection.Disconnect();
        }

        private void ServerToClient_Version(object sender, CrossfireCore.ServerInterface.MessageHandler.VersionEventArgs e)
        {
            // The handshake continues only if the server accepts client-to-server version 1023 or
            // higher and sends server-to-client version 1039 or lower. Otherwise nothing is sent
            // and no setup takes place.
            if (e.ClientToServerProtocolVersion < 1023) return;
            if (e.ServerToClientProtocolVersion > 1039) return;

            ClientToServer.SendVersion(1023, 1039, "UNOFFICIAL Crossfire Windows Client");
            
            // The reference data requests go out before any setup option. Their replies arrive
            // later through Info, and image_info is picked up in Info_InfoAvailable.
            Info.RequestSkillInfo();
            Info.RequestExperienceTable();
            Info.RequestSpellPaths();
            Info.RequestKnowledgeInfo();
            Info.RequestRaces();
            Info.RequestClasses();
            Info.RequestStartingMap();

            Info.RequestNewCharInfo();
            Info.RequestImageInfo();

            // Built from the current properties, so the defaults send "11x11". The server may
            // answer with a different size, which is handled in ServerToClient_Setup.
            ClientToServer.SendSetup("mapsize", $"{this.MapSizeX}x{this.MapSizeY}");
            ClientToServer.SendSetup("notifications", this.NotificationLevel);

            //Enable ticks.
            ClientToServer.SendSetup("tick", true);

            //Pickup hack - Enable pickup mode?
            ClientToServer.SendSetup("want_pickup", true);

            ClientToServer.SendSetup("faceset", FaceSet);
            ClientToServer.SendSetup("facecache", FaceCache);
            ClientToServer.SendSetup("darkness",  Darkness);
            ClientToServer.SendSetup("extended_stats", ExtendedStats);

            ClientToServer.SendSetup("map2cmd", true);
            ClientToServer.SendSetup("newmapcmd", true);

            //if this is set to zero, or not sent at all, the server will send the full look window.
            if (this.NumLookObjects > 0)
                ClientToServer.SendSetup("num_look_objects", this.NumLookObjects);

            //Spell map monitoring.
            for (int i = 1; i <= this.SpellMon; i++)
                ClientToServer.SendSetup("spellmon", i);

            // The flags value is sent as a plain integer.
            ClientToServer.SendSetup("sound2", (int)this.Audio);

            ClientToServer.SendSetup("beat", this.Heartbeat);
            
            // Sent last. The server's reply drives the login path in ServerToClient_Setup.
            ClientToServer.SendSetup("loginmethod", this.LoginMethod);
        }

        /// <summary>
        /// Each reply is logged. The command name is lower-cased before matching, and only
        /// loginmethod and mapsize change any state.
        /// </summary>
        private void ServerToClient_Setup(object sender, CrossfireCore.ServerInterface.MessageHandler.SetupEventArgs e)
        {
            Logger.Info("Setup: {0}={1}", e.SetupCommand, e.SetupValue);
            switch(e.SetupCommand.ToLower())
            {
                case "loginmethod":
                    // A value that is not a number counts as method 0. A literal "FALSE" counts as
                    // 0 quietly, while any other text is also logged as an error.
                    if (!int.TryParse(e.SetupValue, out int SetLoginMethod))
                    {
                        SetLoginMethod = 0;
                        if (e.SetupValue != "FALSE")
                            Logger.Error("Setup: loginmethod response was {0}", e.SetupValue);
                    }

                    if (SetLoginMethod != this.LoginMethod)
                    {
                        Logger.Warning("Setup: Wanted LoginMethod {0}, Server using {1}", this.LoginMethod, SetLoginMethod);
                    }

                    // Method 0 sends "addme" with no account. Any other method fetches the MOTD,
                    // news and rules instead, ahead of an account login.
                    if (SetLoginMethod == LoginMethods.Default) //Legacy, Login via addme
                    {
                        //Fire off an addme, everythign else will happen based on that.
                        Connection.SendMessage("addme");
                    }
                    else
                    {
                        //Request custom MOTD and News.
                        Info.RequestMOTD();
                        Info.RequestNews();
                        Info.RequestRules();
                    }

                    // Raised on both paths, after the addme or the info requests have been sent.
                    OnLogin?.Invoke(this, new LoginEventArgs() { LoginMethod = SetLoginMethod });

                    break;
                case "mapsize":
                    // Expects a value like "11x11". int.Parse throws on a non-numeric part, and a
                    // value with no 'x' leaves map[1] out of range.
                    string[] map = e.SetupValue.Split('x');
                    int sizex = int.Parse(map[0]);
                    int sizey = int.Parse(map[1]);

                    if (sizex != this.MapSizeX)
                    {
                        Logger.Warning("Setup: Wanted MapSizeX {0}, Server using {1}", this.MapSizeX, sizex);
                        this.MapSizeX = sizex;
                    }

                    if (sizey != this.MapSizeY)
                    {
                        Logger.Warning("Setup: Wanted MapSizeY {0}, Server using {1}", this.MapSizeY, sizey);
                        this.MapSizeY = sizey;
                    }

                    break;
            }
        }

        private void Info_InfoAvailable(object sender, CrossfireCore.ServerInterface.ReplyInfo.InfoAvailableEventArgs e)
        {
            // Image checksums are requested in blocks of 500 faces. With LastFace 1200 the ranges
            // are 1-500, 501-1000 and 1001-1200. With LastFace 0 the loop never runs.
            if (e.InfoType == "image_info")
            {
                if (RequestImageSums)
                {
                    for (int fn = 1; fn <= Info.ImageInfo.LastFace; fn += 500)
                    {
                        Info.RequestImageSums(fn, Math.Min(fn + 500 - 1, Info.ImageInfo.LastFace));
                    }
                }
            }
        }

        private void ServerToClient_Animation(object sender, CrossfireCore.ServerInterface.MessageHandler.AnimationEventArgs e)
        {
            // Uses the indexer, so a repeated animation number overwrites the earlier entry
            // instead of throwing.
            this.Animations[e.AnimationNumber] = e.AnimationFaces;
        }

        /// <summary>
        /// Returns false when no modifier binding exists, leaving the key for the caller to handle.
        /// Modifier bindings always send their command straight away and never use edit mode.
        /// </summary>
        public bool HandleModifierDown(Keys keyData)
        {
            ModifierBinding binding = KeybindManager.GetModifierBinding(keyData, ModifierBinding.KeypressTypes.Down);
            if (binding == null)
            {
                Logger.Debug("Unknown Modifier Binding (down): {0}", keyData);
                return false;
            }

            HandleBindingCommand(binding.Command, keyData, false);

            return true;
        }

        /// <summary>
        /// Looks up the key-up binding for the modifier and behaves the same way as
        /// HandleModifierDown.
        /// </summary>
        public bool HandleModifierUp(Keys keyData)
        {
            ModifierBinding binding = KeybindManager.GetModifierBinding(keyData, ModifierBinding.KeypressTypes.Up);
            if (binding == null)
            {
                Logger.Debug("Unknown Modifier Binding (up): {0}", keyData);
                return false;
            }

            HandleBindingCommand(binding.Command, keyData, false);

            return true;
        }

        /// <summary>
        /// Unlike modifiers, a key binding can be marked as edit mode, which puts its text on the
        /// command line instead of sending it.
        /// </summary>
        public bool HandleKeyPress(Keys keyData)
        {
            KeyBind binding = KeybindManager.GetKeyBinding(keyData);
            if (binding == null)
            {
                Logger.Debug("Unknown Binding: {0}", keyData);
                return false;
            }

            HandleBindingCommand(binding.Command, keyData, binding.EditMode);

            return true;
        }

        /// <summary>
        /// Edit mode only changes the command window text. Otherwise the command is sent, subject
        /// to the debounce held in WaitingForCommandID and DebounceKey.
        /// </summary>
        private void HandleBindingCommand(string Command, Keys keyData, bool EditMode)
        {
            // The command replaces the text on the line first and a space is then appended, so
            // "say" becomes "say " ready for typing. An empty command leaves the line empty with
            // no space added.
            if (EditMode)
            {
                //Set the text to change.
                this.SetCommandText(Command, false);

                //Unless the command is empty, add a space to the command line so they don't have to press space for edit done.
                if (!string.IsNullOrEmpty(Command))
                    this.SetCommandText(" ", true);
            }
            else
            {
                //Check if still waiting for a command.
                if (UserCommandManager.WaitingForCommand(WaitingForCommandID) && (DebounceKey == keyData))
                {
                    // Dropped only when the same key is pressed again while its command is still
                    // pending. A different key, or any key once the command completes, is sent.
                    _Logger.Debug("Dropped Command {0} [{1}], Waiting for CommandID {2}", Command, DebounceKey, WaitingForCommandID);
                }
                else
                {
                    //Send Command
                    ushort ID = UserCommandManager.SendUserCommand(Command);

                    //Set the Waiting for Command Status.
                    if (ID != 0)
                    {
                        // A returned ID of 0 leaves the earlier pending ID and key in place.
                        WaitingForCommandID = ID;
                        DebounceKey = keyData;
                    }

                    // Runs after every sent command, even one that returned ID 0, but not after a
                    // dropped one.
                    Refocus();
                }
            }
        }

        /// <summary>
        /// Does nothing while no map window is assigned.
        /// </summary>
        public void Refocus()
        {
            //Regain Focus after enter
            MapWindow?.Focus();
        }

        /// <summary>
        /// Append false replaces the command line text and true adds to it. Does nothing while no
        /// command window is assigned.
        /// </summary>
        public void SetCommandText(string Command, bool Append)
        {
            CommandWindow?.SetCommandText(Command, Append);
        }
    }

    /// <summary>
    /// Carries the login method from the server's "loginmethod" setup reply.
    /// </summary>
    public class LoginEventArgs : EventArgs
    {
        public int LoginMethod { get; set; }
    }

    /// <summary>
    /// Values of the server's "loginmethod" setup reply: 0 logs in by addme, without an account.
    /// </summary>
    public static class LoginMethods
    {
        /// <summary>
        /// The value that ServerToClient_Setup checks before sending "addme".
        /// </summary>
        public const int Default = 0;
    }
}
