/*
 * Adds an extension method that copies a WindowInfoRectangle's X, Y, Width and Height one to one
 * into a System.Drawing.Rectangle.
 */
namespace Core.Sys.Drawing
{
    public static class ConvertRectangle
    {
        public static System.Drawing.Rectangle ToSystemDrawingRectangle(this WindowInfo.WindowInfoRectangle rect)
        {
            return new System.Drawing.Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
        }
    }
}
