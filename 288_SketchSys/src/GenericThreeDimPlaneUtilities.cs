/*
 * Builds a jagged array of numberOfPlanes planes, filling each slot with one Initialize2DPlane
 * call using the same width and height.
 */
namespace Sketch.Sys
{
    public static class GenericThreeDimPlaneUtilities<T>
    {
        public static T[][][] Initialize3DPlanes(int numberOfPlanes, int width, int height )
            {
            var planes = new T[numberOfPlanes][][];
            for (int i = 0; i < numberOfPlanes; i++)
                {
                planes[i] = GenericTwoDimPlaneUtilities<T>.Initialize2DPlane(width, height);
                }
            return planes;
            }

    }
}
