using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Scheduler.View {
	/// <summary>
	/// Any true value among the bindings gives a blue group, otherwise red. A non-bool value met
	/// before any true value gives no brush.
	/// </summary>
	public class GrpBrushConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// A non-bool value, for example an unset binding, met before any true value
			// returns null and no brush.
			if (values[0] is bool) {
				var goodGroup = false;
				foreach (var value in values) {
					if (!goodGroup && !(value is bool))
						return null;
					goodGroup = goodGroup || (bool)value;
				}

				if (goodGroup)
					return new SolidColorBrush(Colors.LightSteelBlue);
				else
					return new SolidColorBrush(Colors.Red);
			}

			return null;
		}

		/// <summary>
		/// One-way only. Returning null ignores writes back.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}
	}
}
