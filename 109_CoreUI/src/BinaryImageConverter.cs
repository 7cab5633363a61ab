/*
 * Turns image bytes from a binding into a BitmapImage for XAML. A non-empty array is decoded, an
 * empty array yields the placeholder image from GetNoImageAvailable, and an existing BitmapImage
 * passes through unchanged. Anything else, including data that fails to decode, gives null.
 * Conversion is one-way, and ConvertBack always returns null.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Core.UI
{
    /// <summary>
    /// Converts raw image data into a form that XAML loves,
    /// thus creating a BitmapImage object from the raw bytes.
    /// </summary>
    public class BinaryImageConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var image = value as byte[];
            try
            {
                if ( image != null && image.Length > 0 )
                {
                    var bi = new BitmapImage();

                    using ( var ms = new MemoryStream( image ) )
                    {
                        bi.BeginInit();
                        // OnLoad makes EndInit read the whole image at once, so the MemoryStream
                        // can be disposed when the using block ends without losing the pixels.
                        bi.CacheOption = BitmapCacheOption.OnLoad;
                        bi.StreamSource = ms;
                        bi.EndInit();
                    }

                    return bi;
                }

                if ( image != null && (image.Length == 0) ) // empty means there is an image, but we don't want to show it
                    return GetNoImageAvailable();

                if ( image == null && value is BitmapImage )
                    return value;
            }
            catch
            {
                // Invalid image data is not shown.
            }

            // Reached for null, for values that are neither byte arrays nor BitmapImage, and for
            // decode errors caught above.
            return null;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return null;
        }

        /// <summary>
        /// Loads the placeholder from a pack-relative resource URI and returns null when the
        /// resource or its stream is missing.
        /// </summary>
        public static BitmapImage GetNoImageAvailable()
        {
            var noImageAvailable =
                Application.GetResourceStream( new Uri( "/Ixrerio.UI.EWD;component/Resources/NoImageAvailable.png", UriKind.Relative ) );
            if ( noImageAvailable != null )
            {
                var stream = noImageAvailable.Stream;
                if ( stream != null )
                {
                    var bi = new BitmapImage();

                    bi.BeginInit();
                    bi.StreamSource = stream;
                    bi.EndInit();

                    return bi;
                }
            }

            return null;
        }
    }
}
