// Written for the build: no part holds it. 036's project and migration grids show a row's status text through it,
// beside TextToIconFontFamily: an icon text ("V" + glyph name) loses its font prefix; other text is shown as it is.
using System;
using System.Globalization;
using System.Windows.Data;
using Ixrerio.Data;

namespace Ixrerio.UI.Converters
{
    public class TextToIconText : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var stringValue = value as string;
            return string.IsNullOrEmpty(stringValue) ? value : CustomFontInfo.RemovePrefix(stringValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
