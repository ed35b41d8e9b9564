/*
 * Event data reporting that a container item was opened or closed, carrying the item, its index
 * and the kind of change.
 */
using System;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Describes a change to the open/close state of a container.
    /// </summary>
    public class ContainerModifiedEventArgs : EventArgs
    {
        public enum ModificationTypes
        {
            Opened = 0,
            Closed = 1,
        }

        public ModificationTypes Modification { get; set; }

        public Item Item { get; set; }

        public uint ItemTag
        {
            // Reads straight through Item, so Item must be set first or this getter throws
            // NullReferenceException.
            get { return this.Item.Tag; }
        }

        public int ItemIndex { get; set; }

        public override string ToString()
        {
            // Formats the change kind and the item's own ToString.
            return string.Format("ContainerModified[{0}]: {1}", Modification, Item);
        }
    }
}
