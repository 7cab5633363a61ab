/*
 * WPF value converter that turns a bound bool into a SolidColorBrush. A true value takes the Color
 * passed as the converter parameter, and a false value takes BaseColor. ConvertBack compares a
 * brush's color with BaseColor.
 */
namespace Ixrerio.MP.Proj.Converter
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Converts a bool to a brush: the color passed as parameter when true, the base color otherwise
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class BoolToBrushConverter : IValueConverter
    {
        private Color _baseColor = Colors.Black;

        public Color BaseColor
        {
            get { return _baseColor; }
            set { _baseColor = value; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, non-bool values and false all count as not set.
            bool isSet = value is bool && (bool)value;
            // A true value whose parameter is not a Color, such as a plain string from XAML, still
            // falls back to BaseColor.
            Color color = isSet && parameter is Color ? (Color)parameter : BaseColor;
            return new SolidColorBrush(color);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var brush = value as SolidColorBrush;
            // Any non-null SolidColorBrush whose color differs from BaseColor reads back as true,
            // whatever the parameter was.
            return brush != null && brush.Color != BaseColor;
        }
    }
}
