/*
 * Records which groups of one estimate correspond to which groups of another, and rebuilds that
 * record from a mapped QR data document. Each GroupingComparisonResult holds two ID lists, one per
 * estimate, plus a confidence, a flag for differing sizes, item results and subroom results; which
 * of its lists are empty decides whether it counts as Added, Removed or Matched.
 * GroupingComparisonResults is a plain list of these, searched linearly by either estimate's ID.
 * LoadFromQrDataDoc walks the mapped rooms and their items, turning each item key into a numeric
 * ID and an action suffix through SplitKey.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Comparison
{
    /// <summary>
    /// class to store a single GroupingComparison structure.
    /// This has two lists of EST1 and EST2 Grouping IDs.
    /// </summary>
    public class GroupingComparisonResult
    {
        /// <summary>
        /// Backed by the field initialised further down to an empty collection, so HasDifferences
        /// can call into it straight away unless a caller assigns null through this setter.
        /// </summary>
        public ItemComparisonResults ItemResults
        {
            get
            {
                return _itemResults;
            }
            set
            {
                _itemResults = value;
            }
        }
        /// <summary>
        /// Both lists start empty and grow only through the Add methods below, so an empty list
        /// marks the estimate that has no group for this result.
        /// </summary>
        private List<int> _grpIDs1 = new List<int>();
        private List<int> _grpIDs2 = new List<int>();

        public List<int> GroupIDs1
        {
            get { return _grpIDs1; }
            // The Add and Remove methods write back the same list they read, so the setter never
            // actually swaps in a different list instance.
            private set { _grpIDs1 = value; }
        }

        public List<int> GroupIDs2
        {
            get { return _grpIDs2; }
            private set { _grpIDs2 = value; }
        }

        private ItemComparisonResults _itemResults = new ItemComparisonResults();

        #region "Store Rooms in Subrooms if they are Different"

        private SubroomComparisonResults _subroomResults;

        public SubroomComparisonResults SubroomResults
        {
            // Created on first read, so HasDifferences always has an object to query; assigning
            // null just makes the next read create a fresh empty collection.
            get { return _subroomResults ?? (_subroomResults = new SubroomComparisonResults()); }
            set { _subroomResults = value; }
        }
        #endregion

        #region "Track Result Confidence"

        /// <summary>
        /// Left at 0.0 unless set; CreateGrpResultsFromMatches copies in the pair's confidence, and
        /// AddLaborMinimumsResult sets 1.0 only when both estimates have labor minimums.
        /// </summary>
        private double _confidence;

        public double Confidence
        {
            get { return _confidence; }
            set { _confidence = value; }
        }

        private bool _varsDiffer;

        /// <summary>
        /// Set by CreateGrpResultsFromMatches when CompareGrpVariables scores a matched pair below
        /// 1.0, for example floor areas of 80 and 100 give a ratio of 0.8, squared to 0.64 because
        /// 80 exceeds 50.
        /// </summary>
        public bool VarsDiffer
        {
            get { return _varsDiffer; }
            set { _varsDiffer = value; }
        }

        #endregion

        #region "Easier Methods to Add More Gorup IDs"
        public void AddGroupIDToEst1(int grpID)
        {
            // IDs of zero or below are dropped, so callers can pass 0 for a side that has no group
            // and that list stays empty.
            if (grpID > 0)
            {
                var temp = GroupIDs1;
                temp.Add(grpID);
                GroupIDs1 = temp;
            }
        }

        public void AddGroupIDToEst2(int grpID)
        {
            if (grpID > 0)
            {
                var temp = GroupIDs2;
                temp.Add(grpID);
                GroupIDs2 = temp;
            }
        }

        public void RemoveGroupIDFromEst1(int grpID)
        {
            // List.Remove takes out only the first occurrence, and an ID that is not present
            // leaves the list unchanged.
            var temp = GroupIDs1;
            temp.Remove(grpID);
            GroupIDs1 = temp;
        }

        public void RemoveGroupIDFromEst2(int grpID)
        {
            var temp = GroupIDs2;
            temp.Remove(grpID);
            GroupIDs2 = temp;
        }
        #endregion

        #region "Determine Which Type of Result"

        /// <summary>
        /// Decided only by list emptiness, so a result whose lists are both empty also falls
        /// through to Matched.
        /// </summary>
        public ComparisonType GetComparisonType()
        {
            if (GroupIDs1.Count == 0 && GroupIDs2.Count > 0)
                return ComparisonType.Added;

            if (GroupIDs1.Count > 0 && GroupIDs2.Count == 0)
                return ComparisonType.Removed;

            return ComparisonType.Matched;
        }
        #endregion

        #region Determine If This Result Has Any Differences
        /// <summary>
        /// This group, specifically.
        /// </summary>
        /// <returns></returns>
        public bool HasDifferences()
        {
            // Reading SubroomResults here creates it if it was never set, so this check never
            // meets a null subroom collection.
            return VarsDiffer || SubroomResults.HasDifferences() || ItemResults.HasDifferences();
        }
        #endregion

    }

    public class GroupingComparisonResults : List<GroupingComparisonResult>
    {
        #region "Determine If Everything Was A Match"
        /// <summary>
        /// An empty collection returns true; the loop visits every entry without stopping early,
        /// and any entry missing either side makes the result false.
        /// </summary>
        public bool IsAllMatched()
        {
            bool returnValue = true;
            foreach (var grpResult in this)
            {
                if (grpResult.GroupIDs1.Count == 0 || grpResult.GroupIDs2.Count == 0)
                    returnValue = false;
            }
            return returnValue;
        }
        #endregion

        #region Get Results If They Exist
        /// <summary>
        /// Determines whether the GroupingComparison object contains an estimate group ID
        /// for the first estimate used in comparison. Returns a bool value whether the ID exists or not.
        /// </summary>
        /// <param name="id">Est1 ID for GroupingComparison results</param>
        /// <param name="retResult">The results which correspond to this ID</param>
        /// <returns></returns>
        public bool GetByEst1ID(int id, out GroupingComparisonResult retResult)
        {
            // Returns the first result whose est1 list holds the ID; if the same ID appears in
            // several results, the later ones are never returned.
            foreach (GroupingComparisonResult result in this)
            {
                if (result.GroupIDs1.Contains(id))
                {
                    retResult = result;
                    return true;
                }
            }

            retResult = null;
            return false;
        }

        /// <summary>
        /// Determines whether the GroupingComparison object contains an estimate group ID
        /// for the second estimate used in comparison. Returns a bool value whether the ID exists or not.
        /// </summary>
        /// <param name="id">Est2 ID for GroupingComparison results</param>
        /// <param name="retResult">The results which correspond to this ID</param>
        /// <returns></returns>
        public bool GetByEst2ID(int id, out GroupingComparisonResult retResult)
        {
            foreach (GroupingComparisonResult result in this)
            {
                if (result.GroupIDs2.Contains(id))
                {
                    retResult = result;
                    return true;
                }
            }

            retResult = null;
            return false;
        }
        #endregion

        #region "Load Into a GroupingComparisonResult the Mapped QrDataDoc"
        /// <summary>
        /// Results come out in a fixed order: mapped rooms in source order, then all removed rooms,
        /// then all added rooms. Rooms with any other Type are skipped, and no items give an empty
        /// collection.
        /// </summary>
        public static GroupingComparisonResults LoadFromQrDataDoc(IQrDataDoc qrDataDoc)
        {
            GroupingComparisonResults result = new GroupingComparisonResults();
            IQrDataMappedInfoDoc mappedInfo = qrDataDoc.MappedInfo;

            if (mappedInfo.Items.Count > 0)
            {
                var removedRooms = new List<IQrDataMappedRoomDoc>();
                var addedRooms = new List<IQrDataMappedRoomDoc>();

                foreach (IQrDataMappedRoomDoc room in mappedInfo.Items)
                {

                    switch (room.Type)
                    {
                        case QRMappedType.Mapped:
                            // Each mapped room becomes one result holding its original ID on the
                            // est1 side and its current ID on the est2 side.
                            GroupingComparisonResult grpResult = CreateAndAddGroupingResult(room.OriginalID, room.CurrentID, result);
                            AddItems(room, grpResult);
                            break;
                        case QRMappedType.Removed:
                            removedRooms.Add(room);
                            break;
                        case QRMappedType.Added:
                            addedRooms.Add(room);
                            break;
                    }
                }
                foreach (IQrDataMappedRoomDoc room in removedRooms)
                {
                    // Passing 0 as the current ID leaves GroupIDs2 empty, so GetComparisonType
                    // reports this room as Removed; the added rooms below mirror this on the est1
                    // side.
                    GroupingComparisonResult grpResult = CreateAndAddGroupingResult(room.OriginalID, 0, result);
                    AddItems(room, grpResult);
                }
                foreach (IQrDataMappedRoomDoc room in addedRooms)
                {
                    GroupingComparisonResult grpResult = CreateAndAddGroupingResult(0, room.CurrentID, result);
                    AddItems(room, grpResult);
                }
            }
            return result;
        }
        private static GroupingComparisonResult CreateAndAddGroupingResult(int originalRoomID, int currentRoomID, GroupingComparisonResults grpResults)
        {
            GroupingComparisonResult result = new GroupingComparisonResult();
            // This zero check overlaps with the one inside AddGroupIDToEst1, which also drops
            // negative IDs.
            if (originalRoomID != 0)
            {
                result.AddGroupIDToEst1(originalRoomID);
            }
            if (currentRoomID != 0)
            {
                result.AddGroupIDToEst2(currentRoomID);
            }
            grpResults.Add(result);
            return result;
        }

        private static void AddItems(IQrDataMappedRoomDoc mappedRoom, GroupingComparisonResult grpResult)
        {
            // Items follow the same three-pass order as rooms: mapped items first, then removed,
            // then added, all appended to the one result.
            if (mappedRoom.Items.Count > 0)
            {
                List<IQrDataMappedItemDoc> removedItems = new List<IQrDataMappedItemDoc>();
                List<IQrDataMappedItemDoc> addedItems = new List<IQrDataMappedItemDoc>();
                foreach (IQrDataMappedItemDoc qrItem in mappedRoom.Items)
                {
                    switch (qrItem.Type)
                    {
                        case QRMappedType.Mapped:
                            int itemID1, itemID2;
                            string itemAction1, itemAction2;
                            SplitKey(qrItem.OriginalID, out itemID1, out itemAction1);
                            SplitKey(qrItem.CurrentID, out itemID2, out itemAction2);
                            // A mapped item keeps both sides, each with its own numeric ID and
                            // action suffix taken from its key.
                            grpResult.ItemResults.Add(new ItemComparisonResult { ItemID1 = itemID1, ItemID2 = itemID2, ItemAct1 = itemAction1, ItemAct2 = itemAction2 });
                            break;
                        case QRMappedType.Removed:
                            removedItems.Add(qrItem);
                            break;
                        case QRMappedType.Added:
                            addedItems.Add(qrItem);
                            break;
                    }
                }

                foreach (IQrDataMappedItemDoc item in removedItems)
                {
                    int itemID;
                    string itemAction;
                    SplitKey(item.OriginalID, out itemID, out itemAction);
                    // A removed item leaves ItemID2 at its default and sets ItemAct2 to an empty
                    // string; added items do the reverse, leaving ItemID1 unset and ItemAct1
                    // empty.
                    grpResult.ItemResults.Add(new ItemComparisonResult { ItemID1 = itemID, ItemAct1 = itemAction, ItemAct2 = string.Empty });
                }

                foreach (IQrDataMappedItemDoc item in addedItems)
                {
                    int itemID;
                    string itemAction;
                    SplitKey(item.CurrentID, out itemID, out itemAction);
                    grpResult.ItemResults.Add(new ItemComparisonResult { ItemID2 = itemID, ItemAct2 = itemAction, ItemAct1 = string.Empty });
                }
            }
        }

        /// <summary>
        /// Splits a key at its first non-digit: "123abc" gives id 123 and act "abc". A key that
        /// starts with a non-digit gives id 0 and act set to the whole key. An all-digit key gives
        /// id parsed from the whole key and act empty; an empty key gives id 0 and act empty.
        /// </summary>
        private static void SplitKey(string key, out int id, out string act)
        {
            // This parse settles the all-digit case, where the loop finds no non-digit and never
            // breaks; for mixed keys it fails, leaves id at 0, and the loop parses the digit
            // prefix instead.
            int.TryParse(key, out id);
            act = string.Empty;
            int keyLength = key.Length;
            for (int i = 0; i < keyLength; i++)
            {
                if (!char.IsDigit(key, i))
                {
                    // For a key that starts with a non-digit, i is 0, so the empty prefix fails to
                    // parse and id stays 0 while act takes the whole key.
                    int.TryParse(key.Substring(0, i), out id);
                    act = key.Substring(i);
                    break;
                }
            }
        }
        #endregion
    }
}
