using System;
using System.Globalization;
using System.Windows.Data;
using Core.Sys;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    /// Used for binding problems with the mix-up of now DateTime fields spread throughout the program. This utility class safely upgrades xdt's to desired Windows datetimes.
    /// </summary>
    public class DateTimeToDateTimeConverter : IValueConverter
    {
        [CanBeNull]
        public object Convert([CanBeNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
        {
            // A null source shows today's date, not an empty picker.
            if (value == null) return DateTime.Now.Date;

            var xdt = value as XWDateTime;
            if (xdt != null) return xdt.Date;

            // Values of other types pass through unchanged.
            return value;
        }

        [CanBeNull]
        public object ConvertBack([CanBeNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
        {
            // A cleared picker writes today's date back rather than null.
            if (value == null) return new XWDateTime(DateTime.Now.Date);

            // Any non-null value that is not a DateTime throws InvalidCastException here; a boxed
            // DateTime unboxes directly.
            var date = (DateTime)value;
            return new XWDateTime(date);
        }
    }
}
