/*
 * Sets up the player inventory window. While attached to a game instance, it sets the repeat count
 * of drop and dropall commands from its udNrof control.
 */
using System.ComponentModel.Composition;
using Common.Docking;
using Crossfire.Managers;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.Forms
{
    [Export(typeof(GameWindowBase))]
    public class GameWindowInventory : GameWindowInventoryBase
    {
        public GameWindowInventory()
        {
            Name = "GameWindowInventory";
            LoadPriority = 18;
            InventoryType = InventoryTypes.Player;                     
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {          
            base.HookGameInstance(gameInstance);
            gameInstance.UserCommandManager.OnUserCommand += UserCommandManager_OnUserCommand;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            base.UnhookGameInstance(gameInstance);
            gameInstance.UserCommandManager.OnUserCommand -= UserCommandManager_OnUserCommand;
        }
        /// <summary>
        /// The ground window subscribes to the same OnUserCommand event. The two handlers split the
        /// commands, drop and dropall here and take there, so neither overwrites the Repeat the
        /// other sets.
        /// </summary>
        private void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            if (e.Command.ToLower() == "drop" || e.Command.ToLower() == "dropall")
                e.Repeat = (uint)udNrof.Value;
            return;
        }
    }
}
