using System;
using System.Windows.Data;
using System.Windows.Media;

using Core.UI.Converters;
using Core.Data;
using Core.Sys;

using static Ixrerio.Busi.EstimateData.FilterOptions;

namespace Ixrerio.UI.EWD
{
#if false // No caller (no XAML or code names it); its NoStatus/StdStatus1-3 and StatusNone/Status1-3 match no version of FilterOptions.CustomStatusEnum (CUSTOM_1-4) or StatusColorEnum (None, Custom1-4).
    /// <summary>
    /// This converter converts status colors from the Core's StatusColorEnum into a
    /// <see cref="System.Windows.Media.SolidColorBrush"/>.
    /// </summary>
    [ValueConversion(typeof(string), typeof(SolidColorBrush))]
    public class StatusEnumToColorConverter : IValueConverter
    {
        /// <summary>
        /// Converts statuses from the Core's StatusColorEnum into SolidColorBrushes.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        [NotNull]
        public object Convert([NotNull]object value, [NotNull]Type targetType, [NotNull]object parameter, [NotNull]System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws if the bound value is not a CustomStatusEnum.
            var status = (CustomStatusEnum)value;

            // Any status without a case below falls back to StatusNone, giving the no-status
            // colour.
            var enumStatus = StatusColorEnum.StatusNone;

            switch (status)
            {
                case CustomStatusEnum.NoStatus:
                    enumStatus = StatusColorEnum.StatusNone;
                    break;

                case CustomStatusEnum.StdStatus1:
                    enumStatus = StatusColorEnum.Status1;
                    break;

                case CustomStatusEnum.StdStatus2:
                    enumStatus = StatusColorEnum.Status2;
                    break;

                case CustomStatusEnum.StdStatus3:
                    enumStatus = StatusColorEnum.Status3;
                    break;
            }

            // The array is read as alpha, red, green, blue in that order; it must hold at least
            // four bytes.
            var c = StatusIndicatorColor.EnumToColorValue(enumStatus);

            // A new brush is made on every conversion.
            return new SolidColorBrush(Color.FromArgb(c[0], c[1], c[2], c[3]));
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        [NotNull]public object ConvertBack([NotNull]object value, [NotNull]Type targetType, [NotNull]object parameter, [NotNull]System.Globalization.CultureInfo culture)
        {
            // Converting back always gives a transparent brush, whatever the input.
            return new SolidColorBrush(System.Windows.Media.Colors.Transparent);
        }
    }
#endif
}
