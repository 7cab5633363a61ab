/*
 * Turns a value whose text is an integer label colour into a vertical two-stop gradient brush,
 * running from the base colour to a partner shade; the conversion is one-way only.
 */
using System;
using System.Windows.Data;
using Core.Data;
using Core.UI;

namespace Core.UI
{
	public class ContentToColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var labelColor = LabelColor.ColorEnum.NoColor;
			var str = value.ToString();
			int iColor;
			// Empty or non-integer text leaves NoColor, which GetColor maps to Transparent; a
			// parsed number is cast directly, so a number outside the listed cases also falls to
			// GetColor's default, Transparent.
			if (!string.IsNullOrEmpty(str) && Int32.TryParse(str, out iColor))
			{
				labelColor = (LabelColor.ColorEnum)iColor;
			}
			var color = GetColor(labelColor);
			// The second stop starts equal to the base colour, so Transparent, which has no branch
			// below, and Purple, which maps to itself, give a flat fill.
			var color2 = color;
			if (color == System.Windows.Media.Colors.Blue)
			{
				color2 = System.Windows.Media.Color.FromArgb(255,0,0,139);
			}
			else if (color == System.Windows.Media.Colors.Brown)
			{
				color2 = System.Windows.Media.Color.FromArgb(255, 139, 69, 19);
			}
			else if (color == System.Windows.Media.Colors.Green)
			{
				color2 = System.Windows.Media.Color.FromArgb(255, 0, 100, 0);
			}
			else if (color == System.Windows.Media.Colors.Purple)
			{
				color2 = System.Windows.Media.Colors.Purple;
			}
			else if (color == System.Windows.Media.Colors.Red)
			{
				color2 = System.Windows.Media.Color.FromArgb(255, 139, 0, 0);
			}
			else if (color == System.Windows.Media.Colors.Yellow)
			{
				color2 = System.Windows.Media.Color.FromArgb(255, 255, 255, 124);
			}
			var collection = new System.Windows.Media.GradientStopCollection
			{
				new System.Windows.Media.GradientStop(){Color = color, Offset = 0},
				new System.Windows.Media.GradientStop(){Color = color2, Offset = 1}
			};
			// An angle of 90 degrees runs the gradient from top (offset 0) to bottom (offset 1).
			return new System.Windows.Media.LinearGradientBrush(collection, 90);
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}

		static System.Windows.Media.Color GetColor(LabelColor.ColorEnum color)
		{
			switch (color)
			{
				case LabelColor.ColorEnum.Blue:
					return System.Windows.Media.Colors.Blue;
				case LabelColor.ColorEnum.Brown:
					return System.Windows.Media.Colors.Brown;
				case LabelColor.ColorEnum.Green:
					return System.Windows.Media.Colors.Green;
				case LabelColor.ColorEnum.Violet:
					return System.Windows.Media.Colors.Purple;
				case LabelColor.ColorEnum.Red:
					return System.Windows.Media.Colors.Red;
				case LabelColor.ColorEnum.Yellow:
					return System.Windows.Media.Colors.Yellow;
				default:
					return System.Windows.Media.Colors.Transparent;
			}
		}
	}
}
