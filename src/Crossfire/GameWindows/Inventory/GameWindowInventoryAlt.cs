using Common.Docking;
using Common.WinForms;
using Crossfire.Properties;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.Inventory
{
    /// <summary>
    /// Player inventory display but alternate, additional window
    /// to help with organizing inventory. Hidden initially
    /// </summary>
    [Export(typeof(GameWindowBase))]
    public class GameWindowInventoryAlt : GameWindowInventoryBase
    {

        /// <summary>
        /// This window lists the same Player inventory as the main window and starts hidden.
        /// </summary>
        public GameWindowInventoryAlt()
        {
            // The name must stay distinct from "GameWindowInventory", because layout code finds
            // windows by exact name.
            this.Name = "GameWindowInventoryAlt";
            LoadPriority = 0;
            InventoryType = InventoryTypes.Player;
            InitialState = InitialStates.Hidden;
            this.Text = "Inventory (Alt)";

            // No weight on additional window
            ShowPlayerWeight = false;

            ShowMiscToolbar = false;
        }

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle
        {
            get
            {
                // No toolbar button style is used for the alternate window.
                return ToolStripItemDisplayStyle.None;
            }
        }

        /// <summary>
        /// Handle manual layout to ensure gets positioned to the right of the inventory window.
        /// </summary>
        /// <param name="gameWindows"></param>
        /// <returns></returns>
        public override bool HandleManualLayout(List<GameWindowBase> gameWindows)
        {
            // Find the inventory window that is already loaded
            var playerWindow = gameWindows.FirstOrDefault(x => x.Name == "GameWindowInventory");

            // Ensure we found the window and it has a pane
            if (playerWindow == null || playerWindow.Pane == null)
                return false;

            // Standard way to hide since its not the active content
            this.Hide();

            // Dock the window alongside the player, but without merging the target pane. Typically we'd just use the 
            // Show() method on the base window class, but that call ends up in DockTo which unconditionally merges the 
            // passed in Pane with the target pane - not what we need in this case
            this.DockTo(this.DockPanel, playerWindow.Pane, DockAlignment.Right, 0.5, false);
            // Returning true tells the caller the layout was handled here; false, when the
            // inventory window or its pane is absent, leaves placement to the caller.
            return true;
        }
    }
}
