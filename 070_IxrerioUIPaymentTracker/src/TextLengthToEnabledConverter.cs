using Core.Sys;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixrerio.UI.PaymentTracker
{
  /// <summary>
  /// Binds to the text length of a string and enables the control if it is longer than 0.
  /// </summary>
  public class TextLengthToEnabledConverter : IValueConverter
  {
    /// <summary>
    /// A string becomes true when non-empty, e.g. "" gives false. A non-string value is returned
    /// unchanged.
    /// </summary>
    [NotNull]
    public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
      [NotNull] CultureInfo culture)
    {
      return value is string ? ((string)value).Length > 0 : value;
    }

    /// <summary>
    /// Returns the value unchanged and does not convert it back to text.
    /// </summary>
    [NotNull]
    public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
      [NotNull] CultureInfo culture)
    {
      return value;
    }
  }
}
