/*
 * Inserts one transfer item into the estimate as a line object without splitting. It then builds
 * what hangs off that line: for regular items a summary entry, quick-lookup links and totals, a
 * line number, salvage, labor minimums and coverage, and for every item type the automatic
 * attached notes and a UI refresh. LIN_InsertItemNoSplit drives the flow and calls the helpers
 * below in a fixed order, because totals and notes read IDs (RefItemID, RefSumItemID, RefGrpID)
 * that it writes onto the TransferItemDoc earlier. Attached notes are ordinary line objects placed
 * right after their anchor item, and the note helpers walk forward through siblings only while
 * those stay attached. Upgrade items that replace others also adjust the replaced lines: splitting
 * '&' activities, syncing paid-if-incurred flags and correcting accumulated totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Core.Busi;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Trail;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Jalterel.Core.Project.Extensions;
using Ixrerio.Data.ProjDoc;
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Availability = Core.Data.Estimation.ItemAvailabilityType;
using Replaces = Core.Data.Estimation.ItemAvailabilityType;
using SalvageType = Core.Data.Estimation.SalvageType;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        #region Private Methods

        /// <summary>
        /// Maps the item's search source to a productivity add method: web to Collaboration, Excel
        /// import to Excel, and anything else to Other. The add is recorded only when
        /// UnitPriceModified is false, so an Excel-imported item with an edited price gives no
        /// credit.
        /// </summary>
        private void GiveAddCredit(TransferItemDoc trItem)
        {
            var addMethod = ProductivityAddItemMethod.Other;

            if (trItem.Source == SearchResultItem.SourceEnum.WEB)
            {
                addMethod = ProductivityAddItemMethod.Collaboration;
            }
            else if (trItem.Source == SearchResultItem.SourceEnum.ExcelImport)
            {
                addMethod = ProductivityAddItemMethod.Excel;
            }

            if (!trItem.UnitPriceModified)
                ProductivityStatistics.ItemAdded(this, addMethod);
        }

        // Description: Insert an Est-Item.
        // Note: Used for modify and replace!
        //       Insert Item by lin-modify and replace without split in case exist D or U act.
        // Parameters:
        // Param Name: In/Out Description
        // grpID: In The group associated with this item.
        // preceedingItemID: In Line item (should must be standard item) to insert the item after.
        // insertSource: In The source of the insert.
        // newItemID: In The ID of the Line item to be inserted.
        // trItem: Inout The information for the line item to be inserted.
        // createdByID: Inout This is set in the  if created by server
        // recalcQty: In True if the quantity should be recalculated before inserting the item.
        // zeroQtyOK: In True if the quantity on the item can be set to zero when inserted/modified.
        // oldItemReplacedNone: In True if the modify or replace action replaced none.
        // Returns:
        //     True if the item is inserted successfully, false otherwise.
        private bool LIN_InsertItemNoSplit(
            int grpID, 
            int preceedingItemID, 
            int newItemID, 
            [NotNull] TransferItemDoc trItem, 
            int createdByID, 
            LinInsertSource insertSource, 
            bool recalcQty, 
            bool ZeroQtyOK, 
            bool oldItemReplacedNone)
        {
            // check if modify/reprice
            var fromModification = insertSource == LinInsertSource.Reprice;
            // Modify, Reprice and Replace all count as insert-or-modify. That later keeps the
            // incoming line number, pushes coverage to attachments and allows the
            // original-description note. Reprice alone also sets fromModification, which is passed
            // on to SUM_Add.
            var insertOrModify = insertSource == LinInsertSource.Modify || fromModification || insertSource  == LinInsertSource.Replace;

            // check if modify, and grab old ID from trItem (before it gets overridden with the insert ID later)
            var oldID = insertSource  == LinInsertSource.Modify ? trItem.RefItemID : 0;

            // RefItemID is overwritten here, so oldID has to be read first. For every source
            // except Modify, oldID stays 0, and that is the value QuickLookup.SetReplaces later
            // receives.
            trItem.RefItemID = newItemID;
            trItem.RefGrpID = grpID;

            // An empty calc is filled from the group's default sketch calc. If that default is
            // also empty, the calc stays empty.
            if (trItem.Calc.Length == 0)
            {
                var defaultCalc = GetItemDefaultSketchCalc(trItem, grpID);

                if (defaultCalc.Length > 0)
                {
                    trItem.Calc = defaultCalc;
                }
            }

            // Build element
            var item = new ItemDoc { ID = newItemID };

            // Only the four transfer types below set item.Type; any other type keeps the ItemDoc
            // default and gets just the common fields. An Item with an empty Act returns false
            // before any line is inserted, although RefItemID, RefGrpID and Calc on trItem have
            // already been changed.
            switch (trItem.Type)
            {
                case Jalterel.Core.Project.TransferItemType.Item:
                    if (trItem.Act.Length == 0)
                        return false; // invalid item; abort

                    item.Type = Ixrerio.Data.ProjDoc.ItemType.SummaryRef;
                    break;

                case Jalterel.Core.Project.TransferItemType.Note:
                    item.Type = Ixrerio.Data.ProjDoc.ItemType.Note;
                    item.GetNote(out ItemNoteDoc note);
                    note.Assign(trItem.ItemNote);

                    int noteCoverageID;
                    int sublimitCoverage;
                    // Notes accept a zero coverage ID and keep both coverage and sublimit. Images
                    // and sounds below resolve with allowZeroCovID false and keep only the
                    // coverage ID.
                    ResolveCoverageIDs(trItem, allowZeroCovID: true, coverageID: out noteCoverageID, subCoverageID: out sublimitCoverage);

                    note.CoverageID = noteCoverageID;
                    note.SublimitCoverage = sublimitCoverage;

                    break;

                case Jalterel.Core.Project.TransferItemType.Image:
                    item.Type = Ixrerio.Data.ProjDoc.ItemType.Image;
                    item.GetImage(out ItemImageDoc image);
                    image.Assign(trItem.ItemImage);

                    int imageCoverageID;
                    int imageSubCoverageId;
                    ResolveCoverageIDs(trItem, allowZeroCovID: false, coverageID: out imageCoverageID, subCoverageID: out imageSubCoverageId);

                    image.CoverageID = imageCoverageID;
                    break;

                case Jalterel.Core.Project.TransferItemType.Sound:
                    item.Type = Ixrerio.Data.ProjDoc.ItemType.Sound;
                    item.GetSound(out ItemSoundDoc sound);
                    sound.Assign(trItem.ItemSound);

                    int soundCoverageID;
                    int soundSublimitCoverageId;
                    ResolveCoverageIDs(trItem, allowZeroCovID: false, coverageID: out soundCoverageID, subCoverageID: out soundSublimitCoverageId);

                    sound.CoverageID = soundCoverageID;
                    break;
            }

            // These common fields are copied for every type, including notes, images and sounds.
            // The session ID records which session last modified the line.
            item.DateTimeStamp = trItem.DateTimeStamp;
            item.AddedByUser = trItem.AddedByUser;
            item.User = trItem.User;
            item.Bold = trItem.Bold;
            item.Underline = trItem.Underline;
            item.Availability = trItem.Availability;
            item.Replaces = trItem.Replaces;
            item.Scenario = trItem.Scenario;
            item.Attached = trItem.Attached;
            item.ItemAutoCreated = trItem.ItemAutoCreated;
            item.CanBeReplaced = trItem.CanBeReplaced;
            item.MarkedForReplacement = trItem.MarkedForReplacement;
            item.SketchAlgorithmType = trItem.SketchAlgorithmType;
            item.ItemOptions = trItem.SketchOptions;
            item.ManagementInformationReviewed = trItem.ManagementInformationReviewed;
            item.TaskProjectGUID = trItem.TaskProjectGUID;
            item.Owner = trItem.Owner;
            item.LastPriceModifiedUser = trItem.LastPriceModifiedUser;
            item.RecievedStamp = trItem.RecievedStamp;
            item.Skipped = trItem.Skipped;
            item.SkippedUser = trItem.SkippedUser;
            item.ItemSKU = trItem.SKU;
            item.Custom1 = trItem.Custom1;
            item.Custom2 = trItem.Custom2;
            item.Custom3 = trItem.Custom3;
            item.Custom4 = trItem.Custom4;
            item.LastModifiedSessionID = this.QuickLookup.QLLins.GetCurrentSessionID();

            // Only ADD entries from the transfer history carry over to the new line; every other
            // modification type is dropped.
            foreach (var mod in trItem.History.Cast<ModificationDoc>().Where(mod => mod.ModificationType == ModificationDoc.ModificationTypeEnum.ADD))
            {
                item.History.Add(mod);
            }

            //
            // Insert the line object
            //
            if (!LIN_InsertLinObj(grpID, preceedingItemID, item, insertOrModify))
            {
                // If the line object can't be inserted, nothing else has been created yet, so
                // returning false needs no cleanup.
                return false;
            }

            // Add credit goes only to stand-alone items inserted by Standard or Copy. Modify,
            // reprice and replace inserts and attached lines give none.
            if (!trItem.Attached)
            {
                if (insertSource == LinInsertSource.Standard || insertSource == LinInsertSource.Copy)
                {
                    GiveAddCredit(trItem);
                }
            }

            // Quick-lookups
            if (!item.Attached)
            {
                // Attached lines get no scenario quick lookup of their own.
                QuickLookup.SetScenario(item.ID, item.Scenario);
            }

            // Everything in this block runs only for real line items. Notes, images and sounds
            // skip straight to the attached-note handling below.
            if (trItem.Type == Jalterel.Core.Project.TransferItemType.Item)
            {
                // Info: ItemBackout is never called after this point. Meaning that if there was an exeception *thrown* before apportionSoftCosts. It is not thrown.
                // Hence, the cache of changes that might be made in apportionSoftCosts is not backed out, so we didn't have to take it out of the try-catch.
                trItem.ApportionSoftCosts(this, true, false);

                // Replace work needs an upgrade availability and at least one replaced item ID.
                // Copy inserts skip it, leaving the replaced items' activities unchanged.
                var doReplaceWorks = ItemDoc.IsUpgradeItem(trItem.Availability) && trItem.Replaces != null && trItem.Replaces.Count > 0;

                if (insertSource != LinInsertSource.Copy)
                {
                    if (doReplaceWorks)
                    {
                        // When the upgrade's activity should be reduced, its Act becomes '+' and
                        // SetActList rebuilds the activity list, before the replaced '&' items are
                        // split.
                        if (LIN_ShouldReduceUpgradeActivity(trItem, trItem.Replaces))
                        {
                            trItem.Act = "+";
                            trItem.SetActList();
                        }

                        SplitUpgradeItemsIfNecessary(trItem.Replaces, oldItemReplacedNone);
                    }
                }

                if (LIN_ShouldDisableDepreciationOptions(trItem))
                {
                    // Depreciation is zeroed before SUM_Add, so the summary, the quick-lookup link
                    // and summaryRef all receive 0.
                    trItem.Deprec = 0;
                }

                if (!((ICoreState)Xm8State).IsAvailable(AvailableEnum.FEATURE_HOLDBACK)
                    && !ItemDoc.IsUpgradeItem(trItem.Availability))
                {
                    trItem.PaidIfIncurred = false;
                }

                // SUM_Add fills labIDRefList through ref, and the list is later handed to
                // SetIdealComponentToApplyBSC.
                List<string> labIDRefList = null;
                
                // Insert Summary
                if (!SUM_Add(trItem, out int sumID, 0, fromModification, ref labIDRefList, true))
                {
                    // On SUM_Add failure, the line object inserted above is removed so that no
                    // line without a summary remains.
                    LIN_ObjectDel(newItemID, false, true, false);
                    return false;
                }

                // The link captures the group, the line and the calc, quantity and depreciation
                // values as they stand now. Its Qty is set to the final quantity further down,
                // after these values have been used.
                var qkLink = new QLLinItem
                {
                    GrpID = grpID,
                    LinID = item.ID,
                    Calc = trItem.Calc,
                    Qty = trItem.Qty,
                    Deprec = trItem.Deprec,
                    Age = trItem.Age,
                    DeprecType = trItem.DeprecType,
                    DeprecUse = trItem.DeprecUse,
                    Recoverable = trItem.Recoverable,
                };
                QuickLookup.AddSumLinLink(sumID, newItemID, qkLink);

                // Replaces
                QuickLookup.SetReplaces(oldID, newItemID, item.Replaces, item.Availability);

                // The accumulation flags are computed after the link is registered and SetReplaces
                // has run, and are set on the same qkLink instance.
                qkLink.ItemAccumulates = LIN_DoesItemAccumulate(trItem.Availability, newItemID);
                qkLink.ItemAccumulatesInInitialSettlement = LIN_DoesItemAccumulateInInitialSettlement(newItemID);

                item.GetSummaryRef(out var summaryRef);
                if (summaryRef == null)
                {
                    return false;
                }
                // The summary ID is written both to the line's reference and back to trItem, where
                // UpdateQuickLookupTotals later reads RefSumItemID.
                summaryRef.SumRef = sumID;
                trItem.RefSumItemID = sumID;

                // line number
                switch (insertSource)
                {
                    // Modify, Reprice and Replace keep the incoming line number, so the rewritten
                    // line keeps its place in the numbering.
                    case LinInsertSource.Modify:
                    case LinInsertSource.Reprice:
                    case LinInsertSource.Replace:
                        summaryRef.LineNumber = trItem.LineNumber;
                        break;
                    default:
                        // With UseTrItemLineNumber, Standard and Copy inserts also move
                        // Info.LastLineNumber to the given number. Otherwise a new number is
                        // allocated and written to both summaryRef and trItem: a LastLineNumber of
                        // 41 gives the item 42 and leaves the counter at 42.
                        if (UseTrItemLineNumber)
                        {
                            summaryRef.LineNumber = trItem.LineNumber;

                            if (insertSource == LinInsertSource.Standard || insertSource == LinInsertSource.Copy)
                            {
                                Info.LastLineNumber = trItem.LineNumber;
                            }
                        }
                        else
                        {
                            trItem.LineNumber = summaryRef.LineNumber = ++Info.LastLineNumber;
                        }
                        break;
                }

                FreqSession.Add(trItem.Cat, trItem.Sel);

                double qty;
                // With recalcQty, the quantity comes from evaluating the calc and formula, with
                // ZeroQtyOK deciding whether a zero result is accepted, and it is written back to
                // trItem. Otherwise trItem.Qty is used as is.
                if (recalcQty)
                {
                    EvaluateCalculationAndFormula(
                        null,
                        trItem,
                        grpID,
                        newItemID,
                        out qty,
                        out _,
                        true,
                        false,
                        out _,
                        ZeroQtyOK);

                    trItem.Qty = qty;
                }
                else
                {
                    qty = trItem.Qty;
                }

                // The quantity passes through SysMath.AtLeastZero. That result, not trItem.Qty,
                // feeds summaryRef.Qty, the link and the totals.
                qty = SysMath.AtLeastZero(qty);

                // Set Report age and deprecation
                summaryRef.Calc = trItem.Calc;
                summaryRef.XpertVars = trItem.LinXpertVars;
                summaryRef.Qty = qty;
                summaryRef.Depreciation = trItem.Deprec;
                summaryRef.Age = trItem.Age;
                summaryRef.DepreciationType = trItem.DeprecType;
                summaryRef.DepreciationUse = trItem.DeprecUse;
                summaryRef.Recoverable = trItem.Recoverable;

                // Salvage applies only to items whose activity includes 'M' and that are not
                // upgrades. In AUTO salvage mode the quick lookup gets the amount only for
                // ACV_INCL and 0 otherwise: an ACV_INCL amount of 50 is stored as 50, while any
                // other salvage type stores 0.
                var doesSalvageWorks = Act.IsPartOf(trItem.Act, "M") && !ItemDoc.IsUpgradeItem(trItem.Availability);

                if (doesSalvageWorks)
                {
                    summaryRef.SalvageType = trItem.SalvageType;
                    summaryRef.SalvageAmount = trItem.SalvageAmount;
                    summaryRef.RestoredMaterials = trItem.RestoredMaterials;

                    if (Prm.SalvageOption == SalvageOptionEnum.AUTO)
                    {
                        QuickLookup.SetSalvage(
                            item.ID,
                            summaryRef.SalvageType == SalvageType.ACV_INCL ? summaryRef.SalvageAmount : 0);
                    }
                }

                summaryRef.Tags = trItem.Tags;
                summaryRef.TagsEdited = trItem.TagsEdited;

                // Update quick-lookup of item to save calcs in future -- do after we used the old value
                qkLink.Qty = qty;

                // Totals run only here, after RefSumItemID and the final quantity are known.
                UpdateQuickLookupTotals(trItem, qty);

                // labor minimums (needs anchor item)
                var hasReplacedItems = insertOrModify && doReplaceWorks && oldItemReplacedNone;
                HandleLaborMinimumsInsert(trItem, insertOrModify, hasReplacedItems);

                SetIdealComponentToApplyBSC(labIDRefList);

                if (insertOrModify)
                {
                    // On modify-like inserts, the resolved coverage and sub coverage are pushed to
                    // each attached line that directly follows the item. The walk stops at the
                    // first non-attached sibling or at the end.
                    ResolveCoverageIDs(trItem, allowZeroCovID: false, coverageID: out var coverageID, subCoverageID: out var submitCoverageID);

                    var attachment = item;
                    while (attachment.GetNextSibling(out attachment) && attachment.Attached)
                    {
                        SetItemAttachmentCoverage(attachment, coverageID, submitCoverageID);
                    }
                }

                // Availability notes are rebuilt only after Replaces and the summary link exist,
                // because the upgrade text reads the summary's coverage and the replaced items.
                LIN_AdjustAttachedAvailabilityNotes(item);
                // Paid-if-incurred is synced to sibling upgrades only after this item's own
                // PaidIfIncurred value has been settled above.
                HandlePWISyncForUpgradeItems(trItem, insertOrModify, ZeroQtyOK);

                // Store last used coverage/sublimit
                var coverages = Adm.CoverageLossInfo.Coverages;
                // The resolved outputs are discarded. The values stored as last used come from
                // trItem.KnownCoverageID and KnownSubLimitCoverageID.
                this.ResolveCoverageIDs(trItem, false, out _, out _);
                coverages.LastUsedCov = trItem.KnownCoverageID;
                coverages.LastUsedSub = trItem.KnownSubLimitCoverageID;
            }

            // add a note if agent changed the original description
            var originDesc = trItem.OriginalItemDesc;
            // The existence check runs before this call adds any notes.
            var existsOriginNote = LIN_DoesNoteTypeExist(item, ItemAutoCreatedType.OrigDescItemNote, out var originNoteID);
            if (_automaticallyAddNotes)
            {
                // The original-description note is added once, for modify-like inserts only. It
                // needs the project not to disable preserving it, and the original text to be
                // non-empty and different from the current description.
                if (insertOrModify && !Xm8State.ProjDefaults.DoNotPreserveOrigItemDesc
                    && !string.IsNullOrEmpty(originDesc)
                    && originDesc != trItem.Desc
                    && existsOriginNote == false)
                {
                    // The pattern matches '#' with any of !@#%^&*: on either side, followed by a
                    // run of letters, digits or '|'. Each match becomes a space plus that run, so
                    // 'Chair #A12' becomes 'Chair  A12' before the text is formatted for display.
                    var regexStr = @"[!@#%^&*:]*#[!@#%^&*:]*([\d|a-z|A-Z]+)";
                    var regex = new Regex(regexStr);
                    var reg = regex.Replace(
                        originDesc,
                        new MatchEvaluator(
                        match =>
                        {
                            var oldPrice = match.Groups[1].Value;
                            return " " + oldPrice;
                        }));
                    var newNoteText = RS.ORIGINAL_DESC(Translator.ItemDescToDisplay(trItem.Cat, trItem.Sel, reg));
                    AttachNote(item, item.ID, ItemAutoCreatedType.OrigDescItemNote, newNoteText);
                }
            }

            // Add msfg message
            if (insertSource != LinInsertSource.Copy)
            {
                if (trItem.IsFromMIL)
                {
                    // insertOrModify is passed in the fromModification parameter slot.
                    LIN_AdjustAttachedMILNotes(item, trItem, insertOrModify, insertSource);
                }
                else if (trItem.CustomItemID != 0)
                {
                    LIN_AdjustAttachedCustomItemNotes(item, trItem);
                }
                else if (trItem.IsFromWeb)
                {
                    LIN_AttachedWebNote(item, trItem, insertSource);
                }
                else if (trItem.Type == Jalterel.Core.Project.TransferItemType.Item && IsNonSFPWI())
                {
                    LIN_AdjustAttachedPaidIfIncurredNote(item, trItem);
                }
            }

            // The UI is notified only when a UIExchange is attached, and only after every insert,
            // including the notes, is done.
            if (UIExchange != null)
            {
                // communicate the udpate to the UI
                UIExchange.EDCommLineItemPostInsertion(preceedingItemID);
                UIExchange.EDCommSetChanged();
                UIExchange.EDCommRefreshLineItems();
            }

            return true;
        }

        /// <summary>
        /// Adds the item's quantity and extended price (using the quick lookup's unit-price decimal
        /// places) to its summary, and the price to its group total, only when the item accumulates
        /// in initial settlement. The replaced-item correction runs either way. It reads RefItemID,
        /// RefSumItemID and RefGrpID, so it must run after the insert has set them.
        /// </summary>
        private void UpdateQuickLookupTotals([NotNull] TransferItemDoc trItem, double qty)
        {
            var includeInInitialSettlement = LIN_DoesItemAccumulateInInitialSettlement(trItem.RefItemID);

            if (includeInInitialSettlement == true)
            {
                var extendedPrice = trItem.GetExtendedPrice(trItem.Act, qty, numUnitPriceDecPlaces: this.QuickLookup.UnitPriceDecPlaces);
                this.AddQtyAndAmtToSummary(trItem.RefSumItemID, qty, extendedPrice);
                this.AddTotToGrp(trItem.RefGrpID, extendedPrice);
            }

            UpdateQuickLookupReplacedItemAmounts(trItem, includeInInitialSettlement);
        }

        /// <summary>
        /// Corrects totals of replaced items in two upgrade cases. An accumulating Upgrade item
        /// makes each replaced item stop accumulating and subtracts its amounts. A non-accumulating
        /// UpgradePwiWithAssociations item makes them accumulate and adds their amounts. Every
        /// other combination changes nothing.
        /// </summary>
        private void UpdateQuickLookupReplacedItemAmounts([NotNull] TransferItemDoc trItem, bool accumulatesInInitialSettlement)
        {
            // total fix for paid if incurred items: total up replaced item cost
            if (trItem.Replaces.Count > 0)
            {
                if ((accumulatesInInitialSettlement == true && trItem.Availability == Availability.Upgrade)
                    || (accumulatesInInitialSettlement == false && trItem.Availability == Availability.UpgradePwiWithAssociations))
                {
                    // replacementDiscrepancy is the accumulation state the replaced items must end
                    // up in: false in the Upgrade case and true in the PWI case.
                    var replacementDiscrepancy = !accumulatesInInitialSettlement;
                    foreach (int replacedItemID in trItem.Replaces)
                    {
                        // Replaced IDs that don't resolve to a line with a summary reference are
                        // skipped.
                        if (Get(replacedItemID, out ItemDoc replacedItem)
                            && replacedItem.GetSummaryRef(out var replacementSummaryRef))
                        {
                            var sumID = replacementSummaryRef.SumRef;
                            var link = this.QuickLookup.GetSumLinLink(sumID, replacedItem.ID);

                            // replacement discrepancy - if we are replacing an item that doesn't accumulate
                            // with an item that does (due to refs to user values)
                            // then we need to adjust the item accumulation for the replaced item
                            // and subtract its value from the totals
                            if (link.ItemAccumulatesInInitialSettlement != replacementDiscrepancy)
                            {
                                // Only links whose flag actually changes are adjusted, so
                                // repeating the call adds or subtracts nothing. For example, a
                                // replaced item with qty 4 and extended cost 100 that stops
                                // accumulating subtracts 4 and 100 from its summary and 100 from
                                // the total of trItem.RefGrpID.
                                link.ItemAccumulatesInInitialSettlement = replacementDiscrepancy;

                                var qty = replacementSummaryRef.Qty;
                                var amt = GetExtendedCost(sumID, qty);

                                if (!replacementDiscrepancy)
                                {
                                    qty = -qty;
                                    amt = -amt;
                                }

                                this.AddQtyAndAmtToSummary(sumID, qty, amt);
                                this.AddTotToGrp(trItem.RefGrpID, amt);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for an upgrade that replaces exactly one existing line which more than one
        /// item replaces. Each other replacer whose PaidIfIncurred differs gets this item's value
        /// through LIN_ModifyItemNoPLCheck. For example, if items 10 and 11 both replace item 5,
        /// inserting 10 with PaidIfIncurred true modifies 11 from false to true, while 10 itself is
        /// skipped by ID.
        /// </summary>
        private void HandlePWISyncForUpgradeItems([NotNull] TransferItemDoc trItem, bool isReplacement, bool ZeroQtyOK)
        {
            // when user uncheck the PWI on the replaced item, the scenario 2 item should be automatically unchecked
            if (ItemDoc.IsUpgradeItem(trItem.Availability) && trItem.Replaces.Count == 1 && Get(trItem.Replaces[0], out ItemDoc item))
            {
                if (QuickLookup.GetReplacedBy(item.ID, out var newItemIDs, out _) && newItemIDs != null && newItemIDs.Count > 1)
                {
                    // copy to prevent removing from newItemIDs when we are in loop
                    var scenario2ItemIDs = new IDRefList(newItemIDs);
                    for (int i = 0; i < scenario2ItemIDs.Count; ++i)
                    {
                        var scenario2ItemID = scenario2ItemIDs[i];
                        if (scenario2ItemID != trItem.RefItemID)
                        {
                            var scenario2trItem = TransferItemDoc.Create();
                            // Each sibling is reloaded from its current line object into a fresh
                            // TransferItemDoc, so PaidIfIncurred is the only value changed by the
                            // modify.
                            scenario2trItem.GetFromLinObj(this, scenario2ItemID);

                            if (scenario2trItem.PaidIfIncurred != trItem.PaidIfIncurred)
                            {
                                scenario2trItem.PaidIfIncurred = trItem.PaidIfIncurred;
                                LIN_ModifyItemNoPLCheck(scenario2ItemID, scenario2trItem, isReplacement, ZeroQtyOK);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any replaced item of an upgrade has an activity of exactly
        /// '&amp;', the same test SplitUpgradeItemsIfNecessary uses. Non-upgrades and an empty
        /// Replaces list return false without loading anything.
        /// </summary>
        public bool HasUpgradeItemsRequireSplitting(TransferItemDoc trItem)
        {
            if (ItemDoc.IsUpgradeItem(trItem.Availability) && trItem.Replaces.Count > 0)
            {
                foreach (int itemId in trItem.Replaces)
                {
                    var replaceTrItem = TransferItemDoc.Create();
                    replaceTrItem.GetFromLinObj(this, itemId);

                    if (replaceTrItem.Act == "&")
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Each replaced item with activity '&amp;' is split in two. The clone, taken before the
        /// change, gets '-', and the original line is modified in place to '+'. The clone is then
        /// inserted under the next free ID right after the original. Items with any other activity
        /// are left as they are.
        /// </summary>
        private void SplitUpgradeItemsIfNecessary(IDRefList replaces, bool oldItemReplacedNone)
        {
            foreach (int itemId in replaces)
            {
                var item = TransferItemDoc.Create();
                item.GetFromLinObj(this, itemId);

                if (item.Act == "&")
                {
                    // make sure there is no more &
                    var cloneItem = item.Clone();
                    item.Act = "+";
                    item.SetActList();

                    cloneItem.Act = "-";
                    cloneItem.SetActList();

                    LIN_ModifyItemNoPLCheck(itemId, item, false, false, true);

                    var newID = NextAvailLinID;
                    LIN_InsertItem(item.RefGrpID, itemId, newID, cloneItem,
                        0, LinInsertSource.Standard, oldItemReplacedNone, out _);
                }
            }
        }

        /// <summary>
        /// Combines the tag filters according to FilterAnd. In AND mode the result starts true, any
        /// missing tag sets it false, and the first present tag whose value fails stops the loop.
        /// In OR mode the result starts false, and the first present tag with a valid value returns
        /// true. An empty filter collection returns FilterAnd itself. Example: an AND filter on
        /// tags A and B, where A passes and B is absent, gives false.
        /// </summary>
        public static bool IsIncludedInTagFilter(TransferItemDoc trItem, TagFilterCollection tagSettings)
        {
            var filter = tagSettings.FilterAnd;

            foreach (Jalterel.Core.Pricelist.TagFilter tagFilter in tagSettings)
            {
                if (trItem.Tags.GetTagByName(tagFilter.TargetName, out var tag))
                {
                    if (tagSettings.FilterAnd)
                    {
                        filter &= tagFilter.IsValueValidForFilter(tag.GetValue());
                        if (!filter)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (!tagFilter.IsValueValidForFilter(tag.GetValue()))
                        {
                            continue;
                        }

                        return true;
                    }
                }
                else
                {
                    filter = false;
                }
            }

            return filter;
        }

        /// <summary>
        /// The web source note, with trItem.Note as its text, is attached for every source except
        /// Modify.
        /// </summary>
        private void LIN_AttachedWebNote(ItemDoc item, TransferItemDoc trItem, LinInsertSource insertSource)
        {
            if (insertSource != LinInsertSource.Modify)
            {
                AttachNote(item, item.ID, ItemAutoCreatedType.WebItemSourceNote, trItem.Note);
            }
        }

        /// <summary>
        /// Rebuilds the MIL availability note and, for items whose retired info has no drill-down,
        /// the retired-model disclaimer. The disclaimer follows the availability note when one is
        /// inserted, and follows the item otherwise.
        /// </summary>
        private void LIN_AdjustAttachedMILNotes(ItemDoc item, TransferItemDoc trItem, bool fromModification, LinInsertSource insertSource)
        {
            var anchorID = item.ID;
            int? beforeNoteID = null;

            var mpd = trItem.SearchResultItem;
            // For modify-like inserts with a valid search item ID and an available MIL search, the
            // store item is fetched again. It replaces the saved one only when its price date is
            // later.
            if (fromModification && mpd != null && mpd.ItemID != -1 && GlobalXCMILSearch.IsInitialized
                && GlobalXCMILSearch.MILSearch.IsMILAvailable)
            {
                // tecra 33513
                var updatedItem = GlobalXCMILSearch.MILSearch.GetItemByStoreID(trItem.SearchResultItem.ItemID, trItem.SearchResultItem.VendorID, "*");
                if (updatedItem != null && mpd.PriceDate < updatedItem.PriceDate)
                {
                    mpd = updatedItem;
                }
            }

            // Without search data or a price date, no note is added or removed.
            if (mpd == null || mpd.PriceDate.IsEmpty)
            {
                return;
            }

            if (_automaticallyAddNotes)
            {
                // available from
                beforeNoteID = LIN_DeleteAttachedNote(item, ItemAutoCreatedType.MILItemNote);
                if (insertSource != LinInsertSource.Modify || beforeNoteID != null)
                {
                    var priceDate = mpd.PriceDate != null ? mpd.PriceDate.ToShortDateString() : new XWDateTime(true).ToShortDateString();

                    if (!mpd.IsInStock)
                    {
                        // Items not in stock get the last-known-price text after the date.
                        priceDate = priceDate + " " + RS.SL3_LAST_KNOWN_PRICE;
                    }

                    var availableFromNoteText = RS.ITEM_AVAILABLE_UPDATED(mpd.Vendor, priceDate);
                    // AttachNote returns the new note's ID, or the old anchor if nothing was
                    // inserted, so the disclaimer lands after the availability note when there is
                    // one.
                    anchorID = AttachNote(item, anchorID, ItemAutoCreatedType.MILItemNote, availableFromNoteText, beforeNoteID);
                }

                // retired disclaimer
                if (trItem.MILRetiredInfo.DrillDownType == SearchResultItem.DrillDownEnum.NoDrillDown)
                {
                    beforeNoteID = LIN_DeleteAttachedNote(item, ItemAutoCreatedType.MILRetiredItemNote);
                    var retiredItem = trItem.MILRetiredInfo;
                    // The retired item is refreshed the same way, keeping whichever has the later
                    // price date. With no retired info, the disclaimer is not recreated after the
                    // old one is deleted.
                    if (retiredItem != null && GlobalXCMILSearch.MILSearch.IsMILAvailable)
                    {
                        // tecra 33513 specifically we are seeing 3 similar E9060C2 entries with different dates
                        var updatedRetiredItem = GlobalXCMILSearch.MILSearch.GetRetiredItemByID(trItem.MILRetiredInfo.DrillDownItemID, "*");
                        if (updatedRetiredItem != null && retiredItem.PriceDate < updatedRetiredItem.PriceDate)
                        {
                            retiredItem = updatedRetiredItem;
                        }
                    }

                    if (retiredItem == null)
                    {
                        return;
                    }

                    var retiredNoteText = RS.EWD2_DISCLAIMER(retiredItem.Model, mpd.Model);
                    AttachNote(item, anchorID, ItemAutoCreatedType.MILRetiredItemNote, retiredNoteText, beforeNoteID);
                }
            }
        }

        /// <summary>
        /// Overload that lets AttachNote take the next free line ID.
        /// </summary>
        public int AttachNote(ItemDoc item, int prevID, ItemAutoCreatedType noteType, string noteText)
        {
            return AttachNote(item, prevID, noteType, noteText, null);
        }

        /// <summary>
        /// Inserts an attached note line after prevID, copying the anchor item's sketch algorithm
        /// and availability. Automatic note types are inserted only while _automaticallyAddNotes is
        /// set, while User notes always are. A given noteID is reused; otherwise NextAvailLinID is
        /// taken. Returns the note ID on success and prevID otherwise, so callers can chain further
        /// notes from the result; a null text becomes an empty note.
        /// </summary>
        public int AttachNote(ItemDoc item, int prevID, ItemAutoCreatedType noteType, string noteText, int? noteID)
        {
            if (_automaticallyAddNotes || noteType == ItemAutoCreatedType.User)
            {
                var trItem = TransferItemDoc.Create();
                trItem.Type = Jalterel.Core.Project.TransferItemType.Note;
                trItem.ItemNote.Text = noteText ?? string.Empty;
                trItem.Attached = true;
                trItem.ItemAutoCreated = noteType;
                trItem.SketchAlgorithmType = item.SketchAlgorithmType;
                trItem.Availability = item.Availability;
                var noteItemID = noteID ?? NextAvailLinID;
                if (LIN_InsertItemIgnoreSplit(item.GrpID, prevID, noteItemID, trItem, 0, LinInsertSource.Standard, false))
                {
                    return noteItemID;
                }
            }

            return prevID;
        }

        /// <summary>
        /// Takes an item and checks if there is any notes following it that are attached to it.
        /// </summary>
        /// <param name="item"> The standard item that will be checked for note items following it.</param>
        /// <returns>True if any notes are found attached to the item.</returns>
        public bool LIN_DoesItemNoteExist(ItemDoc item)
        {
            // Attached lines sit directly after their anchor, so the scan walks forward and stops
            // at the first non-attached sibling. Only note-typed attachments count.
            while (item.GetNextSibling(out item))
            {
                if (!item.Attached)
                {
                    return false;
                }

                if (item.Type == Ixrerio.Data.ProjDoc.ItemType.Note)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Retypes every attached note of the given auto-created type in the run after the item,
        /// not just the first one.
        /// </summary>
        public void LIN_ChangeAttachedNoteType(ItemDoc item, ItemAutoCreatedType type, ItemAutoCreatedType newType)
        {
            while (item.GetNextSibling(out item))
            {
                if (!item.Attached)
                {
                    break;
                }

                if (item.Type == Ixrerio.Data.ProjDoc.ItemType.Note && item.ItemAutoCreated == type)
                {
                    item.ItemAutoCreated = newType;
                }
            }
        }
        /// <summary>
        /// Deletes only the first attached line with the given auto-created type, whatever its item
        /// type, and returns its ID so callers can reinsert under it. Returns null when the run
        /// holds none.
        /// </summary>
        public int? LIN_DeleteAttachedNote([NotNull] ItemDoc item, ItemAutoCreatedType type)
        {
            while (item.GetNextSibling(out item))
            {
                if (!item.Attached)
                {
                    break;
                }

                if (item.ItemAutoCreated == type)
                {
                    LIN_ObjectDirectDel(item.ID, false, false);
                    return item.ID;
                }
            }

            return null;
        }

        /// <summary>
        /// Keeps the paid-if-incurred note in step with the flag. Upgrades lose any such note.
        /// Other items get one added when PaidIfIncurred is true and none exists, and lose it when
        /// the flag is false. Adding goes through AttachNote, so it still depends on
        /// _automaticallyAddNotes.
        /// </summary>
        private void LIN_AdjustAttachedPaidIfIncurredNote(ItemDoc item, TransferItemDoc trItem)
        {
            bool hasExistingPwiNote = LIN_DoesNoteTypeExist(item, ItemAutoCreatedType.PaidIfIncurredNote, out int noteID);
            if (ItemDoc.IsUpgradeItem(item.Availability))
            {
                if (hasExistingPwiNote)
                {
                    LIN_DeleteAttachedNote(item, ItemAutoCreatedType.PaidIfIncurredNote);
                }

                return;
            }

            if (trItem.PaidIfIncurred)
            {
                if (!hasExistingPwiNote)
                {
                    AttachNote(item, item.ID, ItemAutoCreatedType.PaidIfIncurredNote, RS.PWI_NOTE);
                }
            }
            else
            {
                if (hasExistingPwiNote)
                {
                    LIN_DeleteAttachedNote(item, ItemAutoCreatedType.PaidIfIncurredNote);
                }
            }
        }

        /// <summary>
        /// Adds the custom item's note only when none exists yet. CustomItemID is one-based, so ID
        /// 3 reads CustomItems[2]. The checked subtraction throws only for int.MinValue, and the
        /// catch then leaves without a note; a missing custom item or an empty note also adds
        /// nothing.
        /// </summary>
        private void LIN_AdjustAttachedCustomItemNotes(ItemDoc item, TransferItemDoc trItem)
        {
            bool existingNoteFound = LIN_DoesNoteTypeExist(item, ItemAutoCreatedType.CustomItemNote, out int noteID);

            if (existingNoteFound == false)
            {
                int customItemIndex;

                try
                {
                    customItemIndex = checked(trItem.CustomItemID - 1);
                }
                catch
                {
                    return;
                }

                CustomItemDoc customItem = CustomItems[customItemIndex];
                
                if (customItem == null || string.IsNullOrEmpty(customItem.Note))
                {
                    return;
                }

                AttachNote(item, item.ID, ItemAutoCreatedType.CustomItemNote, customItem.Note);
            }
        }

        /// <summary>
        /// Like LIN_DoesItemNoteExist, but matches the auto-created type on any attached line.
        /// noteID is -1 when nothing is found, and otherwise the ID of the first match.
        /// </summary>
        public bool LIN_DoesNoteTypeExist(ItemDoc item, ItemAutoCreatedType type, out int noteID)
        {
            noteID = -1;

            while (item.GetNextSibling(out item))
            {
                if (!item.Attached)
                {
                    break;
                }

                if (item.ItemAutoCreated == type)
                {
                    noteID = item.ID;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Take a list of itemIDs and return display strings for those items for making strings.
        /// </summary>
        /// <param name="items">List of itemIDs that will be replaced by the current item.</param>
        /// <returns> A list of cat/sel and description pairs.</returns>
        private string GetReplacementItems(IDRefList items)
        {
            var txt = string.Empty;
            var count = items.Count;
            if (count == 0)
            {
                return txt;
            }

            var trItem = TransferItemDoc.Create();
            for (var i = 0; i < count; i++)
            {
                if (trItem.GetFromLinObj(this, items[i], null, ItemFlags.None) != ErrorStatus.Success)
                {
                    continue;
                }

                if (i > 0)
                {
                    txt += ", ";
                }

                txt += $"{Item.BuildCode(trItem.Cat, trItem.Sel)} ({trItem.Desc})";
            }

            return txt;
        }

        /// <summary>
        /// Regenerates the availability note. Both availability note kinds are deleted first, then
        /// at most one note is inserted right after the item for its current availability. Items
        /// with any other availability get a note only when the quick lookup shows them permanently
        /// replaced by another item; otherwise the method ends after the deletion.
        /// </summary>
        internal void LIN_AdjustAttachedAvailabilityNotes(ItemDoc item)
        {
            // Delete existing scenario/perm notes if they exist
            LIN_DeleteAttachedNote(item, ItemAutoCreatedType.AvailabilityNote);
            LIN_DeleteAttachedNote(item, ItemAutoCreatedType.AvailabilityUpgradeNote);
            ItemAutoCreatedType type = ItemAutoCreatedType.AvailabilityNote;
            string noteText;
            switch (item.Availability)
            {
                // The scenario cases put the item's scenario into the text, while the permanent
                // cases don't.
                case Availability.ItemPotentiallyAdded:
                    noteText = RS.SCEN_ADDED(item.Scenario);
                    break;
                case Availability.ItemPotentiallyRemoved:
                    noteText = RS.SCEN_REMOVED(item.Scenario);
                    break;
                case Availability.ItemPotentiallyReplacesAnother:
                    noteText = RS.SCEN_REPLACES(GetReplacementItems(item.Replaces), item.Scenario);
                    break;
                case Availability.ItemReplacesAnother:
                    noteText = RS.PERM_REPLACES(GetReplacementItems(item.Replaces));
                    break;
                case Availability.PotentialItemAdded:
                    noteText = RS.PERM_ADDED;
                    break;
                case Availability.PotentialItemRemoved:
                    noteText = RS.PERM_REMOVED;
                    break;
                case Availability.Upgrade:
                case Availability.UpgradePwiWithAssociations:
                case Availability.UpgradePwiNoAssociations:
                    SumItemDoc sumItem;
                    AdditionalCovType covType = default(AdditionalCovType);
                    // If the summary or its additional coverage type can't be found, Upgrade is
                    // used as the coverage type for the note text.
                    if (!Get(GetSumIDFromLinID(item.ID), out sumItem) || !GetAdditionalCovType(sumItem.CoverageID, out covType))
                    {
                        covType = AdditionalCovType.Upgrade;
                    }

                    noteText = GetNoteTextForUpgradeItem(item.Availability, covType, item.Replaces);
                    // Upgrade notes get their own type, which the AvailabilityUpgradeNote deletion
                    // above removes on the next run.
                    type = ItemAutoCreatedType.AvailabilityUpgradeNote;
                    break;
                default:
                    IDRefList replacers;
                    ItemReplacedByType replaceType;
                    if (QuickLookup.GetReplacedBy(item.ID, out replacers, out replaceType) && replaceType == ItemReplacedByType.ItemReplacedByAnother)
                    {
                        noteText = RS.PERM_REPLACED(GetReplacementItems(replacers));
                    }
                    else
                    {
                        return; // nothing needs to be done
                    }
                    break;
            }

            var trItem = TransferItemDoc.Create();
            trItem.Type = Jalterel.Core.Project.TransferItemType.Note;
            trItem.ItemNote.Text = noteText;
            trItem.Attached = true;
            trItem.ItemAutoCreated = type;
            trItem.Availability = item.Availability;
            trItem.SketchAlgorithmType = item.SketchAlgorithmType;

            // The note goes straight through LIN_InsertItemIgnoreSplit, not AttachNote, so it is
            // inserted whether or not _automaticallyAddNotes is set.
            LIN_InsertItemIgnoreSplit(item.GrpID, item.ID, NextAvailLinID, trItem, 0, LinInsertSource.Standard, false);
        }

        #endregion Private Methods
    }
}
