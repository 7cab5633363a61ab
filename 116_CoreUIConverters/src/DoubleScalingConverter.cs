/*
 * Multiplies the value by the parameter and divides it on the way back. It accepts doubles,
 * strings and anything System.Convert can turn into a double, and input that cannot become a
 * number makes either direction return the original value. A zero scale still reaches the division
 * in ConvertBack, giving infinity, or NaN when the value is zero.
 */
namespace Core.UI.Converters
{
	using System;
	using System.Windows.Data;
	using System.Globalization;

	public class DoubleScalingConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var valueAsDouble = ConvertToDouble(value);
			var scale = ConvertToDouble(parameter);

			if (double.IsNaN(valueAsDouble) || double.IsNaN(scale))
			{
				return value;
			}

			return valueAsDouble * scale;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var valueAsDouble = ConvertToDouble(value);
			var scale = ConvertToDouble(parameter);

			if (double.IsNaN(valueAsDouble) || double.IsNaN(scale))
			{
				return value;
			}

			return valueAsDouble / scale;
		}

		private static double ConvertToDouble(object value)
		{
			if (value == null)
			{
				return double.NaN;
			}

			if (value is double)
			{
				return (double)value;
			}

			double result;
			var valueAsString = value as string;
			if (valueAsString != null)
			{
				// Strings are parsed with the current culture's number separators.
				if (double.TryParse(valueAsString, out result) == false)
				{
					return double.NaN;
				}

				return result;
			}

			try
			{
				result = System.Convert.ToDouble(value);
			}
			catch (Exception)
			{
				result = double.NaN;
			}

			return result;
		}
	}
}
