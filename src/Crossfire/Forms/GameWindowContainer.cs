/*
 * Sets up the container window as an inventory view that starts hidden and is exported for
 * composition as a GameWindowBase. When the layout is built by hand, it docks the window to the
 * right of the messages window.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using Common.Docking;
using WeifenLuo.WinFormsUI.Docking;
using DockState = WeifenLuo.WinFormsUI.Docking.DockState;

namespace Crossfire.Forms
{

    [Export(typeof(GameWindowBase))]
    public class GameWindowContainer : GameWindowInventoryBase
    {
        public GameWindowContainer()
        {
            Name = "GameWindowContainer";               
            InventoryType = InventoryTypes.Container;
            LoadPriority = 11;
            InitialState = InitialStates.Hidden;
            ShowFilters = false;
            ShowPlayerWeight = false;
        }

        public override Image ToolMenuImage
        {
            get { return Properties.Resources.StorageContainer_16x; }
        }

        public override bool HandleManualLayout(List<GameWindowBase> gameWindows)
        {
            var gameWindowMessages = gameWindows.FirstOrDefault(x => x.Name == "GameWindowMessages");
            // A window found by name but with no Pane has not been docked, so there is nothing to
            // dock against. Returning false reports that no placement was made; returning true
            // means the window was hidden and then docked at a 0.5 proportion.
            if (gameWindowMessages != null && gameWindowMessages.Pane != null)
            {
                Hide();
                this.DockTo(DockPanel, gameWindowMessages.Pane, DockAlignment.Right, 0.5);
                return true;
            }
            return false;
    }
}
}
