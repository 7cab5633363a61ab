/*
 * Value type describing a rectangle by its origin X, Y and its size Width, Height, all doubles.
 */
namespace Sketch.CoreInterface
{
    public struct SketchRect
    {
        public double X;
        public double Y;
        public double Width;
        public double Height;

        public SketchRect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
