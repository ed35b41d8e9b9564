using System;
using System.IO;
using Common.Utility;

namespace CrossfireData
{
    public static class GameDataLoader
    {
        /// <summary>
        /// The data file shipped beside the program.
        /// </summary>
        public const string GameDataFile = "GameData.xml";

        /// <summary>
        /// Holds the shipped data, or nothing when the file is missing; never null.
        /// </summary>
        public static GameData GameData { get; } = new GameData();

        static GameDataLoader()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GameDataFile);
            if (File.Exists(file))
            {
                LoadGameDataFile(file);
            }
        }

        /// <summary>
        /// Adds a data file's entries ahead of those already loaded, so its entries win where
        /// IDs repeat (lookups take the first match).
        /// </summary>
        public static void LoadGameDataFile(string file)
        {
            GameData data = XmlHelper.XmlToObject<GameData>(file);

            GameData.Commands.InsertRange(0, data.Commands);
            GameData.CommandGroups.InsertRange(0, data.CommandGroups);
            GameData.Menus.InsertRange(0, data.Menus);
            GameData.Toolbars.InsertRange(0, data.Toolbars);
            GameData.Actions.InsertRange(0, data.Actions);
        }
    }
}
