/*
 * Maps a NotificationType to a foreground brush for one-way binding: Convert returns null for a
 * null source, and GetNotificationForeground chooses between two fixed colors.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.UI.Converters
{
    public class NotificationTypeToForegroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // A non-null value of any other type makes this cast throw.
            var notificationType = (NotificationType)value;

            return GetNotificationForeground(notificationType);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        private SolidColorBrush GetNotificationForeground(NotificationType notificationType)
        {
            Color notificationColor;
            // Only these two types get the first color, and every other value falls to the else
            // branch.
            if (notificationType == NotificationType.PastDueAssignment || notificationType == NotificationType.TaskProgress)
            {
                notificationColor = (Color)ColorConverter.ConvertFromString("#34495E");
            }
            else
            {
                notificationColor = (Color)ColorConverter.ConvertFromString("#FFB900");
            }

            // Each call allocates a fresh brush.
            return new SolidColorBrush(notificationColor);
        }
    }
}
