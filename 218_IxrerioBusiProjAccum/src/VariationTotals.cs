/*
 * Aggregates variation results as two counts and two money amounts, and lets totals be combined
 * field by field with + and -. VariationTotal is derived rather than stored: it is the raw total
 * less the part that came from upgraded items.
 */
using Core.Sys;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Hold the variation totals.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = false)]
    public class VariationTotals
    {
        public int VariationCount { get; set; }

        /// <summary>
        /// For those labor minimums that exist in our price list.
        /// </summary>
        public int LaborMinimumVariationCount { get; set; }

        public double RawVariationTotal { get; set; }

        /// <summary>
        /// The variation amount of items belonging to upgraded CPUs.
        /// </summary>
        public double UpgradedItemVariation { get; set; }

        [MethodCertified]
        public double VariationTotal {
            // Computed on each read, so it always follows the current fields; for example raw 500
            // and upgraded 120 give 380.
            get { return RawVariationTotal - UpgradedItemVariation; }
        }

        /// <summary>
        /// Returns a new object and changes neither argument. The counts use checked arithmetic, so
        /// an int overflow throws OverflowException instead of wrapping, while the double amounts
        /// are subtracted as they are. The derived total of the result equals left.VariationTotal
        /// minus right.VariationTotal, up to floating-point rounding.
        /// </summary>
        public static VariationTotals operator -([NotNull] VariationTotals left, [NotNull] VariationTotals right) {
            var result = new VariationTotals {
                                                 VariationCount = checked(left.VariationCount - right.VariationCount),
                                                 LaborMinimumVariationCount = checked(left.LaborMinimumVariationCount - right.LaborMinimumVariationCount),
                                                 RawVariationTotal = left.RawVariationTotal - right.RawVariationTotal,
                                                 UpgradedItemVariation = left.UpgradedItemVariation - right.UpgradedItemVariation
                                             };
            return result;
        }

        /// <summary>
        /// Follows the same field-by-field rule as subtraction, e.g. counts 3 and 2 give 5. The
        /// NotNull attributes only annotate, so a null argument fails with NullReferenceException
        /// on the first member access.
        /// </summary>
        [NotNull]
        public static VariationTotals operator +([NotNull] VariationTotals left, [NotNull] VariationTotals right) {
            var result = new VariationTotals {
                                                 VariationCount = checked(left.VariationCount + right.VariationCount),
                                                 LaborMinimumVariationCount = checked(left.LaborMinimumVariationCount + right.LaborMinimumVariationCount),
                                                 RawVariationTotal = left.RawVariationTotal + right.RawVariationTotal,
                                                 UpgradedItemVariation = left.UpgradedItemVariation + right.UpgradedItemVariation
                                             };
            return result;
        }
    }
}
