/*
 * Converts values for WPF binding between XWDateTime and DateTime: Convert reads the wrapped
 * DateTime, and ConvertBack builds a new XWDateTime tagged with SaveFormat.DateTime.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Core.Sys;

namespace Ixrerio.UI.Global
{
    [ValueConversion(typeof(XWDateTime), typeof(DateTime))]
    public class XWDateTimeTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be an XWDateTime; the cast has no fallback for other input.
            return ((XWDateTime) value).DateTime;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new XWDateTime((DateTime)value, SaveFormat.DateTime);
        }
    }
}
