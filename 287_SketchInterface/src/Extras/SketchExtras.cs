using System;
using Sketch.CoreEnumerations;

namespace Sketch.Interface.Extras
{
    /// <summary>
    /// SktConvertFormat enum is used for conversion.
    /// </summary>
    public enum SktConvertFormat
    {
        /// <summary>
        /// Default value of feet and inches
        /// </summary>
        Default = 0,
        /// <summary>
        /// Displays dimensions in feet and inches and is equivalent to ComputerEstimating.DimensionUnits.DimensionUnitImperialFtInch
        /// </summary>
        FtInch = 1,
        /// <summary>   
        /// Displays dimensions in inches
        /// </summary>
        Inches = 2,
        /// <summary>
        /// Displays no conversion i.e. if the sketch measurement is 10.12345 it will display 10.12345
        /// </summary>
        None = 3,
        /// <summary>
        /// Display dimensions in meters and is equivalent to ComputerEstimating.DimensionUnits.DimensionUnitMetersCentimeters
        /// </summary>
        Meters = 4,
        /// <summary>
        /// Display dimensions i centimeters.  Equal to ComputerEstimating.DimensionUnits.DimensionUnitMillimeters.
        /// </summary>
        Centimeters = 5,
    }

    /// <summary>
    /// Defines units that a dimension can have
    /// </summary>
    public enum SktDimensionUnit
    {
        /// <summary>
        /// Dimension has no unit
        /// </summary>
        Count,
        /// <summary>
        /// Imperial dimension that is unitless with value of 1/127 inch
        /// </summary>
        Inch,
        /// <summary>
        /// Imperial dimension with units of feet
        /// </summary>
        Foot,
        /// <summary>
        /// Imperial dimension with units of yard; value of 36 inches or 3 feet
        /// </summary>
        Yard,
        /// <summary>
        /// Imperial dimension with units of square feet
        /// </summary>
        Square,
        /// <summary>
        /// Metric dimension with units of meter; value of 5000 Sketch Units
        /// </summary>
        Meter,
        /// <summary>
        /// Metric dimension with units of centimeter
        /// </summary>
        Centimeters,
        /// <summary>
        /// Valid SketchUnit value that is not unit dependent
        /// </summary>
        Coordinate,
    }

    /// <summary>
    /// Enum used for determining how inch decimal values are rounded for foot-inch formatting.
    /// </summary>
    public enum SktInchRoundingEnum
    {
        /// <summary>
        /// Technically "up" rounding for N.5 and "down" rounding for N.4
        /// </summary>
        Whole,
        /// <summary>
        /// Up/Down rounding using 0.5 inch.  Outcomes: N, N.5, or (N+1)
        /// </summary>
        Half,
        /// <summary>
        /// Up/Down rounding using 0.25 inch.  Outcomes: N, N.25, N.5, N.75, or (N+1)
        /// </summary>
        Quarter,
        /// <summary>
        /// Up/Down rounding using 0.125 inch.  Outcomes: N, N.125, N.25, N.375, N.5, N.625, N.75, N.875, or (N+1)
        /// </summary>
        Eighth,
        /// <summary>
        /// Up/Down rounding using 0.0625 inch.  Outcomes: N, N.0625, N.125, N.1875, N.25, N.3125, N.375, N.4375, N.5, N.5625, etc.
        /// </summary>
        Sixteenth,
        /// <summary>
        /// Rounding is ignored and thousandths of an inch are displayed with a 3-digit decimal - mainly for xoJson.
        /// </summary>
        Foot,
    }

    /// <summary>
    /// Enum used for determining how metric decimal values are rounded for metric formatting.
    /// </summary>
    public enum SktMetricRounding
    {
        /// <summary>
        /// Technically "up" rounding for N.5 and "down" rounding for N.4
        /// </summary>
        Whole,
        /// <summary>
        /// Up/Down rounding using 0.1.  Outcomes: N, N.1, or (N+1)
        /// </summary>
        Tenths,
        /// <summary>
        /// Up/Down rounding using 0.01.  Outcomes: N, N.01, N.02, N.03, N.04, N.05, etc.
        /// </summary>
        Hundredths,
        /// <summary>
        /// Up/Down rounding using 0.001.  Outcomes: N, N.001, N.002, N.003, N.004, N.005, etc.
        /// Equivalent of Default maximum precision.
        /// </summary>
        Thousandths,
        /// <summary>
        /// Up/Down rounding using 0.0001.  Outcomes: N, N.0001, N.0002, N.0003, N.0004, N.0005, etc.
        /// </summary>
        TenThousandths,
    }
}
