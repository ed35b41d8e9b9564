namespace CrossfireCore.ServerConfig
{
    /// <summary>
    /// System and server configuration
    /// </summary>
    static public class Config
    {
        #region constants

        /// <summary>
        /// Default client/server socket port
        /// </summary>
        public const int CSPORT = 13327;

        /// <summary>
        /// Max map area (x,y)
        /// </summary>
        public const int MAP_CLIENT_X = 25;                  //(x)
        public const int MAP_CLIENT_Y = 25;                  //(y)

        /// <summary>
        /// Default map area
        /// </summary>
        public const int MAP_CLIENT_X_DEFAULT = 11;
        public const int MAP_CLIENT_Y_DEFAULT = 11;
        /// <summary>
        /// Text form of the X and Y defaults above; keep all three in step.
        /// </summary>
        public const string MAP_CLIENT_DEFAULT = "11, 11";

        /// <summary>
        /// Minimum map area
        /// </summary>
        public const int MAP_CLIENT_X_MINIMUM = 9;
        /// <summary>
        /// Each axis runs from a minimum of 9 through a default of 11 up to a maximum of 25.
        /// </summary>
        public const int MAP_CLIENT_Y_MINIMUM = 9;
        #endregion
    }

    /// <summary>
    /// Map configuration
    /// </summary>
    static public class Map
    {
        /// <summary>
        /// Map layers
        /// </summary>
        public const int MAP_LAYERS = 10;

        /// <summary>
        /// Map layer names
        /// </summary>
       public enum MapLayers
        {
            /// <summary>
            /// Values run 0 to 9, which gives the ten layers counted by MAP_LAYERS. Adding a layer
            /// means raising that constant too.
            /// </summary>
            MAP_LAYER_FLOOR = 0,
            MAP_LAYER_NO_PICK1 = 1,
            MAP_LAYER_NO_PICK2 = 2,
            MAP_LAYER_ITEM1 = 3,
            MAP_LAYER_ITEM2 = 4,
            MAP_LAYER_ITEM3 = 5,
            MAP_LAYER_LIVING1 = 6,
            MAP_LAYER_LIVING2 = 7,
            MAP_LAYER_FLY1 = 8,
            MAP_LAYER_FLY2 = 9,
        }

    }

    static public class NewServer
    {
        /// <summary>
        /// Maximum head offset
        /// </summary>
        public const int MaxHeadOffset = 8;
    }
}
