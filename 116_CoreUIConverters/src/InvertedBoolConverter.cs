namespace Core.UI.Converters
{
	using System;
	using System.Globalization;
	using System.Windows.Data;

	/// <summary>
	/// Turns a bool into its opposite, both ways (149's inventory-grid check-box column binds a cell's IsEnabled to the
	/// grid's IsReadOnly through it; 208's main window its project lists to KeepFocusOnOverlayedView). Written from those callers; no file of the
	/// tree holds it.
	/// </summary>
	[ValueConversion(typeof(bool), typeof(bool))]
	public class InvertedBoolConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool ? !(bool)value : value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool ? !(bool)value : value;
		}
	}
}
