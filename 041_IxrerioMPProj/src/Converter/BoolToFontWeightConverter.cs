/*
 * Converts a bound bool to FontWeights.Bold or FontWeights.Normal, and back.
 */
namespace Ixrerio.MP.Proj.Converter
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Converts a bool to a bold or normal font weight
    /// </summary>
    public class BoolToFontWeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or non-bool input renders as Normal.
            bool isBold = value is bool && (bool)value;
            return isBold ? FontWeights.Bold : FontWeights.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-FontWeight input is treated as Normal, so only exactly Bold yields true; weights
            // such as SemiBold give false.
            FontWeight weight = value is FontWeight ? (FontWeight)value : FontWeights.Normal;
            return weight == FontWeights.Bold;
        }
    }
}
