using System.Drawing;
using System.Windows.Forms;

namespace Crossfire.Utility.Forms
{
    /// <summary>
    /// A message box for long text, plain or RTF.
    /// </summary>
    public class FormFormattedMessageBox : Form
    {
        public FormFormattedMessageBox()
        {
            InitializeComponent();
        }

        public static void Show(IWin32Window owner, string text, string caption)
        {
            using (FormFormattedMessageBox form = new FormFormattedMessageBox() { Text = caption })
            {
                form.rtbMessage.Text = text;
                form.ShowDialog(owner);
            }
        }

        public static void ShowRtf(IWin32Window owner, string rtf, string caption)
        {
            using (FormFormattedMessageBox form = new FormFormattedMessageBox() { Text = caption })
            {
                form.rtbMessage.Rtf = rtf;
                form.ShowDialog(owner);
            }
        }

        private RichTextBox rtbMessage;
        private Button btnOK;

        private void InitializeComponent()
        {
            this.rtbMessage = new RichTextBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            //
            // rtbMessage
            //
            this.rtbMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rtbMessage.BackColor = SystemColors.Window;
            this.rtbMessage.Location = new Point(12, 12);
            this.rtbMessage.Name = "rtbMessage";
            this.rtbMessage.ReadOnly = true;
            this.rtbMessage.Size = new Size(460, 200);
            this.rtbMessage.TabStop = false;
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(397, 220);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            //
            // FormFormattedMessageBox
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(484, 255);
            this.Controls.Add(this.rtbMessage);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFormattedMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
