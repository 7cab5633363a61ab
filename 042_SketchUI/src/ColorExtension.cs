/*
 * Packs a WPF color's alpha, red, green and blue bytes into one 32-bit ARGB integer.
 */
namespace Sketch.UI
{
    public static class ColorExtension
    {
        public static int ToArgb(this System.Windows.Media.Color color)
        {
            return (color.A << 24) | (color.R << 16) | (color.G << 8) | (color.B);
        }
    }
}
