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

        /// <summary>
        /// The character chooser closes itself on the Player message while the creation dialog is still over it.
        /// </summary>
        [Fact]
        public void DialogClosedByItsResultClosesWhileAnotherDialogIsOverIt()
        {
            using (var owner = new Form())
            using (var chooser = new ModalForm())
            using (var create = new ModalForm())
            {
                DialogResult? result = null;
                owner.Show();
                chooser.ShowDialog(owner, rc => result = rc);
                create.ShowDialog(chooser, null);

                chooser.DialogResult = DialogResult.OK;
                Assert.Equal(DialogResult.OK, result);
                Assert.True(owner.Enabled);
            }
        }
    }
}
