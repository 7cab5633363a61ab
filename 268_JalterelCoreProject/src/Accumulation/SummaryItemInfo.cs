/*
 * Accumulates activity totals, quantities and item counts per summary ID, kept sorted by ID. The
 * first item for an ID creates an entry from a copy of its breakdown, and each later item for that
 * ID adds its totals and quantity into that entry.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
    public class SummaryItemList : SysSortedList<int, SummaryItemInfo>
    {
        public SummaryItemList()
        {
        }

        public void Add(int sumID, ActivityBreakdown item, double qty)
        {
            SummaryItemInfo itmInfo;
            if (TryGetValue(sumID, out itmInfo))
            {
                // An existing entry adds the breakdown, raises its count by one and adds the
                // quantity.
                itmInfo.Add(item);
                itmInfo.AddQty(qty);
                return;
            }
            itmInfo = new SummaryItemInfo(sumID, item, qty);
            this[sumID] = itmInfo;
        }
    }

    public class SummaryItemInfo
    {
        int _sumID;
        ActivityBreakdown _sumTotals;

        public SummaryItemInfo(int sumID, ActivityBreakdown itemTotals, double qty)
        {
            _sumID = sumID;
            // The breakdown is copied, so later Add calls change only this copy and not the
            // caller's object.
            _sumTotals = new ActivityBreakdown(itemTotals);
            Qty = qty;
            ItemCount = 1;
        }

        private int SumID
        {
            set { _sumID = value; }
        }

        public void Add(ActivityBreakdown actBD)
        {
            _sumTotals.Add(actBD);
            ++ItemCount;
        }

        public double Qty { get; private set; }

        public int ItemCount { get; private set; }

        public void AddQty(double qty)
        {
            Qty += qty;
        }
    }
}
