/*
 * Exposes FormulaSTP's input bounds and step sizes as static read-only properties. Dimensional
 * bounds are the FormulaSTP MIN_/MAX_ fields multiplied by 1524. The step-count bounds pass
 * through unscaled, and every increment is a fixed literal. The getters read the public static
 * fields on each call, so they follow any later assignment to them.
 */
namespace Ixrerio.Data.ProjCalcFormula {
    public class FormulaSTPProperties {
        /// <summary>
        /// The step count is a plain number, so it is not multiplied by 1524.
        /// </summary>
        public static double MaxStepCountProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MAX_CNT;
            }
        }
        public static double MinStepCountProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MIN_CNT;
            }
        }
        /// <summary>
        /// Rise, run, step width and landing bounds all use the same 1524 factor as the other
        /// Properties classes.
        /// </summary>
        public static double MaxRiseProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MAX_RISE * 1524;
            }
        }
        public static double MinRiseProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MIN_RISE * 1524;
            }
        }
        public static double MaxRunProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MAX_RUN * 1524;
            }
        }
        public static double MinRunProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MIN_RUN * 1524;
            }
        }
        public static double MaxStepWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MAX_STEP_WID * 1524;
            }
        }
        public static double MinStepWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MIN_STEP_WID * 1524;
            }
        }
        /// <summary>
        /// Landing length and landing width have the same FormulaSTP bounds, so these two pairs
        /// return equal values unless those fields are changed separately.
        /// </summary>
        public static double MaxLandingLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MAX_LAND_LEN * 1524;
            }
        }
        public static double MinLandingLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MIN_LAND_LEN * 1524;
            }
        }
        public static double MaxLandingWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MAX_LAND_WID * 1524;
            }
        }
        public static double MinLandingWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaSTP.MIN_LAND_WID * 1524;
            }
        }
        /// <summary>
        /// A count increment of 1 keeps the step count on whole numbers.
        /// </summary>
        public static double StepCountIncrementProperty {
            get {
                return 1;
            }
        }
        /// <summary>
        /// Rise and run step by 127, while the widths and landing sizes below step by 762. None of
        /// these literals is scaled by 1524.
        /// </summary>
        public static double RiseIncrementProperty {
            get {
                return 127;
            }
        }
        public static double RunIncrementProperty {
            get {
                return 127;
            }
        }
        public static double StepWidthIncrementProperty {
            get {
                return 762;
            }
        }
        public static double LandingLengthIncrementProperty {
            get {
                return 762;
            }
        }
        public static double LandingWidthIncrementProperty {
            get {
                return 762;
            }
        }
    }
}
