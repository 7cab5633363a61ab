/*
 * Turns lengths in sketch units into display strings and into feet and inches or meter, decimeter,
 * centimeter and millimeter parts. The arithmetic rests on 127 sketch units per inch (1524 per
 * foot) and 5 per millimeter (5000 per meter). ValueForSKU picks the formatter. Imperial values go
 * through ConvertSketchUnits and UnitConvert. Metric values go through MetricValueForSKU, which
 * splits the value with the fractional-millimeter overload and builds the string itself.
 */
using System;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Calculations;

namespace Shared {

    /// <summary>
    /// This class contains helper methods to convert SKU to other measurement units, such as Imperial or Metric
    /// </summary>
    public static class SketchUnitsOperations
    {
        private const int InchesPerFoot = 12;
        private const int MillimetersPerCentimeter = 10;
        private const int CentimetersPerDecimeter = 10;
        private const int DecimetersPerMeter = 10;

        /// <summary>
        /// Converts SketchUnits a standard length to a string based on the preferences of the estimate.
        /// </summary>
        public static string ConvertSketchUnits(double sketchUnits, bool useMetric, bool showZeroInches = false)
        {
            UnitConvert convert = new UnitConvert(useMetric);

            string returnString;
            if( useMetric == true)
            {
                
                convert.MetricRounding = MetricRoundingEnum.Three;
                returnString = convert.MakeMetricString(sketchUnits);
            }
            else
            {
                returnString = convert.MakeEnglishString(sketchUnits, ConvertFormat.EnglishWithSpaces);

                // Pads a feet-only result such as 5' to 5' 0" when the caller asks for zero inches
                // to be shown.
                if(showZeroInches && returnString.EndsWith("'", StringComparison.Ordinal))
                {
                    returnString = returnString + " 0\"";
                }
            }

            return returnString;
        }

        public static double ConvertMetersToSKU(double meters)
        {
            // At 5 sketch units per millimeter, one meter is 5000 units.
            return meters * 5000;
        }

        public static void ConvertSketchUnits(double sketchUnits, out int feet, out int inches)
        {
            // round to inches
            int a = checked((int)Math.Round(sketchUnits / 127, 0, MidpointRounding.AwayFromZero));
            // round down to feet
            inches = a % InchesPerFoot;
            feet = a / InchesPerFoot;
        }

        public static void ConvertSketchUnits(double sketchUnits, out int feet, out double inches)
        {
            // round to sku
            int a = checked((int)Math.Round(sketchUnits, 0));
            // get whole feet
            feet = a / 1524;
            // Unlike the whole-inch overload, this rounds only to a whole sketch unit, so inches
            // keeps a fraction below 12. For example, 1651 gives 1 foot and 1.0 inch.
            a %= 1524;

            // return remaining inches (between 0 and 12)
            inches = a / 127.0;
        }

        public static void ConvertSketchUnits(double sketchUnits, out int meters, out int decimeters, out int centimeters, out int millimeters)
        {
            // round to millimeters
            int a = checked((int)Math.Round(sketchUnits / 5, 0, MidpointRounding.AwayFromZero));
            // round down to meters
            millimeters = a % MillimetersPerCentimeter;
            // Peels off one unit at a time: 6290 units round to 1258 mm, giving 8 mm, then 5 cm, 2
            // dm and 1 m.
            a /= MillimetersPerCentimeter;
            centimeters = a % CentimetersPerDecimeter;
            a /= CentimetersPerDecimeter;
            decimeters = a % DecimetersPerMeter;
            a /= DecimetersPerMeter;
            meters = a;
        }

        public static void ConvertSketchUnits(double sketchUnits, out int meters, out int decimeters, out int centimeters, out double millimeters)
        {
            // round to sku
            int a = checked((int)Math.Round(sketchUnits));
            // round down to meters
            meters = (int)(a / (CentimetersPerDecimeter * DecimetersPerMeter * MillimetersPerCentimeter * 5m));
            // The divisors are 5000, 500 and 50 sketch units per meter, decimeter and centimeter.
            // The leftover below 50 becomes millimeters with a fraction.
            a %= CentimetersPerDecimeter * DecimetersPerMeter * MillimetersPerCentimeter * 5;
            decimeters = a / (CentimetersPerDecimeter * MillimetersPerCentimeter * 5);
            a %= CentimetersPerDecimeter * MillimetersPerCentimeter * 5;
            centimeters = a / (MillimetersPerCentimeter * 5);
            a %= MillimetersPerCentimeter * 5;
            millimeters = a / 5.0;
        }

        public static string ValueForSKU(double sku, bool isMetric)
        {
            if (!isMetric)
            {
                return ConvertSketchUnits(sku, isMetric);
            }
            return MetricValueForSKU(sku);
        }

        private static string MetricValueForSKU(double sku)
        {
            int meters;
            int decimeters;
            int centimeters;
            double millimeters;
            SketchUnitsOperations.ConvertSketchUnits(sku, out meters, out decimeters, out centimeters, out millimeters);

            // A leftover under one millimeter drops the last digit, and larger ones are truncated
            // to whole millimeters. So 6250 units gives "1.25 m", while 6290 gives "1.258 m".
            string subMillimeterStr = millimeters < 1 ? "" : ((int)millimeters).ToString();
            return string.Format("{0}.{1}{2}{3} m", meters.ToString(), decimeters.ToString(), centimeters.ToString(), subMillimeterStr);
        }
    }
}
