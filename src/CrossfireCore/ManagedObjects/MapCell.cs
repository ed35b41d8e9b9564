using System.Linq;
using CrossfireCore.ServerConfig;

namespace CrossfireCore.ManagedObjects
{
    /// <summary>
    /// One cell of the map at world coordinates; Visible is false once it is out of sight.
    /// </summary>
    public class MapCell
    {
        public int WorldX { get; set; }
        public int WorldY { get; set; }
        public bool Visible { get; set; }
        public MapLayer[] Layers { get; set; } = Enumerable.Range(0, Map.MAP_LAYERS).Select(x => new MapLayer()).ToArray();

        public MapCell SaveCell()
        {
            MapCell cell = (MapCell)MemberwiseClone();
            cell.Layers = Layers.Select(x => x.SaveLayer()).ToArray();
            return cell;
        }
    }
}
