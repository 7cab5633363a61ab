using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemsDoc = Jalterel.Core.Project.ProjDoc.IItemsDoc;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project.WorkOrder;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Base class for package specific estimate data class.
    /// </summary>
    public abstract partial class EstDataBase
    {
        /// <summary>
        /// Reference to underlying estimate document, typically it will wrap the underlying project document.
        /// </summary>
        public abstract IEstimateDoc Estimate { get; }

        public abstract bool Changed { get; set; }

        public abstract bool PriceListAvailable { get; }

        public abstract bool IsTAM { get; }

        #region Save/Load/Close methods
        /// <summary>
        /// Creates a duplicate Estimate Data Context - only needed for ESX or archive save as that doesn't use 
        /// any of the normal save-as mechanisms. The duplicate is used to save and then restore the current
        /// Estimate Data Context (current save async operation is canceled on save as).
        /// </summary>
        public abstract EstDataBase Clone();

        /// <summary>
        /// <para>Copies the current estimate to an original document for comparing modification (first modification wins).</para>
        /// <para>This does not keep the freetext and pricelist comments added in TAM which also needs to be matched for modified</para> wallboard.
        /// </summary>
        /// <returns> EstDataBase - a copy of the current EstDataBase.</returns>
        public abstract EstDataBase CopyOriginalDoc();
        #endregion

        #region abstract Providers and documents
        /// <summary>
        /// Each package should implement a class that will search into the loss and provide data.
        /// </summary>
        public abstract IGeneralDataProvider GetGeneralDataProvider();

        public abstract ITransferContainerDoc CreateNewTransferContainer();

        public abstract ITransferContainerWithItem CreateNewTransferContainerWithItem();

        public abstract ITransferContainerWithItem CreateNewTransferContainerWithItem(ITransferItemDoc item, ITransferContainerDoc container);

        public abstract ICoveragePrintFilters CreateNewCoveragePrintFiltersDoc();

        public abstract IPaymentTrackerDoc CreateNewPaymentTrackerDoc();

        public abstract IProjImagesDoc CreateNewProjImagesDoc();

        public abstract IMinimumDoc GetIMinimumDocFromTransferMinimumDoc(ITransferMinimumDoc trMin);

        public abstract Dictionary<string, MappingItem> GetCorrosionMitigationMapping();

        public abstract IWorkOrderProjDoc CreateNewWorkOrderProjDoc();

        public abstract IPrmDoc CreateNewPrmDoc();
        
        public abstract IWorkOrderCatsDoc CreateWorkOrderCatsDoc();

        public abstract IWorkOrderCatsDoc GetWorkOrderDefaultCategoryPercentageData();

        #endregion

        #region the actual reading and writing methods

        public abstract EstDataBase CreateNewWorkOrderEstData(IWorkOrderProjDoc workOrderDoc);

        public abstract bool SaveWorkOrder(IProjWorkOrderDoc projWOToSave, IWorkOrderProjDoc workOrderDoc);

        //resource server calls
        /// <summary>
        /// Get Available LIN.s and CATS.
        /// </summary>
        public abstract MILCatsByGroup GetCategories();

        //slow and cached can pull from server
        public abstract byte[] GetAttachmentSync(string filename);

        public abstract void AddFilesForBulkDownload(List<string> fileNames);

        public abstract void RemoveFromFreqSession(string cat, string sel);

        public abstract ICategoriesDoc CreateNewCategoriesDoc();

        public abstract void LoadSketchDocumentIfExists();

        public abstract IABSymbolTree3Doc CreateNewABSymbolTree3Doc();

        public abstract IProjectSetting CreateNewProjectSetting();

        public void ResetQuickLookup(QuickLookup qlData)
        {
            QuickLookup = new QuickLookup(qlData);
        }

        /// <summary>
        /// Rebuilds the whole quick lookup from the estimate, replacing any previous instance;
        /// nothing from the old lookup carries over.
        /// </summary>
        public void GenerateQuickLookup()
        {
            //"Set initializing" without the try/finally.  The 
            //extensions StopUpdateQuickLookup/StartUpdateQuickLookup
            //are too fragile to make this worth it, probably.
            QuickLookup = new QuickLookup(this)
            {
                UnitPriceDecPlaces = Estimate.Info.GetUnitPriceDecPlaces(),
                // QL Flags: skip summing up labor minimum
                // NOTE: Actually don't think that is used anymore
                Initializing = true
            };

            //iterate through summary
            foreach (ISumItemDoc sumItem in Estimate.EmbeddedPL.SumItems.Items)
            {
                int sumID = sumItem.ID;

                //This happens in GenerateQuickLookup(model)
                QuickLookup.AddSummaryItem(sumID);
            }

            //iterate through rooms
            IGroupingDoc rootGrp = Estimate.RootGroup;

            //this method will call itself until finished.
            GenerateQuickLookup(rootGrp);
            // Order matters: summary items and groups are registered first so the component links,
            // item data and labor minimums added next have entries to attach to.
            GenerateQuickLookupComponents();
            GenerateQuickLookupItems(rootGrp);
            // Runs after the per-item pass so the labor minimum amounts are added once all items
            // have been linked to their minimums.
            GenerateQuickLookupLaborMinimums();

            // QL Flags: let labor minimums get summed up now
            // NOTE: Actually don't think that is used anymore
            QuickLookup.Initializing = false;
        }

        /// <summary>
        /// Registers this group and its items, then recurses into subgroups depth first; the
        /// recursion depth follows the depth of the room tree.
        /// </summary>
        private void GenerateQuickLookup(IGroupingDoc grp)
        {
            {
                QuickLookup.AddGroupingItem(grp.ID);

                //iterate through room items
                AddGrpRoomItemIntoQuickLookup(grp);
            }
	
            //iterate through sub groups       
            foreach(IGroupingDoc subGrp in grp.GroupingItems)
            {
                GenerateQuickLookup(subGrp);
            }
        }

        // iterate through components
        private void GenerateQuickLookupComponents()
        {
            foreach (ISumItemDoc sumItem in Estimate.EmbeddedPL.SumItems.Items)
            {
                int sumId = sumItem.ID;
                foreach (ISumActivityDoc sumActivity in sumItem.SumActivities.Items)
                {
                    foreach (ISumAssemblyDoc sumAssembly in sumActivity.SumAssemblies.Items)
                    {
                        int compId = sumAssembly.CmpRef;
                        QuickLookup.AddCmpSumLink(compId, sumId);
                    }
                }
            }
        }

        private void GenerateQuickLookupItems(IGroupingDoc grp)
        {
            foreach (IItemDoc item in grp.Items.Items)
            {
                //Get Scenario information
                if (!item.Attached)
                    QuickLookup.SetScenario(item.ID, item.Scenario);

                //Get Salvage information
                IItemSummaryRefDoc linRef;
                // Salvage is recorded only when the item has a summary ref and its salvage type is
                // Insured; other salvage types leave no entry.
                if (item.GetSummaryRef(out linRef)
                    && linRef.SalvageType == SalvageType.Insured)
                {
                    QuickLookup.SetSalvage(item.ID, linRef.SalvageAmount);
                }

                GenerateQuickLookupLaborMinimum(item, grp);
            }

            // iterate through subgroups
            foreach (IGroupingDoc subGrp in grp.GroupingItems)
            {
                GenerateQuickLookupItems(subGrp); //recursive call into self
            }
        }

        /// <summary>
        /// Only the LaborMinimums labor cost model tracks per-item labor toward minimums; any other model
        /// leaves the labor minimum data empty.
        /// </summary>
        private void GenerateQuickLookupLaborMinimum(IItemDoc itemDoc, IGroupingDoc group)
        {
            if (Estimate.Prm.LaborCostModel != LCMChoice.LaborMinimums)
            {
                return;
            }

            //Note: can not call CreateTransferObj because in inherited class (atex project level)
            //all relate to prm. Reccomendation call GeneralProvider get trans item by new ProjectTransItem()
            ITransferContainerWithItem newTrContainer = CreateNewTransferContainerWithItem();
            ITransferItemDoc trItem = newTrContainer.Item; //shortcut

            // The item is converted into a transfer item so the labor minimum and labor amount can
            // be read from the same form used elsewhere.
            trItem.GetFromLinObj(newTrContainer.Container, GetGeneralDataProvider().GetTranslator(), Estimate, itemDoc, group);

            // Items with no labor minimum are skipped.
            if (newTrContainer.GetItemMinimum() == null)
            {
                return;
            }

            int sumId = Estimate.GetSumIDFromLinID(itemDoc.ID);

            ISumItemDoc sumItem;
            IMinimumDoc minDoc;

            // Both the summary item and its labor minimum must resolve in the estimate; if either
            // lookup fails the item is not added to any minimum.
            if (Estimate.Get(sumId, out sumItem) && Estimate.Get(sumItem.LaborMinimumID, out minDoc))
            {
                double itemLaborAmount = GetLaborAmountForLaborMinimum(newTrContainer);
                QuickLookup.AddLaborMinimum(minDoc , trItem.RefItemID, itemLaborAmount, trItem.PaidIfIncurred, trItem.FilterExcluded);
            }
        }

        /// <summary>
        /// Adds each minimum's own amount and apply flag, under the same LaborMinimums-model rule as the
        /// per-item pass.
        /// </summary>
        private void GenerateQuickLookupLaborMinimums()
        {
            if (Estimate.Prm.LaborCostModel != LCMChoice.LaborMinimums)
            {
                return;
            }
            
            foreach (IMinimumDoc minimumDoc in Estimate.EmbeddedPL.Minimums.Items)
            {
                QuickLookup.AddLaborMinimum(minimumDoc.ID, minimumDoc.Amount, minimumDoc.Apply);
            }
        }

        /// <summary>
        /// Two passes over the group's items: replacement links are all set first so they are in
        /// place before the totals pass runs.
        /// </summary>
        private void AddGrpRoomItemIntoQuickLookup(IGroupingDoc grp)
        {
            int grpId = grp.ID;
            IItemsDoc items = grp.Items;

            //Populate replacements. These will be used in GetXXX related calls. Should
            //dramatically speed up drawing speeds on LIN lists as in the past it was
            //looping through all the lin items with in the group getting replaced by
            //ID n times (n = number of lin items in the group).
            foreach (IItemDoc item in items.Items)
            {
                IItemSummaryRefDoc sRef;
                // Replacement data is recorded only for items that have a summary ref.
                if (item.GetSummaryRef(out sRef))
                {
                    QuickLookup.QLLins.SetReplaces(item.ID, item.Replaces);
                }
            }

            //Iterative step to add Summary Link and sum group totals
            foreach (IItemDoc item in items.Items)
            {
                double groupTotal = 0;

                IItemSummaryRefDoc summaryRef;
                if (item.GetSummaryRef(out summaryRef))
                {
                    int linId = item.ID;
                    int sumId = summaryRef.SumRef;

                    // Only items that accumulate in the initial settlement feed the summary and
                    // group totals below; every item with a summary ref still gets a sum-to-line
                    // link, so link counts can exceed the items that were summed.
                    bool itemAccumulates = LIN_DoesItemAccumulateInInitialSettlement(linId);
                    var qlLin = new QLLinItem
                    {
                        GrpID = grp.ID,
                        LinID = linId,
                        Calc = summaryRef.Calc,
                        Qty = summaryRef.Qty,
                        Deprec = summaryRef.Depreciation,
                        Age = summaryRef.Age,
                        DeprecType = summaryRef.DepreciationType,
                        DeprecCondition = summaryRef.DepreciationCondition,
                        Recoverable = summaryRef.Recoverable,
                        ItemAccumulates = LIN_DoesItemAccumulate(linId),
                        ItemAccumulatesInInitialSettlement = itemAccumulates,
                    };

                    QuickLookup.AddSumLinLink(sumId, linId, qlLin);

                    ISumItemDoc sum;
                    // The summary must resolve in the estimate before it is used; an unresolved
                    // sum ID leaves the link in place but adds nothing to any total.
                    if (itemAccumulates && Estimate.Get(sumId, out sum))
                    {
                        //accumulate group total
                        double qty = summaryRef.Qty;

                        double itemTotalCost = GetExtendedCost(sumId, qty);
                        AddQtyAndAmtToSummary(sumId, qty, itemTotalCost);
                        groupTotal += itemTotalCost;
                    }
                }
                // Called once per item rather than once per group, so each item's cost is added to
                // the group and estimate totals as it is found; items without a summary ref pass
                // zero, which AddTotToGrp ignores.
                AddTotToGrp(grpId, groupTotal);
            }
        }

        public void AddTotToGrp(int grpID, double cost)
        {
            // A zero cost (as judged by SysMath.CompareDoubles) changes neither the group total
            // nor the estimate total, so callers may pass zero freely.
            if (SysMath.CompareDoubles(cost, 0) == 0)
                return;

            //loop through all the grps and add in replaces value.
            QuickLookup.IncreaseGrpTotal(grpID, cost);
            QuickLookup.IncreaseTotal(cost);
        }

        public void AddQtyAndAmtToSummary(int sumID, double qty, double amt)
        {
            QuickLookup.IncreaseSumItemTotalQtyAndAmt(sumID, qty, amt);
            QuickLookup.SetSumItemRefreshFlag(sumID);
        }

        //Note: called from QL_ModifyPriceListItem via a priceModel->...->ftool-notify chain if pricelist is changed.
        public void AddSumUnitDiffToQuickLookup(int sumID, double oldSumUnit, double newSumUnit)
        {
            const int decPlacesForDiff = 2; //price
            // Holds the combined quantity of the accumulating items only; non-accumulating items
            // are excluded so the summary amount moves by the same set of items as the group
            // totals.
            double changedQty = 0.0f;

            int numItemLinks = QuickLookup.GetSumNumLinLinks(sumID);
            for (int i = 0; i < numItemLinks; ++i)
            {
                QLLinItem qlLinItem = QuickLookup.GetSumNthLinLink(sumID, i);

                if (qlLinItem.ItemAccumulatesInInitialSettlement)
                {
                    //qty, unitDiff, and decPlacesForDiff needed to calc totalDiff
                    double itemQty = qlLinItem.Qty;
                    // Each side is rounded to two places before subtracting, so the group
                    // difference matches what a fresh extended cost would give. Example: qty 3,
                    // old unit 1.005, new unit 1.015 gives 3.05 - 3.02 = 0.03 instead of an
                    // unrounded 0.03 from 3 * 0.01.
                    double totalDiff = Calculate.ExtendedCost(newSumUnit, itemQty, decPlacesForDiff) - Calculate.ExtendedCost(oldSumUnit, itemQty, decPlacesForDiff);

                    changedQty += itemQty; //keep track for the next statement

                    int grpID = qlLinItem.GrpID;
                    //Add changed item's qty to group cost.
                    AddTotToGrp(grpID, totalDiff);
                }
            }
            //changedQty * unitDiff = total amt diff, don't have point of origin double here to use ExtendedCost.
            QuickLookup.IncreaseSumItemTotalQtyAndAmt(sumID, 0.0f, Calculate.ExtendedCost(newSumUnit - oldSumUnit, changedQty, null));
        }

        /// <summary>
        /// Return the total cost for all the lineitems that belong to a grpID ( at the time of processing)
        /// </summary>
        /// <param name="grpID">ID of the group whose cost we wish to know</param>
        /// <returns>The group's total cost.</returns>
        public double GetFilteredRoomTotal(int grpID)
        {
            return QuickLookup.GetGrpTotal(grpID);
        }

        /// <summary>
        /// Return the total cost for all the lineitems.
        /// </summary>
        public double FilteredEstimateTotal
        {
            get { return QuickLookup.Total; }
        }

        //for a LinID, get the peers of itself that that is replaced by.  Order for these peers is not fixed!
        public bool GetReplacedBy(int linID, out IReadOnlySet<int> replacedBy, out ItemReplacedByType availType)
        {
            return QuickLookup.QLLins.GetReplacedBy(linID, out replacedBy, out availType);
        }

        public void AddLaborMinimum(IMinimumDoc minDoc, int itemId, double itemLaborAmount, bool pwi, bool filterExcluded)
        {
            QuickLookup.AddLaborMinimum(minDoc, itemId, itemLaborAmount, pwi, filterExcluded);
        }

        public void AddLaborMinimum(int refId, double laborMinimumAmount, bool apply)
        {
            QuickLookup.AddLaborMinimum(refId, laborMinimumAmount, apply);
        }

        public void GetSumItemMarkedQtyAndAmt(GroupMarks groupMarks, int sumId, out double quantity, out double amount)
        {
            QuickLookup.GetSumItemMarkedQtyAndAmt(groupMarks, sumId, out quantity, out amount);
        }

        public QuickLookupCmps GetQLCmps()
        {
            return QuickLookup.QLCmps;
        }

        #endregion Quicklook

        public double GetTotal()
        {
            return QuickLookup.Total;
        }

        #region QuickLookup
        public void SetTotalToZero()
        {
            QuickLookup.SetTotalToZero();
        }

        #region UsedScenarios
        public String[] GetUsedScenarios()
        {
            return QuickLookup.GetUsedScenarios();
        }
        #endregion

        #region Component computation Logic
        public QuickLookupSum GetQLSum(int sumId)
        {
            return QuickLookup.GetQLSum(sumId);
        }

        public void RemoveComponent(int componentId)
        {
            QuickLookup.RemoveComponent(componentId);
        }

        public int GetUnitPriceDecPlaces()
        {
            return QuickLookup.UnitPriceDecPlaces;
        }

        public double GetLaborMinAdjustedAmount(int labMinID)
        {
            return QuickLookup.GetLaborMinAdjustedAmount(labMinID);
        }

        public void AddComponent(int componentId)
        {
            QuickLookup.AddComponent(componentId);
        }

        public void AddSummaryItem(int summaryId)
        {
            QuickLookup.AddSummaryItem(summaryId);
        }

        public void AddComponentSummaryLink(int componentId, int summaryId)
        {
            QuickLookup.AddCmpSumLink(componentId, summaryId);
        }

        public bool AreItemsAttachedToLaborMinAllPwi(int laborMinimumId)
        {
            return QuickLookup.AreItemsAttachedToLaborMinAllPwi(laborMinimumId);
        }
        #endregion

        #region LaborMinimum Logic

        public bool GetLaborMinimumItems(int minimumDocId, out Dictionary<int, QuickLookupLbMinItemInfo> items)
        {
            return QuickLookup.GetLaborMinimumItems(minimumDocId, out items);
        }
        public double GetTotalSalvage()
        {
            return QuickLookup.GetTotalSalvage();
        }
        #endregion

        public void IncreaseTotal(double increase)
        {
            QuickLookup.IncreaseTotal(increase);
        }

        public QuickLookupLbMins GetQLLbMins()
        {
            return QuickLookup.QLLbMins;
        }

        public SysSortedList<int /*lin ID*/, string /*scenario*/> GetQlScenario()
        {
            return QuickLookup.QlScenario;
        }

        public void RecalculateLaborMinimumAdjustedAmount(int laborMinimumId)
        {
            QuickLookup.RecalculateLaborMinimumAdjustedAmount(laborMinimumId);
        }

        public void RemoveLaborMinimum(int minimumDocId)
        {
            QuickLookup.RemoveLaborMinimum(minimumDocId);
        }

        #endregion

        public void SetSalvage(int itemId, double salvage) //Q_L
        {
            QuickLookup.SetSalvage(itemId, salvage);
        }

        public double GetLaborMinAdjustedAmount(int laborMinimumId, bool useApply)
        {
            return QuickLookup.GetLaborMinAdjustedAmount(laborMinimumId, useApply);
        }

        public void GetSumItemTotalQtyAndAmt(int sumID, out double qty, out double amt)
        {
            QuickLookup.GetSumItemTotalQtyAndAmt(sumID, out qty, out amt);
        }

        /// <summary>
        /// Convenience wrapper that discards the amount and returns only the total quantity.
        /// </summary>
        public double GetSumItemTotalQty(int sumID)
        {
            double qty, amt;
            GetSumItemTotalQtyAndAmt(sumID, out qty, out amt);
            return qty;
        }

        // Compotable
        public int GetCmpNumSumLinks(int cmpID)
        {
            return QuickLookup.GetCmpNumSumLinks(cmpID);
        }

        // Compotable
        public int GetCmpNthSumLink(int cmpID, int index)
        {
            return QuickLookup.GetCmpNthSumLink(cmpID, index);
        }

        //Added for Code Updgrades
        public bool AreItemsAttachedToLaborMin(int minID, out List<int> itemIDs)
        {
            return QuickLookup.AreItemsAttachedToLaborMin(minID, out itemIDs);
        }

        //Added for Code Updgrades
        public bool AreUnfilteredItemsAttachedToLaborMin(int minId, out List<int> items)
        {
            return QuickLookup.AreUnfilteredItemsAttachedToLaborMin(minId, out items);
        }

        public int GetSumNumLinLinks(int sumID)
        {
            return QuickLookup.GetSumNumLinLinks(sumID);
        }

        public QLLinItem GetSumNthLinLink(int sumID, int pos)
        {
            return QuickLookup.GetSumNthLinLink(sumID/*summary ID*/, pos);
        }

        public int GetNumSumLinks(int cmpID)
        {
            return QuickLookup.QLCmps.GetNumSumLinks(cmpID);
        }

        public int GetNthSumLink(int cmpID, int n)
        {
            return QuickLookup.QLCmps.GetNthSumLink(cmpID, n);
        }

        public int GetNumLinLinks(int sumID)
        {
            return QuickLookup.QLSums.GetNumLinLinks(sumID);
        }

        public QLLinItem GetNthLinLink(int sumID, int n)
        {
            return QuickLookup.QLSums.GetNthLinLink(sumID, n);
        }

        #region is Upgraded Methods
        public bool IsUpgradedItem(int linID)
        {
            return QuickLookup.IsUpgradedItem(linID);
        }

        public bool IsItemReplacedByAnother(int itemId)
        {
            return QuickLookup.IsItemReplacedByAnother(itemId);
        }

        public bool IsItemPermanentlyReplacedByAnotherInScenario(int itemId)
        {
            return QuickLookup.IsItemPermanentlyReplacedByAnotherInScenario(itemId);
        }
        #endregion

        public SignatureData SignatureData { get; set; }

        #region Coverage methods
        public ISubLimitsDoc GetAvailableSubCovs(int covID)
        {
            ICoverageDoc cov;
            // Returns null when the coverage ID does not resolve.
            return Estimate.Get(covID, out cov) ? cov.SubLimits : null;
        }

        public CovBaseType GetCoverageTypeFromID(int covID)
        {
            ICoverageDoc cov;
            // Returns 0 cast to CovBaseType when the coverage ID does not resolve.
            return Estimate.Get(covID, out cov) ? cov.Type : 0;
        }

        public List<ICoverageDoc> GetCodeUpgradeAdditionalCoverages()
        {
            return Estimate.Adm.CoverageLossInfo.Coverages.GetList(true).Where(cov => cov.IsAdditionalCoverage() && cov.AdditionalCoverageType == AdditionalCovType.CodeUpgrade).ToList();
        }
        #endregion

        public void ModifyPCAReconTable(int sumID)
        {
            ISumItemDoc sumItem;
            if (!Estimate.Get(sumID, out sumItem))
            {
                return;
            }

            // Clears the summary's PCA recon entries; an unknown summary ID is ignored.
            sumItem.PCARecons.Items.Clear();
        }

        public double GetFirstStructuralPolicyLimit()
        {
            var firstStrCov = Estimate.Adm.CoverageLossInfo.Coverages.GetFirstStructural();
            // Returns 0 when there is no structural coverage; the same rule applies to the two
            // methods below.
            return firstStrCov != null ? Estimate.GetPolicyLimitAmount(firstStrCov) : 0;
        }

        public double GetFirstOtherStructuresPolicyLimit()
        {
            var firstOtherStructuresCov = Estimate.Adm.CoverageLossInfo.Coverages.GetFirstOtherStructures();
            return firstOtherStructuresCov != null ? Estimate.GetPolicyLimitAmount(firstOtherStructuresCov) : 0;
        }

        public double GetFirstContentsPolicyLimit()
        {
            var firstContentsCov = Estimate.Adm.CoverageLossInfo.Coverages.GetFirstContents();
            return firstContentsCov != null ? Estimate.GetPolicyLimitAmount(firstContentsCov) : 0;
        }

        public string GetPolicyLimitString(ICoverageDoc cov)
        {
            // An additional coverage subject to the primary limit follows its associated coverage;
            // otherwise the shared limit ref is used. A result of 0 means no sharing, and the
            // coverage's own limit is shown as currency.
            int covID = cov.AdditionalCoverageSubjectToPrimaryCoverageLimit ? cov.AssociatedCoverageID : cov.SharedLimitRefID;

            if (covID != 0)
            {
                return GetSharedPolicyLimitString(covID);
            }

            return Estimate.GetPolicyLimitAmount(cov).ToString("C");
        }

        public bool GetSharedPolicyLimitString(ICoverageDoc cov, out string sharedPolicyLimit)
        {
            // If the coverage is [sub-limited/share limits], then we need the shared coverage ID.
            // If the coverage is an additional coverage that's subject to limitation, then we need to follow the associated coverage.
            int covID = cov.AdditionalCoverageSubjectToPrimaryCoverageLimit ? cov.AssociatedCoverageID : cov.SharedLimitRefID;   

            if (covID == 0)
            {
                sharedPolicyLimit = null;
                return false; // not sharing or sub-limited
            }

            sharedPolicyLimit = GetSharedPolicyLimitString(covID);
            return true;
        }

        /// <summary>
        /// If the shared coverage ID does not resolve, the text is built with an empty coverage
        /// name.
        /// </summary>
        protected string GetSharedPolicyLimitString(int sharedCovID)
        {
            string covName = string.Empty;

            ICoverageDoc cov;
            if (Estimate.Get(sharedCovID, out cov))
            {
                covName = GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(cov.Name);
            }

            return RS.SHARED_WITH(covName);
        }

        public int GetNumberOfCoverages()
        {
            return Estimate.Adm.CoverageLossInfo.CovCount();
        }

        /// <summary>
        /// Returns true only when the coverage factor feature is available and the resolved
        /// coverage exists and has a factor; the sub coverage ID is not used.
        /// </summary>
        public bool CoverageIsFactored(ITransferItemDoc trItem)
        {
            if (GetGeneralDataProvider().IsAvailable(AvailableEnum.CoverageFactor))
            {
                int coverageID = 0;
                int subCoverage = 0;
                ResolveCoverageIDs(trItem, false, out coverageID, out subCoverage);

                ICoverageDoc cov;
                if (Estimate.Get(coverageID, out cov) && cov.DoesFactorExist())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Credit items never show paid-if-incurred. When DisablePWIAdditionalCoverages is
        /// available, an additional coverage item shows it only if paid-if-incurred is already set.
        /// </summary>
        public bool IsPWIVisible(ITransferItemDoc trItem)
        {
            bool pwiVisible = ((GetGeneralDataProvider().IsAvailable(AvailableEnum.PaidIfIncurred)) ||
                             ItemDocExtensions.IsUpgradeItem(trItem.Availability));
            if (pwiVisible)
            {
                if (!trItem.CreditItem)
                {
                    //avail means do NOT hide the control.
                    if (GetGeneralDataProvider().IsAvailable(AvailableEnum.DisablePWIAdditionalCoverages))
                    {
                        pwiVisible = trItem.AdditionalCoverageType == AdditionalCovType.None ||
                                     trItem.PaidIfIncurred;

                    }
                }
                else
                {
                    pwiVisible = false; //credit item
                }
            }

            return pwiVisible;
        }

        #region Get Policy Limit for list of Coverages
        /// <summary>
        /// Sum the limits of the coverages, taking into account shared limit coverages, but not worrying about sublimited coverages.
        /// </summary>
        /// <returns></returns>
        public double GetSummedPolicyLimit(CovBaseType? covType)
        {
            var total = 0.0d;
            var covsAccountedFor = new HashSet<int>();
            foreach (var cov in Estimate.Adm.CoverageLossInfo.Coverages.GetList(true))
            {
                if (covType.HasValue && cov.Type != covType.Value)
                {
                    continue;
                }

                // If the coverage shares a limit or limits apply to the associated coverage, then only add the limit amount once
                // to avoid counting it twice (see GetPolicyLimitString() for the same logic)
                if (cov.SharedLimitRefID > 0)
                {                    
                    ProcessSharedPolicyLimit(cov.SharedLimitRefID, ref covsAccountedFor, ref total);
                }
                else if (cov.AdditionalCoverageSubjectToPrimaryCoverageLimit)
                {
                    ProcessSharedPolicyLimit(cov.AssociatedCoverageID, ref covsAccountedFor, ref total);
                }
                else
                {
                    // Recording own-limit coverages stops a later coverage that shares this one
                    // from adding its limit again.
                    if (covsAccountedFor.Add(cov.ID))
                    {
                        total += Estimate.GetPolicyLimitAmount(cov);
                    }
                }
            }

            return total;
        }
        private void ProcessSharedPolicyLimit(int sharedLimitCovID, ref HashSet<int> covsAccountedFor, ref double total)
        {
            // The ID is marked as counted even when it does not resolve, so an unresolved shared
            // coverage adds nothing on any pass.
            if (!covsAccountedFor.Contains(sharedLimitCovID))
            {
                covsAccountedFor.Add(sharedLimitCovID);
                ICoverageDoc sharedLimitCov;
                if (Estimate.Get(sharedLimitCovID, out sharedLimitCov))
                {
                    total += Estimate.GetPolicyLimitAmount(sharedLimitCov);
                }
            }
        }
        #endregion

        public const string GROUP_PATH_DELIMITER = "  -  ";
        public const int LinItemListCreated = 0;
        private const int MAX_UPGRADE_NOTE_DESC_LENGTH = 30;
        private GroupMarks _estItemsGroupMarks;

        private bool _readOnly;

        private List<int> _bscCompIDs;

        public Action<string> CategoryRemoved;

        // This method of determining if attachment cache is not yet initialized will break
        // if there exists in the Current project an attachment type that can have a null
        // value.
        public abstract bool GetIsAttachmentCacheNull();

        public abstract bool InitXSSCache(bool convertIfNeeded = true);

        public abstract void CloseXSSCache();

        public abstract byte[] GetAnnotatedImageBytes(byte[] imageBytes, byte[] annotationImageBytes);
        
        # region BarGraph
        public abstract IBarGraph CreateBarGraph(int barCount, string[] barNames, double[] barTotals);
        # endregion

        //store an attachment
        public abstract void SetAttachment(string filename, byte[] file);

        /// <summary>
        /// Network address of this estimate.
        /// </summary>
        /// <returns></returns>
        public abstract string GetXnAddress();

        public abstract void SetCultureEDAsync(string culture, Action onComplete);

		//Get, Post Audit Trail
        public abstract void ProjectAuditTrail(AuditType type, string notes, double totalEst, string extra1 = "", string extra2 = "", string extra3 = "");
        public abstract void ProjectAuditTrail(AuditType type, string notes, string extra1 = "", string extra2 = "", string extra3 = "");
        public abstract void ProjectAuditTrailFromTo(AuditType type, string from, string to, string extra1 = "", string extra2 = "", string extra3 = "");
        public abstract void ProjectAuditTrailFromTo(AuditType type, string from, string to, string notes, string extra1 = "", string extra2 = "", string extra3 = "");

        //Get Coverage name from ID
        public abstract string GetCovDisplayName(ICoverageDoc cov);

        /// <summary>
        /// Trigger a reconstruction of the coverage description based on the IDs, then
        /// retrieve the reconstructed description from the corresponding lookup list.
        /// </summary>
        /// <param name="covID">Coverage ID</param>
        /// <param name="baseType">Coverage base type</param>
        /// <returns></returns>
        public abstract string GetCoverageDescContructedFromIdAndType(int covID, CovBaseType baseType);

        //Get Sketch Variables
        protected abstract bool GetSketchVariable(uint grpID, int itemID, string @var, out double retValue, bool treatMissingAsOK, ITransferItemDoc trItem = null);

        #region LIN Item Methods

        /* Modify an item - skip pricelist check.
        *  Only newQty will ever be set
        *
        * newPrice Modification Reasons:
        * 1. Item is being replaced and this is the item that has been selected in the ReplaceAltItem dialog box
        *
        * zeroQtyOk Modification Reasons:
        * 1. Unit Price is being calculated because a calculation or formula needs to be evaluated  
        * 2. User is trying to change the price
        * 3. User is switching the Qty Flag from W to V , or vice versa and prompting for the Qty
        *    (only the largest room is doing this , The individual object doing the qty calc
        *    will only change its own)
        *
        * zeroQtyOk is needed for modifying qty going from Calc or formula to none blank 
        *
        */
        public abstract bool LIN_ModifyItemNoPLCheck(int itemID, ITransferContainerWithItem newTrContainer, bool fromSketch, bool recalcQty, bool isReplacement, bool ZeroQtyOK, out int splitID, bool retainPricingState = false, bool updateUI = true);

        // Insert an item(LinItem) into a group(Room).
        // For user - will most likely be a clone of another room unless brand new group.
        //            most likely called for undo to put an item back into an area
        // For sketch - called when sketch first created or dimensions changed
        public abstract bool LIN_InsertItem(int grpID, int preceedingItemID, int newItemID/*for undo only*/,
                                            ITransferContainerWithItem itrItem, int createdByID, LinInsertSource insertSource,
            /* recalcQty */ bool recalcQty, /* ZeroQtyOK */ bool ZeroQtyOK, bool oldItemReplacedNone,
                                            out int splitID, bool calcChanged, bool forceAppend = false,
                                            bool updateUI = true);

        // Direct delete of a item from the QL database
        //
        // For use in the following circumstances:
        // 1. Deleting an item from the database for the first time
        // 2. Changing a calc type
        //
        protected abstract bool LIN_ObjectDirectDel(int itemID, bool fromModification, bool laborMinChanged);
        #endregion

        public abstract bool EvaluateCalculationAndFormula(IWindowHandle parentWin, ITransferItemDoc trItem, string calc,
                                                           int grpID, int itemID, out double result,
                                                           out bool missingSupplied, bool calcOnly, bool userEntered,
                                                           out string errorStr, bool treatMissingVarAsOK);

        /// <summary>
        /// Part of  Base::ModifyItemNoPLCheck(..). Carved out for Insert liniem path as well
        /// </summary>
        /// <param name="newTrItem"></param>
        /// <param name="item"></param>
        /// <param name="retainPricingState"></param>
        public abstract void MakeUnitCostChangedModifications(ITransferContainerWithItem newTrItem, IItemDoc item, bool retainPricingState=false);

        #region Public Module Methods

        public abstract void AddToDatabaseIfNotAlreadyAddedTag(Tag t);
        
        /// <summary>
        /// Catch all to determine whether it is an MIL CAT or not
        /// </summary>
        /// <param name="catCode"></param>
        /// <returns></returns>
        public abstract bool IsCatMIL(string catCode);

        /// <summary>
        /// Enable/disable ability of an application to communicate with the XC app. Outbound only.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        public abstract bool EnableUIExchange(bool enable);

        public abstract void UIExchangeLineItemAdded(TransferItemType itemType);

        //Refresh line items 
        public abstract void XCRefreshLineItems();

        //called from UpdatePriceListItem to refresh LIN list and GroupingTotal bar
        public abstract void UIExchangeEDCommRefreshLineItems();
        public abstract void UIExchangeEDCommRefreshGroupingTotal();
        public abstract void UIExchangeEDCommRefreshSummary();
        public abstract void UIExchangeEDCommLineItemPreRemoval(int itemID);
        public abstract void UIExchangeResequenceLineNumbers();

        /// <summary>
        /// Instructs the Jalterel Core Project Layer to save the sketch.
        /// </summary>
        public abstract void SavbrimeRelInfo();

        #endregion

        #region PackageERP Function

        protected QuickLookup QuickLookup { get; set; }

        #endregion
    }
}
