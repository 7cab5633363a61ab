/*
 * Tells whether a bound int or double is strictly greater than a threshold supplied as the
 * converter parameter. The threshold may be a string, a double or an int.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace Core.UI.Converters {
  [ValueConversion(typeof(double), typeof(bool))]
  public class GreaterThanConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      double check;
      if (value is int)
        check = (int)value;
      else if (value is double)
        check = (double)value;
      else
        throw new InvalidCastException();
      
      string parameterString = parameter as string;
      if (parameterString != null) {
        double param;
        // The fresh NumberFormatInfo is culture-independent, so the string "2.5" means two and a
        // half whatever the current culture. With value 3, this returns true.
        if (Double.TryParse(parameterString, NumberStyles.Any, new NumberFormatInfo(), out param))
          return check > param;
      }

      if (parameter is double)
        return check > (double)parameter;

      if (parameter is int)
        return check > (int)parameter;

      // An unparsable string, a null parameter or a parameter of another type gives false.
      return false;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      return value;
    }
  }
}
