/*
 * Formats a value as currency text for display and passes null through unchanged.
 */
namespace Core.UI.Converters
{
	using System;
	using System.Windows.Data;

	using Core.Sys;

	public class CurrencyFormatter : IValueConverter
	{
		[CanBeNull]
		public object Convert([CanBeNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}

			// The format uses the current thread culture rather than the culture argument.
			// ConvertBack returns 0 for every input.
			var result = string.Format("{0:C}", value);
			return result;
		}

		[CanBeNull]
		public object ConvertBack([CanBeNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] System.Globalization.CultureInfo culture)
		{
			return 0;
		}
	}
}
