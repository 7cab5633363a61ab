/*
 * Builds a tree of groups, each holding a list of transfer items and a list of child groups. The
 * constructors chain down to the one-argument constructor, which creates the lock and empty lists.
 * Items come from an ItemsDoc cursor: backups and attached notes are dropped, and the rest are
 * turned into transfer items by _itemEntryOps. AddSubgroups links a child to its parent through a
 * weak reference, and the path and sibling methods walk those links upward. A lock guards the
 * subgroup list in four methods, but the item list has no lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;

namespace Shared.Data
{
	public class ItemsGroup
	{
		/// <summary>
		/// Set only by AddSubgroups. Being weak, it does not keep the parent alive, so read it
		/// through GetParent, which returns null when the link is unset or the parent has been
		/// collected.
		/// </summary>
		public WeakReference<ItemsGroup> Parent;
		private List<ITransferItemDoc> _items;
		/// <summary>
		/// Taken in Clear, AddSubgroups, GetSubGroupAt and FindGroupIndex; SubGroups,
		/// GetNextSibling and GetPreviousSibling read the list without it.
		/// </summary>
		private ReaderWriterLockSlim _subGroupsLock;
		private List<ItemsGroup> _subGroups;
		protected IXm8ItemEntryOperations _itemEntryOps;

		public int GroupId { get; set; }
		public int GroupFullId { get; set; }
		public string GroupName { get; set; }
		private string _parentPath = string.Empty;

        /// <summary>
        /// Computed with a minimum depth of -1, so every ancestor up to the root group (GroupId 1)
        /// is included. It is cached once non-empty and is not reset if Parent changes later.
        /// </summary>
        public string ParentPath
        {
            get
            {
                if (string.IsNullOrEmpty(_parentPath))
                {
                    _parentPath = GetParentPath(-1);
                }

                return _parentPath;
            }
        }

        /// <summary>
        /// Walks up from the parent, putting each name in front. It stops at a missing parent, at
        /// depth &lt;= minimumParentDepth, or at GroupId 1. Example: parents C (depth 4), then B
        /// (3), then A (2), with a minimum of 2, give "B - C".
        /// </summary>
        public string GetParentPath(int minimumParentDepth = 2)
        {
            var currentGroup = GetParent();
			var parentPath = string.Empty;
            while (currentGroup != null &&
                   currentGroup.Depth > minimumParentDepth &&     // do not append parent paths for level or below.
                   currentGroup.GroupId != 1)                    // stop when reached root folder
            {
				parentPath = string.IsNullOrEmpty(parentPath) ? currentGroup.GroupName : string.Format("{0} - {1}", currentGroup.GroupName, parentPath);
                currentGroup = currentGroup.GetParent();
            }

            return parentPath;
        }

		/// <summary>
		/// A group at or above the minimum depth gets its full path, because the call is repeated
		/// with -1.
		/// </summary>
		public string GetGroupNameWithPath(int minimumParentDepth = 2)
		{
			if (Depth <= minimumParentDepth)
			{
				return GetGroupNameWithPath(-1);
			}

			var parentPath = GetParentPath(minimumParentDepth);
			if (!string.IsNullOrEmpty(parentPath))
				return $"{parentPath} - {GroupName}";

			return GroupName;
		}

        public string ParentLevelGroupCode { get; set; }
		public string Code { get; set; }
		public int Depth { get; set; }

		/// <summary>
		/// These flags and Elevation are looked up through _itemEntryOps on every read; nothing is
		/// stored.
		/// </summary>
		public bool IsLevel { get { return _itemEntryOps.IsSketchLevel(GroupId); } }
		public bool IsMainLevel { get { return IsLevel && Code == "MAIN_LEVEL"; } }
		public double? Elevation { get { return _itemEntryOps.GetLevelElevation(Code); } }
		public bool IsRoof { get { return _itemEntryOps.IsRoof(GroupId, false); } }
        public bool IsRoom { get { return _itemEntryOps.IsRoom(GroupId, false); } }
		public bool IsStairs { get { return _itemEntryOps.IsStairs(GroupId, false); } }

		public int NumberOfItems { get { return _items == null ? 0 : _items.Count; } }
		public int NumberOfSubGroups { get { return _subGroups.Count; } }
		public IEnumerable<ITransferItemDoc> ItemsList { get { return _items; } }

		/// <summary>
		/// Uses the cached ParentPath with every ancestor, unlike GetGroupNameWithPath, which trims
		/// shallow levels.
		/// </summary>
		public string GroupNameWithPath { get { return string.IsNullOrWhiteSpace(ParentPath) ? GroupName : string.Format("{0} - {1}", ParentPath, GroupName); } }

		public bool IsFolder { get; set; }

		public List<ItemsGroup> SubGroups { get { return _subGroups; } }

		public GroupingDoc GroupingDoc { get; set; }


		public ItemsGroup(IXm8ItemEntryOperations itemEntryOps, ItemsDoc items, List<ItemsGroup> subgroups)
			: this(itemEntryOps, subgroups)
		{
			// A null ItemsDoc keeps the empty list made by the base constructor.
			if (items != null)
			{
				var itemDocs = GetTransferItemDocs(items);
				_items = itemDocs.ToList();
			}
		}

		public ItemsGroup(IXm8ItemEntryOperations itemEntryOps, List<ITransferItemDoc> items, List<ItemsGroup> subgroups)
			: this(itemEntryOps, subgroups)
		{
			if (items != null)
			{
				_items = items;
			}
		}
		
		/// <summary>
		/// This does not set Parent on the given subgroups; only AddSubgroups does. After sorting,
		/// _subGroups is a new list, so later adds do not change the caller's list.
		/// </summary>
		public ItemsGroup(IXm8ItemEntryOperations itemEntryOps, List<ItemsGroup> subgroups) 
			: this(itemEntryOps)
		{
			_subGroups = subgroups;
			SortLevelsByElevation();
		}

		public ItemsGroup(IXm8ItemEntryOperations itemEntryOps)
		{
			_itemEntryOps = itemEntryOps;
			_subGroupsLock = new ReaderWriterLockSlim();
			_subGroups = new List<ItemsGroup>();
			_items = new List<ITransferItemDoc>();
		}

		/// <summary>
		/// Sums only this group's own items. Prices are rounded to the current UI culture's
		/// currency digits (for example 2). Subgroups are left out; GetTotalPriceForGroup uses a
		/// visitor instead.
		/// </summary>
		public double GetGroupPrice()
		{
			var culture = CultureInfo.CurrentUICulture;
			var cDigits = culture.NumberFormat.CurrencyDecimalDigits;
			double totalPrice = 0.0;
			foreach (var item in _items)
			{
				totalPrice += item.GetExtendedPrice(item.Act, item.Qty, cDigits);
			}
			return totalPrice;
		}

		public void Clear()
		{
			_subGroupsLock.EnterWriteLock();
			_subGroups.Clear();
			_subGroupsLock.ExitWriteLock();
			_items?.Clear();
		}

		public void AddSubgroups(ItemsGroup groups)
		{
			_subGroupsLock.EnterWriteLock();
			// The parent link is set while the lock is held, before the child becomes visible in
			// the list.
			groups.Parent = new WeakReference<ItemsGroup>(this);
			_subGroups.Add(groups);
			_subGroupsLock.ExitWriteLock();
		}

		/// <summary>
		/// returns item at itemIndex
		/// </summary>
		/// <param name="itemIndex">the item index to retrieve</param>
		/// <returns>ITransferItemDoc item</returns>
		public ITransferItemDoc GetItemAt(int itemIndex)
		{
			return _items[itemIndex];
		}

		/// <summary>
		/// Removes the item in the 'fromIndex' position from the items list.
		/// </summary>
		/// <param name="fromIndex"></param>
		public void RemoveItemAt(int fromIndex)
		{
			_items.RemoveAt(fromIndex);
		}

		/// <summary>
		/// Inserts a transfer item at the specified index in the items list. 
		/// </summary>
		/// <param name="toIndex">index to insert item at.</param>
		/// <param name="item">The transfer item being inserted.</param>
		public void InsertItem(int toIndex, TransferItemDoc item)
		{
			_items.Insert(toIndex, item);
		}

		/// <summary>
		/// Gets the ItemsGroup in the Subgroups list of this group.
		/// </summary>
		/// <param name="groupIndex">Index of the group to get.</param>
		/// <returns>The ItemsGroup at the index.</returns>
		public ItemsGroup GetSubGroupAt(int groupIndex)
		{
			// An index out of range returns null instead of throwing, unlike GetItemAt.
			ItemsGroup group = null;
			_subGroupsLock.EnterReadLock();
			if (groupIndex >= 0 && groupIndex < _subGroups.Count)
			{
				group = _subGroups[groupIndex];
			}
			_subGroupsLock.ExitReadLock();
			return group;
		}

		public double GetTotalPriceForGroup()
		{
			var priceVisitor = new Visitor.TotalGroupPriceVisitor();
			return priceVisitor.Visit(this);
		}

		public int FindItemIndex(int refId)
		{
			return _items.FindIndex(item => item.RefItemID == refId);
		}

		/// <summary>
		/// The counter starts at -1 and goes up before each test, so it stops on the index of the
		/// first subgroup that holds refID. If none holds it, the loop ends on the last index, and
		/// the check below resets it to -1. Example: three groups with the item in the second gives
		/// 1.
		/// </summary>
		public int FindGroupIndex(int refID)
		{
			var result = -1;
			_subGroupsLock.EnterReadLock();

			foreach (var grp in _subGroups)
			{
				result += 1;
				if (grp.FindItemIndex(refID) != -1)
					break;
			}

			if (result != -1 && _subGroups[result].FindItemIndex(refID) == -1)
			{
				result = -1;
			}

			_subGroupsLock.ExitReadLock();
			return result;
		}
		
		/// <summary>
		/// Replaces the whole item list. A null argument keeps the current items.
		/// </summary>
		public void UpdateItems(ItemsDoc items)
		{
			if (items != null)
			{
				var itemDocs = GetTransferItemDocs(items);
				_items = itemDocs.ToList();
			}
		}

		public ItemsGroup GetParent()
		{
			return Parent != null && Parent.TryGetTarget(out ItemsGroup group) ? group : null;
		}

		/// <summary>
		/// Skips up to and including the first sibling with this GroupId, then returns the next
		/// sibling that passes isValidSibling. It returns null if no sibling passes.
		/// </summary>
		public ItemsGroup GetNextSibling(Predicate<ItemsGroup> isValidSibling = null)
		{
			var parent = GetParent();
			if (parent == null)
			{
				return null;
			}

			return parent.SubGroups
				.SkipWhile(sibling => sibling.GroupId != GroupId)
				.Skip(1)
				.FirstOrDefault(sibling => isValidSibling == null || isValidSibling(sibling));
		}

		public ItemsGroup GetPreviousSibling(Predicate<ItemsGroup> isValidSibling = null)
		{
			var parent = GetParent();
			if (parent == null)
			{
				return null;
			}

			return parent.SubGroups
				.TakeWhile(sibling => sibling.GroupId != GroupId)
				.LastOrDefault(sibling => isValidSibling == null || isValidSibling(sibling));
		}

		/// <summary>
		/// A lazy iterator over the GetFirst/GetNext cursor. Both callers materialize it at once
		/// with ToList.
		/// </summary>
		private IEnumerable<ITransferItemDoc> GetTransferItemDocs(ItemsDoc items)
		{
			ItemDoc item;
			if (items.GetFirst(out item))
			{
				do
				{
					var doc = GetTransferItemFromItem(item);
					if (doc != null)
							yield return doc;
				} while (items.GetNext(ref item));
			}
		}

		private TransferItemDoc GetTransferItemFromItem(ItemDoc item)
		{
			if (ItemShouldBeShownInList(item))
			{
				return _itemEntryOps.CreateTransferItemFromLinObj(item);
			}
			return null;
		}

		private static bool ItemIsAttachedNote(ItemDoc item)
		{
			// attached notes are ignored in the estimate list
			return item.Type == ItemDocType.Note && item.Attached;
		}

		/// <summary>
		/// MiscBackup items and notes that are attached are not shown; every other item is.
		/// </summary>
		private static bool ItemShouldBeShownInList(ItemDoc item)
		{
			// Note: Attached notes are ignored in the estimate list
			return item.Type != ItemDocType.MiscBackup && !ItemIsAttachedNote(item);
		}

		

		/// <summary>
		/// Sort subgroups in Z order (elevation). Groups without elevation go at the end.
		/// </summary>
		private void SortLevelsByElevation()
		{
			// Missing elevations map to double.MinValue, so they sort last. OrderByDescending is
			// stable, so groups with equal elevation keep their order.
			_subGroups = _subGroups.OrderByDescending(g => g.Elevation ?? double.MinValue).ToList();		// Descending order for levels
		}
	}
}
