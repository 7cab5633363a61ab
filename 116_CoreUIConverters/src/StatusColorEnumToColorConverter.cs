/*
 * Turns a StatusColorEnum into a solid brush built from the colour values that
 * StatusIndicatorColor looks up. Converting back always yields a transparent brush, whatever the
 * input.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

using Core.Data;
using Core.Sys;

namespace Core.UI.Converters
{
    [ValueConversion(typeof(StatusColorEnum), typeof(SolidColorBrush))]
    public class StatusColorEnumToColorConverter : IValueConverter
    {
        [NotNull]
        public object Convert (
            [NotNull] object value,
            [NotNull] Type targetType,
            [NotNull] object parameter,
            [NotNull] CultureInfo culture)
        {
            // The cast throws on null or on a value of another type, so the binding must supply a
            // StatusColorEnum.
            var color = StatusIndicatorColor.EnumToColorValue((StatusColorEnum)value);
            // Color.FromArgb takes alpha, red, green and blue, so the looked-up values must come
            // in that order at indexes zero to three.
            return new SolidColorBrush(Color.FromArgb(color[0], color[1], color[2], color[3]));
        }

        [NotNull]
        public object ConvertBack (
            [NotNull] object value,
            [NotNull] Type targetType,
            [NotNull] object parameter,
            [NotNull] CultureInfo culture)
        {
            return new SolidColorBrush(Colors.Transparent);
        }
    }
}
