/*
 * Enumerations that pick a measurement unit and the rounding step for inch or metric values; each
 * one starts at zero.
 */
namespace Sketch.Sys
{
    public enum ConvertUnits
    {
        CONVERT_DBL = 0,
        CONVERT_FEET,
        CONVERT_INCHES,
        CONVERT_METERS,
        CONVERT_CENTIMETERS,
    }

    /// <summary>
    /// The members run from the coarsest step to the finest, whole inch down to sixteenth.
    /// </summary>
    public enum ConvertInchRounding
    {
        CONVERT_ROUND_WHOLE = 0,
        CONVERT_ROUND_HALF,
        CONVERT_ROUND_QUARTER,
        CONVERT_ROUND_EIGHTH,
        CONVERT_ROUND_SIXTEENTH,
    }
    public enum ConvertMetricRounding
    {
        CONVERT_M_ROUND_WHOLE = 0,
        CONVERT_M_ROUND_1,
        CONVERT_M_ROUND_2,
        CONVERT_M_ROUND_3,
        CONVERT_M_ROUND_4,
    }

}
