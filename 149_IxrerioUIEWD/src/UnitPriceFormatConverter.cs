/*
 * Formats a component row's unit price as currency with that row's own decimal places; it converts
 * for display only.
 */
using Ixrerio.MP.EWD.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Ixrerio.UI.EWD
{
	public class UnitPriceFormatConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is ComponentListGridRow castValue)
			{
				// For example, UnitPriceDecPlaces 3 gives the format "C3". ToString uses the
				// current culture, not the culture argument.
				return castValue.UnitPrice.ToString("C" + castValue.UnitPriceDecPlaces);

			}

			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
