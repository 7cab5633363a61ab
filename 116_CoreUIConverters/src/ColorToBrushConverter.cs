using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Core.UI.Converters {

  /// <summary>
  /// Shows a Color as a solid brush of that color (the annotation views bind shapes' Fill and Stroke to the annotation's
  /// colors through it); a brush given back yields its color.
  /// </summary>
  public sealed class ColorToBrushConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      if (value is Color)
        return new SolidColorBrush((Color)value);
      return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      var brush = value as SolidColorBrush;
      if (brush != null)
        return brush.Color;
      return Binding.DoNothing;
    }
  }

}
