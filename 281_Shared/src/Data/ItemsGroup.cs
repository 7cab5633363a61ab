/*
 * Each ItemsGroup is one node of a group tree, holding a list of transfer items and a list of
 * child groups. A child finds its parent through a weak reference, which is how path names and
 * sibling lookups walk the tree. Level, roof, room, stairs and elevation answers come from the
 * injected ISketchOperations, using GroupId or Code. Items built from an ItemsDoc are converted by
 * IXm8ItemEntryOperations, leaving out images and attached notes. Clear, AddSubgroups,
 * GetSubGroupAt and FindGroupIndex take the reader-writer lock around the child list, while the
 * item list methods and the SubGroups property do not.
 */
using Core.Data;
using Core.Sys.XactDocs;
using Shared.Data.Visitor;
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
    /// <summary>
    /// Represents a node in the XactClaim Groups Tree.
    /// </summary>
    public class ItemsGroup
    {
        /// <summary>
        /// Only AddSubgroups assigns this here; children passed to a constructor keep whatever
        /// Parent they already had. Being weak, it does not keep the parent alive, so GetParent can
        /// return null.
        /// </summary>
        public WeakReference<ItemsGroup> Parent;
        /// <summary>
        /// Guards _subGroups in the locking methods only; callers enumerating SubGroups directly
        /// bypass it.
        /// </summary>
        private readonly ReaderWriterLockSlim _subGroupsLock;
        private readonly IXm8ItemEntryOperations _itemEntryOps;
        private readonly ISketchOperations _sketchOperations;
        /// <summary>
        /// Starts as an empty list, and a constructor or UpdateItems can later replace the whole
        /// list.
        /// </summary>
        private List<ITransferItemDoc> _items;
        private List<ItemsGroup> _subGroups;

        public int GroupId { get; set; }
        public int LevelId { get; set; }
        public int GroupFullId { get; set; }
        public string GroupName { get; set; }
        public bool IsRootOfWorkingTree { get; set; }
        public bool IsRoot => GroupId == 1;
        public string ParentLevelGroupCode { get; set; }
        public string Code { get; set; }
        public int Depth { get; set; }

        public bool IsLevel => _sketchOperations.IsSketchLevel(GroupId);
        public bool IsSketchDoc => SubGroups.Any(g => g.IsLevel);
        /// <summary>
        /// Needs both the sketch level check and the exact code string, so a non-level group with
        /// that code is not a main level.
        /// </summary>
        public bool IsMainLevel => IsLevel && Code == "MAIN_LEVEL";
        public double? Elevation => _sketchOperations.GetLevelElevation(Code);

        public bool IsRoof => _sketchOperations.IsRoof(GroupId);
        public bool IsRoom => _sketchOperations.IsRoom(GroupId);
        public bool IsStairs => _sketchOperations.IsStairs(GroupId);

        public int NumberOfItems => (_items != null) ? _items.Count : 0;
        public int NumberOfSubGroups => _subGroups.Count;
        public IEnumerable<ITransferItemDoc> ItemsList => _items;
        /// <summary>
        /// A minimum depth of 1 means ancestors down to depth 1 are included in the joined name.
        /// </summary>
        public string GroupNameWithPath => GetGroupNameWithPath(1);

        public bool IsFolder { get; set; }
        public List<ItemsGroup> SubGroups => _subGroups;
        public GroupingDoc GroupingDoc { get; set; }

        public bool IsAtMaximumDepth => Depth == 5;

        /// <summary>
        /// The chained constructor runs first, so children are already sorted. The empty default
        /// item list is replaced only when items is non-null.
        /// </summary>
        public ItemsGroup(IXm8ItemEntryOperations itemEntryOps, ISketchOperations sketchOperations, ItemsDoc items, List<ItemsGroup> subgroups) : this(itemEntryOps, sketchOperations, subgroups)
        {
            if (items != null)
            {
                IEnumerable<ITransferItemDoc> transferItems = GetTransferItemDocs(items);
                _items = transferItems.ToList();
            }
        }

        /// <summary>
        /// The caller's list itself is stored, so InsertItem and RemoveItemAt also change the list
        /// the caller holds.
        /// </summary>
        public ItemsGroup(IXm8ItemEntryOperations itemEntryOps, ISketchOperations sketchOperations, List<ITransferItemDoc> items, List<ItemsGroup> subgroups) : this(itemEntryOps, sketchOperations, subgroups)
        {
            if (items != null)
            {
                _items = items;
            }
        }

        /// <summary>
        /// The sort builds a new list through ToList, so later changes to the caller's list are not
        /// seen here. A null subgroups argument makes the LINQ sort throw.
        /// </summary>
        public ItemsGroup(IXm8ItemEntryOperations itemEntryOps, ISketchOperations sketchOperations, List<ItemsGroup> subgroups) : this(itemEntryOps, sketchOperations)
        {
            _subGroups = subgroups;
            SortLevelsByElevation();
        }

        public ItemsGroup(IXm8ItemEntryOperations itemEntryOps, ISketchOperations sketchOperations)
        {
            _itemEntryOps = itemEntryOps;
            _sketchOperations = sketchOperations;
            _subGroupsLock = new ReaderWriterLockSlim();
            _subGroups = new List<ItemsGroup>();
            _items = new List<ITransferItemDoc>();
        }

        /// <summary>
        /// Example: a node "C" at depth 3, under "B" at depth 2, under "A" at depth 1. With a
        /// minimum of 1 this gives "A - B - C", and with a minimum of 2 it gives "B - C". A node at
        /// or above the minimum depth returns only its own name. The walk also stops at a parent
        /// whose weak reference has been collected.
        /// </summary>
        public string GetGroupNameWithPath(int minimumParentDepth)
        {
            if (Depth <= minimumParentDepth)
            {
                return GroupName;
            }

            ItemsGroup parent = GetParent();
            string parentNameWithPath = GroupName;
            while (parent != null && parent.Depth >= minimumParentDepth)
            {
                parentNameWithPath = $"{parent.GroupName} - {parentNameWithPath}";
                parent = parent.GetParent();
            }
            return parentNameWithPath;
        }

        /// <summary>
        /// Only this node's own items are summed, each rounded by GetExtendedPrice to the current
        /// UI culture's currency decimal digits; GetTotalPriceForGroup hands the node to
        /// TotalGroupPriceVisitor instead.
        /// </summary>
        public double GetGroupPrice()
        {
            int currencyDecimalDigits = CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalDigits;
            double sumExtPrice = 0;

            foreach (ITransferItemDoc item in _items)
            {
                sumExtPrice += item.GetExtendedPrice(item.Act, item.Qty, currencyDecimalDigits);
            }

            return sumExtPrice;
        }

        /// <summary>
        /// Only the child list is cleared under the write lock; the items are cleared outside it.
        /// </summary>
        public void Clear()
        {
            _subGroupsLock.EnterWriteLock();
            _subGroups.Clear();
            _subGroupsLock.ExitWriteLock();
            _items?.Clear();
        }

        /// <summary>
        /// The child is appended at the end without re-sorting, so the elevation order from
        /// construction holds only for the initial children.
        /// </summary>
        public void AddSubgroups(ItemsGroup groups)
        {
            _subGroupsLock.EnterWriteLock();
            groups.Parent = new WeakReference<ItemsGroup>(this);
            _subGroups.Add(groups);
            _subGroupsLock.ExitWriteLock();
        }

        /// <summary>
        /// No bounds check; an index outside the item list makes the List throw.
        /// </summary>
        public ITransferItemDoc GetItemAt(int itemIndex)
        {
            return _items[itemIndex];
        }

        public void RemoveItemAt(int fromIndex)
        {
            _items.RemoveAt(fromIndex);
        }

        public void InsertItem(int toIndex, TransferItemDoc item)
        {
            _items.Insert(toIndex, item);
        }

        /// <summary>
        /// Returns null for an out-of-range index instead of throwing, and reads the child list
        /// under the read lock.
        /// </summary>
        public ItemsGroup GetSubGroupAt(int groupIndex)
        {
            ItemsGroup groupDoc = null;
            _subGroupsLock.EnterReadLock();
            if (groupIndex >= 0 && groupIndex < _subGroups.Count)
            {
                groupDoc = _subGroups[groupIndex];
            }

            _subGroupsLock.ExitReadLock();
            return groupDoc;
        }

        public double GetTotalPriceForGroup()
        {
            TotalGroupPriceVisitor totalGroupPriceVisitor = new TotalGroupPriceVisitor();
            return totalGroupPriceVisitor.Visit(this);
        }

        /// <summary>
        /// Returns the position of the first item with this RefItemID, or -1 when none matches.
        /// </summary>
        public int FindItemIndex(int refId)
        {
            return _items.FindIndex(item => item.RefItemID == refId);
        }

        /// <summary>
        /// Returns the index of the first child that holds an item with this reference id,
        /// searching only one level down.
        /// </summary>
        public int FindGroupIndex(int refID)
        {
            int groupIndex = -1;
            _subGroupsLock.EnterReadLock();
            foreach (ItemsGroup group in _subGroups)
            {
                groupIndex++;
                if (group.FindItemIndex(refID) != -1)
                {
                    break;
                }
            }

            if (groupIndex != -1)
            {
                // If no child matched, the loop finishes with groupIndex at the last child. For
                // example, with three children groupIndex ends at 2, and this recheck turns it
                // into -1. An empty child list leaves -1 untouched.
                groupIndex = _subGroups[groupIndex].FindItemIndex(refID) == -1 ? -1 : groupIndex;
            }
            _subGroupsLock.ExitReadLock();
            return groupIndex;
        }

        /// <summary>
        /// Replaces the whole item list with freshly converted items; a null argument leaves the
        /// current list as it is.
        /// </summary>
        public void UpdateItems(ItemsDoc items)
        {
            if (items != null)
            {
                IEnumerable<ITransferItemDoc> transferItems = GetTransferItemDocs(items);
                _items = transferItems.ToList();
            }
        }

        /// <summary>
        /// Null when no parent was ever set or the parent has already been collected.
        /// </summary>
        public ItemsGroup GetParent()
        {
            if (Parent != null && Parent.TryGetTarget(out ItemsGroup group))
            {
                return group;
            }
            return null;
        }

        /// <summary>
        /// Used for moves and copy. Gets the next sibling that can be used to move/copy to. The parameter is used to 
        /// determine whether or not it can move to a group. Depending on where damage has been paidto/paidoff,
        /// groups that have claimdemoid should not be targetable when moving/copying. <c>isValidSibiling</c> should
        /// have a lambda to determine if it's valid.
        /// </summary>
        /// <param name="isValidSibling">(Optional) Determines whether or not the group can be moved to</param>
        /// <returns></returns>
        public ItemsGroup GetNextSibling(Predicate<ItemsGroup> isValidSibling = null)
        {
            var parent = GetParent();
            if (parent == null)
            {
                return null;
            }

            // Siblings are matched by GroupId, so the first sibling sharing this id counts as this
            // group. If no sibling has the id, the result is null. A null predicate accepts the
            // very next sibling.
            return parent.SubGroups
                .SkipWhile(sibling => sibling.GroupId != GroupId)
                .Skip(1) // skip itself
                .FirstOrDefault(sibling => isValidSibling?.Invoke(sibling) ?? true);
        }


        /// <summary>
        /// Used for moves and copy. Gets the previous sibling that can be used to move/copy to. THe parameter is used to 
        /// determine whether or not it can move to a group. Depending on where damage has been paidto/paidoff,
        /// groups that have claimdemoid should not be targetable when moving/copying. <c>isValidSibiling</c> should
        /// have a lambda to determine if it's valid.
        /// </summary>
        /// <param name="isValidSibling">(Optional) Determines whether or not the group can be moved to</param>
        /// <returns></returns>
        public ItemsGroup GetPreviousSibling(Predicate<ItemsGroup> isValidSibling = null)
        {
            var parent = GetParent();
            if (parent == null)
            {
                return null;
            }

            // Returns the nearest valid sibling before this group. If no sibling shares this
            // GroupId, TakeWhile keeps the whole list, so the last valid sibling of the parent is
            // returned.
            return parent.SubGroups
                .TakeWhile(sibling => sibling.GroupId != GroupId)
                .LastOrDefault(sibling => isValidSibling?.Invoke(sibling) ?? true);
        }

        /// <summary>
        /// A lazy iterator that walks the ItemsDoc cursor with GetFirst and GetNext, skipping
        /// hidden items. Nothing is converted until a caller enumerates it, as the ToList calls do.
        /// </summary>
        private IEnumerable<ITransferItemDoc> GetTransferItemDocs(ItemsDoc items)
        {
            Ixrerio.Data.ProjDoc.ItemDoc item; // the project's items (ItemDoc alone names the price list's)
            if (items.GetFirst(out item))
            {
                do
                {
                    TransferItemDoc transferItem = GetTransferItemFromItem(item);

                    if (transferItem != null)
                    {
                        yield return transferItem;
                    }
                }
                while (items.GetNext(ref item));
            }
        }

        /// <summary>
        /// Returns null for items that should not be listed, so GetTransferItemDocs can drop them.
        /// </summary>
        private Ixrerio.Busi.Transfer.TransferItemDoc GetTransferItemFromItem(Ixrerio.Data.ProjDoc.ItemDoc item)
        {
            if (ItemShouldBeShownInList(item))
            {
                return _itemEntryOps.CreateTransferItemFromLinObj(item);
            }

            return null;
        }

        private static bool ItemIsAttachedNote(Ixrerio.Data.ProjDoc.ItemDoc item)
        {
            return item.Type == Ixrerio.Data.ProjDoc.ItemType.Note && item.Attached;
        }

        /// <summary>
        /// Images and notes attached to another item are hidden; unattached notes and every other
        /// type are listed.
        /// </summary>
        private static bool ItemShouldBeShownInList(Ixrerio.Data.ProjDoc.ItemDoc item)
        {
            return item.Type != Ixrerio.Data.ProjDoc.ItemType.Image && !(ItemIsAttachedNote (item));
        }

        private void SortLevelsByElevation()
        {
            // Groups without an elevation sort with double.MinValue and so come after every level.
            // OrderByDescending is stable, so groups with equal keys keep their original order.
            _subGroups = _subGroups.OrderByDescending(g => g.Elevation ?? double.MinValue).ToList();
        }
    }
}
