/*
 * Keeps one item collection per grouping ID, plus a separate list of those IDs that fixes the
 * order of iteration. Add creates a grouping's collection and appends its ID the first time the ID
 * is seen, while InsertGroupingOrder can place or move an ID. Callers start with
 * GetFirstGroupingID, then pass each returned ID to GetNextGroupingID until it returns false.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
  public class GroupingCoverageSublimitItemCollection
  {
    #region Fields

    public const int INVALID_ID = -1;

    readonly List<int> _groupingOrder = new List<int>();
    readonly Dictionary<int, CoverageSublimitItemCollection> _groupingCoverageSublimitItemGroups = new Dictionary<int, CoverageSublimitItemCollection>();

    #endregion

    #region Properties

    /// <summary>
    /// Returns null, not an exception, for an unknown grouping ID.
    /// </summary>
    public CoverageSublimitItemCollection this[int groupingID]
    {
      get
      {
        CoverageSublimitItemCollection collection = null;
        if (_groupingCoverageSublimitItemGroups.ContainsKey(groupingID))
        {
          collection = _groupingCoverageSublimitItemGroups[groupingID];
        }

        return collection;
      }
    }

    /// <summary>
    /// Get a count of groups to iterate through
    /// </summary>
    public int GroupingCount
    {
      get { return _groupingOrder.Count; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// When the ID is already in the order, it is inserted at index and its older occurrence is
    /// then removed, so it moves instead of appearing twice. Example: order [5, 7, 9], insert 9 at
    /// 0 gives [9, 5, 7, 9]. IndexOf finds 0, which equals index, so the search resumes at 1 and
    /// position 3 is removed, leaving [9, 5, 7].
    /// </summary>
    public void InsertGroupingOrder(int index, int groupingID)
    {
      bool containedKey = true;
      if (!_groupingCoverageSublimitItemGroups.ContainsKey(groupingID))
      {
        containedKey = false;
        _groupingCoverageSublimitItemGroups[groupingID] = new CoverageSublimitItemCollection();
      }

      _groupingOrder.Insert(index, groupingID);                  // initial insert into array...

      if (containedKey)                                         // if item was already in the collection...
      {
        int copyInstanceIndex = _groupingOrder.IndexOf(groupingID);
        if (copyInstanceIndex == index)                         // delete the copies...
        {
          copyInstanceIndex = _groupingOrder.IndexOf(groupingID, (index + 1));
        }

        _groupingOrder.RemoveAt(copyInstanceIndex);
      }
    }

    public void Add(IItemDoc item, IGroupingDoc group, int coverageID, int subLimitID, ActivityBreakdown activityBreakdown)
    {
      if (item != null)
      {
        if (!_groupingCoverageSublimitItemGroups.ContainsKey(group.ID))
        {
          InsertGroupingOrder(_groupingOrder.Count, group.ID);
        }

        _groupingCoverageSublimitItemGroups[group.ID].Add(item, group, coverageID, subLimitID, activityBreakdown);
      }
    }

    public bool GetFirstGroupingID(out int firstGroupingID)
    {
      firstGroupingID = INVALID_ID;
      bool result = false;
      if (_groupingOrder.Count > 0)
      {
        result = true;
        firstGroupingID = _groupingOrder[0];
      }

      return result;
    }

    /// <summary>
    /// Rescans from the start on every call. Returns false with INVALID_ID when the current ID is
    /// last or not in the order.
    /// </summary>
    public bool GetNextGroupingID(int currentGroupingID, out int nextGroupingID)
    {
      bool result = false;
      bool foundExpected = false;
      nextGroupingID = INVALID_ID;
      foreach (int id in _groupingOrder)
      {
        if (foundExpected)
        {
          nextGroupingID = id;
          result = true;
          break;
        }

        if (id == currentGroupingID)
        {
          foundExpected = true;
        }
      }

      return result;
    }

    #endregion
  }
}
