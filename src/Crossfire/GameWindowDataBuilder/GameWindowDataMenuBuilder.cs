/*
 * Builds context menus from the Menus collection of the loaded game data. All control creation is
 * inherited from GameWindowDataContextMenuBuilder.
 */
using CrossfireData;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Crossfire.GameWindowDataBuilder
{
    public class GameWindowDataMenuBuilder : GameWindowDataContextMenuBuilder
    {
        protected override IEnumerable<GameCommandGroupBase> GameDataStore
        {
            get
            {
                return GameDataLoader.GameData.Menus;
            }
        }

        public GameWindowDataMenuBuilder()
        {
        }
    }
}
