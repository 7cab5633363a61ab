using System;
using System.Globalization;
using System.Windows.Data;
using Core.Sys;

namespace Core.UI.Converters
{
    /// <summary>
    /// Yields true for any string, the empty one too; null and non-string values give false.
    /// </summary>
    [ValueConversion(typeof(string), typeof(bool))]
    public class StringNotNullConverter : IValueConverter
    {
        public object Convert([CanBeNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
        {
            return value is string;
        }

        public object ConvertBack([CanBeNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
        {
            return null;
        }
    }
}
