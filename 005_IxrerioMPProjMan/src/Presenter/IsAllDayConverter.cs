/*
 * WPF value converter that inverts a boolean going to the view and passes the view's value back
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class IsAllDayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // The unboxing cast throws when value is null or not a bool.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
