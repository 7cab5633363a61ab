/*
 * Builds and maintains the QuickLookup cache of estimate totals, summary-to-line-item links,
 * scenarios, salvage and labor minimums, and keeps it in step as line items and labor minimums
 * change. GenerateQuickLookup creates a fresh cache and registers every summary item. It then
 * walks the grouping tree from RootGroup to add groups, line-item links and extended-cost totals,
 * followed by component links, per-item scenario, salvage and labor minimums, and finally the
 * embedded price list minimums. Later edits go through AddTotToGrp, AddQtyAndAmtToSummary and
 * AddSumUnitDiffToQuickLookup, which move the same group, estimate and summary totals. The labor
 * minimum insert and delete handlers act only under the standard labor cost model, and they keep
 * the embedded minimums, their categories, PWI flags and coverage consistent with the cache.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using static Core.Data.CalculatorData;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Busi.EstimateData {
    public partial class EstData {

        public QuickLookup QuickLookup { get; private set; }

        public void GenerateQuickLookup() {
            // The new cache is flagged Initializing for the whole build and cleared only after the
            // last step, so everything added below happens inside that window.
            QuickLookup = new QuickLookup(this) {
                UnitPriceDecPlaces = Info.GetUnitPriceDecPlaces(),
                Initializing = true
            };

            // Summary items are registered before the grouping walk, which then adds line-item
            // links and totals against those same summary IDs.
            SumItemsDoc sums = SumItems;
            SumItemDoc sum;
            if (sums.GetFirst(out sum)) {
                do {
                    int sumID = sum.ID;
                    QuickLookup.AddSummaryItem(sumID);
                } while (sums.GetNext(ref sum));
            }

            // The grouping walk and the item walk are separate depth-first passes. Per-item labor
            // minimums from GenerateQuickLookupItems are added before the price list minimums, and
            // the two use different AddLaborMinimum overloads.
            GroupingDoc grp = RootGroup;
            GenerateQuickLookup(grp);
            GenerateQuickLookupComponents();
            GenerateQuickLookupItems(grp);
            GenerateQuickLookupLaborMinimums();
            QuickLookup.Initializing = false;
        }

        public void ResetQuickLookup(QuickLookup qlData) {
            // Replaces the current cache with one built from the given QuickLookup and does not
            // rebuild anything from the estimate.
            QuickLookup = new QuickLookup(qlData);
        }

        private void GenerateQuickLookup(
            [NotNull] GroupingDoc grp) {

            // Preorder: the group is registered and its own items are added before any subgroup is
            // visited.
            QuickLookup.AddGroupingItem(grp.ID);

            AddGrpRoomItemIntoQuickLookup(grp);

            if (grp.GetFirst(out GroupingDoc subGrp)) {
                do {
                    GenerateQuickLookup(subGrp);
                } while (grp.GetNext(ref subGrp));
            }
        }

        /// <summary>
        /// Visits every assembly of every activity of every summary item and calls AddCmpSumLink
        /// once per assembly. A component used in several assemblies or summaries is therefore
        /// passed once for each occurrence.
        /// </summary>
        private void GenerateQuickLookupComponents() {
            SumItemsDoc sums = SumItems;
            SumItemDoc sum;
            if (sums.GetFirst(out sum)) {
                do {
                    int sumID = sum.ID;
                    SumActivitiesDoc acts = sum.SumActivities;
                    SumActivityDoc act;
                    if (acts.GetFirst(out act)) {
                        do {
                            SumAssembliesDoc assems = act.SumAssemblies;
                            SumAssemblyDoc assem;
                            if (assems.GetFirst(out assem)) {
                                do {
                                    int cmpID = assem.CmpRef;
                                    QuickLookup.AddCmpSumLink(cmpID, sumID);
                                } while (assems.GetNext(ref assem));
                            }
                        } while (acts.GetNext(ref act));
                    }
                } while (sums.GetNext(ref sum));
            }
        }

        private void GenerateQuickLookupItems(
            [NotNull] GroupingDoc grp) {
            if (grp.Items.GetFirst(out ItemDoc itemDoc)) {
                do {
                    // A scenario is recorded only for items that are not attached. Salvage is
                    // recorded only for items with a summary reference whose salvage type is
                    // percent of new.
                    if (!itemDoc.Attached) {
                        QuickLookup.SetScenario(itemDoc.ID, itemDoc.Scenario);
                    }
                    if (itemDoc.GetSummaryRef(out ItemSummaryRefDoc summaryRef) &&
                        summaryRef.SalvageType == SalvageType.AsPercentOfNew) {
                        QuickLookup.SetSalvage(itemDoc.ID, summaryRef.SalvageAmount);
                    }

                    GenerateQuickLookupLaborMinimum(itemDoc);
                } while (grp.Items.GetNext(ref itemDoc));
            }

            if (grp.GetFirst(out GroupingDoc subGrp)) {
                do {
                    GenerateQuickLookupItems(subGrp);
                } while (grp.GetNext(ref subGrp));
            }
        }

        /// <summary>
        /// Rebuilds a transfer item from the line item in order to read its Minimum. The summary
        /// item's LaborMinimumID then selects the MinimumDoc, and if either lookup fails nothing is
        /// added.
        /// </summary>
        private void GenerateQuickLookupLaborMinimum(ItemDoc itemDoc) {
            if (Prm.LaborCostModel != LCMChoice.Standard) {
                return;
            }
            TransferItemDoc trItem = TransferItemDoc.Create();
            trItem.GetFromLinObj(this, itemDoc);
            if (trItem.Minimum == null) {
                return;
            }
            int sumId = GetSumIDFromLinID(itemDoc.ID);
            if (Get(sumId, out SumItemDoc sumItem) &&
                Get(sumItem.LaborMinimumID, out MinimumDoc minDoc)) {
                var amt = GetLaborAmountForLaborMinimum(trItem);
                QuickLookup.AddLaborMinimum(minDoc, trItem.RefItemID, amt, trItem.PaidIfIncurred);
            }
        }

        private void GenerateQuickLookupLaborMinimums() {
            if (Prm.LaborCostModel != LCMChoice.Standard) {
                return;
            }
            // Adds every minimum in the embedded price list with its own amount and apply flag,
            // independent of which items use it.
            MinimumsDoc mDoc = EmbeddedPL.Minimums;
            if (mDoc.GetFirst(out MinimumDoc minDoc)) {
                do {
                    QuickLookup.AddLaborMinimum(minDoc.ID, minDoc.Amount, minDoc.Apply);
                } while (mDoc.GetNext(ref minDoc));
            }
        }

        private void AddGrpRoomItemIntoQuickLookup(
            [NotNull] GroupingDoc grp
        ) {
            int grpID = grp.ID;
            ItemsDoc items = grp.Items;
            // The first pass records replacement and availability for every item that has a
            // summary reference before the second pass creates any link item for this group.
            if (items.GetFirst(out ItemDoc item)) {
                do {
                    if (item.GetSummaryRef(out ItemSummaryRefDoc _)) {
                        QuickLookup.QLLins.SetReplaces(item.ID, item.Replaces, item.Availability, true);
                    }
                } while (items.GetNext(ref item));
            }
            // Every item with a summary reference is linked, but only items that accumulate in the
            // initial settlement add to the summary and group totals. For example, two such items
            // costing 10.00 and 5.50 each update their own summary, and the group receives one
            // increase of 15.50.
            if (items.GetFirst(out item)) {
                double extCostTot = 0;
                do {
                    if (item.GetSummaryRef(out ItemSummaryRefDoc summaryRef)) {
                        int linID = item.ID;
                        int sumID = summaryRef.SumRef;
                        bool accumInSettle = LIN_DoesItemAccumulateInInitialSettlement(linID);
                        var li = new QLLinItem {
                            GrpID = grp.ID,
                            LinID = linID,
                            Calc = summaryRef.Calc,
                            Qty = summaryRef.Qty,
                            Deprec = summaryRef.Depreciation,
                            Age = summaryRef.Age,
                            DeprecType = summaryRef.DepreciationType,
                            DeprecUse = summaryRef.DepreciationUse,
                            Recoverable = summaryRef.Recoverable,
                            ItemAccumulates = LIN_DoesItemAccumulate(linID),
                            ItemAccumulatesInInitialSettlement = accumInSettle,
                        };
                        QuickLookup.AddSumLinLink(sumID, linID, li);
                        if (accumInSettle) {
                            SumItemDoc sum;
                            if (Get(sumID, out sum)) {
                                double qty = summaryRef.Qty;
                                double amt = GetExtendedCost(sumID, qty);
                                AddQtyAndAmtToSummary(sumID, qty, amt);
                                extCostTot += amt;
                            }
                        }
                    }
                } while (items.GetNext(ref item));
                // Runs once per group with at least one item. A zero total is dropped inside
                // AddTotToGrp.
                AddTotToGrp(grpID, extCostTot);
            }
        }

        public void AddTotToGrp(int grpID, double cost) {
            // Amounts equal to zero under CompareDoubles change nothing. Any other amount raises
            // the group total and the estimate total by the same value, so the estimate total
            // moves with the group increments.
            if (SysMath.CompareDoubles(cost, 0) == 0) {
                return;
            }
            QuickLookup.IncreaseGrpTotal(grpID, cost);
            QuickLookup.IncreaseTotal(cost);
        }

        public void AddQtyAndAmtToSummary(int sumID, double qty, double amt) {
            QuickLookup.IncreaseSumItemTotalQtyAndAmt(sumID, qty, amt);
            // Besides moving quantity and amount, the summary is flagged for refresh.
            QuickLookup.SetSumItemRefreshFlag(sumID);
        }

        /// <summary>
        /// Reprices a summary after its unit price changes. Each linked item that accumulates in
        /// the initial settlement moves its group by the difference of two extended costs rounded
        /// to 2 places. The summary amount moves once by the extended cost of the unit difference
        /// on the summed quantity with null rounding, so the group and summary deltas can differ by
        /// rounding.
        /// </summary>
        public void AddSumUnitDiffToQuickLookup(int sumID, double oldSumUnit, double newSumUnit) {
            double qtyTot = 0;
            int qtyCount = QuickLookup.GetSumNumLinLinks(sumID);
            for (int i = 0; i < qtyCount; i++) {
                QLLinItem li = QuickLookup.GetSumNthLinLink(sumID, i);
                if (li.ItemAccumulatesInInitialSettlement) {
                    double qty = li.Qty;
                    double incAmt = Calculate.ExtendedCost(newSumUnit, qty, 2) -
                                    Calculate.ExtendedCost(oldSumUnit, qty, 2);
                    qtyTot += qty;
                    int groupID = li.GrpID;
                    AddTotToGrp(groupID, incAmt);
                }
            }
            // Quantity 0 is passed so that only the summary amount changes.
            QuickLookup.IncreaseSumItemTotalQtyAndAmt(sumID, 0,
                Calculate.ExtendedCost(newSumUnit - oldSumUnit, qtyTot, null));
        }

        public double GetFilteredRoomTotal(int grpID) {
            return QuickLookup.GetGrpTotal(grpID);
        }

        public double FilteredEstimateTotal {
            get {
                return QuickLookup.Total;
            }
        }

        public double GetSumItemTotalQty(int sumID) {
            // The amount returned alongside the quantity is discarded.
            QuickLookup.GetSumItemTotalQtyAndAmt(sumID, out double qty, out double _);
            return qty;
        }

        private void HandleLaborMinimumsInsert(
            TransferItemDoc trItem,
            bool fromModification,
            bool upgradeAssociationsAdded) {
            // The transfer item leaves with no minimum when the model is not standard, when it has
            // none, when upgrade associations were added, or when it is a new (non-modification)
            // upgrade item that replaces other items.
            if (Prm.LaborCostModel != LCMChoice.Standard ||
                trItem.Minimum == null ||
                upgradeAssociationsAdded ||
                (!fromModification &&
                 ItemDoc.IsUpgradeItem(trItem.Availability) &&
                 trItem.Replaces.Count > 0)) {
                trItem.Minimum = null;
                return;
            }
            MinimumDoc minDoc;
            // A minimum not yet in the estimate is created from the transfer minimum, takes Apply
            // from the parameters, and is PWI only if the item is paid-if-incurred and the
            // coverage allows it.
            if (!DoesLaborMinimumAlreadyExistInEstimate(trItem.Minimum, out minDoc)) {
                minDoc = GetMinimumDocFromTransferMinimumDoc(trItem.Minimum);
                minDoc.Apply = Prm.ApplyLaborMinimums;
                minDoc.PWI = trItem.PaidIfIncurred && CoverageAllowsPwi(minDoc.CoverageID);
                EmbeddedPL.Minimums.Add(minDoc);

                //add category to section
                var catName = minDoc.Category;
                CategoryDoc catDoc;
                TransferCategoryDoc trCatDoc;
                // The category is copied from the transfer container only when the estimate lacks
                // it and the container has it.
                if (!Categories.Get(catName, out catDoc) &&
                    trItem.Container.Categories.Get(catName, out trCatDoc)) {
                    catDoc = new CategoryDoc();
                    trCatDoc.FillProjCat(catDoc);
                    Categories.Add(catDoc);
                }
            }
            else {
                // For an existing minimum, PWI is recomputed only when it differs from the item's
                // flag. AddLaborMinimum runs after this, so the all-PWI check sees only the items
                // attached before this one.
                if (minDoc.PWI != trItem.PaidIfIncurred) {
                    minDoc.PWI = trItem.PaidIfIncurred && QuickLookup.AreItemsAttachedToLaborMinAllPwi(minDoc.ID) && CoverageAllowsPwi(minDoc.CoverageID);
                }
            }
            SumItemDoc sumItem;
            // The summary is pointed at the minimum and the link is cached only if the summary
            // item is found. The coverage update below runs either way.
            if (Get(trItem.RefSumItemID, out sumItem)) {
                sumItem.LaborMinimumID = minDoc.ID;
                var amt = GetLaborAmountForLaborMinimum(trItem);
                QuickLookup.AddLaborMinimum(minDoc, trItem.RefItemID, amt, trItem.PaidIfIncurred);
            }

            if (minDoc != null) {
                HandleLaborMinimumCoverageUpdate(minDoc);
            }
        }

        private void HandleLaborMinimumsDelete(
            TransferItemDoc trItem,
            bool fromModification,
            bool laborMinChanged) {
            if (Prm.LaborCostModel != LCMChoice.Standard) {
                return;
            }
            if (trItem.Minimum == null) {
                return;
            }
            SumItemDoc sumItem;
            MinimumDoc minDoc = null;
            if (Get(trItem.RefSumItemID, out sumItem) && Get(sumItem.LaborMinimumID, out minDoc)) {
                // RemoveLaborMinimum reports whether the minimum itself should go, given its
                // Locked flag. If it stays, PWI is recomputed from the items still attached.
                bool deleteMin = QuickLookup.RemoveLaborMinimum(sumItem.LaborMinimumID,
                    trItem.RefItemID, minDoc.Locked);
                if (deleteMin) {
                    EmbeddedPL.Minimums.Remove(minDoc);
                    RemoveCategoryIfNotReferenced(minDoc.Category);
                }
                else {
                    minDoc.PWI = QuickLookup.AreItemsAttachedToLaborMinAllPwi(minDoc.ID) && CoverageAllowsPwi(minDoc.CoverageID);
                }
            }
            if (minDoc != null) {
                // During a modification, coverage is recomputed only if the labor minimum changed.
                // A plain delete always recomputes it.
                if (!fromModification || laborMinChanged) {
                    HandleLaborMinimumCoverageUpdate(minDoc);
                }
            }
        }

        private void HandleLaborMinimumCoverageUpdate(MinimumDoc minDoc) {
            bool updateNeeded = true;
            bool initialized = false;
            int likeCovID = -1;
            int likeSubCovID = -1;
            List<int> linIds;
            // The minimum takes the coverage and sublimit of its attached items' summaries only
            // when they all agree, for example (4,0) and (4,0) give 4/0, while (4,0) and (5,0)
            // leave it unchanged. With no attached items, or none whose summary is found, both
            // values are set to -1.
            if (QuickLookup.AreItemsAttachedToLaborMin(minDoc.ID, out linIds)) {
                foreach (int linID in linIds) {
                    int sumID = GetSumIDFromLinID(linID);
                    SumItemDoc sumDoc;
                    if (Get(sumID, out sumDoc)) {
                        if (!initialized) {
                            likeCovID = sumDoc.CoverageID;
                            likeSubCovID = sumDoc.SublimitCoverage;
                            initialized = true;
                        }
                        else if (sumDoc.CoverageID != likeCovID || sumDoc.SublimitCoverage != likeSubCovID) {
                            updateNeeded = false;
                            break;
                        }
                    }
                }
            }
            if (updateNeeded) {
                minDoc.CoverageID = likeCovID;
                minDoc.SublimitID = likeSubCovID;
            }
        }

        public bool HasLaborMinimumChanged(
            SumItemDoc sumItem,
            TransferItemDoc newTrItem) {
            // A LaborMinimumID of 0 means no minimum. A change is a minimum removed from a summary
            // that has one, or a transfer RefID that differs from the stored ID.
            if (newTrItem.Minimum == null) {
                if (sumItem.LaborMinimumID != 0) {
                    return true;
                }
            }
            else {
                if (sumItem.LaborMinimumID != newTrItem.Minimum.RefID) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns if the the coverage given allows for PWI (paid when incurred)
        /// </summary>
        public bool CoverageAllowsPwi(int covID) {
            AdditionalCovType addCovType = default(AdditionalCovType);
            // && binds tighter than ||, so PWI is allowed either by the global feature or by a
            // known coverage type other than loss of use. An unknown coverage ID yields false
            // unless the feature is on.
            return Xm8State.IsAvailable(AvailableEnum.AllowPWIInLaborMinimumsAcrossAllCoverages)
                || GetAdditionalCovType(covID, out addCovType)
                && addCovType != AdditionalCovType.LossOfUse;
        }

        public bool ValidateDeductibleForCoverages() {
            bool bRetVal;
            // Returns true when deductibles fit the coverages' policy limits, and validation is
            // skipped entirely when the cause-of-loss feature is available.
            if (Xm8State.IsAvailable(AvailableEnum.CauseOfLoss))  //bypass validation for Cause of loss
                return true;
            CovLossInfoDoc covLossInfoDoc = Adm.CoverageLossInfo;

            CoverageDoc covDoc_temp = null;
            CoveragesDoc covDoc = covLossInfoDoc.Coverages;
            // Where sets covDoc_temp for each ID and Select reads it right after for the same
            // element. This works because LINQ streams one element at a time, and ToArray
            // materializes the result before the shared variable is reused.
            CoverageDoc[] covDocArr = covDoc.AllCoveragesIDLIst.Where(id => covDoc.GetByID(id, out covDoc_temp)).Select(id => covDoc_temp).ToArray();
            if (covLossInfoDoc.ApplyDeductibleAcrossAllCoveragesUI) {
                // Across all coverages, the first coverage's deductible is compared with the sum
                // of all policy limits, and a zero sum passes. For example, limits 1000 and 500
                // with a deductible of 1500 fail because 1500 is not greater than 1500.
                CoverageDoc firstCoverage = covDocArr.FirstOrDefault();
                double deductible = firstCoverage != null ? firstCoverage.Deductible : 0;
                double policyLimitTotal = covDocArr.Sum(c => GetPolicyLimitAmount(c));
                if (Core.Sys.SysMath.DoubleEQ(policyLimitTotal, 0))
                    return true;
                bRetVal = policyLimitTotal > deductible;
            }
            else {
                // Per coverage, validation fails if any coverage has a nonzero policy limit at or
                // below its own deductible. Coverages with zero limits are ignored.
                var coveragesWithZeroPolicyLimits =
                    covDocArr.Where(c => GetPolicyLimitAmount(c) <= c.Deductible && !Core.Sys.SysMath.DoubleEQ(GetPolicyLimitAmount(c), 0));
                bRetVal = !coveragesWithZeroPolicyLimits.Any();
            }
            return bRetVal;
        }
    }
}
