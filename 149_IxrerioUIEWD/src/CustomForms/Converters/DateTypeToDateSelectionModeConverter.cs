/*
 * Converts a custom form date type to a Telerik calendar selection mode, so month-only dates are
 * picked by month and every other date type by day.
 */
using Core.Sys.NoRes;
using System;
using System.Globalization;
using System.Windows.Data;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Telerik.Windows.Controls.Calendar;


namespace Ixrerio.UI.EWD.CustomForms.Converters
{
    [ValueConversion(typeof(DateType), typeof(DateSelectionMode))]
    public class DateTypeToDateSelectionModeConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture)
        {
            if (value is DateType)
            {
                return (DateType)value == DateType.MonthOnly ? DateSelectionMode.Month : DateSelectionMode.Day;
            }

            // Anything that is not a DateType, null included, passes through unchanged.
            return value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture)
        {
            // Passes values back unchanged, without mapping a selection mode back to a date type.
            return value;
        }
    }
}
