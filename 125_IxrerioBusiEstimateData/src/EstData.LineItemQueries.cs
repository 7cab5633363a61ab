/*
 * Answers line-item questions about the estimate and edits its line items. It composes upgrade
 * note text from the summary items an upgrade replaces, and fills transfer items from a price
 * list, adding a sketch default calculation and flood defaults. It appends and bulk-inserts line
 * items, then recalculates quantities and pushes the changes into summary, group and labor-minimum
 * totals. It also splits calculation strings that carry a waste factor. Most methods resolve IDs
 * through Get or QuickLookup and walk siblings or child groups with GetFirst/GetNext loops. Every
 * LIN_AppendItem overload ends in the seven-argument one, and AddWasteToCalculation writes the
 * "(calc)*w" shape that SplitCalculation's parenthesized branch can take apart.
 */
using System;
using System.Linq;
using Sketch.Interface;
using Sketch.CoreInterface;
using Core.Sys;
using Core.Busi;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjPLShared;
using Core.Trail;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        /// <summary>
        /// Chooses a resource string from the pair of availability type and additional coverage
        /// type. For Upgrade and UpgradePwiWithAssociations, a non-empty replaces list produces
        /// text that names the replaced items, built by GetNoteTextForReplacementUpgradeItem. An
        /// empty list falls back to the matching "no associations" text. Those branches read
        /// replaces.Count, so replaces must not be null there.
        /// </summary>
        private string GetNoteTextForUpgradeItem
        (
            ItemAvailabilityType availType, 
            AdditionalCovType addlCovType,
            IDRefList replaces
        )
        {
            // Stays empty for any availability type or coverage type that no case below matches,
            // so callers can get "" back.
            string retval = string.Empty;

            switch (availType)
            {
                case ItemAvailabilityType.Upgrade:
                    switch(addlCovType)
                    {
                        case AdditionalCovType.CodeUpgrade:
                            retval = replaces.Count>0 ? GetNoteTextForReplacementUpgradeItem(replaces, RS.CODE_UPGRADE_NOTE_W_ASSOCIATIONS) : RS.CODE_UPGRADE_NOTE_NO_ASSOCIATIONS;
                            break;

                        case AdditionalCovType.GreenUpgrade:
                            retval = replaces.Count>0 ? GetNoteTextForReplacementUpgradeItem(replaces, RS.GREEN_UPGRADE_NOTE_W_ASSOCIATIONS) : RS.GREEN_UPGRADE_NOTE_NO_ASSOCIATIONS;
                            break;
                            
                        case AdditionalCovType.Upgrade:
                            retval = replaces.Count>0 ? GetNoteTextForReplacementUpgradeItem(replaces, RS.UPGRADE_NOTE_W_ASSOCIATIONS) : RS.UPGRADE_NOTE_NO_ASSOCIATIONS;
                            break;
                    }
                    break;

                // This branch never reads replaces, so the note has the same text whatever the
                // item replaces.
                case ItemAvailabilityType.UpgradePwiNoAssociations:
                    switch(addlCovType)
                    {
                        case AdditionalCovType.CodeUpgrade:
                            retval = RS.CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;

                        case AdditionalCovType.GreenUpgrade:
                            retval = RS.GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;
                            
                        case AdditionalCovType.Upgrade:
                            retval = RS.UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;
                    }
                    break;

                // An empty replaces list here yields the same PWI "no associations" text as the
                // UpgradePwiNoAssociations branch above.
                case ItemAvailabilityType.UpgradePwiWithAssociations:
                    switch(addlCovType)
                    {
                        case AdditionalCovType.CodeUpgrade:
                            retval = replaces.Count>0 ? GetNoteTextForReplacementUpgradeItem(replaces, RS.CODE_UPGRADE_NOTE_PWI_W_ASSOCIATIONS) : RS.CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;

                        case AdditionalCovType.GreenUpgrade:
                            retval = replaces.Count>0 ? GetNoteTextForReplacementUpgradeItem(replaces, RS.GREEN_UPGRADE_NOTE_PWI_W_ASSOCIATIONS) : RS.GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;
                            
                        case AdditionalCovType.Upgrade:
                            retval = replaces.Count>0 ? GetNoteTextForReplacementUpgradeItem(replaces, RS.UPGRADE_NOTE_PWI_W_ASSOCIATIONS) : RS.UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;
                    }
                    break;
            }

            return retval;
        }

        /// <summary>
        /// Each entry in replaces is a line item ID. It is mapped to its summary ID, and IDs whose
        /// summary item cannot be loaded are skipped. The display entries are joined with ", " and
        /// the joined text is handed to the resource formatter. For example, two replaced items
        /// give "CatSel desc, CatSel desc".
        /// </summary>
        private string GetNoteTextForReplacementUpgradeItem([NotNull]IDRefList replaces, Func<object, string> resource)
        {
            string aggregateSumItems = string.Empty;

            for (int i=0, c=replaces.Count;   i<c;   ++i)
            {
                SumItemDoc sumItem;
                if(!Get(GetSumIDFromLinID(replaces[i]), out sumItem))
                    continue;

                string cat = sumItem.Cat;
                string sel = sumItem.Sel;
                string sumDisplayDesc = Translator.ItemDescToDisplay(cat, sel, sumItem.Desc);

                // Long descriptions are cut to MAX_UPGRADE_NOTE_DESC_LENGTH characters plus "...".
                // With a limit of 20, a 30-character description becomes 23 characters.
                if(sumDisplayDesc.Length>MAX_UPGRADE_NOTE_DESC_LENGTH)
                {
                    sumDisplayDesc= sumDisplayDesc.Substring(0, MAX_UPGRADE_NOTE_DESC_LENGTH) + "...";
                }

                // Sel is translated before cat is overwritten, because SelCodeToDisplay still
                // needs the raw category code. The description above was translated while both
                // were still codes.
                sel = Translator.SelCodeToDisplay(cat, sel);
                cat = Translator.CatCodeToDisplay(cat);
                // Category and selector are joined with no space between them, and a space
                // separates them from the description.
                aggregateSumItems += (i > 0) ? string.Format(", {0}{1} {2}", cat, sel, sumDisplayDesc) : string.Format("{0}{1} {2}", cat, sel, sumDisplayDesc);
            }

            return resource(aggregateSumItems);
        }

        /// <summary>
        /// Returns a sketch-derived default calculation only when the Sketch feature is available
        /// and the group is a sketch room. Otherwise it returns "". The "?? """ means the result is
        /// never null.
        /// </summary>
        [NotNull]
        public string GetItemDefaultSketchCalc(ISketchTransferItemDoc item, int grpID)
        {
            string defaultCalc = string.Empty;
            if (Xm8State.IsAvailable(AvailableEnum.Sketch)
                    && IsSketchRoom(grpID))
            {
                defaultCalc = SketchDocument.GetItemDefaultSketchCalc(item, grpID);
                // A sketch default of "EA" is replaced with the literal quantity "1".
                if (defaultCalc == "EA")
                    defaultCalc = "1";
            }

            return defaultCalc ?? "";
        }

        /// <summary>
        /// Builds a new transfer item from a price list item as the estimate would use it. An empty
        /// Calc is then filled from the sketch default, and flood-project category defaults are
        /// applied last, so they see the calculation already set.
        /// </summary>
        public TransferItemDoc GetFromPLAsUsedInEstimate
        (
            PriceList pl, 
            int grpID, 
            Ixrerio.Data.PLDoc.ItemDoc item, 
            string act, 
            ItemFlags flags
        )
        {
            TransferItemDoc trItemDoc= TransferItemDoc.Create();

            trItemDoc.GetFromPLAsUsedInEstimate
            (
                Xm8State, 
                this, 
                pl, 
                grpID, 
                item, 
                act, 
                ItemFlags.AttributeDefaults
            );

            if(trItemDoc.Calc.Length == 0)
                trItemDoc.Calc = GetItemDefaultSketchCalc(trItemDoc, grpID);

            if (Info.IsFemaFlood)
                UpdateTransferItemForFemaFloodCatDefaults(trItemDoc);

            return trItemDoc;
        }
        
        /// <summary>
        /// Fills an existing transfer item from the price list by category and selector. The
        /// sketch-calc and flood-default steps run whatever status the fill returns, and the fill's
        /// status is passed back unchanged.
        /// </summary>
        public ErrorStatus GetFromPLAsUsedInEstimate
        (
            [NotNull]TransferItemDoc trItemDoc, 
            PriceList pl, 
            int grpID, 
            string cat, 
            string sel, 
            string act, 
            ItemFlags flags
        )
        {
            ErrorStatus sts = trItemDoc.GetFromPLAsUsedInEstimate
            (
                Xm8State, 
                this, 
                pl, 
                grpID, 
                cat, 
                sel, 
                act, 
                ItemFlags.AttributeDefaults
            );

            if(trItemDoc.Calc.Length == 0)
                trItemDoc.Calc = GetItemDefaultSketchCalc(trItemDoc, grpID);

            if (Info.IsFemaFlood)
                UpdateTransferItemForFemaFloodCatDefaults(trItemDoc);

            return sts;
        }

        /// <summary>
        /// Returns true at the first item that is an upgrade by availability, replaces other items,
        /// is replaced by another item according to QuickLookup, or was auto-created as CovUp or
        /// CovUpPWI. An empty container gives false.
        /// </summary>
        public bool LIN_ContainsUpgradeItems([NotNull]TransferContainerDoc container)
        {
            TransferItemDoc item;
            var items = container.Items;
            if(items.GetFirstItem(out item))
            {
                do
                {
                    if(ItemDoc.IsUpgradeItem(item.Availability) ||
                        item.Replaces.Count > 0 ||
                        QuickLookup.IsItemReplacedByAnother(item.RefItemID))
                    {
                        return true;
                    }

                    if(item.ItemAutoCreated == ItemAutoCreatedType.CovUp ||
                        item.ItemAutoCreated == ItemAutoCreatedType.CovUpPWI)
                    {
                        return true;
                    }
                }
                while(items.GetNextItem(ref item));
            }

            return false;
        }

        /// <summary>
        /// Returns false for a null list. IDs that do not resolve to a line item are skipped. An
        /// item counts when its availability is an upgrade or when QuickLookup reports it as
        /// upgraded.
        /// </summary>
        public bool LIN_IsAnyItemsUpgradeOrUpgraded(IDRefList selectedIds)
        {
            ItemDoc item;
            if (selectedIds != null)
            {
                foreach (int id in selectedIds)
                {
                    if (Get(id, out item))
                    {
                        if (ItemDoc.IsUpgradeItem(item.Availability))
                        {
                            return true;
                        }

                        if (QuickLookup.IsUpgradedItem(id))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Walks back over previous siblings until it finds one that is not attached, and treats
        /// that sibling as the parent. A non-attached input item, or reaching the first sibling,
        /// returns false with parentItem null.
        /// </summary>
        public bool LIN_GetParentItemOfAttachment([NotNull]ItemDoc item, out ItemDoc parentItem)
        {
            parentItem = null;

            while (item.Attached)
            {
                // GetPrevSibling reassigns the local item, so each pass moves one sibling back.
                // Running off the start ends the search.
                if (!item.GetPrevSibling(out item))
                    break;

                if (!item.Attached)
                {
                    parentItem = item;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Convenience overload: the insert source is Standard and the quantity is recalculated.
        /// </summary>
        public bool LIN_AppendItem
        (
            int grpID, 
            int newItemID, 
            TransferItemDoc trItem, 
            int createdByID
        )
        {
            return LIN_AppendItem(grpID, newItemID, trItem, createdByID, LinInsertSource.Standard, true);
        }

        public bool LIN_AppendItem
        (
            int grpID, 
            int newItemID,
            TransferItemDoc trItem, 
            int createdByID,
            out int splitID
        )
        {
            // Same defaults as the overload above, but the caller receives the split ID.
            return LIN_AppendItem(grpID, newItemID, trItem, createdByID, LinInsertSource.Standard, true, out splitID);
        }

        public bool LIN_AppendItem
        (
            int grpID, 
            int newItemID, 
            TransferItemDoc trItem, 
            int createdByID,
            LinInsertSource insertSource
        )
        {
            // Keeps quantity recalculation on for a caller-chosen insert source.
            return LIN_AppendItem(grpID, newItemID, trItem, createdByID, insertSource, true);
        }

        public bool LIN_AppendItem
        (
            int grpID, 
            int newItemID, 
            TransferItemDoc trItem, 
            int createdByID,
            LinInsertSource insertSource,
            bool recalcQty
        )
        {
            // The split ID from the full overload is discarded here.
            int splitID;

            return LIN_AppendItem(grpID, newItemID, trItem, createdByID, insertSource, recalcQty, out splitID);
        }

        public bool LIN_AppendItem
        (
            int grpID, 
            int newItemID, 
            TransferItemDoc trItem, 
            int createdByID,
            LinInsertSource insertSource, 
            bool recalcQty,
            out int splitID
        )
        {
            // splitID stays -1 when the group has no last item, and the method then returns false
            // without inserting.
            splitID= -1;

            int linID;
            if(!GetLastItemInGrp(grpID, out linID))
                return false;

            // Appending means inserting after the group's current last item, so the new item lands
            // at the end of the group.
            return LIN_InsertItem(grpID, linID, newItemID, trItem, createdByID, insertSource, recalcQty, false, false, out splitID);
        }

        public bool LineItemsExist()
        {
            ItemDoc first;
            // Uses the same GetFirstItemForSum(0, …) iteration as
            // ProjectContainsRecoverableDepreciation, so "exists" means that iteration yields a
            // first item.
            return GetFirstItemForSum(0, out first);
        }

        /// <summary>
        /// Returns the ID of the last attached sibling following linID, or linID itself when the
        /// next sibling is not attached or there is none. An unknown linID gives 0.
        /// </summary>
        public int GetLastItemInAttachmentSet(int linID)
        {
            ItemDoc item;
            if( !Get(linID, out item) )
                return 0;

            ItemDoc next;
            while(item.GetNextSibling(out next))
            {
                if (!next.Attached)
                    break;
                // CloneReferenceFrom moves item forward onto next, so the loop steps through the
                // siblings.
                item.CloneReferenceFrom(next);
            }

            return item.ID;
        }

        /// <summary>
        /// Returns the first following sibling that is both not attached and passes IsLinInFilter,
        /// skipping attached and filtered ones. It returns 0 when none exists or linID is unknown.
        /// </summary>
        public int GetNextItemVisibleNotAttached(int linID)
        {
            ItemDoc item;
            if( !Get(linID, out item) )
                return 0;

            ItemDoc next;
            while(item.GetNextSibling(out next))
            {
                if (!next.Attached && IsLinInFilter(next))
                    return next.ID;
                
                // Clone the handles so we don't lose the parents!
                item.CloneReferenceFrom(next);
            }

            return 0;
        }

        /// <summary>
        /// Recalculate the qty for the given line item
        /// </summary>
        /// <returns>true if the quantity changed</returns>
        public bool RecalculateQuantity(int itemID)
        {
            // The calculation is re-evaluated on a transfer copy of the item. A failed evaluation
            // gives 0, and a negative result is clamped to 0. When the quantity is unchanged the
            // method returns false before touching anything. Otherwise the change may be pushed
            // into totals before the new quantity is stored on the summary reference.
            ItemDoc item;
            if (!Get(itemID, out item))
                return false;

            ItemSummaryRefDoc sumRef;
            if (!item.GetSummaryRef(out sumRef))
                return false;

            int grpID = item.GrpID;
            double newQty;
            bool formulaFlag;
            string calcText;
            TransferItemDoc trItem = TransferItemDoc.Create();
            trItem.GetFromLinObj(this, item);
            // A failed evaluation is treated as quantity 0 rather than keeping the old value, so a
            // broken calculation zeroes the item.
            if (!EvaluateCalculationAndFormula((IWindowHandle)null, trItem, grpID, itemID, out newQty, out formulaFlag, true, false, out calcText, true))
                newQty = 0;

            // For example, an evaluated -3 becomes 0.
            newQty = SysMath.AtLeastZero(newQty);
            double oldQty = sumRef.Qty;
            // Equality is judged by SysMath.CompareDoubles, so the method returns false whenever
            // that comparison returns 0.
            if (SysMath.CompareDoubles(newQty, oldQty) == 0)
                return false;

            // Only items that accumulate in the initial settlement adjust the shared totals, and
            // they do it by deltas. Going from 10 to 12 gives qtyDelta 2, and amtDelta is cost(12)
            // minus cost(10). Both are added to the summary, and amtDelta is added to the group
            // total. Other items only update their own summary reference below.
            if (LIN_DoesItemAccumulateInInitialSettlement(item.ID))
            {
                double qtyDelta = newQty - oldQty;
                int sumID = sumRef.SumRef;
                double newCost = GetExtendedCost(sumID, newQty);
                double oldCost = GetExtendedCost(sumID, oldQty);
                double amtDelta = newCost - oldCost;

                // The QuickLookup link for this summary/line pair, when present, is kept in step
                // with the new quantity.
                QLLinItem linLink = QuickLookup.GetSumLinLink(sumID, itemID);
                if (linLink != null)
                    linLink.Qty = newQty;

                AddQtyAndAmtToSummary(sumID, qtyDelta, amtDelta);
                AddTotToGrp(grpID, amtDelta);
                ResetComponentQuantities(sumID);

                SumItemDoc sumItem;
                // The labor minimum is adjusted only when the summary has a labor minimum ID above
                // 0 and the labor-cost difference is nonzero.
                if (Get(sumID, out sumItem) && sumItem.LaborMinimumID > 0)
                {
                    amtDelta = GetExtendedLaborCost(sumID, newQty) - GetExtendedLaborCost(sumID, oldQty);
                    if (!SysMath.IsZero(amtDelta))
                        QuickLookup.AdjustLaborMinimumAmount(sumItem.LaborMinimumID, itemID, amtDelta);
                }
            }

            // Stored after the delta work, because oldQty is read from sumRef.Qty and is needed
            // until then.
            sumRef.Qty = newQty;
            sumRef.XpertVars = trItem.LinXpertVars;
            return true;
        }

        /// <summary>
        /// Recalculates every item in one group and sets the document's Changed flag when any
        /// quantity moved. The return value is the document-wide flag, so it can be true from
        /// earlier changes even when nothing in this group changed. An unknown group gives false.
        /// </summary>
        public bool RecalculateAllQuantities(int grpID)
        {
            GroupingDoc grp;
            if (!Get(grpID, out grp))
                return false;

            ItemsDoc items= grp.Items;
            ItemDoc item;
            if (items.GetFirst(out item))
            {
                do
                {
                    if (RecalculateQuantity(item.ID))
                        Changed = true;
                }
                while (items.GetNext(ref item));
            }

            return Changed;
        }

        public void RecalculateAllItems()
        {
            // Starts the recursive recalculation at the root group.
            GroupingDoc grp= RootGroup;
            RecalculateAllItems(grp);
        }

        /// <summary>
        /// Depth-first: all child groups are recalculated before this group's own items, so by the
        /// time RecalculateAllItems(RootGroup) returns, every group in the tree has been covered.
        /// </summary>
        private void RecalculateAllItems([NotNull] GroupingDoc grp)
        {
            GroupingDoc childGrp;
            if (grp.GetFirst(out childGrp))
            {
                do
                {
                    if (childGrp != null)
                        RecalculateAllItems(childGrp);
                }
                while (grp.GetNext(ref childGrp));
            }

            // Recalculate each item's quantity in the group
            RecalculateAllQuantities(grp.ID);
        }
        
        public void InsertLineItems(TransferContainerDoc tc, SysSortedList<int, ItemRemapData> remapData)
        {
            // Default copy: sketch data is not kept and quantities are recalculated.
            InsertLineItems(tc, remapData, false, true);
        }

        /// <summary>
        /// Copies the container's items into the estimate. Each item's group is remapped through
        /// remapData, and unknown source groups are added there mapped to themselves. Each old item
        /// ID is recorded against its new line ID. Once every item is appended, replacement links
        /// between the copied items are rebuilt.
        /// </summary>
        public void InsertLineItems([NotNull]TransferContainerDoc tc, [NotNull]SysSortedList<int, ItemRemapData> remapData, bool keepSketch, bool recalcQty)
        {
            TransferItemsDoc container = tc.Items;
            TransferItemDoc item;
            SysSortedList<int, int> lookup = new SysSortedList<int, int>();
            var repsCol = new SysSortedList<int, IDRefList>();

            if(container.GetFirstItem(out item))
            {
                do
                {
                    int refGrpID= item.RefGrpID;
                    // Items with no reference group are skipped entirely, so they get neither an
                    // ID nor a mapping.
                    if (refGrpID == 0)
                        continue;

                    // The next available line ID is read once per item and becomes that item's new
                    // ID.
                    int linID = NextAvailLinID;

                    ItemRemapData x;
                    if (!remapData.TryGetValue(refGrpID, out x))
                    {
                        x = new ItemRemapData { GrpID = refGrpID };
                        remapData.Add(refGrpID, x);
                    }
                    
                    // In the remap entry, the old-to-new item ID is recorded before the append
                    // call. The local lookup below is filled only after a successful append.
                    item.RefGrpID = x.GrpID;
                    if (item.RefItemID != 0)
                        x.ItemIDLookup.Add(item.RefItemID, linID);
                                
                    // The value passed as createdByID is 0, or -2 when keepSketch is set and the
                    // item has a sketch algorithm type.
                    int group= 0;
                    if (keepSketch && item.SketchAlgorithmType != 0)
                        group = -2;

                    // The old ID and replaces list are captured before the append call, and these
                    // captured values are what go into lookup and repsCol.
                    int oldID = item.RefItemID;
                    IDRefList replaces = item.Replaces;
                    
                    if (LIN_AppendItem(item.RefGrpID, linID, item, group, LinInsertSource.Copy, recalcQty))
                    {
                        if (oldID != 0)
                        {
                            lookup.Add(oldID, linID);
                            repsCol.Add(oldID, replaces);
                        }
                    }
                }
                while (container.GetNextItem(ref item));
            }

            // Both maps are keyed by the old item ID, so the replacement sets can be translated to
            // the newly assigned line IDs.
            LIN_LinkReplacementSets(lookup, repsCol);
        }

        /// <summary>
        /// Starting at the item and walking back through previous siblings, the first SummaryRef
        /// item ends the search with true. The summary is loaded into sumItem by its reference. If
        /// that load fails, the method still returns true, but sumItem may be null.
        /// </summary>
        public bool PricingItemExistsAtOrAbove(int itemID, out SumItemDoc sumItem)
        {
            sumItem = null;
            ItemDoc item;
            if (!Get(itemID, out item))
                return false;

            do
            {
                if (item.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
                {
                    ItemSummaryRefDoc sumRef;
                    item.GetSummaryRef(out sumRef);
                    int sumID = sumRef.SumRef;
                    Get(sumID, out sumItem);
                    
                    return true;
                }
            }
            while (item.GetPrevSibling(out item));

            return false;
        }
        
        /// <summary>
        /// Returns true when any line linked to the summary lies in a marked group. Null marks or a
        /// summary with no linked lines give false.
        /// </summary>
        public bool LineItemsInMarkedRooms(int sumID, GroupMarks groupMarks)
        {
            GroupMarks marks = groupMarks;
            QuickLookup lookup= QuickLookup;

            int count= lookup.GetSumNumLinLinks(sumID);

            for (int i=0;   i<count;   ++i)
            {
                QLLinItem linItem= lookup.GetSumNthLinLink(sumID, i);
                if (marks != null && marks.IsMarked(linItem.GrpID))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Marks every group that holds a line linked to the summary, in a fresh GroupMarks. It
        /// returns true even when nothing was marked.
        /// </summary>
        public bool GetGroupingMarksByItem(int sumID, out GroupMarks groupMarks)
        {
            groupMarks = new GroupMarks();
            
            QuickLookup qLookup = QuickLookup;

            int count = qLookup.GetSumNumLinLinks(sumID);

            for (int i = 0; i < count; ++i)
            {
                QLLinItem linItem = qLookup.GetSumNthLinLink(sumID, i);
                groupMarks.Mark(linItem.GrpID);
            }

            return true;
        }

        // "Item" version of IsLinInFilter... 
        // Check that the item is in scope given the UI settings for what should not be seen.
        
        public bool IsLinInFilter(int itemID)
        {
            // An unknown item ID is treated as outside the filter.
            ItemDoc item;
            if (!Get(itemID, out item))
                return false;

            return IsLinInFilter(item);
        }

        public bool IsLinInFilter([NotNull]ItemDoc item)
        {
            // Uses the UI's current ShowExcluded setting.
            return IsLinInFilter(item, UI.ShowExcluded);
        }

        public bool IsLinInFilter([NotNull]ItemDoc item, bool showExcluded)
        {
            // Only excluded-availability items are hidden, and only when excluded items are not
            // shown. Every other item passes.
            if (!showExcluded && (item.Availability == ItemAvailabilityType.Excluded))
                return false;

            return true;
        }

        /// <summary>
        /// Note attachments get both the coverage and the sublimit. Image and sound attachments get
        /// only the coverage. Other item types are left untouched.
        /// </summary>
        public void SetItemAttachmentCoverage([NotNull]ItemDoc item, int coverageID, int sublimitID)
        {
            switch (item.Type)
            {
                case Ixrerio.Data.ProjDoc.ItemType.Note:
                    {
                        ItemNoteDoc note;
                        item.GetNote(out note);
                        note.CoverageID = coverageID;
                        note.SublimitCoverage = sublimitID;
                        break;
                    }

                case Ixrerio.Data.ProjDoc.ItemType.Image:
                    {
                        ItemImageDoc image;
                        item.GetImage(out image);
                        image.CoverageID = coverageID;
                        break;
                    }

                case Ixrerio.Data.ProjDoc.ItemType.Sound:
                    ItemSoundDoc sound;
                    item.GetSound(out sound);
                    sound.CoverageID = coverageID;
                    break;
            }
        }

        public void SetVariationDefaults([NotNull]TransferItemDoc trItem)
        {
            // Takes the recoverable flag and depreciation type from the Prm defaults and marks
            // management information as not reviewed.
            trItem.Recoverable = Prm.DefaultRecoverable;
            trItem.DeprecType = Prm.DefaultDepreciateByValue;
            trItem.ManagementInformationReviewed = false;
        }

        /// <summary>
        /// Accepts five forms: a lone variable "n" (waste 0), "w*n", "w*(expr)", "n*w" and
        /// "(expr)*w". Here w is a number above 1.0 and at most 1.99. For example, "(L*W)*1.15"
        /// gives base "L*W" and waste 1.15, while "L*2" fails the range check.
        /// </summary>
        public static bool SplitCalculation([NotNull] string calc, out string baseCalc, out double waste)
        {
            // Separate the "base" calculation from a waste factor in the format "(n) * w"
            // "(" is optional.
            // Keeping in line with other legacy functions, none of which appear to be
            // performing very robust parsing, we employ a soft check that the waste
            // factor be of form {cipher}point{cipher} with the value > 1 and <= 1.99.
            
            // No need to reinvent wheels, so reuse the tokenizer and such.

            baseCalc = "";
            // Only the success paths change these values, so every false return leaves baseCalc ""
            // and waste 0.
            waste = 0;

            var formulaParser = new EvalHandlerAllVarsLegalHandler(EvaluatorFlags.IgnoreCase);
            Evaluator.Token[] tokens = Evaluator.Parse(calc, formulaParser).ToArray();
            int tokenCount = tokens.Length;

            // A calculation that yields no tokens cannot be split.
            if (tokenCount == 0)
                return false;
            
            // Base any further action solely on the first token.
            Evaluator.Token first = tokens[0];

            // Identity case - calc is only base
            if (tokenCount == 1)
            {
                // A single token counts only when it is a variable, and then the whole calc is the
                // base. Any other lone token fails.
                if (first.Type == Evaluator.TokenType.Variable)
                {
                    baseCalc = calc;
                    waste = 0;

                    return true;
                }

                return false;
            }

            // Multiplication (base applied to factor)
            if (first.Type == Evaluator.TokenType.Result)
            {
                // A leading number must carry a double and lie in the waste range before the rest
                // of the tokens are examined.
                if (!(first.Result.Data is double))
                    return false;
            
                var wasteFactor = (double) first.Result.Data;
                if (!IsLegitWasteRange(wasteFactor))
                    return false;

                // At least two tokens exist here, because the single-token case returned above.
                var second = tokens[1 /* position */];

                if (second.Type == Evaluator.TokenType.Binary)
                {
                    if (second.Reference == "*")
                    {
                        // Don't allow a waste specification solely with no base.
                        if (tokenCount == 2)
                            return false;

                        // After "w *", a third number fails. A variable must be the final token,
                        // and a "(" must close exactly at the last token.
                        var third = tokens[2];
                        // Still no numbers allowed here.
                        if (third.Type == Evaluator.TokenType.Result)
                        {
                            return false;
                        }

                        // Base case - "w * n"
                        if (third.Type == Evaluator.TokenType.Variable)
                        {
                            // Shouldn't be any more tokens
                            if (tokenCount > 3)
                                return false;

                            waste = wasteFactor;
                            // The base is the text from the variable's start position to the end,
                            // trimmed. For example, "1.1 * L" gives "L".
                            baseCalc = calc.Substring(third.StartPosition).Trim();
                            return true;
                        }

                        // Case "w * (n)"
                        int rightParenPos;
                        // The search starts at index 3, just past the "(" at index 2, which
                        // FindMatchingRightParen counts as its opening level.
                        if (third.Type == Evaluator.TokenType.Left &&
                            FindMatchingRightParen(tokens, 3, out rightParenPos))
                        {
                            if (rightParenPos == tokenCount - 1)
                            {
                                waste = wasteFactor;
                                // The base is the text strictly between the parentheses. For
                                // example, "1.2*(L+2)" gives "L+2".
                                baseCalc = calc.Substring(third.StartPosition + 1, tokens[rightParenPos].StartPosition - third.StartPosition - 1).Trim();
                                return true;
                            }

                            return false;
                        }
                    }
                    
                    // Any operator other than "*", or a third token of another type, fails.
                    return false;
                }

                return false;
            }
            // Multiplication (but factor applied to base).
            // The factor is restricted: only "n" and "(n)" are permitted.  No "n*b".
            if (first.Type == Evaluator.TokenType.Variable)
            {
                // Convenient: factor is always second token in any permitted form.
                var second = tokens[1 /* position */];

                // No legit "n" here
                if (second.Type != Evaluator.TokenType.Binary ||
                        second.Reference != "*" ||
                        tokenCount == 2)
                    return false;
                
                // The third token must be the numeric waste. A parenthesized group here means no
                // literal waste follows the base, so the calc is rejected.
                var third = tokens[2 /* position */];
                if (third.Type != Evaluator.TokenType.Result)
                {
                    // "n*(w)" is illegit, since no base specified!
                    return false;
                }
                if (!(third.Result.Data is double))
                    return false;

                var wasteFactor = (double)third.Result.Data;
                if (!IsLegitWasteRange(wasteFactor))
                    return false;

                // Should be out of tokens at this point
                if (tokenCount > 3)
                    return false;

                // Success!
                waste = wasteFactor;
                // The base is everything before the "*". For example, "SF*1.1" gives "SF".
                baseCalc = calc.Substring(0, second.StartPosition).Trim();
                return true;
            }

            // Parenthetical grouping at beginning.
            if (first.Type == Evaluator.TokenType.Left)
            {
                // The closing paren must be followed by exactly two tokens, "*" and a number. In
                // "(L*W)*1.15" there are 7 tokens and the paren is at index 4, so 7 - 4 = 3.
                // "(a)+(b)*1.1" fails because its first group closes at index 2.
                int rParenPos;
                if (!FindMatchingRightParen(tokens, 1, out rParenPos))
                    return false;
                if (tokenCount - rParenPos != 3)
                    return false;

                var rightFirst = tokens[rParenPos + 1];
                var rightSecond = tokens[rParenPos + 2];

                // No legit "n" here
                if (rightFirst.Type != Evaluator.TokenType.Binary ||
                        rightFirst.Reference != "*")
                    return false;

                if (rightSecond.Type != Evaluator.TokenType.Result)
                {
                    // "(n)*(w)" is illegit, since no base specified!
                    return false;
                }
                if (!(rightSecond.Result.Data is double))
                    return false;

                var wasteFactor = (double)rightSecond.Result.Data;
                if (!IsLegitWasteRange(wasteFactor))
                    return false;
                
                // Success!
                waste = wasteFactor;
                // The base is the text inside the leading parentheses, so the whole grouped
                // expression becomes the base.
                baseCalc = calc.Substring(first.StartPosition + 1, tokens[rParenPos].StartPosition - first.StartPosition - 1).Trim();
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Wraps the calculation in parentheses so the waste multiplies the whole expression. For
        /// example, "L*W" with 1.1 becomes "(L*W)*" plus the converted waste, the shape
        /// SplitCalculation parses back.
        /// </summary>
        public static string AddWasteToCalculation(string calc, double waste)
        {
            return "(" + calc + ")*" + SysConvert.DoubleToString(waste);
        }

        private static bool IsLegitWasteRange(double r)
        {
            // The lower bound is exclusive and the upper bound inclusive: 1.0 and 2.0 are
            // rejected, 1.01 and 1.99 accepted.
            return (r > 1.0 && r <= 1.99);
        }

        /// <summary>
        /// Starts at depth 1, because the caller's "(" sits just before curPos. Each nested "("
        /// deepens the level, and the index where the depth returns to 0 is reported. Unbalanced
        /// input gives false with endPos 0.
        /// </summary>
        private static bool FindMatchingRightParen([NotNull] Evaluator.Token[] tokens, int curPos, out int endPos)
        {
            endPos = 0;
            
            int parenLevel = 1;
            int tokenCount = tokens.Length;
            for (int i = curPos; i < tokenCount; ++i)
            {
                Evaluator.TokenType type = tokens[i].Type;
                
                // The number of open parens encountered within *this* context
                if (type == Evaluator.TokenType.Left)
                    parenLevel++;


                else if (type == Evaluator.TokenType.Right)
                {
                    parenLevel--;

                    if (parenLevel == 0)
                    {
                        endPos = i;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true at the first recoverable summary reference whose depreciation amount is
        /// positive. Percent-type depreciation checks Age, and any other type checks Depreciation.
        /// </summary>
        public bool ProjectContainsRecoverableDepreciation()
        {
            ItemDoc item;
            if (GetFirstItemForSum(0, out item))
            {
                do
                {
                    ItemSummaryRefDoc s;
                    if (!item.GetSummaryRef(out s))
                    {
                        // In a do-while, continue jumps to the GetNextItemForSum condition, so
                        // items without a summary reference are skipped rather than ending the
                        // scan.
                        continue;
                    }
                    if(s.Recoverable)
                    {
                        double depreciationAmount = s.DepreciationType == DeprecType.Percent ? s.Age : s.Depreciation;
                        if(SysMath.CompareDoubles(depreciationAmount, 0)> 0)
                        {
                            return true;
                        }
                    }
                }
                while (GetNextItemForSum(0, item, out item));
            }

            return false;
        }
        
        public int GetNumberOfLineItems()
        {
            return GetNumberOfLineItems(RootGroup);
        }

        /// <summary>
        /// Counts the group's items, subtracts each item that reports a note, then adds the counts
        /// of all child groups recursively.
        /// </summary>
        public int GetNumberOfLineItems(GroupingDoc grp)
        {
            int count= grp.Items.Count;
            
            // Don't count attachement notes
            ItemDoc item;
            ItemNoteDoc note;
            if (grp.Items.GetFirst(out item))
            {
                do
                {
                    // Every item whose GetNote succeeds is subtracted from the count.
                    if (item.GetNote(out note))
                        --count;
                }
                while (grp.Items.GetNext(ref item));
            }

            GroupingDoc childGrp;
            if (grp.GetFirst(out childGrp))
            {
                do
                {
                    count += GetNumberOfLineItems(childGrp);
                }
                while (grp.GetNext(ref childGrp));
            }

            return count;
        }

        /// <summary>
        /// Accumulates into one counter across the whole group tree, starting at zero from the
        /// root.
        /// </summary>
        public int GetNumberOfSumRefLineItems()
        {
            int count = 0;
            GetNumberOfSumRefLineItems(RootGroup, ref count);
            return count;
        }

        /// <summary>
        /// Counts SummaryRef items reached by GetNextSiblingNotAttached, so attached siblings after
        /// the first item are not visited. The count is then carried through the child groups by
        /// ref.
        /// </summary>
        public void GetNumberOfSumRefLineItems(GroupingDoc group, ref int count)
        {
            ItemDoc item;
            GroupingDoc childGrp;
            if (group.Items.GetFirst(out item))
            {
                do
                {
                    if (item.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
                    {
                        count++;
                    }
                }
                while (item.GetNextSiblingNotAttached(out item));
            }

            if (group.GetFirst(out childGrp))
            {
                do
                {
                    GetNumberOfSumRefLineItems(childGrp, ref count);
                }
                while (group.GetNext(ref childGrp));
            }
        }
    }
}
