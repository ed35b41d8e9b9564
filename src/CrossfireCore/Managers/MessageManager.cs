using System;
using CrossfireCore.NewClient;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Turns drawinfo and drawextinfo into Message events, and adds the client's own notices to
    /// the same stream.
    /// </summary>
    public class MessageManager
    {
        public event EventHandler<MessageInfo> Message;

        public MessageManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
        {
        }

        public void AddClientMessage(string Message, MsgSubTypeClient SubType)
        {
        }

        public static string GetMessageSubType(MsgTypes MessageType, int SubType)
        {
            return SubType.ToString();
        }
    }
}
