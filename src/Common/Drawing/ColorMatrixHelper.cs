/*
 * Holds 5x5 color matrices in the GDI+ layout, where each of the first four rows weights one input
 * channel (red, green, blue, alpha) and the fifth row adds a constant to each output channel.
 */
namespace Common.Drawing
{
    public static class ColorMatrixHelper
    {

        /// <summary>
        /// Every output color channel gets 0.3 of red, 0.59 of green and 0.11 of blue, so the three
        /// come out equal and alpha is kept.
        /// </summary>
        public static float[][] GrayscaleMatrix = {
                          new float[] { 0.3f,0.3f,0.3f, 0f, 0},
                          new float[] { 0.59f,0.59f,0.59f, 0, 0},
                          new float[] { 0.11f,0.11f,0.11f, 0, 0 },
                          new float[] { 0, 0, 0, 1f, 0 },
                          new float[] { 0, 0, 0, 0, 1f }
        };

        /// <summary>
        /// Each color channel c becomes 1 - c: the -1 flips it and the fifth row adds 1.
        /// </summary>
        public static float[][] InvertedMatrix = {
                          new float[] { -1, 0, 0, 0f, 0},
                          new float[] { 0, -1, 0, 0, 0},
                          new float[] { 0, 0, -1, 0, 0 },
                          new float[] { 0, 0, 0, 1f, 0 },
                          new float[] { 1, 1, 1, 0, 1 }
        };

        /// <summary>
        /// The color channels pass through unchanged, and the fifth row adds 0.5 to red and 1 to
        /// green and blue.
        /// </summary>
        public static float[][] InvertedCyanMatrix = {
            new float[] { 1, 0, 0, 0f, 0},
            new float[] { 0, 1, 0, 0, 0},
            new float[] { 0, 0, 1, 0, 0 },
            new float[] { 0, 0, 0, 1f, 0 },
            new float[] { 0.5f, 1, 1, 0, 1 }
        };

        public static float[][] InvertedMagentaMatrix = {
            new float[] { 1, 0, 0, 0f, 0},
            new float[] { 0, 1, 0, 0, 0},
            new float[] { 0, 0, 1, 0, 0 },
            new float[] { 0, 0, 0, 1f, 0 },
            new float[] { 1, 0.5f, 1, 0, 1 }
        };
    }
}
