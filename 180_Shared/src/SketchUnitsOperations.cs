/*
 * Converts sketch units to feet-and-inches or metric text and parts, and meters back to sketch
 * units. The integer steps fix the scale: 127 units per inch, 1524 per foot, 5000 per meter, 500
 * per decimeter, 50 per centimeter and 5 per millimeter. Inputs are rounded to whole units first,
 * and checked casts throw OverflowException when a value does not fit in an int.
 */
using System;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project;

namespace Shared
{
    /// <summary>
    /// Unit operations for Sketch measurements which are in SKU (Sketch Units).
    /// </summary>
    public static class SketchUnitsOperations
    {
        public static string ConvertSketchUnits(double sketchUnits, bool useMetric, bool showZeroInches = false)
        {      
            UnitConvert uc = new UnitConvert (useMetric);

            string convertedValue;

            if (useMetric)
            {
                uc.MetricRounding = MetricRoundingEnum.MM;
                convertedValue = uc.MakeMetricString(sketchUnits);
            }
            else
            {
                convertedValue = uc.MakeEnglishString(sketchUnits, ConvertFormat.Imperial);
                // When showZeroInches is set and the English text ends with a foot mark, appends a
                // zero-inch part so whole feet read like 12' 0".
                if(showZeroInches && convertedValue.EndsWith("'", StringComparison.Ordinal))
                {
                    convertedValue += " 0\"";
                }
            }

            return convertedValue;

        }

		/// <summary>
		/// Returns the passed measured value converted back into Sketch Units (SKT).
		/// </summary>
		/// <returns>The measure to sketch units.</returns>
		public static double ConvertMetersToSKU (double meters)
		{
			// Example: 1.5 m gives 7500 sketch units.
			double SKU = (meters * 5000);
			return SKU;
		}

        public static void ConvertSketchUnits(double sketchUnits, out int feet, out int inches)
        {
            double decimalParts;
            ConvertSketchUnits(sketchUnits, out feet, out decimalParts);

            // Math.Round rounds halves to even and does not carry into feet. Example: 1523 units
            // gives 0 feet and about 11.99 inches, shown as 12 inches.
            inches = checked((int) Math.Round(decimalParts, 0));
        }

        public static void ConvertSketchUnits(double sketchUnits, out int feet, out double inches)
        {
            // Example: 3175 units gives 2 feet (3048) and 127/127 = 1.0 inch. For negative input,
            // / and % truncate toward zero, so both parts come out zero or negative.
            int sku = checked((int)System.Math.Round(sketchUnits, 0));
            feet = checked((int)((int)sku / 1524));
            sku = sku % 1524;
            inches = (double)sku / 127;
        }

        public static void ConvertSketchUnits(double sketchUnits, out int meters, out int decimeters, out int centimeters, out int millimeters)
        {
            double decimalParts;
            ConvertSketchUnits(sketchUnits, out meters, out decimeters, out centimeters, out decimalParts);

            // Rounding does not carry into centimeters. Example: a leftover of 2 units is 0.4 mm
            // and becomes 0, and 3 units is 0.6 mm and becomes 1.
            millimeters = checked((int) Math.Round(decimalParts, 0));
        }

        public static void ConvertSketchUnits(double sketchUnits, out int meters, out int decimeters, out int centimeters, out double millimeters)
        {
            // Example: 7777 units gives 1 m, with 2777 left. That gives 5 dm (2500), with 277
            // left, then 5 cm (250), with 27 left, which is 27/5 = 5.4 mm.
            int sku = checked((int)System.Math.Round(sketchUnits, 0));
            meters      = checked((int)((int)sku / 5000));
            sku = sku % 5000;
            decimeters  = checked((int)((int)sku / 500));
            sku = sku % 500;
            centimeters = checked((int)((int)sku / 50));
            sku = sku % 50;
            millimeters = (double)sku / 5;
        }

        public static string ValueForSKU(double sku, bool isMetric)
        {
            if (isMetric)
            {
                return MetricValueForSKU(sku);
            }
            else
            {
                return ConvertSketchUnits(sku, isMetric, false);
            }
        }

        /// <summary>
        /// Each part after the point is a single digit, and whole millimeters are dropped when
        /// under 1. Example: 7777 units gives "1.555 m", and 7752 units leaves 0.4 mm and gives
        /// "1.55 m".
        /// </summary>
        static string MetricValueForSKU(double sku)
        {
            int m, dm, cm;
            double remainder;
            ConvertSketchUnits(sku, out m, out dm, out cm, out remainder);
            string max = remainder < 1 ? "" : ((int)remainder).ToString();
            return string.Format("{0}.{1}{2}{3} m", m.ToString(), dm.ToString(), cm.ToString(), max);
        }
    }
}
