/*
 * Publishes FormulaHFR's static bounds as read-only static properties, multiplying the length
 * bounds by 1524 and passing the count bounds through unscaled.
 */
namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaHFRProperties
    {
        public static double MaxRoofLengthProperty
        {
            get { return FormulaHFR.MAX_ROOF_LEN * 1524; }
        }
        public static double MinRoofLengthProperty
        {
            get { return FormulaHFR.MIN_ROOF_LEN * 1524; }
        }
        public static double MaxRafterLengthProperty
        {
            get { return FormulaHFR.MAX_RAFTER_LEN * 1524; }
        }
        public static double MinRafterLengthProperty
        {
            get { return FormulaHFR.MIN_RAFTER_LEN * 1524; }
        }
        public static double MaxCountProperty
        {
            get { return FormulaHFR.MAX_CNT; }
        }
        public static double MinCountProperty
        {
            get { return FormulaHFR.MIN_CNT; }
        }
        public static double IncrementProperty
        {
            // The step is a constant 762, half the 1524 factor used by the length bounds, and does
            // not follow any FormulaHFR field.
            get { return 762; }
        }
    }
}
