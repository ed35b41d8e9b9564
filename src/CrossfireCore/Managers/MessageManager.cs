using System;
using System.Collections.Generic;
using CrossfireCore.NewClient;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Turns drawinfo and drawextinfo into Message events, and adds the client's own notices to
    /// the same stream. drawinfo carries no type, so it counts as Misc.
    /// </summary>
    public class MessageManager
    {
        public event EventHandler<MessageInfo> Message;

        /// <summary>
        /// The message types whose subtypes have names.
        /// </summary>
        private static readonly Dictionary<MsgTypes, Type> _SubTypes = new Dictionary<MsgTypes, Type>
        {
            { MsgTypes.Sign, typeof(MsgSubTypeSign) },
            { MsgTypes.Client, typeof(MsgSubTypeClient) },
        };

        public MessageManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
        {
            Handler.DrawInfo += (s, e) => OnMessage(MsgTypes.Misc, 0, e.Color, e.Message);
            Handler.DrawExtInfo += (s, e) => OnMessage(e.MessageType, e.SubType, e.Flags, e.Message);
        }

        public void AddClientMessage(string Message, MsgSubTypeClient SubType)
        {
            OnMessage(MsgTypes.Client, (int)SubType, NewDrawInfo.Black, Message);
        }

        private void OnMessage(MsgTypes MessageType, int SubType, NewDrawInfo Flags, string Text)
        {
            Message?.Invoke(this, new MessageInfo { MessageType = MessageType, SubType = SubType, Colour = Flags & NewDrawInfo.ColourMask, Message = Text });
        }

        /// <summary>
        /// The subtype's name where its type names them, else its number.
        /// </summary>
        public static string GetMessageSubType(MsgTypes MessageType, int SubType)
        {
            return _SubTypes.TryGetValue(MessageType, out Type type) && Enum.IsDefined(type, SubType) ? Enum.GetName(type, SubType) : SubType.ToString();
        }
    }
}
