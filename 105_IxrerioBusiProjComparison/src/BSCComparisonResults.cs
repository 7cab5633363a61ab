/*
 * Lists per-component BSC comparison results and keeps the BSC totals in a private
 * ComparisonTotals, whose four pairs the properties expose.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi.ProjAccum;

namespace Ixrerio.Busi.ProjComparison
{
    public class BSCComparisonResults : List<BSCComparisonResult>
    {
        [NotNull]
        public ItemComparisonPair BaseAmounts { get { return _totals.BaseAmounts; } }

        [NotNull]
        public ItemComparisonPair SalesTaxes { get { return _totals.SalesTaxes; } }

        [NotNull]
        public ItemComparisonPair Addons1 { get { return _totals.Addons1; } }

        [NotNull]
        public ItemComparisonPair Addons2 { get { return _totals.Addons2; } }

        [NotNull]
        private readonly ComparisonTotals _totals = new ComparisonTotals();

        /// <summary>
        /// Checks only the per-component results, not the totals; an empty list has no differences.
        /// </summary>
        public bool HasDifferences()
        {
            return this.Any(sir => sir.HasDifferences());
        }

        /// <summary>
        /// Fills the totals from each estimate's BSC breakdown, together with that estimate's data.
        /// </summary>
        public void FillTotalsFromActBD([NotNull] EstimateComparisonResults estResults, [NotNull] ProjAmounts projAmts1, [NotNull] ProjAmounts projAmts2)
        {
            _totals.FillTotalsFromActBD(estResults, projAmts1.BSC, projAmts2.BSC, projAmts1.Settings.EstData, projAmts2.Settings.EstData);
        }
    }
}
