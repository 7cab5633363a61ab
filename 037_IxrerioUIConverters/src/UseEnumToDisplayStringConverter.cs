/*
 * Converts between DeprecUse values and their display names in both directions through
 * DeprecUseMethods; the casts throw if the bound value is not a DeprecUse or a string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Core.Data.Estimation;
using Ixrerio.Data;

namespace Ixrerio.UI.Converters
{
    public class UseEnumToDisplayStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DeprecUseMethods.GetName((DeprecUse)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DeprecUseMethods.GetEnum((string)value);
        }
    }
}
