using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Jalterel.Core.Report.Imaging
{
    /// <summary>
    /// This class is for manipulation of images for the estimate worksheet report
    /// </summary>
    public class ImageManipulation
    {
        /// <summary>
        /// This will decrease the quality of an image and return the image as a memory stream of JPEG data.
        /// </summary>
        /// <param name="original"></param>
        /// <param name="quality"></param>
        /// <returns></returns>
        public static MemoryStream DecreaseQualityMemoryStream(Image original, int quality)
        {
            // Redrawing onto a new Bitmap gives the encoder a standard pixel format whatever the
            // source's format was.
            Bitmap bmp = new Bitmap(original.Width, original.Height);
            using (Graphics graphics = Graphics.FromImage(bmp))
            {
                graphics.DrawImage(original, 0, 0, bmp.Width, bmp.Height);
            }

            System.Drawing.Imaging.ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();
            MemoryStream ms = new MemoryStream();
            using (EncoderParameters eps = new EncoderParameters(1))
            {
                // The Quality parameter must be passed as a long. For JPEG it runs from 0 to 100,
                // and lower values give smaller files with more loss.
                using (EncoderParameter ep = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality))
                {
                    eps.Param[0] = ep;
                    ms = new MemoryStream();
                    bmp.Save(ms, codecs[1], eps);
                }
            }
            bmp.Dispose();

            // The stream is rewound so callers can read the JPEG data from the start.
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }
    }
}
