/*
 * Holds a list of per-component results plus a private ComparisonTotals whose base, sales-tax and
 * add-on pairs are exposed read-only. HasDifferences returns true at the first entry that reports
 * a difference, and false for an empty list.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.Accumulation;

namespace Jalterel.Core.Project.Comparison
{
    public class BSCComparisonResults : List<BSCComparisonResult>
    {
        #region Private data members
        /// <summary>
        /// The getters read through this instance on every call, so they see whatever
        /// FillTotalsFromActBD has filled in.
        /// </summary>
        private readonly ComparisonTotals _totals = new ComparisonTotals();
        #endregion

        #region Public information
        public ItemComparisonPair BaseAmounts { get { return _totals.BaseAmounts; } }
        public ItemComparisonPair SalesTaxes { get { return _totals.SalesTaxes; } }
        public ItemComparisonPair Addons1 { get { return _totals.Addons1; } }
        public ItemComparisonPair Addons2 { get { return _totals.Addons2; } }
        #endregion

        #region Public methods
        public Boolean HasDifferences()
        {
            foreach (BSCComparisonResult result in this)
            {
                if (result.HasDifferences())
                {
                    return true;
                }
            }

            return false;
        }

        public void FillTotalsFromActBD(EstimateComparisonResults estResults, ProjAmounts projAmts1, ProjAmounts projAmts2)
        {
            // Only the BSC amounts of each side are passed, together with each side's estimate
            // data.
            _totals.FillTotalsFromActBD(estResults, projAmts1.BSC, projAmts2.BSC, projAmts1.Settings.EstData, projAmts2.Settings.EstData);
        }

        #endregion
    }


}
