/*
 * Maps a nullable bool to a three-state automation toggle state and back. Null stands for
 * Indeterminate in both directions.
 */
namespace Core.UI.Converters
{
	using System;
	using System.Windows.Automation;
	using System.Windows.Data;
	using System.Globalization;

	[ValueConversion(typeof(bool?), typeof(ToggleState))]
	public class BoolToToggleStateConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool boolean = true;
			// The cast accepts null or a boxed bool; a value of any other type throws
			// InvalidCastException.
			var state = (bool?)value;
			var isTrue = state.GetValueOrDefault();

			if (state != null)
			{
				if (isTrue == false)
				{
					return ToggleState.Off;
				}

				if (isTrue == boolean)
				{
					return ToggleState.On;
				}
			}

			// Reached only when the value is null.
			return ToggleState.Indeterminate;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var state = (ToggleState)value;
			switch (state)
			{
				case ToggleState.On:
					return true;
				case ToggleState.Off:
					return false;
				default:
					return null;
			}
		}
	}
}
