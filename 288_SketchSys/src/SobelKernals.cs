/*
 * Eight 3x3 Sobel weight grids, one per compass direction, stored as jagged arrays indexed
 * [row][column] with row 0 at the top. Each direction's opposite grid is its exact negation, and
 * every grid's weights sum to zero, so a uniform patch gives a zero response.
 */
namespace Sketch.Sys
{
    internal static class SobelKernals
    {
        #region fields
        /// <summary>
        /// Weighted against a patch whose top row is all 0 and whose bottom row is all 10, this
        /// gives 0+0+0+10+20+10 = 40, while BottomToTop gives -40.
        /// </summary>
        public static float[][] TopToBottom =
        {
            new float[] { -1f, -2f, -1f },
            new float[] { 0f, 0f, 0f },
            new float[] { 1f, 2f, 1f },
        };

        public static float[][] BottomToTop =
        {
            new float[] { 1f, 2f, 1f },
            new float[] { 0f, 0f, 0f },
            new float[] { -1f, -2f, -1f },
        };

        public static float[][] LeftToRight =
        {
            new float[] { -1f, 0f, 1f },
            new float[] { -2f, 0f, 2f },
            new float[] { -1f, 0f, 1f },
        };

        public static float[][] RightToLeft =
        {
            new float[] { 1f, 0f, -1f },
            new float[] { 2f, 0f, -2f },
            new float[] { 1f, 0f, -1f },
        };

        /// <summary>
        /// In the diagonal variants the ±2 extremes sit in opposite corners rather than at the
        /// middle of opposite sides.
        /// </summary>
        public static float[][] UpperLeftToBottomRight =
        {
            new float[] { -2f, -1f, 0f },
            new float[] { -1f, 0f, 1f },
            new float[] { 0f, 1f, 2f },
        };

        public static float[][] UpperRightToBottomLeft =
        {
            new float[] { 0f, -1f, -2f },
            new float[] { 1f, 0f, -1f },
            new float[] { 2f, 1f, 0f },
        };

        public static float[][] BottomRightToUpperLeft =
        {
            new float[] { 2f, 1f, 0f },
            new float[] { 1f, 0f, -1f },
            new float[] { 0f, -1f, -2f },
        };

        public static float[][] BottomLeftToUpperRight =
        {
            new float[] { 0f, 1f, 2f },
            new float[] { -1f, 0f, 1f },
            new float[] { -2f, -1f, 0f },
        };
        #endregion
    }
}
