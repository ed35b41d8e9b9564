/*
 * Is exported through MEF as a GameWindowBase and shows only Attribute, Communication and Victim
 * messages. When a window named "GameWindowCharacter" with a dock pane exists, its layout docks it
 * below that window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Composition;

using WeifenLuo.WinFormsUI.Docking;

using CrossfireCore.NewClient;

using Crossfire;
using Crossfire.GameWindows;
using Crossfire.GameWindows.Messages;

namespace Crossfire.GameWindows.Messages
{
    [Export(typeof(GameWindowBase))]
    public class GameWindowCriticalMessages : GameWindowMessageBase
    {
        public GameWindowCriticalMessages()
            : base()
        {
            this.Name = "GameWindowCriticalMessages";
            this.Text = "Critical Messages";

            LoadPriority = 14;
            MessageFilters = new List<MsgTypes>()
            {
                MsgTypes.Attribute,
                MsgTypes.Communication,
                MsgTypes.Victim
            };
        }
        public override bool HandleManualLayout(List<GameWindowBase> gameWindows)
        {
            // Returns false when the character window is missing or not yet docked in a pane.
            // Otherwise it splits that pane so this window takes the bottom 25 percent, then shows
            // the character window again.
            GameWindowBase character = gameWindows.FirstOrDefault(x => x.Name == "GameWindowCharacter");
            if (character == null ||
                character.Pane == null)
                return false;

            Show(character.Pane, DockAlignment.Bottom, 0.25);
            character.Show();
            return true;
        }
    }
}
