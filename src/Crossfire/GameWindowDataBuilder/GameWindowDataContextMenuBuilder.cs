/*
 * Makes the generic builder produce context menus: the root is a new ContextMenuStrip, and every
 * group and command becomes a ToolStripMenuItem, whatever its parent. Subclasses only supply the
 * source collection.
 */
using System.Windows.Forms;

namespace Crossfire.GameWindowDataBuilder
{
    public abstract class GameWindowDataContextMenuBuilder : GameWindowDataBuilder<ContextMenuStrip>
    {
        protected override ContextMenuStrip CreateControl(CrossfireData.GameCommandGroupBase gameCommandGroupBase)
        {
            return new ContextMenuStrip();
        }

        protected override ToolStripDropDownItem CreateGroupControl(CrossfireData.GameCommandGroup commandGroup, System.ComponentModel.Component parent)
        {
            return new ToolStripMenuItem();
        }

        protected override ToolStripItem CreateCommandControl(CrossfireData.GameCommand command, System.ComponentModel.Component parent)
        {
            return new ToolStripMenuItem();
        }
    }
}
