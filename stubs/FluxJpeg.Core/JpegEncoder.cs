// Stand-in for the FluxJpeg library's JpegEncoder, for this project: Core.Sys.Drawing.XImage
// encodes a bitmap's RGB bands with it. The encoding itself is done by System.Drawing's JPEG
// encoder (GDI+, libgdiplus under Mono) at the quality given.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace FluxJpeg.Core.Encoder
{
    public class JpegEncoder
    {
        private readonly FluxJpeg.Core.Image _image;
        private readonly int _quality;
        private readonly Stream _outStream;

        public JpegEncoder(FluxJpeg.Core.Image image, int quality, Stream outStream)
        {
            _image = image;
            _quality = quality;
            _outStream = outStream;
        }

        /// <summary>
        /// Writes the whole JPEG file (markers and compressed data) to the output stream.
        /// </summary>
        public void Encode()
        {
            int width = _image.Width;
            int height = _image.Height;
            byte[][,] bands = _image.Raster;

            using (var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                try
                {
                    // A 24-bit row holds blue, green, red for each pixel, padded to the stride.
                    var row = new byte[Math.Abs(data.Stride)];
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            row[x * 3] = bands[2][x, y];
                            row[x * 3 + 1] = bands[1][x, y];
                            row[x * 3 + 2] = bands[0][x, y];
                        }
                        Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
                    }
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }

                ImageCodecInfo jpegCodec = ImageCodecInfo.GetImageEncoders().First(codec => codec.MimeType == "image/jpeg");
                using (var parameters = new EncoderParameters(1))
                {
                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)_quality);
                    bitmap.Save(_outStream, jpegCodec, parameters);
                }
            }
        }
    }
}
