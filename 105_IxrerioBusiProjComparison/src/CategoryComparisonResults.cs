/*
 * Holds the per-category results of a comparison and sums them into a rounded total for each
 * estimate, a net change, and an overall check for differences.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;

namespace Ixrerio.Busi.ProjComparison
{
    public class CategoryComparisonResults : List<CategoryComparisonResult>
    {
        public double GetTotalForEst1()
        {
            double total = 0.0;
            foreach (CategoryComparisonResult catResult in this)
            {
                total += catResult.TotalExcludingIdenticalItems1;
            }

            // Rounds once, on the final sum, to two decimals.
            return SysMath.Round(total, 2);
        }

        public double GetTotalForEst2()
        {
            double total = 0.0;
            foreach (CategoryComparisonResult catResult in this)
            {
                total += catResult.TotalExcludingIdenticalItems2;
            }

            return SysMath.Round(total, 2);
        }

        public double GetNetChange()
        {
            // Skips null entries and does not round the sum.
            return this.Where(catResult => catResult != null).Sum(catResult => catResult.NetChange);
        }

        /// <summary>
        /// Stops at the first category that has differences; an empty list has none.
        /// </summary>
        public bool HasDifferences()
        {
            foreach (CategoryComparisonResult catResult in this)
            {
                if (catResult.HasDifferences())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
