/*
 * Keeps line-item replacement links in two inverse maps: _replaces maps an item to the items it
 * replaces, and _replacedBy maps an item to the items replacing it. SetReplaces, AddToReplaceBy
 * and RemoveFromReplacedBy keep the two maps consistent, and the oldLinID overload of SetReplaces
 * also renames an item's ID in both maps. The kind of replacement is derived from the availability
 * of the first replacing item in the estimate. Stored sets are never altered; each change stores a
 * new set, so a copy made by the copy constructor is not affected by later changes.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi
{
    public class QuickLookupLins
    {
        private EstDataBase _estData;
        private int _currentSessionID;
        private readonly Dictionary<int, ReadOnlySet<int>> _replaces = new Dictionary<int, ReadOnlySet<int>>();
        private readonly Dictionary<int, ReadOnlySet<int>> _replacedBy = new Dictionary<int, ReadOnlySet<int>>();

        public QuickLookupLins(EstDataBase estData)
        {
            _estData = estData;
        }

        public QuickLookupLins(QuickLookupLins peer)
        {
            _estData = peer._estData;
            _replaces = new Dictionary<int, ReadOnlySet<int>>(peer._replaces);
            _replacedBy = new Dictionary<int, ReadOnlySet<int>>(peer._replacedBy);
            _currentSessionID = peer._currentSessionID;
        }

        /// <summary>
        /// After Clear, _estData is null. GetReplacedBy then returns false before using it, because
        /// the maps are empty, and GetCurrentSessionID checks for null.
        /// </summary>
        internal void Clear()
        {
            _replaces.Clear();
            _replacedBy.Clear();
            _estData = null;
            _currentSessionID = 0;
        }

        public bool GetReplacedBy(int linID, out IReadOnlySet<int> replacedBy, out ItemReplacedByType availType)
        {
            // A missing or empty entry means not replaced.
            if (!TryGetValue(_replacedBy, linID, out replacedBy) || replacedBy.Count == 0)
            {
                availType = ItemReplacedByType.NotReplaced;
                return false;
            }
            IItemDoc itemDoc;
            // Only the first replacing item the set enumerates decides the type. If that item's
            // document is missing, the method returns false but replacedBy still holds the set.
            if (_estData.Estimate.Get(replacedBy.First(), out itemDoc))
            {
                availType = GetReciprocalReplaceType(itemDoc.Availability);
                return true;
            }
            availType = ItemReplacedByType.NotReplaced;
            return false;
        }

        public bool GetReplaces(int linID, out IReadOnlySet<int> replaces)
        {
            return TryGetValue(_replaces, linID, out replaces);
        }

        public bool IsUpgradedItem(int linID)
        {
            IReadOnlySet<int> replacedBy;
            ItemReplacedByType avalType;
            return GetReplacedBy(linID, out replacedBy, out avalType) && ItemDocExtensions.IsUpgradedItem(avalType);
        }

        public bool IsItemReplacedByAnother(int linID)
        {
            IReadOnlySet<int> replacedBy;
            ItemReplacedByType avalType;
            return GetReplacedBy(linID, out replacedBy, out avalType) && avalType != ItemReplacedByType.NotReplaced;
        }

        public bool IsItemPermanentlyReplacedByAnotherInScenario(int linID)
        {
            IReadOnlySet<int> replacedBy;
            ItemReplacedByType availType;
            return GetReplacedBy(linID, out replacedBy, out availType) && availType == ItemReplacedByType.ItemReplacedByAnother;
        }

        /// <summary>
        /// Moves both entries of an item from oldLinID to linID and rewrites every set that
        /// mentions oldLinID. Dictionary.Add throws if linID already has an entry in the map being
        /// moved into.
        /// </summary>
        public void SetReplaces(int oldLinID, int linID, IReadOnlySet<int> replaces)
        {
            ReadOnlySet<int> oldIDs;
            if (_replacedBy.TryGetValue(oldLinID, out oldIDs))
            {
                _replacedBy.Remove(oldLinID);
                _replacedBy.Add(linID, oldIDs);
                ReplaceOldIdWithNewId(_replaces, oldLinID, linID);
            }
            // An item that is replaced and also replaces others has both of its entries moved.
            if (_replaces.TryGetValue(oldLinID, out oldIDs))
            {
                _replaces.Remove(oldLinID);
                _replaces.Add(linID, oldIDs);
                ReplaceOldIdWithNewId(_replacedBy, oldLinID, linID);
                if (replaces.Count != 0 && _replaces.TryGetValue(linID, out oldIDs))
                {
                    replaces = oldIDs;
                }
            }
            SetReplaces(linID, replaces);
        }

        private void ReplaceOldIdWithNewId(Dictionary<int, ReadOnlySet<int>> map, int oldLinID, int linID)
        {
            // Iterates a copy because the renamed lists are written back into map.
            foreach (var replacePair in new Dictionary<int, ReadOnlySet<int>>(map))
            {
                if (replacePair.Value.Contains(oldLinID))
                {
                    // For example, map {5: {7, 9}} with old 7 and new 12 becomes {5: {9, 12}}.
                    var newReplaceIDs = replacePair.Value.Where(x => x != oldLinID).Concat(new[] { linID });
                    map[replacePair.Key] = new ReadOnlySet<int>(newReplaceIDs);
                }
            }
        }

        /// <summary>
        /// A null list is treated as empty. For example, with an old set {3, 4} and a new one {4,
        /// 5}, the ID 3 loses its link to linID, 5 gains one and {4, 5} is stored. An empty list
        /// deletes linID's entry after all links are removed.
        /// </summary>
        public void SetReplaces(int linID, IReadOnlySet<int>  replaces)
        {
            replaces = replaces ?? new ReadOnlySet<int>();
            IEnumerable<int> newIDs;
            ReadOnlySet<int> oldIDs;
            if (_replaces.TryGetValue(linID, out oldIDs))
            {
                var removedIDs = oldIDs.Except(replaces).ToList();
                newIDs = replaces.Except(oldIDs);

                oldIDs = new ReadOnlySet<int>(oldIDs.Except(removedIDs));

                foreach (var id in removedIDs)
                {
                    RemoveFromReplacedBy(id, linID);
                }
            }
            else
            {
                newIDs = replaces;
                oldIDs = new ReadOnlySet<int>();
                _replaces.Add(linID, oldIDs);
            }

            _replaces[linID] = new ReadOnlySet<int>(oldIDs.Union(newIDs));

            foreach (var id in newIDs)
            {
                AddToReplaceBy(id, linID);
            }

            if (!replaces.Any())
            {
                _replaces.Remove(linID);
            }
        }

        private void AddToReplaceBy(int id, int replacedByID)
        {
            ReadOnlySet<int> oldR;
            if (!_replacedBy.TryGetValue(id, out oldR))
            {
                oldR = new ReadOnlySet<int>();
            }
            // Union keeps the set free of duplicates when the same link is added twice.
            _replacedBy[id] = new ReadOnlySet<int>(oldR.Union(new[] { replacedByID }));
        }

        private void RemoveFromReplacedBy(int id, int replacedByID)
        {
            ReadOnlySet<int> oldR;
            if (_replacedBy.TryGetValue(id, out oldR))
            {
                oldR = new ReadOnlySet<int>(oldR.Where(x => x != replacedByID));
                // An emptied set is removed rather than stored.
                if (oldR.Any())
                {
                    _replacedBy[id] = oldR;
                }
                else
                {
                    _replacedBy.Remove(id);
                }
            }
        }

        /// <summary>
        /// Clears what linID replaces, then strips linID from each replacing item's Replaces and
        /// refreshes that item's availability notes. No cleanup happens when GetReplacedBy returns
        /// false.
        /// </summary>
        public void Remove(int linID)
        {
            SetReplaces(linID, null);

            IReadOnlySet<int> relations;
            ItemReplacedByType availType;
            if (GetReplacedBy(linID, out relations, out availType))
            {
                foreach (var id in relations)
                {
                    IItemDoc itemDoc;
                    IGroupingDoc groupDoc;
                    if (_estData.Estimate.Get(id, out itemDoc, out groupDoc))
                    {
                        itemDoc.Replaces = new ReadOnlySet<int>(itemDoc.Replaces.Where(x => x != linID));
                        _estData.LIN_AdjustAttachedAvailabilityNotes(itemDoc, groupDoc);
                    }
                }
            }
        }

        private static ItemReplacedByType GetReciprocalReplaceType(ItemAvailabilityType availability)
        {
            switch (availability)
            {
                case ItemAvailabilityType.Upgrade:
                    return ItemReplacedByType.UpgradedDoNotUseForSettlement;
                case ItemAvailabilityType.UpgradePwiWithAssociations:
                    return ItemReplacedByType.UpgradedUseForSettlement;
                case ItemAvailabilityType.ItemPotentiallyReplacesAnother:
                    return ItemReplacedByType.ItemPotentiallyReplacedByAnother;
                // Any other availability, including values added later, counts as a permanent
                // replacement.
                default:
                    return ItemReplacedByType.ItemReplacedByAnother;
            }
        }

        public int GetCurrentSessionID()
        {
            // Zero means not yet known. It stays zero, and is looked up again on the next call,
            // while there are no sessions or _estData is null.
            if (_currentSessionID == 0 && _estData != null)
            {
                var latestSession = _estData.Estimate.SessionStats.Items.LastOrDefault();
                if (latestSession != null)
                {
                    _currentSessionID = latestSession.ID;
                }
            }
            return _currentSessionID;
        }

        /// <summary>
        /// This adapter is needed because an out parameter of type ReadOnlySet&lt;int&gt; cannot be
        /// passed where IReadOnlySet&lt;int&gt; is expected.
        /// </summary>
        static bool TryGetValue(IDictionary<int, ReadOnlySet<int>> dict, int key, out IReadOnlySet<int> value)
        {
            ReadOnlySet<int> result;
            var isTrue = dict.TryGetValue(key, out result);
            value = result;
            return isTrue;
        }


    }
}
