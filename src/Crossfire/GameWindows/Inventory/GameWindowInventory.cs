using Crossfire.Managers;
using Crossfire.Properties;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.GameWindows.Inventory
{
    /// <summary>
    /// Window to list Player inventory
    /// </summary>
    [Export(typeof(GameWindowBase))]
    public class GameWindowInventory : GameWindowInventoryBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GameWindowInventory()
        {
            // Other windows locate this one by this exact name, such as the ground and alternate
            // inventory windows.
            this.Name = "GameWindowInventory";

            // Load after Player
            this.LoadPriority = 18;

            // Map this window to thet player window
            this.InventoryType = InventoryTypes.Player;

            // Change text to Drop
            tslblTakeDrop.Text = "Drop";
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            base.HookGameInstance(gameInstance);

            // A hook must be paired with the unhook below so a replaced game instance releases
            // this handler.
            gameInstance.UserCommandManager.OnUserCommand += this.UserCommandManager_OnUserCommand;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            base.UnhookGameInstance(gameInstance);

            gameInstance.UserCommandManager.OnUserCommand -= this.UserCommandManager_OnUserCommand;
        }
        /// <summary>
        /// Both "drop" and "dropall" take their Repeat from the number box; any other command
        /// passes through unchanged.
        /// </summary>
        private void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            // Modify drop requests to drop what's in nrof control
            switch (e.Command)
            {
                case "drop":
                case "dropall":
                    // The decimal value is cast to uint, so the box must never allow negatives or
                    // fractions.
                    e.Repeat = (uint)udNrof.Value;
                    break;

            }
        }
    }
}
