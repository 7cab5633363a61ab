/*
 * Copies estimate line items into transfer containers, manages the labor-minimum grouping and its
 * filter setting, validates coverage deductibles, rewrites supporting events and reprices the
 * summary activities that use them, builds per-component labor-hour summaries, and deletes line
 * items with cascading cleanup. Deletion runs from LIN_ObjectDel through LIN_DirectDel, subtracts
 * the item's accumulated quantity and cost, then drops QuickLookup links. When no links to a
 * summary remain, SUM_DirectDel removes it along with any component or supporting event that is no
 * longer referenced. The QuickLookup link counts are the shared state that decides what is still
 * in use. Labor summaries take two passes: one over this estimate, and one over a clone whose
 * labor supporting-event rates are zeroed.
 */
using System;
using System.Collections;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi.Transfer;
using System.Collections.Generic;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc.SuppEvent;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using IItemsDoc = Jalterel.Core.Project.ProjDoc.IItemsDoc;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;

namespace Jalterel.Core.Project.Busi
{
    public abstract partial class EstDataBase
    {
        /// <summary>
        /// Appends transfer items for the qualifying line items of grp to tc, in the grouping's
        /// item order, and then, when recurse is set, descends depth-first into child groupings
        /// with the same options and the same container. pricingItemsOnly keeps only summary-ref
        /// items that accumulate. initialSettlementOnly keeps only items that accumulate in the
        /// initial settlement. Availability-upgrade-note items are skipped in every case.
        /// </summary>
        public void AddLineItemsToContainer(IGroupingDoc grp, ITransferContainerDoc tc, bool recurse, bool splitRemoveAndReplace, bool pricingItemsOnly, bool usedOutsideEstimate, bool initialSettlementOnly)
        {
            IItemsDoc items = grp.Items;

            // LinFill is always set and UsedOutsideEstimate is added only on request; because the
            // flag argument is passed down, child groupings get the same flags.
            ItemFlags flags = ItemFlags.LinFill;
            if (usedOutsideEstimate)
                flags |= ItemFlags.UsedOutsideEstimate;

            foreach (IItemDoc item in items.Items)
            {
                // The || short-circuits, so LIN_DoesItemAccumulate is only called for summary-ref
                // items.
                if (pricingItemsOnly && (item.Type != ItemDocType.SummaryRef || !LIN_DoesItemAccumulate(item.ID)))
                    continue;

                if (initialSettlementOnly && !LIN_DoesItemAccumulateInInitialSettlement(item))
                    continue;

                if (item.ItemAutoCreated == ItemAutoCreatedType.AvailabilityUpgradeNote)
                    continue;

                ITransferItemDoc newTransferItem;

                // GetItemAct returns null for items with no resolvable summary, so those always
                // take the single-item branch below.
                if (splitRemoveAndReplace && GetItemAct(item) == "&")
                {
                    // Example: one item whose activity is "&" yields two transfer items, the first
                    // filled with "-" and the second with "+"; every other item yields one, filled
                    // with a null activity argument.
                    newTransferItem = tc.AttachBlankItem();
                    newTransferItem.RefGrpID = grp.ID;
                    newTransferItem.GetFromLinObj(tc, GetGeneralDataProvider().GetTranslator(), (IProjectDoc)Estimate, item, grp, "-", flags);
                    
                    newTransferItem = tc.AttachBlankItem();
                    newTransferItem.RefGrpID = grp.ID;
                    newTransferItem.GetFromLinObj(tc, GetGeneralDataProvider().GetTranslator(), (IProjectDoc)Estimate, item, grp, "+", flags);
                }
                else
                {
                    newTransferItem = tc.AttachBlankItem();
                    newTransferItem.RefGrpID = grp.ID;
                    newTransferItem.GetFromLinObj(tc, GetGeneralDataProvider().GetTranslator(), (IProjectDoc)Estimate, item, grp, null, flags);
                }
                
                // The container takes AddedByUser from the first item processed while its user
                // name is still null or empty; once the name is non-empty, later items leave it
                // unchanged.
                if (string.IsNullOrEmpty(tc.UserName))
                    tc.UserName = item.AddedByUser;

                newTransferItem.RefGrpID = grp.ID;
            }

            // Children are visited only after all of this grouping's own items, so a parent's
            // items always precede its children's in tc.
            if (recurse)
                foreach (IGroupingDoc grp2 in grp.GroupingItems)
                    AddLineItemsToContainer(grp2, tc, true, splitRemoveAndReplace, pricingItemsOnly, usedOutsideEstimate, initialSettlementOnly);
        }

