/*
 * Sets up a message window limited to attribute, communication and victim messages. During manual
 * layout it docks this window below the window named GameWindowCharacter.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using CrossfireCore.NewClient;
using WeifenLuo.WinFormsUI.Docking;
using System.Linq;
using DockState = WeifenLuo.WinFormsUI.Docking.DockState;

namespace Crossfire.Forms
{
    [Export(typeof(GameWindowBase))]
    public class GameWindowCriticalMessages : GameWindowMessageBase
    {
        public GameWindowCriticalMessages()
        {
            Name = "Critical Messages";
            Text = "Critical Messages";
            LoadPriority = 14;
            MessageFilters = new List<MsgTypes> { MsgTypes.Attribute, MsgTypes.Communication, MsgTypes.Victim };
        }

        public override bool HandleManualLayout(List<GameWindowBase> gameWindows)
        {
            var gameWindowCharacter = gameWindows.FirstOrDefault(x => x.Name == "GameWindowCharacter");
            if (gameWindowCharacter != null && gameWindowCharacter.Pane != null)
            {
                // Takes the bottom quarter (proportion 0.25) of the character window's pane.
                // Showing the character window again afterwards makes it active once more after
                // the split.
                Show(gameWindowCharacter.Pane, DockAlignment.Bottom, 0.25);
                gameWindowCharacter.Show();
                return true;
            }
            return false;
        }
    }
}
