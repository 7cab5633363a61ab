/*
 * Fills an 8 by 8 bitmap with one colour, hands it to the inverter as PNG bytes, and checks that
 * the bytes returned decode as JPEG with the inverted colour at a centre pixel.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Sketch.Interface;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// SketchOpenCV's image inversion (ISketchInvertImage): every colour byte becomes its
    /// complement and the result comes back as JPEG.
    /// </summary>
    public class SketchOpenCVTests
    {
        [Fact]
        public void InvertImageInvertsEveryColour()
        {
            byte[] png;
            using (var bitmap = new Bitmap(8, 8))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.FromArgb(200, 50, 0));
                var stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }

            ISketchInvertImage inverter = new SketchOpenCV.SketchOpenCV();
            byte[] jpeg = inverter.InvertImage(png);

            using (var result = new Bitmap(new MemoryStream(jpeg)))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, result.RawFormat.Guid);
                Color c = result.GetPixel(4, 4);
                // 255 minus (200, 50, 0) gives (55, 205, 255); each range allows 10 either way for
                // JPEG's lossy compression, and blue's stops at 255.
                Assert.InRange(c.R, 45, 65);
                Assert.InRange(c.G, 195, 215);
                Assert.InRange(c.B, 245, 255);
            }
        }
    }
}
