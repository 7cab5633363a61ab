/*
 * Exposes FormulaTR's length and width bounds, each multiplied by 1524, together with fixed step
 * sizes. The getters reread FormulaTR's public static fields on every call. No bound is exposed
 * here for the truss spacing.
 */
namespace Ixrerio.Data.ProjCalcFormula {
    public class FormulaTRProperties {
        public static double MaxLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTR.MAX_LEN * 1524;
            }
        }
        public static double MinLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTR.MIN_LEN * 1524;
            }
        }
        public static double MaxWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTR.MAX_WID * 1524;
            }
        }
        public static double MinWidthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTR.MIN_WID * 1524;
            }
        }
        /// <summary>
        /// Both increments are the literal 127 and are not scaled by 1524.
        /// </summary>
        public static double LengthIncrementProperty {
            get {
                return 127;
            }
        }
        public static double WidthIncrementProperty {
            get {
                return 127;
            }
        }
    }
}
