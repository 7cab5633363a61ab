using System;
using System.Windows.Data;

namespace Core.UI
{
	/// <summary>
	/// Builds a node caption and appends the child count in parentheses when asked to.
	/// </summary>
	public class TreeNodeHeaderConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// First is the node's header, second is a string of the amount of children the node has
			//third is a bool to determine whether or not to add parenthesis
			var showParenthesis = values[2] is bool ? (bool)values[2] : false;
			var numChildren = values[1] is string ? (string)values[1] : "0";
			var nodeHeading = values[0] is string ? (string)values[0] : String.Empty;
			if (showParenthesis == true)
			{
				// The count is compared as text, so "00" or " 0" still shows up as "(00)" and "(
				// 0)".
				if (numChildren != "0")
				return string.Format("{0} ({1})", nodeHeading, numChildren);
				return nodeHeading;
			}
			return nodeHeading;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
