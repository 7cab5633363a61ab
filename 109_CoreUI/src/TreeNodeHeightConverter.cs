using System;
using System.Windows.Data;

namespace Core.UI
{
	/// <summary>
	/// Estimates the pixel height of a tree node whose header wraps, allowing 15 pixels per line.
	/// </summary>
	public class TreeNodeHeightConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			//The first value is the string of the node's header... the second is the font size... the third is the width of the node
			var minWidth = values[2] is int ? (int)values[2] : int.MaxValue;
			var size = values[1] is double ? (double)values[1] : 12d;
			var str = values[0] is string ? (string)values[0] : string.Empty;
			// Each character is taken as half the font size wide. For example, 20 characters at
			// size 12 give 120.
			var len = size * str.Length / 2;
			int height;
			// Width 50 gives 120/50 + 1 = 3.4, truncated to 3 lines, so 45 pixels. A width of 0
			// gives Infinity, and the int cast of that is undefined.
			height = 15 * (int)((len / minWidth) + 1d);
			return height;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
