/*
 * Shows the most recent magic map sent by the server as a grid of coloured squares in a docked
 * window. The server's MagicMap event, subscribed in HookGameInstance, stores the event data in
 * _magicMap, repaints and shows the window; the paint handler then sizes square cells to fit the
 * control. A one-second timer flips _Blink so the player's square flashes blue, and the Clear
 * action or ClearGameWindow drops the stored map, after which the control paints plain black.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using System.Drawing;
using System.ComponentModel.Composition;

using WeifenLuo.WinFormsUI.Docking;

using CrossfireCore;
using CrossfireCore.ServerInterface.MessageParser;
using Common.WinForms;
using Common.WinForms.ActionMenuHelper;
using Common.Drawing;
using Common.Memory;
using Crossfire.Properties;
using CrossfireCore.NewClient;

namespace Crossfire.Forms
{
  [Export(typeof(GameWindowBase))]
  public partial class GameWindowMagicMap : GameWindowBase, IGameWindowMap
  {
    /// <summary>
    /// Pixel margin trimmed from each side of the control before the cell size is worked out.
    /// </summary>
    private const int MapControlOffset = 3;

    /// <summary>
    /// Last map received, or null when there is nothing to draw.
    /// </summary>
    private MagicMapEventArgs _magicMap;
    private bool _Blink = false;

    private GenericActionMenuHelper<MapControl,object> _controlActionHelper;

    public GameWindowMagicMap()
    {
      InitializeComponent();

      _controlActionHelper = new GenericActionMenuHelper<MapControl, object>(mapControl1);
      // The helper always sees the map control as selected, so the Clear action is always
      // available.
      _controlActionHelper.GetIsItemSelected += delegate(object s, GenericActionMenuHelper<MapControl, object>.IsItemSelectedEventArgs e) { e.IsItemSelected = true; };
      _controlActionHelper.GetSelectedItem += delegate(object s, GenericActionMenuHelper<MapControl, object>.SelectedItemEventArgs e) { e.SelectedItem = mapControl1; };
      _controlActionHelper.AddAction("Clear",null,mapControl =>
      {
        _magicMap = null;
        mapControl1.Invalidate();
      },ActionShortcuts.MiddleMouseClick);
    }

    public override Image ToolMenuImage => Resources.Treemap_16x;
    
    public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.Image;

    protected override void HookGameInstance(GameInstance gameInstance)
    {
      gameInstance.ServerToClient.MagicMap += ServerToClient_MagicMap;
    }

    /// <summary>
    /// Must remove the same handler HookGameInstance added, so a detached game stops feeding maps
    /// into this window.
    /// </summary>
    protected override void UnhookGameInstance(GameInstance gameInstance)
    {
      gameInstance.ServerToClient.MagicMap -= ServerToClient_MagicMap;
    }

    protected override void ClearGameWindow(ClearTypeFlags ClearTypes)
    {
      // ClearTypes is not inspected: any clear request drops the stored map.
      _magicMap = null;
      mapControl1.Invalidate();
    }

    private void ServerToClient_MagicMap(object sender, MagicMapEventArgs e)
    {
      _magicMap = e;
      mapControl1.Invalidate();
      // Show runs through UIThread, so a map arriving while the window is hidden brings it back
      // into view.
      this.UIThread(() => Show());
    }

    private void GameWindowMap_SizeChanged(object sender, EventArgs e)
    {
      mapControl1.Invalidate();
    }

    private void timerBlink_Tick(object sender, EventArgs e)
    {
      _Blink = !_Blink;
      // The flag keeps flipping while hidden, but only a visible window is repainted.
      if (!IsHidden) mapControl1.Invalidate();
    }

    /// <summary>
    /// Maps the server's draw colours to screen colours, several as nearby shades such as White as
    /// Gainsboro and Blue as DodgerBlue; any value not listed falls back to black.
    /// </summary>
    public static Color GetNDIColor(NewDrawInfo ndiColor)
    {
      Color cell_color;
      switch (ndiColor)
      {
        case NewDrawInfo.Black:
          cell_color = Color.Black;
          break;
        case NewDrawInfo.White:
          cell_color = Color.Gainsboro;
          break;
        case NewDrawInfo.Navy:
          cell_color = Color.Navy;
          break;
        case NewDrawInfo.Red:
          cell_color = Color.Red;
          break;
        case NewDrawInfo.Orange:
          cell_color = Color.Orange;
          break;
        case NewDrawInfo.Blue:
          cell_color = Color.DodgerBlue;
          break;
        case NewDrawInfo.DarkOrange:
          cell_color = Color.DarkOrange;
          break;
        case NewDrawInfo.Green:
          cell_color = Color.SeaGreen;
          break;
        case NewDrawInfo.LightGreen:
          cell_color = Color.DarkSeaGreen;
          break;
        case NewDrawInfo.Grey:
          cell_color = Color.Gray;
          break;
        case NewDrawInfo.Brown:
          cell_color = Color.Sienna;
          break;
        case NewDrawInfo.Gold:
          cell_color = Color.Gold;
          break;
        case NewDrawInfo.Tan:
          cell_color = Color.Khaki;
          break;
        default:
          cell_color = Color.Black;
          break;
      }
      return cell_color;
    }

    private void mapControl_Paint(object sender, PaintEventArgs e)
    {
      if (_magicMap == null) { e.Graphics.FillRectangle(Brushes.Black, mapControl1.ClientRectangle); return; }

      Rectangle rect = mapControl1.ClientRectangle;
      rect.Inflate(-MapControlOffset, -MapControlOffset);

      // Cells are square and sized by the tighter axis. With the 534x411 control the inflated
      // rectangle is 528x405; a 64x64 map gives 528/64 = 8 and 405/64 = 6, so each cell is 6
      // pixels and the map is 384x384.
      int CellWidth = (int)Math.Floor((float)rect.Width / (float)_magicMap.Width);
      int CellHeight = (int)Math.Floor((float)rect.Height / (float)_magicMap.Height);
      CellWidth = CellHeight = Math.Min(CellWidth,CellHeight);

      rect.Width = _magicMap.Width * CellWidth;
      rect.Height = _magicMap.Height * CellHeight;

      // Centred on the whole client area, not the inflated one: X = 534/2 - 384/2 = 75 and Y =
      // 411/2 - 384/2 = 13.
      rect.X = mapControl1.ClientRectangle.Width / 2 - rect.Width / 2;
      rect.Y = mapControl1.ClientRectangle.Height / 2 - rect.Height / 2;

      // Only the part of the map that is being repainted is cleared to black.
      Rectangle ClipRect = e.ClipRectangle;
      ClipRect.Intersect(rect);

      e.Graphics.FillRectangle(Brushes.Black, ClipRect);

      e.Graphics.DrawRectangle(Pens.SlateGray, rect.X, rect.Y, rect.Width + 1, rect.Height + 1);

      // Cells drawn after this cannot spill outside the map rectangle.
      e.Graphics.SetClip(rect, System.Drawing.Drawing2D.CombineMode.Replace);

      int iPos = 0;
      for (int ycnt = 0; ycnt < _magicMap.Height; ycnt++)
      {
        for (int xcnt = 0; xcnt < _magicMap.Width; xcnt++)
        {
          Rectangle thisSquare = new Rectangle((xcnt * CellWidth) + rect.X, (ycnt * CellHeight) + rect.Y, CellWidth, CellHeight);
          // Cells outside the invalidated area are skipped, but iPos still advances below so it
          // stays in step with the row-major MapData.
          if (e.ClipRectangle.IntersectsWith(thisSquare))
          {
            // The low four bits of each byte select the colour; bit 0x40 asks for an outline.
            NewDrawInfo ndiColor = (NewDrawInfo)(_magicMap.MapData[iPos] & 0xf);

            // True only on the ticks where _Blink is set, so with the 1000 ms timer the player's
            // square is blue for one second and normal for the next.
            var isPlayer = (xcnt == _magicMap.PlayerX && ycnt == _magicMap.PlayerY && _Blink);

            using (var brush = new SolidBrush(isPlayer ? Color.Blue : GetNDIColor(ndiColor)))
            {
              e.Graphics.FillRectangle(brush, thisSquare);
            }
            thisSquare.Shrink(0, 0, 1, 1);

            // Outlines use a white pen on black cells and black elsewhere so they stay visible;
            // the player square is outlined whenever it is drawn blue.
            if ((_magicMap.MapData[iPos] & 0x40) != 0 || isPlayer)
              e.Graphics.DrawRectangle(ndiColor == NewDrawInfo.Black ? Pens.White : Pens.Black, thisSquare);
          }

          iPos++;
        }
      }

    }

    /// <summary>
    /// Explicit IGameWindowMap member that forwards to the window's own Focus.
    /// </summary>
    bool IGameWindowMap.Focus()
    {
      return base.Focus();
    }
  }
}
