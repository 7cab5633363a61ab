/*
 * Manages estimate line items: moving an item between availability states (scenario, replacement,
 * upgrade), keeping its auto-created notes in step, deciding whether lines accumulate into totals,
 * gating depreciation and factor options, inserting or appending lines, and expanding placeholders
 * in descriptions and notes. The attached items of a line are the entries that follow it in its
 * group's list with Attached set, up to the first entry without it. LIN_ChangeAvailability drives
 * the main path: it snapshots the old state, rewrites availability and replacement links on the
 * item and its attached run, then rebuilds the notes through LIN_AdjustAttachedAvailabilityNotes
 * and refreshes totals. QuickLookup is kept in sync with each document change so later lookups see
 * the new scenario and replacement sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using ItemDocExtensions = Jalterel.Core.Project.Extensions.ProjDoc.ItemDocExtensions;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Busi
{
	public abstract partial class EstDataBase
	{
		#region Protected Declarations

		/// <summary>
		/// Sets the attached dead note to follow its references Availability
		/// </summary>
		public void LIN_AdjustAttachedAvailabilityNotes(IItemDoc item, IGroupingDoc group)
        {
            // Both note kinds are deleted first so the switch below always starts from no
            // availability note; without this a change from an upgrade to a scenario type would
            // leave the old upgrade note beside the new one. Each call removes at most the first
            // matching note in the attached run.
            LIN_DeleteAttachedNote(item, group, ItemAutoCreatedType.AvailabilityNote);
            LIN_DeleteAttachedNote(item, group, ItemAutoCreatedType.AvailabilityUpgradeNote);
            
            // Every branch uses the plain availability note type except the upgrade branch, which
            // switches it to AvailabilityUpgradeNote.
            var noteTypeCreated = ItemAutoCreatedType.AvailabilityNote;
            var note = string.Empty;
            switch (item.Availability)
            {
                case ItemAvailabilityType.ItemPotentiallyAdded:
                    note = RS.SCEN_ADDED(item.Scenario);
                    break;
                case ItemAvailabilityType.ItemPotentiallyRemoved:
                    note = RS.SCEN_REMOVED(item.Scenario);
                    break;
                case ItemAvailabilityType.ItemPotentiallyReplacesAnother:
                    // The note text is built from the ids the item replaces together with its
                    // scenario name.
                    note = RS.SCEN_REPLACES(GetReplacementItems(item.Replaces), item.Scenario);
                    break;

                 case ItemAvailabilityType.ItemReplacesAnother:
                    note = RS.PERM_REPLACES(GetReplacementItems(item.Replaces));
                    break;
                case ItemAvailabilityType.PotentialItemAdded:
                    note = RS.PERM_ADDED;
                    break;
                case ItemAvailabilityType.PotentialItemRemoved:
                    note = RS.PERM_REMOVED;
                    break;
                case ItemAvailabilityType.Upgrade:
                case ItemAvailabilityType.UpgradePwiWithAssociations:
                case ItemAvailabilityType.UpgradePwiNoAssociations:
                    // The upgrade types share one branch; the coverage type of the item's summary
                    // line picks the wording of the upgrade note.
                    ISumItemDoc itemRef;
                    AdditionalCovType addlCovType;
                    // If the summary line or its coverage cannot be resolved, the note text falls
                    // back to the Upgrade coverage type, so an upgrade item always gets an upgrade
                    // note.
                    if (!Estimate.Get(Estimate.GetSumIDFromLinID(item.ID), out itemRef) ||
                        !Estimate.GetAdditionalCovType(itemRef.CoverageID, out addlCovType))
                    {
                        addlCovType = AdditionalCovType.Upgrade;
                    }

                    note = GetNoteTextForUpgradeItem(item.Availability, addlCovType, item.Replaces);
                    noteTypeCreated = ItemAutoCreatedType.AvailabilityUpgradeNote;
                    break;

                // Any availability not listed above lands here, and a note is only made when
                // QuickLookup reports that another item permanently replaces this one.
                default:
                    //if potentially replaced-by, send to client with text since their can be 0-to-many replaced objects
                    IReadOnlySet<int> replaces;
                    ItemReplacedByType type;
                    if (QuickLookup.GetReplacedBy(item.ID, out replaces, out type) && 
                       type == ItemReplacedByType.ItemReplacedByAnother)
                    {
                        note = RS.PERM_REPLACED(GetReplacementItems(replaces));
                    }
                    else
                    {
                        // Returning here leaves the item with neither availability note, since
                        // both were deleted above.
                        return;
                    }
                    break;
            }

            // The note copies availability, filter exclusion and sketch type from its item, so the
            // availability and filter checks in this class treat note and item alike. It is
            // inserted directly after the item under the next free line id, with 0 as the creating
            // id.
            var trContainer = CreateNewTransferContainerWithItem();
            trContainer.Item.Type = TransferItemType.Note;
            trContainer.Item.ItemNote.Text = note;
            trContainer.Item.Attached = true;
            trContainer.Item.ItemAutoCreated = noteTypeCreated;
            trContainer.Item.Availability = item.Availability;
            trContainer.Item.FilterExcluded = item.FilterExcluded;
            trContainer.Item.SketchAlgorithmType = item.SketchAlgorithmType;
            LIN_InsertItemIgnoreSplit(group.ID, item.ID, Estimate.GetNextAvailLinID(), trContainer, 0, LinInsertSource.Standard, false);
		}

        /// <summary>
        /// Returns true at the first transfer item that is an upgrade item, replaces something, is
        /// replaced by another item through its RefItemID, or is itself an auto-created
        /// availability note; an empty container yields false.
        /// </summary>
        public bool LIN_ContainsUpgradeItems(ITransferContainerDoc container)
        {
            foreach (var trItem in container.Items.Items)
            {
                if (ItemDocExtensions.IsUpgradeItem(trItem.Availability) || trItem.Replaces.Count > 0 || IsItemReplacedByAnother(trItem.RefItemID))
                {
                    return true;
                }

                if (trItem.ItemAutoCreated == ItemAutoCreatedType.AvailabilityNote ||
                    trItem.ItemAutoCreated == ItemAutoCreatedType.AvailabilityUpgradeNote)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Ids that do not resolve to an item are skipped, so a list of only unknown ids yields
        /// false.
        /// </summary>
        public bool LIN_IsAnyItemsUpgradeOrUpgraded(IList<int> selectedIds)
        {
            if (selectedIds == null)
            {
                return false;
            }

            // True at the first found item that is either an upgrade item itself or has been
            // upgraded by another item.
            foreach (var id in selectedIds)
            {
                IItemDoc item;
                if (Estimate.Get(id, out item))
                {
                    if (ItemDocExtensions.IsUpgradeItem(item.Availability))
                    {
                        return true;
                    }

                    if (IsUpgradedItem(id))
                    {
                        return true;
                    }
                }
            }

            return false;

        }

	    /// <summary>
	    /// Does Note with type exist as the next linked item
	    /// </summary>
	    /// <param name="item">LIN to use as starting point</param>
	    /// <param name="group">Parent</param>
	    /// <param name="type">type to search for</param>
	    public bool LIN_DoesNoteTypeExist(IItemDoc item, IGroupingDoc group, ItemAutoCreatedType type, out int noteID)
	    {
	        // noteID stays -1 whenever the method returns false. IndexOf yields -1 for an item not
	        // in the group, which makes pos 0 and starts the scan at the first entry.
	        noteID = -1;
	        var pos = group.Items.Items.IndexOf(item) + 1;

            // Only the attached run after the item is searched. For entries [A, n1 attached note,
            // n2 attached upgrade note, B], a search from A finds n2, while a search for a type
            // not in the run stops at B and returns false.
            foreach (IItemDoc candidate in group.Items.Items.Skip(pos))
		    {
		        if (candidate.Attached == false)
		        {
		            return false;
		        }
                
                if (candidate.ItemAutoCreated == type)
		        {
		            noteID = candidate.ID;
                    return true;
                }
		    }
		    return false;
	    }

	    /// <summary>
	    /// Determine if item is linked to something else
	    /// </summary>
	    public bool LIN_AssociatedWithOtherItems(IItemDoc item)
	    {
	        IReadOnlySet<int> replaces;
	        ItemReplacedByType type;
	        // An item counts as linked when it replaces something or when GetReplacedBy reports a
	        // non-null, non-empty set of items replacing it.
	        return item.Replaces.Count > 0 || (GetReplacedBy(item.ID, out replaces, out type) && replaces != null && replaces.Count > 0);
	    }

		/// <summary>
		/// An item that will exist (always, in a perm case) after the user 
		/// makes a decision on an associated item.
		/// </summary>
		public bool LIN_ChangeAvailability(int itemID, ItemAvailabilityType type, string scenario, IReadOnlySet<int> replaces)
		{
			IItemDoc item;
			IGroupingDoc group;

			// An unknown id returns false and leaves the estimate untouched; otherwise the result
			// is that of the item overload.
			return Estimate.Get(itemID, out item, out group) && LIN_ChangeAvailability(item, group, type, scenario, replaces);
		}

		public virtual bool LIN_ChangeAvailability(IItemDoc item, IGroupingDoc group, ItemAvailabilityType type, string scenario, IReadOnlySet<int> replaces)
		{
            // Old availability, replaces set and initial-settlement accumulation are captured
            // before any change, because the replacement handling and the totals update below
            // compare old against new.
            var origAvailability = item.Availability;
            var origReplaces = item.Replaces;
		    var origInitialAccumValue = LIN_DoesItemAccumulateInInitialSettlement(item.ID);
            //keep track of which items were originally replaced(old) and save orig accumulate
		    var replacesOrigAccumulate = GetReplacesOrigAccum(origReplaces, replaces);

            //set the availability & the status of attached notes to that availability
			item.Availability = type;
			// The trailing attached items take the same availability as their item; the loop ends
			// at the first non-attached entry.
			int pos = group.Items.Items.IndexOf(item) + 1;
			foreach (IItemDoc candidate in group.Items.Items.Skip(pos))
			{
				if (candidate.Attached == false)
				{
					break;
				}
				candidate.Availability = type;
			}

            item.Scenario = scenario;
            //quick lookup and cache updates
            var itemID = item.ID;
		    // The scenario is written both to the document and to QuickLookup so the two stay in
		    // step.
		    QuickLookup.SetScenario(itemID, scenario);

            // Types that carry no replacement clear Replaces in the document and the cache;
            // replacement and upgrade types store the supplied set. Any other type leaves Replaces
            // and the cache as they were.
            switch (type)
            {
                case ItemAvailabilityType.Standard:
                case ItemAvailabilityType.ItemPotentiallyAdded:
                case ItemAvailabilityType.ItemPotentiallyRemoved:
                case ItemAvailabilityType.PotentialItemAdded:
                case ItemAvailabilityType.PotentialItemRemoved:                
                    item.Replaces = null;
                    //update cache
                    QuickLookup.SetReplaces(itemID, null);
                    break;
                case ItemAvailabilityType.ItemPotentiallyReplacesAnother:
                case ItemAvailabilityType.ItemReplacesAnother:
                case ItemAvailabilityType.Upgrade:
                case ItemAvailabilityType.UpgradePwiWithAssociations:
                case ItemAvailabilityType.UpgradePwiNoAssociations:
                    item.Replaces = replaces;
                    //update cache
                    QuickLookup.SetReplaces(itemID, item.Replaces);
                    break;
            }

		    // Replaced objects are updated when either the old or the new type is a replacement
		    // type, so moving into and moving out of a replacement both reach the other items. The
		    // third argument tells the handler whether the type changed.
		    if (type == ItemAvailabilityType.ItemPotentiallyReplacesAnother ||
		        type == ItemAvailabilityType.ItemReplacesAnother ||
		        origAvailability == ItemAvailabilityType.ItemPotentiallyReplacesAnother ||
		        origAvailability == ItemAvailabilityType.ItemReplacesAnother)
		    {
                //manage the replaced objects accordingly
                HandleItemScenarioReplaces(origReplaces, replaces, origAvailability != type, replacesOrigAccumulate, scenario);		        
		    }

            //handle attaching attached notes
            LIN_AdjustAttachedAvailabilityNotes(item, group);

            //determine new status on accumulation (sub/grp totals)
            var newInitialAccumValue = LIN_DoesItemAccumulateInInitialSettlement(item.ID);
		    // Totals are touched only when initial-settlement accumulation flips. For an item that
		    // accumulated before, a change to UpgradePwiNoAssociations always turns the value
		    // false and triggers the update.
		    if (newInitialAccumValue != origInitialAccumValue)
		    {		        
                AccumulateChangedUpdateTotals(item, group, type, itemID, newInitialAccumValue, origAvailability);
            }

			// Once the item and group are given, the method reports success regardless of which
			// branches ran.
			return true;
		}

		/// <summary>
		/// Passes false for fromSketch and otherwise forwards to the overload below.
		/// </summary>
		public bool LIN_ModifyItemNoPLCheck(int itemID, ITransferContainerWithItem newTrContainer,  bool isReplacement, bool ZeroQtyOK)
		{
			return LIN_ModifyItemNoPLCheck(itemID, newTrContainer, false, isReplacement, ZeroQtyOK);
		}

		/// <summary>
		/// Forwards true and false for the two extra flags, passes updateUI through, and discards
		/// the out value.
		/// </summary>
		public bool LIN_ModifyItemNoPLCheck(int itemID, ITransferContainerWithItem newTrContainer, bool fromSketch, bool isReplacement, bool ZeroQtyOK, bool updateUI = true)
		{
		    int ignored;
			return LIN_ModifyItemNoPLCheck(itemID, newTrContainer, fromSketch, true, isReplacement, ZeroQtyOK, out ignored, false, updateUI);
		}

	    /// <summary>
	    /// Check if one of the items contains depreciation or paid-if-incurred/
	    /// </summary>
	    /// <param name="linIDs">line item IDs</param>
	    /// <returns>whether or not one of the lines meet the condition</returns>
	    public bool LIN_ContainsItemWithDepreciationOrPWI(ICollection<int> linIDs)
	    {
	        // Each id is read into a fresh transfer container; the loop returns at the first
	        // match, and an empty collection yields false.
	        foreach (var id in linIDs)
	        {
	            var trContainer = CreateNewTransferContainerWithItem();

	            trContainer.Item.GetFromLinObj(trContainer.Container, GetGeneralDataProvider().GetTranslator(), Estimate, id);
                // Depreciation counts when a percentage is set, or when an age is set on an
                // age depreciation type.
                if (SysMath.CompareDoubles(trContainer.Item.Deprec, 0d) > 0 ||
                    (SysMath.CompareDoubles(trContainer.Item.Age, 0d) > 0 && trContainer.Item.DeprecType == DeprecType.Age))
                {
                    return true;
                }

	            // A line marked PaidIfIncurred also counts, even with no depreciation set.
	            if (trContainer.Item.PaidIfIncurred)
	            {
	                return true;
	            }
	        }

	        return false;
	    }

        /// <summary>
        /// Check if the item is an upgrade and it includes an item in the upgrade that does not have paidMaterial/paidLabor
        /// </summary>
        /// <param name="trItem">transfer item</param>
        /// <returns>result of check</returns>
        public bool LIN_IsUpgradedItemContainingItemWithoutPWI(ITransferItemDoc trItem)
        {
            // Only items QuickLookup marks as upgraded are checked, and of those only ones with a
            // replaced-by entry.
            if (!QuickLookup.IsUpgradedItem(trItem.RefItemID))
            {
                return false;
            }

	        IReadOnlySet<int> replaces;
	        ItemReplacedByType type;
	        if (!QuickLookup.GetReplacedBy(trItem.RefItemID, out replaces, out type))
	        {
	            return false;
	        }

	        // True as soon as one of the items returned by GetReplacedBy is not PaidIfIncurred; if
	        // all of them are, the result is false.
	        foreach (var id in replaces)
	        {
	            var trContainer = CreateNewTransferContainerWithItem();

	            trContainer.Item.GetFromLinObj(trContainer.Container, GetGeneralDataProvider().GetTranslator(), Estimate, id);
                if(!trContainer.Item.PaidIfIncurred)
                {
                    return true;
                }
	        }

            return false;
        }

        /// <summary>
        /// Check if item in the upgrade replaces another item and it contains remove and replace activity (found by id: LIN_ContainsRemoveAndReplaceActivity) 
        /// </summary>
        /// <param name="trItem">transfer item</param>
        /// <param name="replacesIDs">replaces IDs</param>
        /// <returns>result of check</returns>
        public bool LIN_ShouldReduceUpgradeActivity(ITransferItemDoc trItem, ICollection<int> replacesIDs)
        {
            // The activity check over replacesIDs runs last and only when the item's own activity
            // is "&" and it is an upgrade item, so the per-id loading is skipped otherwise.
            return trItem.Act == "&" && ItemDocExtensions.IsUpgradeItem(trItem.Availability) && LIN_ContainsRemoveAndReplaceActivity(replacesIDs);
        }

        /// <summary>
        /// Check if there is any items with a remove and replace activity.
        /// </summary>
        /// <param name="replacesIDs">replaces IDs</param>
        /// <returns>result of check</returns>
        public bool LIN_ContainsRemoveAndReplaceActivity(ICollection<int> replacesIDs)
        {
            // Each id is loaded into its own transfer container; an empty collection yields false.
            foreach (var id in replacesIDs)
            {
                var trContainer = CreateNewTransferContainerWithItem();

                trContainer.Item.GetFromLinObj(trContainer.Container, GetGeneralDataProvider().GetTranslator(), Estimate, id);
                if (trContainer.Item.Act == "&")
                {
                    return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Determines whether an item should be included when checking for duplicates.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        ///   True if the item should be included
        /// </returns>
        public bool LIN_ItemConsideredWhenDuplicateChecking(IItemDoc item)
        {
            // Only accumulating items that are not permanently replaced are included, and of
            // those only the ones the active filter does not exclude.
            if (!DoesAvailabiltyTypeAccumulate(item.Availability) || 
                IsItemPermanentlyReplacedByAnotherInScenario(item.ID))
            {
                return false;
            }

            // An active filter hides filter-excluded items from the duplicate check; with the
            // filter off the flag is ignored.
            if (Estimate.EstFilter.Active && item.FilterExcluded)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// An id that is not found is treated as not excluded. A non-attached line, or one whose
        /// parent cannot be found, is excluded when it does not accumulate.
        /// </summary>
        public bool LIN_IsItemExcluded(int linID)
        {
            IGroupingDoc group;
            IItemDoc item;
            if (Estimate.Get(linID, out item, out group))
            {
                IItemDoc attachedTo;
                if (!item.Attached || !item.GetItemAttachedTo(group, out attachedTo))
                {
                    return !LIN_DoesItemAccumulate(linID);
                }

                // An attached line with a parent is excluded when either it or its parent does not
                // accumulate.
                return !LIN_DoesItemAccumulate(attachedTo.ID) || !LIN_DoesItemAccumulate(linID);
            }

            return false;
        }

        /// <summary>
        /// This overload starts from whether the item itself fails to accumulate; with a parent,
        /// the result stays true only when the parent also fails to accumulate. For an item that
        /// does not accumulate under a parent that does, true &amp; false gives false.
        /// </summary>
        public bool LIN_IsItemExcluded(IItemDoc item, IItemDoc parentItem)
        {
            var isExcluded = !LIN_DoesItemAccumulate(item);
            if (parentItem != null)
            {
                isExcluded &= !LIN_DoesItemAccumulate(parentItem);
            }

            return isExcluded;
        }

        /// <summary>
        /// Determines whether the selected items have legal set of associated upgrade items
        /// </summary>
        /// <param name="curLinID">The cur lin id.</param>
        /// <param name="replacesIDs">The replaces ids.</param>
        public bool LIN_IsLegalSetoOfAssociatedUpgradeItems(int curLinID, ICollection<int> replacesIDs)
        {
            // An empty selection is always legal.
            if (replacesIDs.Count == 0)
            {
                return true;
            }
            
            // With one selected id the set is legal when the item is not found, nothing replaces
            // it, or every replacing item other than curLinID replaces nothing besides curLinID.
            // For item 7 replaced by {5 = curLinID, 9} where 9 replaces {7}, the copy for 9 is
            // {7}, Any is true, and the result is false.
            if (replacesIDs.Count == 1)
            {
                IItemDoc item;
                IReadOnlySet<int> replaces;
                ItemReplacedByType type;

                return !Estimate.Get(replacesIDs.First(), out item) ||
                       !GetReplacedBy(item.ID, out replaces, out type) ||
                       MakeIDRefListCopyWithoutID(replaces, curLinID).All(otherId =>
                        {
                            return !Estimate.Get(otherId, out item) || MakeIDRefListCopyWithoutID(item.Replaces, curLinID).Any() == false;
                        });
            }
             
            // With several selected ids the set is illegal as soon as one of them is replaced by
            // an item other than curLinID.
            foreach (var id in replacesIDs)
            {
                IItemDoc item;
                IReadOnlySet<int> replaces;
                ItemReplacedByType type;

                if (Estimate.Get(id, out item) &&
                    GetReplacedBy(item.ID, out replaces, out type) &&
                    MakeIDRefListCopyWithoutID(replaces, curLinID).Any())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a lazy Where sequence, so the filter runs each time the result is enumerated
        /// rather than building a separate list.
        /// </summary>
        private static IEnumerable<int> MakeIDRefListCopyWithoutID(IEnumerable<int> idRefList, int linID)
        {
            return idRefList.Where(x => x != linID);
        }

        public bool LIN_GetParentItemOfAttachment(IItemDoc item, IGroupingDoc group, out IItemDoc parentItem)
		{
			parentItem = null;
			// Only attached items have a parent; others return false with parentItem null.
			if (!item.Attached)
			{
				return false;
			}

			var pos = group.Items.Items.IndexOf(item);
			// Walks backward from the entry just before the item, and the first non-attached entry
			// is its parent. For [P, a1, a2], starting from a2 visits a1 and then P, which is
			// returned.
			foreach (IItemDoc candidate in group.Items.Items.Take(pos).Reverse())
			{
				if (!candidate.Attached)
				{
					parentItem = candidate;
					return true;
				}
			}

			return false;
		}


        
        /// <summary>
        /// The append overloads fill in Standard as the insert source and true for recalcQty, down
        /// to the last overload.
        /// </summary>
        public bool LIN_AppendItem(int grpID, int newItemID, ITransferContainerWithItem trContainer, int createdByID)
		{
		    return LIN_AppendItem(grpID, newItemID, trContainer, createdByID, LinInsertSource.Standard, true);
		}

        public bool LIN_AppendItem(int grpID, int newItemID, ITransferContainerWithItem trContainer, int createdByID, out int splitID)
        {
            return LIN_AppendItem(grpID, newItemID, trContainer, createdByID, LinInsertSource.Standard, true, out splitID);
        }

		public bool LIN_AppendItem(int grpID, int newItemID, ITransferContainerWithItem trContainer, int createdByID, LinInsertSource insertSource)
		{
		    return LIN_AppendItem(grpID, newItemID, trContainer, createdByID, insertSource, true);
        }

        public bool LIN_AppendItem(int grpID, int newItemID, ITransferContainerWithItem trContainer, int createdByID, LinInsertSource insertSource, bool recalcQty)
	    {
	        int splitID;
		    return LIN_AppendItem(grpID, newItemID, trContainer, createdByID, insertSource, recalcQty, out splitID);
		}

		public bool LIN_AppendItem(int grpID, int newItemID, ITransferContainerWithItem trContainer, int createdByID, LinInsertSource insertSource, bool recalcQty, out int splitID)
		{
			// splitID stays -1 when the group's last item cannot be found, and the method returns
			// false without inserting.
			splitID = -1;
            int lastLinID = 0;
	        // The new line is inserted after the group's current last item, which places it at the
	        // end of the group.
	        return GetLastItemInGrp(grpID, out lastLinID) && LIN_InsertItem(grpID, lastLinID, newItemID, trContainer, createdByID, insertSource, recalcQty, false, false, out splitID, true, true, true);
		}

		public bool LIN_DoesItemAccumulate(int linID)
		{
			IItemDoc item;
			// Fails when the id is unknown or the found item is null.
			return Estimate.Get(linID, out item) && item != null && LIN_DoesItemAccumulate(item.Availability, linID, item.FilterExcluded);
	    }

	    public bool LIN_DoesItemAccumulate(IItemDoc item)
	    {
	        return LIN_DoesItemAccumulate(item.Availability, item.ID, item.FilterExcluded);
	    }

	    /// <summary>
	    /// A line accumulates when its availability type accumulates, it is not permanently
	    /// replaced in its scenario, and it is not filter-excluded while the filter is active.
	    /// </summary>
	    public bool LIN_DoesItemAccumulate(ItemAvailabilityType availability, int itemId, bool isItemFilterExcluded)
	    {
	        return DoesAvailabiltyTypeAccumulate(availability) && 
	               !(IsItemPermanentlyReplacedByAnotherInScenario(itemId) || 
                     (Estimate.EstFilter.Active && isItemFilterExcluded));//if filter excluded 
	    }

	    public bool LIN_DoesItemAccumulateInInitialSettlement(int linID)
		{
			IItemDoc item;
			return Estimate.Get(linID, out item) && item != null && LIN_DoesItemAccumulateInInitialSettlement(item);
	    }

        public bool LIN_DoesItemAccumulateInInitialSettlement(IItemDoc item)
        {
            //shortcuts...
            var availability = item.Availability;
            // Settlement accumulation adds to the general rule by excluding the two UpgradePwi
            // types.
            if (!LIN_DoesItemAccumulate(availability, item.ID, item.FilterExcluded) ||
               availability == ItemAvailabilityType.UpgradePwiNoAssociations ||
               availability == ItemAvailabilityType.UpgradePwiWithAssociations)
            {
                return false;
            }

            IReadOnlySet<int> replaces;
            ItemReplacedByType type;
            // An item with a replaced-by entry of type UpgradedDoNotUseForSettlement is also left
            // out; one with no replaced-by entry stays in.
            return !GetReplacedBy(item.ID, out replaces, out type) || type != ItemReplacedByType.UpgradedDoNotUseForSettlement;
        }

		public bool LIN_ShouldDisableDepreciationOptions(ITransferItemDoc trItem)
		{
			// Treats the item as a non-summary line.
			return LIN_ShouldDisableDepreciationOptions(trItem, false);
		}

	    public bool LIN_ShouldDisableDepreciationOptions(ITransferItemDoc trItem, bool isSummary)
	    {
	        var act = trItem.Act;
	        // The checks run in order and the first one that holds disables the options: an empty
	        // selection code, a credit item, or an activity that is not legal or cannot
	        // depreciate.
	        if (trItem.Sel.Length == 0 || trItem.CreditItem || !Activity.IsLegal(act) || !Activity.CanDepreciate(act))
	        {
	            return true;
	        }

	        //Replacement text dependent on RFG being missing...(cov may still dcalc factor)
	        if ((trItem.MarkedForReplacement && IsReplacementVisible(trItem)) ||
	            (trItem.PaidIfIncurred && IsPWIVisible(trItem)))
	        {
	            return true;
	        }

	        //the item itself is an "replacement/addition"
	        if (ItemDocExtensions.IsUpgradeItem(trItem.Availability))
	        {
	            return true;
	        }

	        //are you replaced by like item in an 'upgrade/unserviceable PWI' availbility case..
	        if (IsUpgradedFromNonPWIItem(isSummary, trItem))
	        {
	            return true;
	        }
            
	        if (ShouldDisableDepreciationBecauseOfFactoring(trItem))
	        {
	            return true;
	        }

	        //cannot have depr. on flood removal protection
	        ICoverageDoc pCov;
	        // For estimates where IsFemaFlood holds and the item's coverage is found, the
	        // coverage's IsRemovalProtection alone decides the result.
	        if (Estimate.Info.IsFemaFlood() && Estimate.Get(trItem.KnownCoverageID, out pCov))
	        {
	            return pCov.IsRemovalProtection;
	        }

	        return false;
	    }

        private bool ShouldDisableDepreciationBecauseOfFactoring(ITransferItemDoc trItem)
        {
            // The first path needs the RoofingFactorOptions feature, ApplyFactor on the item, and
            // the coverage's factor filter matching the item.
            if (GetGeneralDataProvider().IsAvailable(AvailableEnum.RoofingFactorOptions) && trItem.ApplyFactor && ShouldFactorItemFromOptions(trItem))
            {
                return true;
            }

            ICoverageDoc pCov;
            // The second path applies only when neither FactorItems nor FactorOnlyReplaceItems is
            // available and the coverage is found.
            if (!GetGeneralDataProvider().IsAvailable(AvailableEnum.FactorItems) &&
                !GetGeneralDataProvider().IsAvailable(AvailableEnum.FactorOnlyReplaceItems) &&
                Estimate.Get(trItem.KnownCoverageID, out pCov))
            {
                // With ToggleFactor available, the coverage's ApplyFactor flag decides; otherwise
                // the numeric factor does, and a value strictly between 0 and 100 disables. A
                // Factor of 50 disables, while 0 or 100 does not.
                if (GetGeneralDataProvider().IsAvailable(AvailableEnum.ToggleFactor))
                {
                    if (pCov.ApplyFactor)
                    {
                        return true;
                    }
                }
                else if (pCov.Factor > 0 && pCov.Factor < 100)
                {
                    //Backward compatibility with "Coverage must allow user to specify amount" option prior to switchover
                    //to being controlled by what is chosen in state metadata
                    return true;
                }
            }

            return false;
        }

        public bool ShouldFactorItemFromOptions(ISumItemDoc sumItem)
        {
            ICoverageDoc pCov;
            // A summary item whose coverage is not found is never factored.
            if (!Estimate.Get(sumItem.CoverageID, out pCov))
            {
                return false;
            }

            
            // The item is factored only when the coverage applies a factor and its filter matches
            // the item's category, selection and activity.
            return pCov.ApplyFactor && IsItemInFilter(pCov.FactorItemFilter, sumItem.Cat, sumItem.Sel, sumItem.Act, Estimate.EmbeddedPL.CategoryForRemove);
        }

        public bool ShouldFactorItemFromOptions(ITransferItemDoc trItem)
        {
            ICoverageDoc pCov;
            return ShouldFactorItemFromOptions(trItem, out pCov);
        }

        public bool ShouldFactorItemFromOptions(ITransferItemDoc trItem, out ICoverageDoc coverage)
        {
            // coverage is returned to the caller even when ApplyFactor is off, so callers can read
            // it from the out parameter.
            if (!Estimate.Get(trItem.KnownCoverageID, out coverage))
            {
                return false;
            }

            return coverage.ApplyFactor && IsItemInFilter(coverage.FactorItemFilter, trItem.Cat, trItem.Sel, trItem.Act, Estimate.EmbeddedPL.CategoryForRemove);
        }

        public static bool IsItemInFilter(string filter, string cat, string sel, string act, string catForRemove)
        {
            // A null or empty filter matches every item.
            if (String.IsNullOrEmpty(filter))
            {
                return true;
            }

            return ExceptionsDocExtensions.IsTaxInList(filter, cat, sel, act, catForRemove); 
        }

	    /// <summary>
	    /// Given Item and Group, determines if the following note is the given type and attempts a delete if so
	    /// </summary>
	    /// <param name="item">LIN Object to reference</param>
	    /// <param name="group">Parent Item of the LIN Object</param>
	    /// <returns>The ID of the deleted note</returns>
	    public int? LIN_DeleteAttachedNote(IItemDoc item, IGroupingDoc group, ItemAutoCreatedType type)
	    {
	        // Only the attached run after the item is searched, and only the first note of the
	        // given type is deleted; the return value is that note's id, or null when the run
	        // holds none.
	        var pos = group.Items.Items.IndexOf(item) + 1;
	        foreach (IItemDoc candidate in group.Items.Items.Skip(pos))
	        {
	            if (candidate.Attached == false)
	            {
                    break;
	            }
                
                if(candidate.ItemAutoCreated == type)
	            {
	                LIN_ObjectDirectDel(candidate.ID, false, false);
                    return candidate.ID;
                }
	        }
            
	        return null;
        }

        /// <summary>
        /// An item that will exist (always, in a perm case) after the user 
        /// makes a decision on an associated item.
        /// </summary>
        public bool LIN_InsertItemIgnoreSplit(int grpID, int preceedingItemID, int newItemID, ITransferContainerWithItem trContainer, int createdByID, LinInsertSource insertSource, bool oldItemReplacedNone)
        {
            // Inserts after preceedingItemID and discards the split id; it forwards the same flags
            // as LIN_InsertItem below except that the last argument is fixed at true.
            int splitID;
            return LIN_InsertItem(grpID, preceedingItemID, newItemID, trContainer, createdByID, insertSource, true, false, oldItemReplacedNone, out splitID, true, false, true);
        }

		public bool LIN_InsertItem(int grpID, int preceedingItemID, int newItemID, ITransferContainerWithItem trContainer, int createdByID, LinInsertSource insertSource, bool oldItemReplacedNone, out int splitID, bool updateUI = true)
		{
            // Forwards updateUI in the last position; LIN_AppendItem passes different values for
            // several of these flags.
            return LIN_InsertItem(grpID, preceedingItemID, newItemID, trContainer, createdByID, insertSource, true, false, oldItemReplacedNone, out splitID, true, false, updateUI);
		}
        #endregion

        #region Public Declarations

        public virtual void ExpandDesc(int grpID, string old, string calc, double age, DeprecCondition DeprecCondition, IList<Tag> tags, out string expanded)
		{
			// expanded starts as the old text, so every early exit returns it unchanged.
			expanded = old;

			// When calc equals RS.DEFAULT no placeholders are replaced here.
			if (calc == RS.DEFAULT)
			{
				return; //calc will set to expanded
			}

			//STEP 1: Check against lookup. If we find a replacement, do it.
			int length, start;
			bool spaces;
			string tag;
            
            // Surface and waste text are computed on first use and reused for later occurrences of
            // the same tag within this call.
            string surface = null;
            string waste = null;
            // Each pass finds the next tag with its start and length and splices the replacement
            // into expanded.
            while (GetDescVar(expanded, out tag, out start, out length, out spaces))
			{
			    string replacement;
                switch (tag)
			    {
                    case "A":
                        // "N2" formats with two decimals and group separators in the current
                        // culture, so an age of 12.5 becomes "12.50".
                        replacement = age.ToString("N2");
                        break;
                    case "U":
                        replacement = DeprecConditionMethods.GetName(DeprecCondition); 
                        break;
                    case "V":
                            if (surface == null)
                                surface = GetSurfaceReplaceText(calc, grpID);
                            replacement = surface;
                        break;
                    case "W":
                            if (waste == null)
                               waste = GetWasteReplaceText(calc);
                            replacement = waste;
                        break;
			        default:
                        // tags is cast with as, so a list that is not a TagCollection reaches
                        // GetTagReplaceText as null.
                        replacement = GetTagReplaceText(tag, tags as TagCollection);
                        break;
			    }
                                
                if (replacement != null)
				{
					// The text before the tag, an optional space, the replacement and any text
					// after the tag are joined. With start 4 and length 3 in a 10-character
					// string, characters 0-3 are kept, then the replacement, then characters 7-9.
					expanded = expanded.Substring(0, start) + (spaces ? " " : "") + replacement + (expanded.Length > start + length ? expanded.Substring(start + length) : "");
				}
            }
		}

		public string ExpandNote(string rawNote, int noteItmID)
		{
			IItemDoc note;
			IGroupingDoc group;
		    // An id that does not resolve returns the raw note unchanged.
		    return !Estimate.Get(noteItmID, out note, out group)  ? rawNote : ExpandNote(rawNote, note, group);
		}

        /// <summary>
        /// Determines whether the given lin is included when filtering is on/off
        /// </summary>
	    public bool IsLinInFilter(int itemID)
	    {
	        IItemDoc item;
	        return Estimate.Get(itemID, out item) && IsLinInFilter(item);
	    }

        /// <summary>
        /// Determines whether the given lin is included when filtering is on/off
        /// </summary>
        public bool IsLinInFilter(IItemDoc item)
	    {
	        // Uses the estimate's current ShowExcluded setting.
	        return IsLinInFilter(item, Estimate.UI.ShowExcluded);
	    }

        /// <summary>
        /// Determines whether the given lin is included when filtering is on/off
        /// </summary>
        public bool IsLinInFilter(IItemDoc item, bool showExcluded)
	    {
            // A line is shown when the active filter does not exclude it and its availability is
            // not Excluded.
            if ((!Estimate.EstFilter.Active || !item.FilterExcluded) && item.Availability != ItemAvailabilityType.Excluded)
            {
                return true;
            }

	        // Otherwise it is shown only when excluded lines are being displayed, its availability
	        // is Excluded, and the filter does not exclude it. With the filter off, availability
	        // Excluded and showExcluded false, the result is false.
	        return (showExcluded && item.Availability == ItemAvailabilityType.Excluded) && (!Estimate.EstFilter.Active || !item.FilterExcluded);
	    }

		public string ExpandNote(string rawNote, IItemDoc noteItem, IGroupingDoc group)
		{
			// Only attached notes containing a "{" are expanded; all other text comes back as
			// given.
			if (noteItem.Attached != true || !rawNote.Contains("{"))
			{
				return rawNote;
			}

			// noteItem is reassigned to the parent of the note, and expansion uses it only when
			// that parent is a summary reference line.
			return !noteItem.GetItemAttachedTo(group, out noteItem) || noteItem.Type != ItemDocType.SummaryRef 
                ? rawNote : ExpandNoteFromSumRefLineItem(rawNote, noteItem, group);
		}

        /// <summary>
        /// Unlike ExpandNote, this works from any line id: a summary reference line is expanded
        /// directly, and any other line is expanded through the line it is attached to.
        /// </summary>
        public string ExpandNoteFromLineItem(string rawNote, int itemID)
        {
            IItemDoc item;
            IGroupingDoc group;
            if (!rawNote.Contains("{") || !Estimate.Get(itemID, out item, out group))
            {
                return rawNote;
            }

            if (item.Type == ItemDocType.SummaryRef)
            {
                return ExpandNoteFromSumRefLineItem(rawNote, item, group);
            }

            // The return value is not checked here; the out value is tested for null on the next
            // line instead.
            item.GetItemAttachedTo(group, out item);
            return (item != null && item.Type == ItemDocType.SummaryRef) 
                ? ExpandNoteFromSumRefLineItem(rawNote, item, group) : rawNote;
        }
        #endregion
	}
}
