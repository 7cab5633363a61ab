using System;
using System.Windows.Media;
using System.Windows.Data;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// THis class converts a boolean to a Color brushe,
	/// Zero parameter, if true, returns <c ref="Colors.Green"/>
	/// otherwise it returns <c ref="Colors.Black"/>
	/// </summary>
	public class BoolToModifiedColorConverter : IValueConverter
	{

		#region IValueConverter Members

		/// <summary>
		/// A bool true gives a green brush, or the parameter if it is a Color; anything else,
		/// including null or a non-bool, gives black. A new brush is made on every call.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			Color modificationColor = Colors.Black;
			if ((value is bool) && (bool)value == true)
				modificationColor = (parameter is Color) ? (Color)parameter : Colors.Green;

			return new SolidColorBrush(modificationColor);
		}

		/// <summary>
		/// One-way only: the brush cannot be turned back into a bool, so this returns null.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}

		#endregion
	}
}
