/*
 * Keeps two in-memory maps between item IDs: which items each item replaces, and which items
 * replace each item. They are kept as mirrors of each other whenever replace lists are set, moved
 * or cleared. SetReplaces(linID, replaces) compares the new list with the stored one and adds or
 * removes the matching reverse entries. The three-argument overload first moves both maps'
 * entries, and every set that mentions the old ID, over to the new ID. Queries read the
 * replaced-by map and look up the first replacing item in the estimate to turn its availability
 * into a replaced-by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi
{
	public class QuickLookupLins
	{
		/// <summary>
		/// _replaces maps an item to the IDs it replaces, and _replacedBy is its inverse; stored
		/// sets are never changed in place but swapped for new ones.
		/// </summary>
		private Dictionary<int, ReadOnlySet<int>> _replaces = new Dictionary<int, ReadOnlySet<int>>();
		private Dictionary<int, ReadOnlySet<int>> _replacedBy = new Dictionary<int, ReadOnlySet<int>>();

		private EstDataBase _estData;

		private int _currentSessionID;

		public QuickLookupLins(EstDataBase estData)
		{
			_estData = estData;
		}

		public bool GetReplacedBy(int linID, out IReadOnlySet<int> replacedBy, out ItemReplacedByType availType)
		{
			// A missing or empty entry both count as not replaced.
			if (!TryGetValue(_replacedBy, linID, out replacedBy) || replacedBy.Count == 0)
			{
				availType = ItemReplacedByType.NotReplaced;
				return false;
			}

			IItemDoc replaceByItem;
			// Only the first replacing ID decides the type; if the estimate cannot find that item,
			// the result is false and NotReplaced.
			if (((IProjectDoc)_estData.Estimate).Get(replacedBy.First(), out replaceByItem))
			{ // The replaced by item type needs to be set to the opposite of the item that's replaced.
				availType = GetReciprocalReplaceType(replaceByItem.Availability);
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
			ItemReplacedByType availType;

			return GetReplacedBy(linID, out replacedBy, out availType) && availType.IsUpgradedItem();
		}

		public bool IsItemPermanentlyReplacedByAnotherInScenario(int linID)
		{
			IReadOnlySet<int> replacedBy;
			ItemReplacedByType availType;

			return GetReplacedBy(linID, out replacedBy, out availType) &&
				   availType == ItemReplacedByType.ItemReplacedByAnother;
		}

		/// <summary>
		/// Copies replaces and replaced by from old to new
		/// </summary>
		public void SetReplaces(int oldLinID, int linID, IReadOnlySet<int> replaces)
		{
			ReadOnlySet<int> replaced;

			// Both branches may run: an item that is replaced and also replaces others has both of
			// its entries moved to the new ID.
			if (_replacedBy.TryGetValue(oldLinID, out replaced))
			{
				// Copy replaced by and ID
				_replacedBy.Remove(oldLinID);
				_replacedBy.Add(linID, replaced);
				// Items that replace the old ID list it in their replaces sets, so those sets are
				// renamed to the new ID.
				ReplaceOldIdWithNewId(_replaces, oldLinID, linID);
			}
			if (_replaces.TryGetValue(oldLinID, out replaced))
			{
				// Copy replaces and ID
				_replaces.Remove(oldLinID);
				_replaces.Add(linID, replaced);
				ReplaceOldIdWithNewId(_replacedBy, oldLinID, linID);

				// Set the value of the updated replaced by item so we don't over-write any new replaces added in memory
				if (replaces.Count != 0 && _replaces.TryGetValue(linID, out replaced))
				{
					replaces = replaced;
				}
			}

			// Reconciles the stored set for the new ID with replaces and updates the reverse
			// entries to match.
			SetReplaces(linID, replaces);
		}

		private void ReplaceOldIdWithNewId(Dictionary<int, ReadOnlySet<int>> map, int oldLinID, int linID)
		{
			// Iterates over a copy because the renamed sets are written back into map while
			// looping.
			foreach (var pair in new Dictionary<int, ReadOnlySet<int>>(map))
			{
				if (pair.Value.Contains(oldLinID))
				{
					// Example: the set {5, 9} with old ID 5 and new ID 12 becomes {9, 12}.
					var newSet = pair.Value.Where(x => x != oldLinID).Concat(new[] { linID });
					map[pair.Key] = new ReadOnlySet<int>(newSet);
				}
			}
		}

		public void SetReplaces(int linID, IReadOnlySet<int> replaces)
		{
			// Null is treated as empty, so Remove uses this to clear everything linID replaces.
			replaces = replaces ?? new ReadOnlySet<int>();

			IEnumerable<int> addedReplaced;
			ReadOnlySet<int> replaced;
			if (_replaces.TryGetValue(linID, out replaced))
			{
				// Example: stored {1, 2} and new {2, 3} give removed [1] and added {3}, then a
				// stored set of {2, 3}; item 1 loses linID from its replaced-by set and item 3
				// gains it.
				var removedReplaced = replaced.Except(replaces).ToList();
				addedReplaced = replaces.Except(replaced);
				replaced = new ReadOnlySet<int>(replaced.Except(removedReplaced));

				foreach (var removed in removedReplaced)
				{
					RemoveFromReplacedBy(removed, linID);
				}
			}
			else
			{
				addedReplaced = replaces;
				replaced = new ReadOnlySet<int>();
				_replaces.Add(linID, replaced);
			}

			_replaces[linID] = new ReadOnlySet<int>(replaced.Union(addedReplaced));

			foreach (var add in addedReplaced)
			{
				AddToReplaceBy(add, linID);
			}

			// An empty list leaves no entry at all, so GetReplaces then reports not found.
			if (!replaces.Any())
			{
				_replaces.Remove(linID);
			}
		}

		private void AddToReplaceBy(int id, int replacedByID)
		{
			ReadOnlySet<int> replacedBy;

			if (!_replacedBy.TryGetValue(id, out replacedBy))
			{
				replacedBy = new ReadOnlySet<int>();
			}

			// Union keeps the set free of duplicates, so adding the same replacing ID twice has no
			// effect.
			_replacedBy[id] = new ReadOnlySet<int>(replacedBy.Union(new[] { replacedByID }));
		}

		private void RemoveFromReplacedBy(int id, int replacedByID)
		{
			ReadOnlySet<int> replacedBy;
			if (_replacedBy.TryGetValue(id, out replacedBy))
			{
				replacedBy = new ReadOnlySet<int>(replacedBy.Where(x => x != replacedByID));

				// Empty sets are dropped so that GetReplacedBy finds no entry for an item nothing
				// replaces.
				if (replacedBy.Any())
				{
					_replacedBy[id] = replacedBy;
				}
				else
				{
					_replacedBy.Remove(id);
				}
			}
		}

		public void Remove(int linID)
		{
			// Clears what linID replaces first, then detaches linID from each item that replaces
			// it.
			SetReplaces(linID, null);

			IReadOnlySet<int> drReplacedBy;
			ItemReplacedByType availType;

			if (GetReplacedBy(linID, out drReplacedBy, out availType))
			{
				foreach (var replacedByLinID in drReplacedBy)
				{
					IItemDoc li;
					IGroupingDoc gr;

					if (((IProjectDoc)_estData.Estimate).Get(replacedByLinID, out li, out gr))
					{
						// The document item's Replaces is rebuilt without linID, and the estimate
						// then adjusts that item's attached availability notes.
						li.Replaces = new ReadOnlySet<int>(li.Replaces.Where(x => x != linID));
						_estData.LIN_AdjustAttachedAvailabilityNotes(li, gr);
					}
				}
			}
		}

		/// <summary>
		/// Upgrade availabilities and "potentially replaces" map to their reciprocal replaced-by
		/// types; any other availability yields ItemReplacedByAnother.
		/// </summary>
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
			}

			return ItemReplacedByType.ItemReplacedByAnother;
		}

		/// <summary>
		/// Returns the current (last) session id present or zero if there is no session.
		/// </summary>
		public int GetCurrentSessionID()
		{
			// Zero means not yet looked up; with no sessions the value stays zero and the estimate
			// is read again on the next call.
			if (_currentSessionID == 0 && _estData != null)
			{
				var lastSession = _estData.Estimate.SessionStats.Items.LastOrDefault();
				if (lastSession != null)
				{
					_currentSessionID = lastSession.ID;
				}
			}
			return _currentSessionID;
		}

		/// <summary>
		/// Converts the concrete set type to the interface-typed out parameter the public methods
		/// return.
		/// </summary>
		private static bool TryGetValue(IDictionary<int, ReadOnlySet<int>> dict, int key, out IReadOnlySet<int> value)
		{
			ReadOnlySet<int> val;
			var result = dict.TryGetValue(key, out val);
			value = val;
			return result;
		}
	}
}
