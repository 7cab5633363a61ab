namespace Core.UI.Converters
{
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	using Core.Sys;

	/// <summary>
	/// Picks one of two styles from a bool, and maps a style back to its bool by calling Equals
	/// against the two properties.
	/// </summary>
	public class BoolToStyleConverter : IValueConverter
	{
		[NotNull]
		public Style TrueStyle { get; set; }

		[NotNull]
		public Style FalseStyle { get; set; }

		[NotNull]
		public object Convert([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
		{
			if (((bool)value))
			{
				return this.TrueStyle;
			}

			return this.FalseStyle;
		}

		[CanBeNull]
		public object ConvertBack([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
		{
			var valueAsStyle = value as Style;
			if (valueAsStyle != null)
			{
				// TrueStyle is tested first, so if both properties hold the same style it reads
				// back as true. An unmatched or non-Style value gives null.
				if (valueAsStyle.Equals(this.TrueStyle))
				{
					return true;
				}

				if (valueAsStyle.Equals(this.FalseStyle))
				{
					return false;
				}
			}

			return null;
		}
	}
}
