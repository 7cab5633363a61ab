/*
 * Feeds each added item into a per-group summary, created on the group's first use, and also into
 * one estimate-wide summary that therefore covers every group.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
  public class GroupingReplacedItemSummaryCollection
  {
    public void Add(ITransferItemDoc item, ActivityBreakdown actBD, int groupID)
    {
      if (!_groups.ContainsKey(groupID))
      {
        _groups.Add(groupID, new GroupingReplacedItemSummary());
      }

      _groups[groupID].Add(item, actBD);
      _everything.Add(item, actBD);
    }

    /// <summary>
    /// Returns null only for a group ID never passed to Add. A group whose items were all unmarked
    /// still returns a summary, with zero count.
    /// </summary>
    public GroupingReplacedItemSummary GetReplacedItemInfo(int groupID)
    {
      if (!_groups.ContainsKey(groupID))
      {
        return null;
      }

      return _groups[groupID];
    }

    public GroupingReplacedItemSummary GetEstimateReplacedItemSummary()
    {
      return _everything;
    }

    private readonly IDictionary<int, GroupingReplacedItemSummary> _groups = new Dictionary<int, GroupingReplacedItemSummary>();
    readonly GroupingReplacedItemSummary _everything = new GroupingReplacedItemSummary();

  }
}
