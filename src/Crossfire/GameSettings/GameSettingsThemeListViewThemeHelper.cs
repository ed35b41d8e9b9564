/*
 * Themes an owner-drawn ListView. A ListViewOwnerDrawHelper raises one drawing event per view
 * mode, and the handlers here paint each item with the colours and selection style of the assigned
 * GameSettingsThemeWindow, using that theme's drawing extension methods. Until a Theme is
 * assigned, every handler asks the owner-draw helper to draw the default way. Each themed handler
 * first picks the selection-aware text colour, then paints the background, then draws the image
 * and text over it, so the text lands on top of any selection fill or outline.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using IxriTo.WinForms.Helpers.ListViewHelpers;
using IxriTo.WinForms.Helpers.ListViewHelpers.ListViewOwnerDraw;

using Common.Drawing;
using Common.WinForms;

namespace Crossfire.GameSettings
{
	public class GameSettingsThemeListViewThemeHelper
	{
		private ListView listView;
		private ListViewOwnerDrawHelper listViewDrawHelper;


		/// <summary>
		/// Subscribes all handlers once, at construction. The List, LargeIcon and SmallIcon views
		/// share one handler that draws background, image and text. Details, Tile and the selected
		/// full-row background each get their own handler.
		/// </summary>
		public GameSettingsThemeListViewThemeHelper( ListView listView )
		{
			this.listView = listView;

			this.listViewDrawHelper = new ListViewOwnerDrawHelper( listView );
			this.listViewDrawHelper.OwnerDrawItemList += new EventHandler<ListViewOwnerDrawItemEventArgs>( this.ListViewDrawHelper_OwnerDrawItem );
			this.listViewDrawHelper.OwnerDrawItemLargeIcon += new EventHandler<ListViewOwnerDrawItemEventArgs>( this.ListViewDrawHelper_OwnerDrawItem );
			this.listViewDrawHelper.OwnerDrawItemSmallIcon += new EventHandler<ListViewOwnerDrawItemEventArgs>( this.ListViewDrawHelper_OwnerDrawItem );

			this.listViewDrawHelper.OwnerDrawItemDetails += new EventHandler<ListViewOwnerDrawItemDetailsEventArgs>( this.ListViewDrawHelper_OwnerDrawItemDetails );

			this.listViewDrawHelper.OwnerDrawItemTile += new EventHandler<ListViewOwnerDrawItemTileEventArgs>( this.ListViewDrawHelper_OwnerDrawItemTile );

			this.listViewDrawHelper.OwnerDrawSelectedItemDetailsFullRowBackground
					+= new EventHandler<ListViewOwnerDrawSelectedItemDetailsFullRowBackgroundEventArgs>
					(
						this.ListViewDrawHelper_OwnerDrawSelectedItemDetailsFullRowBackground
					);
		}



		private GameSettingsThemeWindow _theme;
		/// <summary>
		/// Assigning a theme invalidates the list view, so it repaints at once with the new
		/// colours. Assigning null sends every handler back to default drawing.
		/// </summary>
		public GameSettingsThemeWindow Theme
		{
			get { return this._theme; }
			set
			{
				this._theme = value;
				this.listView.Invalidate();
			}
		}


		/// <summary>
		/// Paints the full-row background of a selected Details item using the theme's
		/// SelectionStyle.
		/// </summary>
		private void ListViewDrawHelper_OwnerDrawSelectedItemDetailsFullRowBackground( object sender, ListViewOwnerDrawSelectedItemDetailsFullRowBackgroundEventArgs e )
		{
			if( this.Theme == null )
			{
				e.DrawDefault = true;
				return;
			}

			this.Theme.DrawThemedBackground( this.listView, e.EventArgs );
		}

		private void ListViewDrawHelper_OwnerDrawItemTile( object sender, ListViewOwnerDrawItemTileEventArgs e )
		{
			if( this.Theme == null )
			{
				e.DrawDefault = true;
				return;
			}

			Color foreColour;

			// set foreground colour based on selection colours
			foreColour = this.Theme.GetThemedForegroundColour( this.listView, e.EventArgs );

			this.Theme.DrawThemedBackground( this.listView, e.EventArgs );

			// draw the item image
			e.DrawImage();

			// Set before DrawText, which then draws the tile text with the selection-aware colour
			// as the main colour and the theme's SecondaryForegroundColour as the second colour.
			e.TilesIncludeColumnHeaders = true;

			e.DrawText( foreColour, this.Theme.SecondaryForegroundColour );
		}

		private void ListViewDrawHelper_OwnerDrawItemDetails( object sender, ListViewOwnerDrawItemDetailsEventArgs e )
		{
			if( this.Theme == null )
			{
				e.DrawDefault = true;
				return;
			}

			Color foreColour;

			// set foreground colour based on selection colours
			foreColour = this.Theme.GetThemedForegroundColour( this.listView, e.EventArgs );

			// Paints the background only when the owner-draw helper says this item may draw its
			// background and focus rectangle. Otherwise the image and text are drawn over whatever
			// is already there.
			if( e.CanDrawBackgroundAndFocusRectangle )
			{
				this.Theme.DrawThemedBackground( this.listView, e.EventArgs );
			}

			// draw the item image
			e.DrawImage();

			// draw only the item text, not subitems
			e.DrawText( foreColour );
		}

		private void ListViewDrawHelper_OwnerDrawItem( object sender, ListViewOwnerDrawItemEventArgs e )
		{
			if( this.Theme == null )
			{
				e.DrawDefault = true;
				return;
			}

			Color foreColour;
			foreColour = this.Theme.GetThemedForegroundColour( this.listView, e.EventArgs );

			this.Theme.DrawThemedBackground( this.listView, e.EventArgs );

			e.DrawImage();

			e.DrawText( foreColour );
		}

	}
}
