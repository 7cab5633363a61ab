/*
 * Divides the value by the parameter on the way to the target and multiplies by it on the way
 * back, so 300 with parameter 2 shows 150 and writes back 300. A null input, a zero, NaN or
 * infinite parameter, or a NaN or infinite value is returned unchanged.
 */
namespace Core.UI.Converters
{
	using System;
	using System.Windows.Data;
	using System.Globalization;

	using Core.Sys;

	public class DoubleDivideConverter : IValueConverter
	{
		private static bool IsUsableDouble(double value)
		{
			return (!double.IsNaN(value) && !double.IsInfinity(value));
		}

		[CanBeNull]
		public object Convert([CanBeNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] System.Globalization.CultureInfo culture)
		{
			if (value == null || parameter == null)
			{
				return value;
			}

			// A parameter that System.Convert cannot turn into a double, such as a non-numeric
			// string, throws out of Convert.
			var divisor = System.Convert.ToDouble(parameter);
			var doubleValue = System.Convert.ToDouble(value);
			if (IsUsableDouble(divisor) == false ||
				0d == divisor ||
				IsUsableDouble(doubleValue) == false)
			{
				return value;
			}

			return doubleValue / divisor;
		}

		[CanBeNull]
		public object ConvertBack([CanBeNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] System.Globalization.CultureInfo culture)
		{
			if (value == null || parameter == null)
			{
				return value;
			}

			var multiplier = System.Convert.ToDouble(parameter);
			var doubleValue = System.Convert.ToDouble(value);
			if (IsUsableDouble(multiplier) == false ||
				0d == multiplier ||
				IsUsableDouble(doubleValue) == false)
			{
				return value;
			}

			return doubleValue * multiplier;
		}
	}
}
