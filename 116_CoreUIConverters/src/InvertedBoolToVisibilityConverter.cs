namespace Core.UI.Converters
{
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Shows an element when the bound bool is false and collapses it when true (149's quick entry shows its
	/// tick-sheet menu item outside summary mode through it). Written from that caller; no file of the tree holds it.
	/// </summary>
	[ValueConversion(typeof(bool), typeof(Visibility))]
	public class InvertedBoolToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool && (bool)value ? Visibility.Collapsed : Visibility.Visible;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is Visibility && (Visibility)value != Visibility.Visible;
		}
	}
}
