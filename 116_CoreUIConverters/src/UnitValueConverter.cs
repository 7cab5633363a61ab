using System;
using System.Globalization;
using System.Windows.Data;
using Core.Sys;

namespace Core.UI.Converters
{
    /// <summary>
    /// Converts between the various units and the native sketch unit.
    /// </summary>
    [ValueConversion(typeof(double), typeof(double))]
    public class UnitValueConverter : IValueConverter
    {
        /// <summary>
        /// Multiplies a value given in the parameter's unit by a fixed factor to get sketch units.
        /// For example, 2 Meters gives 2 * 5000 = 10000.
        /// </summary>
        [CanBeNull]
        public object Convert (
            [NotNull] object value,
            [CanBeNull] Type targetType,
            [NotNull] object parameter,
            [CanBeNull] CultureInfo culture)
        {
            // A missing or bad unit parameter throws before the value is examined.
            var unit = GetConversionUnit(parameter);
            //If the value is not in a format we can convert
            //  or it's indeterminate (a lot of WPF controls want
            //  to pass in NaN at some point) then return null.
            var val = double.NaN;
            if (value is double)
            {
                val = (double)value;
            }
            // To make things easier, typecast integer or decimal values as double
            else if (value is decimal || value is int)
            {
                val = System.Convert.ToDouble(value);
            }
            // NaN and infinite inputs give null, so bound controls get no value.
            if (double.IsNaN(val) || double.IsInfinity(val))
            {
                return null;
            }
            switch (unit)
            {
                case SketchDimensionUnit.SketchUnit:
                    // For example, 3 SketchUnit gives 150.
                    return val*50;

                case SketchDimensionUnit.Meters:
                    return val*5000;

                case SketchDimensionUnit.FeetInches:
                    // For example, 2 FeetInches gives 3048.
                    return val*1524;

                case SketchDimensionUnit.DecimalFeet:
                    // For example, 1 DecimalFeet gives 1524.
                    return val*1524;

                case SketchDimensionUnit.Inches:
                    // For example, 12 Inches gives 1524.
                    return val*127;

                default:
                    // Units with no factor, such as Coordinate, give null.
                    return null;
            }
        }

        /// <summary>
        /// Divides by the same factors used in Convert, so each unit round-trips. For example,
        /// 10000 back in Meters gives 2.
        /// </summary>
        [CanBeNull]
        public object ConvertBack (
            [NotNull] object value,
            [CanBeNull] Type targetType,
            [NotNull] object parameter,
            [CanBeNull] CultureInfo culture)
        {
            // Only convert if the value is a double type
            if (value is double)
            {
                var val = (double)value;
                // The parameter is only checked when the value is a double, so other values give
                // null without throwing.
                var unit = GetConversionUnit(parameter);
                switch (unit)
                {
                    case SketchDimensionUnit.SketchUnit:
                        return val/50;

                    case SketchDimensionUnit.Meters:
                        return val/5000;

                    case SketchDimensionUnit.FeetInches:
                        return val/1524;

                    case SketchDimensionUnit.DecimalFeet:
                        return val/1524;

                    case SketchDimensionUnit.Inches:
                        return val/127;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the sketch unit indicated by <paramref name="conversionParameter"/>
        /// </summary>
        [NotNull]
        private static SketchDimensionUnit GetConversionUnit ([CanBeNull] object conversionParameter)
        {
            SketchDimensionUnit unit;
            var unitString = conversionParameter as string;
            if (conversionParameter is SketchDimensionUnit)
            {
                unit = (SketchDimensionUnit) conversionParameter;
            }
            else if (unitString == null || !Enum.TryParse(unitString, true, out unit))
            {
                throw new ArgumentException(@"UnitValueConverter must pass in a SketchDimensionUnit as a Parameter");
            }
            return unit;
        }
    }
}
