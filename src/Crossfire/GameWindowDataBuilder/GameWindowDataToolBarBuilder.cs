/*
 * Builds tool bars from the Toolbars collection of the loaded game data. The root is an extended
 * tool strip with a hidden grip and one pixel of padding. Items placed directly on the strip
 * become buttons or drop-down buttons. Items nested inside a group become menu items.
 */
using CrossfireData;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Crossfire.GameWindowDataBuilder
{
    public class GameWindowDataToolBarBuilder : GameWindowDataBuilder<ToolStrip>
    {
        protected override IEnumerable<GameCommandGroupBase> GameDataStore
        {
            get
            {
                return GameDataLoader.GameData.Toolbars;
            }
        }

        protected override ToolStrip CreateControl(CrossfireData.GameCommandGroupBase gameCommandGroupBase)
        {
            return new IxriTo.WinForms.Controls.ExtendedToolStrip
            {
                GripStyle = ToolStripGripStyle.Hidden,
                Padding = new System.Windows.Forms.Padding(1)
            };
        }

        protected override ToolStripItem CreateCommandControl(CrossfireData.GameCommand command, System.ComponentModel.Component parent)
        {
            // The parent is the root strip only for top-level entries. Nested entries receive
            // their group's drop-down item, which is not a ToolStrip, so they get menu items.
            if (parent is ToolStrip)
                return new ToolStripButton();
            else
                return new ToolStripMenuItem();
        }

        protected override ToolStripDropDownItem CreateGroupControl(CrossfireData.GameCommandGroup commandGroup, System.ComponentModel.Component parent)
        {
            if (parent is ToolStrip)
                return new ToolStripDropDownButton();
            else
                return new ToolStripMenuItem();
        }
    }
}