        /// <summary>
        /// Follows item, then summary reference, then summary item, and returns that summary's
        /// activity code; returns null if either lookup fails.
        /// </summary>
        public string GetItemAct(IItemDoc item)
        {
            IItemSummaryRefDoc sref;
            if (!item.GetSummaryRef(out sref))
                return null;

            int sumRef = sref.SumRef;
            ISumItemDoc sumItem;
            if (!Estimate.Get(sumRef, out sumItem))
                return null;

            return sumItem.Act;
        }

        /// <summary>
        /// Returns false only when the grouping is not found; a found grouping with no items still
        /// returns true, with linLastID 0.
        /// </summary>
        public bool GetLastItemInGrp(int grpID, out int linLastID)
        {
            linLastID = 0;
            IGroupingDoc grp;
            if (!Estimate.Get(grpID, out grp))
                return false;
            IItemDoc lastItem = grp.Items.Items.LastOrDefault();
            linLastID = (lastItem != null) ? lastItem.ID : 0;
            return true;
        }

        /// <summary>
        /// Any grouping whose source is not List counts as a sketch grouping. The search goes
        /// depth-first through the nested groupings.
        /// </summary>
        public bool IsOrContainsSketchGrouping(IGroupingDoc grp)
        {
            // A non-List grouping returns at once without visiting its children.
            if (grp.Source != GroupingSource.List)
                return true;

            foreach (IGroupingDoc grp2 in grp.GroupingItems)
                if (IsOrContainsSketchGrouping(grp2))
                    return true;

            return false;
        }

        /// <summary>
        /// Creates a grouping under the root group using the caller's ID, with a fixed code and the
        /// localized description, typed as non-room and not a sketch room.
        /// </summary>
        public IGroupingDoc CreateLaborMinimumGroup(int grpID)
        {
            IGroupingDoc laborMinGrp = Estimate.RootGroup.CreateGroupingItem();
            laborMinGrp.ID = grpID;
            laborMinGrp.Code = "LABOR_MINS";
            laborMinGrp.Desc = RS.LABOR_MINIMUMS_APPLIED;
            laborMinGrp.Type = GroupingType.NonRoom;
            laborMinGrp.SetIsSketchRoom(false);

            return laborMinGrp;
        }

        public bool AreLaborMinimumsFilterExcluded()
        {
            bool excludeLabMins = false;
            // With the filter inactive the result is always false; when it is active, the
            // estimate's own setting wins if non-null, otherwise the general data provider's
            // default is used.
            if (Estimate.EstFilter.Active)
                excludeLabMins = Estimate.EstFilter.ExcludeLaborMinimumsInFilter ?? GetGeneralDataProvider().ExcludeLaborMinimumsInFilter();

            return excludeLabMins;
        }

