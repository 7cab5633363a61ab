/*
 * Builds a WPF Color from a byte array for binding. Four bytes are read as alpha, red, green and
 * blue. Three bytes are read as red, green and blue with full alpha.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Linq;

namespace Core.UI.Converters {

  public class BytesToColorConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      
      byte[] bytes = value as byte[];

      if (bytes != null) {
        if (bytes.Count() == 4)
          return Color.FromArgb(bytes[0], bytes[1], bytes[2], bytes[3]);

        if (bytes.Count() == 3)
          return Color.FromArgb(255, bytes[0], bytes[1], bytes[2]);
      }

      // Null, a non-array value, or an array of any other length falls back to fully transparent
      // white. For example, a two-byte array lands here.
      return Color.FromArgb(0, 255, 255, 255);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      throw new NotSupportedException();
    }
  }

}
