/*
 * Divides a double binding value by the number in the string parameter and clamps negative results
 * to 0. ConvertBack multiplies instead and does not clamp.
 */
using System;
using System.Windows.Data;

namespace Core.UI
{
    public class DivisibleConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            double size = 0;
            // If parsing fails, paramDouble stays 0. Example: a value of 300 with parameter "3"
            // gives 100.
            double.TryParse( (string)parameter, out var paramDouble );
            if ( value is double doubleValue )
                size = doubleValue / paramDouble;
            return Math.Max( size, 0 );
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            double size = 0;
            double.TryParse( (string)parameter, out var paramDouble );
            if ( value is double doubleValue )
                size = doubleValue * paramDouble;
            return size;
        }
    }
}