        /// <summary>
        /// Returns true at once when TypeOfEst is available. Otherwise it gathers the coverages for
        /// every listed ID, skipping IDs that resolve to null. In across-all mode the first
        /// coverage's deductible is compared with the summed policy limits: limits of 1000 and 500
        /// against a deductible of 2000 fail, and all-zero limits pass. An empty coverage list
        /// passes in both modes.
        /// </summary>
        public bool ValidateDeductibleForCoverages()
        {
            if (GetGeneralDataProvider().IsAvailable(AvailableEnum.TypeOfEst))
                return true;
            bool result;
            ICovLossInfoDoc covLossInfo = Estimate.Adm.CoverageLossInfo;
            ICoverageDoc coverageDoc = null;
            ICoveragesDoc covs = covLossInfo.Coverages;
            List<ICoverageDoc> coverages = new List<ICoverageDoc>();
            List<int> covIds = covs.GetAllCoveragesIDLIst();
            foreach (int id in covIds)
            {
                coverageDoc = covs.GetByID(id);
                if (coverageDoc != null)
                    coverages.Add(coverageDoc);
            }

            if (covLossInfo.ApplyDeductibleAcrossAllCoveragesUI)
            {
                coverageDoc = coverages.FirstOrDefault();
                var deductible = (coverageDoc != null) ? coverageDoc.Deductible : 0;
                var totalPolicyLimits = coverages.Sum(c => Estimate.GetPolicyLimitAmount(c));
                if (SysMath.DoubleEQ(totalPolicyLimits, 0))
                    return true;
                result = totalPolicyLimits > deductible;
            }
            else
            {
                // Per-coverage mode fails if any coverage has a non-zero limit that does not
                // exceed its own deductible: a limit of 500 with a deductible of 500 fails, while
                // a limit of 0 is ignored whatever the deductible.
                result = !coverages.Where(c => Estimate.GetPolicyLimitAmount(c) <= c.Deductible && !SysMath.DoubleEQ(Estimate.GetPolicyLimitAmount(c), 0)).Any();
            }
            return result;
        }

        /// <summary>
        /// Builds the same coverage list as ValidateDeductibleForCoverages but does not check
        /// TypeOfEst availability. In across-all mode it ignores coverageDoc and checks the totals;
        /// otherwise it checks only coverageDoc. A zero limit passes here only when the deductible
        /// is also zero: a limit of 0 with a deductible of 100 fails.
        /// </summary>
        public bool ValidateDeductibleForCoverage(ICoverageDoc coverageDoc)
        {
            bool result;
            ICovLossInfoDoc covLossInfo = Estimate.Adm.CoverageLossInfo;
            ICoverageDoc defaultCoverageDoc = null;
            ICoveragesDoc covs = covLossInfo.Coverages;
            List<ICoverageDoc> coverages = new List<ICoverageDoc>();
            List<int> covIds = covs.GetAllCoveragesIDLIst();

            foreach (int id in covIds)
            {
                defaultCoverageDoc = covs.GetByID(id);
                if (defaultCoverageDoc != null)
                    coverages.Add(defaultCoverageDoc);
            }

            if (covLossInfo.ApplyDeductibleAcrossAllCoveragesUI)
            {
                defaultCoverageDoc = coverages.FirstOrDefault();
                var deductible = (defaultCoverageDoc != null) ? defaultCoverageDoc.Deductible : 0;
                var totalPolicyLimits = coverages.Sum(c => Estimate.GetPolicyLimitAmount(c));
                result = totalPolicyLimits > deductible || (SysMath.DoubleEQ(totalPolicyLimits, 0) && SysMath.DoubleEQ(deductible, 0));
            }
            else
            {
                // coverageDoc is only dereferenced in this branch, so in across-all mode its value
                // is never read.
                var policyLimitAmount = Estimate.GetPolicyLimitAmount(coverageDoc);
                result = policyLimitAmount > coverageDoc.Deductible || (SysMath.DoubleEQ(policyLimitAmount, 0) && SysMath.DoubleEQ(coverageDoc.Deductible, 0));
            }
            return result;
        }

