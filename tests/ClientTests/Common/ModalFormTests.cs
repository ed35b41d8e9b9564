using System.Windows.Forms;
using Common.WinForms;
using Xunit;

namespace ClientTests
{
    public class ModalFormTests
    {
        /// <summary>
        /// FormMain opens the character chooser while the login dialog is still closing: the owner stays disabled
        /// until the last dialog over it closes.
        /// </summary>
        [Fact]
        public void OwnerStaysDisabledUntilTheLastDialogOverItCloses()
        {
            using (var owner = new Form())
            using (var login = new ModalForm())
            using (var chooser = new ModalForm())
            {
                DialogResult? result = null;
                owner.Show();
                login.ShowDialog(owner, null);
                chooser.ShowDialog(owner, rc => result = rc);

                login.DialogResult = DialogResult.OK;
                Assert.False(owner.Enabled);

                chooser.Close();
                Assert.True(owner.Enabled);
                Assert.Equal(DialogResult.Cancel, result);
            }
        }
    }
}
