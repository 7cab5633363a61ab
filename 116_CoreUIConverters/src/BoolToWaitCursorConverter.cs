/*
 * Turns a bool binding value into a mouse cursor, so a busy flag can drive the cursor shown. True
 * gives the wait cursor, false gives the arrow, and any other value passes through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

namespace Core.UI.Converters {

  /// <summary>
  /// Converts from Bool to Cursor - Bool => Cursor: true => Wait, false => Arrow
  /// </summary>
  [ValueConversion(typeof(bool), typeof(Cursor))]
  public class BoolToWaitCursorConverter : IValueConverter
  {
    [NotNull]
    public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture) {
      if (value is bool)
        return (bool)value ? Cursors.Wait : Cursors.Arrow;
      return value;
    }

    [NotNull]
    public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture) {
      // No reverse mapping is done: whatever reaches ConvertBack is returned to the source as is.
      return value;
    }
  }
}
