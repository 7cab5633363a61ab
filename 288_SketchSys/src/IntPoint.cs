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

        // Two pixel positions are the same when both coordinates are (the aerial sketch's line
        // segments compare their ends so).
        public static IntPoint Add(IntPoint a, IntPoint b) => new IntPoint(a.X + b.X, a.Y + b.Y);
        public static IntPoint Subtract(IntPoint a, IntPoint b) => new IntPoint(a.X - b.X, a.Y - b.Y);
        public static bool operator ==(IntPoint a, IntPoint b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(IntPoint a, IntPoint b) => !(a == b);
        public override bool Equals(object obj) => obj is IntPoint other && this == other;
        public override int GetHashCode() => (X * 397) ^ Y;

        public override string ToString()
        {
            return X + ", " + Y;
        }
    }
}
