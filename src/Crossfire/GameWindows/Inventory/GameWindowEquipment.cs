using Crossfire.Properties;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.Inventory
{
    /// <summary>
    /// Wear and wield items.  This show equipped inventory items.  An item is equipped when it is
    /// worn, readied, or wield.
    /// </summary>
    [Export(typeof(GameWindowBase))]
    public class GameWindowEquipment : GameWindowInventoryBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GameWindowEquipment()
        {
            // The name is what other windows search for in HandleManualLayout, so renaming it
            // breaks their layout lookups.
            this.Name = "GameWindowEquipment";

            // Map this window to the equipment inventory
            this.InventoryType = InventoryTypes.Equipment;

            // Load after Player
            this.LoadPriority = -1;

            // Things are displayed as equipped. No status/use buttons
            ShowFilters = false;

            // Don't show player weight
            ShowPlayerWeight = false;
            // The equipment window hides filters, weight and misc tools, leaving only the item
            // list.
            ShowMiscToolbar = false;
        }

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle
        {
            get
            {
                // Image-only toolbar buttons keep the narrow strip under the character window
                // compact.
                return ToolStripItemDisplayStyle.Image;
            }
        }

        /// <summary>
        /// Handle manual layout to ensure gets positioned under the player window.
        /// </summary>
        /// <param name="gameWindows"></param>
        /// <returns></returns>
        public override bool HandleManualLayout(List<GameWindowBase> gameWindows)
        {
            // Find the player window that is already loaded
            var playerWindow = gameWindows.FirstOrDefault(x => x.Name == "GameWindowCharacter");

            // Ensure we found the window and it has a pane
            if (playerWindow == null || playerWindow.Pane == null)
                return false;

            // Layout this window under the player window
            this.Show(playerWindow.Pane, DockAlignment.Bottom, 0.2);
            // Showing the character window again keeps it as the active tab in its pane after this
            // window docks beneath it.
            playerWindow.Show();
            return true;
        }
    }
}
