namespace Core.UI.Converters
{
	using System;
	using System.Windows;
	using System.Windows.Data;

	using Core.Sys;

	/// <summary>
	/// Converter that will unset the value of the bound property when the
	/// input is null.  This stops using the default value of the property
	/// and allows styles to work where a control is set to not visible.
	/// </summary>
	[ValueConversion(typeof(object), typeof(object))]
	public class NullImageConverter : IValueConverter
	{
		[NotNull]
		public object Convert([CanBeNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] System.Globalization.CultureInfo culture)
		{
			if (value != null)
			{
				return value;
			}

			// UnsetValue makes the binding use the fallback or inherited value rather than null.
			return DependencyProperty.UnsetValue;
		}

		[CanBeNull]
		public object ConvertBack([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] System.Globalization.CultureInfo culture)
		{
			// Reference test against the shared sentinel, mapping unset back to null.
			if (value != DependencyProperty.UnsetValue)
			{
				return value;
			}

			return null;
		}
	}
}
