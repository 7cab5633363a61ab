/*
 * A binding converter that collapses an element when the value is null or its ToString is empty,
 * and shows it otherwise; converting back always returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Core.UI
{
	public class TextToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return Visibility.Collapsed;
			}
			return (string.IsNullOrEmpty(value.ToString()) ? Visibility.Collapsed : Visibility.Visible);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
