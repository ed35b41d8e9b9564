using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Common.Drawing;
using Common.WinForms;

namespace Crossfire.GameSettings
{
	/// <summary>
	/// Extension methods that paint selection backgrounds and pick text colours from a theme for
	/// list boxes, tree views and list views.
	/// </summary>
	public static class GameSettingsThemeWindowHelper
	{
		// ListBox
		public static void DrawThemedBackground(this GameSettingsThemeWindow theme, ListBox listBox, DrawItemEventArgs drawItemEventArgs)
		{
			// Selected and focused items get the themed style; selected items without focus are
			// painted in the control's own back colour.
			if (!drawItemEventArgs.State.HasFlag(DrawItemState.Selected))
			{
				// default drawing for unselected items
				drawItemEventArgs.DrawBackground();
			}
			else if (!drawItemEventArgs.State.HasFlag(DrawItemState.Focus))
			{
				// if not currently focus, use max background colour to indicate focus
				drawItemEventArgs.DrawBackground(listBox.BackColor);
			}
			else
			{
				Rectangle bgR;
				// Hidden, or any value not listed, draws nothing, so a selected and focused item
				// is left without a background.
				switch (theme.SelectionStyle)
				{
					case GameSettingsThemeWindow.SelectionStyles.Fill:
						drawItemEventArgs.DrawBackground(theme.SelectionBackgroundColour);
						break;

					case GameSettingsThemeWindow.SelectionStyles.ThinOutline:
					case GameSettingsThemeWindow.SelectionStyles.Outline:
					case GameSettingsThemeWindow.SelectionStyles.ThickOutline:
						// select the entire row, and shrink by one pixel to create a border
						bgR = drawItemEventArgs.Bounds;
						// Shrinking the width and height by one keeps the right and bottom edges
						// of the outline inside the item bounds.
						bgR.Shrink(0, 0, 1, 1); // shrink so the border is inside the box, so its drawn inside the bounds

						var bgPen
							= new Pen(
								color: theme.SelectionBackgroundColour,
								width: (int)theme.SelectionStyle);
						// Inset alignment draws the wider pens inward, so a 3 pixel outline stays
						// inside the rectangle.
						bgPen.Alignment = PenAlignment.Inset;

						using (bgPen)
						{
							drawItemEventArgs.Graphics.DrawRectangle(bgPen, bgR);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Selected text uses the theme colour only while focused; Transparent means no override,
		/// so the list box's own colour is kept.
		/// </summary>
		public static Color GetThemedForegroundColour(this GameSettingsThemeWindow theme, ListBox listBox, DrawItemEventArgs drawItemEventArgs)
		{
			Color foreColour = drawItemEventArgs.ForeColor;
			if (drawItemEventArgs.State.HasFlag(DrawItemState.Selected))
			{
				if (!drawItemEventArgs.State.HasFlag(DrawItemState.Focus))
				{
					foreColour = listBox.ForeColor;
				}
				else if (theme.SelectionForegroundColour == Color.Transparent)
				{
					foreColour = listBox.ForeColor;
				}
				else
				{
					foreColour = theme.SelectionForegroundColour;
				}
			}
			return foreColour;
		}




		// TreeView
		public static void DrawThemedBackground(this GameSettingsThemeWindow theme, TreeView treeView, DrawTreeNodeEventArgs drawTreeNodeEventArgs)
		{
			// Unselected nodes are not painted here; their background is left as it is.
			if (!drawTreeNodeEventArgs.State.HasFlag(TreeNodeStates.Selected))
			{
				// unselected nodes keep their default background
			}
			else if (!drawTreeNodeEventArgs.State.HasFlag(TreeNodeStates.Focused))
			{
				// if not currently focus, use max background colour to indicate focus
				drawTreeNodeEventArgs.DrawBackground(treeView.BackColor);
			}
			else
			{
				Rectangle bgR;
				switch (theme.SelectionStyle)
				{
					case GameSettingsThemeWindow.SelectionStyles.Fill:
						drawTreeNodeEventArgs.DrawBackground(theme.SelectionBackgroundColour);
						break;

					case GameSettingsThemeWindow.SelectionStyles.ThinOutline:
					case GameSettingsThemeWindow.SelectionStyles.Outline:
					case GameSettingsThemeWindow.SelectionStyles.ThickOutline:
						// select the entire row, and shrink by one pixel to create a border
						bgR = drawTreeNodeEventArgs.Bounds;
						bgR.Shrink(0, 0, 1, 1); // shrink so the border is inside the box, so its drawn inside the bounds

						var bgPen
							= new Pen(
								color: theme.SelectionBackgroundColour,
								width: (int)theme.SelectionStyle);
						bgPen.Alignment = PenAlignment.Inset;

						using (bgPen)
						{
							drawTreeNodeEventArgs.Graphics.DrawRectangle(bgPen, bgR);
						}
						break;
				}
			}
		}

		/// <summary>
		/// A node without its own colour reports an empty colour, so the tree view's colour is used
		/// instead.
		/// </summary>
		public static Color GetThemedForegroundColour(this GameSettingsThemeWindow theme, TreeView treeView, DrawTreeNodeEventArgs drawTreeNodeEventArgs)
		{
			Color foreColour;
			if (drawTreeNodeEventArgs.State.HasFlag(TreeNodeStates.Selected))
			{
				// Transparent means no override, so the node's own colour is kept for the
				// selection, as it is while the tree is not focused.
				if (theme.SelectionForegroundColour == Color.Transparent || !drawTreeNodeEventArgs.State.HasFlag(TreeNodeStates.Focused))
				{
					foreColour = drawTreeNodeEventArgs.Node.ForeColor;
					if (foreColour.IsEmpty)
					{
						foreColour = treeView.ForeColor;
					}
				}
				else
				{
					foreColour = theme.SelectionForegroundColour;
				}
			}
			else
			{
				foreColour = drawTreeNodeEventArgs.Node.ForeColor;
				if (foreColour.IsEmpty)
				{
					foreColour = treeView.ForeColor;
				}
			}
			return foreColour;
		}



		// ListView
		public static void DrawThemedBackground(this GameSettingsThemeWindow theme, ListView listView, DrawListViewItemEventArgs drawListViewItemEventArgs)
		{
			// The themed style is used when the control is focused, disabled, or shows its
			// selection without focus; otherwise the item is filled like an unselected one.
			if (drawListViewItemEventArgs.Item.Selected)
			{
				// check that the "inactive" colour should be drawn, OR that the control is focused/active
				if ((listView.Focused) || (!listView.Enabled) || (!listView.HideSelection))
				{
					Rectangle bgR;
					// Hidden, or any value not listed, draws nothing over the selected item.
					switch (theme.SelectionStyle)
					{
						case GameSettingsThemeWindow.SelectionStyles.Fill:
							using (var backBrush = new SolidBrush(theme.SelectionBackgroundColour))
							{
								drawListViewItemEventArgs.Graphics.FillRectangle(backBrush, drawListViewItemEventArgs.Bounds);
							}
							break;

						case GameSettingsThemeWindow.SelectionStyles.ThinOutline:
						case GameSettingsThemeWindow.SelectionStyles.Outline:
						case GameSettingsThemeWindow.SelectionStyles.ThickOutline:
							// select the entire row, and shrink by one pixel to create a border
							bgR = drawListViewItemEventArgs.Bounds;
							bgR.Shrink(0, 0, 1, 1); // shrink so the border is inside the box, so its drawn inside the bounds

							var bgPen
								= new Pen(
									color: theme.SelectionBackgroundColour,
									width: (int)theme.SelectionStyle);
							bgPen.Alignment = PenAlignment.Inset;

							using (bgPen)
							{
								drawListViewItemEventArgs.Graphics.DrawRectangle(bgPen, bgR);
							}
							break;
					}
				}
				else
				{
					// not in focus and cannot be selected, so use the background colour as a fallback
					using (var backBrush = new SolidBrush(listView.BackColor))
					{
						drawListViewItemEventArgs.Graphics.FillRectangle(backBrush, drawListViewItemEventArgs.Bounds);
					}
				}
			}
			else
			{
				// not selected, so use the background colour
				using (var backBrush = new SolidBrush(listView.BackColor))
				{
					drawListViewItemEventArgs.Graphics.FillRectangle(backBrush, drawListViewItemEventArgs.Bounds);
				}
			}
		}

		/// <summary>
		/// In details view a selected subitem is only themed when FullRowSelect is on or it is the
		/// first column; other columns get the plain back colour.
		/// </summary>
		public static void DrawThemedBackground(this GameSettingsThemeWindow theme, ListView listView, DrawListViewSubItemEventArgs drawListViewSubItemEventArgs)
		{
			// The FullRowSelect and Header needs to be considered
			// Draw the background of selected items - type agnostic
			if (drawListViewSubItemEventArgs.Item.Selected)
			{
				if ((listView.FullRowSelect) || (drawListViewSubItemEventArgs.ColumnIndex == 0))
				{
					// check that the "inactive" colour should be drawn, OR that the control is focused/active
					if ((listView.Focused) || (!listView.Enabled) || (!listView.HideSelection))
					{
						Rectangle bgR;
						switch (theme.SelectionStyle)
						{
							case GameSettingsThemeWindow.SelectionStyles.Fill:
								using (var backBrush = new SolidBrush(theme.SelectionBackgroundColour))
								{
									drawListViewSubItemEventArgs.Graphics.FillRectangle(backBrush, drawListViewSubItemEventArgs.Bounds);
								}
								break;

							case GameSettingsThemeWindow.SelectionStyles.ThinOutline:
							case GameSettingsThemeWindow.SelectionStyles.Outline:
							case GameSettingsThemeWindow.SelectionStyles.ThickOutline:
								// select the entire row, and shrink by one pixel to create a border
								bgR = drawListViewSubItemEventArgs.Bounds;
								bgR.Shrink(0, 0, 1, 1); // shrink so the border is inside the box, so its drawn inside the bounds

								var bgPen
									= new Pen(
										color: theme.SelectionBackgroundColour,
										width: (int)theme.SelectionStyle);
								bgPen.Alignment = PenAlignment.Inset;

								using (bgPen)
								{
									drawListViewSubItemEventArgs.Graphics.DrawRectangle(bgPen, bgR);
								}
								break;
						}
					}
					else
					{
						// not in focus and cannot be selected, so use the background colour as a fallback
						using (var backBrush = new SolidBrush(listView.BackColor))
						{
							drawListViewSubItemEventArgs.Graphics.FillRectangle(backBrush, drawListViewSubItemEventArgs.Bounds);
						}
					}
				}
				else
				{
					// subitem is not part of the selection, so use the background colour
					using (var backBrush = new SolidBrush(listView.BackColor))
					{
						drawListViewSubItemEventArgs.Graphics.FillRectangle(backBrush, drawListViewSubItemEventArgs.Bounds);
					}
				}
			}
			else
			{
				// not selected, so use the background colour
				using (var backBrush = new SolidBrush(listView.BackColor))
				{
					drawListViewSubItemEventArgs.Graphics.FillRectangle(backBrush, drawListViewSubItemEventArgs.Bounds);
				}
			}
		}




		/// <summary>
		/// The same conditions as the background, so the text colour always matches what was
		/// painted behind it.
		/// </summary>
		public static Color GetThemedForegroundColour(this GameSettingsThemeWindow theme, ListView listView, DrawListViewItemEventArgs drawListViewItemEventArgs)
		{
			// if item selection is supported
			if (drawListViewItemEventArgs.Item.Selected)
			{
				// check that the "inactive" colour should be drawn, OR that the control is focused/active
				if ((listView.Focused) || (!listView.Enabled) || (!listView.HideSelection))
				{
					if (theme.SelectionForegroundColour == Color.Transparent)
						return drawListViewItemEventArgs.Item.ForeColor;
					else
						return theme.SelectionForegroundColour;
				}
			}
			return drawListViewItemEventArgs.Item.ForeColor;
		}

		public static Color GetThemedForegroundColour(this GameSettingsThemeWindow theme, ListView listView, DrawListViewSubItemEventArgs drawListViewSubItemEventArgs)
		{
			if (drawListViewSubItemEventArgs.Item.Selected)
			{
				// The FullRowSelect and Header needs to be considered
				if ((listView.FullRowSelect) || (drawListViewSubItemEventArgs.ColumnIndex == 0))
				{
					// check that the "inactive" colour should be drawn, OR that the control is focused/active
					if ((listView.Focused) || (!listView.Enabled) || (!listView.HideSelection))
					{
						if (theme.SelectionForegroundColour == Color.Transparent)
							return drawListViewSubItemEventArgs.Item.ForeColor;
						else
							return theme.SelectionForegroundColour;
					}
				}
			}
			return drawListViewSubItemEventArgs.Item.ForeColor;
		}
	}
}
