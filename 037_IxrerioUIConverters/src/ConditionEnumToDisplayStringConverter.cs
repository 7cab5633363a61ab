/*
 * Converts between a DeprecCondition value and its display string in both binding directions,
 * handing each direction to DeprecConditionMethods.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;

namespace Ixrerio.UI.Converters
{
    public class ConditionEnumToDisplayStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This direct cast throws when the bound value is not a DeprecCondition.
            return DeprecConditionMethods.GetName((DeprecCondition) value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DeprecConditionMethods.GetEnum((string) value);
        }
    }
}
