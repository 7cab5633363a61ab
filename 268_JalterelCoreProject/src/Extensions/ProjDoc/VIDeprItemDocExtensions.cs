/*
 * Depreciation math for item docs. CalculateDepreciation turns age and life expectancy into a
 * capped percentage, CalculateFinalDepreciation scales that percentage by an adjustment-basis
 * factor, and CalculateRDF sorts the final percentage into buckets. BeBackwardsCompatible reruns
 * the first and last of these on a doc and overwrites any stored values that disagree.
 */
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
    public static class VIDeprItemDocExtensions {

        /// <summary>
        /// Multipliers keyed by the integer value of DeprAdjBasisEnum; a basis that is not listed
        /// leaves the depreciation unscaled.
        /// </summary>
        private static Dictionary<int, double> _depreciationFactors = new Dictionary<int, double> {
            {0, 1.0},
            {1, 1.40},
            {2, 0.6}
        };

        #region Methods / Functions
        public static void BeBackwardsCompatible(this IVIDeprItemDoc self) {
            // This is for backwards compatibility for estimates with the accidental
            // precision change to deprec amt percents.
            double depPercent = SysMath.Round(CalculateDepreciation(self.Age, self.LifeExp), 2);

            // Written only when SysMath.CompareDoubles reports a difference, so matching values
            // are left untouched.
            if (SysMath.CompareDoubles(self.DepreciationPct, depPercent) != 0) {
                self.DepreciationPct = depPercent;
            }

            // RDF is derived from FinalDeprPct, not from the percentage recomputed just above, so
            // this step does not see that update.
            depPercent = SysMath.Round(CalculateRDF(self.FinalDeprPct), 1);

            if (SysMath.CompareDoubles(self.RDF, depPercent) != 0) {
                self.RDF = depPercent;
            }
        }

        /// <summary>
        /// Rounds to two places before scaling and does not round the product. For example, 25.456
        /// with a basis whose value is 1 becomes 25.46 × 1.40, about 35.644.
        /// </summary>
        public static double CalculateFinalDepreciation(double depreciation, DeprAdjBasisEnum adjustmentBasis) {
            double finalDepreciationPct = SysMath.Round(depreciation, 2);

            if (_depreciationFactors.ContainsKey((int)adjustmentBasis)) {
                return finalDepreciationPct * _depreciationFactors[(int)adjustmentBasis];
            }

            return finalDepreciationPct;
        }

        /// <summary>
        /// A zero lifeExp yields 0 instead of dividing by zero, and results above 100 are capped at
        /// 100. Age 5 with lifeExp 20 gives 25; age 30 with lifeExp 20 gives 150, which is returned
        /// as 100.
        /// </summary>
        public static double CalculateDepreciation(double age, double lifeExp) {
            double dep = lifeExp != 0 ? ((age / lifeExp) * (double)100) : 0;

            return dep > 100 ? 100 : SysMath.Round(dep, 2);
        }

        /// <summary>
        /// The int cast truncates before the bucket test. Below 36 gives 1.0, 36 up to but not
        /// including 66 gives 1.5, and anything higher gives 2.0. So 35.9 gives 1.0 and 65.99 gives
        /// 1.5.
        /// </summary>
        public static double CalculateRDF(double finalDepreciation) {
            double retVal = 2.0;

            if ((int)finalDepreciation < 36) {
                retVal = 1.0;
            }
            else if ((int)finalDepreciation < 66) {
                retVal = 1.5;
            }

            return retVal;
        }
        #endregion
    }
}
