/*
 * Exposes FormulaSTN's input bounds and step sizes as static read-only properties. Length bounds
 * are FormulaSTN's MIN_/MAX_ fields multiplied by 1524. Count bounds pass through unscaled, and
 * increments are fixed literals. Each getter reads the FormulaSTN field on every call, so any
 * later assignment to those public static fields shows up here at once.
 */
namespace Ixrerio.Data.ProjCalcFormula {
    public class FormulaSTNProperties {
        public static double MaxWallLengthProperty {
            get {
                // The scale factor 1524 is repeated in each length getter, so changing it means
                // editing every one of them.
                return Ixrerio.Data.ProjCalcFormula.FormulaSTN.MAX_WALL_LEN * 1524;
            }
        }
        public static double MinWallLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTN.MIN_WALL_LEN * 1524;
            }
        }
        public static double MaxStudLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTN.MAX_STUD_LEN * 1524;
            }
        }
        public static double MinStudLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTN.MIN_STUD_LEN * 1524;
            }
        }
        /// <summary>
        /// Corner counts are plain counts, so they are returned without the 1524 factor.
        /// </summary>
        public static double MaxCornerCountProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTN.MAX_CORNER_CNT;
            }
        }
        public static double MinCornerCountProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTN.MIN_CORNER_CNT;
            }
        }
        public static double MaxTopPlateCountProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTN.MAX_TOP_PLATE_CNT;
            }
        }
        public static double MinTopPlateCountProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTN.MIN_TOP_PLATE_CNT;
            }
        }
        /// <summary>
        /// The increments are literals and are not derived from FormulaSTN or scaled by 1524. They
        /// stay the same even if FormulaSTN's bounds change.
        /// </summary>
        public static double WallLengthIncrementProperty {
            get {
                return 127;
            }
        }
        public static double StudLengthIncrementProperty {
            get {
                return 3048;
            }
        }
        public static double CornerCountIncrementProperty {
            get {
                return 1;
            }
        }
        /// <summary>
        /// The count increments are 1, which keeps count inputs on whole numbers.
        /// </summary>
        public static double TopPlateCountIncrementProperty {
            get {
                return 1;
            }
        }
    }
}
