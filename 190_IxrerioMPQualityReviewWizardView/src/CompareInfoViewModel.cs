using Core.Sys;
using Core.Sys.MVVM;
using System;
using System.Linq;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;
using Core.Data.Res;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
	public class CompareInfoViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		#region Private members
		// The accumulated estimates that are being analyzed
		private readonly QrAccumEstData _qrEstData;

		// Contains the selected items to be compared
		private RoomGroup _selectedOriginalRoom;
		private RoomGroup _selectedCurrentRoom;
		private ItemGroup _selectedOriginalItem;
		private ItemGroup _selectedCurrentItem;

        // Contains the final comparison results from the comparison
        private EstimateComparisonResults _comparisonResults;

		// Used to set the mapping to "removed" and "added"
		readonly ObservableCollection<KeyValuePair<int, string>> _originalRoomMappingOptions;
		readonly ObservableCollection<KeyValuePair<int, string>> _currentRoomMappingOptions;

		// Labels for a room that was removed or added, and for an item that has been mapped
        private readonly string HAS_BEEN_MAPPED = Ixrerio.Data.Res.RS.EWD2_YES;
        private readonly string REMOVED = Ixrerio.Data.Res.RS.GLOBAL_REMOVED; //"Removed"
        private readonly string ADDED = Ixrerio.Data.Res.RS.PTD_ADD;         //"Added"

        // Values to match Xact reason IDs to QR Reasons
        private readonly List<object[]> _qrReasons;

		#endregion

        #region Construction/Destruction
        public CompareInfoViewModel([NotNull] QrAccumEstData qrEstData, List<object[]> qrReasons)
		{
			_qrEstData = qrEstData;
            _qrReasons = qrReasons;

			// Set up the options for removed or added rooms
			_originalRoomMappingOptions = new ObservableCollection<KeyValuePair<int, string>> { new KeyValuePair<int, string>(-1, REMOVED) };
			_currentRoomMappingOptions = new ObservableCollection<KeyValuePair<int, string>> { new KeyValuePair<int, string>(-1, ADDED) };

			CurrentRoomsTree = GetRoomsTree(
				_qrEstData.CurrentVirtualizor,
				_currentRoomMappingOptions,
                    ADDED);

			// Get the collections for each room and its items to be mapped
			OriginalRoomsTree = GetRoomsTree(
				_qrEstData.OriginalVirtualizor,
				_originalRoomMappingOptions,
                REMOVED);

			// Put them into a container so they can be presented in the same way as the others
			OriginalRoomsContainer = new ObservableCollection<RoomGroup> { OriginalRoomsTree };
			CurrentRoomsContainer = new ObservableCollection<RoomGroup> { CurrentRoomsTree };

			// Set up the possible choices for the mapping options
			SetRoomMappingOptions(_originalRoomMappingOptions, CurrentRoomsTree);
			SetRoomMappingOptions(_currentRoomMappingOptions, OriginalRoomsTree);

			// Set the mapping from the database or the comparison results
			SetMapping();

			// Saving right after construction writes the initial mapping, results and totals back
			// to the estimate.
			Save();
		}
		#endregion

		#region Properties
		public RoomGroup OriginalRoomsTree { get; set; }
		public RoomGroup CurrentRoomsTree { get; set; }

		public ObservableCollection<ItemGroup> OriginalItemsTree { get; set; }
		public ObservableCollection<ItemGroup> CurrentItemsTree { get; set; }
		public ObservableCollection<RoomGroup> OriginalRoomsContainer { get; set; }
		public ObservableCollection<RoomGroup> CurrentRoomsContainer { get; set; }

		public RoomGroup SelectedOriginalRoom
		{
			get
			{
				return _selectedOriginalRoom;
			}

			set
			{
				// Update the selected room
				_selectedOriginalRoom = value;
				if (_selectedOriginalRoom == null)
					return;

				// If there is an existing mapping, update it
				if (_selectedOriginalRoom.MappedToRoom != null)
					_selectedCurrentRoom = _selectedOriginalRoom.MappedToRoom;

				// Set the list of its items
				OriginalItemsTree = _selectedOriginalRoom.ItemsGroup;
				// No current items are shown until a current room is selected.
				CurrentItemsTree = (_selectedCurrentRoom != null) ? _selectedCurrentRoom.ItemsGroup : null;

				OnChange("SelectedOriginalRoom");
				OnChange("SelectedCurrentRoom");
				OnChange("OriginalItemsTree");
				OnChange("CurrentItemsTree");
			}
		}

		public RoomGroup SelectedCurrentRoom
		{
			get
			{
				return _selectedCurrentRoom;
			}
			set
			{
				// Update the selected mapping
				_selectedCurrentRoom = value;
				if (_selectedCurrentRoom == null)
					return;

				// If there is an existing mapping, update it
				if (_selectedCurrentRoom.MappedToRoom != null)
					_selectedOriginalRoom = _selectedCurrentRoom.MappedToRoom;

				// Set the list of its items
				CurrentItemsTree = _selectedCurrentRoom.ItemsGroup;
				// No original items are shown until an original room is selected.
				OriginalItemsTree = (_selectedOriginalRoom != null) ? _selectedOriginalRoom.ItemsGroup : null;

				OnChange("SelectedCurrentRoom");
				OnChange("SelectedOriginalRoom");
				OnChange("CurrentItemsTree");
				OnChange("OriginalItemsTree");
			}
		}

		public ItemGroup SelectedOriginalItem
		{
			get
			{
				return _selectedOriginalItem;
			}
			set
			{
				_selectedOriginalItem = value;

				// If there is an existing mapping, update it
				if (_selectedOriginalItem != null && 
					_selectedOriginalItem.MappedToItem != null && 
					_selectedOriginalRoom.MappedToRoom == _selectedCurrentRoom)
				{
                    _selectedCurrentItem = _selectedOriginalItem.MappedToItem;

                    // Also raise the property changed since the tree view won't
                    OnChange("SelectedCurrentItem");
				}

				OnChange("SelectedOriginalItem");
			}
		}

		public ItemGroup SelectedCurrentItem
		{
			get
			{
				return _selectedCurrentItem;
			}
			set
			{
				_selectedCurrentItem = value;

				// If there is an existing mapping, update it
				if (_selectedCurrentItem != null && 
					_selectedCurrentItem.MappedToItem != null && 
					_selectedCurrentRoom.MappedToRoom == _selectedOriginalRoom)
				{
                    _selectedOriginalItem = _selectedCurrentItem.MappedToItem;

                    // Also raise the property changed since the tree view won't
                    OnChange("SelectedOriginalItem");
				}

				OnChange("SelectedCurrentItem");
			}
		}

		public bool MappingChanged { get; set; }
		#endregion

		#region Public Methods
		// Generate a list of the rooms for the specified estimate
		[NotNull]
		private RoomGroup GetRoomsTree(LaborMinimumVirtualizor virtualizor, ObservableCollection<KeyValuePair<int, string>> roomMappingOptions, string notMappedOption)
		{
			// Get first level of room group
			GroupingDoc rootGroupingDoc = virtualizor.EstData.RootGroup;
			// A root group with an empty code is given a display path, so the root row has a
			// label.
			if (rootGroupingDoc.Code.Length == 0)
				rootGroupingDoc.Code = virtualizor.BuildGroupPath(rootGroupingDoc.ID, true, false, "  -  ");

			RoomGroup container = new RoomGroup(rootGroupingDoc.ID, rootGroupingDoc.Code, roomMappingOptions, notMappedOption, RoomMappingChanged);
			FillRoomGroups(virtualizor, rootGroupingDoc, container.RoomSubGroup, roomMappingOptions, notMappedOption);
			return container;
		}

		private void FillRoomGroups([NotNull] LaborMinimumVirtualizor virtualizor, GroupingDoc groupingDoc, ObservableCollection<RoomGroup> container, ObservableCollection<KeyValuePair<int, string>> roomMappingOptions, string notMappedOption)
		{
			Core.Interface.ITables.Translator translator = virtualizor.EstData.Xm8State.Translator;
			GroupingDoc childDoc;
            for (virtualizor.GetFirstChild(groupingDoc, out childDoc); childDoc != null; virtualizor.GetNextChild(groupingDoc, ref childDoc))
			{
				// The code is shown when the group has no description.
				string desc = (childDoc.Desc.Length == 0) ? childDoc.Code : translator.GrpDescToDisplay(childDoc.Desc);

				RoomGroup roomGroup = new RoomGroup(childDoc.ID, desc, roomMappingOptions, notMappedOption, RoomMappingChanged);
				FillItemGroups(virtualizor, childDoc.Items, roomGroup.ItemsGroup, notMappedOption);

				container.Add(roomGroup);

				// Subrooms are nested under their parent, so the tree follows the grouping
				// hierarchy.
				FillRoomGroups(virtualizor, childDoc, roomGroup.RoomSubGroup, roomMappingOptions, notMappedOption);
			}
		}

		private void FillItemGroups([NotNull] LaborMinimumVirtualizor virtualizor, ItemsDoc itemsDoc, ObservableCollection<ItemGroup> container, string notMappedOption)
		{
            // Get translator for parsing out cat/sel/act strings
			Core.Interface.ITables.Translator translator = virtualizor.EstData.Translator;
			TransferItemDoc exItemDoc = default(TransferItemDoc);

            // Loop through to find calc items
            foreach (ItemDoc doc in itemsDoc)
			{
                // Make sure the item is in use
                if (!virtualizor.EstData.IsLinInFilter(doc, false))
                    continue;

                // Retrieve the transfer item and make sure is a calculated item
                if (!virtualizor.GetTransferItem(doc, ItemFlags.LinFill, out exItemDoc))
                    continue;
                // Only calculated items are listed. Other item types cannot be mapped.
                if (exItemDoc.Type != Jalterel.Core.Project.TransferItemType.Item)
                    continue;

                // Format the item description
				object[] args = 
					{ 
						translator.CatCodeToDisplay(exItemDoc.Cat), 
						translator.SelCodeToDisplay(exItemDoc.Cat, exItemDoc.Sel),
						translator.ActCodeToDisplay(exItemDoc.Act), 
						translator.ItemDescToDisplay(exItemDoc.Cat, exItemDoc.Sel, exItemDoc.Desc)
					};

                // Account for dis-sub operations
                if (exItemDoc.Act == "&")
                {
                    // Format the full "W  PPA  nn" activity description
                    string itemDescRaw = string.Format("{0} {1} {2}", 
                        args[0], args[1], args[2], 
                        translator.SelCodeToDisplay(exItemDoc.Cat, exItemDoc.Sel), 
                        translator.ActCodeToDisplay(exItemDoc.Act));

                    // Combo items have two rows
                    ItemGroup gRaw = new ItemGroup(doc.ID, exItemDoc.RefLabMinID, exItemDoc.Act, itemDescRaw, notMappedOption, HAS_BEEN_MAPPED, ItemMappingChanged);

                    // Get the dispositions
                    exItemDoc.GetFromLinObj(virtualizor.EstData, doc, "-", ItemFlags.LinFill | ItemFlags.Item);
                    // The activity slot is replaced with the action that was just loaded, while
                    // category, selector and description are kept.
                    args[2] = translator.ActCodeToDisplay(exItemDoc.Act);

                    string itemDescDis = string.Format("{0} {1} {2} {3}", args);
                    ItemGroup gDis = new ItemGroup(doc.ID, exItemDoc.RefLabMinID, exItemDoc.Act, itemDescDis, notMappedOption, HAS_BEEN_MAPPED, ItemMappingChanged);
                    gRaw.ItemSubGroup.Add(gDis);

                    exItemDoc.GetFromLinObj(virtualizor.EstData, doc, "+", ItemFlags.LinFill | ItemFlags.Item);
                    args[2] = translator.ActCodeToDisplay(exItemDoc.Act);

                    string itemDescNew = string.Format("{0} {1} {2} {3}", args);
                    ItemGroup gNew = new ItemGroup(doc.ID, exItemDoc.RefLabMinID, exItemDoc.Act, itemDescNew, notMappedOption, HAS_BEEN_MAPPED, ItemMappingChanged);
                    gRaw.ItemSubGroup.Add(gNew);

                    container.Add(gRaw);
                }
                else
                {
                    // Format the full "W  PPA  nn" activity description
                    string itemDesc = string.Format("{0} {1} {2} {3}", args);

                    container.Add(new ItemGroup(doc.ID, exItemDoc.RefLabMinID, exItemDoc.Act, itemDesc, 
                        notMappedOption, HAS_BEEN_MAPPED, ItemMappingChanged));
                }
			}
		}

        #endregion

        #region Private methods

        // Figure out what room maps to what depending on comparison results or saved document
        private void SetMapping()
        {
            // Look for some saved info first
            QrDataMappedRoomDoc roomDoc;
            if (_qrEstData.CurrentEstData.QrData.MappedInfo.GetFirst(out roomDoc))
                SetMappingFromDoc(roomDoc);
            else
            {
                string compareErrors;
                _comparisonResults = EstimateComparison.Compare(_qrEstData.OriginalEstData, _qrEstData.CurrentEstData, EstimateComparisonFlags.All, out compareErrors);
                SetMappingFromComparison(_comparisonResults);
            }
        }

        // Figure out previous mapping from saved document info
        private void SetMappingFromDoc(QrDataMappedRoomDoc roomDoc)
        {
            for (; roomDoc != null; _qrEstData.CurrentEstData.QrData.MappedInfo.GetNext(ref roomDoc))
            {
                if (roomDoc.Type != QRMappedType.Mapped)
                    continue;

                // Find the rooms to map
                var calcRoom = CurrentRoomsTree.FirstOrDefault(room => room.ID == roomDoc.CurrentID);
                var origRoom = OriginalRoomsTree.FirstOrDefault(room => room.ID == roomDoc.OriginalID);

                // Proceed if both exist
                if (calcRoom == null || origRoom == null)
                    continue;

                // Set the mapping
                calcRoom.MappedToRoom = origRoom;

                // Now find the item mappings
                QrDataMappedItemDoc itemDoc = null;
                for (roomDoc.GetFirst(out itemDoc); itemDoc != null; roomDoc.GetNext(ref itemDoc))
                {
                    // Only deal with matched items since the others would've been handled in FillGroups
                    if (itemDoc.Type != QRMappedType.Mapped)
                        continue;

                    // Find the items to map
                    var calcItem = calcRoom.Items.FirstOrDefault(item => item.IDAction == itemDoc.CurrentID);
                    var origItem = origRoom.Items.FirstOrDefault(item => item.IDAction == itemDoc.OriginalID);

                    // Proceed if both exist
                    if (calcItem == null || origItem == null)
                        continue;

                    // Set the mapping
                    calcItem.MappedToItem = origItem;
                }
            }

            // Stored reasons are reapplied to the current "-" and "+" items only after the
            // mappings are restored from the document.
            SetItemReasons();
        }

        // Figure out mapping from comparison results
        private void SetMappingFromComparison(EstimateComparisonResults comparisonResults)
        {
            foreach (var group in comparisonResults.Groups)
            {
                // Only the first group ID on each side is used. A zero default means that side has
                // no group.
                var originalGroupID = group.GroupIDs1.FirstOrDefault();
                var currentGroupID = group.GroupIDs2.FirstOrDefault();

                // See if there is a match
                if (originalGroupID > 0 && currentGroupID > 0)
                {
                    var origRoom = OriginalRoomsTree.FirstOrDefault(room => room.ID == originalGroupID);
                    var calcRoom = CurrentRoomsTree.FirstOrDefault(room => room.ID == currentGroupID);

                    // Map the groups
                    if (origRoom != null && calcRoom != null)
                    {
                        origRoom.MappedToRoom = calcRoom;

                        // Also loop through item results to find and map item matches if any exist
                        foreach (var itemResult in group.ItemResults)
                        {
                            // Ignore new or disposition items since this is handled in FillGroups
                            // itemAct1 should have something unless + group operations were not saved
                            if (itemResult.ItemAct1.Length > 0 && !char.IsDigit(itemResult.ItemAct1, 0))
                            {
                                // Map the items
                                var origItem = origRoom.Items.FirstOrDefault(item => item.IDAction == itemResult.ItemID1 + itemResult.ItemAct1);
                                var calcItem = calcRoom.Items.FirstOrDefault(item => item.IDAction == itemResult.ItemID2 + itemResult.ItemAct2);

                                // skip this result if items could not be found
                                if (origItem == null || calcItem == null)
                                    continue;

                                // We have a match to map
                                origItem.MappedToItem = calcItem;
                            }
                        }
                    }
                }
            }
        }

        // Set all options for rooms that do not belong to the other comparison group, on the list of rooms that don't have sub-rooms
        private void SetRoomMappingOptions(ObservableCollection<KeyValuePair<int, string>> mappingOptions, IEnumerable<RoomGroup> rooms)
        {
            // Loop through all rooms and subrooms
            foreach (var room in rooms.Where(room => !room.HasSubRooms))
            {
                mappingOptions.Add(new KeyValuePair<int, string>(room.ID, room.Name));
            }
        }

        // Iterate over all items and reasons and set needed ones
        private void SetItemReasons()
        {
            // Go through the calculated estimate to set the reasons for the items
            foreach (QrDataGroupDoc groupDoc in _qrEstData.CurrentEstData.QrData.Groups)
            {
                foreach (QrDataItemDoc itemDoc in groupDoc)
                {
                    QrDataItemActDoc itemActDoc;
                    if (itemDoc.GetItemActDoc("-", out itemActDoc))
                    {
                        // Find matching room
                        var matchedRoom = CurrentRoomsTree.FirstOrDefault(room => room.ID == groupDoc.GroupReferenceID);
                        if (matchedRoom != null)
                        {
                            // Find matching calc item
                            var matchedItem = matchedRoom.Items.FirstOrDefault(item => item.ID == itemDoc.LineItemReferenceID && item.Action == "-");
                            if (matchedItem != null)
                                matchedItem.Reason = (QRItemReasonType)itemActDoc.Reason;
                        }
                    }
                    if (itemDoc.GetItemActDoc("+", out itemActDoc))
                    {
                        var matchedRoom = CurrentRoomsTree.FirstOrDefault(room => room.ID == groupDoc.GroupReferenceID);
                        if (matchedRoom != null)
                        {
                            var matchedItem = matchedRoom.Items.FirstOrDefault(item => item.ID == itemDoc.LineItemReferenceID && item.Action == "+");
                            if (matchedItem != null)
                                matchedItem.Reason = (QRItemReasonType)itemActDoc.Reason;
                        }
                    }
                }
            }
        }

        public bool Save()
        {
            // Set up the database documents
            var qrDataDoc = _qrEstData.CurrentEstData.QrData;
            // The mapping read before saving is kept so it can be compared with the new one and
            // set MappingChanged.
            var origMappings = qrDataDoc.MappedInfo;
            var newMappings = new QrDataMappedInfoDoc { FullComparison = true };

            // Generate updated comparison results based in case anything was re-mapped
            UpdateComparisonResults();
            var groupResults = _comparisonResults.Groups;

            // Create the new documents for room information
            QrDataGroupsDoc dataGroups = new QrDataGroupsDoc();
            // Mapped current rooms come first, then unmapped current rooms, then unmapped original
            // rooms. Mapped original rooms are skipped here because each one is saved through its
            // current partner.
            SaveRoomInfo(CurrentRoomsTree.Where(room => room.MappedToRoom != null), false, groupResults, ref dataGroups, ref newMappings);
            SaveRoomInfo(CurrentRoomsTree.Where(room => room.MappedToRoom == null), false, groupResults, ref dataGroups, ref newMappings);
            SaveRoomInfo(OriginalRoomsTree.Where(room => room.MappedToRoom == null), true, groupResults, ref dataGroups, ref newMappings);

            // Set modified flag
            MappingChanged = !origMappings.Equals(newMappings);

            // Set the documents
            qrDataDoc.MappedInfo = newMappings;
            // The groups document is replaced as a whole. Totals, however, are appended by
            // SaveSubTotals.
            qrDataDoc.Groups = dataGroups;
            SaveSubTotals();

            return MappingChanged;
        }

        // Generate updated comparison results based in case anything was re-mapped
        private void UpdateComparisonResults()
        {
            _comparisonResults = new EstimateComparisonResults();
            GroupingComparisonResults groupResults = new GroupingComparisonResults();
            UpdateRoomComparisons(CurrentRoomsTree.Where(room => room.MappedToRoom != null), false, ref groupResults); // New rooms that were matched and mapped
            UpdateRoomComparisons(CurrentRoomsTree.Where(room => room.MappedToRoom == null), false, ref groupResults); // New rooms that did not match or is an added room
            UpdateRoomComparisons(OriginalRoomsTree.Where(room => room.MappedToRoom == null), true, ref groupResults); // Original rooms that did not match or is a removed room
            _comparisonResults.Groups = groupResults;

            // Update total item amounts
            ItemComparison.RegenerateItemAmounts(_comparisonResults, _qrEstData.OriginalVirtualizor, _qrEstData.CurrentVirtualizor);

            // Regenerate BSCs
            BSCComparison.CompareBSCs(_comparisonResults, _qrEstData.OriginalEstData, _qrEstData.CurrentEstData, false, true);
        }

        // Generate new updated comparison results for comparing group results
        private void UpdateRoomComparisons(IEnumerable<RoomGroup> rooms, bool isOriginal, ref GroupingComparisonResults groupResults)
        {
            int calcRoomID, origRoomID;
            QRDataActionType actionType;
            QRMappedType mappedType;

            foreach (var room in rooms)
            {
                // Fill room IDs and action
                FillRoomInfoForComparison(room, isOriginal, out calcRoomID, out origRoomID, out actionType, out mappedType);
                var groupResult = GetGroupingComparisonResult(groupResults, origRoomID, calcRoomID);

                // Go through item comparisons
                if (room.MappedToRoom != null)
                {
                    UpdateItemComparisons(room.Items.Where(item => !item.HasSubItems && item.MappedToItem != null), isOriginal, ref groupResult);
                    UpdateItemComparisons(room.Items.Where(item => !item.HasSubItems && item.MappedToItem == null), isOriginal, ref groupResult);
                    UpdateItemComparisons(room.MappedToRoom.Items.Where(item => !item.HasSubItems && item.MappedToItem == null), !isOriginal, ref groupResult);
                }
                else
                {
                    UpdateItemComparisons(room.Items.Where(item => !item.HasSubItems), isOriginal, ref groupResult);
                }

                groupResults.Add(groupResult);
            }
        }

        // Generate new updated comparison results for comparing item results
        private void UpdateItemComparisons(IEnumerable<ItemGroup> items, bool isOriginal, ref GroupingComparisonResult groupResult)
        {
            ItemGroup calcItem, origItem;
            QRDataActionType actionType;
            QRMappedType mappedType;

            foreach (var item in items)
            {
                // Fill item IDs and action
                FillItemInfoForComparison(item, isOriginal, out calcItem, out origItem, out actionType, out mappedType);
                var itemResult = GetItemComparisonResult(groupResult, origItem.ID, origItem.Action, calcItem.ID, calcItem.Action);

                // Update item results
                groupResult.ItemResults.Add(itemResult);
            }
        }

        // Update the document with info for new and original rooms
        private void SaveRoomInfo(
            IEnumerable<RoomGroup> rooms,
            bool isOriginal,
            GroupingComparisonResults groupResults,
            ref QrDataGroupsDoc dataGroups,
            ref QrDataMappedInfoDoc mappedInfo)
        {
            int calcRoomID, origRoomID;
            QRDataActionType actionType;
            QRMappedType mappedType;

            foreach (var room in rooms)
            {
                // Fill room IDs and action
                FillRoomInfoForComparison(room, isOriginal, out calcRoomID, out origRoomID, out actionType, out mappedType);
                var groupResult = GetGroupingComparisonResult(groupResults, origRoomID, calcRoomID);

                // Prepare the group and mapping documents
                QrDataGroupDoc dataGroup = new QrDataGroupDoc { GroupReference = "GRP" + room.ID, DataActionType = actionType };
                QrDataMappedRoomDoc newMappedRoom = new QrDataMappedRoomDoc { CurrentID = calcRoomID, OriginalID = origRoomID, Type = mappedType };

                // Go through item comparisons
                if (room.MappedToRoom != null)
                {
                    SaveItemInfo(room.Items.Where(item => !item.HasSubItems && item.MappedToItem != null), isOriginal, groupResult, ref dataGroup, ref newMappedRoom);
                    SaveItemInfo(room.Items.Where(item => !item.HasSubItems && item.MappedToItem == null), isOriginal, groupResult, ref dataGroup, ref newMappedRoom);
                    SaveItemInfo(room.MappedToRoom.Items.Where(item => !item.HasSubItems && item.MappedToItem == null), !isOriginal, groupResult, ref dataGroup, ref newMappedRoom);
                }
                else
                {
                    SaveItemInfo(room.Items.Where(item => !item.HasSubItems), isOriginal, groupResult, ref dataGroup, ref newMappedRoom);
                }

                // Save the group if it has items
                if (dataGroup.Count > 0)
                {
                    dataGroup.SortElementsByAttributeValue("linRef", false, true);
                    dataGroups.Add(dataGroup);
                }

                // Save the new mapping data
                mappedInfo.Add(newMappedRoom);
            }
        }

        private void SaveItemInfo(
            IEnumerable<ItemGroup> items,
            bool isOriginal,
            GroupingComparisonResult groupResult,
            ref QrDataGroupDoc dataGroup,
            ref QrDataMappedRoomDoc mappedRoomDoc)     
        {
            ItemGroup calcItem, origItem;
            QRDataActionType actionType;
            QRMappedType mappedType;

            foreach (var item in items)
            {
                // Fill item IDs and action
                FillItemInfoForComparison(item, isOriginal, out calcItem, out origItem, out actionType, out mappedType);
                var itemResult = GetItemComparisonResult(groupResult, origItem.ID, origItem.Action, calcItem.ID, calcItem.Action);

                // Get documents to save in
                var itemDoc = dataGroup.FirstOrDefault(doc => doc.LineItemReferenceID == item.ID) ??
                    new QrDataItemDoc
                    {
                        LineItemReference = "ITM" + item.ID,
                        LaborMinimumID = item.LaborMinimumID,
                        Removed = ( mappedType == QRMappedType.Removed ) ? isOriginal : false
                    };
                
                double acv, rcv, depreciation;
                FillItemValues(itemResult, mappedType, out acv, out rcv, out depreciation);

                QrDataItemActDoc itemActDoc = new QrDataItemActDoc
                {
                    Activity = item.Action, 
                    ACV = acv,
                    RCV = rcv,
                    Depreciation = depreciation,
                    Reason = (item.Reason < QRItemReasonType.NonOwned) ? (int)item.Reason : GetMatchedXaReasonID(itemResult.AcvDiffDefaultReason),
                    DataActionType = actionType
                };

                QrDataMappedItemDoc newMappedItem = new QrDataMappedItemDoc { CurrentID = calcItem.IDAction, OriginalID = origItem.IDAction, Type = mappedType };

                // No need to save item if there are no values for it
                if (!SysMath.IsZero(itemActDoc.ACV) || !SysMath.IsZero(itemActDoc.RCV) || !SysMath.IsZero(itemActDoc.Depreciation))
                {
                    itemDoc.Add(itemActDoc);
                    // The item document is added to the group only once, even when both its "-"
                    // and "+" actions carry values.
                    if (dataGroup.FirstOrDefault(doc => doc.LineItemReferenceID == item.ID) == null)
                        dataGroup.Add(itemDoc);
                }

                mappedRoomDoc.Add(newMappedItem);
            }

        }

        // Get comparison info for saving a room for new, original, and mapped items
        private void FillRoomInfoForComparison(
            RoomGroup room,
            bool isOriginal,
            out int currentRoomID,
            out int originalRoomID,
            out QRDataActionType actionType,
            out QRMappedType mappedType)
        {
            if (room.MappedToRoom != null)
            {
                currentRoomID = room.ID;
                originalRoomID = room.MappedToRoom.ID;
                actionType = QRDataActionType.Matched;
                mappedType = QRMappedType.Mapped;
            }
            else if (isOriginal)
            {
                currentRoomID = -1;
                originalRoomID = room.ID;
                actionType = QRDataActionType.Removed;
                mappedType = QRMappedType.Removed;
            }
            else
            {
                currentRoomID = room.ID;
                originalRoomID = -1;
                actionType = QRDataActionType.Added;
                mappedType = QRMappedType.Added;
            }
        }

        // Get comparison info for saving an item for new, original, and mapped items
        private void FillItemInfoForComparison(
            ItemGroup item,
            bool isOriginal,
            out ItemGroup currentItem,
            out ItemGroup originalItem,
            out QRDataActionType actionType,
            out QRMappedType mappedType)
        {
            if (item.MappedToItem != null)
            {
                currentItem = item;
                originalItem = item.MappedToItem;
                actionType = QRDataActionType.Matched;
                mappedType = QRMappedType.Mapped;
            }
            else if (isOriginal)
            {
                currentItem = new ItemGroup(0, 0, string.Empty, string.Empty, string.Empty, string.Empty, null);
                currentItem.IDAction = string.Empty;
                originalItem = item;
                actionType = QRDataActionType.Removed;
                mappedType = QRMappedType.Removed;
            }
            else
            {
                currentItem = item;
                originalItem = new ItemGroup(0, 0, string.Empty, string.Empty, string.Empty, string.Empty, null);
                originalItem.IDAction = string.Empty;
                actionType = QRDataActionType.Added;
                mappedType = QRMappedType.Added;
            }
        }

        // Set the item values depending on mapped type
        private void FillItemValues(ItemComparisonResult itemResult, QRMappedType type, out double acv, out double rcv, out double depreciation)
        {
            switch (type)
            {
                case QRMappedType.Mapped:
                    acv = itemResult.ACV1 - itemResult.ACV2;
                    rcv = itemResult.RCV1 - itemResult.RCV2;
                    depreciation = itemResult.RecDeprec1 - itemResult.RecDeprec2;
                    break;
                case QRMappedType.Removed:
                    acv = itemResult.ACV1;
                    rcv = itemResult.RCV1;
                    depreciation = itemResult.RecDeprec1;
                    break;
                // Any type other than Matched or Removed is treated as Added.
                default:
                case QRMappedType.Added:
                    acv = -itemResult.ACV2;
                    rcv = -itemResult.RCV2;
                    depreciation = -itemResult.RecDeprec2;
                    break;
            }
        }

        // Gets a matching comparison results, either from existing or by creating one
        private GroupingComparisonResult GetGroupingComparisonResult(GroupingComparisonResults groupResults, int originalID, int currentID)
        {
            GroupingComparisonResult groupResult = null;

            // See if anything was matched first
            if (groupResults.Count > 0)
                groupResult = groupResults.FirstOrDefault(group => originalID > 0 ? group.GroupIDs1.FirstOrDefault() == originalID : group.GroupIDs2.FirstOrDefault() == currentID);

            // Create a new one if not
            if (groupResult == null)
            {
                // This must be a change or an add
                groupResult = new GroupingComparisonResult();

                // Only positive IDs are added, so a result for an added or removed room holds a
                // group ID for one estimate only.
                if (originalID > 0)
                    groupResult.AddGroupIDToEst1(originalID);
                if (currentID > 0)
                    groupResult.AddGroupIDToEst2(currentID);
            }

            return groupResult;
        }

        // Gets a matching comparison results, either from existing or by creating one
        private ItemComparisonResult GetItemComparisonResult(GroupingComparisonResult groupResult, int originalID, string originalAction, int currentID, string currentAction)
        {
            ItemComparisonResult itemResult = null;

            // See if anything was matched first
            if (groupResult.ItemResults.Count > 0)
                itemResult = groupResult.ItemResults.FirstOrDefault(item => originalID > 0 ? item.ItemID1 == originalID && item.ItemAct1 == originalAction : item.ItemID2 == currentID && item.ItemAct2 == currentAction);

            // Create a new one if not
            if (itemResult == null)
            {
                // This must be a change or an add
                itemResult = new ItemComparisonResult { ItemID1 = originalID, ItemAct1 = originalAction, ItemID2 = currentID, ItemAct2 = currentAction };
            }

            return itemResult;
        }

        // Generate and save the subtotals needed for the QR Report
        private void SaveSubTotals()
        {
            // Calculated Estimate

            // Standard items changes
            ItemComparisonAmounts stdChanges = _comparisonResults.GetTotalBaseAmounts(true).GetTotalChanges();
            AddQrTotal(QRDataResultType.SubTotal, stdChanges);
            
            // BSC items
            ItemComparisonAmounts bscTotals = _comparisonResults.BSCs.BaseAmounts.GetTotalChanges();
            AddQrTotal(QRDataResultType.BSC, bscTotals);

            // Add all sales taxes
            ItemComparisonAmounts salesTaxTotals = _comparisonResults.TotalSalesTaxes.GetTotalChanges();
            AddQrTotal(QRDataResultType.SalesTax, salesTaxTotals);

            // Sub1
            ItemComparisonAmounts addon2totals = _comparisonResults.TotalAddons2.GetTotalChanges();
            AddQrTotal(QRDataResultType.Overhead, addon2totals);

            // Sub2
            ItemComparisonAmounts addon1totals = _comparisonResults.TotalAddons1.GetTotalChanges();
            AddQrTotal(QRDataResultType.Profit, addon1totals);

            // Non-Owned Overwrites (Adds)
            ItemComparisonAmounts overwrites = _comparisonResults.TotalOverwrites; // ACVTotal can be negative
            AddQrTotal(QRDataResultType.Overwrites, overwrites);

            // Non-Owned Underwrites (Deducts)
            ItemComparisonAmounts underwrites = _comparisonResults.TotalUnderwrites; // Values need to be negated for the absolute values
            // Underwrites are stored negated, so an underwrite total of -120 RCV is written as
            // 120.
            AddQrTotal(QRDataResultType.Underwrites, -underwrites.RcvTotal, -underwrites.RecDeprecTotal, -underwrites.AcvTotal);

            // Net (Net changes was condensed into just 1 column, the absolute of the overwrites/underwrites is used for the ACV)
            ItemComparisonAmounts netTotals = _comparisonResults.TotalChanges;
            AddQrTotal(QRDataResultType.Changes, netTotals.RcvTotal, netTotals.RecDeprecTotal, (Math.Abs(overwrites.AcvTotal) + Math.Abs(underwrites.AcvTotal)));


            // Total Project
            ItemComparisonPair grandTotals = _comparisonResults.GetGrandTotals(false);
            AddQrTotal(QRDataResultType.OrigEstTotal, grandTotals.Amounts1);

            // Percentage
            AddQrTotal(QRDataResultType.Error, _comparisonResults.GetTotalRCVErrorPercentage(), _comparisonResults.GetTotalRecDeprecErrorPercentage(), _comparisonResults.GetTotalACVErrorPercentage());
        }

        // Adds the sub total section data lines to the database
        private void AddQrTotal(QRDataResultType id, ItemComparisonAmounts amts)
        {
            var qrTotal = new QrDataTotalDoc { ID = id, RCV = amts.RcvTotal, Depreciation = amts.RecDeprecTotal, ACV = amts.AcvTotal };
            _qrEstData.CurrentEstData.QrData.Totals.Add(qrTotal);
        }
        private void AddQrTotal(QRDataResultType id, double rcv, double dep, double acv)
        {
            var qrTotal = new QrDataTotalDoc { ID = id, RCV = rcv, Depreciation = dep, ACV = acv };
            _qrEstData.CurrentEstData.QrData.Totals.Add(qrTotal);
        }

        // Get the xref ID of the default non-owned reason
        private int GetMatchedXaReasonID(ItemACVDiffReasons r)
        {
            // Convert from one enum to the other
            int defaultReason = (int)GetItemReason(r);

            // Search the list of default reasons
            foreach (object[] reasons in _qrReasons)
            {
                if ((int)reasons[2] == defaultReason)
                    return (int)reasons[0];
            }
            return -1;
        }

        // Get the default non-owned reason of the item
        private QRItemReasonType GetItemReason(ItemACVDiffReasons r)
        {
            switch (r)
            {
                case ItemACVDiffReasons.None:
                    return QRItemReasonType.NonOwned;
                    
                case ItemACVDiffReasons.DepPVFInsufficientCap:
                    return QRItemReasonType.DepreciationRemain;

                case ItemACVDiffReasons.DepsSufficientCapButDepRate:
                    return QRItemReasonType.DepreciationRate;

                case ItemACVDiffReasons.DepsInsuffCapAndDepPVF:
                    return QRItemReasonType.Both;

                case ItemACVDiffReasons.AgeLifeLifeRemainAge:
                    return QRItemReasonType.Age_Life;
                    
                case ItemACVDiffReasons.PVFPVFOtherThanAgeLife:
                    return QRItemReasonType.LifeRemain;
                    
                case ItemACVDiffReasons.DepRateOtherThanLabor:
                    return QRItemReasonType.ManualRate;
                    
                case ItemACVDiffReasons.MFODepPriorRoofJobCalcResult:
                    return QRItemReasonType.PriorRoof;

                default:
                    return QRItemReasonType.NonOwned;
            }
        }

        // Sets the mappings for the triple list of rooms
        private void RoomMappingChanged(RoomGroup changedRoom)
        {
            // Set mapping if changing removed rooms or added rooms
            if (changedRoom.SelectedMapping.Value == REMOVED || changedRoom.SelectedMapping.Value == ADDED)
            {
                // Remove the existing mapping if any
                if (changedRoom.MappedToRoom != null)
                    changedRoom.MappedToRoom.MappedToRoom = null;
    
                changedRoom.MappedToRoom = null;
                return;
            }

            // Find the other group is being changed in
            RoomGroup otherContainer = (changedRoom == SelectedOriginalRoom) ? CurrentRoomsTree : OriginalRoomsTree;
            var mappedRoom = otherContainer.FirstOrDefault(room => room.ID == changedRoom.SelectedMapping.Key);
            if (mappedRoom == null)
                return;

            // Set the mapping
            changedRoom.MappedToRoom = mappedRoom;
        }

        // Sets or removes the mapping of the changed item
        private void ItemMappingChanged(ItemGroup changedItem)
        {
            // Set mapping if the item has been marked as mapped
            if (changedItem.SelectedMapping == HAS_BEEN_MAPPED)
            {
                // Combo items and ones that have already been mapped are not selectable
                if (SelectedOriginalItem == null || SelectedCurrentItem == null || 
                    SelectedOriginalItem.HasSubItems || SelectedCurrentItem.HasSubItems)
                {
                    // Remove the existing mapping
                    changedItem.SelectedMapping = null;
                    return;
                }

                // Make sure the rooms are mapped to each other as well
                SelectedOriginalRoom.MappedToRoom = SelectedCurrentRoom;

                // Set the mapping
                changedItem.MappedToItem = ( changedItem == SelectedOriginalItem ) ? SelectedCurrentItem : SelectedOriginalItem;
                return;
            }
            
            // Remove the existing mapping if any
            if (changedItem.MappedToItem != null)
                changedItem.MappedToItem.MappedToItem = null;

            changedItem.MappedToItem = null;
        }
        #endregion
	}
}
