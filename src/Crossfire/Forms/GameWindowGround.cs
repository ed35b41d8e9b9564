/*
 * Sets up the ground inventory window and docks it under the player inventory during manual
 * layout. While hooked to a game instance, it listens for user commands so that a take command
 * repeats as many times as the udNrof count.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using Crossfire.Managers;
using WeifenLuo.WinFormsUI.Docking;

namespace Crossfire.Forms
{

    [Export(typeof(GameWindowBase))]
    public class GameWindowGround : GameWindowInventoryBase
    {
         public GameWindowGround()
        {
            Name = "GameWindowGround";               
            InventoryType = InventoryTypes.Ground;
            LoadPriority = 12;
            ShowFilters = false;
            ShowPlayerWeight = false;
        }

        public override Image ToolMenuImage
        {
            get { return Properties.Resources.Flower_16x; }
        }

        public override bool HandleManualLayout(List<GameWindowBase> gameWindows)
        {
            // This name must match the Name set in GameWindowInventory's constructor; if it does
            // not, the lookup finds nothing and this window is left unplaced.
            var gameWindowInventory = gameWindows.FirstOrDefault(x => x.Name == "GameWindowInventory");
            if (gameWindowInventory != null && gameWindowInventory.Pane != null)
            {
                Show(gameWindowInventory.Pane, DockAlignment.Bottom, 0.25);
                gameWindowInventory.Show();
                return true;
            }
            return false;
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {          
            base.HookGameInstance(gameInstance);
            gameInstance.UserCommandManager.OnUserCommand += UserCommandManager_OnUserCommand;
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            base.UnhookGameInstance(gameInstance);
            // Unhook must remove the same handler that Hook added. Otherwise a later hook adds a
            // second handler and each command is handled twice.
            gameInstance.UserCommandManager.OnUserCommand -= UserCommandManager_OnUserCommand;
        }
        private void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            // ToLower makes the match case-insensitive, so Take or TAKE also qualify. The decimal
            // count is cast to uint, dropping any fraction; a count of 3 gives Repeat 3. Other
            // commands leave Repeat as it was.
            if (e.Command.ToLower() == "take")
                e.Repeat = (uint)udNrof.Value;
            return;
        }
    }
}
