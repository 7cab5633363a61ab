namespace Sketch.Sys
{
    /// <summary>
    /// A pixel rectangle in an image: its left and top pixel, width and height (RgbPlanes.Crop,
    /// the aerial sketch's grab-cut rectangle). Right and Bottom lie just past the last pixel.
    /// </summary>
    public struct IntRectangle
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;

        public IntRectangle(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public int Right { get { return Left + Width; } }

        public int Bottom { get { return Top + Height; } }

        /// <summary>
        /// The bounding box, in whole pixels, of rect turned by angle about center, kept inside an
        /// image of width by height pixels: the aerial sketch's crop of its turned grab-cut
        /// rectangle (AerialSketchInterface.SetGrabCutRotationAngle).
        /// </summary>
        public static IntRectangle GetRotatedRectBoundingBoxRect(IntRectangle rect, Angle.Turn angle, int width, int height, PointD center)
        {
            double cos = System.Math.Cos(angle.Radians), sin = System.Math.Sin(angle.Radians);
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            int[] xs = { rect.Left, rect.Right, rect.Right, rect.Left };
            int[] ys = { rect.Top, rect.Top, rect.Bottom, rect.Bottom };
            for (int i = 0; i < 4; i++)
            {
                double dx = xs[i] - center.X, dy = ys[i] - center.Y;
                double x = center.X + dx * cos - dy * sin, y = center.Y + dx * sin + dy * cos;
                minX = System.Math.Min(minX, x); maxX = System.Math.Max(maxX, x);
                minY = System.Math.Min(minY, y); maxY = System.Math.Max(maxY, y);
            }
            int left = System.Math.Max(0, (int)System.Math.Floor(minX));
            int top = System.Math.Max(0, (int)System.Math.Floor(minY));
            int right = System.Math.Min(width, (int)System.Math.Ceiling(maxX));
            int bottom = System.Math.Min(height, (int)System.Math.Ceiling(maxY));
            return new IntRectangle(left, top, System.Math.Max(0, right - left), System.Math.Max(0, bottom - top));
        }
    }
}
