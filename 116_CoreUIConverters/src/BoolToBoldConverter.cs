/*
 * Maps a bool to a bold or normal font weight, and maps a weight back so that only bold reads as
 * true.
 */
namespace Core.UI.Converters
{
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	using Core.Sys;

	[ValueConversion(typeof(bool), typeof(FontWeight))]
	public class BoolToBoldConverter : IValueConverter
	{
		[NotNull]
		public object Convert([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
		{
			return (bool)value ? FontWeights.Bold : FontWeights.Normal;
		}

		[NotNull]
		public object ConvertBack([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
		{
			// Any weight other than bold, semi-bold included, converts back to false.
			return (FontWeight)value == FontWeights.Bold;
		}
	}
}
