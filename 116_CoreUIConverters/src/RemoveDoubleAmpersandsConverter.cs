/*
 * Removes doubled ampersands from bound strings for display and passes any non-string value
 * through unchanged. The reverse direction returns its input as is, so the doubled ampersands are
 * not restored.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using Core.Sys;

namespace Core.UI.Converters
{
    [ValueConversion(typeof(string), typeof(string))]
    public class RemoveDoubleAmpersandsConverter : IValueConverter
    {
        [CanBeNull]
        public object Convert (
            [CanBeNull] object value,
            [CanBeNull] Type targetType,
            [CanBeNull] object parameter,
            [CanBeNull] CultureInfo culture)
        {
            var s = value as string;
            if (s != null)
            {
                // Replace scans left to right without overlap, so "a && b" gives "a & b" and "&&&"
                // gives "&&".
                return s.Replace("&&", "&");
            }
            return value;
        }

        [CanBeNull]
        public object ConvertBack (
            [CanBeNull] object value,
            [CanBeNull] Type targetType,
            [CanBeNull] object parameter,
            [CanBeNull] CultureInfo culture)
        {
            return value;
        }
    }
}
