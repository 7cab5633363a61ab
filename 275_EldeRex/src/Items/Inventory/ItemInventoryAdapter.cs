/*
 * Shows an inventory as a RecyclerView list of group headers, sub-headers, sub-folder rows, item
 * rows, note rows, subtotals and a sketches entry, while an InventoryAdapterBehavior holds the
 * sections and does the position math and binding. The adapter keeps the selection state: a
 * Selected flag on each list item, plus SingleSelectRefId for the one note in edit mode. It also
 * keeps each group's expanded flag in ExpandedStates and sends RecyclerView exact insert, remove,
 * move and change notices when groups are toggled or items reordered. Update swaps in new sections
 * and lets DiffUtil compare the flattened old and new rows, so the old rows must be flattened
 * before anything is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Util;
using Android.Support.V7.Widget;
using Android.Views;
using Core.Sys;
using Shared.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using static Android.Support.V7.Util.DiffUtil;
using RecyclerViewAdapter = Android.Support.V7.Widget.RecyclerView.Adapter;

namespace EldeRex.Items.Inventory
{
    public class ItemInventoryAdapter : RecyclerViewAdapter, IItemSelectionAdapter
    {
        /// <summary>
        /// Compares two flattened row lists by identity so DiffUtil can work out inserts, removals
        /// and moves.
        /// </summary>
        private class DiffCallback : Callback
        {
            private readonly List<object> _oldList;
            private readonly List<object> _newList;

            public DiffCallback(List<object> oldList, List<object> newList)
            {
                _oldList = oldList;
                _newList = newList;
            }

            public override int NewListSize => _newList.Count();

            public override int OldListSize => _oldList.Count();

            /// <summary>
            /// Always false, so every row matched as the same item is reported as changed and
            /// rebound after an update.
            /// </summary>
            public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
            {
                return false;
            }

            /// <summary>
            /// Headers, sub-folders and subtotals match on GroupId, items on RefItemID, and any
            /// sketches entry matches any other. Each branch needs both rows to be of the same
            /// type, so an old header with GroupId 7 and a new subtotal with GroupId 7 fall through
            /// to false.
            /// </summary>
            public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
            {
                var oldHeader = _oldList[oldItemPosition] as InventoryGroupHeader;
                var newHeader = _newList[newItemPosition] as InventoryGroupHeader;

                if (oldHeader != null && newHeader != null)
                {
                    return oldHeader.GroupId == newHeader.GroupId;
                }

                var oldItem = _oldList[oldItemPosition] as TransferItemListItem;
                var newItem = _newList[newItemPosition] as TransferItemListItem;
                if (oldItem != null && newItem != null)
                {
                    return oldItem.TransferItem.RefItemID == newItem.TransferItem.RefItemID;
                }

                var oldSF = _oldList[oldItemPosition] as InventorySubFolderItem;
                var newSF = _newList[newItemPosition] as InventorySubFolderItem;

                if (oldSF != null && newSF != null)
                {
                    return oldSF.GroupId == newSF.GroupId;
                }

                var oldSubtotal = _oldList[oldItemPosition] as InventorySubtotal;
                var newSubtotal = _newList[newItemPosition] as InventorySubtotal;

                if (oldSubtotal != null && newSubtotal != null)
                {
                    return oldSubtotal.GroupId == newSubtotal.GroupId;
                }

                if (_oldList[oldItemPosition] is InventorySketchesItem
                    && _newList[newItemPosition] is InventorySketchesItem)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The arrow turns by half a circle for each toggle.
        /// </summary>
        private const float RotateBy = 180f;
        private const long DefaultRotateDurationMs = 200L;

        /// <summary>
        /// Not readonly because Update can replace the behavior.
        /// </summary>
        private InventoryAdapterBehavior _behavior;
        private readonly string _currencySymbol;
        private readonly ItemViewHolder.IOnItemClickListener _itemClickListener;
        private readonly IInventoryNoteClickListener _inventoryNoteListener;
        private readonly IItemSelectionListener _itemSelectionListener;

        /// <summary>
        /// Read through the current behavior on each access, so they follow a behavior swapped in
        /// by Update.
        /// </summary>
        private Shared.Project.ItemEntry.ItemsEntryListModel _itemsListModel => _behavior.ItemsListModel;
        private Shared.Project.ItemEntry.ItemsEntryGroupingModel _itemsGroupingModel => _behavior.ItemsGroupingModel;
        public IGroupSelector GroupSelector { get; set; }
        public ISubFoldersClickListener SubFoldersClickListener { get; set; }
        public View.IOnClickListener ViewClickListener { get; set; }
        public bool ShowSelectionsWithHighLight { get; set; }
        public int NumberOfItems => _behavior.NumberOfItems;
        /// <summary>
        /// -1 means no note is in single-select edit mode; SelectNote sets it and the deselect
        /// paths reset it.
        /// </summary>
        public int SingleSelectRefId { get; set; } = -1;
        private List<InventorySection> _sections => _behavior.Sections;

        public bool ShowCalc { get; set; }

        public bool ShowCoverage { get; set; }

        /// <summary>
        /// Group id to expanded flag, kept in step with the section headers by
        /// UpdateExpandedGroupIdsState.
        /// </summary>
        public Dictionary<int, bool> ExpandedStates { get; set; } = new Dictionary<int, bool>();

        /// <summary>
        /// ExpandSelections reads it to skip group ids that are already selected; this class never
        /// changes it.
        /// </summary>
        public List<int> CurrentSelections { get; set; } = new List<int>();

        /// <summary>
        /// Invoked after each section or level expand.
        /// </summary>
        public Action DemonstrateAction { private get; set; }

        public ItemInventoryAdapter(
            InventoryAdapterBehavior behavior,
            string currencySymbol,
            IItemSelectionListener itemSelectionListener,
            ItemViewHolder.IOnItemClickListener listener,
            IInventoryNoteClickListener inventoryNoteListener)
        {
            _behavior = behavior;
            _currencySymbol = currencySymbol;
            _itemClickListener = listener;
            _itemSelectionListener = itemSelectionListener;
            _inventoryNoteListener = inventoryNoteListener;
        }

        /// <summary>
        /// The behavior's row count; ClearItems reads it before and after clearing to size the
        /// removal notice.
        /// </summary>
        public override int ItemCount => _behavior.NumberOfElements;

        /// <summary>
        /// The behavior's GetItemViewType returns these codes, and OnCreateViewHolder turns them
        /// into holders.
        /// </summary>
        public const int TypeSectionHeader = 0;
        public const int TypeSubSectionHeader = 1;
        public const int TypeItem = 2;
        public const int TypeSubFolders = 3;
        public const int TypeSubtotal = 4;
        public const int TypeNote = 5;
        public const int TypbrimeReles = 6;

        /// <summary>
        /// Section headers and sub-headers share one holder class with different layouts;
        /// sub-folder holders get OnSubFoldersClicked as their click callback.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case TypeSectionHeader:
                    return new InventoryHeaderViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.inventory_header, parent, false),
                        _currencySymbol);
                case TypeSubSectionHeader:
                    return new InventoryHeaderViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.inventory_subheader, parent, false),
                        _currencySymbol);
                case TypeSubFolders:
                    return new SubFolderViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.inventory_sub_folder_item, parent, false),
                        OnSubFoldersClicked);
                case TypeSubtotal:
                    return new InventorySubtotalViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.inventory_subtotal_item, parent, false));
                case TypeNote:
                    return new InventoryNoteViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.inventory_note, parent, false));
                case TypbrimeReles:
                    return new InventorySketchesViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.inventory_add_sketch_item, parent, false));
                default:
                    // Covers TypeItem and any code not listed above. The quantity-versus-price
                    // preference is read only when a holder is created, so recycled holders keep
                    // the value they were built with.
                    return new ItemViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.selections_detail_item, parent, false),
                        false)
                    {
                        ShouldShowQuantityInsteadOfPrice = Preferences.Instance.ShouldShowQuantityInsteadOfPrice
                    };
            }
        }

        /// <summary>
        /// Binding branches on the holder's runtime type, so both header layouts go through
        /// OnBindHeaderViewHolder. The adapter's click handlers and current display flags are
        /// passed in for the behavior to wire up; a holder of any other type is left unbound.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            switch (holder)
            {
                case InventoryHeaderViewHolder headerViewHolder:
                    _behavior.OnBindHeaderViewHolder(
                        headerViewHolder,
                        position,
                        ShowCalc,
                        ShowCoverage,
                        OnHeaderClicked);
                    break;
                case ItemViewHolder itemViewHolder:
                    _behavior.OnBindItemViewHolder(
                        itemViewHolder,
                        position,
                        ShowSelectionsWithHighLight,
                        _currencySymbol,
                        SingleSelectRefId,
                        ShowCalc,
                        ShowCoverage,
                        _itemClickListener,
                        OnSelectorClicked);
                    break;
                case SubFolderViewHolder subFolderViewHolder:
                    _behavior.OnBindSubfolderViewHolder(subFolderViewHolder, position);
                    break;
                case InventorySubtotalViewHolder subtotalViewHolder:
                    _behavior.OnBindSubtotalViewHolder(subtotalViewHolder, _currencySymbol, position);
                    break;
                case InventoryNoteViewHolder noteViewHolder:
                    _behavior.OnBindNoteViewHolder(
                        noteViewHolder,
                        position,
                        ShowSelectionsWithHighLight,
                        SingleSelectRefId,
                        _inventoryNoteListener);
                    break;
                case InventorySketchesViewHolder sketchesViewHolder:
                    _behavior.OnBindSketchesViewHolder(sketchesViewHolder, ViewClickListener);
                    break;
            }
        }

        public override int GetItemViewType(int position) => _behavior.GetItemViewType(position);

        /// <summary>
        /// Finds the first level header with this group id, then returns whatever header the
        /// behavior holds at that header's position; returns null when no level has the id.
        /// </summary>
        private InventoryGroupHeader GetLevelHeader(int levelId)
        {
            var headerForLevelId = _sections
                                   .Select(section => section.Header)
                                   .FirstOrDefault(header => (header.IsLevel && header.GroupId == levelId));
            if (headerForLevelId == null)
            {
                return null;
            }

            return _behavior.GetHeader(_behavior.GetHeaderPosition(headerForLevelId));
        }

        /// <summary>
        /// The old sections and flattened rows are captured first, because the diff needs them
        /// after the behavior's sections are replaced. A null newBehavior keeps the current one,
        /// and parents are rebuilt before any selection or flattening reads them.
        /// </summary>
        public void Update(InventorySketchesItem sketchesItem, List<InventorySection> newSections, InventoryAdapterBehavior newBehavior, bool shouldSelectNewItem)
        {
            var oldSections = _behavior.Sections;
            var oldItems = _behavior.Flatten();

            _behavior = newBehavior ?? _behavior;
            _behavior.SketchesItem = sketchesItem;
            _behavior.Sections = newSections;
            _behavior.UpdateSectionParents();

            if (shouldSelectNewItem)
            {
                // Runs before the new rows are flattened and calls NotifyDataSetChanged itself
                // ahead of the diff dispatch.
                SelectNewlyAddedItem(newSections, oldSections);
            }

            List<object> newItems = _behavior.Flatten();
            DiffResult result = CalculateDiff(new DiffCallback(oldItems, newItems));

            // Sends the computed insert, remove, move and change notices to this adapter.
            result.DispatchUpdatesTo(this);
        }

        /// <summary>
        /// Only the first section whose GroupId is missing from the old sections counts. Nothing
        /// happens on the first load (no old sections) or when that section is itself a level.
        /// Example: old ids {1,2}, new ids {1,2,5}, section 5 under level 3: level header 3 is
        /// expanded, ExpandedStates[3] becomes true and group 5 is selected.
        /// </summary>
        public void SelectNewlyAddedItem(List<InventorySection> newSections, List<InventorySection> oldSections)
        {
            var newOldSections = oldSections.Select(section => section.GroupId);
            var sectionGroups = from newSection in newSections
                                where !newOldSections.Contains(newSection.GroupId)
                                select newSection;
            if (oldSections.Count != 0)
            {
                var newSection = sectionGroups.FirstOrDefault();
                if (newSection != null)
                {
                    if (!newSection.Header.IsLevel)
                    {
                        var levelHeader = GetLevelHeader(newSection.LevelId);
                        if (levelHeader != null)
                        {
                            levelHeader.Expanded = true;
                        }

                        // Recorded even when no level header was found;
                        // UpdateExpandedGroupIdsState below overwrites it only if a section header
                        // carries that id.
                        ExpandedStates[newSection.LevelId] = true;
                        NotifyItemsChanged();
                        UpdateExpandedGroupIdsState();
                        GroupSelector?.SelectGroup(newSection.Header.GroupId);

                        // Update list states after selecting group.
                        NotifyItemsChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Only neighbouring rows of item or note type can swap. It returns false for other moves
        /// and true for compatible ones, even when nothing moves because there is no grouping
        /// model, no transfer item or no target ref id.
        /// </summary>
        public bool SwapItems(int fromPosition, int toPosition)
        {
            if (Math.Abs(toPosition - fromPosition) != 1)
                return false;

            var fromType = GetItemViewType(fromPosition);
            var toType = GetItemViewType(toPosition);
            if (IsCompatibleType(fromType, toType))
            {
                var fromRefId = _behavior.GetItem(fromPosition)?.TransferItem?.RefItemID;
                var toRefId = _behavior.GetItem(toPosition)?.TransferItem?.RefItemID;
                var transferItem = _behavior.GetItem(fromPosition)?.TransferItem;
                if (_itemsGroupingModel != null &&
                    (transferItem != null) &&
                    toRefId.HasValue)
                {
                    // The dragged item's own group; First throws if the grouping model has no
                    // group with that id.
                    var fromItemsGroup = _itemsGroupingModel.Groups.First(x => x.GroupId == transferItem.RefGrpID);
                    // Both ref ids are looked up inside the dragged item's group, so a target from
                    // another group gives a negative index and the swap is dropped.
                    var index = fromItemsGroup.FindItemIndex(fromRefId.Value);
                    var idx = fromItemsGroup.FindItemIndex(toRefId.Value);
                    if (index < 0 || idx < 0)
                    {
                        return true;
                    }

                    // The list model, the section's item list and the RecyclerView are updated in
                    // that order, and the group's items are reloaded last.
                    _itemsListModel.MoveGroupItem(index, idx, fromItemsGroup);
                    _behavior.GetSection(fromPosition).Items.Swap(index, idx);
                    NotifyItemMoved(fromPosition, toPosition);

                    _itemsGroupingModel.ReloadGroupItems(fromItemsGroup.GroupId);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Forgets the expanded state of a deleted group so a later group with that id starts
        /// fresh.
        /// </summary>
        public void NotifyGroupDeletedFromEstimate(int groupId)
        {
            if (ExpandedStates.ContainsKey(groupId))
            {
                ExpandedStates.Remove(groupId);
            }
        }

        /// <summary>
        /// Items and notes can swap with each other; headers, sub-folders, subtotals and the
        /// sketches entry cannot move.
        /// </summary>
        private bool IsCompatibleType(int typeFrom, int typeTo) =>
            (typeFrom == TypeItem || typeFrom == TypeNote)
                && (typeTo == TypeItem || typeTo == TypeNote);

        /// <summary>
        /// Rows removed equal the count before minus the count after. Example: 12 rows before and 2
        /// after clearing remove 10 rows starting at the behavior's first section position.
        /// </summary>
        public void ClearItems()
        {
            var count = ItemCount;
            _sections.Clear();
            NotifyItemRangeRemoved(_behavior.GetStartingSectionPosition(), count - ItemCount);
        }

        /// <summary>
        /// Counts items in every section, whether collapsed or not.
        /// </summary>
        public bool HasItems()
        {
            return _sections.SelectMany(section => section.Items).Any();
        }

        /// <summary>
        /// True when there are no items outside the excluded type, since All is true on an empty
        /// sequence.
        /// </summary>
        public bool AreAllItemsSelectedExclude(TransferItemType transferItemType)
        {
            return _sections.SelectMany(section => section.Items)
                            .Where(item => item.TransferItem.Type != transferItemType)
                            .All(item => item.Selected);
        }

        /// <summary>
        /// Changes only the flag; it sends no notice, so the caller must refresh the rows.
        /// </summary>
        public void SelectItemByRefId(int refId)
        {
            _sections.SelectMany(section => section.Items)
                     .Where(item => item.TransferItem.RefItemID == refId)
                     .ForEach(item => item.Selected = true);
        }

        public void DeselectItemByRefId(int refId)
        {
            _sections.SelectMany(section => section.Items)
                     .Where(item => item.TransferItem.RefItemID == refId)
                     .ForEach(item => item.Selected = false);
        }

        /// <summary>
        /// Copies each current header's Expanded flag into ExpandedStates; entries for groups no
        /// longer in the sections stay.
        /// </summary>
        public void UpdateExpandedGroupIdsState()
        {
            foreach (var section in _sections)
            {
                if (!ExpandedStates.ContainsKey(section.Header.GroupId))
                {
                    ExpandedStates.Add(section.Header.GroupId, section.Header.Expanded);
                }
                else
                {
                    ExpandedStates[section.Header.GroupId] = section.Header.Expanded;
                }
            }
        }

        /// <summary>
        /// For each group id not already in CurrentSelections, it expands the header whose GroupId
        /// equals the selected header's LevelId, and the selected header itself if it has items.
        /// Example: selecting 9 with LevelId 3 expands headers 3 and 9. It sends no notices, and
        /// with no sections it returns before syncing ExpandedStates.
        /// </summary>
        public void ExpandSelections(List<int> newSelections)
        {
            if (_sections.Count == 0)
            {
                return;
            }

            for (var i = 0; i < newSelections.Count; i++)
            {
                // Expand new selections.
                var newSectionId = newSelections[i];
                if (!CurrentSelections.Contains(newSectionId))
                {
                    var sectionHeaders = _sections.Select(section => section.Header).ToList();
                    var selected = sectionHeaders?.Where(sectionHeader => sectionHeader.GroupId == newSectionId)
                                   .FirstOrDefault();

                    if (selected != null)
                    {
                        var selectedLevelId = selected.LevelId;
                        sectionHeaders?.Where(header => header.GroupId == selectedLevelId)
                                      .ForEach(header => header.Expanded = true);

                        sectionHeaders
                            ?.Where(header => header.GroupId == newSectionId && header.HasItems)
                            .ForEach(header => header.Expanded = true);
                    }
                }
            }

            UpdateExpandedGroupIdsState();
        }

        /// <summary>
        /// Transfer items of all sections in section order, collapsed ones included.
        /// </summary>
        public List<TransferItemDoc> GetTransferItems() => _sections.SelectMany(section => section.Items)
                                                                    .Select(item => item.TransferItem).ToList();

        /// <summary>
        /// Full rebind; used wherever selection or edit mode may affect many rows.
        /// </summary>
        public void NotifyItemsChanged() => NotifyDataSetChanged();

        public void ClearAddedItems(List<TransferItemDoc> items)
        {
        }

        /// <summary>
        /// Rebinds the rows of items whose code is listed. Positions are a running sum: each
        /// section adds HeaderCount + SubfolderCount before its items and ItemCount after. Example:
        /// section A with 1 header and 3 items, then section B with 1 header and 1 sub-folder: A's
        /// items are at 1-3 and B's first item is at 6.
        /// </summary>
        public void NotifyItemsChangedByCodes(List<string> itemCodes)
        {
            var index = 0;
            foreach (var section in _sections)
            {
                index += section.HeaderCount + section.SubfolderCount;
                for (int i = 0; i < section.ItemCount; i++)
                {
                    if (itemCodes.Contains(section.Items[i].TransferItem.GetCode()))
                    {
                        NotifyItemChanged(index + i);
                    }
                }

                index += section.ItemCount;
            }
        }

        /// <summary>
        /// True when there are no items at all, since All is true on an empty sequence.
        /// </summary>
        public bool AreAllItemsSelected() => _sections.SelectMany(section => section.Items)
                                                      .All(item => item.Selected);

        public bool IsAnyItemSelected() => _sections.SelectMany(section => section.Items)
                                                    .Any(item => item.Selected);

        public List<TransferItemDoc> GetSelectedItems() => _sections.SelectMany(section => section.Items)
                                                                    .Where(item => item.Selected)
                                                                    .Select(item => item.TransferItem).ToList();

        public List<int> GetSelectedItemsIndexes()
        {
            return null;
        }

        /// <summary>
        /// Null when the position holds no item row.
        /// </summary>
        public TransferItemDoc GetTransferItemAtPosition(int position)
        {
            return _behavior.GetItem(position)?.TransferItem;
        }

        /// <summary>
        /// The single-select ref id marks the note being edited.
        /// </summary>
        public bool IsItemIdInEditMode(int refId)
        {
            return SingleSelectRefId == refId;
        }

        /// <summary>
        /// If every selected item is a note, the tool shows only for exactly one note. Otherwise it
        /// shows only when no selected item is a note. Examples: one note gives true, two notes
        /// false, two items true, a note and an item false, and no selection false because the
        /// count is 0.
        /// </summary>
        public bool ShouldShowEditTool()
        {
            var showCommentTool = false;
            var showGroupCalculatorTool = false;

            // A deferred query, evaluated again by each All and Count below.
            var selectedItems = _sections.SelectMany(section => section.Items).Where(item => item.Selected);

            if (selectedItems.All(item => item.TransferItem.Type == TransferItemType.Note))
            {
                showCommentTool = selectedItems.Count() == 1;
            }
            else
            {
                showGroupCalculatorTool = selectedItems.All(item => item.TransferItem.Type != TransferItemType.Note);
            }

            return showGroupCalculatorTool || showCommentTool;
        }

        /// <summary>
        /// Selects every item, including those in collapsed sections.
        /// </summary>
        public void SelectAllItems()
        {
            _sections.SelectMany(section => section.Items)
                     .ForEach(item => item.Selected = true);
            NotifyItemsChanged();
        }

        public void DeselectAllItems()
        {
            _sections.SelectMany(section => section.Items)
                     .ForEach(item => item.Selected = false);
            // Leaves single-select edit mode too, so no note stays highlighted.
            SingleSelectRefId = -1;
            NotifyItemsChanged();
        }

        /// <summary>
        /// The kept item keeps its current flag; it is not forced to selected.
        /// </summary>
        public void DeselectAllItemsExcept(int refItemId)
        {
            _sections.SelectMany(section => section.Items)
                     .Where(item => item.TransferItem.RefItemID != refItemId)
                     .ForEach(item => item.Selected = false);
            NotifyItemsChanged();
        }

        /// <summary>
        /// Returns how many items remain selected after notes are cleared.
        /// </summary>
        public int DeselectAllNoteItems()
        {
            _sections.SelectMany(section => section.Items)
                     .Where(item => item.TransferItem.Type == TransferItemType.Note)
                     .ForEach(item => item.Selected = false);
            SingleSelectRefId = -1;
            NotifyItemsChanged();
            return _sections.SelectMany(section => section.Items).Count(item => item.Selected);
        }

        /// <summary>
        /// Tapping a note body makes it the single-select target. Tapping it again while it is the
        /// target and not multi-selected leaves edit mode and removes the highlight. Example:
        /// target -1, tap note 12 and the target becomes 12; tap again and it returns to -1. Either
        /// way its multi-select flag is cleared and the listener gets a count of 0.
        /// </summary>
        public void SelectNote(InventoryNoteViewHolder holder, int position)
        {
            var listItem = _behavior.GetItem(position);
            if (listItem != null)
            {
                var inEditMode = IsItemIdInEditMode(holder.ItemDoc.RefItemID);
                if (listItem.Selected || !inEditMode)
                {
                    SingleSelectRefId = holder.ItemDoc.RefItemID;
                }
                else
                {
                    SingleSelectRefId = -1;
                    holder.IsHighlightedSelectionState = false;
                }

                listItem.Selected = false;
                holder.SetSelectedState(false);
                _itemSelectionListener?.OnItemSelectionStateChanged(listItem, 0);
            }
        }

        /// <summary>
        /// Toggles the note's multi-select flag, leaves single-select mode and reports the total
        /// number selected.
        /// </summary>
        public void SelectNoteIcon(InventoryNoteViewHolder holder, int position)
        {
            var listItem = _behavior.GetItem(position);
            if (listItem != null)
            {
                listItem.Selected = !listItem.Selected;
                SingleSelectRefId = -1;
                holder.IsHighlightedSelectionState = false;
                holder.SetSelectedState(listItem.Selected);
                var numberOfSelectedItems = _sections.SelectMany(section => section.Items)
                     .Count(item => item.Selected);
                _itemSelectionListener?.OnItemSelectionStateChanged(listItem, numberOfSelectedItems);
            }
        }

        /// <summary>
        /// Toggles the item's selection. If a note was in single-select mode, it leaves that mode
        /// and rebinds all rows so the old highlight disappears. The listener then gets the total
        /// selected count.
        /// </summary>
        private void OnSelectorClicked(ItemViewHolder viewHolder, int itemPosition)
        {
            var listItem = _behavior.GetItem(itemPosition);

            if (listItem != null)
            {
                listItem.Selected = !listItem.Selected;
                viewHolder.SetSelectedState(listItem.Selected);
                if (SingleSelectRefId != -1)
                {
                    SingleSelectRefId = -1;
                    NotifyDataSetChanged();
                }

                var numberOfSelectedItems = _sections.SelectMany(section => section.Items)
                                                     .Count(item => item.Selected);
                _itemSelectionListener?.OnItemSelectionStateChanged(listItem, numberOfSelectedItems);
            }
        }

        /// <summary>
        /// A click off the arrow selects the group when a GroupSelector is set; a click on the
        /// arrow, or any click without a selector, toggles expansion.
        /// </summary>
        private void OnHeaderClicked(InventoryHeaderViewHolder viewHolder, View viewClicked, int headerPosition)
        {
            var header = _behavior.GetHeader(headerPosition);
            if (header == null)
            {
                return;
            }

            if (viewClicked != viewHolder.ExpandCollapseImage && GroupSelector != null)
            {
                GroupSelector.SelectGroup(header.GroupId);
            }
            else
            {
                ToggleHeaderExpansion(header, viewHolder);
            }
        }

        /// <summary>
        /// Forwards the sub-folder's id, name and depth; does nothing if the position holds no
        /// sub-folder item.
        /// </summary>
        private void OnSubFoldersClicked(SubFolderViewHolder viewHolder, View viewClickEvent, int subFoldersPosition)
        {
            var subFolderItem = _behavior.GetSubfolderItem(subFoldersPosition);
            if (subFolderItem != null)
            {
                SubFoldersClickListener?.OnSubFoldersClicked(subFolderItem.GroupId, subFolderItem.GroupName, subFolderItem.GroupDepth);
            }
        }

        /// <summary>
        /// The arrow is set to its start angle and then animated by 180 degrees: collapsing goes
        /// from 180 to 360, expanding from 0 to 180. Expanded is set before the expand helpers and
        /// cleared after CollapseSection has counted its rows.
        /// </summary>
        private void ToggleHeaderExpansion(InventoryGroupHeader header, InventoryHeaderViewHolder holder)
        {
            var headerPosition = holder.AdapterPosition;
            if (header.Expanded)
            {
                holder.ExpandCollapseImage.Rotation = RotateBy;

                if (header.IsLevel)
                {
                    CollapseLevel(header, headerPosition);
                }
                else
                {
                    CollapseSection(headerPosition);
                    header.Expanded = false;
                }
            }
            else
            {
                header.Expanded = true;
                holder.ExpandCollapseImage.Rotation = 0;
                if (header.IsLevel)
                {
                    ExpandLevel(header, headerPosition);
                }
                else
                {
                    ExpandSection(headerPosition);
                }
            }

            // Syncs ExpandedStates, then rebinds the header so it shows its new state.
            UpdateExpandedGroupIdsState();
            NotifyItemChanged(holder.AdapterPosition);
            holder.ExpandCollapseImage.Animate().RotationBy(RotateBy).SetDuration(DefaultRotateDurationMs);
        }

        /// <summary>
        /// Removes every row after the header except the section's own header rows. Example: a
        /// section counted as 6 with 1 header removes 5 rows starting after the header.
        /// </summary>
        private void CollapseSection(int headerPosition)
        {
            var section = _behavior.GetSection(headerPosition);
            var itemToRemove = _behavior.GetCountForSection(section) - section.HeaderCount;

            NotifyItemRangeRemoved(headerPosition + 1, itemToRemove);
        }

        private void ExpandSection(int headerPosition)
        {
            var section = _behavior.GetSection(headerPosition);
            var itemToInsert = _behavior.GetCountForSection(section) - section.HeaderCount;

            NotifyItemRangeInserted(headerPosition + 1, itemToInsert);
            DemonstrateAction?.Invoke();
        }

        /// <summary>
        /// The count is taken before the sections in the level are marked collapsed, and the
        /// removed range is contiguous after the level header.
        /// </summary>
        private void CollapseLevel(InventoryGroupHeader header, int headerPosition)
        {
            var sectionsInLevel = _sections.Where(x => x.Header.LevelId == header.LevelId);
            var itemToRemove = GetItemsToRemove(header, sectionsInLevel);

            foreach (var inventorySection in sectionsInLevel)
            {
                inventorySection.Header.Expanded = false;
            }

            NotifyItemRangeRemoved(headerPosition + 1, itemToRemove);
        }

        /// <summary>
        /// Inserts subgroups, items, sub-folders and subtotals, one fewer for a folder with a
        /// sketch-doc subgroup. Example: folder with 3 subgroups (one a sketch doc), 2 items, 0
        /// sub-folders and 1 subtotal: 3+2+0+1-1 = 5 rows. The parent header's flag is set without
        /// a notice of its own.
        /// </summary>
        private void ExpandLevel(InventoryGroupHeader header, int headerPosition)
        {
            var section = _behavior.GetSection(headerPosition);
            var sectionCount = section.SubGroups.Count + section.ItemCount + section.SubfolderCount + section.SubtotalCount;
            if (header.IsFolder)
            {
                if (section.SubGroups.Any(subGroup => subGroup.IsSketchDoc))
                {
                    sectionCount--;
                }
            }

            if (header.Parent != null)
            {
                header.Parent.Header.Expanded = true;
            }

            NotifyItemRangeInserted(headerPosition + 1, sectionCount);
            DemonstrateAction?.Invoke();
        }

        /// <summary>
        /// Each section adds its non-header rows, and sections other than the clicked header's
        /// group add their header rows too. Example: clicked group 10, sections 10 (count 3, 1
        /// header) and 11 (count 4, 1 header): (3-1) + (4-1) + 1 = 6.
        /// </summary>
        private int GetItemsToRemove(InventoryGroupHeader header, IEnumerable<InventorySection> sectionsInLevel)
        {
            var itemsToRemove = 0;
            foreach (var inventorySection in sectionsInLevel)
            {
                itemsToRemove += _behavior.GetCountForSection(inventorySection) - inventorySection.HeaderCount;
                if (header.GroupId != inventorySection.Header.GroupId)
                {
                    itemsToRemove += inventorySection.HeaderCount;
                }
            }

            return itemsToRemove;
        }

        /// <summary>
        /// Gets a group id from a header click or when a new section is added.
        /// </summary>
        public interface IGroupSelector
        {
            void SelectGroup(int groupId);
        }

        /// <summary>
        /// Gets the group id, name and depth of a tapped sub-folder row.
        /// </summary>
        public interface ISubFoldersClickListener
        {
            void OnSubFoldersClicked(int groupId, string groupName, int groupDepth);
        }
    }
}
