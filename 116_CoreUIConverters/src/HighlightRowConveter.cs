namespace Core.UI.Converters
{
	using System;
	using System.Globalization;
	using System.Windows.Data;
	using System.Windows.Media;

	using Core.Sys;

	/// <summary>
	/// Value converter that converts a boolean to a colour. Use this to colour a
	/// RadGridview row with color yellow if it's value is true. Otherwise color
	/// it white. The name is wrong here, but a lot of working code references
	/// this file so I didn't change it.
	/// </summary>
	[ValueConversion(typeof(bool), typeof(SolidColorBrush))]
	public class HighlightRowConveter : IValueConverter
	{
		[NotNull]
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null counts as false, so an unset value gives white; a non-bool value throws.
			if ((bool)(value ?? false))
			{
				return new SolidColorBrush(Colors.Yellow);
			}
			else
			{
				return new SolidColorBrush(Colors.White);
			}
		}

		[NotNull]
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Always returns a white brush, whatever the input.
			return new SolidColorBrush(Colors.White);
		}
	}
}
