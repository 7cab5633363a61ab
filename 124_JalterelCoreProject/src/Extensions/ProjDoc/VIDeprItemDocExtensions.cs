/*
 * Copies depreciation item fields and computes the depreciation figures stored on them.
 * CalculateDepreciation turns age over life expectancy into a percentage capped at
 * MAX_DEPRECIATION. CalculateFinalDepreciation scales a percentage by the factor for its
 * adjustment basis, and CalculateRDF buckets a final percentage into 1, 1.5 or 2.
 * BeBackwardsCompatible reruns the first and last of these on a stored item and overwrites
 * DepreciationPct and RDF only when they differ.
 */
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VIDeprItemDocExtensions
    {
        public const double MAX_DEPRECIATION = 100;
        public const int DEPRECIATION_DECIMAL_PLACES = 2;

        /// <summary>
        /// These multipliers are keyed by the integer value of DeprAdjBasisEnum. A basis missing
        /// from this table leaves the percentage unscaled.
        /// </summary>
        private static Dictionary<int, double> _depreciationFactors = new Dictionary<int, double>
        {
            { (int)DeprAdjBasisEnum.Average, 1.0 },
            { (int)DeprAdjBasisEnum.Below, 1.4 },
            { (int)DeprAdjBasisEnum.Above, 0.6 }
        };

        public static void CopyTo(this IVIDeprItemDoc source, IVIDeprItemDoc dest)
        {
            dest.Item = source.Item;
            dest.Age = source.Age;
            dest.LifeExp = source.LifeExp;
            dest.BasisForDeprAdjustment = source.BasisForDeprAdjustment;
            dest.FinalDeprPct = source.FinalDeprPct;
            dest.DepreciationPct = source.DepreciationPct;
            dest.RDF = source.RDF;
        }

        public static void BeBackwardsCompatible(this IVIDeprItemDoc self)
        {
            // DepreciationPct is rebuilt from Age and LifeExp. FinalDeprPct is left as stored and
            // only feeds the RDF recomputation below.
            double depr = SysMath.Round(CalculateDepreciation(self.Age, self.LifeExp), DEPRECIATION_DECIMAL_PLACES);

            if (SysMath.CompareDoubles(self.DepreciationPct, depr) != 0)
            {
                self.DepreciationPct = depr;
            }

            double finalDepr = SysMath.Round(CalculateRDF(self.FinalDeprPct), 1);

            if (SysMath.CompareDoubles(self.RDF, finalDepr) != 0)
            {
                self.RDF = finalDepr;
            }
        }

        public static double CalculateFinalDepreciation(double depreciation, DeprAdjBasisEnum adjustmentBasis)
        {
            double newDepreciation;

            // The value is rounded before scaling, so the product is neither rounded nor capped.
            // For example, 80 with Below gives 112.
            newDepreciation = SysMath.Round(depreciation, 2);
            if (_depreciationFactors.ContainsKey((int)adjustmentBasis))
            {
                newDepreciation *= _depreciationFactors[(int)adjustmentBasis];
            }
            return newDepreciation;
        }

        public static double CalculateDepreciation(double age, double lifeExp)
        {
            // A zero life expectancy yields 0 instead of a division by zero. Age 5 with lifeExp 20
            // gives 25, while age 30 with lifeExp 20 gives 150, which is capped to 100.
            double depr = lifeExp != 0 ? (double)age / (double)lifeExp * MAX_DEPRECIATION : 0.0;

            if (depr > MAX_DEPRECIATION)
            {
                return MAX_DEPRECIATION;
            }
            return SysMath.Round(depr, DEPRECIATION_DECIMAL_PLACES);
        }

        public static double CalculateRDF(double finalDepreciation)
        {
            double rdf = 2;
            // The cast truncates, so 35.9 becomes 35 and gives 1, 65.99 gives 1.5, and 66 or more
            // gives 2.
            int depr = (int)finalDepreciation;

            if (depr < 36)
            {
                rdf = 1;
            }
            else if (depr < 66)
            {
                rdf = 1.5;
            }

            return rdf;
        }
    }
}
