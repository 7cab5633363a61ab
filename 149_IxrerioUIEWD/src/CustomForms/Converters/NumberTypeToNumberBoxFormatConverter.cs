using Ixrerio.UI;
using Core.Sys.NoRes;
using System;
using System.Globalization;
using System.Windows.Data;
using Jalterel.Core.Project.CustomForms.Json.Enums;

namespace Ixrerio.UI.EWD.CustomForms.Converters
{
    /// <summary>
    /// Chooses the number box display format for a custom form number kind.
    /// </summary>
    [ValueConversion(typeof(NumberType), typeof(Core.Sys.NumberBoxFormat))]
    public class NumberTypeToNumberBoxFormatConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture)
        {
            if (value is NumberType)
            {
                switch ((NumberType)value)
                {
                    case NumberType.Currency:
                        // Decimal numbers are shown as currency.
                        return Core.Sys.NumberBoxFormat.Currency;
                    case NumberType.Double:
                    case NumberType.Int:
                    case NumberType.Percent:
                        return Core.Sys.NumberBoxFormat.Number;
#if false // No version of NumberType holds Single, nor NumberBoxFormat a Double format.
                    case NumberType.Single:
                        // Single is the one kind shown with the Double format, while Double itself
                        // uses the plain Number format.
                        return Core.Sys.NumberBoxFormat.Double;
#endif
                }
            }

            // A value that is not a NumberType, or a NumberType without a case, is returned
            // unchanged.
            return value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture)
        {
            return value;
        }
    }
}
