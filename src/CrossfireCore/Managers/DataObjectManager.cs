/*
 * Base class for managers that keep one object instead of a list. It only stores the connection,
 * builder and handler; subclasses raise their own events, using DataUpdatedEventArgs to carry the
 * object.
 */
using System;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps one data object built from server messages.
    /// </summary>
    public abstract class DataObjectManager<T>
    {
        public class DataUpdatedEventArgs : EventArgs
        {
            public T Data { get; set; }
        }

        protected SocketConnection Connection { get; }
        protected MessageBuilder Builder { get; }
        protected MessageHandler Handler { get; }

        protected DataObjectManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
        {
            this.Connection = Connection;
            this.Builder = Builder;
            this.Handler = Handler;
        }
    }
}
