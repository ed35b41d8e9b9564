namespace CrossfireCore.ManagedObjects
{
    /// <summary>
    /// One of the ten layers of a map cell: a face, or an animation when IsAnimation is set (Face
    /// then holds the animation number).
    /// </summary>
    public class MapLayer
    {
        public int Face { get; set; }
        public bool IsAnimation { get; set; }
        public byte SmoothLevel { get; set; }

        public MapLayer SaveLayer()
        {
            return (MapLayer)MemberwiseClone();
        }
    }
}
