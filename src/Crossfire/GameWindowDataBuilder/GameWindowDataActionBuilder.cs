/*
 * Builds context menus from the Actions collection of the loaded game data. Control creation comes
 * from GameWindowDataContextMenuBuilder, and tree walking comes from the generic base.
 */
using CrossfireData;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Crossfire.GameWindowDataBuilder
{
    public class GameWindowDataActionBuilder : GameWindowDataContextMenuBuilder
    {
        protected override IEnumerable<GameCommandGroupBase> GameDataStore
        {
            get
            {
                return GameDataLoader.GameData.Actions;
            }
        }

        public GameWindowDataActionBuilder()
        {
        }
    }
}
