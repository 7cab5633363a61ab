using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections;
using System.Windows.Input;
using System.Windows;
using Core.Sys;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Busi.PL;
using Sketch;
using EstimatingRes = Core.Data.Res.RS;

using Ixrerio.Busi.Transfer;
using Microsoft.Win32;

//This class extends EstimateDoc (in Ixrerio.Data.ProjDoc) so that any data manipulation
//will also alter the XWorks document regardless of where the manipulation originated

namespace Ixrerio.Busi.EstimateData
{
    //this is the class extension, that is based off the base events with the added complexity
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        public int GetCoverageID([NotNull]ItemDoc item)
        {
            switch (item.Type)
            {
                case Ixrerio.Data.ProjDoc.ItemType.SummaryRef:
                    ItemSummaryRefDoc itemSummaryRef;
                    if (!item.GetSummaryRef(out itemSummaryRef))
                        return 0;

                    // Only items with a summary ref have a coverage; an item without one returns 0
                    // and takes no other path.
                    return GetCoverageIDFromSum(itemSummaryRef.SumRef);

                case Ixrerio.Data.ProjDoc.ItemType.Note:
                    ItemNoteDoc itemNoteObj;
                    // Unlike GetCoverageIDs, the result of the lookup is not checked here, so the
                    // out value is used even when the lookup fails.
                    item.GetNote(out itemNoteObj);
                    return itemNoteObj.CoverageID;
                case Ixrerio.Data.ProjDoc.ItemType.Image:
                    ItemImageDoc itemImageObj;
                    item.GetImage(out itemImageObj);
                    return itemImageObj.CoverageID;
                case Ixrerio.Data.ProjDoc.ItemType.Sound:
                    ItemSoundDoc itemSoundObj;
                    item.GetSound(out itemSoundObj);
                    return itemSoundObj.CoverageID;
                default:
                    throw new Exception("Unknown Item type in GetCoverage");
            }
        }

        /// <summary>
        /// Pull the coverage id of this item.  For an item with a summary this may be null sublimit i.e. 0.  
        /// </summary>
        public void GetCoverageIDs([NotNull] ItemDoc item, out int covID, out int subCovID)
        {
            //not all items have a subcoverage defined so let's default that to 0
            covID = subCovID = 0;
            
            switch (item.Type)
            {
                case Ixrerio.Data.ProjDoc.ItemType.SummaryRef:
                    ItemSummaryRefDoc itemSummaryRef;
                    SumItemDoc sumObj;
                    if (item.GetSummaryRef(out itemSummaryRef) && Get(itemSummaryRef.SumRef, out sumObj))
                    {
                        covID = sumObj.CoverageID;
                        subCovID = sumObj.SublimitCoverage;
                        return;
                    }
                    break;
                case Ixrerio.Data.ProjDoc.ItemType.Note:
                    ItemNoteDoc itemNoteObj;
                    if (item.GetNote(out itemNoteObj))
                    {
                        covID = itemNoteObj.CoverageID;
                        subCovID = itemNoteObj.SublimitCoverage;
                        return;
                    }
                    break;
                case Ixrerio.Data.ProjDoc.ItemType.Image:
                    ItemImageDoc itemImageObj;
                    if (item.GetImage(out itemImageObj))
                    {
                        covID = itemImageObj.CoverageID;
                        return;
                    }
                    break;
                case Ixrerio.Data.ProjDoc.ItemType.Sound:
                    ItemSoundDoc itemSoundObj;
                    if (item.GetSound(out itemSoundObj))
                    {
                        covID = itemSoundObj.CoverageID;
                        return;
                    }
                    break;
                default:
                    throw new Exception("Unknown Item type in GetCoverageIDs");
            }
        }

        //Did all of our line items contain the sketch options that we would require
        public bool LineItemsContainSambrimeRelOptionsAndSku(GroupMarks marks, int sumId)
        {
            if (marks == null)
                return false;

            QuickLookupSums quickLookupSum = QuickLookup.QLSums;
            // Only line items linked to this summary whose group is marked are compared; other
            // links are skipped.
            int numberOfLineItems = quickLookupSum.GetNumLinLinks(sumId);
            bool firstIteration = true;
            Dictionary<string, string> sketchOptionsOriginal = null;

            // walk thru all lineitem and check that replaced parts contain same options and sku so that we 
            // could merge them
            for (int i = 0; i < numberOfLineItems; i++)
            {
                QLLinItem qlLinItem = quickLookupSum.GetNthLinLink(sumId, i);
                if (marks.IsMarked(qlLinItem.GrpID))
                {
                    // this is one of the nexttaglineitems - lookup docobject and compare skus
                    ItemDoc item;
                    Get(qlLinItem.LinID, out item);
                    // The first marked line item sets the reference options, and every later
                    // marked item must match them exactly. No marked items, or just one, returns
                    // true.
                    if (firstIteration)
                    {
                        sketchOptionsOriginal = GetSketchOptionDict(item.ItemOptions);
                        firstIteration = false;
                    }
                    else 
                    {
                        if (!ComparbrimeRelOptions(sketchOptionsOriginal, GetSketchOptionDict(item.ItemOptions)))
                            return false;
                    }
                }
            }
            return true;
        }

