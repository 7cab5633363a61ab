/*
 * Converts whole feet, inches, millimetres, centimetres and metres into sketch units. An inch is
 * 127 units and a millimetre 5, matching 25.4 mm per inch, so both systems land on exact values.
 */
using System;
using static System.Math;
using static Jalterel.Core.Calculations.SysMath;

namespace Jalterel.Core.Calculations
{
    //#############################################################################################
    public static class Units
    {
        /// <summary>
        /// The F suffix makes each literal a float before it widens to double; every value here is
        /// exact in float, so nothing is lost.
        /// </summary>
        public const double SketchUnitsPerInch = 127F;
        public const double SketchUnitsPerHalfInch = 63.5F;
        public const double SketchUnitsPerQuarterInch = 31.75F;
        public const double SketchUnitsPer8thInch = 15.875F;
        public const double SketchUnitsPer16thInch = 7.9375F;
        public const double SketchUnitsPerFoot = 1524.0F;
        public const double SketchUnitsPerMM = 5.0F;
        public const double SketchUnitsPerCentimeter = 50.0F;        // 10 MM
        public const double SketchUnitsPerDecimeter = 500.0F;        // 10 CM
        public const double SketchUnitsPerMeter = 5000.0F;           // 10 DM
        public const double SketchUnitsPerYard = 4572.0F;

        /// <summary>
        /// One sixteenth of an inch, 7.9375 units.
        /// </summary>
        public const double IsRectEpsilon = SketchUnitsPer16thInch;

        /// <summary>
        /// The int is widened to double before multiplying, so large counts do not overflow int.
        /// </summary>
        public static double FromFeet(int feet)
        {
            return feet * Units.SketchUnitsPerFoot;
        }

        /// <summary>
        /// Example: FromFeet(2, 6) = 2 * 1524 + 6 * 127 = 3810; inches above 11 or negative are
        /// simply added, not normalised.
        /// </summary>
        public static double FromFeet(int feet, int inches)
        {
            return (feet * Units.SketchUnitsPerFoot) + (inches * Units.SketchUnitsPerInch);
        }

        public static double FromInches(int inches)
        {
            return inches * Units.SketchUnitsPerInch;
        }

        public static double FromMM(int mm)
        {
            return mm * Units.SketchUnitsPerMM;
        }

        public static double FromMeter(int m)
        {
            return m * Units.SketchUnitsPerMeter;
        }

        public static double FromCM(int cm)
        {
            return cm * Units.SketchUnitsPerCentimeter;
        }


    }
}
