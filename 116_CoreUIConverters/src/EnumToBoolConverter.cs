namespace Core.UI.Converters
{
	using System;
	using System.Globalization;
	using System.Windows.Data;

	/// <summary>
    /// Converts that maps an enumeration value to a boolean value based
    /// on the passed in parameter. Parameter is the enum value.
    /// </summary>
    [ValueConversion(typeof(Enum), typeof(bool))]
    public sealed class EnumToBoolConverter<T> : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both casts throw if value or parameter is not of type T, including a null value when
            // T is a value type.
            var currentValue = (T)value;
            var convertTo = (T)parameter;

            return Object.Equals(currentValue, convertTo);
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unchecking returns null, which the binding tries to write to the source; only a
            // checked control sets the enum value.
            var isChecked = (bool)value;
            var enumValue = (T)parameter;

            if (isChecked)
            {
                return enumValue;
            }

            return null;
        }
    }
}
