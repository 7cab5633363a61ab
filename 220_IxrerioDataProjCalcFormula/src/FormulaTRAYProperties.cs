/*
 * Exposes FormulaTRAY's bounds and step sizes as static read-only properties for ceiling, opening
 * and recessed-ceiling sizes. Every length and width pair returns FormulaTRAY.MIN_LEN or MAX_LEN
 * times 1524. The two height bounds return MIN_HI or MAX_HI times 1524. Each increment is the
 * fixed literal 762. Because the size pairs share one pair of fields, changing MIN_LEN or MAX_LEN
 * moves all of their limits together.
 */
namespace Ixrerio.Data.ProjCalcFormula {
    public class FormulaTRAYProperties {
        /// <summary>
        /// Ceiling length and ceiling width return the same values, since both read MIN_LEN and
        /// MAX_LEN.
        /// </summary>
        public static double MaxCeilingLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN * 1524;
            }
        }
        public static double MinCeilingLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN * 1524;
            }
        }
        public static double MaxCeilingWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN * 1524;
            }
        }
        public static double MinCeilingWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN * 1524;
            }
        }
        /// <summary>
        /// The opening bounds are identical to the ceiling bounds; only the names differ.
        /// </summary>
        public static double MaxOpeningLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN * 1524;
            }
        }
        public static double MinOpeningLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN * 1524;
            }
        }
        public static double MaxOpeningWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN * 1524;
            }
        }
        public static double MinOpeningWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN * 1524;
            }
        }
        /// <summary>
        /// Only the height bounds use MIN_HI and MAX_HI, whose range is wider than the length
        /// range.
        /// </summary>
        public static double MaxOpeningHeightProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_HI * 1524;
            }
        }
        public static double MinOpeningHeightProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_HI * 1524;
            }
        }
        /// <summary>
        /// The recessed-ceiling bounds again read MIN_LEN and MAX_LEN, so six property pairs share
        /// the same two fields.
        /// </summary>
        public static double MaxRecessedCeilingLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN * 1524;
            }
        }
        public static double MinRecessedCeilingLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN * 1524;
            }
        }
        public static double MaxRecessedCeilingWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN * 1524;
            }
        }
        public static double MinRecessedCeilingWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN * 1524;
            }
        }
        /// <summary>
        /// None of the increments is multiplied by 1524. All seven return 762, including the height
        /// increment.
        /// </summary>
        public static double CeilingLengthIncrementProperty {
            get {
                return 762;
            }
        }
        public static double CeilingWidthIncrementProperty {
            get {
                return 762;
            }
        }
        public static double OpeningLengthIncrementProperty {
            get {
                return 762;
            }
        }
        public static double OpeningWidthIncrementProperty {
            get {
                return 762;
            }
        }
        public static double OpeningHeightIncrementProperty {
            get {
                return 762;
            }
        }
        public static double RecessedCeilingLengthIncrementProperty {
            get {
                return 762;
            }
        }
        public static double RecessedCeilingWidthIncrementProperty {
            get {
                return 762;
            }
        }
    }
}
