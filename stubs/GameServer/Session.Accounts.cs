// Accounts of the stand-in server: login, new account, the account's characters (list, add,
// create, play), password change, and the legacy addme.
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class Session
    {
        private string _Account;

        private List<Character> AccountCharacters => World.AccountCharacters[_Account];

        /// <summary>
        /// addme here plays the first character of World.AccountName at once, without asking for
        /// any name or password. The real server's legacy addme goes on to query for the
        /// character's name and password.
        /// </summary>
        private void HandleAddme()
        {
            Send(new Packet("addme_success"));
            lock (World.Lock)
                Play(World.AccountCharacters[World.AccountName][0]);
        }

        private void HandleAccountLogin(string name, string password)
        {
            lock (World.Lock)
            {
                if (!World.Accounts.TryGetValue(name, out string known) || known != password)
                {
                    Failure("accountlogin", "Incorrect username or password.");
                    return;
                }
                _Account = name;
                SendAccountPlayers();
            }
        }

        private void HandleAccountNew(string name, string password)
        {
            lock (World.Lock)
            {
                if (World.Accounts.ContainsKey(name))
                {
                    Failure("accountnew", "That account already exists.");
                    return;
                }
                World.Accounts[name] = password;
                World.AccountCharacters[name] = new List<Character>();
                _Account = name;
                SendAccountPlayers();
            }
        }

        /// <summary>
        /// accountplayers: the count, then per character (length, type, data) entries ended by 0:
        /// 1 name, 2 class, 3 race, 4 level (16 bits), 5 face name, 6 party, 7 map, 8 face number.
        /// </summary>
        private void SendAccountPlayers()
        {
            Packet p = new Packet("accountplayers").U8(AccountCharacters.Count);
            foreach (Character c in AccountCharacters)
            {
                Face face = World.Faces[c.Face - 1];
                void Entry(int type, string text) => p.U8(System.Text.Encoding.UTF8.GetByteCount(text) + 1).U8(type).Text(text);
                Entry(1, c.Name);
                Entry(2, World.FindRaceClass(c.Class)?.Name ?? c.Class);
                Entry(3, World.FindRaceClass(c.Race)?.Name ?? c.Race);
                p.U8(3).U8(4).U16(c.Level);
                Entry(5, face.Name);
                Entry(6, string.Empty);
                Entry(7, c.Map);
                p.U8(3).U8(8).U16(face.Number);
                p.U8(0);
            }
            foreach (Character c in AccountCharacters)
                SendFace(World.Faces[c.Face - 1], true);
            Send(p);
        }

        private void HandleAccountPlay(string name)
        {
            lock (World.Lock)
            {
                Character character = _Account == null ? null : AccountCharacters.FirstOrDefault(x => x.Name == name);
                if (character == null)
                {
                    Failure("accountplay", "No such character on this account.");
                    return;
                }
                Play(character);
            }
        }

        private void HandleAccountAddPlayer(bool force, string name, string password)
        {
            lock (World.Lock)
            {
                Character character = World.FreeCharacters.FirstOrDefault(x => x.Name == name);
                if (_Account == null || character == null || character.Password != password)
                {
                    Failure("accountaddplayer", "Wrong character name or password.");
                    return;
                }
                World.FreeCharacters.Remove(character);
                AccountCharacters.Add(character);
                SendAccountPlayers();
            }
        }

        private void HandleAccountPassword(string oldPassword, string newPassword)
        {
            lock (World.Lock)
            {
                if (_Account == null || World.Accounts[_Account] != oldPassword)
                {
                    Failure("accountpw", "The current password is wrong.");
                    return;
                }
                World.Accounts[_Account] = newPassword;
                Message(0, 20, 2, "Your password was changed.");
            }
        }

        /// <summary>
        /// values are "race ARCH", "class ARCH", "Str 15"..., "starting_map ARCH", "choice NAME ARCH";
        /// with none of them (login method 1) a human fighter is made.
        /// </summary>
        private void HandleCreatePlayer(string name, string password, List<string> values)
        {
            lock (World.Lock)
            {
                Dictionary<string, string> v = values.Select(x => x.Split(new[] { ' ' }, 2)).Where(x => x.Length == 2).GroupBy(x => x[0]).ToDictionary(x => x.Key, x => x.Last()[1]);
                string race = v.TryGetValue("race", out string r) ? r : "human_player";
                string cls = v.TryGetValue("class", out string c) ? c : "fighter_class";
                List<int> stats = World.StatNames.Where(v.ContainsKey).Select(x => int.TryParse(v[x], out int n) ? n : -1).ToList();
                string error = null;

                if (_Account == null)
                    error = "Log in to an account first.";
                else if (string.IsNullOrWhiteSpace(name) || World.AccountCharacters.Values.Any(x => x.Any(y => y.Name == name)) || World.FreeCharacters.Any(x => x.Name == name))
                    error = "That name is taken or not allowed.";
                else if (!World.Races.Any(x => x.Arch == race) || !World.Classes.Any(x => x.Arch == cls))
                    error = "Unknown race or class.";
                else if (stats.Count > 0 && (stats.Count != World.StatNames.Length || stats.Any(x => x < World.StatMin || x > World.StatMax) || stats.Sum() != World.StatPoints))
                    error = $"Stats must be {World.StatMin}-{World.StatMax} each and add up to {World.StatPoints}.";

                if (error != null)
                {
                    Failure("createplayer", error);
                    return;
                }

                Character character = new Character { Name = name, Password = password, Race = race, Class = cls, Face = World.Races.First(x => x.Arch == race).Face };
                if (v.TryGetValue("starting_map", out string map))
                    character.Map = World.StartingMaps.FirstOrDefault(x => x.Arch == map).Name ?? character.Map;
                AccountCharacters.Add(character);
                Play(character);
            }
        }
    }
}
