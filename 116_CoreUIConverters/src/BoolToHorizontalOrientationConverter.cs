/*
 * Maps a bool binding value to a WPF Orientation and back. True gives Horizontal and false gives
 * Vertical, and ConvertBack turns Horizontal into true and Vertical into false.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

namespace Core.UI.Converters {

  /// <summary>
  /// Convert from bool to Horizontal or Vertical orientation
  /// Bool of: true => Horizontal, false => Vertical
  /// </summary>
  [ValueConversion(typeof(bool), typeof(Orientation))]
  public class BoolToHorizontalOrientationConverter : IValueConverter {

    [NotNull]
    public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture) {
      if (value is bool)
        return (bool)value ? Orientation.Horizontal : Orientation.Vertical;
      // A value that is not a bool, including null, is handed back unchanged rather than
      // converted. The same pass-through applies in ConvertBack.
      return value;
    }

    [NotNull]
    public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture) {
      if (value is Orientation)
        return (Orientation)value == Orientation.Horizontal;
      return value;
    }
  }
}
