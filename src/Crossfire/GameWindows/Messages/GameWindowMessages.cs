/*
 * Is exported through MEF as the primary messages window. Its constructor turns on the command
 * input and sets load priority 15, one after the critical messages window's 14.
 */
using System.Windows.Forms;
using System.ComponentModel.Composition;

using WeifenLuo.WinFormsUI.Docking;

using Crossfire;
using Crossfire.GameWindows;
using Crossfire.GameWindows.Messages;

namespace Crossfire.GameWindows.Messages
{
    [Export(typeof(GameWindowBase))]
    public class GameWindowMessages : GameWindowMessageBase
    {
        public GameWindowMessages()
            : base()
        {
            this.Name = "GameWindowMessages";
            ShowCommandWindow = true;

            LoadPriority = 15;
            PrimaryMessageWindow = true;
        }
    }
}
