using System;
using CrossfireCore.NewClient;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// The player of the player command, with the stats the windows show beside it.
    /// </summary>
    public class Player
    {
        public UInt32 PlayerTag { get; set; }
        public string Name { get; set; }
        public int Face { get; set; }
        public float Weight { get; set; }
        public float WeightLimit { get; set; }
        public StatFlags StatFlags { get; set; }

        public bool ValidPlayer => PlayerTag != 0;
    }
}
