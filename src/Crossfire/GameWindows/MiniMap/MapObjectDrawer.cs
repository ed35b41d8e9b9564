/*
 * Paints a map's cells onto a GDI+ surface as a square-tile grid, centred inside the given canvas.
 * For each visible layer, lowest index first, it walks every cell, resolves the face (frame 0 for
 * animations) and draws the image. Images larger than one tile stretch up and to the left from
 * their cell. Process-wide static switches control fog dimming, hidden layers, the assumed source
 * tile size and optional debug overlays of tile outlines and world coordinates. Faces not yet
 * loaded are requested through the face manager with the faceAvailable callback and are simply not
 * drawn on this pass.
 */
using Common.Drawing;
using Crossfire.Managers;
using CrossfireResources;
using CrossfireCore.ManagedObjects;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;

namespace Crossfire.GameWindows.MiniMap
{
    public static class MapObjectDrawer
    {
        public static bool DimFogOfWar { get; set; } = false; // this is the gray fog of war effect in your wake
        public static int SingleTileWidth { get; set; } = 32; // this is assumed pixel width of a single tile image
        public static int SingleTileHeight { get; set; } = 32; // this is assumed pixel height of a single tile image
        /// <summary>
        /// Indexed by layer number; a true entry skips that whole layer when drawing. The array
        /// length equals the server's layer count.
        /// </summary>
        public static bool[] HideMapLayer { get; set; } = new bool[CrossfireCore.ServerConfig.Map.MAP_LAYERS]; // map layer filtering flags
        public static bool DrawTileRects { get; set; } = false; // whether to draw red rectangles around every tile
        public static bool DrawTileXY { get; set; } = false; // whether to draw red coordinates around the middle of tile

