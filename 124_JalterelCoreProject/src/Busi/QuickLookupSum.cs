/*
 * Holds quantity and amount totals, both overall and for marked items, together with a refresh
 * flag. Code in the same assembly writes these through the internal fields, while other code reads
 * them through read-only properties. Links from line IDs to QLLinItem entries sit in a list sorted
 * by line ID, and group filters are checked against each link's GrpID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi
{
    public class QuickLookupSum
    {
        internal SysSortedList<int, QLLinItem> _linList = new SysSortedList<int, QLLinItem>();
        internal double _totalQty;
        internal double _markedQty;
        internal double _totalAmt;
        internal double _markedAmt;
        internal bool _refreshFlag = true;

        public QuickLookupSum()
        {
        }

        public QuickLookupSum(QuickLookupSum peer)
        {
            _totalQty = peer._totalQty;
            _markedQty = peer._markedQty;
            _totalAmt = peer._totalAmt;
            _markedAmt = peer._markedAmt;
            _refreshFlag = peer._refreshFlag;

            // The copy has its own list, but the QLLinItem objects in it are shared with peer.
            var len = peer._linList.Count;
            for (var index = 0; index < len; index++)
            {
                var id = peer._linList.Keys[index];
                _linList.Add(id, peer._linList[id]);
            }
        }

        public double TotalQty
        {
            get { return _totalQty; }
        }

        public double MarkedQty
        {
            get { return _markedQty; }
        }

        public double TotalAmount
        {
            get { return _totalAmt; }
        }

        public double MarkedAmount
        {
            get { return _markedAmt; }
        }

        public bool RefreshFlag
        {
            get { return _refreshFlag; }
        }

        public int LinLinkCount
        {
            get { return _linList.Count; }
        }

        /// <summary>
        /// n counts positions in line-ID order. It returns null when n is at or past the end.
        /// </summary>
        public QLLinItem GetNthLinLink(int n)
        {
            if (_linList.Count <= n)
            {
                return null;
            }
            var linID = _linList.Keys[n];
            return _linList[linID];
        }

        public bool IsIncludedInGroupingFilter(GroupMarks groupMarks)
        {
            // A null set of marks means no filter, so everything is included. An empty link list
            // with marks returns false.
            if (groupMarks == null)
            {
                return true;
            }
            foreach (var item in _linList)
            {
                if (groupMarks.IsMarked(item.Value.GrpID))
                {
                    return true;
                }
            }
            return false;
        }

        public QLLinItem GetLinLink(int linID)
        {
            return _linList.ContainsKey(linID) ? _linList[linID] : null;
        }

        public void AddLinLink(int linID, QLLinItem linItem)
        {
            // Setting through the indexer replaces any existing link for linID.
            _linList[linID] = linItem;
        }

        public void RemoveLinLink(int linID)
        {
            _linList.Remove(linID);
        }

        public int GetFirstLinIDInGroups(GroupMarks groupMarks)
        {
            foreach (var item in _linList)
            {
                if (groupMarks.IsMarked(item.Value.GrpID))
                {
                    // Returns the item's LinID, not the list key, and returns 0 when no link is in
                    // a marked group.
                    return item.Value.LinID;
                }
            }
            return 0;
        }

        public List<int> GetLinIDsInGroups(GroupMarks groupMarks)
        {
            return _linList.Where(pair => groupMarks.IsMarked(pair.Value.GrpID)).Select(pair => pair.Value.LinID).ToList();
        }

        public ReadOnlyList<int> GetAllLinIds()
        {
            return _linList.Keys;
        }

        public SysSortedList<int, QLLinItem> GetLinList()
        {
            // Returns the internal list itself, so changes made by the caller alter this lookup.
            return _linList;
        }
    }
}
