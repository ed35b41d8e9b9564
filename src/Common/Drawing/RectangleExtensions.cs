/*
 * Geometry helpers for System.Drawing rectangles: fitting one rectangle into another while keeping
 * its aspect ratio, placing a rectangle at one of nine anchor points, and shrinking rectangles or
 * cutting strips off them. The integer overloads of ScaleAspect and AlignInside convert to
 * RectangleF, reuse the float versions and round the result with Rectangle.Round. The Slice
 * methods never clamp, so a slice larger than the rectangle leaves a remainder of negative width
 * or height.
 */
using System;
using System.Drawing;

namespace Common.Drawing
{
    public static class RectangleExtensions
    {
        /// <summary>
        /// Scales SrcRect by the smaller of the two ratios so it fits DestRect without distortion,
        /// then centers it. For a 200x100 source in a 100x100 destination the ratios are 1 and 0.5,
        /// so scaleFactor is 0.5 and the result is 100x50 at (0, 25).
        /// </summary>
        public static RectangleF ScaleAspect(this RectangleF SrcRect, RectangleF DestRect, out float scaleFactor)
        {
            var heightRatio = DestRect.Height / SrcRect.Height;
            var widthRatio = DestRect.Width / SrcRect.Width;
            scaleFactor = Math.Min(heightRatio, widthRatio);

            var height = SrcRect.Height * scaleFactor;
            var width = SrcRect.Width * scaleFactor;

            // The position is computed from DestRect's size alone, not its X and Y, so it is
            // relative to the destination's own top-left corner.
            return new RectangleF(DestRect.Width / 2 - width / 2, DestRect.Height / 2 - height / 2, width, height);
        }

        public static RectangleF ScaleAspect(this RectangleF SrcRect, RectangleF DestRect) => SrcRect.ScaleAspect(DestRect, out _);

        public static Rectangle ScaleAspect(this Rectangle SrcRect, Rectangle DestRect, out float scaleFactor) => Rectangle.Round(((RectangleF)SrcRect).ScaleAspect((RectangleF)DestRect, out scaleFactor));

        public static Rectangle ScaleAspect(this Rectangle SrcRect, Rectangle DestRect) => Rectangle.Round(((RectangleF)SrcRect).ScaleAspect((RectangleF)DestRect));

        /// <summary>
        /// Keeps SrcRect's size and takes X from the left edge, center or right edge of DestRect,
        /// and Y likewise from its top, middle or bottom. The result can overhang DestRect when
        /// SrcRect is larger. A 20x10 source in (0, 0, 100, 50) at MiddleCenter lands at (40, 20).
        /// </summary>
        public static RectangleF AlignInside(this RectangleF SrcRect, RectangleF DestRect, ContentAlignment Alignmment)
        {
            switch (Alignmment)
            {
                case ContentAlignment.TopLeft:
                    return new RectangleF(DestRect.X, DestRect.Y, SrcRect.Width, SrcRect.Height);
                case ContentAlignment.TopCenter:
                    return new RectangleF(DestRect.X + DestRect.Width / 2 - SrcRect.Width / 2, DestRect.Y, SrcRect.Width, SrcRect.Height);
                case ContentAlignment.TopRight:
                    return new RectangleF(DestRect.Right - SrcRect.Width, DestRect.Y, SrcRect.Width, SrcRect.Height);
                case ContentAlignment.MiddleLeft:
                    return new RectangleF(DestRect.X, DestRect.Y + DestRect.Height / 2 - SrcRect.Height / 2, SrcRect.Width, SrcRect.Height);
                case ContentAlignment.MiddleCenter:
                    return new RectangleF(DestRect.X + DestRect.Width / 2 - SrcRect.Width / 2, DestRect.Y + DestRect.Height / 2 - SrcRect.Height / 2, SrcRect.Width, SrcRect.Height);
                case ContentAlignment.MiddleRight:
                    return new RectangleF(DestRect.Right - SrcRect.Width, DestRect.Y + DestRect.Height / 2 - SrcRect.Height / 2, SrcRect.Width, SrcRect.Height);
                case ContentAlignment.BottomLeft:
                    return new RectangleF(DestRect.X, DestRect.Bottom - SrcRect.Height, SrcRect.Width, SrcRect.Height);
                case ContentAlignment.BottomCenter:
                    return new RectangleF(DestRect.X + DestRect.Width / 2 - SrcRect.Width / 2, DestRect.Bottom - SrcRect.Height, SrcRect.Width, SrcRect.Height);
                case ContentAlignment.BottomRight:
                    return new RectangleF(DestRect.Right - SrcRect.Width, DestRect.Bottom - SrcRect.Height, SrcRect.Width, SrcRect.Height);
                // Any value outside the nine named alignments falls back to top-left placement.
                default:
                    return new RectangleF(DestRect.X, DestRect.Y, SrcRect.Width, SrcRect.Height);
            }
        }

        public static Rectangle AlignInside(this Rectangle SrcRect, Rectangle DestRect, ContentAlignment Alignmment) => Rectangle.Round(((RectangleF)SrcRect).AlignInside((RectangleF)DestRect, Alignmment));

        /// <summary>
        /// Moves each edge inwards by the given amount, changing the rectangle in place.
        /// </summary>
        public static void Shrink(this ref Rectangle r, int left = 0, int top = 0, int right = 0, int bottom = 0)
        {
            // Negative amounts move an edge outward; if left + right exceeds the width, the result
            // has a negative width.
            r = Rectangle.FromLTRB(r.Left + left, r.Top + top, r.Right - right, r.Bottom - bottom);
        }

        /// <summary>
        /// The Slice methods return the part cut off one side and give the rest through remainder;
        /// the Percent ones cut a fraction (0.25f is a quarter) of the width or height.
        /// </summary>
        public static Rectangle SliceLeft(this Rectangle r, int sliceSize, out Rectangle remainder)
        {
            remainder = Rectangle.FromLTRB(r.Left + sliceSize, r.Top, r.Right, r.Bottom);
            return new Rectangle(r.X, r.Y, sliceSize, r.Height);
        }

        public static Rectangle SliceRight(this Rectangle r, int sliceSize, out Rectangle remainder)
        {
            remainder = Rectangle.FromLTRB(r.Left, r.Top, r.Right - sliceSize, r.Bottom);
            return Rectangle.FromLTRB(r.Right - sliceSize, r.Top, r.Right, r.Bottom);
        }

        /// <summary>
        /// The slice width is truncated toward zero: a width of 10 at 0.25 gives 2.5, so the slice
        /// is 2 wide.
        /// </summary>
        public static Rectangle SliceLeftPercent(this Rectangle r, float slicePercent, out Rectangle remainder) => r.SliceLeft((int)(r.Width * slicePercent), out remainder);

        public static Rectangle SliceTopPercent(this Rectangle r, float slicePercent, out Rectangle remainder)
        {
            int height = (int)(r.Height * slicePercent);
            remainder = Rectangle.FromLTRB(r.Left, r.Top + height, r.Right, r.Bottom);
            return new Rectangle(r.X, r.Y, r.Width, height);
        }

        /// <summary>
        /// The slice is the bottom strip, and the remainder is the part above it, with its top-left
        /// corner unchanged.
        /// </summary>
        public static Rectangle SliceBottomPercent(this Rectangle r, float slicePercent, out Rectangle remainder)
        {
            int height = (int)(r.Height * slicePercent);
            remainder = Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Bottom - height);
            return Rectangle.FromLTRB(r.Left, r.Bottom - height, r.Right, r.Bottom);
        }
    }
}
