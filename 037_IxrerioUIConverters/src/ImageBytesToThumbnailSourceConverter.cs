/*
 * Produces a small thumbnail from a bound byte array. Empty arrays get the shared placeholder, and
 * other bytes are decoded, scaled so the longer side becomes 65 pixels, then copied into a new
 * writeable bitmap. Non-array input yields null, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Core.Sys.Drawing;
using Ixrerio.Busi;

namespace Ixrerio.UI.Converters
{
    [ValueConversion(typeof(PhotoObject), typeof(BitmapImage))]
    public class ImageBytesToThumbnailSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is byte[] bytes))
            {
                return null;
            }

            if (bytes.Length == 0)
            {
                return ImageBytesToImageSourceConverter.GetNoImageAvailable();
            }

            BitmapImage bitmapImage = XImage.GetBitmapImageFromByteArray(bytes);
            var transBitmap = new TransformedBitmap();

            transBitmap.BeginInit();
            transBitmap.Source = bitmapImage;

            int maxDimension = bitmapImage.PixelWidth > bitmapImage.PixelHeight ? bitmapImage.PixelWidth : bitmapImage.PixelHeight;
            // Both axes use the same factor, so the aspect ratio is kept; for example, a 1300x520
            // image gives 0.05 and a 65x26 thumbnail.
            var scaleFactor = 65.0 / maxDimension;
            transBitmap.Transform = new ScaleTransform(scaleFactor, scaleFactor);
            transBitmap.EndInit();

            var writeableBitmap = new WriteableBitmap(transBitmap.PixelWidth, transBitmap.PixelHeight, transBitmap.DpiX, transBitmap.DpiY, PixelFormats.Bgr32, BitmapPalettes.WebPalette);

            // Stride is the number of bytes per row, taken from the transformed bitmap's own pixel
            // format; checked arithmetic throws on overflow rather than giving a wrong size.
            int stride = checked(transBitmap.PixelWidth * (transBitmap.Format.BitsPerPixel / 8));

            var pixels = new int[checked(stride * transBitmap.PixelHeight)];

            // Passing Int32Rect.Empty copies the whole bitmap.
            transBitmap.CopyPixels(Int32Rect.Empty, pixels, stride, 0);

            writeableBitmap.WritePixels(new Int32Rect(0, 0, transBitmap.PixelWidth, transBitmap.PixelHeight), pixels, stride, 0, 0);

            return writeableBitmap;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
