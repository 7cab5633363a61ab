/*
 * Converts a bool into a brush. The true and false brushes are dependency properties, so markup
 * can set or bind them, and they default to transparent and red. A Color passed as the converter
 * parameter replaces the false brush with a new solid brush of that color, while true still yields
 * TrueBrush. ConvertBack cannot recover a bool from a brush and returns true for every input.
 */
namespace Core.UI.Converters
{
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Media;

	using Core.Sys;

	/// <summary>
	/// Converts a boolean value to a color.
	/// </summary>
	[ValueConversion(typeof(bool), typeof(Brush))]
	public class BoolToColorConverter : DependencyObject, IValueConverter
	{
		/// <summary>
		/// The specified brush to use if the value is true
		/// </summary>
		public static readonly DependencyProperty TrueBrushProperty =
			DependencyProperty.Register(
				"TrueBrush",
				typeof(Brush),
				typeof(BoolToColorConverter),
				new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));

		/// <summary>
		/// Bindings in markup set the dependency property directly, so logic added to this getter
		/// or setter would be skipped.
		/// </summary>
		public Brush TrueBrush
		{
			get { return (Brush)GetValue(TrueBrushProperty); }
			set { SetValue(TrueBrushProperty, value); }
		}

		/// <summary>
		/// The specified brush to use if the value is false
		/// </summary>
		public static readonly DependencyProperty FalseBrushProperty =
			DependencyProperty.Register(
				"FalseBrush",
				typeof(Brush),
				typeof(BoolToColorConverter),
				new PropertyMetadata(new SolidColorBrush(Colors.Red)));

		public Brush FalseBrush
		{
			get { return (Brush)GetValue(FalseBrushProperty); }
			set { SetValue(FalseBrushProperty, value); }
		}

		[NotNull]
		public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture)
		{
			if (parameter is Color)
			{
				var color = (Color)parameter;
				if (!(bool)value)
				{
					// A new brush is built on each false conversion that carries a color
					// parameter.
					return new SolidColorBrush(color);
				}

				return this.TrueBrush;
			}

			if (!(bool)value)
			{
				return this.FalseBrush;
			}

			return this.TrueBrush;
		}

		[NotNull]
		public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture)
		{
			return true;
		}
	}
}
