/*
 * Publishes FormulaHRF2's static bounds as read-only static properties: length, width and
 * rafter-length bounds are multiplied by 1524, and the bundle bounds are returned unscaled.
 */
namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaHRF2Properties
    {
        public static double MaxRoofLengthProperty
        {
            get { return FormulaHRF2.MAX_ROOF_LEN * 1524; }
        }
        public static double MinRoofLengthProperty
        {
            get { return FormulaHRF2.MIN_ROOF_LEN * 1524; }
        }
        public static double MaxRoofWidthProperty
        {
            get { return FormulaHRF2.MAX_ROOF_WID * 1524; }
        }
        public static double MinRoofWidthProperty
        {
            get { return FormulaHRF2.MIN_ROOF_WID * 1524; }
        }
        public static double MaxRafterLengthProperty
        {
            get { return FormulaHRF2.MAX_RAFTER_LEN * 1524; }
        }
        public static double MinRafterLengthProperty
        {
            get { return FormulaHRF2.MIN_RAFTER_LEN * 1524; }
        }
        public static double MaxBundlesProperty
        {
            // Bundle bounds are counts, not lengths, so no factor is applied.
            get { return FormulaHRF2.MAX_BUN; }
        }
        public static double MinBundlesProperty
        {
            get { return FormulaHRF2.MIN_BUN; }
        }
        public static double IncrementProperty
        {
            // A fixed step of 254, one sixth of the 1524 factor, finer than the 762 step of
            // FormulaHFRProperties, FormulaHFRTProperties and FormulaHFTRProperties.
            get { return 254; }
        }
    }
}
