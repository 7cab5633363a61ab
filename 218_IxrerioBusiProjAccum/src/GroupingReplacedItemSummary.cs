using System;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Holds summary of actbd and line item count for replaced items
    /// </summary>
    public class GroupingReplacedItemSummaryCollection
    {
        private readonly System.Collections.Generic.IDictionary<int, GroupingReplacedItemSummary> _groups =
            new System.Collections.Generic.Dictionary<int, GroupingReplacedItemSummary>();

        private readonly GroupingReplacedItemSummary _everything = new GroupingReplacedItemSummary();

        public void Add(TransferItemDoc item, ActivityBreakdown actBD, int groupID)
        {
            if (!_groups.ContainsKey(groupID))
            {
                _groups.Add(groupID, new GroupingReplacedItemSummary());
            }
            // Every item is offered to both its group's summary and the estimate-wide summary, so
            // the two stay consistent.
            _groups[groupID].Add(item, actBD);
            _everything.Add(item, actBD);
        }

        /// <summary>
        /// Gets summary of actbd and line item count for lower level items to be replaced by same grouping ID
        /// </summary>
        public GroupingReplacedItemSummary GetReplacedItemInfo(int groupID)
        {
            // Returns null for a group ID that was never added; callers must check.
            return _groups.ContainsKey(groupID) ? _groups[groupID] : null;
        }

        /// <summary>
        /// Gets the info for all levels of groupings
        /// </summary>
        public GroupingReplacedItemSummary GetEstimateReplacedItemSummary()
        {
            return _everything;
        }
    }

    public class GroupingReplacedItemSummary
    {
        private ActivityBreakdown _actBd = new ActivityBreakdown();

        public int LineItemCount { get; private set; }

        /// <summary>
        /// Items not marked for replacement are ignored, so they count toward neither the breakdown
        /// nor LineItemCount.
        /// </summary>
        public void Add(TransferItemDoc item, ActivityBreakdown actBD)
        {
            if (!item.MarkedForReplacement)
            {
                return;
            }

            _actBd.Add(actBD);
            LineItemCount++;
        }

        public double GetRCV()
        {
            ActBDCalcSumValues calcValues = new ActBDCalcSumValues() { vType = ValueType.RCV, epType = ExtPriceType.Total };
            return _actBd.CalculateSum(calcValues);
        }

        public double GetTaxes()
        {
            // Sums only the tax part of the replacement cost value, while GetRCV sums the full
            // total.
            ActBDCalcSumValues calcValues= new ActBDCalcSumValues() {vType = ValueType.RCV, epType = ExtPriceType.TaxTotal};
            return _actBd.CalculateSum(calcValues);
        }
    }
}
