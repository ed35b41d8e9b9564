using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps a list of data objects built from server messages and raises DataChanged for each
    /// change. Updates hand out the same instance that was added. Enumeration works on a copy, so
    /// it is safe while the reader thread changes the list.
    /// </summary>
    public abstract class DataManager<T> : IEnumerable<T>
    {
        [Flags]
        public enum ModificationTypes
        {
            None = 0,
            Added = 1 << 0,
            Updated = 1 << 1,
            Removed = 1 << 2,
            Cleared = 1 << 3,
            GroupUpdateStart = 1 << 4,
            GroupUpdateEnd = 1 << 5,
        }

        public class DataUpdatedEventArgs : EventArgs
        {
            public ModificationTypes Modification { get; set; }
            public T Data { get; set; }
            public int Index { get; set; } = -1;

            /// <summary>
            /// Names of the properties an update changed; null means all of them.
            /// </summary>
            public string[] UpdatedProperties { get; set; }

            public bool WasUpdated(string propertyName)
            {
                return UpdatedProperties == null || UpdatedProperties.Contains(propertyName);
            }
        }

        public event EventHandler<DataUpdatedEventArgs> DataChanged;

        protected SocketConnection Connection { get; }
        protected MessageBuilder Builder { get; }
        protected MessageHandler Handler { get; }

        protected List<T> DataObjects { get; } = new List<T>();
        protected readonly object DataLock = new object();

        protected DataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
        {
            this.Connection = Connection;
            this.Builder = Builder;
            this.Handler = Handler;

            Connection.OnStatusChanged += (s, e) =>
            {
                if (e.Status == ConnectionStatuses.Disconnected)
                    ClearData();
            };
        }

        public int DataCount
        {
            get { lock (DataLock) return DataObjects.Count; }
        }

        public T GetData(Func<T, bool> predicate)
        {
            lock (DataLock) return DataObjects.FirstOrDefault(predicate);
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (DataLock) return DataObjects.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        protected void OnDataChanged(ModificationTypes modification, T data, int index = -1, string[] updatedProperties = null)
        {
            DataChanged?.Invoke(this, new DataUpdatedEventArgs { Modification = modification, Data = data, Index = index, UpdatedProperties = updatedProperties });
        }

        protected void AddData(T data)
        {
            int index;
            lock (DataLock)
            {
                DataObjects.Add(data);
                index = DataObjects.Count - 1;
            }
            OnDataChanged(ModificationTypes.Added, data, index);
        }

        protected void UpdateData(T data, params string[] updatedProperties)
        {
            int index;
            lock (DataLock) index = DataObjects.IndexOf(data);
            OnDataChanged(ModificationTypes.Updated, data, index, updatedProperties.Length == 0 ? null : updatedProperties);
        }

        protected void RemoveData(T data)
        {
            int index;
            lock (DataLock)
            {
                index = DataObjects.IndexOf(data);
                if (index < 0)
                    return;
                DataObjects.RemoveAt(index);
            }
            OnDataChanged(ModificationTypes.Removed, data, index);
        }

        protected virtual void ClearData()
        {
            lock (DataLock) DataObjects.Clear();
            OnDataChanged(ModificationTypes.Cleared, default(T));
        }

        protected void StartGroupUpdate() => OnDataChanged(ModificationTypes.GroupUpdateStart, default(T));

        protected void EndGroupUpdate() => OnDataChanged(ModificationTypes.GroupUpdateEnd, default(T));
    }
}
