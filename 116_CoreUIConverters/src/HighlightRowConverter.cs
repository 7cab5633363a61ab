/*
 * Turns a bool flag into a row background brush: yellow when true, transparent otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Core.Sys.NoRes;

namespace Core.UI.Converters {

  /// <summary>
  /// Converts from bool value to HighLighted selection color
  /// </summary>
  [ValueConversion(typeof(bool), typeof(SolidColorBrush))]
  public class HighlightRowConverter : IValueConverter {

    [NotNull]
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      // Null counts as false. A non-null value that is not a bool makes the cast throw.
      if ((bool)(value ?? false))
        return new SolidColorBrush(Colors.Yellow);
      return new SolidColorBrush(Colors.Transparent);
    }

    [NotNull]
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      // ConvertBack ignores its input and returns a new transparent brush on each call.
      return new SolidColorBrush(Colors.Transparent);
    }
  }
}
