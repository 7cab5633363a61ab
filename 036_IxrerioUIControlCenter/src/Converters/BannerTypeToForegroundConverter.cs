/*
 * Maps a banner type to the brush used for its text: failure and success get white, and
 * notification gets a dark colour parsed from a hex string.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using Ixrerio.MP.ControlCenter.Data;

namespace Ixrerio.UI.ControlCenter.Converters
{
    [ValueConversion(typeof(BannerType), typeof(SolidColorBrush))]
    public class BannerTypeToForegroundConverter : IValueConverter
    {
        /// <summary>
        /// Brushes are built once per converter instance, and the same objects are returned on
        /// every conversion.
        /// </summary>
        private readonly SolidColorBrush SuccessForegroundColorBrush = new SolidColorBrush(Colors.White);
        private readonly SolidColorBrush NotificationForegroundColorBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#34495E"));
        private readonly SolidColorBrush FailureForegroundColorBrush = new SolidColorBrush(Colors.White);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var bannerType= (BannerType?)value;
            if (bannerType != null)
            {
                switch(bannerType.Value)
                {
                    case BannerType.Failure:
                        return FailureForegroundColorBrush; 
                    case BannerType.Notification:
                        return NotificationForegroundColorBrush; 
                    case BannerType.Success:
                        return SuccessForegroundColorBrush; 
                }
            }
            // Null input, or a BannerType with no case above, yields no brush.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is a one-way mapping, so the value is passed back unchanged.
            return value;
        }
    }
}
