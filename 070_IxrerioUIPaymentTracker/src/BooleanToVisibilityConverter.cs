/*
 * WPF value converters for data bindings that map bools, numbers and Visibility values to
 * Visibility, stroke thickness, cursors, negated values, percentages and right margins. Every
 * converter except ThicknessConverter returns the input unchanged when it is not a type the
 * converter handles, so an unexpected source type reaches the target as its raw value instead of
 * causing an exception. Every ConvertBack returns its value as is, so two-way bindings write the
 * target value straight back with no reverse mapping. The parameter and culture arguments are
 * ignored throughout.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Core.Sys;

namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// Maps true to Visible and false to Collapsed. Collapsed, unlike Hidden, also gives up the
    /// element's layout space.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                              [NotNull] CultureInfo culture)
        {
            return value is bool
                       ? ((bool) value) ? Visibility.Visible : Visibility.Collapsed
                       : value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                                  [NotNull] CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Inverse of BooleanToVisibilityConverter: true gives Collapsed and false gives Visible.
    /// </summary>
    public class ReverseBooleanToVisibilityConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
            [NotNull] CultureInfo culture)
        {
            return value is bool
                ? ((bool)value) ? Visibility.Collapsed : Visibility.Visible
                : value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                                  [NotNull] CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Shows the element only for strictly positive doubles. 0.01 gives Visible, while 0, -3 and
    /// NaN give Collapsed because each fails the &gt; 0 test. A boxed int such as 5 is not a double
    /// and comes back unchanged; CountToVisibilityConverter handles ints.
    /// </summary>
    public class DoubleToVisibilityConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                              [NotNull] CultureInfo culture)
        {
            return value is double
                       ? ((double) value) > 0 ? Visibility.Visible : Visibility.Collapsed
                       : value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                                  [NotNull] CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Like DoubleToVisibilityConverter but also accepts int, so a count of 3 gives Visible and 0
    /// gives Collapsed. Other numeric types, such as long or decimal, match neither check and are
    /// returned unchanged.
    /// </summary>
    public class CountToVisibilityConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                              [NotNull] CultureInfo culture)
        {
            if (value is double)
            {
                return ((double)value) > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            if (value is int)
            {
                return ((int)value) > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            return value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                                  [NotNull] CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Inverse of CountToVisibilityConverter: 4 or 0.5 gives Collapsed, while 0 or a negative
    /// number gives Visible.
    /// </summary>
    public class NegateCountToVisibilityConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                              [NotNull] CultureInfo culture)
        {
            if (value is double)
            {
                return ((double)value) > 0 ? Visibility.Collapsed : Visibility.Visible;
            }
            if (value is int)
            {
                return ((int)value) > 0 ? Visibility.Collapsed : Visibility.Visible;
            }
            return value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                                  [NotNull] CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// True gives thickness 0 and false gives 1. The result is a boxed double.
    /// </summary>
    public class BooleanToStrokeThicknessConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                              [NotNull] CultureInfo culture)
        {
            return value is bool
                        ? ((bool)value) ? 0.0 : 1.0
                       : value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                                  [NotNull] CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Handles three kinds of value: Visible and Collapsed swap, a double flips its sign (2.5
    /// becomes -2.5), and a bool is inverted.
    /// </summary>
    public class NegateConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                              [NotNull] CultureInfo culture)
        {
            if (value is Visibility)
            {
                // Visibility.Hidden has no case, so it drops out of the switch, fails the double
                // and bool checks, and is returned unchanged.
                switch ((Visibility) value)
                {
                    case Visibility.Visible:
                        return Visibility.Collapsed;
                    case Visibility.Collapsed:
                        return Visibility.Visible;
                }
            }

            if (value is double)
            {
                return -(double) value;
            }

            if (value is bool)
            {
                return !(bool) value;
            }

            return value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                                  [NotNull] CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Turns a fraction into a percentage figure, so 0.0725 becomes 7.25. Non-double input, a
    /// decimal included, is returned unchanged.
    /// </summary>
    public class TaxRateConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                              [NotNull] CultureInfo culture)
        {
            return value is double
                       ? (double) value*100
                       : value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                                  [NotNull] CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Puts the bound double on the right side of a Thickness; for example, 120.0 gives
    /// Thickness(0, 0, 120, 0).
    /// </summary>
    public class ThicknessConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                              [NotNull] CultureInfo culture)
        {
            // There is no type check here. A value that is not a boxed double, such as an int,
            // makes this cast throw InvalidCastException, and null throws NullReferenceException.
            var actualWidth = (double)value;

            return new Thickness(0, 0, actualWidth, 0);
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                                  [NotNull] CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// False gives the Hand cursor and true gives Arrow. Non-bool input is returned unchanged.
    /// </summary>
    public class BooleanToCursorConverter : IValueConverter
    {
        [NotNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                              [NotNull] CultureInfo culture)
        {
            if (value is bool)
            {
                if (!(bool)value)
                {
                    return System.Windows.Input.Cursors.Hand;
                }
                else
                {
                    return System.Windows.Input.Cursors.Arrow;
                }
            }
            return value;
        }

        [NotNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter,
                                  [NotNull] CultureInfo culture)
        {
            return value;
        }
    }
}
