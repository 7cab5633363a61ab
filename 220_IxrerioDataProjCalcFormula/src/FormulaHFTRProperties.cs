/*
 * Publishes FormulaHFTR's static bounds as read-only static properties, multiplying the length
 * bounds by 1524 and returning the count bounds unscaled.
 */
namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaHFTRProperties
    {
        public static double MaxRoofLengthProperty
        {
            get { return FormulaHFTR.MAX_ROOF_LEN * 1524; }
        }
        public static double MinRoofLengthProperty
        {
            get { return FormulaHFTR.MIN_ROOF_LEN * 1524; }
        }
        public static double MaxRafterLengthProperty
        {
            get { return FormulaHFTR.MAX_RAFTER_LEN * 1524; }
        }
        public static double MinRafterLengthProperty
        {
            get { return FormulaHFTR.MIN_RAFTER_LEN * 1524; }
        }
        /// <summary>
        /// Count bounds are plain numbers, so no factor is applied.
        /// </summary>
        public static double MaxCountProperty
        {
            get { return FormulaHFTR.MAX_CNT; }
        }
        public static double MinCountProperty
        {
            get { return FormulaHFTR.MIN_CNT; }
        }
        public static double IncrementProperty
        {
            // A fixed step of 762, half the 1524 factor applied to the length bounds.
            get { return 762; }
        }
    }
}
