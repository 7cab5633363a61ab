/*
 * Keeps a replaced-item summary for each grouping ID plus one covering every grouping, and each
 * Add feeds both.
 */
using System.Collections.Generic;

using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    public class GroupingReplacedItemSummaryCollection
    {
        private readonly IDictionary<int, GroupingReplacedItemSummary> _groups = 
            new Dictionary<int, GroupingReplacedItemSummary>();
        private readonly GroupingReplacedItemSummary _everything = new GroupingReplacedItemSummary();

        public void Add(ITransferItemDoc item, ActivityBreakdown actBD, int groupID)
        {
            // The grouping's entry is created even when the item is not marked for replacement,
            // which leaves a summary with a count of zero.
            if (!_groups.ContainsKey(groupID))
            {
                _groups.Add(groupID, new GroupingReplacedItemSummary());
            }
            _groups[groupID].Add(item, actBD);

            _everything.Add(item, actBD);
        }
    }
}
