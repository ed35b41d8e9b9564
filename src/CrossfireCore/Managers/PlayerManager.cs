/*
 * Keeps one Player object in step with the server. The player command sets tag, weight, face and
 * name together and raises a full update. Stats and upditem messages change single fields instead:
 * between each Begin and End event the handlers record the names of the properties they changed,
 * and EndUpdate then raises one update naming all of them. Upditem fields are taken only when they
 * carry the player's own tag.
 */
using System;
using System.Collections.Generic;
using CrossfireCore.NewClient;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the player from the player command, the stats beside it (weight limit, flags) and
    /// the upditem the server sends for the player's own tag (its carried weight, name, face).
    /// Each of these raises one Updated event naming what it changed.
    /// </summary>
    public class PlayerManager : DataManager<Player>
    {
        /// <summary>
        /// The same instance is kept for the manager's whole life, because ClearData resets its
        /// values in place.
        /// </summary>
        public Player Player { get; } = new Player();

        /// <summary>
        /// Holds the names of properties changed since the last Begin event. Stats and upditem
        /// batches share this list, and each Begin event empties it.
        /// </summary>
        private readonly List<string> _UpdatedProperties = new List<string>();

        public PlayerManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
            Handler.Player += Handler_Player;
            // Clearing at Begin makes each batch report only the properties it changed itself.
            Handler.BeginStats += (s, e) => _UpdatedProperties.Clear();
            Handler.Stats += Handler_Stats;
            Handler.EndStats += (s, e) => EndUpdate();
            Handler.BeginUpdateItem += (s, e) => _UpdatedProperties.Clear();
            Handler.UpdateItem += Handler_UpdateItem;
            Handler.EndUpdateItem += (s, e) => EndUpdate();
        }

        private void Handler_Player(object sender, MessageHandler.PlayerEventArgs e)
        {
            Player.PlayerTag = e.tag;
            // The weight is divided by 1000, so 12500 becomes 12.5.
            Player.Weight = (Int32)e.weight / 1000f;
            Player.Face = (int)e.face;
            Player.Name = e.PlayerName;
            UpdateData(Player);
        }

        private void Handler_Stats(object sender, MessageHandler.StatEventArgs e)
        {
            switch (e.Stat)
            {
                case CharacterStats.WeightLim:
                    // The stat value arrives as text and is scaled like the weight, so "250000"
                    // becomes a limit of 250.
                    Player.WeightLimit = long.Parse(e.Value) / 1000f;
                    _UpdatedProperties.Add(nameof(Player.WeightLimit));
                    break;
                case CharacterStats.Flags:
                    Player.StatFlags = (StatFlags)long.Parse(e.Value);
                    _UpdatedProperties.Add(nameof(Player.StatFlags));
                    break;
            }
        }

        private void Handler_UpdateItem(object sender, MessageHandler.UpdateItemEventArgs e)
        {
            // Tag 0 means no player yet. Without this check, an upditem for tag 0 would match an
            // empty player.
            if (e.ObjectTag != Player.PlayerTag || Player.PlayerTag == 0)
                return;

            switch (e.UpdateType)
            {
                case UpdateTypes.Weight:
                    // The value is reinterpreted as a signed 32-bit number before it is scaled,
                    // the same way Handler_Player treats the weight.
                    Player.Weight = (Int32)(UInt32)e.UpdateValue / 1000f;
                    _UpdatedProperties.Add(nameof(Player.Weight));
                    break;
                case UpdateTypes.Face:
                    Player.Face = (int)e.UpdateValue;
                    _UpdatedProperties.Add(nameof(Player.Face));
                    break;
                case UpdateTypes.Name:
                    Player.Name = e.UpdateString;
                    _UpdatedProperties.Add(nameof(Player.Name));
                    break;
            }
        }

        private void EndUpdate()
        {
            // No event is raised for a batch that touched none of the tracked properties, such as
            // a stats message that carries only HP.
            if (_UpdatedProperties.Count > 0)
                UpdateData(Player, _UpdatedProperties.ToArray());
            _UpdatedProperties.Clear();
        }

        /// <summary>
        /// The player stays the same instance; its values go back to none, so ValidPlayer is false.
        /// </summary>
        protected override void ClearData()
        {
            // Resetting the tag to 0 is what makes ValidPlayer false again.
            Player.PlayerTag = 0;
            Player.Name = null;
            Player.Face = 0;
            Player.Weight = Player.WeightLimit = 0;
            Player.StatFlags = 0;
            base.ClearData();
        }
    }
}
