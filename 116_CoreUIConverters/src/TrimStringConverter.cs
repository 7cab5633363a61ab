/*
 * Trims leading and trailing whitespace from strings in both binding directions, so the text shown
 * and the text written back to the source are trimmed alike.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Core.Sys;

namespace Core.UI.Converters
{
    [ValueConversion(typeof(string), typeof(string))]
    public class TrimStringConverter : IValueConverter
    {
        [CanBeNull]
        public object Convert (
            [CanBeNull] object value,
            [CanBeNull] Type targetType,
            [CanBeNull] object parameter,
            [CanBeNull] CultureInfo culture)
        {
            var s = value as string;
            // Non-string values, null included, are returned unchanged. For example, "  abc "
            // becomes "abc".
            return s != null ? s.Trim() : value;
        }

        [CanBeNull]
        public object ConvertBack (
            [CanBeNull] object value,
            [CanBeNull] Type targetType,
            [CanBeNull] object parameter,
            [CanBeNull] CultureInfo culture)
        {
            var s = value as string;
            // Trimming here means an edit such as " 42 " reaches the source as "42".
            return s != null ? s.Trim() : value;
        }
    }
}