        private static bool ComparbrimeRelOptions(Dictionary<string, string> sketchOptionList1, Dictionary<string, string> sketchOptionList2)
        {
            if (sketchOptionList1 == null && sketchOptionList2 == null)
                return true;

            if (sketchOptionList1 == null || sketchOptionList2 == null)
                return false;

            if (sketchOptionList1.Count != sketchOptionList2.Count)
                return false;

            string option2;
            foreach (KeyValuePair<string, string> option1 in sketchOptionList1)
            {
                if (!sketchOptionList2.TryGetValue(option1.Key, out option2)){
                    return false;
                }
                // An ordinal comparison would ignore the culture; String.Compare with two
                // arguments is case-sensitive but compares by culture.
                if (String.Compare(option2, option1.Value) != 0)
                    return false;
            }
            return true;
        }

        private static Dictionary<string, string> GetSketchOptionDict(string options)
        {
            string optionsString = options;
            // Null or empty options give null, which ComparbrimeRelOptions treats as equal only to
            // another null.
            if (String.IsNullOrEmpty(optionsString))
                return null;

            string[] optionList = optionsString.Split(new char[] { ';' });
            if (optionList.Length == 0)
                return null;

            Dictionary<string, string> sketchOptionList = new Dictionary<string, string>();

            foreach ( string option in optionList)
            {
                string[] optionKeyValue = option.Split(new char[] {':'});
                    
                // Keeps only well-formed "key:value" entries. An empty key or value, an extra ':'
                // or a repeated key is skipped, and for a repeated key the first value wins. For
                // example, "a:1;b:2;a:3" gives {a=1, b=2}.
                if ( (optionKeyValue.Length == 2) && !String.IsNullOrEmpty(optionKeyValue[0]) 
                    && !String.IsNullOrEmpty(optionKeyValue[1]) 
                    && !sketchOptionList.ContainsKey(optionKeyValue[0]))
                {
                    sketchOptionList.Add(optionKeyValue[0], optionKeyValue[1]);
                }
                
            }

            return sketchOptionList;
        }

        public static string CreateWebItemNote(string vendor, XWDateTime priceDate, SearchResultItem.SourceEnum source)
        {
            switch (source)
            {
                case SearchResultItem.SourceEnum.NexTag:
                    return EstData.CreateNexTagItemNote(vendor, priceDate);

                case SearchResultItem.SourceEnum.Amazon:
                    return EstData.CreateAmazonItemNote(vendor, priceDate);

                case SearchResultItem.SourceEnum.Google:
                    return EstData.CreateGoogleItemNote(vendor, priceDate);

                case SearchResultItem.SourceEnum.Ebay:
                    return EstData.CreateEbayItemNote(vendor, priceDate);
                default:
                    // An unrecognised source gives an empty note, not an error.
                    return "";                    
            }            
        }
        
        private static string CreateNexTagItemNote(string vendor, XWDateTime priceDate)
        {
            string itemNote = "";

            // Both the vendor and the date are needed, otherwise the note stays empty.
            if ((vendor != null) && (priceDate != null))
            {
                itemNote += EstimatingRes.NEXTAG_ITEM_AVAILABLE_FROM(vendor, priceDate.ToShortDateString());
            }
            return itemNote;
        }

        private static string CreateAmazonItemNote(string vendor, XWDateTime priceDate)
        {
            string itemNote = "";

            if ((vendor != null) && (priceDate != null))
            {
                itemNote += EstimatingRes.AMAZON_ITEM_AVAILABLE_FROM(vendor, priceDate.ToShortDateString());
            }
            return itemNote;
        }

        private static string CreateEbayItemNote(string vendor, XWDateTime priceDate)
        {
            string itemNote = "";

            if ((vendor != null) && (priceDate != null))
            {
                itemNote += EstimatingRes.EBAY_ITEM_AVAILABLE_FROM(vendor, priceDate.ToShortDateString());
            }
            return itemNote;
        }

