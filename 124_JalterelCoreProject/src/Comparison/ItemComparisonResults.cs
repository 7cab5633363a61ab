/*
 * Keeps a list of item comparison results, with lookups by either side's ID and activity string
 * and totals over the list. Each total method starts from an empty pair and adds the results it
 * does not skip, and GetGrandTotals adds the four outputs. Base amounts and the other pairs are
 * skipped by different rules.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.Comparison
{
    public class ItemComparisonResults : List<ItemComparisonResult>
    {
        /// <summary>
        /// Linear search for the first result whose first-side ID and activity string both match,
        /// using ordinal string equality. With no match, retResult is null and the method returns
        /// false.
        /// </summary>
        public bool GetByEst1IDAndAct(int id, string act, out ItemComparisonResult retResult)
        {
            foreach (var result in this)
            {
                if (result.ItemID1 != id || result.ItemAct1 != act) continue;
                retResult = result;
                return true;
            }
            retResult = null;
            return false;
        }

        public bool GetByEst2IDAndAct(int id, string act, out ItemComparisonResult retResult)
        {
            foreach (var result in this)
            {
                if (result.ItemID2 != id || result.ItemAct2 != act) continue;
                retResult = result;
                return true;
            }
            retResult = null;
            return false;
        }

        public ItemComparisonPair GetTotalBaseAmounts(bool excludeIdenticalItems, bool ignoreRecDeprec = false)
        {
            var retPair = new ItemComparisonPair();

            foreach (var result in this)
            {
                // With ignoreRecDeprec, only RCV decides identity, so an item differing only in
                // recoverable depreciation is skipped when excluding.
                var identical = ignoreRecDeprec ? result.BaseRCVAmountsIdentical : result.BaseAmountsIdentical;
                if (excludeIdenticalItems && identical) continue;

                retPair += result.BaseAmounts;
            }
            return retPair;
        }

        public ItemComparisonPair GetTotalSalesTaxes(bool excludeIdenticalItems)
        {
            var retPair = new ItemComparisonPair();
            foreach (var result in this)
            {
                // Taxes and add-ons are skipped by comparing whole-item RCV totals, not the base
                // check used for base amounts. One item can therefore be counted here and skipped
                // there, or the reverse.
                if (excludeIdenticalItems && result.RcvTotalsIdentical)
                    continue;

                retPair += result.SalesTaxes;
            }
            return retPair;
        }

        public ItemComparisonPair GetTotalAddons1(bool excludeIdenticalItems)
        {
            var retPair = new ItemComparisonPair();
            foreach (var result in this)
            {
                if (excludeIdenticalItems && result.RcvTotalsIdentical)
                    continue;

                retPair += result.Addons1;
            }
            return retPair;
        }

        public ItemComparisonPair GetTotalAddons2(bool excludeIdenticalItems)
        {
            var retPair = new ItemComparisonPair();
            foreach (var result in this)
            {
                if (excludeIdenticalItems && result.RcvTotalsIdentical)
                    continue;

                retPair += result.Addons2;
            }
            return retPair;
        }

        public ItemComparisonPair GetGrandTotals(bool excludeIdentialItems, bool ignoreRecDeprec = false)
        {
            return GetTotalBaseAmounts(excludeIdentialItems, ignoreRecDeprec) + GetTotalSalesTaxes(excludeIdentialItems) +
                   GetTotalAddons1(excludeIdentialItems) + GetTotalAddons2(excludeIdentialItems);
        }

        /// <summary>
        /// Only whole-item RCV totals are compared; the per-field flags read by
        /// ItemComparisonResult.HasDifferences are not consulted.
        /// </summary>
        public bool HasDifferences()
        {
            foreach (var result in this)
            {
                if (!result.RcvTotalsIdentical)
                    return true;
            }
            return false;
        }
    }
}
