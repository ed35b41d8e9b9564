using System;

namespace CrossfireCore.ServerInterface
{
    /// <summary>
    /// Base of the args of one record of a server command that carries several records
    /// (items, stats, setup pairs, quests...), raised once per record.
    /// </summary>
    public class MultiCommandEventArgs : EventArgs
    {
    }
}
