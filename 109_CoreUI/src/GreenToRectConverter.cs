/*
 * Gives a green three-stop gradient brush when the bound bool is true and a transparent brush when
 * it is false; the value must be a boxed bool.
 */
using System;
using System.Windows.Data;

namespace Core.UI
{
	public class GreenToRectConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var isHot = (bool) value;
			if (isHot)
			{
				var color1 = new System.Windows.Media.Color {A = 255, R = 0, G = 220, B = 20};
				var color2 = new System.Windows.Media.Color {A = 255, R = 0, G = 125, B = 20};
				var collection = new System.Windows.Media.GradientStopCollection
				{
					new System.Windows.Media.GradientStop {Color = color1, Offset = 0},
					new System.Windows.Media.GradientStop {Color = System.Windows.Media.Colors.Green, Offset = 0.5},
					new System.Windows.Media.GradientStop {Color = color2, Offset = 1}
				};
				// No start or end point is set, so the brush runs on the default diagonal from
				// top-left to bottom-right: bright green, through Colors.Green, to a darker green.
				return new System.Windows.Media.LinearGradientBrush {GradientStops = collection};
			}
			return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            return null;
		}
	}
}
