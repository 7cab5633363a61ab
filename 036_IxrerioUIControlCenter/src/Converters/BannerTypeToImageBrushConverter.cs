/*
 * Maps a banner type to a background image brush: notification banners use the dark image, and
 * failure and success use the light one. These are the same two types that the foreground
 * converter gives white text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ixrerio.MP.ControlCenter.Data;

namespace Ixrerio.UI.ControlCenter.Converters
{
    [ValueConversion(typeof(BannerType), typeof(ImageBrush))]
    public class BannerTypeToImageBrushConverter : IValueConverter
    {
        /// <summary>
        /// Both images load from pack URIs in this assembly when the converter is constructed, and
        /// each instance reuses its two brushes for every conversion.
        /// </summary>
        private readonly ImageBrush _darkImageBrush = new ImageBrush()
        {
            ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Ixrerio.UI.ControlCenter;component/Resources/DarkJalterelCloud.png", UriKind.Absolute))
        };

        private readonly ImageBrush _lightImageBrush = new ImageBrush()
        {
            ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Ixrerio.UI.ControlCenter;component/Resources/LightJalterelCloud.png", UriKind.Absolute))
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var bannerType = (BannerType?)value;
            if (bannerType != null)
            {
                switch(bannerType.Value)
                {
                    case BannerType.Failure:
                        return _lightImageBrush; 
                    case BannerType.Notification:
                        return _darkImageBrush; 
                    case BannerType.Success:
                        return _lightImageBrush; 
                }
            }
            // Null input, or a banner type not listed above, yields no brush.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is not a reverse mapping; the input is returned as is.
            return value;
        }
    }
}
