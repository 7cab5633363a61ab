/*
 * Fixed factors converting inch, foot and metric lengths into sketch units (ticks), plus helpers
 * that scale whole-number lengths into ticks by multiplying by the matching factor.
 */
#region Namespaces

using System;
using Sketch.CoreEnumerations;

#endregion

namespace Sketch.Interface.Extras {

    // Each skethc (non-scaling) unit is a "tick"
    public static class SktUnits {

        #region Measurement Units

        /// <summary>
        /// 127 ticks per inch; each finer inch constant halves the one before (63.5, 31.75, 15.875,
        /// 7.9375), and a foot is 12 × 127 = 1524.
        /// </summary>
        public const Double SketchUnitsPerInch = 127.0;
        public const Double SketchUnitsPerHalfInch = 63.5;
        public const Double SketchUnitsPerQuarterInch = 31.75;
        public const Double SketchUnitsPer8thInch = 15.875;
        public const Double SketchUnitsPer16thInch = 7.9375;
        public const Double SketchUnitsPerFoot = 1524.0;
        public const Double SketchUnitsPerMM = 5.0;
        public const Double SketchUnitsPerCentimeter = 50.0;
        public const Double SketchUnitsPerDecimeter = 500.0;
        /// <summary>
        /// Metric factors grow by ten from 5 per millimeter to 5000 per meter, so one tick is 0.2
        /// mm.
        /// </summary>
        public const Double SketchUnitsPerMeter = 5000.0;
        public const Double SketchUnitsPerYard = SketchUnitsPerFoot * 3.0;

        #endregion

        /// <summary>
        /// Tolerance of one sixteenth inch, 7.9375 ticks.
        /// </summary>
        public const Double IsRectEpsilon = SketchUnitsPer16thInch;

        public static Double FromFeet(Int32 feet) {
            return SketchUnitsPerFoot * feet;
        }

        /// <summary>
        /// Example: 2 feet 3 inches gives 2 × 1524 + 3 × 127 = 3429 ticks.
        /// </summary>
        public static Double FromFeet(Int32 feet, Int32 inches) {
            return (SketchUnitsPerFoot * feet) + (SketchUnitsPerInch * inches);
        }

        public static Double FromInches(Int32 inches) {
            return SketchUnitsPerInch * inches;
        }

        public static Double FromMM(Int32 mm) {
            return SketchUnitsPerMM * mm;
        }

        public static Double FromMeter(Int32 m) {
            return SketchUnitsPerMeter * m;
        }

        public static Double FromCM(Int32 cm) {
            return SketchUnitsPerCentimeter * cm;
        }
    }
}
