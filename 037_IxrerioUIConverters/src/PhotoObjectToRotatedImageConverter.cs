/*
 * Displays a bound RotatableImage with its stored rotation applied. The bytes are decoded, rotated
 * through a TransformedBitmap, re-encoded as JPEG by XImage, and decoded again into the returned
 * bitmap. RotateImage is public and static, so it can be called outside a binding; a missing or
 * empty image gives null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Core.Sys;
using Core.Sys.Drawing;
using Ixrerio.Busi;

namespace Ixrerio.UI.Converters
{
    [ValueConversion(typeof(PhotoObject), typeof(BitmapImage))]
    public class PhotoObjectToRotatedImageConverter : IValueConverter
    {
        [CanBeNull]
        public static byte[] RotateImage([CanBeNull] byte[] image, int rotation)
        {
            // Null, empty or unrotated input is returned as is, which skips a decode and a JPEG
            // re-encode.
            if (image == null || image.Length == 0 || rotation == 0)
            {
                return image;
            }

            var origBitmap = XImage.GetBitmapImageFromByteArray(image);

            var transBitmap = new TransformedBitmap();

            transBitmap.BeginInit();
            transBitmap.Source = origBitmap;

            // The rotation value is in degrees, as RotateTransform expects.
            transBitmap.Transform = new RotateTransform(rotation);
            transBitmap.EndInit();

            //Now we need to get it back out as a byte array...
            return XImage.GetJpegByteArrayFromWritableBitmap(transBitmap);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is RotatableImage item) || item.ImageBytes == null || item.ImageBytes.Length == 0)
            {
                return null;
            }

            byte[] outBytes = RotateImage(item.ImageBytes, item.Rotation);
            return XImage.GetBitmapImageFromByteArray(outBytes);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
