/*
 * Converts the bound SearchPane to Bold when it equals the pane named by the converter parameter,
 * and to Normal otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD.XactContents
{
	[ValueConversion(typeof(SearchPane), typeof(FontWeight))]
	public class PaneToFontWeight : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var searchPane = (SearchPane) value;
			// The parameter must be a string naming a SearchPane member, because Enum.Parse throws
			// for any other text. ConvertBack returns null, so this converter only works one way.
			var parseValue = (SearchPane)Enum.Parse(typeof(SearchPane), (string)parameter);
			if (Equals(searchPane, parseValue))
			{
				return FontWeights.Bold;
			}
			return FontWeights.Normal;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
