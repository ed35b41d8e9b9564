using Common.Docking;
using Common.WinForms;
using Crossfire.Properties;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.Inventory
{
    /// <summary>
    /// Window to list items in an opened container
    /// </summary>
    [Export(typeof(GameWindowBase))]
    public class GameWindowContainer : GameWindowInventoryBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GameWindowContainer()
        {
            // Layout lookups in other windows search for this exact name.
            this.Name = "GameWindowContainer";

            // This window shows the opened container rather than the player's own items.
            InventoryType = InventoryTypes.Container;

            // Load immediately after messages window so it is first viewed among dockable windows (persistent order on layout)
            LoadPriority = 11;

            // Not show initially - will show when container opened
            InitialState = InitialStates.Hidden;

            // No filters icons available on container
            ShowFilters = false;

            // No weight for containers. It will just show player weight
            ShowPlayerWeight = false;
        }

        public override Image ToolMenuImage
        {
            get
            {
                // This icon identifies the window in the tool menu.
                return Resources.StorageContainer_16x;
            }
        }

        /// <summary>
        /// Handle manual layout to ensure gets positioned to the right of the message
        /// window.
        /// </summary>
        /// <param name="gameWindows"></param>
        /// <returns></returns>
        public override bool HandleManualLayout(List<GameWindowBase> gameWindows)
        {
            // Find the messages window
            var messageWindow = gameWindows.FirstOrDefault(x => x.Name == "GameWindowMessages");

            // Ensure we found the window and it has a pane
            if (messageWindow == null || messageWindow.Pane == null)
                return false;

            // Standard way to hide since its not initial
            this.Hide();

            // Dock the window alongside the messages window, but without merging the target pane. Typically we'd just use the 
            // Show() method on the base window class, but that call ends up in DockTo which unconditionally merges the 
            // passed in Pane with the target pane - not what we need in this case
            this.DockTo(this.DockPanel, messageWindow.Pane, DockAlignment.Right, 0.5, false);
            // Returning false instead, when the messages window or its pane is missing, lets the
            // caller place this window another way.
            return true;
        }
    }
}
