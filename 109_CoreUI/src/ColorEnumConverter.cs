/*
 * Converts a label colour enum either to a solid brush or to display text, choosing by the
 * requested target type, and converts brushes or strings back to the enum. Both directions of the
 * brush mapping use the same six named colours, so those six round-trip; Violet is drawn as Purple
 * and comes back as Violet.
 */
using System;
using System.Windows.Data;
using Core.Data;

namespace Core.UI
{
    public class ColorEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or a value of any other type gives null, so the binding shows nothing instead
            // of throwing.
            if (!(value is LabelColor.ColorEnum))
                return null;
            var input = (LabelColor.ColorEnum)value;
            // The type check is exact: a target of SolidColorBrush or another Brush subclass does
            // not match and falls through to the final null.
            if (targetType == typeof(System.Windows.Media.Brush))
            {
                System.Windows.Media.Color windowsColor;
                switch (input)
                {
                    case LabelColor.ColorEnum.Blue:
                        windowsColor = System.Windows.Media.Colors.Blue;
                        break;
                    case LabelColor.ColorEnum.Brown:
                        windowsColor = System.Windows.Media.Colors.Brown;
                        break;
                    case LabelColor.ColorEnum.Green:
                        windowsColor = System.Windows.Media.Colors.Green;
                        break;
                    case LabelColor.ColorEnum.Violet:
                        windowsColor = System.Windows.Media.Colors.Purple;
                        break;
                    case LabelColor.ColorEnum.Red:
                        windowsColor = System.Windows.Media.Colors.Red;
                        break;
                    case LabelColor.ColorEnum.Yellow:
                        windowsColor = System.Windows.Media.Colors.Yellow;
                        break;
                    default:
                        // NoColor and any unlisted value become White, which ConvertBack does not
                        // match, so it reads back as NoColor.
                        windowsColor = System.Windows.Media.Colors.White;
                        break;
                }
                return new System.Windows.Media.SolidColorBrush(windowsColor);
            }
            
            else if (targetType == typeof(string))
            {
                return LabelColor.ColorEnumToDisplay(input);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only an enum target is served; other targets get null.
            if (targetType != typeof(LabelColor.ColorEnum))
                return null;
            var input = value;
            if (input is System.Windows.Media.SolidColorBrush)
            {
                var color = (input as System.Windows.Media.SolidColorBrush).Color;
                // Colour equality compares all four ARGB channels, so a blue brush with partial
                // alpha, e.g. A=128, matches nothing and yields NoColor.
                if (color == System.Windows.Media.Colors.Blue)
                    return LabelColor.ColorEnum.Blue;
                if (color == System.Windows.Media.Colors.Brown)
                    return LabelColor.ColorEnum.Brown;
                if (color == System.Windows.Media.Colors.Green)
                    return LabelColor.ColorEnum.Green;
                if (color == System.Windows.Media.Colors.Purple)
                    return LabelColor.ColorEnum.Violet;
                if (color == System.Windows.Media.Colors.Red)
                    return LabelColor.ColorEnum.Red;
                if (color == System.Windows.Media.Colors.Yellow)
                    return LabelColor.ColorEnum.Yellow;
                return LabelColor.ColorEnum.NoColor;
            }
            else if (input is string)
            {
                return LabelColor.StringToColorEnum(input as string);
            }
            // Values that are neither a SolidColorBrush nor a string, including null, map to
            // NoColor.
            return LabelColor.ColorEnum.NoColor;
        }
    }
}
