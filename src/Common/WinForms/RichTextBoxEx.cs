using System.Windows.Forms;

namespace Common.WinForms
{
    public class RichTextBoxEx : RichTextBox
    {
        /// <summary>
        /// Appends an RTF fragment at the end and scrolls to it.
        /// </summary>
        public void AppendRtf(string rtf)
        {
            Select(TextLength, 0);
            SelectedRtf = rtf;
            ScrollToCaret();
        }
    }
}
