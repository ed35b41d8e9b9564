using System;

namespace Crossfire.Utility
{
    /// <summary>
    /// Raised when a window is given a new instance (Adding) or lets go of the old one (Removing).
    /// </summary>
    public class InstanceChangedEventArgs<T> : EventArgs
    {
        public ChangeTypes Type { get; set; }
        public T Instance { get; set; }
    }
}
