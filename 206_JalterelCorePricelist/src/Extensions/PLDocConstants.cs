/*
 * Gathers default values for price-list document fields: empty category and calculation strings, a
 * zero labor-minimum group, zero depreciation and life figures, TaxableDefault and OPableDefault
 * set to true, Structural coverage, sketch class and group numbers, and "+" as the default
 * activity.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
    public static class PLDocConstants
    {
        // Item defaults
        public const string CategoryDefault = "";
        public const string CalculationDefault = "";

        // Overhead and Profit defaults
        public const int LaborMinGroupDefault = 0;

        // Tax defaults
        public const double AnnualDeprecPercentDefault = 0.0;
        public const double LifeExpectancyDefault = 0.0;
        public const double MaxDeprecPercentDefault = 0.0;
        public const bool XVACVDefault = false;
        public const bool TaxableDefault = true;
        public const bool OPableDefault = true;
        public const Pricelist.CovBaseType CoverageDefault = Pricelist.CovBaseType.Structural;
        public const bool DontApplyBSCDefault = false;

        // Sketch defaults
        public const int SketchClassDefault = 9500; //SK10
        /// <summary>
        /// The group default sits one above the class default: 9501 versus 9500.
        /// </summary>
        public const int SketchGroupDefault = 9501; //SK11

        // Item Act defaults
        public const string ActivityDefault = "+";
    }
}
