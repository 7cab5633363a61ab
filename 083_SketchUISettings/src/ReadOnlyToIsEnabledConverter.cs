/*
 * Inverts a boolean both ways, so a read-only value of true binds to IsEnabled false and back. A
 * null or non-bool value throws on the cast.
 */
using System;
using System.Windows.Data;

namespace Sketch.UI.Settings
{
    public class ReadOnlyToIsEnabledConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return !(bool)value;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return !(bool)value;
        }
    }
}
