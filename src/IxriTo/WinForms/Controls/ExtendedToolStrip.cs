using System.Windows.Forms;

namespace IxriTo.WinForms.Controls
{
    /// <summary>
    /// The tool strip of the windows' toolbars; the windows use only ToolStrip's own members.
    /// </summary>
    public class ExtendedToolStrip : ToolStrip
    {
    }
}
