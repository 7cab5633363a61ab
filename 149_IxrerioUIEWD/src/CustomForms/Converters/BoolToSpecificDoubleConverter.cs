/*
 * Maps a bool to one of two doubles for XAML bindings. Deriving from DependencyObject lets
 * TrueDouble and FalseDouble be dependency properties, so they can be set or bound in markup.
 */
using Core.Sys.NoRes;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ixrerio.UI.EWD.CustomForms.Converters
{
    [ValueConversion(typeof(bool), typeof(double))]
    public class BoolToSpecificDoubleConverter : DependencyObject, IValueConverter
    {
        /// <summary>
        /// Both defaults are 12, so a converter with neither property set returns 12 for true and
        /// for false alike.
        /// </summary>
        public static readonly DependencyProperty TrueDoubleProperty = DependencyProperty.Register("TrueDouble", typeof(double), typeof(BoolToSpecificDoubleConverter), new PropertyMetadata(12d));

        public static readonly DependencyProperty FalseDoubleProperty = DependencyProperty.Register("FalseDouble", typeof(double), typeof(BoolToSpecificDoubleConverter), new PropertyMetadata(12d));

        public double TrueDouble
        {
            get
            {
                return (double)GetValue(TrueDoubleProperty);
            }
            set
            {
                SetValue(TrueDoubleProperty, value);
            }
        }

        public double FalseDouble
        {
            get
            {
                return (double)GetValue(FalseDoubleProperty);
            }
            set
            {
                SetValue(FalseDoubleProperty, value);
            }
        }

        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture)
        {
            // A double converter parameter replaces FalseDouble only. With parameter 20 and
            // TrueDouble 12, true gives 12 and false gives 20. A parameter written as an attribute
            // in XAML is a string, not a double, so it falls through to FalseDouble.
            if (parameter is double)
            {
                // Value must be a bool; the cast throws for null or any other type.
                return (bool)value ? TrueDouble : (double)parameter;
            }
            else
            {
                return (bool)value ? TrueDouble : FalseDouble;
            }
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] CultureInfo culture)
        {
            return true;
        }
    }
}