        public static void Draw(
            Graphics g,
            Rectangle clipBounds,
            Rectangle canvas,
            FaceManager faceManager,
            AnimationDataManager animationManager,
            MapObject map,
            Action<Image> faceAvailable
            )
        {
            // Arrange map buildings
            int tilepx_width = (int)Math.Floor(canvas.Width / (float)map.Width);
            // Takes the smaller of the two sizes so tiles stay square. For example, a 400x300
            // canvas and a 20x10 map give 20 and 30, so tiles are 20 pixels and the map area is
            // 400x200.
            int tilepx_height = (int)Math.Floor(canvas.Height / (float)map.Height);

            tilepx_width = tilepx_height = Math.Min(tilepx_width, tilepx_height);

            // The map area is centred in the canvas, so any leftover space from flooring and
            // squaring is split evenly on both sides.
            Rectangle mapInBounds = new Rectangle(0, 0, map.Width * tilepx_width, map.Height * tilepx_height);
            mapInBounds = mapInBounds.AlignInside(canvas, ContentAlignment.MiddleCenter);

            // notice that clipBounds is always intersected with actual map place
            // if minimap area is much bigger than client window size (when client is minimized), it won't matter
            clipBounds.Intersect(mapInBounds);

            // draw background
            g.FillRectangle(Brushes.Black, clipBounds);
            // The border is one pixel wider and taller than the map area. It is drawn before the
            // clip is set, so the clip does not cut it.
            g.DrawRectangle(Pens.SlateGray, mapInBounds.X, mapInBounds.Y, mapInBounds.Width + 1, mapInBounds.Height + 1);

            // assign clipping area
            g.SetClip(mapInBounds, CombineMode.Replace);

            using (var attributes = new ImageAttributes())
            {
                // set wrap mode - not sure if it has effect on anything
                attributes.SetWrapMode(WrapMode.TileFlipXY);

                // make sure that render data is placed as close to tiles as possible
                g.PixelOffsetMode = PixelOffsetMode.Half;

                // draws faces of map in 10 layers
                for (int mapLayer = 0; mapLayer < CrossfireCore.ServerConfig.Map.MAP_LAYERS; mapLayer++)
                {
                    // Lower layers are drawn first, so each later layer paints over the ones
                    // beneath it in the same cell.
                    if (HideMapLayer[mapLayer])
                        continue;

                    // Walks rows and columns from the maximum world coordinate down. oy and ox
                    // count down from Height-1 and Width-1 in step and give the zero-based row and
                    // column in the drawing.
                    for (int y = map.MaxY, oy = (map.Height - 1); y >= map.MinY; --y, --oy)
                    {
                        for (int x = map.MaxX, ox = (map.Width - 1); x >= map.MinX; --x, --ox)
                        {
                            MapCell mapCell = map.GetCell(x, y);
                            if (mapCell == null) continue;

                            // The same ImageAttributes object is reused for every image. The
                            // colour matrix is therefore set or cleared for each cell, or a
                            // grayscale setting from an earlier cell would stay in effect.
                            if (DimFogOfWar && !mapCell.Visible)    // is it out of player's LOS?
                            {
                                attributes.SetColorMatrix(new ColorMatrix(ColorMatrixHelper.GrayscaleMatrix), ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                            }
                            else
                            {
                                attributes.ClearColorMatrix(ColorAdjustType.Bitmap);
                            }

                            MapLayer mapLayerData = mapCell.Layers[mapLayer];

                            int face;

                            // For animations, the stored face value is an animation ID, and only
                            // its frame 0 is drawn, so the minimap shows no animation.
                            if (mapLayerData.IsAnimation)
                            {
                                ushort animationId = (ushort)mapLayerData.Face;
                                face = animationManager.GetAnimationFrame(animationId, 0);
                            }
                            else
                            {
                                face = mapLayerData.Face;
                            }

                            if (face > 0) // 0 or less would be a non-valid face
                            {
                                Image tileImage = faceManager.GetFace(face, faceAvailable, true);
                                if (tileImage != null)
                                {
                                    // Counts how many tiles wide and tall the image is, never less
                                    // than one, with truncation. With 32-pixel tiles, a 64-pixel
                                    // image gives 2, a 48-pixel image gives 1 and a 16-pixel image
                                    // gives 1.
                                    int spriteSheetColumns = (int)Math.Max(1, tileImage.Width / (decimal)SingleTileWidth);
                                    int spriteSheetRows = (int)Math.Max(1, tileImage.Height / (decimal)SingleTileHeight);

                                    // The cell is the bottom-right tile of the rectangle. For
                                    // example, a 2x1 image at column ox starts at column ox-1 and
                                    // spans two tile widths.
                                    Rectangle tileRect = new Rectangle(
                                            (ox + 1 - spriteSheetColumns) * tilepx_width + mapInBounds.X,
                                            (oy + 1 - spriteSheetRows) * tilepx_height + mapInBounds.Y,
                                            tilepx_width * spriteSheetColumns,
                                            tilepx_height * spriteSheetRows
                                            );

                                    // Skips drawing images wholly outside the area being
                                    // repainted.
                                    if (clipBounds.IntersectsWith(tileRect))
                                    {
                                        g.DrawImage(tileImage, tileRect, 0, 0, tileImage.Width, tileImage.Height, GraphicsUnit.Pixel, attributes);
                                    }
                                }
                            }
                        }
                    }

                }

                if (DrawTileRects)
                {
                    // draw tile bounds
                    for (int y = map.MaxY, oy = (map.Height - 1); y >= map.MinY; --y, --oy)
                    {
                        for (int x = map.MaxX, ox = (map.Width - 1); x >= map.MinX; --x, --ox)
                        {
                            Rectangle tileRect = new Rectangle(
                                ox * tilepx_width + mapInBounds.X,
                                oy * tilepx_height + mapInBounds.Y,
                                tilepx_width,
                                tilepx_height
                                );

                            if (clipBounds.IntersectsWith(tileRect))
                            {
                                g.DrawRectangle(Pens.DarkRed, tileRect);
                            }
                        }
                    }
                }

                if (DrawTileXY)
                {
                    // Integer division sets the font size to a quarter of the tile height, and
                    // never less than 1. For example, 20-pixel tiles give 5 and tiny tiles give 1.
                    // The drawn label is the cell's world coordinate.
                    using (var centerTextHorizontal = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    using (var fontHorizontal = new Font("Arial", Math.Max(4, tilepx_height) / 4))
                    {
                        // draw tile X,Y texts
                        for (int y = map.MaxY, oy = (map.Height - 1); y >= map.MinY; --y, --oy)
                        {
                            for (int x = map.MaxX, ox = (map.Width - 1); x >= map.MinX; --x, --ox)
                            {
                                Rectangle tileRect = new Rectangle(
                                    ox * tilepx_width + mapInBounds.X,
                                    oy * tilepx_height + mapInBounds.Y,
                                    tilepx_width,
                                    tilepx_height
                                    );

                                if (clipBounds.IntersectsWith(tileRect))
                                {
                                    g.DrawString(string.Format("{0} {1}", x, y), fontHorizontal, Brushes.DarkRed, tileRect, centerTextHorizontal);
                                }
                            }
                        }
                    } // using
                }
            }
        }
    }
}
