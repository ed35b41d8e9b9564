using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CrossfireCore.ManagedObjects
{
    /// <summary>
    /// The cells of a map in world coordinates, with the bounds they cover. Saved and loaded with
    /// XmlSerializer (Cells and the bounds are public read/write).
    /// </summary>
    public class MapObject
    {
        public int MinX { get; set; }
        public int MinY { get; set; }
        public int MaxX { get; set; } = -1;
        public int MaxY { get; set; } = -1;

        public List<MapCell> Cells { get; set; } = new List<MapCell>();

        [XmlIgnore]
        public int Width => MaxX - MinX + 1;
        [XmlIgnore]
        public int Height => MaxY - MinY + 1;
        [XmlIgnore]
        public bool IsEmpty => Cells.Count == 0;

        private Dictionary<(int, int), MapCell> _Index;
        // The server's thread adds cells while the windows read them.
        private readonly object _Lock = new object();

        private Dictionary<(int, int), MapCell> Index
        {
            get
            {
                if (_Index == null || _Index.Count != Cells.Count)
                    _Index = Cells.ToDictionary(x => (x.WorldX, x.WorldY));
                return _Index;
            }
        }

        public MapCell GetCell(int x, int y)
        {
            lock (_Lock)
                return Index.TryGetValue((x, y), out MapCell cell) ? cell : null;
        }

        /// <summary>
        /// Adds the cell or replaces the one at its coordinates, widening the bounds to hold it.
        /// </summary>
        public void SetCell(MapCell cell)
        {
            lock (_Lock)
                SetCellLocked(cell);
        }

        private void SetCellLocked(MapCell cell)
        {
            MapCell old = GetCell(cell.WorldX, cell.WorldY);
            if (old != null)
                Cells.Remove(old);

            if (Cells.Count == 0)
            {
                MinX = MaxX = cell.WorldX;
                MinY = MaxY = cell.WorldY;
            }
            else
            {
                if (cell.WorldX < MinX) MinX = cell.WorldX;
                if (cell.WorldX > MaxX) MaxX = cell.WorldX;
                if (cell.WorldY < MinY) MinY = cell.WorldY;
                if (cell.WorldY > MaxY) MaxY = cell.WorldY;
            }

            Cells.Add(cell);
            Index[(cell.WorldX, cell.WorldY)] = cell;
        }

        public MapObject SaveMap()
        {
            return new MapObject
            {
                MinX = MinX,
                MinY = MinY,
                MaxX = MaxX,
                MaxY = MaxY,
                Cells = Cells.Select(x => x.SaveCell()).ToList()
            };
        }
    }
}
