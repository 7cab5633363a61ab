/*
 * Builds test images with System.Drawing and runs them through XImage. Png paints a sky-blue
 * picture whose top-left quarter is dark red, so after scaling the top-left pixel shows that this
 * corner kept its content. JpegTakenAt puts a hand-built EXIF segment in front of the body of a
 * blank JPEG made by XImage. This gives one photo that has a date to read and one plain photo that
 * has none.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Core.Sys;
using Core.Sys.Drawing;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Sys.Drawing's photo handling: photos are scaled to fit the standard size and encoded
    /// as JPEG, and the date a photo was taken is read from its EXIF tags.
    /// </summary>
    public class CoreSysDrawingTests
    {
        private static byte[] Png(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.SkyBlue);
                    graphics.FillRectangle(Brushes.DarkRed, 0, 0, width / 2, height / 2);
                }
                var stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        [Theory]
        [InlineData(2560, 1440, 1280, 720)]
        [InlineData(640, 480, 640, 480)]
        public void PhotoIsScaledToTheStandardSizeAndEncodedAsJpeg(int width, int height, int expectedWidth, int expectedHeight)
        {
            // 2560×1440 is halved to 1280×720, keeping its 16:9 shape, while 640×480 is already
            // within the size and keeps it.
            byte[] jpeg = XImage.ConvertToStdPhoto(Png(width, height));

            // The output must begin with the JPEG start-of-image marker.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { jpeg[0], jpeg[1] });
            using (var image = Image.FromStream(new MemoryStream(jpeg)))
            {
                Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
                Assert.Equal(new Size(expectedWidth, expectedHeight), image.Size);
                // Pixel (10, 10) lies inside the red quarter, and the loose bounds leave room for
                // JPEG's lossy colours.
                Color topLeft = ((Bitmap)image).GetPixel(10, 10);
                Assert.True(topLeft.R > 100 && topLeft.G < 60 && topLeft.B < 60, topLeft.ToString());
            }
        }

        /// <summary>
        /// A JPEG with an EXIF block whose only tag is DateTimeOriginal (0x9003).
        /// </summary>
        private static byte[] JpegTakenAt(string exifDate)
        {
            var tiff = new List<byte> { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0 };
            tiff.AddRange(new byte[] { 1, 0, 0x69, 0x87, 4, 0, 1, 0, 0, 0, 26, 0, 0, 0, 0, 0, 0, 0 });
            tiff.AddRange(new byte[] { 1, 0, 0x03, 0x90, 2, 0, 20, 0, 0, 0, 44, 0, 0, 0, 0, 0, 0, 0 });
            tiff.AddRange(Encoding.ASCII.GetBytes(exifDate + "\0"));
            // The segment's payload is the "Exif" identifier followed by two zero bytes, then the
            // TIFF data.
            byte[] app1 = Encoding.ASCII.GetBytes("Exif\0\0").Concat(tiff).ToArray();

            // This blank 16×16 JPEG supplies the image data that the EXIF segment is put in front
            // of.
            byte[] plain = XImage.CreateBlankImageWithText(16, 16, null);
            // The segment length counts the payload plus its own two bytes and is written high
            // byte first.
            var jpeg = new List<byte> { 0xFF, 0xD8, 0xFF, 0xE1, (byte)((app1.Length + 2) >> 8), (byte)(app1.Length + 2) };
            jpeg.AddRange(app1);
            // Skip(2) drops the blank image's own start marker, since the list already begins with
            // one.
            jpeg.AddRange(plain.Skip(2));
            return jpeg.ToArray();
        }

        [Fact]
        public void DateTakenIsReadWithItsTime()
        {
            string file = Path.Combine(Path.GetTempPath(), "drawing212-" + Guid.NewGuid().ToString("N") + ".jpg");
            try
            {
                File.WriteAllBytes(file, JpegTakenAt("2010:05:06 10:20:30"));
                // libgdiplus reads EXIF tags of files it opens (not of streams).
                using (var photo = Image.FromFile(file))
                {
                    XWDateTime date = XImage.GetDefaultImageDate(photo);
                    // The EXIF text "2010:05:06 10:20:30" reads back with its time, and SavesTime
                    // is set.
                    Assert.Equal(new DateTime(2010, 5, 6, 10, 20, 30), date.DateTime);
                    Assert.True(date.SavesTime);
                }
                using (var plain = Image.FromStream(new MemoryStream(XImage.CreateBlankImageWithText(16, 16, null))))
                    Assert.Null(XImage.GetDefaultImageDate(plain));
            }
            finally
            {
                // The file is deleted in finally, after the using block has closed the image
                // opened from it.
                File.Delete(file);
            }
        }
    }
}
