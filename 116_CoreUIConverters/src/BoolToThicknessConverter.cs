/*
 * Maps true to a uniform one-unit thickness, and false or non-bool input to zero. Only the top
 * edge is read on the way back.
 */
namespace Core.UI.Converters
{
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	using Core.Sys;

	[ValueConversion(typeof(bool), typeof(Thickness))]
	public class BoolToThicknessConverter : IValueConverter
	{
		[NotNull]
		public object Convert([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
		{
			var boolValue = value as bool?;
			if (boolValue != null)
			{
				return boolValue.Value ? new Thickness(1d) : new Thickness(0d);
			}

			return new Thickness(0d);
		}

		[NotNull]
		public object ConvertBack([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
		{
			// The cast truncates, so a top edge of 1.7 still reads back as true.
			return checked((int)((Thickness)value).Top) == 1;
		}
	}
}
