using Sketch.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Calculations;

namespace Shared.Util
{
    public class PropertyUtils
    {
        // convert the value to double. The only MeasureWithOpt prop is Door Width which needs to be handled differently
        public static double PropValueAsDouble(Property prop, bool isMetric)
        {
            double measureVal = 0.0;
            if (prop.ValueType == typeof(MeasureWithOpt))
            {
                measureVal = ((MeasureWithOpt) prop.Value).Value;
            }
            else
            {
                // Non-measure values are parsed from their string form with the current culture,
                // so a value that is not a number throws.
                measureVal = double.Parse(prop.Value.ToString());
            }

            if (prop.ID == PropID.DOOR_WIDTH)
            {
                // Door width is scaled by a different factor per unit system before formatting.
                measureVal = isMetric ? measureVal * 5000 : measureVal * 1524;
            }

            return measureVal;
        }

        // This method is responsible for converting any measurements to the proper measurement based on the current
        // language unit. Also it takes care of appropriate rounding on the measurement as well
        public static string PropValueAsString(Property prop, bool isMetric)
        {
            double measureVal = PropValueAsDouble(prop, isMetric);

            // We support metric and english conversion
            var convert = new UnitConvert(isMetric);

            // Check for more granular rounding
            convert.MetricRounding = IsSlopeProperty(prop) || IsEaveRakeProperty(prop) ? MetricRoundingEnum.HUNDREDTH : MetricRoundingEnum.TEN;

            // AF Slopes and eave/rakes use two(2) digits after the decimal
            var formatter = IsSlopeProperty(prop) || IsEaveRakeProperty(prop) ? ConvertFormat.ENGLISH_INCH : ConvertFormat.ENGLISH_EIGHTH;

            // If we aren't metric let's return the English rounded and formatted with the proper unit identifier
            return isMetric ? convert.MakeMetricString(measureVal) : convert.MakeEnglishString(measureVal, formatter);
        }

        // any prop ID that is slope returns true
        public static bool IsSlopeProperty(Property prop)
        {
            switch (prop.ID)
            {
                case PropID.ROOF_SLOPE_1:
                case PropID.PITCH_INDICATOR:
                case PropID.ROOF_SLOPE_2:
                case PropID.ROOF_SLOPE_3:
                case PropID.ROOF_SLOPE_4:
                case PropID.ROOF_SLOPE_5:
                case PropID.ROOF_SLOPE_6:
                case PropID.ROOF_SLOPE_7:
                case PropID.ROOF_SLOPE_8:
                case PropID.ROOF_SLOPE_9:
                case PropID.ROOF_SLOPE_10:
                case PropID.ROOF_SLOPE_11:
                    return true;
                default:
                    return false;
            }
        }

        // any prop ID that is a eave or rake returns true
        public static bool IsEaveRakeProperty(Property prop)
        {
            switch (prop.ID)
            {
                case PropID.EAVE_1:
                case PropID.EAVE_2:
                case PropID.EAVE_3:
                case PropID.EAVE_4:
                case PropID.EAVE_5:
                case PropID.EAVE_6:
                case PropID.RAKE_1:
                case PropID.RAKE_2:
                case PropID.RAKE_3:
                case PropID.RAKE_4:
                case PropID.RAKE_5:
                    return true;
                default:
                    return false;
            }
        }
    }
}
