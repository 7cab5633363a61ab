/*
 * Sorts items into a three-level tree for accumulation: grouping ID, then coverage and sublimit
 * pair, then the item with its trailing note, image and sound siblings.
 * GroupingCoverageSublimitItemCollection.Add routes each item by its GrpID to a
 * CoverageSublimitItemCollection. That collection keys the item by a coverage-sublimit string and
 * hands it to an ItemCollection. Each level keeps a dictionary for lookup beside a list that fixes
 * the walk order: groupings in first-seen or inserted order, pairs ascending by coverage and then
 * sublimit. Callers walk with GetFirst/GetNext pairs, or by index with Count and the indexers,
 * which return null for unknown keys or out-of-range indexes.
 */
using System.Collections.Generic;

using Core.Sys;

using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
    public class GroupingCoverageSublimitItemCollection
    {
        /// <summary>
        /// Value left in the out parameter when there is no first or next grouping to report.
        /// </summary>
        public const int INVALID_ID = -1;

        /// <summary>
        /// Returns null rather than throwing when groupingID has never been added.
        /// </summary>
        public CoverageSublimitItemCollection this[int groupingID]
        {
            get
            {
                CoverageSublimitItemCollection result = null;
                if (_groupingCoverageSublimitItemGroups.ContainsKey(groupingID))
                {
                    result = _groupingCoverageSublimitItemGroups[groupingID];
                }

                return result;
            }
        }

        /// <summary>
        /// Counts the walk-order list; every ID in it also has a dictionary entry, because
        /// InsertGroupingOrder fills both together.
        /// </summary>
        public int GroupingCount
        {
            get
            {
                return _groupingOrder.Count;
            }
        }

        /// <summary>
        /// Places groupingID at index in the walk order and creates an empty collection for it if
        /// it is new. For a known ID it inserts a second copy and then removes the old one, so the
        /// ID moves instead of appearing twice. For example, on [5,7,9], inserting (0, 9) gives
        /// [9,5,7,9], and removing the later 9 leaves [9,5,7]. Inserting (2, 5) gives [5,7,5,9],
        /// and removing the 5 at 0 leaves [7,5,9].
        /// </summary>
        public void InsertGroupingOrder(int index, int groupingID)
        {
            var bExisted = true;
            if (!_groupingCoverageSublimitItemGroups.ContainsKey(groupingID))
            {
                bExisted = false;
                _groupingCoverageSublimitItemGroups[groupingID] = new CoverageSublimitItemCollection();
            }

            _groupingOrder.Insert(index, groupingID);
            if (bExisted)
            {
                var idx = _groupingOrder.IndexOf(groupingID);
                // When the new copy sits before the old one, the first match is the new copy, so
                // the search must resume past it to reach the entry to remove.
                if (idx == index)
                {
                    idx = _groupingOrder.IndexOf(groupingID, index + 1);
                }
                _groupingOrder.RemoveAt(idx);
            }
        }

        /// <summary>
        /// Null items are ignored. A grouping first seen here is appended at the end, so groupings
        /// are walked in the order their first item arrived unless InsertGroupingOrder moves them.
        /// </summary>
        public void Add(ItemDoc item, int coverageID, int subLimitID, ActivityBreakdown activityBreakdown)
        {
            if (item == null)
            {
                return;
            }

            if (!_groupingCoverageSublimitItemGroups.ContainsKey(item.GrpID))
            {
                InsertGroupingOrder(_groupingOrder.Count, item.GrpID);
            }

            var group = _groupingCoverageSublimitItemGroups[item.GrpID];
            group.Add(item, coverageID, subLimitID, activityBreakdown);
        }

        public bool GetFirstGroupingID(out int firstGroupingID)
        {
            firstGroupingID = INVALID_ID;
            var foundResult = false;
            if (_groupingOrder.Count > 0)
            {
                foundResult     = true;
                firstGroupingID = _groupingOrder[0];
            }
            return foundResult;
        }
        /// <summary>
        /// Scans the order list for currentGroupingID and yields the entry after it. It returns
        /// false, with nextGroupingID left at INVALID_ID, when the current ID is last or not in the
        /// list. Walking every grouping this way costs time quadratic in their count.
        /// </summary>
        public bool GetNextGroupingID(int currentGroupingID, out int nextGroupingID)
        {
            var  foundResult  = false;
            var  foundCurrent = false;
            nextGroupingID    = INVALID_ID;
            foreach (var groupingID in _groupingOrder)
            {
                if (foundCurrent)
                {
                    nextGroupingID = groupingID;
                    foundResult    = true;
                    break;
                }
                if (groupingID == currentGroupingID)
                {
                    foundCurrent = true;
                }
            }
            return foundResult;
        }

        /// <summary>
        /// Walk order of grouping IDs; each ID appears once and has a matching dictionary entry.
        /// </summary>
        [NotNull]
        readonly List<int> _groupingOrder = new List<int>();
        [NotNull]
        readonly Dictionary<int, CoverageSublimitItemCollection> _groupingCoverageSublimitItemGroups = new Dictionary<int, CoverageSublimitItemCollection>();
    }

    public class CoverageSublimitItemCollection
    {
        public const int INVALID_ID = -1;
        /// <summary>
        /// Keys are written as coverage, separator, sublimit, so coverage 3 with sublimit 12
        /// becomes "3-12"; the parsers below split at the first separator.
        /// </summary>
        const char COV_SUB_ID_SEPARATOR = '-';

        /// <summary>
        /// The index is a position in the sorted pair list, not a coverage or sublimit ID; -1 and
        /// other out-of-range values return null.
        /// </summary>
        public ItemCollection this[int coverageSublimitIndex]
        {
            get
            {
                ItemCollection result = null;
                if (coverageSublimitIndex > INVALID_ID && coverageSublimitIndex < _coverageSublimitIndexToIDMap.Count)
                {
                    var covSubID = _coverageSublimitIndexToIDMap[coverageSublimitIndex];
                    if (!string.IsNullOrEmpty(covSubID))
                    {
                        result = _coverageSublimitItemGroups[covSubID];
                    }
                }

                return result;
            }
        }

        public int Count
        {
            get { return _coverageSublimitIndexToIDMap.Count; }
        }

        /// <summary>
        /// Each new pair gets a fresh ItemCollection and one slot in the sorted list; later items
        /// with the same pair join that collection.
        /// </summary>
        public void Add(ItemDoc item, int coverageID, int sublimitID, ActivityBreakdown activityBreakdown)
        {
            var covSubID = CreateCoverageSublimitKey(coverageID, sublimitID);
            if (!string.IsNullOrEmpty(covSubID))
            {
                if (!_coverageSublimitItemGroups.ContainsKey(covSubID))
                {
                    _coverageSublimitItemGroups[covSubID] = new ItemCollection();

                    InsertCoverageSublimitInOrder(coverageID, sublimitID, covSubID);
                }

                var group = _coverageSublimitItemGroups[covSubID];
                group.Add(item, activityBreakdown);
            }
        }

        /// <summary>
        /// Keeps the list sorted by coverage ID and then sublimit ID, both compared as parsed
        /// integers, so "10-1" follows "9-5" instead of sorting as text. Example: with
        /// ["1-4","3-2"], adding (3,1) skips position 0 because 3 &gt; 1. At position 1 the
        /// coverage is equal and 1 &lt; 2, so the key is inserted there, giving
        /// ["1-4","3-1","3-2"]. Reaching the end appends the key.
        /// </summary>
        private void InsertCoverageSublimitInOrder(int coverageID, int sublimitID, string key)
        {
            bool bFound = false;
            int i = 0;
            while (!bFound)
            {
                if (i < _coverageSublimitIndexToIDMap.Count)
                {
                    var otherCovID = ParseCoverageIDFromCoverageSublimitID(_coverageSublimitIndexToIDMap[i]);
                    if (coverageID < otherCovID)
                    {
                        _coverageSublimitIndexToIDMap.Insert(i, key);
                        bFound = true;
                    }
                    else if (coverageID == otherCovID)
                    {
                        var otherSubID = ParseSublimitIDFromCoverageSublimitID(_coverageSublimitIndexToIDMap[i]);
                        if (sublimitID < otherSubID)
                        {
                            _coverageSublimitIndexToIDMap.Insert(i, key);
                            bFound = true;
                        }
                        else if (sublimitID == otherSubID)
                        {
                            // An equal pair ends the loop without inserting, so a key is never
                            // listed twice.
                            bFound = true;
                        }
                    }
                }
                else
                {
                    _coverageSublimitIndexToIDMap.Insert(i, key);
                    bFound = true;
                }

                ++i;
            }
        }

        static string CreateCoverageSublimitKey(int coverageID, int sublimitID)
        {
            return string.Format("{0}{1}{2}", coverageID, COV_SUB_ID_SEPARATOR, sublimitID);
        }

        /// <summary>
        /// Maps a position in the sorted list back to its coverage ID; unlike the indexer it has no
        /// range check, so a bad index throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public int ConvertCoverageSublimitIndexToCoverageID(int coverageSublimitIndex)
        {
            var covSubID = _coverageSublimitIndexToIDMap[coverageSublimitIndex];
            return ParseCoverageIDFromCoverageSublimitID(covSubID);
        }
        public int ConvertCoverageSublimitIndexToSublimitID(int coverageSublimitIndex)
        {
            var covSubID = _coverageSublimitIndexToIDMap[coverageSublimitIndex];
            return ParseSublimitIDFromCoverageSublimitID(covSubID);
        }

        /// <summary>
        /// Parses the text before the first separator; returns INVALID_ID when the string is empty,
        /// has no separator, or that text does not parse.
        /// </summary>
        static int ParseCoverageIDFromCoverageSublimitID(string covSubID)
        {
            var result = INVALID_ID;
            if (!string.IsNullOrEmpty(covSubID))
            {
                var idx = covSubID.IndexOf(COV_SUB_ID_SEPARATOR);
                if (idx > INVALID_ID)
                {
                    var s = covSubID.Substring(0, idx);
                    if (!int.TryParse(s, out result))
                    {
                        result = INVALID_ID;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Parses everything after the first separator, so "3-12" gives 12; returns INVALID_ID when
        /// nothing follows the separator or the text does not parse.
        /// </summary>
        static int ParseSublimitIDFromCoverageSublimitID(string covSubID)
        {
            var result = INVALID_ID;
            if (!string.IsNullOrEmpty(covSubID))
            {
                var idx    = covSubID.IndexOf(COV_SUB_ID_SEPARATOR);
                var subIdx = idx + 1;

                if (idx > INVALID_ID && subIdx < covSubID.Length)
                {
                    var s = covSubID.Substring(subIdx);
                    if (!int.TryParse(s, out result))
                    {
                        result = INVALID_ID;
                    }
                }
            }

            return result;
        }

        [NotNull]
        readonly List<string> _coverageSublimitIndexToIDMap = new List<string>();
        [NotNull]
        readonly Dictionary<string, ItemCollection> _coverageSublimitItemGroups = new Dictionary<string, ItemCollection>();
    }

    public class ItemCollection
    {
        /// <summary>
        /// Stores the item along with the siblings that follow it when they are notes, images or
        /// sounds; the first other type ends the run. The activity breakdown is summed
        /// into the group total.
        /// </summary>
        public void Add(ItemDoc item, ActivityBreakdown activityBreakdown)
        {
            if (item == null)
            {
                return;
            }

            // The breakdown is added once per call, for the head item only, and not again for the
            // siblings pulled in below.
            _groupActBD.Add(activityBreakdown);
            _items.Add(item);

            // item is reused as the cursor: each GetNextSibling call replaces it, and the loop
            // stops when the call returns false, yields null, or reaches a sibling of another
            // type.
            while (item.GetNextSibling(out item))
            {
                if (item == null)
                {
                    break;
                }

                var bRelated = (item.Type == ItemType.Note || item.Type == ItemType.Image || item.Type == ItemType.Sound);
                if (!bRelated)
                {
                    break;
                }
                
                _items.Add(item);
            }
        }

        /// <summary>
        /// Yields the head item passed to the earliest Add call, or null with false when nothing
        /// was added.
        /// </summary>
        public bool GetFirstItem(out ItemDoc item)
        {
            var bFoundResult = false;
            item = null;
            if (_items.Count > 0)
            {
                item = _items[0];
                bFoundResult = true;
            }
            return bFoundResult;
        }
        /// <summary>
        /// Finds the first item whose ID equals currentItemID and returns the next non-null item;
        /// null entries are skipped on both sides. Returns false when the current item is last or
        /// absent.
        /// </summary>
        public bool GetNextItem(int currentItemID, out ItemDoc nextItem)
        {
            var  bFoundResult  = false;
            nextItem = null;
            var  bFoundCurrent = false;

            foreach (var item in _items)
            {
                if (item != null)
                {
                    if (bFoundCurrent)
                    {
                        nextItem     = item;
                        bFoundResult = true;
                        break;
                    }
                    if (item.ID == currentItemID)
                    {
                        bFoundCurrent = true;
                    }
                }
            }
            return bFoundResult;
        }

        [NotNull]
        readonly ActivityBreakdown _groupActBD = new ActivityBreakdown();
        [NotNull]
        readonly List<ItemDoc> _items = new List<ItemDoc>();
    }
}
