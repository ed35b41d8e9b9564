using System.Drawing;
using System.Windows.Forms;

namespace Crossfire.Utility.Forms
{
    /// <summary>
    /// Shows a server query and takes the player's answer: mode 1 takes a single character, hide
    /// masks the typed text (passwords). Returns null when cancelled.
    /// </summary>
    public class FormQuery : Form
    {
        public FormQuery()
        {
            InitializeComponent();
        }

        public static string Query(IWin32Window owner, string text, int mode, bool hide)
        {
            using (FormQuery form = new FormQuery())
            {
                form.tbQuery.Text = (text ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");
                form.tbAnswer.MaxLength = mode == 1 ? 1 : 32767;
                form.tbAnswer.UseSystemPasswordChar = hide;

                return form.ShowDialog(owner) == DialogResult.OK ? form.tbAnswer.Text : null;
            }
        }

        private TextBox tbQuery;
        private TextBox tbAnswer;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.tbQuery = new TextBox();
            this.tbAnswer = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // tbQuery
            //
            this.tbQuery.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbQuery.Location = new Point(12, 12);
            this.tbQuery.Multiline = true;
            this.tbQuery.Name = "tbQuery";
            this.tbQuery.ReadOnly = true;
            this.tbQuery.ScrollBars = ScrollBars.Vertical;
            this.tbQuery.Size = new Size(360, 110);
            this.tbQuery.TabStop = false;
            //
            // tbAnswer
            //
            this.tbAnswer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbAnswer.Location = new Point(12, 130);
            this.tbAnswer.Name = "tbAnswer";
            this.tbAnswer.Size = new Size(360, 20);
            this.tbAnswer.TabIndex = 0;
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 160);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            //
            // FormQuery
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 195);
            this.Controls.Add(this.tbQuery);
            this.Controls.Add(this.tbAnswer);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormQuery";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Query";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
