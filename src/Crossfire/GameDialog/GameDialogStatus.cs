/*
 * Status dialog with a title, a settable subtitle and description, and a cancel link that sets the
 * dialog result to Cancel.
 */
using Common.WinForms;
using System.ComponentModel;
using System.Windows.Forms;

namespace Crossfire.GameDialog
{
	public partial class GameDialogStatus : GameDialogBase
	{
		public GameDialogStatus()
		{
			// Must run first, because the labels used below are created here.
			InitializeComponent();

			lblTitle.EnableMoveFormOnMouseDown();
			lblSubtitle1.EnableMoveFormOnMouseDown();
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string SubTitle { get { return lblSubtitle1.Text; } set { lblSubtitle1.Text = value; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string Description { get { return lblDescription.Text; } set { lblDescription.Text = value; } }

		private void llCancelConnection_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Gives the same result the Escape key gives through the designer's
			// EscapeKeyDialogResult setting.
			DialogResult = DialogResult.Cancel;
		}
	}
}
