/*
 * Lists each image the server sends as a list row showing its face number, the picture scaled into
 * the row, and the picture's size, and empties the list on disconnect. The base class's
 * gameInstance setter calls HookGameInstance and UnhookGameInstance to attach and detach the two
 * handlers. Both handlers change Items only inside lbImages.UIThread. Each item is a Tuple of face
 * number and Image, which listBox1_DrawItem reads back when it paints a row.
 */
using Common.Drawing;
using Common.WinForms;
using CrossfireCore.ServerInterface;
using static CrossfireCore.ServerInterface.MessageHandler;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;

namespace Crossfire.GameWindows.DebugWindows
{
	[Export(typeof(GameWindowBase))]
	public partial class DebugWindowImages : GameWindowBase
	{
		public DebugWindowImages()
		{
			InitializeComponent();
		}

		protected override void HookGameInstance(GameInstance gameInstance)
		{
			gameInstance.ServerToClient.Image2 += this.ServerToClient_Image2;
			gameInstance.Connection.OnStatusChanged += this.Connection_OnStatusChanged;
		}

		protected override void UnhookGameInstance(GameInstance gameInstance)
		{
			gameInstance.ServerToClient.Image2 -= this.ServerToClient_Image2;
			gameInstance.Connection.OnStatusChanged -= this.Connection_OnStatusChanged;
		}

		private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
		{
			// Only a disconnect empties the list; other status changes leave the collected images
			// in place.
			if (e.Status == ConnectionStatuses.Disconnected)
				lbImages.UIThread(delegate ()
				{
					lbImages.Items.Clear();
				});
		}

		private void ServerToClient_Image2(object sender, Image2EventArgs e)
		{
			lbImages.UIThread(delegate()
			{
				// The image is fetched by face number when the event arrives and stored in the
				// tuple, so repainting a row uses the stored image and does not call FaceManager
				// again.
				lbImages.Items.Add(Tuple.Create(e.ImageFace, gameInstance.FaceManager.GetFace(e.ImageFace)));
			});
		}

		private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
		{
			// An index of -1 means there is no item to paint, for example when the empty list gets
			// focus.
			if (e.Index == -1)
				return;

			Tuple<uint, Image> imageTuple = (sender as ListBox).Items[e.Index] as Tuple<uint, Image>;
			// The picture box is twice as wide as the row is tall. For example, a 60-pixel row
			// gives a 120 by 60 picture box, and a 225-pixel-wide row leaves 105 pixels for the
			// text.
			int imagewidth = e.Bounds.Height * 2;

			Rectangle imageRect = new Rectangle(e.Bounds.X, e.Bounds.Y, imagewidth, e.Bounds.Height);
			Rectangle textRect = new Rectangle(e.Bounds.X + imageRect.Width, e.Bounds.Y , e.Bounds.Width - imageRect.Width, e.Bounds.Height);

			Rectangle actualImageBounds = new Rectangle(Point.Empty, imageTuple.Item2.Size).ScaleAspect(imageRect);
			actualImageBounds = actualImageBounds.AlignInside(imageRect, ContentAlignment.MiddleLeft);

			e.DrawBackground();
			e.Graphics.DrawImage(imageTuple.Item2, actualImageBounds);
			StringFormat sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			string text = string.Format("{0} {1}", imageTuple.Item1, imageTuple.Item2.Size);

			// Selected rows draw their text with the highlight text brush so it stays readable on
			// the selection background that DrawBackground painted.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				e.Graphics.DrawString(text, e.Font, SystemBrushes.HighlightText, textRect, sf);
			else
				using (SolidBrush sb = new SolidBrush(e.ForeColor))
					e.Graphics.DrawString(text, e.Font, sb, textRect, sf);
			e.DrawFocusRectangle();
		}
	}
}
