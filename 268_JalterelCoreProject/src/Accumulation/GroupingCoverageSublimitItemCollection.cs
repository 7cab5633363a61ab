using System.Collections.Generic;

using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Provides grouping of items by their containing grouping, then coverage, then sublimit.
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    public class GroupingCoverageSublimitItemCollection
    {
        /// <summary>
        /// Grouping IDs in display order; each ID appears at most once after InsertGroupingOrder
        /// returns.
        /// </summary>
        private readonly List<int> _groupingOrder = new List<int>();
        private readonly Dictionary<int, CoverageSublimitItemCollection> _groupingCoverageSublimitItemGroups =
            new Dictionary<int, CoverageSublimitItemCollection>();

        public int GroupingCount
        {
            get { return _groupingOrder.Count; }
        }

        /// <summary>
        /// Insert a grouping at a specific position.
        /// </summary>
        /// <param name="index">zero based insertion position</param>
        /// <param name="groupingID">ID of the grouping being inserted</param>
        public void InsertGroupingOrder(int index, int groupingID)
        {
            // Inserting an existing ID moves it: the new position is kept and the earlier copy is
            // removed.
            bool exists = true;

            if (!_groupingCoverageSublimitItemGroups.ContainsKey(groupingID))
            {
                exists = false;
                _groupingCoverageSublimitItemGroups[groupingID] = new CoverageSublimitItemCollection();
            }

            _groupingOrder.Insert(index, groupingID);

            // If we are re-inserting an already existing grouping - we need to get rid 
            // of extra grouping because we allow dup entries into the group.
            if (exists)
            {
                // IndexOf can find the old copy before the new index, or the new one itself; in
                // the second case the search continues after index.
                int tempIndex = _groupingOrder.IndexOf(groupingID);

                // Make sure we don't remove the grouping we just inserted.
                if (tempIndex == index)
                {
                    tempIndex = _groupingOrder.IndexOf(groupingID, index + 1);
                }

                _groupingOrder.RemoveAt(tempIndex);
            }
        }

        /// <summary>
        /// Adds the specified item into the current grouping set.
        /// </summary>
        /// <param name="item">The item used for the key.</param>
        /// <param name="group">The grouping containing the item.</param>
        /// <param name="coverageID">The coverageID to lookup info from.</param>
        /// <param name="subLimitID">The limitGroupID to use to lookup info.</param>
        /// <param name="activityBreakdown">ActivityBreakdown for this info.</param>
        public void Add(IItemDoc item, IGroupingDoc group, int coverageID, int subLimitID, ActivityBreakdown activityBreakdown)
        {
            // Null items are ignored. A null group with a non-null item would throw.
            if (item != null)
            {
                // An unseen grouping is added to the end of the order before its items are stored.
                if (!_groupingCoverageSublimitItemGroups.ContainsKey(group.ID))
                {
                    InsertGroupingOrder(_groupingOrder.Count, group.ID);
                }

                _groupingCoverageSublimitItemGroups[group.ID].Add(item, group, coverageID, subLimitID, activityBreakdown);
            }
        }
    }
}