        private static string CreateGoogleItemNote(string vendor, XWDateTime priceDate)
        {
            string itemNote = "";

            if ((vendor != null) && (priceDate != null))
            {
                itemNote += EstimatingRes.GOOGLE_ITEM_AVAILABLE_FROM(vendor, priceDate.ToShortDateString());
            }
            return itemNote;
        }
        #region Inserters
        /// <summary>
        /// Handles insertion of a new line object.  Returns true if the line item was successfully inserted, false otherwise.
        /// </summary>
        /// <param name="grpID">The grouping id to attach the item to.</param>
        /// <param name="preceedingItemID">The item id preceding it (hierarchically speaking).</param>
        /// <param name="item">The item doc to insert.</param>
        /// <remarks>
        /// You must pass in a non attached item (the only exception being the modify cycle)
        /// </remarks>
        public bool LIN_InsertLinObj(int grpID, int preceedingItemID, [NotNull]ItemDoc item, bool fromModification)
        {
            //find the group that the new line item is in.
            GroupingDoc grp;

            if (!Get(grpID, out grp))
                return false;

            ItemsDoc items = grp.Items;

            ItemDoc currItem = null;
            if (preceedingItemID != 0)
            {
                //Get the preceeding item from the itemlist in the group.
                if (!Get(preceedingItemID, out currItem))
                    //preceding item wasn't found
                    return false;

                // the preceding item is expected to be in the same group. If it is not, then a line item from a different group has been
                // dragged into this grouping. Insert the new line item at the end of this group instead.
                if (currItem.GrpID != grpID)
                {
                    // A preceding item from another group means the item was dragged in from
                    // elsewhere; the insert falls back to the group's last item, or to the start
                    // of the group if that item cannot be found.
                    currItem = null;

                    int itemId;
                    if (GetLastItemInGrp(grpID, out itemId))
                    {
                        if (Get(itemId, out currItem) == false)
                            currItem = null;
                    }
                }
            }

            if (currItem == null)
            {
                ItemDoc firstItem;

                //Seek to the beginning of the item list for the grouping.
                items.Add((items.GetFirst(out firstItem)) ? firstItem : null, item);
            }
            else
            {
                // When an item is modified, the item being replaced is being removed and a new line item added. 
                // This new line item is refered to as the modifying item.
                // When a replacing line item is not attached this means that there is not a labor minimum 
                // associated with it, so we do not need to handle the labor minimum.
                // When a modifying item is attached, this means it will be atttached to the end of the labor 
                // minimum for the product type(neck, band etc). And thus we need to handle the labors 
                // minimums.                
                if (fromModification == false || item.Type != Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
                {
                    int amendedLaborMinCoverageID;
                    int amendedLaborMinSubCoverageID;
                    if (item.Attached)
                    {
                        // we need to find the last labor min entry from the items current position 
                        //(we’ll need to look at the items prior to this new insertion point, because 
                        // item moves are performed by delete the item then reinserting it,
                        while (currItem.Type != Ixrerio.Data.ProjDoc.ItemType.SummaryRef && currItem.Attached == false)
                        {
                            if (currItem.GetPrevSibling(out currItem) == false)
                                return false;
                        }
                        GetCoverageIDs(currItem, out amendedLaborMinCoverageID, out amendedLaborMinSubCoverageID);
                        SetItemAttachmentCoverage(item, amendedLaborMinCoverageID, amendedLaborMinSubCoverageID);
                    }
                    else
                    {
                        ItemDoc currItemInner;
                        while (true)
                        {
                            // An unattached item is placed after the run of attached non-item rows
                            // that follows the insertion point, so it never splits a summary item
                            // from its attachments.
                            if (!currItem.GetNextSibling(out currItemInner) || (currItemInner.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef) || !currItemInner.Attached)
                                break;
                            currItem = currItemInner;
                        }
                    }
                }
                ItemDoc nextSiblingItem;
                items.Add((currItem.GetNextSibling(out nextSiblingItem) ? nextSiblingItem : null), item);
            }
            return true;
        }
        #endregion

        #region Deleting Line Objects

        private void RemoveAvailabilityReferences([NotNull]ItemDoc item)
        {
            LIN_RemoveReplacedBy(item);
            if (item.Replaces.Count > 0)
            {
                UpdateAvailabilityWhenReplacesIsCleared(item);
            }
        }

        private void RemoveAvailabilityReference([NotNull]ItemDoc removeFromItem, int itemIdToRemove, [NotNull]IDRefList replacesOrReplaced, ItemAvailabilityType changeToType)
        {
            replacesOrReplaced.Remove(itemIdToRemove);
            // When the last reference is removed, the owning item switches to changeToType and its
            // replaces are cleared by LIN_ChangeAvailability.
            if (replacesOrReplaced.Count == 0)
            {
                LIN_ChangeAvailability(removeFromItem, changeToType, removeFromItem.Scenario, null);
            }
        }

        private bool LIN_ObjectDirectDel(int itemID, bool fromModification, bool laborMinChanged)
        {
            ItemDoc itemObj;
            if (!Get(itemID, out itemObj))
                return false;

            
            // if this isn't an attached item, then remove Replaced By links and update the Availability of any associated items.
            if (!itemObj.Attached && !fromModification)
            {
                RemoveAvailabilityReferences(itemObj);
            }

            //First, check to see if this item is a summary item and if it has attached items. If its a summary item,
            //delete all attachments
            ItemSummaryRefDoc itemSumObj;
            ItemDoc nextItemObj;
            if ((fromModification == false) && itemObj.GetSummaryRef(out itemSumObj))
            {
                while (itemObj.GetNextSibling(out nextItemObj))
                {
                    if (nextItemObj.Attached == false)
                        break;

                    // this will delete the summary objects and all attached items
                    LIN_ObjectDirectDel(nextItemObj.ID, false, laborMinChanged);
                }
            }

            TransferItemDoc xferItemObj = TransferItemDoc.Create();
            xferItemObj.GetFromLinObj(this, itemObj);

            //Remove item from its group
            GroupingDoc groupObj;
            itemObj.GetGroup(out groupObj);
            // The transfer copy is taken before this line because it must still see the item
            // inside its group; labor minimum handling and the sketch notification both work from
            // that copy, not from the removed item.
            groupObj.Items.Remove(itemObj);

            HandleLaborMinimumsDelete(xferItemObj, fromModification, laborMinChanged);

            if (!fromModification)
            {
                TellSketchLineItemDeleted(xferItemObj);
            }

            if (UIExchange != null)
                UIExchange.EDCommSetChanged();

            return true;
        }
        
        public bool LIN_DirectDel(int itemID, out int sumID, out double qty, bool fromModification, bool laborMinChanged)
        {
            sumID = 0;
            qty = 0.0;

            ItemDoc itemObj;
            if (!Get(itemID, out itemObj))
                return false;

            ItemSummaryRefDoc itemSumObj;
            if(itemObj.GetSummaryRef(out itemSumObj))
            {
                qty = itemSumObj.Qty;
                sumID = itemSumObj.SumRef;
            }

            return LIN_ObjectDirectDel(itemID, fromModification, laborMinChanged);
        }

        public bool LIN_ObjectDel(int itemID, bool fromModification, bool updateUI, bool laborMinChanged)
        {
            ItemDoc item;
            if (!Get(itemID, out item))
                return false;

            return LIN_ObjectDel(item, fromModification, updateUI, laborMinChanged);
        }

        public bool LIN_ObjectDel([NotNull]ItemDoc item, bool fromModification, bool updateUI, bool laborMinChanged)
        {
            int itemId = item.ID;

            // Read before the item is deleted, because whether it accumulates can no longer be
            // worked out once the item and its summary link are gone.
            bool doesItemAccumulate = LIN_DoesItemAccumulateInInitialSettlement(item.ID);
            int grpId = item.GrpID;
            if (UIExchange != null)
                UIExchange.EDCommLineItemPreRemoval(itemId); 

            double qty;
            int summaryId;
            if (!LIN_DirectDel(itemId, out summaryId, out qty, fromModification, laborMinChanged))
                return false;

            // Runs after the direct delete succeeds, so the scenario entry is dropped only for an
            // item that was really removed.
            QuickLookup.RemoveScenario(itemId);
            //summary id doesn't exist for line item notes, they don't require any summary refernce to function.

            if (summaryId != 0)
            {
                // logic to remove item contribution from summary amount
                // has to be in multiple places because of deletion as a result of deleting a parent
                // vs direct deletion.  This must always be kept in sync!

                //reduce the amounts by the amounts for this item.
                SumItemDoc sumObj;
                if (Get(summaryId, out sumObj))
                {
                    if (doesItemAccumulate)
                    {
                        // Negated so the same add helpers take the item's share back out. For
                        // example, qty 2 at an extended cost of 50 adds -2 and -50 to the summary
                        // and -50 to the group.
                        double extendedCost = -GetExtendedCost(summaryId, qty);
                        double removedQty = -qty;
                        AddQtyAndAmtToSummary(summaryId, removedQty, extendedCost);
                        AddTotToGrp(grpId, extendedCost);
                    }

                    string cat = sumObj.Cat;
                    string sel = sumObj.Sel;

                    // remove the link from the sum object, serves two purposes,
                    // 1. will update the quantity and cost
                    // 2. will remove the link for reporting
                    this.QuickLookup.RemoveSumLinLink(summaryId, item.ID);

                    // if unreferenced from any other line object remove object
                    if (!IsSummaryBeingReferenced(summaryId))
                    {
                        // A summary is deleted only when no other line item still links to it.
                        // Otherwise the remaining links keep it and its component quantities are
                        // reset.
                        SUM_DirectDel(summaryId);
                    }
                    else
                    {
                        //this ID refereces this summary and since it wasn't approved, we should update this summary
                        // for any others that reference it.
                        ResetComponentQuantities(summaryId);
                    }

                    if (doesItemAccumulate)
                    {
                        // The deleted item no longer replaces these items, so any of them that now
                        // accumulate add their own quantity and cost back to the totals.
                        UpdateReplacedItemsContributionToTotals(item.Replaces);
                    }
                    UpdateReplacedQlItemAccumulationFlag(item.Replaces);

                    RemoveCategoryIfNotReferenced(cat);

                    ModifyPCAReconTable(summaryId);

                    FreqSession.Remove(cat, sel);
                }

                // Under the salvage-shares-cost option, a direct delete clears the salvage amount
                // for the line. Modifications keep it.
                if (Prm.SalvageOption == SalvageOptionEnum.SalvageSharesCost && fromModification == false)
                {
                    this.QuickLookup.SetSalvage(item.ID, 0);
                }

                //FINAL - refresh screen stuff
                if (UIExchange != null)
                {
                    if (updateUI)
                    {
                        UIExchange.EDCommRefreshLineItems();
                        UIExchange.EDCommRefreshGroupingTotal();
                        UIExchange.EDCommRefreshSummary();
                    }
                }
            }
            else
            {
                if (UIExchange != null)
                {

                    UIExchange.EDCommRefreshLineItems();
                }
            }

            //Finally, set this AFTER the data manipulation in this method
            if (!(fromModification) && item.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
            {
                HandleItemsChanged(grpId, -1);
            }
            return true;
        }

        private void HandleItemsChanged(int groupId, int itemCountChange)
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot cause a null reference.
            var observers = ItemsChanged;
            if(observers != null)
            {
                ItemsChangedEventArgs arg = new ItemsChangedEventArgs(groupId, itemCountChange);
                observers(this, arg);
            }
        }

        private void UpdateReplacedQlItemAccumulationFlag([CanBeNull]IDRefList replacedItemIDs)
        {
            if (replacedItemIDs == null)
                return;

            foreach (int itemID in replacedItemIDs)
            {
                ItemDoc replacedItem;
                if (Get(itemID, out replacedItem))
                {
                    ItemSummaryRefDoc itemSummaryRef;
                    if (replacedItem.GetSummaryRef(out itemSummaryRef))
                    {
                        int sumId = itemSummaryRef.SumRef;
                        var qlItem = this.QuickLookup.GetSumLinLink(sumId, replacedItem.ID);
                        qlItem.ItemAccumulatesInInitialSettlement = LIN_DoesItemAccumulateInInitialSettlement(itemID);
                    }
                }
            }
        }

        //update the group and summary totals if the replaced item required it.
        private void UpdateReplacedItemsContributionToTotals([CanBeNull]IDRefList replacedItemIDs)
        {
            if (replacedItemIDs == null)
                return;

            foreach (int itemID in replacedItemIDs)
            {
                if (LIN_DoesItemAccumulateInInitialSettlement(itemID))
                {
                    ItemDoc replacedItem;
                    if (Get(itemID, out replacedItem))
                    {
                        ItemSummaryRefDoc itemSummaryRef;
                        SumItemDoc sum;
                        if (replacedItem.GetSummaryRef(out itemSummaryRef) && Get(itemSummaryRef.SumRef, out sum))
                        {
                            int sumId = itemSummaryRef.SumRef;
                            double qty = itemSummaryRef.Qty;
                            double extendedCost = GetExtendedCost(sumId, qty);
                            AddQtyAndAmtToSummary(sumId, qty, extendedCost);
                            AddTotToGrp(replacedItem.GrpID, extendedCost);
                        }
                    }
                }
            }
        }

        public bool DeleteLineItemsRecursive(int grpID, bool fromModification, bool laborMinChanged)
        {
            GroupingDoc group;
            if (!Get(grpID, out group))
            {
                return false;
            }
            // if it is mod, we leave the group with `saved group name' in groupings table and simply delete the items
            // from theie group -- so no need to delete group itself and moreover recursive call wouldn't delete group's first layer children.
            // so items delete is executed here
            DeleteLineItems(grpID, fromModification, laborMinChanged);
            GroupingDoc childGroup;
            if (group.GetFirst(out childGroup))
            {
                do
                {
                    DeleteLineItemsRecursive(childGroup.ID, fromModification, laborMinChanged);
                } while (group.GetNext(ref childGroup));
            }
            return(true);
        }

        public bool DeleteLineItems(int grpID, bool fromModification, bool laborMinChanged)
        {
            return DeleteLineItems(grpID, fromModification, false, laborMinChanged);
        }

        public bool DeleteLineItems(int grpID, bool fromModification, bool skipSketchAlgorithmItems, bool laborMinChanged)
        {
            GroupingDoc group;
            if (!Get(grpID, out group))
            {
                return false;
            }
            ItemsDoc items = group.Items;
            ItemDoc item;

            // We need to create a working copy of the items list, so we don't modify the underlying list
            //  while enumerating it.
            var itemsCopy = new List<int>();
            // Ids are copied first because each deletion removes the item from group.Items, which
            // would upset a walk over the live list.
            if (items.GetFirst(out item))
            {
                do
                {
                    itemsCopy.Add(item.ID);
                } while (items.GetNext(ref item));
            }

            int err = 0;
            for(int i = 0; i < itemsCopy.Count; i++)
            {
                var itemId = itemsCopy[i];
                // Only the last deletion asks for a UI refresh, so the screens are redrawn once
                // for the whole batch and not once per item.
                var updateUI = i == itemsCopy.Count - 1;
                if (LIN_ObjectDel(itemId, fromModification, updateUI, laborMinChanged) == false)
                {
                    err++;
                }
            }
            return err == 0;
        }
        #endregion
        
        #region Replaced

        public bool LIN_ChangeAvailability(int itemID, ItemAvailabilityType type, string scenario, IDRefList replaces)
        {
            ItemDoc itemObj;
            if (!Get(itemID, out itemObj))
                return false;

            return LIN_ChangeAvailability(itemObj, type, scenario, replaces);
        }

        private static bool DoesAvailabiltyTypeAccumulate(ItemAvailabilityType availability)
        {
            // Items with these availabilities are not counted in the quantity and cost totals.
            if (availability == ItemAvailabilityType.Excluded ||
                availability == ItemAvailabilityType.ItemPotentiallyReplacesAnother ||
                availability == ItemAvailabilityType.ItemPotentiallyAdded ||
                availability == ItemAvailabilityType.PotentialItemRemoved)
            {
                return false;
            }
            return true;
        }

        private void LIN_RemoveReplacedBy([NotNull]ItemDoc item)
        {
            int itemId = item.ID;
            IDRefList replacedByisIDList;
            ItemReplacedByType type;
            if (this.QuickLookup.GetReplacedBy(itemId, out replacedByisIDList, out type))
            {
                if (replacedByisIDList != null && replacedByisIDList.Count > 0)
                {
                    // Copied because LIN_RemoveFromReplaces can change availability and replace
                    // links while this loop is still running.
                    IDRefList replacedByisIDListTemp = new IDRefList(replacedByisIDList);
                    foreach (int replacedById in replacedByisIDListTemp)
                    {
                        LIN_RemoveFromReplaces(replacedById, itemId);
                    }
                }
            }
        }

        private void LIN_RemoveFromReplaces(int itemID, int itemIdToRemove)
        {
            //get the item from the itermID.
            ItemDoc item;
            if (!Get(itemID, out item))
                return;

            IDRefList replaces = item.Replaces;

            //remove the item being deleted from the list replaced by.
            replaces.Remove(itemIdToRemove);

            //Make sure the replaces is set.
            item.Replaces = replaces;

            //set the itemID and the replaces ID Ref List
            this.QuickLookup.SetReplaces(itemID, replaces, item.Availability);

            // Once the item replaces nothing, its availability falls back to the matching
            // non-replacing type through UpdateAvailabilityWhenReplacesIsCleared.
            if (replaces.Count == 0)
            {
                UpdateAvailabilityWhenReplacesIsCleared(item);
            }
            else
            {
                LIN_AdjustAttachedAvailabilityNotes(item);
            }
        }

        private void UpdateAvailabilityWhenReplacesIsCleared([NotNull]ItemDoc item)
        {
            switch (item.Availability)
            {
                case ItemAvailabilityType.ItemReplacesAnother:
                    LIN_ChangeAvailability(item, ItemAvailabilityType.PotentialItemAdded, item.Scenario, null);
                    break;
                case ItemAvailabilityType.ItemPotentiallyReplacesAnother:
                    LIN_ChangeAvailability(item, ItemAvailabilityType.ItemPotentiallyAdded, item.Scenario, null);
                    break;

                case ItemAvailabilityType.UpgradePwiWithAssociations:
                    LIN_ChangeAvailability(item, ItemAvailabilityType.UpgradePwiNoAssociations, item.Scenario, null);
                    break;
                case ItemAvailabilityType.Upgrade:
                    LIN_AdjustAttachedAvailabilityNotes(item);
                    break;
                case ItemAvailabilityType.PotentialItemAdded:                    
                case ItemAvailabilityType.PotentialItemRemoved:
                    break;
            }
        }

        public bool LIN_ChangeAvailability([NotNull]ItemDoc item, ItemAvailabilityType type, string scenario, IDRefList replaces)
        {
            ItemAvailabilityType oldType = item.Availability;
            IDRefList oldReplaces = item.Replaces;
            bool accumulates = LIN_DoesItemAccumulateInInitialSettlement(item.ID);
            // Taken before any availability changes, so HandleItemScenarioReplaces can compare
            // each replaced item's earlier accumulation state with its new one.
            Dictionary<int, bool> replacesOrigAccum = GetReplacesOrigAccum(oldReplaces, replaces);

            // Update the items availability and scenario
            item.Availability = type;
            ItemDoc currAttachmentItem = item;
            // The new availability also goes onto the run of attached items that directly follow,
            // and stops at the first one that is not attached.
            while (currAttachmentItem.GetNextSibling(out currAttachmentItem))
            {
                if (!currAttachmentItem.Attached)
                    break;

                currAttachmentItem.Availability = type;
            }
            item.Scenario = scenario;
            int itemId = item.ID;
            this.QuickLookup.SetScenario(itemId, scenario);


            //now update the replaced references if the type requires it and redirect the qty/cost contributions.
            switch (type)
            {
                case ItemAvailabilityType.Standard:
                case ItemAvailabilityType.ItemPotentiallyAdded:
                case ItemAvailabilityType.ItemPotentiallyRemoved:
                case ItemAvailabilityType.PotentialItemAdded:
                case ItemAvailabilityType.PotentialItemRemoved:
                    item.Replaces = null;
                    this.QuickLookup.SetReplaces(itemId, null, type);
                    break;
                case ItemAvailabilityType.ItemPotentiallyReplacesAnother:
                case ItemAvailabilityType.ItemReplacesAnother:
                case ItemAvailabilityType.Upgrade:
                case ItemAvailabilityType.UpgradePwiWithAssociations:
                case ItemAvailabilityType.UpgradePwiNoAssociations:
                    item.Replaces = replaces;
                    this.QuickLookup.SetReplaces(itemId, replaces, type);
                    break;
            }

            // handle updating replaces links and qty/cost contributino if changing from or to certain types.
            if (type == ItemAvailabilityType.ItemPotentiallyReplacesAnother ||
                type == ItemAvailabilityType.ItemReplacesAnother ||
                oldType == ItemAvailabilityType.ItemPotentiallyReplacesAnother ||
                oldType == ItemAvailabilityType.ItemReplacesAnother)
            {
                HandleItemScenarioReplaces(oldReplaces, replaces, (oldType != type), replacesOrigAccum, scenario);
            }

            LIN_AdjustAttachedAvailabilityNotes(item);

            // Totals are adjusted only when the accumulation state really changes, so repeating
            // the same availability does not count the item twice.
            bool itemIdAccumulates = LIN_DoesItemAccumulateInInitialSettlement(item.ID);
            if (itemIdAccumulates != accumulates)
            {
                AccumulateChangedUpdateTotals(item, type, itemId, itemIdAccumulates, oldType);
            }

            if (UIExchange != null)
            {
                UIExchange.EDCommSetChanged();
                UIExchange.EDCommRefreshLineItems();
            }

            if (item.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
            {
                if (UIExchange != null)
                {
                    UIExchange.EDCommRefreshSummary();
                    UIExchange.EDCommRefreshGroupingTotal();
                }
            }
            return true;
        }

        private bool AccumulateChangedUpdateTotals(ItemDoc item, ItemAvailabilityType type, int itemID, bool accumulates, ItemAvailabilityType oldType)
        {
            // update web item
            // this detects the paid and incurred flag changed to change the transfer's paid and incurred flag 
            // because that the latter 2 determine the item type
            bool oldItemDontCountToAverage = oldType == ItemAvailabilityType.UpgradePwiNoAssociations || oldType == ItemAvailabilityType.UpgradePwiWithAssociations;
            bool newItemDontCountToAverage = type == ItemAvailabilityType.UpgradePwiNoAssociations || type == ItemAvailabilityType.UpgradePwiWithAssociations;

            // When the item moves into or out of Noted_Elsewhere or Replace_Warranty, it is
            // modified through a transfer copy and the method returns straight away, without the
            // summary and group adjustment below.
            if (newItemDontCountToAverage != oldItemDontCountToAverage)
            {
                var xfer = TransferItemDoc.Create();
                if (xfer.GetFromLinObj(this, item) == ErrorStatus.Success)
                {
                    xfer.PaidIfIncurred = newItemDontCountToAverage;
                    return LIN_ModifyItemNoPLCheck(itemID, xfer, true, true);
                }
            }


            // get summary to update it
            ItemSummaryRefDoc itemSumRef;
            if (item.GetSummaryRef(out itemSumRef))
            {
                int sumID = itemSumRef.SumRef;
                double qty = itemSumRef.Qty;
                double extendedCost = GetExtendedCost(sumID, qty);
                // Going from accumulating to not accumulating subtracts the same amounts that
                // going the other way adds, so each change keeps the totals matched.
                if (!accumulates)
                {
                    extendedCost = -extendedCost;
                    qty = -qty;
                }
                int grpID = item.GrpID;
                AddTotToGrp(grpID, extendedCost);
                AddQtyAndAmtToSummary(sumID, qty, extendedCost);

                QLLinItem sumlinks = this.QuickLookup.QLSums.GetLinLink(sumID, itemID);
                if (sumlinks != null)
                {
                    sumlinks.ItemAccumulates = LIN_DoesItemAccumulate(itemID);
                    sumlinks.ItemAccumulatesInInitialSettlement = accumulates;
                }
            }
            return true;
        }

        private void HandleItemScenarioReplaces(IDRefList oldReplaces, IDRefList replaces, bool typeChanged, [NotNull]Dictionary<int, bool> replacesOrigAccum, string scenario)
        {
            if (oldReplaces != null && replaces != null)
            {
                foreach (int replacesID in oldReplaces)
                {
                    // When the type changed, every old replaced item is reset to Normal, even one
                    // that is also in the new list. When the type is the same, only items dropped
                    // from the list are reset.
                    if (typeChanged || !replaces.Contains(replacesID))
                    {
                        bool oldAccum;
                        // A missing key leaves oldAccum false, so an id the dictionary never saw
                        // counts as not having accumulated.
                        replacesOrigAccum.TryGetValue(replacesID, out oldAccum);
                        // Each replaced item goes back to Normal with no replaces of its own; the
                        // recursive call then adjusts that item's totals if its accumulation
                        // changed.
                        LIN_ChangeAvailability(replacesID, ItemAvailabilityType.Standard, scenario, null);
                        ItemDoc item;
                        if (Get(replacesID, out item))
                        {
                            bool nowAccum = LIN_DoesItemAccumulateInInitialSettlement(replacesID);
                            if (oldAccum != nowAccum)
                            {
                                AccumulateChangedUpdateTotals(item, ItemAvailabilityType.Standard, item.ID, nowAccum, ItemAvailabilityType.Standard);
                            }
                        }
                    }
                }
                foreach (int replacesID in replaces)
                {
                    if (!(oldReplaces.Contains(replacesID)))
                    {
                        bool oldAccum;
                        replacesOrigAccum.TryGetValue(replacesID, out oldAccum);
                        LIN_ChangeAvailability(replacesID, ItemAvailabilityType.Standard, scenario, null);
                        ItemDoc item;
                        if (Get(replacesID, out item))
                        {
                            bool nowAccum = LIN_DoesItemAccumulateInInitialSettlement(replacesID);
                            if (oldAccum != nowAccum)
                            {
                                AccumulateChangedUpdateTotals(item, ItemAvailabilityType.Standard, item.ID, nowAccum, ItemAvailabilityType.Standard);
                            }                       
                        }
                    }
                }
            }
            else if (oldReplaces != null)
            {
                foreach (int replacesID in oldReplaces)
                {
                    bool oldAccum;
                    replacesOrigAccum.TryGetValue(replacesID, out oldAccum);
                    LIN_ChangeAvailability(replacesID, ItemAvailabilityType.Standard, scenario, null);
                    ItemDoc item;
                    if (Get(replacesID, out item))
                    {
                        bool nowAccum = LIN_DoesItemAccumulateInInitialSettlement(replacesID);
                        if (oldAccum != nowAccum)
                        {
                            AccumulateChangedUpdateTotals(item, ItemAvailabilityType.Standard, item.ID, nowAccum, ItemAvailabilityType.Standard);
                        }   
                    }
                }
            }
            else if (replaces != null)
            {
                foreach (int replacesID in replaces)
                {
                    bool oldAccum;
                    replacesOrigAccum.TryGetValue(replacesID, out oldAccum);
                    LIN_ChangeAvailability(replacesID, ItemAvailabilityType.Standard, scenario, null);
                    ItemDoc item;
                    if (Get(replacesID, out item))
                    {
                        bool nowAccum = LIN_DoesItemAccumulateInInitialSettlement(replacesID);
                        if (oldAccum != nowAccum)
                        {
                            AccumulateChangedUpdateTotals(item, ItemAvailabilityType.Standard, item.ID, nowAccum, ItemAvailabilityType.Standard);
                        }
                    }
                }
            } 
        }

        [NotNull]
        private Dictionary<int, bool> GetReplacesOrigAccum(IDRefList oldReplaces, IDRefList newReplaces)
        {
            Dictionary<int, bool> replacesOrigAccum = new Dictionary<int, bool>();
            if (oldReplaces != null)
            {
                foreach (int replacesID in oldReplaces)
                {
                    // Add throws on a duplicate key, so an old replaces list with the same id
                    // twice would fail here. The new list is checked with ContainsKey first.
                    replacesOrigAccum.Add(replacesID, LIN_DoesItemAccumulateInInitialSettlement(replacesID));
                }
            }
            if (newReplaces != null)
            {
                foreach (int replacesId in newReplaces)
                {
                    if (!replacesOrigAccum.ContainsKey(replacesId))
                    {
                        replacesOrigAccum.Add(replacesId, LIN_DoesItemAccumulateInInitialSettlement(replacesId));
                    }
                }
            }
            return replacesOrigAccum;
        }

        private IDRefList ExpandSelectedItemsToIncludeReplacementSet([NotNull]IEnumerable<int> ids)
        {
            var idSet = new IDRefList();

            idSet.AddRange(ids);

            int initialCount;
            int finalCount;
            do
            {
                initialCount = idSet.Count;
                var additions = new IDRefList();

                foreach (int itemId in idSet)
                {
                    IDRefList replacesIds;
                    if (QuickLookup.QLLins.GetReplaces(itemId, out replacesIds))
                    {
                        additions.AddRange(replacesIds);
                    }

                    IDRefList replacedByIds;
                    ItemReplacedByType type;
                    if (QuickLookup.QLLins.GetReplacedBy(itemId, out replacedByIds, out type))
                    {
                        additions.AddRange(replacedByIds);
                    }
                }

                idSet.AddRange(additions);

                finalCount = idSet.Count;
                //iterate until we find a set size that doesn't change.
            } while (initialCount != finalCount);

            return idSet;
        }

        #endregion Replaced
    }
}
