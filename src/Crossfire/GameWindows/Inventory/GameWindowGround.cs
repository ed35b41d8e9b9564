using Crossfire.Managers;
using Crossfire.Properties;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.Inventory
{
    /// <summary>
    /// Window to list items on floor
    /// </summary>
    [Export(typeof(GameWindowBase))]
    public class GameWindowGround : GameWindowInventoryBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GameWindowGround()
        {
            // Layout lookups match on this exact name.
            this.Name = "GameWindowGround";

            InventoryType = InventoryTypes.Ground;

            // Load Late so appears after all other persistent docked windows (persitent order of windows in layout)
            LoadPriority = 12;

            // No filters icons available on ground
            ShowFilters = false;

            // No weight for ground. It will just show player weight
            ShowPlayerWeight = false;

            // Change text to 'Take'
            tslblTakeDrop.Text = "Take";
        }

        public override System.Drawing.Image ToolMenuImage
        {
            get
            {
                return Resources.Flower_16x;
            }
        }

        /// <summary>
        /// Handle manual layout to ensure gets positioned under the inventory window.
        /// </summary>
        /// <param name="gameWindows"></param>
        /// <returns></returns>
        public override bool HandleManualLayout(List<GameWindowBase> gameWindows)
        {
            // Find the inventory window
            var inventoryWindow = gameWindows.FirstOrDefault(x => x.Name == "GameWindowInventory");

            // Ensure we found the window and it has a pane
            if (inventoryWindow == null || inventoryWindow.Pane == null)
                return false;

            // Layout this window under the inventory window
            this.Show(inventoryWindow.Pane, DockAlignment.Bottom, 0.25);
            // Re-showing the inventory window keeps it visible in its pane after the ground window
            // is docked under it.
            inventoryWindow.Show();
            return true;
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            base.HookGameInstance(gameInstance);

            // This subscribes to every user command; the handler acts only on "take". The matching
            // unhook must remove the same handler, or the window stays subscribed to a previous
            // game instance.
            gameInstance.UserCommandManager.OnUserCommand += this.UserCommandManager_OnUserCommand;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            base.UnhookGameInstance(gameInstance);

            // Unsubscribing lets a replaced game instance stop calling into this window.
            gameInstance.UserCommandManager.OnUserCommand -= this.UserCommandManager_OnUserCommand;
        }

        /// <summary>
        /// The Repeat count comes from the number box. For example, a box value of 5 turns one
        /// "take" into a request for five items.
        /// </summary>
        private void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            // Modify take requests to take what's in nrof control
            if (e.Command == "take")
                e.Repeat = (uint)udNrof.Value;
        }
    }
}
