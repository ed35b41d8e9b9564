using System;

namespace CrossfireCore.ServerInterface
{
    /// <summary>
    /// Base of the args of a server command that is raised once per message.
    /// </summary>
    public class SingleCommandEventArgs : EventArgs
    {
    }
}
