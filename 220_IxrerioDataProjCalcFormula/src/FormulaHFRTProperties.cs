/*
 * Publishes FormulaHFRT's static bounds as read-only static properties: length bounds are
 * multiplied by 1524, and the count bounds are returned unscaled.
 */
namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaHFRTProperties
    {
        public static double MaxRoofLengthProperty
        {
            get { return FormulaHFRT.MAX_ROOF_LEN * 1524; }
        }
        public static double MinRoofLengthProperty
        {
            get { return FormulaHFRT.MIN_ROOF_LEN * 1524; }
        }
        public static double MaxRafterLengthProperty
        {
            get { return FormulaHFRT.MAX_RAFTER_LEN * 1524; }
        }
        public static double MinRafterLengthProperty
        {
            get { return FormulaHFRT.MIN_RAFTER_LEN * 1524; }
        }
        public static double MaxCountProperty
        {
            get { return FormulaHFRT.MAX_CNT; }
        }
        public static double MinCountProperty
        {
            get { return FormulaHFRT.MIN_CNT; }
        }
        public static double IncrementProperty
        {
            // A fixed 762, half the 1524 length factor, the same step FormulaHFRProperties and
            // FormulaHFTRProperties return.
            get { return 762; }
        }
    }
}
