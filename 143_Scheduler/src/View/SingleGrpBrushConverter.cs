/*
 * Maps a single bool binding to a brush: true gives light steel blue, false red, and any non-bool
 * value null, so no brush is applied; converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Scheduler.View {
	public class SingleGrpBrushConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if (value is bool) {
				if (((bool)value) == true)
					return new SolidColorBrush(Colors.LightSteelBlue);
				else
					return new SolidColorBrush(Colors.Red);
			}

			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new System.NotSupportedException();
		}
	}
}
