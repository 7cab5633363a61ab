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
    }
}
