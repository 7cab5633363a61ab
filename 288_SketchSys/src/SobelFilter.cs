using System;

namespace Sketch.Sys
{
    /// <summary>
    /// Simple sobel edge detecting image filter.
    /// </summary>
    /// 
    /// <remarks><para>The filter sets each pixel to the sum of the absolute horizontal
    /// and vertical gradients, clamped to 1. Border pixels are left unset.
    /// Gradient along horizontal and vertical direction is calculated using Sobel operator:</para>
    /// 
    /// <code lang="none">
    /// [ -1 0 1 ]      [  1  2  1 ]
    /// [ -2 0 2 ]  and [  0  0  0 ]
    /// [ -1 0 1 ]      [ -1 -2 -1 ]
    /// </code>
    /// </remarks>
    public class SobelFilter
    {
        /// <summary>
        /// Returns a new image of the same size; the one-pixel border stays at the default of a new
        /// Grayscale.
        /// </summary>
        public static Grayscale ApplySobelFilter(Grayscale grayscale)
        {
            var width = grayscale.Width;
            var height = grayscale.Height;


            var pixelsOut = new Grayscale(width, height);

            // Starting at 1 and stopping one short keeps the 3x3 neighbourhood inside the image;
            // images under 3 pixels in either direction get no output pixels.
            for (var y = 1; y < height - 1; y++)
            {
                for (var x = 1; x < width - 1; x++)
                {
                    var tl = grayscale.GetFloatIntensity(x - 1, y - 1);
                    var tm = grayscale.GetFloatIntensity(x, y - 1);
                    var tr = grayscale.GetFloatIntensity(x + 1, y - 1);
                    var ml = grayscale.GetFloatIntensity(x - 1, y);
                    var mr = grayscale.GetFloatIntensity(x+1, y);
                    var bl = grayscale.GetFloatIntensity(x - 1, y + 1);
                    var bm = grayscale.GetFloatIntensity(x, y + 1);
                    var br = grayscale.GetFloatIntensity(x + 1, y + 1);

                    // The first term is the vertical gradient (top minus bottom), the second the
                    // horizontal one; the sum of absolutes is cheaper than a square root and is
                    // clamped to 1.
                    var valueOut = (float)(Math.Min(1, Math.Abs(tl + 2 * tm + tr - bl - 2 * bm - br) + Math.Abs(tr + 2 * mr + br - tl - 2 * ml - bl)));
                    pixelsOut.SetFloatIntensity(x, y, valueOut);
                }
            }

            return pixelsOut;

        }
    }
}