        /// <summary>
        /// Returns 0 when the filter is active and the item is filter-excluded. Otherwise it prices
        /// the item's own activity with a new calculator configured from the estimate's defect
        /// flags and unit-price decimal places, and returns only the Labor part. A failed
        /// GetFromTransferItem also gives 0, and its error text is discarded.
        /// </summary>
        protected double GetLaborAmountForLaborMinimum(ITransferContainerWithItem trContainer)
        {
            ITransferItemDoc item = trContainer.Item;

            if (Estimate.EstFilter.Active && item.FilterExcluded)
                return 0;

            double laborAmount = 0;

            string error;
            ExtendedPriceData epd = new ExtendedPriceData();
            ExtendedPriceCalculator epCalc = new ExtendedPriceCalculator(Estimate.UseFixedCodeForDefect(DefectFlags.Defect49996), Estimate.UseFixedCodeForDefect(DefectFlags.Defect51664),
                Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice), Estimate.UseFixedCodeForDefect(DefectFlags.RoundTaxesAndAddonsPerItemFlagSet), 
                QuickLookup.UnitPriceDecPlaces, Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice));
            if (epd.GetFromTransferItem(epCalc, trContainer, false, item.Act, false, true, false, false, Estimate.Prm.LaborEfficienciesTypeValue, Estimate.EmbeddedPL.CategoryForRemove, out error))
            {
                laborAmount = epd.Labor;
            }

