using ItemDef2 = Ixrerio.Busi.PL.ItemDef2;
using System;
using System.Collections.Generic;

using Core.Sys;
using Core.Busi.SmartObjects;
using Ixrerio.Interface.ITables;
using Core.Data;
using Ixrerio.Data.ProjDoc;
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.Transfer;
using Core.Data.Estimation;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Sketch.Interface;
using ItemType = Core.Data.Estimation.ItemType;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        private IDRefList ExpandSelectedItemsToIncludeAttachments([NotNull]IDRefList ids, out bool containsUpgradeNote)
        {
            containsUpgradeNote = false;

            // Because you cannot select just an attachment note, this method examines all the ids in grpID
            // and returns all the id's of items that will be copied.
            IDRefList fullList = new IDRefList();

            ItemDoc item;
            foreach (int linId in ids)
            {
                if (Get(linId, out item))
                {
                    // If an attachment note for upgrades is selected without having the associated header then
                    // return an error as part of containsUpgradeNote.
                    if (item.ItemAutoCreated == ItemAutoCreatedType.FromUpgradeFlagging)
                    {
                        ItemDoc parent;
                        // An upgrade note is reported through containsUpgradeNote, not copied,
                        // when its header is missing or is not also selected.
                        if (!LIN_GetParentItemOfAttachment(item, out parent) || !ids.Contains(parent.ID))
                        {
                            containsUpgradeNote = true;
                        }
                    }
                    else
                    {
                        fullList.Add(linId);

                        if (item.Type == Ixrerio.Data.ProjDoc.ItemType.Predefined) //if the item is a predefined, we need to add all the children because they are not associated to headers via linId
                        {
                            ItemDoc next = item;
                            // A predefined item's children are found by walking siblings until the
                            // first one that is not attached. Notes are left out, because they are
                            // added only when they are selected explicitly.
                            while (next.GetNextSibling(out next))
                            {
                                if (!next.Attached) //predefined children will return null but this will make sure everything is good
                                {
                                    break;
                                }

                                // Don't copy or remove notes unless they are explicitly selected, RemoveItems already handles adding
                                // them unless the header is also deleted, so we need to avoid adding any State info here.
                                if (next.ItemAutoCreated != ItemAutoCreatedType.FromItemMainSelect &&
                                    next.ItemAutoCreated != ItemAutoCreatedType.FromUpgradeFlagging)
                                {
                                    fullList.Add(next.ID);
                                }
                            }
                        }
                    }
                }
            }

            return fullList;
        }

        private IDRefList SortItemIDsRelativeToPositionInRoom(int grpID, [NotNull]IDRefList ids)
        {
            // This method re-orders the ids based on the grpID object
            IDRefList fullList = new IDRefList();

            GroupingDoc room;
            if (!Get(grpID, out room))
            {
                return fullList;
            }

            // The result follows the room's item order, not the selection order. IDs that are not
            // in the room are dropped, and a room that is missing gives an empty list.
            foreach (ItemDoc item in room.Items)
            {
                int linId = item.ID;
                if (ids.Contains(linId))
                {
                    fullList.Add(linId);
                }
            }

            return fullList;
        }

        private IDRefList GetFullListOfItemsToCopy(int grpID, [NotNull] IDRefList selectedLinIDs, out bool containsUpgradeNote)
        {
            // The selectedLinIDs list is always orderd based on UI placement.
            IDRefList allSelectedLineIDs = ExpandSelectedItemsToIncludeReplacementSet(selectedLinIDs);
            IDRefList expandedSelectItems = ExpandSelectedItemsToIncludeAttachments(allSelectedLineIDs, out containsUpgradeNote);

            IDRefList orderedList = SortItemIDsRelativeToPositionInRoom(grpID, expandedSelectItems);
            return orderedList;
        }

        public bool LIN_GetContainerOfItemsToCopy(int grpID, [NotNull] IDRefList ids, [NotNull] out TransferContainerDoc container,
            out bool containsUpgradeNote)
        {
            IDRefList copiedIDs = GetFullListOfItemsToCopy(grpID, ids, out containsUpgradeNote);

            container = new TransferContainerDoc
            {
                Currency = Info.Currency,
                LaborCostModel = Prm.LaborCostModel
            };

            bool retVal = false;
            bool containsUpgrade = false;
            string owner = Info.User;
            foreach (int linID in copiedIDs)
            {
                ItemDoc item;
                if (Get(linID, out item))
                {
                    TransferItemDoc trItem = TransferItemDoc.Create();
                    if (trItem.GetFromLinObj(this, item) == ErrorStatus.Success)
                    {
                        // The container's UserName comes from the first copied item whose
                        // AddedByUser is set.
                        if (String.IsNullOrEmpty(container.UserName))
                        {
                            container.UserName = item.AddedByUser;
                        }
                        trItem.Owner = owner;
                        trItem.TaskProjectGUID = string.Empty;//  GUID should not be preserved when copying to another estimate.
                        trItem.ManagementInformationReviewed = false;

                        // A line item has no parent item; any other item whose header is not being copied is no longer attached.
                        bool isLine = (trItem.Type == Jalterel.Core.Project.TransferItemType.Item);
                        ItemDoc orphanCheck;
                        // A non-line item is copied as unattached when its parent header is not
                        // among the items being copied.
                        if (!isLine && LIN_GetParentItemOfAttachment(item, out orphanCheck) && !copiedIDs.Contains(orphanCheck.ID))
                        {
                            // This is an orphan note, a header is not being copied.  Mark the note as having no attachment to any
                            // parents and save it to the container without attaching.  If this is pasted, a note will appear next
                            // to the root note instead of attached to a header.
                            trItem.Attached = false;
                        }
                        container.AddItem(trItem);
                        retVal = true;
                        if (ItemDoc.IsUpgradeItem(trItem.Availability))
                        {
                            containsUpgrade = true;
                        }
                    }
                }
            }
            container.ContainsUpgradeItem = containsUpgrade;
            container.EstName = Info.ProjCode; //just for reference.
            // Save the full list of items being copied to 'ids' so that the caller can check for upgrade items.
            ids.Clear();
            ids.AddRange(copiedIDs);
            return retVal;
        }

        public bool LIN_ContainsMissingCoverage([NotNull] TransferItemDoc trItem)
        {
            // Is the coverage be used in the new proj missing?  If so and if it isn't in OL, return true
            CoveragesDoc cov = Adm.CoverageLossInfo.Coverages;

            if (trItem.Type != Jalterel.Core.Project.TransferItemType.Item)
            {
                return false;
            }

            // if trItem.CoverageName is blank it's still in coverage.
            string name = trItem.CoverageName;
            CoverageDoc coverage;
            // A coverage counts as missing only when the name is not found in the current
            // coverages and the item has an additional coverage type. Non-line items never count
            // as missing.
            if (cov.Get(name, out coverage))
            {
                return false;
            }
            if (trItem.AdditionalCoverageType == AdditionalCovType.None)
            {
                return false;
            }
            return true;
        }
        public bool LIN_ContainsMissingCoverage([NotNull] TransferContainerDoc container)
        {
            TransferItemDoc item;
            TransferItemsDoc items = container.Items;
            // Only the first item in the container is checked.
            if (items.GetFirstItem(out item) &&
                LIN_ContainsMissingCoverage(item))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool EvaluateCalculationAndFormula(IWindowHandle parentWin, [NotNull] TransferItemDoc trItem, [NotNull] string calc,
                                                    int grpID, int itemID, out double result, out bool missingSupplied,
                                                    bool calcOnly, bool userEntered, out string errorStr, bool treatMissingVarAsOK)
        {
            errorStr = "";
            missingSupplied = false;
            result = 0.0;
            bool success = false;
            if (calc.IndexOf(':') >= 0)
            {
                // calc.Length - 1 drops exactly one trailing character, so a formula reference is
                // expected to end in ':' (for example "ABC:" gives key "ABC"). A ':' somewhere
                // else still leads here, and the last character is dropped whatever it is.
                string key = calc.Substring(0, calc.Length - 1);
                double formulaResult = 0.0;
                if (calcOnly)
                {
                    // With calcOnly the formula is computed from the item's variables without any
                    // UI. Otherwise, if UIExchange is null, success stays false and errorStr stays
                    // empty.
                    success = Ixrerio.Data.ProjCalcFormula.Processor.Calculate(key, trItem.LinXpertVars, out formulaResult);
                }
                else if (UIExchange != null)
                {
                    bool isUIComm;
                    success = UIExchange.EDCommCalcFormula(parentWin, key, trItem.Cat, trItem.Sel, trItem.LinXpertVars, out formulaResult, out isUIComm);
                    if (!isUIComm)
                    {
                        errorStr = Ixrerio.Data.Res.RS.ED2_FORMULA_DOESNT_EXIST(key);
                    }
                }
                if (success)
                {
                    result = formulaResult;
                }
            }
            else
            {
                // For a replace-and-remove item ("R"), FLR_RPL is renamed to F before evaluation,
                // so the evaluator does not pick up the remove-side waste value.
                if (trItem.Act == "R")
                {
                    // workaround to make sure the eval routine uses the right value - since FLR_RMV will cause the eval to snag only 1/2 the waste.
                    calc = calc.Replace("FLR_RPL", "F");
                }
                EvalEstData eval = new EvalEstData(this, grpID, itemID, true, treatMissingVarAsOK);
                success = eval.Eval(calc, out result, out errorStr, out missingSupplied, userEntered);
            }

            if (success)
            {
                // Note the result is being updated here
                result = UpdateResult(trItem, result);
            }

            return success;
        }

        /// <summary>
        /// This version of the method is aynchronous and the caller will have to poll for the function completion before doing anything with the results.
        /// I chose to write this version because I had to call a UI method from within this function (if a formula popup was required) in order to
        /// get calcOnly.
        ///
        /// onComplete(success, result, missingSupplied, errorStr)
        /// </summary>
        public void EvaluateCalculationAndFormulaAsync([NotNull] TransferItemDoc trItem, [NotNull] string calc, int grpID, int itemID,
            bool calcOnly, bool userEntered, bool treatMissingVarAsOK,
            [NotNull] Action<Ixrerio.Data.ProjCalcFormula.BaseFormula, string, string, Action<bool, double>> popupFormulaWindow,
            [NotNull] Action<bool, double, bool, string> onComplete)
        {
            string errorStr = string.Empty;
            bool missingSupplied = false;
            double result = 0.0;
            bool success = false;

            if (calc.IndexOf(':') >= 0)
            {
                string key = calc.Substring(0, calc.Length - 1);
                if (calcOnly)
                {
                    double formulaResult;
                    success = Ixrerio.Data.ProjCalcFormula.Processor.Calculate(key, trItem.LinXpertVars, out formulaResult);
                    if (success)
                    {
                        result = UpdateResult(trItem, formulaResult);
                    }
                }
                else
                {
                    var formula = Ixrerio.Data.ProjCalcFormula.Processor.GetFormula(key, trItem.LinXpertVars);
                    if (formula == null)
                    {
                        errorStr = Ixrerio.Data.Res.RS.ED2_FORMULA_DOESNT_EXIST(key);
                    }
                    else
                    {
                        // This is the asynchronous path. onComplete is called only from inside the
                        // popup callback, and the early return stops it from being called a second
                        // time below. The result is 0 when the popup fails.
                        SysAction.RunAction(popupFormulaWindow, formula, trItem.Cat, trItem.Sel, (bool popupSuccess, double formulaResult) =>
                        {
                            if (popupSuccess)
                            {
                                result = UpdateResult(trItem, formulaResult);
                            }

                            SysAction.RunAction(onComplete, popupSuccess, result, missingSupplied, errorStr);
                        });

                        // Every other path falls through to the single onComplete call at the end.
                        // A missing formula reports failure along with errorStr.
                        return;
                    }
                }
            }
            else
            {
                if (trItem.Act == "R")
                {
                    // workaround to make sure the eval routine uses the right value - since FLR_RMV will cause the eval to snag only 1/2 the waste.
                    calc = calc.Replace("FLR_RPL", "F");
                }
                EvalEstData eval = new EvalEstData(this, grpID, itemID, true, treatMissingVarAsOK);
                success = eval.Eval(calc, out result, out errorStr, out missingSupplied, userEntered);

                if (success)
                {
                    // Note the result is being updated here
                    result = UpdateResult(trItem, result);
                }
            }

            SysAction.RunAction(onComplete, success, result, missingSupplied, errorStr);
        }

        private double UpdateResult([NotNull] TransferItemDoc trItem, double oldResult)
        {
            // Sketch-option waste and bundle quantity is added only when the build is not
            // IsEldaVio. The result is always rounded to 2 decimals.
            if (!BuildType.IsEldaVio)
            {
                oldResult += GetSketchOptionQty(trItem, oldResult);
            }
            return SysMath.Round(oldResult, 2);
        }

        public bool EvaluateAge(IWindowHandle parentWin, string age, out double result, out string resultString, out string errorStr)
        {
            EvalEstDataAge eval = new EvalEstDataAge();
            Evaluator.SwapFromCultureDelimiters(Cultures.CurrentInfo, ref age);
            bool success = eval.Eval(age, out result, out errorStr);
            result = SysMath.Round(result, Ixrerio.Data.ProjCalcFormula.Processor.DecPlaces);
            resultString = result.ToString();
            return success;
        }
        private double GetSketchOptionQty([NotNull] TransferItemDoc trItem, double baseQty)
        {
            // Is the second pass for upgrade waste required or already done
            if (trItem.SketchOptionsList == null)
            {
                return 0;
            }

            double optionQty = 0;
            string waste;
            string bundles;
            string rollBundles;

            string act = trItem.Act;
            if (!trItem.SketchOptionsList.TryGetValue("Waste", out waste))
            {
                waste = null;
            }
            if (!trItem.SketchOptionsList.TryGetValue("Bundles", out bundles))
            {
                bundles = null;
            }
            if (!trItem.SketchOptionsList.TryGetValue("RollBundles", out rollBundles))
            {
                rollBundles = null;
            }
            if (bundles != null || waste != null || rollBundles != null)
            {
                // If the act has been modified and does not have this attribute, it should not snag
                if (act == "-" || act == "&")
                {
                    if (trItem.ItemDef.HasExcludeRemoveActAttrib)
                    {
                        waste = null;
                        bundles = null;
                        rollBundles = null;
                    }
                }
            }
            // Waste is added as a fraction of the base quantity. For example, a 0.10 waste on 100
            // gives 10 more.
            if (waste != null)
            {
                // get the waste percent
                double wastePercent = ItemDef2.GetWastePercent(waste);
                optionQty += wastePercent * baseQty;
            }
            if (bundles != null)
            {
                // get the bundle count
                double bundlesCount = ItemDef2.GetBundleCount(bundles);
                // The total is rounded up to the next whole bundle fraction. For example, a count
                // of 3 with a total of 10.1 gives ceil(30.3)/3 = 31/3 = 10.333, and the difference
                // is added. A count of 1 or less is skipped.
                if (bundlesCount > 1)
                {
                    double roundedUp = SysMath.Ceiling((baseQty + optionQty) * bundlesCount) / bundlesCount;
                    optionQty += roundedUp - (baseQty + optionQty);
                }
            }
            if (rollBundles != null)
            {
                // get the bundle count
                double rollBundlesCount = ItemDef2.GetRollBundleCount(rollBundles);
                if (rollBundlesCount > 0)
                {
                    // Roll bundles round the running total up to the next whole unit. For example,
                    // 10.2 becomes 11.
                    double roundedUp = SysMath.Ceiling(baseQty + optionQty);
                    optionQty += roundedUp - (baseQty + optionQty);
                }
            }

            return optionQty;
        }

        public bool EvaluateCalculationAndFormula(IWindowHandle parentWin, [NotNull] TransferItemDoc trItem,
                                                int grpID, int itemID, out double result, out bool missingSupplied,
                                                bool calcOnly, bool userEntered, out string errorStr, bool treatMissingVarAsOK)
        {
            errorStr = "";
            missingSupplied = false;
            result = 0.0;
            if (trItem.Type != Jalterel.Core.Project.TransferItemType.Item)
            {
                return false;
            }

            return EvaluateCalculationAndFormula(parentWin, trItem, trItem.Calc, grpID, itemID,
                                                    out result, out missingSupplied, calcOnly, userEntered, out errorStr, treatMissingVarAsOK);
        }

        public static bool CalculateDeprecPercent(string evalStr, [NotNull] IXm8State xm8State, out double result, out string errorMsg, double projMaxDepr)
        {
            // Validate the string and return the result and error message if failure
            // xm8State param was an XM2 holdover for the Javascript data flow
            double maxDepr = xm8State.SystemSettings.MaxDepreciationLimit;

            result = 0;
            errorMsg = string.Empty;
            double dResult = 0;
            if (evalStr != null && !double.TryParse(evalStr, out dResult))
            {
                errorMsg = Ixrerio.Data.Res.RS.ED2_DEPR_RANGE(maxDepr);
                return false;
            }

            if (SysMath.IsNegative(dResult))
            {
                errorMsg = Ixrerio.Data.Res.RS.ED2_DEPR_RANGE(maxDepr);
                return false;
            }

            // Rounding is done before the maximum check. For example, 100.004 rounds to 100.00 and
            // passes a limit of 100.
            dResult = SysMath.Round(dResult, 2);

            if (SysMath.CompareDoubles(dResult, maxDepr) > 0)
            {
                errorMsg = Ixrerio.Data.Res.RS.ED2_DEPR_RANGE(maxDepr);
                return false;
            }
            // When the project maximum is exceeded, the value is still accepted, but a warning
            // message is returned.
            if (dResult > projMaxDepr)
            {
                errorMsg = Ixrerio.Data.Res.RS.DEPR_EXCEED_MAX_PERCENT(projMaxDepr);
            }
            result = dResult;

            return true;
        }

        public double GetMaxDeprec([NotNull] TransferItemDoc trItem)
        {
            ProjExtendedPriceCalculator eCalc = new ProjExtendedPriceCalculator(this);
            ProjExtendedPriceData eData = new ProjExtendedPriceData();

            // The item is cloned so that the 100% depreciation probe does not change the caller's
            // item.
            TransferItemDoc altTrItem = trItem.Clone();
            altTrItem.DeprecType = DeprecType.Percent;
            altTrItem.Deprec = 100;
            return eData.GetDepreciationBeforeAddons(eCalc, altTrItem, trItem.Act);
        }

        public bool CalculateDeprecDollar([NotNull] TransferItemDoc trItem, double depr, out double result, out string errorMsg)
        {
            errorMsg = string.Empty;

            depr = SysMath.Round(depr, 2);
            double maxDepr = GetMaxDeprec(trItem);

            // A value above the maximum is clamped to that maximum and flagged, and the method
            // still returns true.
            if (SysMath.CompareDoubles(depr, maxDepr) > 0)
            {
                errorMsg = Ixrerio.Data.Res.RS.DEPR_EXCEED_MAX_DOLLAR(maxDepr.ToString("C"));
                result = maxDepr;
            }
            else
            {
                result = depr;
            }

            return true;
        }

        public void ResolveCoverageIDs([NotNull] TransferItemDoc trItem, bool allowZeroCovID, out int coverageID, out int subCoverageID)
        {
            ResolveUnknownCoverageIDs(trItem.KnownCoverageID, trItem.CoverageName, trItem.CoverageBaseType, trItem.KnownSubLimitCoverageID,
                                        trItem.SubLimitCoverageName, allowZeroCovID, out coverageID, out subCoverageID);
            return;
        }

        public bool LIN_ModifyItemNoPLCheck(int itemID, TransferItemDoc newTrItem, bool isReplacement, bool ZeroQtyOK)
        {
            return LIN_ModifyItemNoPLCheck(itemID, newTrItem, false, isReplacement, ZeroQtyOK);
        }

        public bool LIN_ModifyItemNoPLCheck(int itemID, TransferItemDoc newTrItem, bool fromSketch, bool isReplacement, bool ZeroQtyOK)
        {
            int splitID;
            return LIN_ModifyItemNoPLCheck(itemID, newTrItem, fromSketch, true, isReplacement, ZeroQtyOK, out splitID);
        }

        public bool LIN_ModifyItemNoPLCheck(int itemID, TransferItemDoc newTrItem, bool fromSketch, bool recalcQty, bool isReplacement, bool ZeroQtyOK, out int splitID)
        {
            bool res = false;
            splitID = -1;   // no split from the below call.

            ItemDoc linItem;
            if (!Get(itemID, out linItem))
            {
                return false;
            }

            if (isReplacement)
            {
                // A replacement keeps the original item's stamps, formatting, upgrade links and
                // author. Only the cost data changes.
                newTrItem.DateTimeStamp = linItem.DateTimeStamp;
                newTrItem.User = linItem.User;
                newTrItem.Bold = linItem.Bold;
                newTrItem.Underline = linItem.Underline;
                newTrItem.Availability = linItem.Availability;
                newTrItem.Replaces = linItem.Replaces;
                newTrItem.Scenario = linItem.Scenario;
                newTrItem.AddedByUser = linItem.AddedByUser;

                // Remove the linked note - it will be re-added when reprocessOLJNote is set.
                LIN_DeleteAttachedNote(linItem, ItemAutoCreatedType.SystemAutoCreated);

                // Add a special history entry
                AddModificationToTrItemHistory(newTrItem, ModificationDoc.ModificationTypeEnum.price);
            }

            // no need to do modification checking on replacements, since they are already performed.
            if (!isReplacement)
            {
                MakeUnitCostChangedModifications(newTrItem, linItem);
            }

            // Setup the pref/next refs for the Insertion call.
            int preceedingItemID = 0;
            int nextItemID = 0;
            ItemDoc sibling;
            if (linItem.GetPrevSibling(out sibling))
            {
                preceedingItemID = sibling.ID;
            }
            if (linItem.GetNextSibling(out sibling))
            {
                nextItemID = sibling.ID;
            }
            int grpID = linItem.GrpID;
            int sumID = 0;
            ItemSummaryRefDoc sumRef;
            bool isPriced = linItem.GetSummaryRef(out sumRef);
            if (isPriced)
            {
                sumID = sumRef.SumRef;
                // Restore the LineNumber from the db.
                newTrItem.LineNumber = sumRef.LineNumber;
            }

            // if the labor minimum changed, we must make sure that the underlying SumItem can have its variables recalculated.
            // Also Check to see if coverage or a sublimitnumber changed
            bool forcePLLaborChange = false;
            IDRefList replacedBy = null;
            ItemReplacedByType itemRepType = ItemReplacedByType.NotReplaced;
            SumItemDoc sumItem;
            if (isPriced)
            {
                // This history check runs before the delete so it can compare the new values
                // against the stored depreciation and life expectancy. The replaced-by links are
                // read here because the delete removes them.
                Get(sumID, out sumItem);
                forcePLLaborChange = HasLaborMinimumChanged(sumItem, newTrItem);

                QuickLookup.GetReplacedBy(itemID, out replacedBy, out itemRepType);

                if (SysMath.CompareDoubles(sumRef.Depreciation, newTrItem.Deprec) != 0 ||
                    sumRef.DepreciationType != newTrItem.DeprecType ||
                    sumRef.Recoverable != newTrItem.Recoverable)
                {
                    AddModificationToTrItemHistory(newTrItem, ModificationDoc.ModificationTypeEnum.depreciation);
                }
                else if (SysMath.CompareDoubles(sumItem.LifeExpectancy, newTrItem.LifeExpectancy) != 0)
                {
                    AddModificationToTrItemHistory(newTrItem, ModificationDoc.ModificationTypeEnum.depreciation);
                }
            }

            // See if there is anything in the replaces table so we can update the LinObj availability - The QL table will get updated on the next Insert.
            IDRefList repList;
            // This is read before the delete, because the old item's replaces entry is gone
            // afterwards.
            bool oldItemReplacedNone = (!QuickLookup.QLLins.GetReplaces(itemID, out repList) || repList == null || repList.Count == 0);

            // Delete the Line
            LIN_ObjectDel(itemID, true/*deleteNote*/, false, forcePLLaborChange);

            // was the original inserted right after a header (forcing the preceedingItemID to the header ID?)
            // if so, we have to use the next or previous of the original NoteItemID
            if (preceedingItemID != 0)
            {
                // If the previous neighbour was deleted along with the item, for example an
                // attached header, the new item is placed before the old next item. If there is no
                // next item, it goes at the end of the group.
                if (!Get(preceedingItemID, out sibling))
                {
                    // then the sibling was deleted (may want to more for upgrade items?)
                    // check if the item after the original was.
                    if (nextItemID != 0 && Get(nextItemID, out sibling) && sibling.GetPrevSibling(out sibling))
                    {
                        preceedingItemID = sibling.ID;
                    }
                    else
                    {
                        GetLastItemInGrp(grpID, out preceedingItemID);
                    }
                }
            }

            ItemAvailabilityType createdItemUpgrade = linItem.Availability;
            IDRefList upgradesToSplit = null;

            bool availabilityChanged = isPriced && ((newTrItem.Availability != linItem.Availability) || !newTrItem.Replaces.Compare(linItem.Replaces));
            if (availabilityChanged)
            {
                // This is a copy of the old upgrade links, made before the insert and the
                // availability change alter them.
                upgradesToSplit = new IDRefList(linItem.Replaces);
            }

            LinInsertSource insertSource = isReplacement ? LinInsertSource.Replace : LinInsertSource.Modify;
            if (LIN_InsertItem(grpID, preceedingItemID, itemID, newTrItem, 0, insertSource, recalcQty, ZeroQtyOK, oldItemReplacedNone, out splitID))
            {
                // The replace item is added, so now add the itemID to the replacement table for the upgrades
                if (replacedBy != null && replacedBy.Count > 0)
                {
                    ItemDoc itm;
                    IDRefList repTable;
                    foreach (int upgradeID in replacedBy)
                    {
                        if (Get(upgradeID, out itm))
                        {
                            repTable = itm.Replaces;
                            // when we are not modifying the upgrades replaces table, updated the 
                            // replaces tabled stored in the copy of the ItemDoc since pt 4 was not fully ran.
                            if (!repTable.Contains(itemID))
                            {
                                repTable.Add(itemID);
                                itm.Replaces = repTable;
                                QuickLookup.SetReplaces(upgradeID, repTable, itm.Availability);

                                // Adjust note if the availability changed
                                LIN_AdjustAttachedAvailabilityNotes(itm);
                            }
                        }
                    }
                }

                if (availabilityChanged)
                {
                    // No need to do note work since the LIN_InsertItem did work for us
                    LIN_ChangeAvailability(itemID, newTrItem.Availability, newTrItem.Scenario, newTrItem.Replaces);

                    // adjust the split as we were adding a item with attachment, but the only split item is now not an attachment, so change it to
                    // a base item with no upgrades.
                    if (splitID > 0 && Get(splitID, out sibling))
                    {
                        // The split-off replace line gets the old availability and links first, so
                        // that the change is applied from the old state.
                        sibling.Availability = createdItemUpgrade;
                        sibling.Replaces = upgradesToSplit;
                        LIN_ChangeAvailability(sibling, newTrItem.Availability, newTrItem.Scenario, newTrItem.Replaces);
                    }

                    SplitUpgradeItemsIfNecessary(newTrItem.Replaces, oldItemReplacedNone);
                }

                if (isPriced)
                {
                    ModifyPCAReconTable(sumID);
                }

                // Simulate an insert -
                HandleItemsChanged(grpID, 0/*offset*/);
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Update modification and product stats based on whether unit cost changed or not
        /// </summary>
        public void MakeUnitCostChangedModifications([NotNull] TransferItemDoc newTrItem, [NotNull] ItemDoc item)
        {
            TransferItemDoc existingTrItem = TransferItemDoc.Create();
            existingTrItem.GetFromLinObj(this, item.ID);

            string costSource;
            double newUnitCost = newTrItem.GetUnitPrice(newTrItem.Act, out costSource, false, QuickLookup.UnitPriceDecPlaces);
            double oldUnitCost = existingTrItem.GetUnitPrice(existingTrItem.Act, out costSource, false, QuickLookup.UnitPriceDecPlaces);

            // If we're just doing a re-calc. but the item changed for some other reason, then don't count it as unit cost changed.
            if (SysMath.CompareDoubles(oldUnitCost, newUnitCost) != 0)
            {
                newTrItem.Skipped = false;
                newTrItem.SkippedUser = string.Empty;

                AddModificationToTrItemHistory(newTrItem, ModificationDoc.ModificationTypeEnum.price);

                if (newTrItem.Code != existingTrItem.Code && _dataExchange.PLExists())
                {
                    // If the code has changed passively check if the new code is the default variation of an item with this cost.
                    // If so this is most likely from resorting of the PL and we don't want to count this as a modified item.
                    TransferItemDoc defVariation = TransferItemDoc.Create();
                    if (_dataExchange.GetDefaultVariation(defVariation, 0, newTrItem.Cat, newTrItem.Sel, 0))
                    {
                        double defUnitPrice = defVariation.GetUnitPrice(newTrItem.Act, out costSource, false, QuickLookup.UnitPriceDecPlaces);
                        if (SysMath.CompareDoubles(defUnitPrice, newUnitCost) == 0)
                        {
                            newTrItem.Source = SearchResultItem.SourceEnum.AutomatchedResource;
                            newTrItem.AddCommonTags(Xm8State);  // TFS 30443 - need to override tags when matching
                        }
                    }
                }
            }
        }

        public bool LIN_InsertItem(int grpID, int preceedingItemID, int newItemID, TransferItemDoc tItem, int createdByID, LinInsertSource insertSource, bool oldItemReplacedNone, out int splitID)
        {
            return LIN_InsertItem(grpID, preceedingItemID, newItemID, tItem, createdByID, insertSource, true/*recalcQty*/, false/*ZeroQtyOK*/, oldItemReplacedNone, out splitID);
        }

        public bool LIN_InsertItemIgnoreSplit(int grpID, int preceedingItemID, int newItemID, TransferItemDoc tItem, int createdByID, LinInsertSource insertSource, bool oldItemReplacedNone)
        {
            int splitID;
            return LIN_InsertItem(grpID, preceedingItemID, newItemID, tItem, createdByID, insertSource, true/*recalcQty*/, false/*ZeroQtyOK*/, oldItemReplacedNone, out splitID);
        }

        public void DisableAutomaticNotesForMethod(Callback method)
        {
            // Notes are not turned back on if the method throws.
            _automaticallyAddNotes = false;
            method();
            _automaticallyAddNotes = true;
        }

        public bool AddModificationToTrItemHistory(TransferItemDoc trItem, ModificationDoc.ModificationTypeEnum modificationType, string user)
        {
            // This takes a TransferItemDoc and adds a history item to its History field.  Returns true if something was added
            // Leaving the user parameter blank indicates the system made the change.

            // ignore cost update if no user is modifying the item (Pattern data flow will have this)
            if (string.IsNullOrEmpty(user))
            {
                // When no user is given, nothing is recorded, and productivity is not counted
                // either.
                return false;
            }

            if (modificationType == ModificationDoc.ModificationTypeEnum.price)
            {
                switch (trItem.Source)
                {
                    case SearchResultItem.SourceEnum.AutomatchedResource:
                    case SearchResultItem.SourceEnum.AutomatchedManualCost:
                    case SearchResultItem.SourceEnum.AutomatchedSubcontractor:
                    case SearchResultItem.SourceEnum.AutomatchedWageCategory:
                    case SearchResultItem.SourceEnum.AutomatchedMetalStampingMold:
                    case SearchResultItem.SourceEnum.AutomatchedCostPlusPriceVariance:
                    case SearchResultItem.SourceEnum.PCA_ModifiedItemsFromAutomatchPage:
                    case SearchResultItem.SourceEnum.PCAReorderedGenericItems:
                        // An automatched item is counted as priced only the first time, before its
                        // unit price has been modified.
                        if (!trItem.UnitPriceModified)
                        {//count each item only once
                            ProductivityStatistics.ItemPriced(this);
                        }
                        break;
                }
            }

            ModificationDoc hist = new ModificationDoc()
            {
                ModificationType = modificationType,
                User = user,
                SessionNum = SessionStats.Count - 1
            };

            // Duplicate entries are not added, so repeated saves record one modification only.
            if (!trItem.History.ContainsDuplicateChild(hist))//30495 - don't count similar mods multiple times
            {
                trItem.History.Add(hist);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool AddModificationToTrItemHistory(TransferItemDoc trItem, ModificationDoc.ModificationTypeEnum modificationType)
        {
            return AddModificationToTrItemHistory(trItem, modificationType, Xm8State.UserRecord == null ? string.Empty : Xm8State.UserRecord.UserDoc.UserID);
        }

        public bool LIN_InsertItem(int grpID, int preceedingItemID, int newItemID, TransferItemDoc trItem, int createdByID, LinInsertSource insertSource, bool recalcQty, bool ZeroQtyOK, bool oldItemReplacedNone, out int splitID)
        {
            splitID = -1;

            GroupingDoc grp;

            bool grpExist = Get(grpID, out grp);
            bool splitRemove = false;

            // An item counts as a flooring removal item only when its group exists and comes from
            // a sketch, and both the item definition and its calculation are flooring.
            bool flooringRemovalItem = (grpExist && grp.Source == GroupingSource.Sketch && trItem.ItemDef.IsFlooring && Sketch.Interface.EnumMethods.IsFlooring(trItem.Calc));

            // Set up for split remove/replace, only for remove action, and basic min measurements or SIF that does not have the new look remove and recond eval strings
            // aka (ExcludeRemoveActOptions)  - all of recond acts will use the new style remove/recond eval string and do not need to be split here.
            if (trItem.Act == "&")
            {
                // Only a remove-and-replace action ("&") is split. The split happens for sketch
                // flooring items, or for item definitions with ExcludeRemoveActOptions. All other
                // "&" items are inserted as one line.
                splitRemove = flooringRemovalItem || trItem.ItemDef.ExcludeRemoveActOptions;
            }

            // Assume that we do not need to make this a flooring item till we are done.
            bool flooringItemTypeChanged = false;

            // Refigure the flooring point
            if (flooringRemovalItem)
            {
                trItem.SketchAlgorithmType = 1;
                flooringItemTypeChanged = true;
            }
            else if (trItem.SketchAlgorithmType == 1)
            {
                trItem.SketchAlgorithmType = 0;
                flooringItemTypeChanged = true;
            }

            // Don't count the initial insert of the ItemDef - it will be counted on the calculate
            string userName = Xm8State.UserRecord == null ? string.Empty : Xm8State.UserRecord.UserDoc.UserID;
            // The user and the cost-update history entry are recorded only for new adds made by a
            // known user. Modify, Replace and Copy inserts keep the AddedByUser they already have.
            if (!string.IsNullOrEmpty(userName) && insertSource == LinInsertSource.Standard)
            {
                trItem.AddedByUser = userName;
                if (trItem.ItemAutoCreated == ItemAutoCreatedType.User)
                {
                    // need to change this up a little based on source for the audit pane
                    if (trItem.Source == SearchResultItem.SourceEnum.ContentsCollaboration)
                    {
                        // The audit label is given a prefix for the import source. For example, a
                        // collaboration add shows as "<collaboration label> - <user>".
                        userName = string.Format("{0} - {1}", Ixrerio.Data.Res.RS.XACTCONTENTS_COLLABORATION, userName);
                    }
                    else if (trItem.Source == SearchResultItem.SourceEnum.ExcelImport)
                    {
                        userName = string.Format("{0} - {1}", Ixrerio.Data.Res.RS.XACTCONTENTS_EXCEL_IMPORT, userName);
                    }
                    else if (trItem.Source == SearchResultItem.SourceEnum.GeneralQuoteItems)
                    {
                        userName = string.Format("{0} - {1}", Ixrerio.Data.Res.RS.ERS_QUOTE, userName);
                    }
                    AddModificationToTrItemHistory(trItem, ModificationDoc.ModificationTypeEnum.price, userName);
                }
            }

            // If the LIN_InsertItemNoSplit() fails, we should still add a modification row to state. (TFS 31507)

            if (splitRemove)
            {
                int updateCount = 0;

                // Insert the split remove item
                TransferItemDoc trI = trItem.Clone();

                // The cloned item becomes the remove half ("-") of the "&" action. SetActList is
                // called straight after the Act change, presumably to bring the clone's
                // act-dependent data into line with it.
                trI.Act = "-";
                trI.SetActList();
                string evalStr = trI.Calc;

                // 35199 "What is Evaled"flooring: if the Evaled line has a waste attribute and appears to be a Floor/Wall item and the 
                // associated floor anchor is blank, then keep default of FLR_RMV, else Evaling 1/2 removal and 1/2 repl will do.
                if (evalStr.IndexOf("FLR_RPL") != -1)
                {
                    // The remove half evaluates with FLR_RMV in place of FLR_RPL, so the two lines
                    // do not both take the full replacement value.
                    evalStr = evalStr.Replace("FLR_RPL", "FLR_RMV");
                }
                trI.Calc = evalStr;

                bool ok = LIN_InsertItemNoSplit(grpID, preceedingItemID, newItemID, trI, createdByID, insertSource, recalcQty, ZeroQtyOK, oldItemReplacedNone);

                if (ok && trI.Type == Jalterel.Core.Project.TransferItemType.Item)
                {
                    updateCount++;
                }

                // Insert the replace
                TransferItemDoc replI = trItem.Clone();
                replI.Act = "+";

                switch (insertSource)
                {
                    case LinInsertSource.Modify:
                    case LinInsertSource.Replace:
                    case LinInsertSource.Reprice:
                        {
                            // A modified, replaced or repriced item keeps its own line number on
                            // the remove half, so the new replace half always gets the next
                            // estimate line number. For other sources it only gets one when
                            // UseTrItemLineNumber is set.
                            replI.LineNumber = ++Info.LastLineNumber;
                            break;
                        }
                    default:
                        {
                            if (UseTrItemLineNumber)
                            {
                                replI.LineNumber = ++Info.LastLineNumber;
                            }
                            break;
                        }
                }

                evalStr = replI.Calc;

                //If the replace was auto-created by recalculation then flooring anchor could have been changed and
                //we need to make sure that we don't have order dependency issues. If the remove section was auto-created by
                //recalculation and the flooring anchor changed the remove section would be automatically recalculated to the
                //latest replacement value (located before the remove). To fix this we are temporarily using
                //FLR_RMV (flooring removal) variable for the replace evaluation string. After this replacement action is inserted into state
                //we will force recalcing the above remove action and set the evallation string of this replacement action back to FLR_RPL.
                //TFS 35592.
                if (evalStr.IndexOf("FLR_RMV") != -1)
                {
                    // This must run after the remove line has been inserted. Any FLR_RMV in the
                    // replace evaluation string is switched to FLR_RPL, so the replace line
                    // evaluates against the replacement flooring variable.
                    evalStr = evalStr.Replace("FLR_RMV", "FLR_RPL");
                }
                replI.Calc = evalStr;

                // The replace line is inserted directly after the remove line, whose ID is
                // newItemID, so the final order is remove then replace. splitID takes the next
                // free line ID, and it is also handed back to the caller as the ID of the
                // split-off line.
                preceedingItemID = newItemID;
                splitID = NextAvailLinID;

                // ok becomes true only if both inserts succeed. If the first insert fails, the
                // second insert still runs.
                ok &= LIN_InsertItemNoSplit(grpID, preceedingItemID, splitID, replI, createdByID, insertSource, recalcQty, ZeroQtyOK, oldItemReplacedNone);

                if (ok && replI.Type == Jalterel.Core.Project.TransferItemType.Item)
                {
                    updateCount++;
                }

                if (flooringItemTypeChanged)
                {
                    SketchHost.UpdateFlooring();
                }

                // call here since HandleItemsChanged was skipped in the LIN_InsertItemNoSplit() call.
                if (updateCount > 0)
                {
                    // HandleItemsChanged is called here, not inside LIN_InsertItemNoSplit, so the
                    // change count covers both halves. The call is made only for Add and Copy, and
                    // updateCount counts only Line-type inserts that went through.
                    if (insertSource == LinInsertSource.Standard || insertSource == LinInsertSource.Copy)
                    {
                        HandleItemsChanged(grpID, updateCount);
                    }
                }
                return ok;
            }
            else
            {
                bool ok = LIN_InsertItemNoSplit(grpID, preceedingItemID, newItemID, trItem, createdByID, insertSource, recalcQty, ZeroQtyOK, oldItemReplacedNone);
                if (flooringItemTypeChanged)
                {
                    SketchHost.UpdateFlooring();
                }

                // call here since HandleItemsChanged was skipped in the LIN_InsertItemNoSplit() call.
                if (ok)
                {
                    if (insertSource == LinInsertSource.Standard || insertSource == LinInsertSource.Copy)
                    {
                        // Predefined items are not counted as one changed item on Add or Copy.
                        if (trItem.Type != Jalterel.Core.Project.TransferItemType.Predefined)
                        {
                            HandleItemsChanged(grpID, 1);
                        }
                    }
                }
                return ok;
            }
        }
    }

}
