/*
 * Turns true into an underline decoration and false into no decoration.
 */
namespace Core.UI.Converters
{
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	using Core.Sys;

	[ValueConversion(typeof(bool), typeof(TextDecorationCollection))]
	public class BoolToUnderlineConverter : IValueConverter
	{
		[NotNull]
		public object Convert([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
		{
			if (!(bool)value)
			{
				// Null leaves the text undecorated.
				return null;
			}

			return TextDecorations.Underline;
		}

		[NotNull]
		public object ConvertBack([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
		{
			// Because value is typed object, == compares references, so an equal but separate
			// collection reads back as false.
			return value == TextDecorations.Underline;
		}
	}
}
