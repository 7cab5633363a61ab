/*
 * Allocates jagged two-dimensional arrays of any element type, indexed as [row][column], with
 * height rows of width cells.
 */
namespace Sketch.Sys
{
    public static class GenericTwoDimPlaneUtilities<T>
    {
        public static T[][] Initialize2DPlane(int width, int height)
        {
            var map = new T[height][];

            for (int i = 0; i < height; i++)
            {
                map[i] = new T[width];
            }

            return map;
        }
    }
}
