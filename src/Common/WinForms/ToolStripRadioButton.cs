using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms
{
    /// <summary>
    /// A tool strip button that acts as a radio button: clicking checks it, and checking it
    /// unchecks the other radio buttons of the same group on its strip. CheckedChanged fires for
    /// both.
    /// </summary>
    public class ToolStripRadioButton : ToolStripButton
    {
        /// <summary>
        /// Buttons start in group 1, the group callers look in.
        /// </summary>
        [DefaultValue(1)]
        public int RadioGroup { get; set; } = 1;

        public static ToolStripRadioButton GetCheckedItem(ToolStripItemCollection items, int group)
        {
            return items.OfType<ToolStripRadioButton>().FirstOrDefault(x => x.RadioGroup == group && x.Checked);
        }

        protected override void OnClick(EventArgs e)
        {
            Checked = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && Owner != null)
            {
                foreach (ToolStripRadioButton other in Owner.Items.OfType<ToolStripRadioButton>().Where(x => x != this && x.RadioGroup == RadioGroup))
                {
                    other.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }
    }
}
