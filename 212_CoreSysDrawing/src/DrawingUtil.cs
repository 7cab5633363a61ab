/*
 * Converts colors between the System.Drawing and WPF System.Windows.Media color types by copying
 * the alpha, red, green and blue bytes unchanged, so a round trip gives back the same ARGB value.
 */
using System.Windows.Media;
using System.Drawing;

namespace Core.Sys.Drawing
{
    public static class DrawingUtil
    {
        public static System.Windows.Media.Color DrawingColorToMediaColor(System.Drawing.Color drawColor)
        {
            return System.Windows.Media.Color.FromArgb(drawColor.A, drawColor.R, drawColor.G, drawColor.B);
        }

        public static System.Drawing.Color MediaColorToDrawingColor(System.Windows.Media.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
