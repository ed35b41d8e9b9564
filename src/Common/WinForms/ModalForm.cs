using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms
{
    /// <summary>
    /// A dialog that can be shown modally without blocking: ShowDialog(owner, callback) disables
    /// the owner, returns at once, and calls back with the result when the dialog closes. Setting
    /// DialogResult closes it, as for a modal dialog.
    /// </summary>
    public class ModalForm : Form
    {
        private bool _shownModeless;

        /// <summary>
        /// The result the Escape key closes the dialog with; None leaves Escape alone.
        /// </summary>
        [DefaultValue(DialogResult.None)]
        public DialogResult EscapeKeyDialogResult { get; set; } = DialogResult.None;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DialogResult DialogResult
        {
            get { return base.DialogResult; }
            set
            {
                base.DialogResult = value;
                if (_shownModeless && value != DialogResult.None)
                {
                    // Mono ignores Close on a disabled form, which this is while a dialog is over it.
                    Enabled = true;
                    Close();
                }
            }
        }

        public void ShowDialog(IWin32Window owner, Action<DialogResult> callback)
        {
            Form ownerForm = owner as Form;
            _shownModeless = true;

            FormClosed += (s, e) =>
            {
                if (ownerForm != null)
                {
                    // Another dialog still shown over the same owner keeps it disabled.
                    ModalForm other = ownerForm.OwnedForms.OfType<ModalForm>().FirstOrDefault(x => x != this && x._shownModeless && x.Visible);
                    ownerForm.Enabled = other == null;
                    (other ?? ownerForm).Activate();
                }
                // Closing by other means counts as Cancel, as for a modal dialog.
                callback?.Invoke(base.DialogResult == DialogResult.None ? DialogResult.Cancel : base.DialogResult);
            };

            if (ownerForm != null)
            {
                ownerForm.Enabled = false;
            }
            Show(owner);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && EscapeKeyDialogResult != DialogResult.None)
            {
                DialogResult = EscapeKeyDialogResult;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