            return laborAmount;
        }

        /// <summary>
        /// Writes existingSuppEvent's values onto the stored event that has the same division and
        /// code, then reprices every summary activity that uses sptID. Returns false, before any
        /// change is made, if no stored event matches that division and code.
        /// </summary>
        public bool ModifySuppEvent(int sptID, ISuppEventDoc existingSuppEvent)
        {
            ISuppEventsDoc supplements = Estimate.EmbeddedPL.SupportingEvents;
            int existingSuppEventIndex;
            // Find runs before the copy below. Its out index is later passed as the old ID to
            // CollapseSupportingEvent.
            bool duplicateFound = supplements.Find(existingSuppEvent, out existingSuppEventIndex);

            string div = existingSuppEvent.GetDiv();
            ISuppEventDoc foundByCodeSuppEvent;
            if (!supplements.Get(div, existingSuppEvent.Code, out foundByCodeSuppEvent))
                return false;

            int foundSuppEventID = foundByCodeSuppEvent.ID;
            // The stored event's ID is saved and restored around CopyTo, so it keeps its own ID
            // whatever CopyTo writes.
            existingSuppEvent.CopyTo(foundByCodeSuppEvent);
            foundByCodeSuppEvent.ID = foundSuppEventID;

            var sumItems = Estimate.GetTupledSumItemsUsingSptID(sptID);
            foreach(var sumItemTuple in sumItems)
            {
                var sumActivity = sumItemTuple.Item2;
                var act = sumActivity.Act;
                var sumItem = sumItemTuple.Item3;
                var sumID = sumItem.ID;

                // The unit price is captured before the activity's cost parts change, so that the
                // before and after prices can be passed on together at the end of the loop.
                var unitPriceBeforeModSPT = SUM_GetActUnitPrice(sumActivity, true, sumItem);

                // Each summary item gets a new container rebuilt from the summary with SumFill.
                // The matching activity is then repriced from its components, which picks up the
                // updated supporting-event values.
                ITransferContainerWithItem transferContainer = CreateNewTransferContainerWithItem();
                transferContainer.Item.GetFromSum(transferContainer.Container, GetGeneralDataProvider().GetTranslator(), Estimate, sumItem, null, ItemFlags.SumFill);
                ITransferItemActivityDoc itemActivity = transferContainer.Item.ItemActivities.GetByActivity(act);
                itemActivity.RepriceFromComponents(transferContainer.Container, QuickLookup.UnitPriceDecPlaces);
                // Labor burden is recomputed only for the labor division "L".
                if (div == "L")
                    itemActivity.RecomputeLabBurForProjItemAct(transferContainer.Container, Estimate);

                // The six cost parts computed on the transfer activity are copied back onto the
                // stored summary activity, which is then flagged as having a modified unit price.
                sumActivity.LabBase = itemActivity.LabBase;
                sumActivity.LabMarkup = itemActivity.LabMarkup;
                sumActivity.LabBurden = itemActivity.LabBurden;
                sumActivity.MatCS = itemActivity.MatCS;
                sumActivity.MatNCS = itemActivity.MatNCS;
                sumActivity.Equ = itemActivity.Equipment;

                sumActivity.UnitPriceModified = true;

                var unitPriceAfterModSPT = SUM_GetActUnitPrice(sumActivity, true, sumItem);

				// Both prices go to QuickLookup keyed by the summary ID; for example, 10.00 before
				// and 12.50 after are recorded for that summary.
				AddSumUnitDiffToQuickLookup(sumID, unitPriceBeforeModSPT, unitPriceAfterModSPT);
            }
            

            // Returns true when Find reported no match; otherwise returns the collapse result,
            // which is false when the two IDs are equal.
            return !duplicateFound || CollapseSupportingEvent(existingSuppEventIndex, sptID);
        }

        /// <summary>
        /// Repoints every summary assembly that references oldSuppID to newSuppID, then removes the
        /// old event. When the IDs are equal it returns false and changes nothing, so an event
        /// still in use is not removed.
        /// </summary>
        public bool CollapseSupportingEvent(int oldSuppID, int newSuppID)
        {
            if (newSuppID == oldSuppID)
                return false;

            var sumUsingSupp = Estimate.GetTupledSumItemsUsingSptID(oldSuppID);
            foreach (var sumUseSupp in sumUsingSupp)
            {
                var sumAssembly = sumUseSupp.Item1;
                sumAssembly.SptRef = newSuppID;
            }

            // remove current supp
            Estimate.RemoveSupportingEvent(oldSuppID);
            return true;
        }

        /// <summary>
        /// Built lazily from GetBSCList on the first read after being set to null; GetLaborSummary
        /// sets it to null so that each summary reads the current list.
        /// </summary>
        private List<int> BSCCompIDs
        {
            get
            {
                if (_bscCompIDs == null)
                    ResetBSCComps();

                return _bscCompIDs;
            }
        }

        private void ResetBSCComps()
        {
            _bscCompIDs = new List<int>();
            foreach (IComponentDoc comp in GetBSCList(true))
                _bscCompIDs.Add(comp.ID);
        }

        /// <summary>
        /// Fills normal and BSC hours for each labor component on this estimate. It then fills
        /// direct hours on a clone whose labor supporting-event rates are zeroed. The list must be
        /// filled first, because the clone pass only updates entries that already exist.
        /// </summary>
        public List<LaborSummaryComponent> GetLaborSummary()
        {
            _bscCompIDs = null;
            List<LaborSummaryComponent> laborSummary = new List<LaborSummaryComponent>();
            FillLaborSummaryNormalQuantityAndBSC(laborSummary);

            EstDataBase directEs = this.Clone();
            // Rates are zeroed on the clone, not on this instance.
            directEs.ClearLaborSupportingEvents();
            directEs.FillLaborSummaryDirectAndSptQuantity(laborSummary);

            return laborSummary;
        }

        /// <summary>
        /// Entries whose component ID is not found in this estimate keep their DirectHours
        /// unchanged. One container cache is shared across all entries.
        /// </summary>
        private void FillLaborSummaryDirectAndSptQuantity(List<LaborSummaryComponent> labSum)
        {
            Dictionary<int, ITransferContainerWithItem> transferContainer = new Dictionary<int, ITransferContainerWithItem>();
            int labCount = labSum.Count;
            for (int index = 0; index < labCount; index++)
            {
                LaborSummaryComponent summaryLab = labSum[index];
                IComponentDoc labCmp;
                if (Estimate.Get(summaryLab.ID, out labCmp))
                {
                    double directQty = GetTotalComponentQtyAsUsedInProjAccum(labCmp.ID, null, transferContainer);
                    summaryLab.DirectHours = directQty;
                }
            }
        }

        /// <summary>
        /// Contractor labor components are added before homeowner ones, and one container cache is
        /// shared by both loops.
        /// </summary>
        private void FillLaborSummaryNormalQuantityAndBSC(List<LaborSummaryComponent> labSum)
        {
            Dictionary<int, ITransferContainerWithItem> transferContainer = new Dictionary<int, ITransferContainerWithItem>();

            IContractorLabComponentsDoc conLabList = Estimate.EmbeddedPL.Components.ContractorLabComponents;
            IHomeownerLabComponentsDoc homeLabList = Estimate.EmbeddedPL.Components.HomeownerLabComponents;

            foreach (IContractorLabComponentDoc labCmp in conLabList.Items)
                AddLaborSummaryComponent(labSum, labCmp, transferContainer);
            
            foreach (IHomeownerLabComponentDoc labCmp in homeLabList.Items)
                AddLaborSummaryComponent(labSum, labCmp, transferContainer);
        }

        /// <summary>
        /// The entry is added with normal hours from project accumulation, plus BSC hours for
        /// components in the BSC list only. While the filter is active, entries whose total hours
        /// are zero are left out.
        /// </summary>
        private void AddLaborSummaryComponent(List<LaborSummaryComponent> labSum, IComponentDoc labCmp, Dictionary<int, ITransferContainerWithItem> transferItemCache)
        {
            LaborSummaryComponent laborSummary = new LaborSummaryComponent();
            laborSummary.ID = labCmp.ID;
            laborSummary.DisplayCode = GetGeneralDataProvider().GetTranslator().CmpCodeToDisplay("L", labCmp.Code, Estimate.EmbeddedPL.NonEnglishBased);
            laborSummary.DisplayDesc = GetGeneralDataProvider().GetTranslator().CmpDescToDisplay("L", labCmp.Code, labCmp.Desc, Estimate.EmbeddedPL.NonEnglishBased);
            
            double normalQty = GetTotalComponentQtyAsUsedInProjAccum(labCmp.ID, null, transferItemCache);
            laborSummary.NormalHours = normalQty;
            if (BSCCompIDs.Contains(labCmp.ID))
                laborSummary.BSCHours = labCmp.BscQty;

            if (Estimate.EstFilter.Active && SysMath.IsZero(laborSummary.TotalHours))
                return;
            
            labSum.Add(laborSummary);
        }

        private void ClearLaborSupportingEvents()
        {
            ClearSupportingEvents<IContractorLabSuppEventDoc>(Estimate.EmbeddedPL.SupportingEvents.ContractorLabSuppEvents);
            ClearSupportingEvents<IHomeownerLabSuppEventDoc>(Estimate.EmbeddedPL.SupportingEvents.HomeownerLabSuppEvents);
        }

        /// <summary>
        /// For each event, builds a copy with NewConstructionRate, RSRBreakoutRate and Rate set to
        /// zero, and applies it through ModifySuppEvent, which updates the stored event and
        /// reprices the summaries that use it.
        /// </summary>
        private void ClearSupportingEvents<T>(ICollectionDoc<T> list) where T : ISuppEventDoc
        {
            foreach (T item in list.Items)
            {
                T newItem = list.CreateItem();
                item.CopyTo(newItem);

                newItem.NewConstructionRate = 0;
                newItem.RSRBreakoutRate = 0;
                newItem.Rate = 0;

                ModifySuppEvent(item.ID, newItem);
            }
        }

        /// Return true on success.
        public bool LIN_ObjectDel(IItemDoc item, int grpID, bool fromModification, bool updateUI, bool laborMinChanged)
        {
            var linID = item.ID;
            var itemAccumulatesItem = LIN_DoesItemAccumulateInInitialSettlement(item.ID);
            UIExchangeEDCommLineItemPreRemoval(linID);

            double qty;
            int sumID;
            // A failed direct delete returns false before QuickLookup, totals or the UI are
            // touched.
            if (!LIN_DirectDel(linID, out sumID, out qty, fromModification, laborMinChanged))
                return false;

            QuickLookup.RemoveScenario(linID);
            if (sumID != 0)
            {
                ISumItemDoc sumItem;
                if (Estimate.Get(sumID, out sumItem))
                {
                    if (itemAccumulatesItem)
                    {
                        // Example: quantity 3 with an extended cost of 150 adds -3 and -150 to the
                        // summary and -150 to the grouping total.
                        var totalCost = -1 * GetExtendedCost(sumID, qty);
                        var qtyNegated = -1 * qty;
                        AddQtyAndAmtToSummary(sumID, qtyNegated, totalCost);

                        AddTotToGrp(grpID, totalCost);
                    }
                    var itemCat = sumItem.Cat;
                    var itemSel = sumItem.Sel;

                    //
                    // Is this the last reference to this summary?
                    //

                    QuickLookup.RemoveSumLinLink(sumID, linID);
                    // The link is removed first, so this count covers only the remaining line
                    // items.
                    if (!IsSummaryBeingReferenced(sumID))
                    {
                        SUM_DirectDel(sumID);
                    }
                    else
                    {
                        //
                        // The summary is still being referenced, so the qty of some components needs to be
                        // set to zero since they're no longer in use.
                        //
                        ResetComponentQuantities(sumID);
                    }

                    if (itemAccumulatesItem)
                    {
                        // Items this one replaced have their quantity and cost added back to the
                        // totals, the reverse of the subtraction above.
                        UpdateReplacedItemsContributionToTotals(item.Replaces);
                    }

                    UpdateReplacedQlItemAccumulationFlag(item.Replaces);
                    RemoveCategoryIfNotReferenced(itemCat);
                    ModifyPCAReconTable(sumID);
                    this.RemoveFromFreqSession(itemCat, itemSel);
                }

                // Salvage is cleared only for deletes that are not part of a modification.
                if (Estimate.Prm.SalvageOption == SalvageOptionEnum.LineItemsSum && !fromModification)
                    QuickLookup.SetSalvage(item.ID, 0);

                if (updateUI)
                {
                    UIExchangeEDCommRefreshLineItems();
                    UIExchangeEDCommRefreshGroupingTotal();
                    UIExchangeEDCommRefreshSummary();
                }
            }
            else
            {
                // With no summary reference, only the line-item view is refreshed, whatever
                // updateUI says.
                UIExchangeEDCommRefreshLineItems();
            }

            // Listeners get a count change of -1 only for summary-ref items deleted outside a
            // modification.
            if (!fromModification && item.Type == ItemDocType.SummaryRef)
            {
                HandleItemsChanged(grpID, -1);
            }

            return true;
        }

        /// Return true on success.
        public bool LIN_DirectDel(int itemID, out int sumID, out double qty, bool fromModification, bool laborMinChanged)
        {
            sumID = 0;
            qty = 0;
            IItemDoc item;
            if (!Estimate.Get(itemID, out item))
                return false;

            IItemSummaryRefDoc sref;
            if (item.GetSummaryRef(out sref))
            {
                qty = sref.Qty;
                sumID = sref.SumRef;
            }

            return LIN_ObjectDirectDel(itemID, fromModification, laborMinChanged);
        }

        public bool IsSummaryBeingReferenced(int sumID)
        {
            return (QuickLookup.GetSumNumLinLinks(sumID) > 0);
        }

        /// Return true on success.
        public bool SUM_DirectDel(int sumID)
        {
            ISumItemDoc item;
            if (!Estimate.Get(sumID, out item))
                return false;

            ISumItemDoc bufSumItem = Estimate.EmbeddedPL.SumItems.CreateItem();
            item.CopyTo(bufSumItem);

            Estimate.EmbeddedPL.SumItems.Items.Remove(item);

            //
            // Are there any references to components?  If not, remove the components.
            //
            foreach (ISumActivityDoc act in bufSumItem.SumActivities.Items)
            {
                foreach (ISumAssemblyDoc asmbly in act.SumAssemblies.Items)
                {
                    int cmpID = asmbly.CmpRef;
                    QuickLookup.RemoveCmpSumLink(cmpID, sumID);

                    if (!IsCmpBeingReferenced(cmpID))
                        CMP_DirectDel(cmpID);

                    int sptID = asmbly.SptRef;
                    if (!IsSptBeingReferenced(sptID))
                        SPT_DirectDel(sptID);
                }
            }

            return true;
        }

        // Returns true if a component is still being used.
        public bool IsCmpBeingReferenced(int cmpID)
        {
            return (QuickLookup.GetCmpNumSumLinks(cmpID) > 0);
        }

        // Returns true if Supporting Event is still being used.
        public bool IsSptBeingReferenced(int sptID)
        {
            // Only the first tuple is fetched, as a test for existence.
            return (Estimate.GetTupledSumItemsUsingSptID(sptID).FirstOrDefault() != null);
        }

        // Return true on success.
        public bool SPT_DirectDel(int sptID)
        {
            return Estimate.RemoveSupportingEvent(sptID);
        }

        /// <summary>
        /// Does nothing if the summary is missing; otherwise resets the QuickLookup quantity of
        /// every component referenced by its assemblies.
        /// </summary>
        protected void ResetComponentQuantities(int sumID)
        {
            ISumItemDoc item;
            if (!Estimate.Get(sumID, out item))
                return;

            foreach (ISumActivityDoc act in item.SumActivities.Items)
            {
                foreach (ISumAssemblyDoc asmbly in act.SumAssemblies.Items)
                {
                    int cmpID = asmbly.CmpRef;
                    QuickLookup.ResetCmpQuantity(cmpID);
                }
            }
        }

        /// <summary>
        /// For each replaced item that still exists and accumulates in the initial settlement, its
        /// quantity and extended cost are added back to its summary and to its own grouping. A null
        /// list does nothing.
        /// </summary>
        private void UpdateReplacedItemsContributionToTotals(IEnumerable<int> replacedItemIDs)
        {
            if (replacedItemIDs == null)
                return;

            foreach (int replacedItemID in replacedItemIDs)
            {
                // Is this replaced item still in the database?
                IItemDoc item;
                if (!LIN_DoesItemAccumulateInInitialSettlement(replacedItemID) || !Estimate.Get(replacedItemID, out item))
                    continue;

                // since it is, get the sumID and qty for the replaced item.
                IItemSummaryRefDoc sref;
                ISumItemDoc sumItem;
                if (item.GetSummaryRef(out sref) && Estimate.Get(sref.SumRef, out sumItem))
                {
                    int sumRef = sref.SumRef;
                    double qty = sref.Qty;
                    double totalCost = GetExtendedCost(sumRef, qty);

                    // update summary
                    AddQtyAndAmtToSummary(sumRef, qty, totalCost);

                    // update grouping
                    var grpId = GetGroupingIDForItem(item.ID);
                    AddTotToGrp(grpId, totalCost);
                }
            }
        }

        /// <summary>
        /// Refreshes the accumulation flag on each replaced item's summary link, using that item's
        /// current initial-settlement status. A null list does nothing.
        /// </summary>
        private void UpdateReplacedQlItemAccumulationFlag(IEnumerable<int> replacedItemIDs)
        {
            if (replacedItemIDs == null)
                return;

            foreach (int replacedItemID in replacedItemIDs)
            {
                IItemDoc item;
                IItemSummaryRefDoc itemRef;
                if (Estimate.Get(replacedItemID, out item) && item.GetSummaryRef(out itemRef))
                { 
                    int sumRef = itemRef.SumRef;

                    this.QuickLookup
                        .GetSumLinLink(sumRef, item.ID)
                        .ItemAccumulatesInInitialSettlement = LIN_DoesItemAccumulateInInitialSettlement(replacedItemID);
                }
            }
        }

        // fires the ItemsChanged event.
        protected void HandleItemsChanged(int groupId, int itemCountChange)
        {
            // The handler is copied to a local variable before the null check, so an unsubscribe
            // between the check and the call cannot make the invocation fail.
            EventHandler<ItemsChangedEventArgs> e = ItemsChanged;
            if (e != null)
            {
                var args = new ItemsChangedEventArgs(groupId, itemCountChange);
                e(this, args);
            }
        }
    }
}
