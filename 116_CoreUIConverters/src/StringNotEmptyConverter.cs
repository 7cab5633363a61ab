/*
 * Reports as a boolean whether a bound value is a non-empty string. The reverse direction always
 * returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Core.Sys;

namespace Core.UI.Converters
{
    [ValueConversion(typeof(string), typeof(bool))]
    public class StringNotEmptyConverter : IValueConverter
    {
        public object Convert (
            [CanBeNull] object value, 
            [CanBeNull] Type targetType,
            [CanBeNull] object parameter, 
            [CanBeNull] CultureInfo culture)
        {
            var s = value as string;
            // A null or non-string value casts to null and gives false, while whitespace such as "
            // " counts as non-empty and gives true.
            return !string.IsNullOrEmpty(s);
        }

        public object ConvertBack (
            [CanBeNull] object value, 
            [CanBeNull] Type targetType, 
            [CanBeNull] object parameter, 
            [CanBeNull] CultureInfo culture)
        {
            return null;
        }
    }
}
