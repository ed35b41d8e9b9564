using System;
using System.Collections.Generic;
using System.Linq;
using CrossfireCore.ServerInterface;

namespace Crossfire.Managers
{
    public delegate void UserCommandHandler(string Command, string CommandParameters);

    /// <summary>
    /// One command about to be handled: the first word and the rest. A listener may set the repeat
    /// count sent with it, or cancel it.
    /// </summary>
    public class UserCommandEventArgs : EventArgs
    {
        public string Command { get; set; }
        public string CommandParameters { get; set; }
        public uint Repeat { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Sits between the windows and the server: a command typed or bound by the user goes to the
    /// client handler registered under its first word, or else to the server as a numbered command.
    /// </summary>
    public class UserCommandManager
    {
        private readonly MessageBuilder _Builder;
        private readonly Dictionary<string, UserCommandHandler> _Handlers = new Dictionary<string, UserCommandHandler>();
        private readonly Dictionary<string, string> _Descriptions = new Dictionary<string, string>();
        private readonly HashSet<ushort> _PendingCommands = new HashSet<ushort>();

        public event EventHandler<UserCommandEventArgs> OnUserCommand;

        public UserCommandManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
        {
            _Builder = Builder;

            Handler.CompletedCommand += (s, e) => { lock (_PendingCommands) _PendingCommands.Remove(e.Packet); };
            Connection.OnStatusChanged += (s, e) =>
            {
                if (e.Status == ConnectionStatuses.Disconnected)
                {
                    lock (_PendingCommands) _PendingCommands.Clear();
                }
            };
        }

        public IEnumerable<string> UserCommands => _Handlers.Keys.OrderBy(x => x).ToArray();

        public IEnumerable<KeyValuePair<string, string>> UserCommandDescriptions => _Descriptions.OrderBy(x => x.Key).ToArray();

        /// <summary>
        /// Several windows may register the same command; each of their handlers is called.
        /// </summary>
        public void RegisterUserCommand(string Command, UserCommandHandler Handler, string Description)
        {
            _Handlers.TryGetValue(Command, out var handlers);
            _Handlers[Command] = handlers + Handler;
            _Descriptions[Command] = Description;
        }

        public void UnregisterUserCommand(string Command)
        {
            _Handlers.Remove(Command);
            _Descriptions.Remove(Command);
        }

        /// <summary>
        /// Formats the command with the args, when given, and handles each ';'-separated part in
        /// turn. Returns the id of the last command sent to the server, which the server's comc
        /// completes, or 0 when nothing was sent.
        /// </summary>
        public ushort SendUserCommand(string Command, params object[] args)
        {
            if (string.IsNullOrWhiteSpace(Command))
            {
                return 0;
            }

            if (args.Length > 0)
            {
                Command = string.Format(Command, args);
            }

            ushort id = 0;
            foreach (var part in Command.Split(';').Select(x => x.Trim()).Where(x => x.Length > 0))
            {
                var words = part.Split(new[] { ' ' }, 2);
                var e = new UserCommandEventArgs()
                {
                    Command = words[0],
                    CommandParameters = words.Length > 1 ? words[1].Trim() : string.Empty
                };

                OnUserCommand?.Invoke(this, e);
                if (e.Cancel)
                {
                    continue;
                }

                if (_Handlers.TryGetValue(e.Command, out var handler))
                {
                    handler(e.Command, e.CommandParameters);
                    continue;
                }

                id = _Builder.SendNewCommand(part, (int)e.Repeat);
                lock (_PendingCommands) _PendingCommands.Add(id);
            }

            return id;
        }

        public bool WaitingForCommand(ushort CommandID)
        {
            lock (_PendingCommands) return _PendingCommands.Contains(CommandID);
        }

        public void SendPickup(uint Flags)
        {
            _Builder.SendNewCommand(string.Format("pickup {0}", Flags));
        }

        public void SendKnowledgeShow(uint KnowledgeID)
        {
            _Builder.SendNewCommand(string.Format("knowledge show {0}", KnowledgeID));
        }
    }
}
