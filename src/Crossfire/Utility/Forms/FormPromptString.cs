using System.Drawing;
using System.Windows.Forms;

namespace Crossfire.Utility.Forms
{
    /// <summary>
    /// Asks the player for one line of text. The prompts return null when cancelled.
    /// </summary>
    public class FormPromptString : Form
    {
        public FormPromptString()
        {
            InitializeComponent();
        }

        /// <param name="maxLength">Longest text that can be typed; 0 leaves it unlimited.</param>
        public static string PromptString(IWin32Window owner, string title, string defaultValue = "", int maxLength = 0)
        {
            return Prompt(owner, title, defaultValue, maxLength, false);
        }

        public static string PromptPassword(IWin32Window owner, string title)
        {
            return Prompt(owner, title, string.Empty, 0, true);
        }

        private static string Prompt(IWin32Window owner, string title, string defaultValue, int maxLength, bool password)
        {
            using (FormPromptString form = new FormPromptString())
            {
                form.Text = title;
                form.lblPrompt.Text = title;
                form.tbValue.Text = defaultValue ?? string.Empty;
                form.tbValue.MaxLength = maxLength > 0 ? maxLength : 32767;
                form.tbValue.UseSystemPasswordChar = password;

                return form.ShowDialog(owner) == DialogResult.OK ? form.tbValue.Text : null;
            }
        }

        private Label lblPrompt;
        private TextBox tbValue;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblPrompt = new Label();
            this.tbValue = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblPrompt
            //
            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new Point(12, 9);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.TabIndex = 0;
            //
            // tbValue
            //
            this.tbValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbValue.Location = new Point(12, 30);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new Size(310, 20);
            this.tbValue.TabIndex = 1;
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(166, 62);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(247, 62);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            //
            // FormPromptString
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 97);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPromptString";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
