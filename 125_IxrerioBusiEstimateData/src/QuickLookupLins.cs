using Core.Sys;
using Ixrerio.Data.ProjDoc;
using System.Collections.Generic;
using Core.Data.Estimation;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// Reciprocal replace and replaced-by links between line items, keyed by line ID.
	/// </summary>
	public class QuickLookupLins
	{
		private EstData _estData;
		/// <summary>
		/// Line ID to the IDs it replaces; _replacedBy holds the reverse direction.
		/// </summary>
		Dictionary<int, IDRefList> _replaces = new Dictionary<int, IDRefList>();
		Dictionary<int, IDRefList> _replacedBy = new Dictionary<int, IDRefList>();
		int _currentSessionID;

		public QuickLookupLins(EstData estData)
		{
			_estData = estData;
		}

		public QuickLookupLins(QuickLookupLins peer)
		{
			_estData = peer._estData;
			// Only the dictionaries are copied; the IDRefList values are shared with the peer.
			_replaces = new Dictionary<int, IDRefList>(peer._replaces);
			_replacedBy = new Dictionary<int, IDRefList>(peer._replacedBy);
			_currentSessionID = peer._currentSessionID;
		}

		internal void Clear()
		{
			_replaces.Clear();
			_replacedBy.Clear();
			// After Clear the estimate data is null, so GetReplacedBy on a line that has links
			// will throw until it is reset.
			_estData = null;
			_currentSessionID = 0;
		}

		public bool GetReplacedBy(int linID, [CanBeNull] out IDRefList replacedBy, out ItemReplacedByType availType)
		{
			// An empty list counts as not replaced.
			if (!_replacedBy.TryGetValue(linID, out replacedBy) || replacedBy.Count == 0)
			{
				availType = ItemReplacedByType.NotReplaced;
				return false;
			}

			ItemDoc itemDoc;
			// The type comes from the first replacing item's availability only; if it cannot be
			// loaded the line is reported as not replaced.
			if (_estData.Get(replacedBy[0], out itemDoc))
			{
				availType = GetReciprocalReplaceType(itemDoc.Availability);
				return true;
			}

			availType = ItemReplacedByType.NotReplaced;
			return false;
		}

		public bool GetReplaces(int linID, [CanBeNull] out IDRefList replaces)
		{
			return _replaces.TryGetValue(linID, out replaces);
		}

		public bool IsUpgradedItem(int linID)
		{
			IDRefList unused;
			ItemReplacedByType availType;
			return GetReplacedBy(linID, out unused, out availType) && ItemDoc.IsUpgradedItem(availType);
		}

		public bool IsItemReplacedByAnother(int linID)
		{
			IDRefList unused;
			ItemReplacedByType availType;
			return GetReplacedBy(linID, out unused, out availType) && availType != ItemReplacedByType.NotReplaced;
		}

		public bool IsItemPermanentlyReplacedByAnotherInScenario(int linID)
		{
			IDRefList unused;
			ItemReplacedByType availType;
			return GetReplacedBy(linID, out unused, out availType) && availType == ItemReplacedByType.ItemReplacedByAnother;
		}

		/// <summary>
		/// Have some other item replace the item with the specified line key. [1532]
		/// </summary>
		/// <param name="replaces">
		/// If not null, then this is the new replaces list for the denoted line item.
		/// If null, then the others in "replaces" have been marked as replaced by the specified item;
		/// but we need to also include the specified item in our local replaces list.
		/// </param>
		public void SetReplaces(int oldLinID, int linID, [CanBeNull] IDRefList replaces, ItemAvailabilityType availTypeOfOrigItem, bool throughInitialization)
		{
			IDRefList intoReplaces;
			// When a line's ID changes, its entry moves to the new key in each map that holds it,
			// and the other map's lists are renamed to match. A line in both maps has both sides
			// renamed.
			if (_replacedBy.TryGetValue(oldLinID, out intoReplaces))
			{
				_replacedBy.Remove(oldLinID);
				_replacedBy.Add(linID, intoReplaces);

				// Update the other items: replace their old "oldLinID" with the new "linID" in the Replaces list.
				foreach (var otherItem in _replaces)
					if (otherItem.Value.Contains(oldLinID))
					{
						otherItem.Value.Remove(oldLinID);
						otherItem.Value.Add(linID);
					}
			}
			if (_replaces.TryGetValue(oldLinID, out intoReplaces))
			{
				_replaces.Remove(oldLinID);
				_replaces.Add(linID, intoReplaces);

				// Update the other items: replace their old "oldLinID" with the new "linID" in the ReplacedBy list.
				foreach (var otherItem in _replacedBy)
					if (otherItem.Value.Contains(oldLinID))
					{
						otherItem.Value.Remove(oldLinID);
						otherItem.Value.Add(linID);
					}

				// A non-empty list passed in is swapped for the moved list, so the call below sees
				// no additions or removals.
				if (replaces != null && replaces.Count > 0)
					if (_replaces.TryGetValue(linID, out intoReplaces))
						replaces = intoReplaces; // switch to using the latter item's list
			}

			SetReplaces(linID, replaces, availTypeOfOrigItem, throughInitialization);
		}

		/// <summary>
		/// Have some other item replace the item with the specified line key in our internal list
		/// of replaced-by items.  Note: this is not indicative of how items replace lines; rather it is their reciprocal relation. [1532]
		/// </summary>
		/// <param name="replaces">
		/// If not null, then this is the new replaces list for the denoted line item;
		/// If null, then the others in "replaces" have been marked as replaced by the specified item;
		/// but we also need to also include the specified item in our local replaces list.
		/// </param>
		public void SetReplaces(int linID, [CanBeNull] IDRefList replaces, ItemAvailabilityType availTypeOfOrigItem, bool throughInitialization)
		{
			IDRefList moreIDs;
			IDRefList existing;
			// Only the difference is applied: IDs dropped from the list lose their reverse link,
			// new ones gain it.
			if (_replaces.TryGetValue(linID, out existing))
			{
				IDRefList removable = IDRefList.InFirstNotInSecond(existing, replaces);
				moreIDs = IDRefList.InFirstNotInSecond(replaces, existing);
				foreach (int id in removable)
				{
					existing.Remove(id);
					RemoveFromReplacedBy(id, linID, availTypeOfOrigItem, throughInitialization);
				}
			}
			else
			{
				// With no existing entry every given ID is new; a null list adds nothing.
				moreIDs = replaces;
				existing = new IDRefList();
				_replaces.Add(linID, existing);
			}

			if (moreIDs != null)
				foreach (int id in moreIDs)
				{
					existing.Add(id);
					AddToReplaceBy(id, linID, availTypeOfOrigItem, throughInitialization);
				}

			// A null or empty list removes the entry, so no line keeps an empty replaces list.
			if (replaces == null || replaces.Count == 0)
				_replaces.Remove(linID);
		}

		/// <summary>
		/// Add the specified item to our list of items that we replace. [1532]
		/// </summary>
		private void AddToReplaceBy(int id, int replacedByID, ItemAvailabilityType availTypeOfOrigItem, bool throughInitialization)
		{
			IDRefList list;
			if (!_replacedBy.TryGetValue(id, out list))
			{
				list = new IDRefList();
				_replacedBy.Add(id, list);
			}

			list.Add(replacedByID);
			SetReplacedByListForLineItem(id, list, availTypeOfOrigItem, throughInitialization);
		}

		/// <summary>
		/// Remove the specified item from our list of items that we replace. [1532]
		/// 
		/// This is not normally called.
		/// The only way to normally unmark a line as being replaced is to unmark
		/// its counterpart, which calls ResourceDef.SetReplaces() where 
		/// the given replaces list no longer contains the specified line.
		/// 
		/// Note that we cannot remove the historical calculation of prior lines.
		/// </summary>
		private void RemoveFromReplacedBy(int id, int replacedByID, ItemAvailabilityType availTypeOfOrigItem, bool throughInitialization)
		{
			IDRefList list;
			if (_replacedBy.TryGetValue(id, out list))
			{
				list.Remove(replacedByID); // this is actually the counterpart linKey
				// An emptied list is dropped from the map so lookups treat the line as not
				// replaced.
				if (list.Count == 0)
					_replacedBy.Remove(id);

				SetReplacedByListForLineItem(id, list, availTypeOfOrigItem, throughInitialization);
			}
		}

		private void SetReplacedByListForLineItem(int linID, IDRefList replacedBy, ItemAvailabilityType availTypeOfOrigItem, bool throughInitialization)
		{
		}

		/// <summary>
		/// Removes links between the specified linID and other line items
		/// involving keeping track of their replacedBy status.
		/// </summary>
		public void Remove(int linID)
		{
			// Clears this line's own replaces links first, then strips the line from each
			// counterpart's stored Replaces list.
			SetReplaces(linID, null, ItemAvailabilityType.Standard, false);
			IDRefList replacedBy;
			ItemReplacedByType availType;
			if (GetReplacedBy(linID, out replacedBy, out availType))
			{
				foreach (int counterID in replacedBy)
				{
					ItemDoc counterpart;
					if (_estData.Get(counterID, out counterpart))
					{
						IDRefList replaces = counterpart.Replaces;
						// The list is written back through the property so the counterpart records
						// the change.
						replaces.Remove(linID);
						counterpart.Replaces = replaces;
						_estData.LIN_AdjustAttachedAvailabilityNotes(counterpart);
					}
				}
			}
		}

		/// <summary>
		/// Maps the availability of the replacing item to how the replaced line is affected;
		/// anything unlisted counts as permanent.
		/// </summary>
		private static ItemReplacedByType GetReciprocalReplaceType(ItemAvailabilityType availability)
		{
			switch (availability)
			{
				case ItemAvailabilityType.Upgrade: return ItemReplacedByType.UpgradedDoNotUseForSettlement;
				case ItemAvailabilityType.UpgradePwiWithAssociations: return ItemReplacedByType.UpgradedUseForSettlement;
				case ItemAvailabilityType.ItemPotentiallyReplacesAnother: return ItemReplacedByType.ItemPotentiallyReplacedByAnother;
				default: return ItemReplacedByType.ItemReplacedByAnother;
			}
		}

		public int GetCurrentSessionID()
		{
			// Zero means not yet looked up; the first found session ID is cached and reused.
			if (_currentSessionID == 0 && _estData != null)
			{
				// Get the current session ID.
				SessionDoc s;
				if (_estData.SessionStats.GetLast(out s))
					if (s != null)
						_currentSessionID = s.ID;
			}
			return _currentSessionID;
		}
	}
}
