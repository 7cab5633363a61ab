/*
 * Holds extended price data per coverage ID, each coverage holding its own SublimitExtendedAmounts
 * keyed by sublimit ID. Add fills the nested entries, GetExtPriceData sums them with the
 * ExtendedPriceData + operator over everything or over chosen coverages and sublimits, and the
 * static Add and Subtract fold a second collection into the first in place.
 */
namespace Jalterel.Core.Project.Busi
{
    using Collections;
    using System.Collections.Generic;
    using Jalterel.Core.Project.Busi.Transfer;

    public class CovExtendedAmounts : SysSortedList<int, SublimitExtendedAmounts>
    {
        public CovExtendedAmounts()
            : base()
        { 
        }

        public CovExtendedAmounts(CovExtendedAmounts peer) : base(peer)
        {
        }

        public void Add(int covID, int sublimitID, ExtendedPriceData itemEPD)
        {
            // Creates the coverage entry on first use, so callers can add sublimits without
            // registering coverages first.
            if (!base.TryGetValue(covID, out var sublimitExtAmounts))
            {
                sublimitExtAmounts = new SublimitExtendedAmounts();
                base.Add(covID, sublimitExtAmounts);
            }

            sublimitExtAmounts.Add(sublimitID, itemEPD);
        }

        public ExtendedPriceData GetExtPriceData(CoverageAndSublimitCollection coveragesAndSublimits)
        {
            if (coveragesAndSublimits == null)
            {
                // With no filter and one coverage, its total is returned directly; with none, the
                // loop is skipped and a new ExtendedPriceData comes back.
                if (this.Count == 1)
                {
                    // shortcut - there is and should only be one entry
                    return this.Values[0].GetExtPriceData(null);
                }

                ExtendedPriceData covTotal = new ExtendedPriceData();
                for (int i = 0; i < this.Count; i++)
                {
                    covTotal += this.Values[i].GetExtPriceData(null);
                }

                return covTotal;
            }
            else
            {
                ExtendedPriceData total = new ExtendedPriceData(); 
                foreach (KeyValuePair<int, ISet<int>> covAndSublimit in coveragesAndSublimits)
                {
                    // Coverage IDs in the filter that this collection lacks are skipped rather
                    // than treated as errors.
                    if (this.TryGetValue(covAndSublimit.Key, out var subAmt) == true)
                    {
                        total += subAmt.GetExtPriceData(covAndSublimit.Value);
                    }
                }

                return total;
            }
        }

        internal static void Add(CovExtendedAmounts left, CovExtendedAmounts right)
        {
            for (int i = 0; i < right.Count; i++)
            {
                int covID = right.Keys[i];

                // A coverage missing on the left starts from an empty SublimitExtendedAmounts;
                // coverages only on the left stay untouched.
                if (!left.TryGetValue(covID, out var leftSubExtAmt))
                {
                    leftSubExtAmt = new SublimitExtendedAmounts();
                }

                left[covID] = leftSubExtAmt + right[covID];
            }
        }

        internal static void Subtract(CovExtendedAmounts left, CovExtendedAmounts right)
        {
            for (int i = 0; i < right.Count; i++)
            {
                int covID = right.Keys[i];

                if (!left.TryGetValue(covID, out var leftSubExtAmt))
                {
                    leftSubExtAmt = new SublimitExtendedAmounts();
                }

                left[covID] = leftSubExtAmt - right[covID];
            }
        }
    }
}
