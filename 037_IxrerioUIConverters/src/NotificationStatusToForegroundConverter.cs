/*
 * Maps a nullable NotificationStatus to a foreground brush for one-way binding: Convert unboxes
 * the value, and GetStateForeground picks a fixed color for each status.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.UI.Converters
{
    public class NotificationStatusToForegroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing to the nullable type lets a null source become an empty value, which the
            // next check turns into null; a value of any other type throws here.
            var notificationStatus = (NotificationStatus?)value;

            if (!notificationStatus.HasValue)
            {
                return null;
            }

            return GetStateForeground(notificationStatus.Value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        private SolidColorBrush GetStateForeground(NotificationStatus state)
        {
            Color stateColor;
            switch (state)
            {
                case NotificationStatus.Overdue:
                    stateColor = (Color) ColorConverter.ConvertFromString("#00B16A");
                    break;
                case NotificationStatus.Archived:
                    stateColor = (Color) ColorConverter.ConvertFromString("#B3B3B3");
                    break;
                // Every status other than Overdue and Archived shares this color.
                default:
                    stateColor = (Color) ColorConverter.ConvertFromString("#000000");
                    break;
            }

            // A new brush is built on each call rather than cached.
            return new SolidColorBrush(stateColor);
        }
    }
}
