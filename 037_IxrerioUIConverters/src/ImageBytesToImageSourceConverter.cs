/*
 * Turns a bound byte array into a displayable bitmap. Non-array values give null, an empty array
 * gives a placeholder image loaded from an application resource, and other bytes are decoded by
 * XImage. The placeholder loader is public and static so the thumbnail converter reuses it for the
 * same empty case.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using Core.Sys.Drawing;

namespace Ixrerio.UI.Converters
{
    public class ImageBytesToImageSourceConverter : IValueConverter
    {
        public static BitmapImage GetNoImageAvailable()
        {
            Uri uri = new Uri(@"/Ixrerio.UI.EWD;component/Resources/NoImageAvailable.png", UriKind.Relative);
            StreamResourceInfo streamInfo = System.Windows.Application.GetResourceStream(uri);
            // When no stream is obtained, the method returns null rather than an image.
            if (streamInfo != null && streamInfo.Stream != null)
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = streamInfo.Stream;
                bitmapImage.EndInit();
                return bitmapImage;
            }
            return null;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is byte[] bytes))
            {
                return null;
            }

            if (bytes.Length == 0)
            {
                return GetNoImageAvailable();
            }

            return XImage.GetBitmapImageFromByteArray(bytes);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
