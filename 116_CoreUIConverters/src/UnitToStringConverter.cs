using System;
using System.Globalization;
using System.Windows.Data;
using Core.Sys;

namespace Core.UI.Converters
{
    /// <summary>
    /// Converts double values to strings based on the sketch unit passed as the parameter.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public class UnitToStringConverter : IValueConverter
    {
        /// <summary>
        /// Formats a length in sketch units as readable text in the unit named by the parameter.
        /// </summary>
        [CanBeNull]
        public object Convert (
            [NotNull] object value,
            [CanBeNull] Type targetType,
            [NotNull] object parameter,
            [CanBeNull] CultureInfo culture)
        {
            // The parameter is checked first, so a missing or bad unit throws even when the value
            // is NaN.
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
            // Types other than double, decimal and int, such as float or long, keep NaN and so
            // also give null.
            if (double.IsNaN(val) || double.IsInfinity(val))
            {
                return null;
            }
            switch (unit)
            {
                case SketchDimensionUnit.SketchUnit:
                    // SketchUnit is shown as centimetres, rounded to the thousandth.
                    return UnitConvert.MakeCentiMetersString(val, UnitConvert.MetricRoundingEnum.ThousandthRounding);
                case SketchDimensionUnit.Meters:
                    return UnitConvert.MakeMetersString(val, UnitConvert.MetricRoundingEnum.ThousandthRounding);
                case SketchDimensionUnit.FeetInches:
                // Both feet units are shown as feet and inches, rounded to the sixteenth of an
                // inch.
                case SketchDimensionUnit.DecimalFeet:
                    return UnitConvert.MakeEnglishString(val, UnitConvert.ConvertFormat.FeetAndInches, unit, UnitConvert.InchRoundingEnum.SixteenthRounding);
                case SketchDimensionUnit.Inches:
                    return UnitConvert.MakeEnglishString(val, UnitConvert.ConvertFormat.FeetAndDecimalInches, unit, UnitConvert.InchRoundingEnum.SixteenthRounding);
                default:
                    // Any other unit, such as Coordinate, is shown as feet and inches with no
                    // rounding.
                    return UnitConvert.MakeEnglishString(val, UnitConvert.ConvertFormat.FeetAndInches, SketchDimensionUnit.Coordinate, UnitConvert.InchRoundingEnum.None);
            }
        }

        [CanBeNull]
        public object ConvertBack (
            [NotNull] object value,
            [CanBeNull] Type targetType,
            [NotNull] object parameter,
            [CanBeNull] CultureInfo culture)
        {
            // Text is never parsed back into a length.
            return null;
        }

        /// <summary>
        /// Gets the sketch unit indicated by <paramref name="conversionParameter"/>
        /// </summary>
        [NotNull]
        private static SketchDimensionUnit GetConversionUnit ([CanBeNull] object conversionParameter)
        {
            // The parameter can be the enum itself or its name as a string, which is matched
            // without regard to case.
            SketchDimensionUnit unit;
            var unitString = conversionParameter as string;
            if (conversionParameter is SketchDimensionUnit)
            {
                unit = (SketchDimensionUnit) conversionParameter;
            }
            else if (unitString == null || !Enum.TryParse(unitString, true, out unit))
            {
                throw new ArgumentException(@"UnitValueConverter must pass in a SketchDimensionUnit as a Parameter.  Use ""Coordinate"" for plain sketch units.");
            }
            return unit;
        }
    }
}
