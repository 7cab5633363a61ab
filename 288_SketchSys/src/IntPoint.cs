namespace Sketch.Sys
{
    /// <summary>
    /// A pixel position in an image (column X, row Y), as the image-processing classes
    /// (RgbPlanes, Grayscale, BilateralBlur, TwoDimPlaneUtilities) and the aerial sketch use it.
    /// </summary>
    public struct IntPoint
    {
        public int X;
        public int Y;

        public IntPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return X + ", " + Y;
        }
    }
}
