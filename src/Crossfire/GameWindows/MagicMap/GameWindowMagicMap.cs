/*
 * Shows the magic map the server sends as a grid of square cells, centered in the window.
 * ServerToClient_MagicMap stores the latest event data, repaints the control and shows the window.
 * mapControl_Paint colors each cell from the low four bits of its map byte and outlines cells
 * whose 0x40 bit is set. A timer flips _Blink about once a second, so the player's cell alternates
 * between blue and its map color. The Clear action (middle click) and ClearGameWindow both drop
 * the stored map, which leaves a plain black control.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using WeifenLuo.WinFormsUI.Docking;
using Common.Drawing;
using Common.WinForms;
using Common.WinForms.ActionMenuHelper;

using System.ComponentModel.Composition;

using static CrossfireCore.ServerInterface.MessageHandler;
using CrossfireCore.ServerInterface;
using CrossfireCore.NewClient;
using Crossfire.Utility.Controls;

namespace Crossfire.GameWindows.MagicMap
{
    [Export(typeof(GameWindowBase))]
    public partial class GameWindowMagicMap : GameWindowBase, IGameWindowMap
    {
        /// <summary>
        /// Pixels removed from each side of the client area before the cell size is worked out.
        /// </summary>
        private const int MapControlOffset = 3;
        /// <summary>
        /// Latest map from the server. Null means there is nothing to draw, and Paint just fills
        /// the control black.
        /// </summary>
        private MagicMapEventArgs _magicMap;
        /// <summary>
        /// Flipped on every timer tick. While true, the player's cell is filled blue instead of its
        /// map color.
        /// </summary>
        bool _Blink;
       
        GenericActionMenuHelper<SelectableControl, object> _controlActionHelper;
        public GameWindowMagicMap()
        {
            InitializeComponent();
            // The helper always reports the map control as the selected item, so the Clear action
            // can always run.
            _controlActionHelper = new GenericActionMenuHelper<SelectableControl, object>(mapControl1);
            _controlActionHelper.GetSelectedItem += delegate(object s, GenericActionMenuHelper<SelectableControl, object>.SelectedItemEventArgs e) { e.SelectedItem = mapControl1; };
            _controlActionHelper.GetIsItemSelected += delegate(object s, GenericActionMenuHelper<SelectableControl, object>.IsItemSelectedEventArgs e) { e.IsItemSelected = true; };
            _controlActionHelper.AddAction("Clear", null, delegate(object mapControl) { _magicMap = null; mapControl1.Invalidate(); }, ActionShortcuts.MiddleMouseClick);
        }

        public override Image ToolMenuImage { get { return Properties.Resources.Treemap_16x; } }
        public override ToolStripItemDisplayStyle ToolBarDisplayStyle
        {
            get { return ToolStripItemDisplayStyle.Image; }
        }

        protected override void HookGameInstance(GameInstance gameInstance)
        {
            gameInstance.ServerToClient.MagicMap += new EventHandler<MagicMapEventArgs>(ServerToClient_MagicMap);
            // Claims the game's MapWindow slot only if it is empty, so a window already registered
            // keeps it.
            if (gameInstance.MapWindow == null)
            {
                gameInstance.MapWindow = this;
            }
        }

        protected override void UnhookGameInstance(GameInstance gameInstance)
        {
            gameInstance.ServerToClient.MagicMap -= new EventHandler<MagicMapEventArgs>(ServerToClient_MagicMap);
            // Releases the slot only if this window holds it, so another window's registration is
            // left alone.
            if (gameInstance.MapWindow == this)
            {
                gameInstance.MapWindow = null;
            }
        }

        protected override void ClearGameWindow(ClearTypeFlags ClearTypes)
        {
            _magicMap = null;
            mapControl1.Invalidate();
        }

        void ServerToClient_MagicMap(object sender, MagicMapEventArgs e)
        {
            _magicMap = e;
            // Ask the thread to refresh the magic map
            mapControl1.Invalidate();
            // Show runs through UIThread so it happens on the UI thread. Every new map brings the
            // window up, even if the user hid it.
            this.UIThread(delegate() { Show(); });
        }

        void GameWindowMap_SizeChanged(object sender, EventArgs e)
        {
            // Cell size and centering depend on the client size, so any resize needs a full
            // repaint.
            mapControl1.Invalidate();
        }

        private void timerBlink_Tick(object sender, EventArgs e)
        {
            // The flag flips even while the window is hidden. Only the repaint is skipped.
            _Blink = !_Blink;
            // if the window is visible we update the image
            if (!this.IsHidden)
                mapControl1.Invalidate();
        }

        /// <summary>
        /// A few colors are swapped for display: White becomes Gainsboro and Blue becomes
        /// DodgerBlue. Any value not listed falls back to black.
        /// </summary>
        public static Color GetNDIColor(NewDrawInfo ndiColor)
        {
            Color color;
            switch (ndiColor)
            {
                case NewDrawInfo.Black: color = Color.Black; break;
                case NewDrawInfo.White: color = Color.Gainsboro; break;
                case NewDrawInfo.Navy: color = Color.Navy; break;
                case NewDrawInfo.Red: color = Color.Red; break;
                case NewDrawInfo.Orange: color = Color.Orange; break;
                case NewDrawInfo.Blue: color = Color.DodgerBlue; break;
                case NewDrawInfo.DarkOrange: color = Color.DarkOrange; break;
                case NewDrawInfo.Green: color = Color.SeaGreen; break;
                case NewDrawInfo.LightGreen: color = Color.DarkSeaGreen; break;
                case NewDrawInfo.Grey: color = Color.Gray; break;
                case NewDrawInfo.Brown: color = Color.Sienna; break;
                case NewDrawInfo.Gold: color = Color.Gold; break;
                case NewDrawInfo.Tan: color = Color.Khaki; break;
                default: color = Color.Black; break;
            }
            return color;
        }

        private void mapControl_Paint(object sender, PaintEventArgs e)
        {
            if (_magicMap == null)
            {
                // Clear the magic map control
                e.Graphics.FillRectangle(Brushes.Black, mapControl1.ClientRectangle);
                return;
            }

            Rectangle paintRect = mapControl1.ClientRectangle;
            paintRect.Inflate(-MapControlOffset, -MapControlOffset);
            // Cells are square, using the smaller of the two fits. For example, a 534x411 client
            // inset by 3 gives 528x405. A 60x40 map then gives cells of 8 and 10, so the size is
            // 8. That makes an area of 480x320 at X 27 and Y 45.
            int cellSizeX = (int)Math.Floor((float)paintRect.Width / _magicMap.Width);
            int cellSizeY = (int)Math.Floor((float)paintRect.Height / _magicMap.Height);
            cellSizeX = cellSizeY = Math.Min(cellSizeX, cellSizeY);
            paintRect.Width = _magicMap.Width * cellSizeX;
            paintRect.Height = _magicMap.Height * cellSizeY;
            paintRect.X = (mapControl1.ClientRectangle.Width / 2) - (paintRect.Width / 2);
            paintRect.Y = (mapControl1.ClientRectangle.Height / 2) - (paintRect.Height / 2);
            // Only the part of the map area that needs repainting is cleared.
            Rectangle clippedClientRect = e.ClipRectangle;
            clippedClientRect.Intersect(paintRect);
            // Clear the magic map control
            e.Graphics.FillRectangle(Brushes.Black, clippedClientRect);
            // Draw a border around the paintable area
            e.Graphics.DrawRectangle(Pens.SlateGray, paintRect.X, paintRect.Y, paintRect.Width + 1, paintRect.Height + 1);

            // Clips drawing to the map area, after the border has been drawn just outside it.
            e.Graphics.SetClip(paintRect, CombineMode.Replace);
            // Index into MapData, read row by row. It moves forward for every cell, even cells
            // that are skipped, so it stays matched to x and y.
            int i = 0;
            for (int y = 0; y < _magicMap.Height; y++)
            {
                for (int x = 0; x < _magicMap.Width; x++)
                {
                    Rectangle cellRect = new Rectangle((x * cellSizeX) + paintRect.X,
                        (y * cellSizeY) + paintRect.Y, cellSizeX, cellSizeY);
                    // Cells outside the area being repainted are not drawn.
                    if (e.ClipRectangle.IntersectsWith(cellRect))
                    {
                        // The low four bits of each byte pick the NewDrawInfo color.
                        NewDrawInfo cellColor = (NewDrawInfo)(_magicMap.MapData[i] & 0x0f);
                        bool isPlayerPos = ((x == _magicMap.PlayerX) && (y == _magicMap.PlayerY) && _Blink);
                        using (SolidBrush brush = new SolidBrush(isPlayerPos? Color.Blue : GetNDIColor(cellColor)))
                        {
                            e.Graphics.FillRectangle(brush, cellRect);
                        }
                        // The outline is white on black cells and black on all others, so it stays
                        // visible.
                        cellRect.Shrink(0, 0, 1, 1);
                        // Is the tile explored, or is this the player tile
                        if (((_magicMap.MapData[i] & 0x40) != 0) || isPlayerPos)
                            e.Graphics.DrawRectangle((cellColor == NewDrawInfo.Black)? Pens.White : Pens.Black, cellRect);
                    }
                    i++;
                }
            }
        }


        #region IGameWindowMap Members

        /// <summary>
        /// Explicit interface member that passes through to the control's own Focus.
        /// </summary>
        bool IGameWindowMap.Focus()
        {
            return base.Focus();
        }

        #endregion
    }
}
