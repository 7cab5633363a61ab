namespace Core.UI.Converters
{
	using System;
	using System.Windows.Data;
	using System.Globalization;

	using Core.Sys;

	/// <summary>
	/// Converter for the text of a telerik rich text box.
	/// Passes the value through unchanged, and returns it as a string on the way back.
	/// </summary>
	[ValueConversion(typeof(string), typeof(string))]
	public class NewLineCorrectionConverter : IValueConverter
	{
		/// <summary>
		/// Passes the value through unchanged in this direction.
		/// </summary>
		[CanBeNull]
		public object Convert([CanBeNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter,
			[CanBeNull] CultureInfo culture)
		{
			return value;
		}

		[CanBeNull]
		public object ConvertBack([CanBeNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter,
			[CanBeNull] CultureInfo culture)
		{
			// Anything that is not a string comes back as null.
			var outputText = value as string;
			return outputText;
		}
	}
}
