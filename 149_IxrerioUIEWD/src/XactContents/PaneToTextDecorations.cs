/*
 * Returns an underline when the bound SearchPane equals the pane named by the converter parameter,
 * and null, meaning no decoration, otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD.XactContents
{
	[ValueConversion(typeof(SearchPane), typeof(TextDecorations))]
	public class PaneToTextDecorations : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var searchPane = (SearchPane)value;
			// The parameter has to be a string holding a SearchPane member name, since Enum.Parse
			// throws on anything else.
			var parseValue = (SearchPane)Enum.Parse(typeof(SearchPane), (string)parameter);
			if (Equals(searchPane, parseValue))
			{
				return TextDecorations.Underline;
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Converting back is not supported, so null is returned.
			return null;
		}
	}
}
