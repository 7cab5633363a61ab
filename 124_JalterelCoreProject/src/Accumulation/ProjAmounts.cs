namespace Jalterel.Core.Project.Accumulation
{
   using Jalterel.Core.Calculations;
   using Jalterel.Core.Collections;
   using Jalterel.Core.Pricelist;
   using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
   using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
   using Jalterel.Core.Pricelist.Calculations;
   using Jalterel.Core.Project.Busi;
   using Jalterel.Core.Project.Busi.Transfer;
   using Jalterel.Core.Project.ClaimDoc;
   using Jalterel.Core.Project.Extensions.ClaimDoc;
   using Jalterel.Core.Project.Extensions.EstimateDoc;
   using Jalterel.Core.Project.Extensions.ProjDoc;
   using Jalterel.Core.Project.ProjDoc;
   using Jalterel.Core.Project.ProjDoc.ReportTotals;
   using Jalterel.Core.ResourceStrings.Data;
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Text;

   /// <summary>
   /// All amounts for a project that have been accumulated according to the filtering criteria in n report settings doc.
   /// Comparing the members of object of this class to the summary and coverage totals of a group will determine whether or not
   /// the filter in the report settings eliminated any items.
   /// </summary>
   public class ProjAmounts
   {
      /// <summary>
      /// Delegate for DoesItemAccumulate.
      /// </summary>
      /// <param name="itemID">Item Id.</param>
      /// <returns>True if should accumulate.</returns>
      public delegate bool DoesItemAccumulateHandler(int itemID);

      /// <summary>
      /// Delegate for GetTransferItem.
      /// </summary>
      /// <param name="item">Item Doc.</param>
      /// <param name="flags">Flags.</param>
      /// <param name="trItem">Transfer item Doc.</param>
      /// <returns>True if found.</returns>
      public delegate bool GetTransferItemHandler(IItemDoc item, ItemFlags flags, out Busi.Transfer.ITransferContainerWithItem trItem);

      #region Members

      /// <summary>
      /// Settings for acumulation.
      /// </summary>
      private readonly Settings _settings;

      /// <summary>
      /// Virtulizer for Labor Minimum.
      /// </summary>
      private LaborMinimumVirtualizor _labMinVirtualizor;

      /// <summary>
      /// Person days info for tagging.
      /// </summary>
      private PersonDays _personDays;

      /// <summary>
      /// Gets policy limit and excess amounts for printing them.
      /// </summary>
      private PolicyLimitExcess _policyLimitExcess;

      /// <summary>
      /// whether to use the more accurate bsc reduction calc method or the original one
      /// </summary>
      private readonly bool _calcBscReductionCorrectly;

      /// <summary>
      /// BSC Reductions. So we can adjust the BSC amounts appropriately.
      /// </summary>
      private SysSortedList<int, double> _bscReductions;

      /// <summary>
      /// Deductibles Reductions. So we can adjust the Deductibles appropriately.
      /// </summary>
      private SysSortedList<int, double> _deductibleReductions;

      /// <summary>
      /// Policy limit reductions. So we can adjust the policy limit appropriately.
      /// </summary>
      private SysSortedList<int, double> _limitReductions;

      /// <summary>
      /// List of unique structural items.
      /// </summary>
      private SysSortedList<string> _uniqueStructuralItems;

      /// <summary>
      /// Indicator that some of the items in the estimate were filtered out.
      /// </summary>
      private bool _filterHasExcludedItems;

      /// <summary>
      /// Indicator that some of the items that we accumulated passed the filter.
      /// </summary>
      private bool _itemHasEscapedFilter;

      /// <summary>
      /// List of upgrade items that didn't accumulate properly because they don't rtu amounts do not match their orignal items.
      /// </summary>
      private ISet<int> _upgradeItemsLessThanOrigItem;

      /// <summary>
      /// cached factored coverages. when no need to re-fetch these amounts
      /// </summary>
      private HashSet<int> _factoredCovs;

      /// <summary>
      /// Apply-to flag for coverages, where coverageID is the key and if it's ACV == true or RCV = false.
      /// </summary>
      private Dictionary<int, bool> _applyToAcv;


      #endregion Members

      public BreakdownByIdDoubleVal CoverageItemsWithAge;

      #region meta

      /// <summary>
      /// Initializes a new instance of the <see cref="ProjAmounts"/> class.
      /// </summary>
      /// <param name="estData">Project data provider.</param>
      /// <param name="generalDataProvider">The general Data Provider.</param>
      /// <param name="companyType">The Company type.</param>
      /// <param name="ignore">Defines what accumulators to ignore.</param>
      /// <param name="laborMinimumVirtualizor">LaborMinimumVirtualizor.</param>
      public ProjAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType, ProjAmountsIgnore ignore, LaborMinimumVirtualizor laborMinimumVirtualizor = null)
      {
         EstData = estData;
         GeneralDataProvider = generalDataProvider;
         _settings = new Settings(estData, generalDataProvider, companyType, ignore);
         _calcBscReductionCorrectly = EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27ResetReprice);
         _labMinVirtualizor = laborMinimumVirtualizor;
         Reset();
      }

      /// <summary>
      /// The project data provider.
      /// </summary>
      public EstDataBase EstData { get; private set; }

      /// <summary>
      /// The General Data Provider.
      /// </summary>
      public IGeneralDataProvider GeneralDataProvider { get; private set; }

      #endregion meta

      #region exported props

      /// <summary>
      /// Gets total number of line items.
      /// </summary>
      public int TotalLineItems { get; private set; }

      /// <summary>
      /// Gets whether any accumulated line items were MISC line items.
      /// </summary>
      public bool AnyMiscItems { get; private set; }

      /// <summary>
      /// Gets total number of unique structural line items.
      /// </summary>
      public int TotalUniqueStructuralLineItems
      {
         get
         {
            return _uniqueStructuralItems.Count;
         }
      }

      /// <summary>
      /// Gets a value indicating whether all of the items in this object have been filtered.
      /// </summary>
      public bool AllItemsHaveBeenFiltered
      {
         get
         {
            return _filterHasExcludedItems && !_itemHasEscapedFilter;
         }
      }

      /// <summary>
      /// Gets the accumulation settings.
      /// </summary>
      public Settings Settings
      {
         get
         {
            return _settings;
         }
      }

      /// <summary>
      /// Gets Virtulizer for Labor Minimum.
      /// </summary>
      public LaborMinimumVirtualizor LaborMinimumVirtualizor
      {
         get
         {
            return _labMinVirtualizor
               ?? (_labMinVirtualizor = new LaborMinimumVirtualizor(EstData));
         }
      }

      // it is needed here so that the GroupTotals in the GroupInfo objects of this list can get
      // totals that are filtered
      /// <summary>
      /// Gets list of groups in order from top level to bottom level.
      /// </summary>
      public GroupList GroupList { get; private set; }

      /// <summary>
      /// Gets list of all the estimates categories. Dictionary of categories, where the key is the
      /// category code.
      /// </summary>
      public CategoryList CategoryList { get; private set; }

      /// <summary>
      /// Gets list of MIL category totals. Dictionary of categories, where the key is the cat code.
      /// </summary>
      public CategoryList MILCategoryList { get; private set; }

      /// <summary>
      /// Gets list of all the tasks. Dictionary of tasks, where the key is the line items phase
      /// field.
      /// </summary>
      public PhaseList PhaseList { get; private set; }

      /// <summary>
      /// Gets list of all summary items. Dictionary of summary items, where the key is the LinItemID
      /// of the summary ref that points to summary item in the bottom group.
      /// </summary>
      public SummaryItemList SummaryItemList { get; private set; }

      /// <summary>
      /// Gets list of all equipment components. Dictionary of equipment components, where the key
      /// is the line items component ID. For BSC Calculations.
      /// </summary>
      public ComponentList ComponentList { get; private set; }

      /// <summary>
      /// fake credit BSCs that are only for components that are credits but have BSC-applies flag.
      /// these are linked with a dictionary entry to the original component ID so that BSC reductions
      /// can be applied correctly
      /// </summary>
      public Dictionary<int, ComponentInfo> FakeCreditBscList { get; private set; }

      /// <summary>
      /// keeps track of how an item is related to items that replaces it, but if it is only single item that is much less than original item
      /// then this will also be hear, and there will be a flag to say that. So it enables us to show a message that
      /// an upgrade line item's extended amount did not exceed the extended amount of the line item that is being replaced.
      /// </summary>
      public Dictionary<int, SingleOrigToMultUpgradeInfo> OrigItemReplacedByMultUpgrdItems { get; private set; }

      /// <summary>
      /// stores permit and fee information. The rounding and restricting to max is only done when adding to
      /// the total. So it should be fine to analyze as it accumulates. Must use with caution!
      /// </summary>
      public PermitAndFeeList PermitAndFeeList { get; private set; }

      /// <summary>
      /// item distributed amounts.
      /// </summary>
      public ItemDistributedAmounts ItemDistributedAmounts { get; private set; }

      public ItemAgeGroupCollection ItemAgeGroups { get; private set; }

      public GroupingReplacedItemSummaryCollection ReplacedItemGroupings { get; private set; }

      public GroupingCoverageSublimitItemCollection GroupingCoverageSublimitItemGroups { get; private set; }

      /// <summary>
      /// estimate total.
      /// </summary>
      public ActivityBreakdown Totals { get; private set; }

      /// <summary>
      /// bsc.
      /// </summary>
      public ActivityBreakdown BSC { get; private set; }

      /// <summary>
      /// bsc list keyed by components to be able to distriubte to them.
      /// </summary>
      public BSCActBDList BSCList { get; private set; }

      /// <summary>
      /// permits and fees.
      /// </summary>
      public ActivityBreakdown PermitsAndFees { get; private set; }

      /// <summary>
      /// price list fees.
      /// </summary>
      public ActivityBreakdown PriceListFees { get; private set; }

      public NonPwiAndPwiAmts NonComponentRetailLabor { get; private set; }

      public NonPwiAndPwiAmts NonComponentHomeownerLabor { get; private set; }

      public NonPwiAndPwiAmts NonComponentMaterial { get; private set; }

      public NonPwiAndPwiAmts NonComponentEquipment { get; private set; }

      /// <summary>
      /// Gets report totals which are used for Loss Recap, Required and Accumulated Totals and
      /// Category Summary.
      /// </summary>
      public virtual ReportTotals ReportTots { get; private set; }

      /// <summary>
      /// Gets a value indicating whether the accumulate routine has been run.
      /// </summary>
      public bool AccumulateRan { get; private set; }

      /// <summary>
      /// Gets a value indicating whether the Loss Recap info has been updated manually.
      /// </summary>
      public bool LossRecapHasBeenUpdated { get; private set; }

      /// <summary>
      /// sum of items that are considered cleaning items for corrosion mitigation.
      /// this will be subtracted from indirect restorations line items
      /// </summary>
      public double CorrosionMitigationCleaningItemTotal { get; private set; }

      /// <summary>
      /// Gets PolicyLimitExcess.
      /// </summary>
      public virtual PolicyLimitExcess PolicyLimitExcessInfo
      {
         get
         {
            if (_policyLimitExcess == null)
            {
               _policyLimitExcess = new PolicyLimitExcess(EstData);
            }

            return _policyLimitExcess;
         }
      }

      /// <summary>
      /// Gets a value indicating whether a sublimit was used by an accumulated line item.
      /// </summary>
      public bool SublimitUsedByItem { get; private set; }

      /// <summary>
      /// gets factored coverage ids
      /// </summary>
      public HashSet<int> FactoredCoverages
      {
         get
         {
            if (_factoredCovs == null)
            {
               _factoredCovs = new HashSet<int>();
               if (GeneralDataProvider.IsAvailable(AvailableEnum.CoverageFactor))
               {
                  foreach (var cov in EstData.Estimate.Adm.CoverageLossInfo.Coverages.Items)
                  {
                     if (cov.Factor > 0 && cov.DoesFactorExist() && !_factoredCovs.Contains(cov.ID))
                     {
                        _factoredCovs.Add(cov.ID);
                     }
                  }
               }
            }

            return _factoredCovs;
         }
      }

      #endregion exported props

      /// <summary>
      /// start running accumulation routine.
      /// </summary>
      public void Accumulate()
      {
         // Every accumulator is rebuilt by Reset, so a second call starts from zero instead of
         // adding on top of earlier totals.
         if (AccumulateRan)
         {
            // if accumulate routine has been been ran already, we need to reset before running again
            Reset();
         }

         AccumulateRan = true;

         // With PWI on, all coverages and categories, and no group marks, the filter cannot change
         // summary totals, so one pass is enough.
         if (!SummaryItemsPotentiallyAffectedByFilter(_settings))
         {
            AccumulateFull();
         }
         else
         {
            // With the filter off, accumulation counts every coverage, so BSC, deductible and
            // limit amounts of coverages that will not print can be read from this first pass.
            _settings.NoFilter = true;
            AccumulateFull();
            _settings.NoFilter = false;
            FillBSCReductions();
            bool adjustmentWillBeMade = FillDeductibleReductions();
            bool adjustmentForPolicyLimitWillBeMade = FillLimitReductions();

            // need to do the first accum without the excluded items to get an accurate accounting
            // of summary item totals and category list totals
            ResetExceptReductions();
            Dictionary<int, double> origDeductAmts = null;
            Dictionary<int, Tuple<double, int>> origPolicyLimitAmts = null;
            // The coverage docs are changed in place for the second pass, so the finally block
            // puts them back even if accumulation throws; leaving them changed would corrupt the
            // estimate.
            try
            {
               origDeductAmts = this.AdjustDeductibles(adjustmentWillBeMade);
               origPolicyLimitAmts = this.AdjustPolicyLimits(adjustmentForPolicyLimitWillBeMade);

               // second accumulation run, which will take into account the items that were excluded the first time and any adjustments made to the deductable and policylimits
               AccumulateFull();
            }
            finally
            {
               // Limits are restored before deductibles; the two touch different fields, so the
               // order does not change the outcome.
               this.RestorePolicyLimits(adjustmentForPolicyLimitWillBeMade, origPolicyLimitAmts);
               this.RestoreDeductibles(adjustmentWillBeMade, origDeductAmts);
            }
         }
      }

      /// <summary>
      /// Lowers each shared deductible's main coverage by the deductible the filtered-out coverages
      /// would have used, floored at zero. Returns the original amounts keyed by coverage ID so
      /// they can be restored, or null when nothing is adjusted.
      /// </summary>
      private Dictionary<int, double> AdjustDeductibles(bool makeAdjustment)
      {
         if (makeAdjustment == false)
         {
            return null;
         }

         var origDeductAmts = new Dictionary<int, double>();
         foreach (var deductInfo in this._deductibleReductions)
         {

            if (EstData.Estimate.Get(deductInfo.Key, out ICoverageDoc cov))
            {
               origDeductAmts.Add(deductInfo.Key, cov.Deductible);
               // Example: deductible 1000 with 300 belonging to unprinted coverages gives 700; a
               // 1200 reduction gives 0, not -200.
               cov.Deductible = SysMath.AtLeastZero(cov.Deductible - deductInfo.Value);
            }
         }

         return origDeductAmts;
      }

      /// <summary>
      /// Only coverages recorded by AdjustDeductibles are written back; a coverage no longer found
      /// is skipped.
      /// </summary>
      private void RestoreDeductibles(bool adjustmentMade, Dictionary<int, double> origDeductAmts)
      {
         if (adjustmentMade == false || origDeductAmts == null || origDeductAmts.Count == 0)
         {
            return;
         }

         foreach (var origCoverage in origDeductAmts)
         {
            if (EstData.Estimate.Get(origCoverage.Key, out ICoverageDoc cov))
            {
               cov.Deductible = origCoverage.Value;
            }
         }
      }

      // tuple is being used to store policylimitamt and policylimitpercentid
      private Dictionary<int, Tuple<double, int>> AdjustPolicyLimits(bool makeAdjustment)
      {
         if (makeAdjustment == false)
         {
            return null;
         }

         var origPolicyLimitAmts = new Dictionary<int, Tuple<double, int>>();
         foreach (var policyLimitInfo in this._limitReductions)
         {

            if (EstData.Estimate.Get(policyLimitInfo.Key, out ICoverageDoc coverageToAdjust))
            {
               origPolicyLimitAmts.Add(
                  policyLimitInfo.Key,
                  new Tuple<double, int>(coverageToAdjust.PolicyLimit, coverageToAdjust.PolicyLimitPercentOfRefID));
               // The reduction comes off the resolved limit amount, not the raw PolicyLimit field,
               // so a limit defined as a percent of another coverage is reduced from its computed
               // value.
               var adjustedParentPolicyLimit = SysMath.AtLeastZero(EstData.Estimate.GetPolicyLimitAmount(coverageToAdjust) - policyLimitInfo.Value);
               // Only the first coverage whose limit is a percent of this one is capped; any
               // others keep their percent link.
               if (EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstCoverageWithPercentOfId(coverageToAdjust.ID, out ICoverageDoc coverageDoc))
               {
                  // The dependent coverage gets its own entry in the originals dictionary; if the
                  // same coverage is also reduced directly, Dictionary.Add throws on the duplicate
                  // key.
                  this.AdjustPolicyLimitForPercentOf(coverageDoc, adjustedParentPolicyLimit, ref origPolicyLimitAmts);
               }

               // The percent-of reference is cleared here too, because the reduced limit is a plain
               // amount.
               SetAdjustedPolicyLimit(coverageToAdjust, adjustedParentPolicyLimit, 0);
            }

         }

         return origPolicyLimitAmts;
      }

      private void AdjustPolicyLimitForPercentOf(ICoverageDoc coverageDoc, double adjustedParentPolicyLimit, ref Dictionary<int, Tuple<double, int>> origPolicyLimitAmts)
      {
         origPolicyLimitAmts.Add(
            coverageDoc.ID,
            new Tuple<double, int>(coverageDoc.PolicyLimit, coverageDoc.PolicyLimitPercentOfRefID));
         var policyLimitAmount = EstData.Estimate.GetPolicyLimitAmount(coverageDoc);
         // The dependent limit takes the smaller of its own amount and the reduced parent, e.g.
         // parent cut to 5000 and dependent 8000 gives 5000.
         var finalPolicyLimitAmount = SysMath.CompareDoubles(adjustedParentPolicyLimit, policyLimitAmount) < 0 ? adjustedParentPolicyLimit : policyLimitAmount;
         SetAdjustedPolicyLimit(coverageDoc, finalPolicyLimitAmount, 0);
      }

      /// <summary>
      /// A zero limit would read as no limit at all, so it becomes 0.0001, which still caps the
      /// coverage at effectively nothing.
      /// </summary>
      private static void SetAdjustedPolicyLimit(ICoverageDoc coverageDoc, double adjustedLimit, int policyLimitPercentOfId)
      {
         // set to value arbitrarily small rather than zero, so that the policy limit still applies
         if (SysMath.IsZero(adjustedLimit))
         {
            adjustedLimit = 0.0001;
         }

         coverageDoc.PolicyLimit = adjustedLimit;
         coverageDoc.PolicyLimitPercentOfRefID = policyLimitPercentOfId;
      }

      /// <summary>
      /// Restores both the limit and its percent-of reference, since the adjustment may have
      /// changed either.
      /// </summary>
      private void RestorePolicyLimits(bool adjustmentMade, Dictionary<int, Tuple<double, int>> origPolicyLimitAmts)
      {
         if (adjustmentMade == false || origPolicyLimitAmts == null || origPolicyLimitAmts.Count == 0)
         {
            return;
         }

         foreach (var origCoverage in origPolicyLimitAmts)
         {
            if (EstData.Estimate.Get(origCoverage.Key, out ICoverageDoc cov))
            {
               cov.PolicyLimit = origCoverage.Value.Item1;
               cov.PolicyLimitPercentOfRefID = origCoverage.Value.Item2;
            }
         }
      }

      /// <summary>
      /// Returns coverages that the report filter leaves out; the list is empty when no filter runs
      /// or all coverages print.
      /// </summary>
      public List<int> GetUnusedCoverageIDs()
      {
         // coverages that will not be printed so they need to be added to something that can be printed
         var unusedCoverageIDs = new List<int>();
         if (!this.Settings.NoFilter && !this.Settings.AllCoverages)
         {
            foreach (var coverage in this.Settings.EstData.Estimate.Adm.CoverageLossInfo.Coverages.Items)
            {
               // Additional coverages are looked up by their own type and everything else as
               // None, matching how the print filter keys them.
               var addType = coverage.IsAdditionalCoverage() ? coverage.AdditionalCoverageType : AdditionalCovType.None;
               if (!this._settings.Coverages.Find(coverage, addType, out ICoveragePrintFilter printFilter))
               {
                  unusedCoverageIDs.Add(coverage.ID);
               }
            }
         }

         return unusedCoverageIDs;
      }

      /// <summary>
      /// fills bsc reductions for unused coverages.
      /// </summary>
      private void FillBSCReductions()
      {
         var unusedCovIDs = this.GetUnusedCoverageIDs();
         this._bscReductions = new SysSortedList<int, double>();
         for (int i = 0, length = ComponentList.Count; i < length; i++)
         {
            ComponentInfo cmpInfo = this.ComponentList.Values[i];
            // Components with no positive BSC get no entry, so GetBscReduction returns 0 for them.
            if (SysMath.CompareDoubles(cmpInfo.GetBscAmt(_settings), 0D) > 0)
            {
               double unusedBscAmt = 0;
               for (int j = 0; j < unusedCovIDs.Count; j++)
               {
                  int covID = unusedCovIDs[j];
                  unusedBscAmt += cmpInfo.GetBscAmt(covID, _settings);
               }

               // Only nonzero sums are stored; a negative sum is kept as well.
               if (SysMath.CompareDoubles(unusedBscAmt, 0) != 0)
               {
                  this._bscReductions.Add(cmpInfo.CmpID, unusedBscAmt);
               }
            }
         }
      }

      /// <summary>
      /// Returns true when at least one shared deductible must be lowered. Returns false when all
      /// coverages print or deductibles are to be treated as zero.
      /// </summary>
      private bool FillDeductibleReductions()
      {
         this._deductibleReductions = new SysSortedList<int, double>();
         if (this._settings.AllCoverages || this._settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero)
         {
            return false;
         }

         List<SharedDeductibleInfo> sharedDeductibles = this.ReportTots.GetSharedDeductibles(this.EstData.Estimate.Adm.CoverageLossInfo.Coverages);
         if (sharedDeductibles.Count > 0)
         {
            var unusedCovIDs = this.GetUnusedCoverageIDs();
            foreach (var covID in unusedCovIDs)
            {
               // Which report-totals getter supplies the amount depends on the same estimate
               // defect flag that sets _calcBscReductionCorrectly.
               double unusedDeductibleAmt = this.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27ResetReprice)
                                          ? this.ReportTots.GetDeductByCov(covID)
                                          : this.ReportTots.GetDeductAdjustedByCov(covID);
               if (SysMath.IsZero(unusedDeductibleAmt) == false)
               {
                  foreach (var sharedDeductInfo in sharedDeductibles)
                  {
                     if (sharedDeductInfo.Contains(covID) == false)
                     {
                        continue;
                     }

                     // Reductions gather on the first coverage of the shared group, e.g. two
                     // unprinted coverages using 200 and 300 of a shared deductible give the main
                     // coverage a reduction of 500.
                     var mainCoverageID = sharedDeductInfo.FirstCoverageID;
                     if (this._deductibleReductions.ContainsKey(mainCoverageID))
                     {
                        this._deductibleReductions[mainCoverageID] += unusedDeductibleAmt;
                     }
                     else
                     {
                        this._deductibleReductions.Add(mainCoverageID, unusedDeductibleAmt);
                     }

                     // A coverage is charged to the first shared group containing it only, so it
                     // is never counted twice.
                     break;
                  }
               }
            }
         }

         return this._deductibleReductions.Count > 0;
      }

      /// <summary>
      /// Returns true when a shared policy limit must be lowered by the net claim of unprinted
      /// coverages; nothing applies when limits are off or all coverages print.
      /// </summary>
      private bool FillLimitReductions()
      {
         this._limitReductions = new SysSortedList<int, double>();
         if (!this._settings.EstData.Estimate.Adm.CoverageLossInfo.Coverages.ApplyLimits
            || this._settings.AllCoverages)
         {
            return false;
         }

         if (this.PolicyLimitExcessInfo._sharedPolicyLimits.Count > 0)
         {
            var unusedCovIDs = this.GetUnusedCoverageIDs();
            foreach (var covID in unusedCovIDs)
            {
               // The net claim of an unprinted coverage is treated as limit used up, so printed
               // coverages sharing that limit see only what is left.
               double unusedLimitAmt = this.ReportTots.GetNetClaimByCov(covID);
               if (SysMath.IsZero(unusedLimitAmt) == false
                  && this.PolicyLimitExcessInfo._sharedPolicyLimits.TryGetValue(covID, out SharedPolicyLimitCovList upList))
               {
                  var mainCoverageID = upList.MainCoverageID;
                  if (this._limitReductions.ContainsKey(mainCoverageID))
                  {
                     this._limitReductions[mainCoverageID] += unusedLimitAmt;
                  }
                  else
                  {
                     this._limitReductions.Add(mainCoverageID, unusedLimitAmt);
                  }
               }
            }
         }

         return this._limitReductions.Count > 0;
      }

      /// <summary>
      /// full accumulation.  includes everything, useful for marketing and such.
      /// </summary>
      private void AccumulateFull()
      {
         // Settings may hold per-run state, so it is reset before every pass.
         _settings.Reset();

         IGroupingDoc grp;

         grp = _settings.EstData.Estimate.RootGroup;

         this.AccumulateGroupingFull(grp);

         // if labor minimums have been used, then we need to accumulate those
         if (this.LaborMinimumVirtualizor.HasLaborMinimums)
         {
            // Labor minimum items sit in a separate virtual group, outside the root group's tree,
            // so they need their own pass.
            this.AccumulateGroupingFull(this.LaborMinimumVirtualizor.LaborMinimumGroup);
         }

         // accumulate the totals for the top most root group
         GroupInfo grpInfo;
         if (this.GroupList.TryGetValue(grp.ID, out grpInfo))
         {
            // Root totals are its subgroups' rolled-up totals plus the root group's own items.
            this.Totals.Add(grpInfo.GroupTotals.RoomTotals);
            this.Totals.Add(grpInfo.RoomTotals.RoomTotals);
         }

         this.CalculateBSCs();

         // BSC must reach Totals before the first report totals run so the report and fee bases
         // include it.
         this.AddBscChargesToTotal();

         this.AccumulateReportTotals();
         // Item amounts are adjusted to the report totals so rounding differences do not show
         // between the two.
         this.ItemDistributedAmounts.AdjustTotalsToMatchReportTotals(this.ReportTots);
         this.PolicyLimitExcessInfo.AddItemDistributedAmounts(this.ItemDistributedAmounts);

         this.SetCmpFeeValues();

         // Percent-of-coverage fees read Totals, so they come after BSC is added; their items are
         // then added to Totals too.
         this.AddPermitsAndFeesToTotal();

         this.ComponentList.AdjustExtendedAmounts(this);

         // this needs to be run to make sure that the ext price of the items in each categories matches the ext price in the component list as the component list is special since it takes markups in to account
         this.CategoryList.AdjustExtendedAmountsByCategory(_settings);

         // Report totals are rebuilt because the component and category adjustments above changed
         // amounts.
         ComponentList.AccumulateTotals();
         this.AccumulateReportTotals();
      }

      /// <summary>
      /// Creates a summary of each sf x trade if there are fees.
      /// </summary>
      /// <returns>List keyed off a summary's Cat.</returns>
      public SysSortedList<string, SFTradeSummaryInstance> GetSFTradeSummary()
      {
         var minusOnly = _settings.MinusAccumsWithCat;
         var sfTotals = new SysSortedList<string, SFTradeSummaryInstance>();
         var query = this.LaborMinimumVirtualizor;
         if (query.GetFirstSum(null, null, null, null, SumType.All, out ISumItemDoc sum)
            && sum != null)
         {
            do
            {
               foreach (var sumAct in sum.SumActivities.Items)
               {
                  var act = sumAct.Act;
                  var itemDist = ItemDistributedAmounts.GetSumInfo(sum.ID, act);
                  // Summary activities with no distributed amounts, such as those filtered out,
                  // are skipped.
                  if (itemDist != null)
                  {
                     string cat = sum.Cat;
                     if (!minusOnly && act == "-")
                     {
                        cat = EstData.Estimate.EmbeddedPL.CategoryForRemove;
                     }

                     SFTradeSummaryInstance sfData;
                     if (!sfTotals.TryGetValue(cat, out sfData))
                     {
                        sfData = new SFTradeSummaryInstance();
                        sfTotals[cat] = sfData;
                     }

                     sfData.rcv += itemDist.RCV;
                     sfData.acv += itemDist.ACV;
                     sfData.nonRecDepr += itemDist.NonRecDepreciation;
                     sfData.maxAddlAmt += itemDist.MaxAddlAmt;
                     sfData.addons += itemDist.Addons;
                  }
               }

            } while (query.GetNextSum(null, null, null, null, SumType.All, sum, out sum) && sum != null);
         }

         return sfTotals;
      }

      /// <summary>
      /// Do the full accumulation for a given grouping.
      /// </summary>
      /// <param name="grp">Group doc.</param>
      private void AccumulateGroupingFull(IGroupingDoc grp)
      {
         // keep track of this to see how many groups were inserted.
         int groupingSublimitItemGroupsCount = GroupingCoverageSublimitItemGroups.GroupingCount;
         // It has to be a depth first accumulation, so we start at the bottom.
         foreach (IGroupingDoc subGrp in grp.GroupingItems)
         {
            AccumulateGroupingFull(subGrp);
         }

         int groupID = grp.ID;

         // if we are doing group marks only, then we need to make sure that the item that we are
         // checking the filter for is marked, but by getting here only the groups that we want are
         // being passed to this method since this is only invoked when the group marks only filter is
         // selected.
         if (!_settings.GrpMarksOnly || _settings.GroupMarks.IsMarked(groupID))
         {
            RoomInfo roomInfo = new RoomInfo();

            // if this group does not have any subgroups of its own, then we need to check this equation
            if (grp.GroupingItems.Count == 0 && !_settings.Ignore.HasFlag(ProjAmountsIgnore.IgnoreDimVars))
            {
               roomInfo.DimVars.FillFromGrp(_settings, grp, GeneralDataProvider);
            }

            bool hasBeenInsertedInOrder = false; // tracks if this has been placed in the order list,
                                                 // so that we know not to insert it again.

            foreach (IItemDoc item in grp.Items.Items)
            {
               // Summaries have to be counted separately because they do not count as actual items since
               // they are only bottom level summary (it was decided to count these as line items even
               // though they really aren't.
               if (item.Type == ItemDocType.SummaryRef)
               {
                  TotalLineItems++;
               }

               bool minusOnly;
               bool noMinus;
               bool itemFiltered;
               // Labor minimum callbacks are passed so virtual labor minimum items are filtered
               // and fetched like real ones.
               if (IsItemInFilter(item, grp, LaborMinimumVirtualizor.DoesItemAccumulate, LaborMinimumVirtualizor.GetTransferItem, out minusOnly, out noMinus, out itemFiltered))
               {
                  // we need to track the order of this group and this group's subgroups so that we
                  // know what the group structure is from top to bottom
                  if (!hasBeenInsertedInOrder)
                  {
                     hasBeenInsertedInOrder = true;
                     // The group is entered in the order list only once and only if one of its
                     // items passed the filter.
                     GroupingCoverageSublimitItemGroups.InsertGroupingOrder(groupingSublimitItemGroupsCount, grp.ID); // inserted in order from top to bottom
                  }

                  AddItemToAccumulatorsFull(item, grp, roomInfo, minusOnly, noMinus);
                  // With NoFilter set, neither flag moves, so AllItemsHaveBeenFiltered reports
                  // only on the filtered pass.
                  if (!_settings.NoFilter)
                  {
                     _itemHasEscapedFilter = true;
                  }
               }
               else if (!_settings.NoFilter & itemFiltered)
               {
                  _filterHasExcludedItems = true;
               }
            }

            // add room total to list.
            this.GroupList.SetRoomTotals(groupID, roomInfo);

            // add group totals to parent group.
            int parentGroupID;
            if (this.LaborMinimumVirtualizor.GetGroupParentID(grp, out parentGroupID))
            {
               // The parent gets this group's own items and, separately, the totals rolled up from
               // its subgroups.
               this.GroupList.AddToGroupTotals(parentGroupID, roomInfo);

               GroupInfo groupInfo;
               if (this.GroupList.TryGetValue(groupID, out groupInfo))
               {
                  // add group totals to parent group
                  this.GroupList.AddToGroupTotals(parentGroupID, groupInfo.GroupTotals);
               }
            }
         }
      }


      /// <summary>
      /// Determines if an itmes is in the filter specified by Report Settings.  Knows how to retrieve
      /// transfer item from item.
      /// </summary>
      /// <param name="trItemContainer">Transfer item.</param>
      /// <param name="minusOnly">Out minusOnly.</param>
      /// <param name="noMinus">Out noMinus.</param>
      /// <param name="itemFilteredFromReportSettings">Out itemFilteredFromReportSettings.</param>
      /// <returns>True if the item passed.</returns>
      public bool IsItemInFilter(ITransferContainerWithItem trItemContainer, out bool minusOnly, out bool noMinus, out bool itemFilteredFromReportSettings)
      {
         return IsItemInFilter(trItemContainer, _settings, out minusOnly, out noMinus, out itemFilteredFromReportSettings);
      }

      /// <summary>
      /// Determines if a tag in an Item is contained in the Included list of Tags from settings
      /// </summary>
      /// <param name="trItem">The item with tags to search in.</param>
      /// <param name="settings">Settings that contain the tags to search for.</param>
      /// <returns>True if tags match.</returns>
      private static bool IsIncludedInTagFilter(ITransferItemDoc trItem, Settings settings)
      {
         return EstDataBase.IsIncludedInTagFilter(trItem, settings.TagFilters);
      }

      /// <summary>
      /// Determines if an itmes is in the filter specified by Report Settings.
      /// </summary>
      /// <param name="trItemContainer">Transfer item.</param>
      /// <param name="settings">Filter settings.</param>
      /// <param name="minusOnly">Out minusOnly.</param>
      /// <param name="noMinus">Out noMinus.</param>
      /// <param name="itemFilteredFromReportSettings">Out itemFilteredFromReportSettings.</param>
      /// <returns>True if the item passed.</returns>
      public static bool IsItemInFilter(ITransferContainerWithItem trItemContainer, Settings settings, out bool minusOnly, out bool noMinus, out bool itemFilteredFromReportSettings)
      {
         var trItem = trItemContainer.Item;
         itemFilteredFromReportSettings = false;
         minusOnly = noMinus = false;

         if (!settings.PWI && trItem.PaidIfIncurred)
         {
            itemFilteredFromReportSettings = true;
            return false;
         }

         if (!settings.AllCoverages && !settings.Coverages.Find(trItem.CoverageName, trItem.SubLimitCoverageName, trItem.CoverageBaseType, trItem.AdditionalCoverageType, out ICoveragePrintFilter printFilter))
         {
            itemFilteredFromReportSettings = true;
            return false;
         }

         var act = trItem.Act;
         // minusOnly and noMinus from the activity check feed the category check below.
         if (!settings.AllActivities && !IsInActivityFilter(act, settings.MarkedActivities, out minusOnly, out noMinus))
         {
            itemFilteredFromReportSettings = true;
            return false;
         }

         if (settings.FilterByTags && !IsIncludedInTagFilter(trItem, settings))
         {
            itemFilteredFromReportSettings = true;
            return false;
         }

         // An empty marked-category set acts as no category filter.
         if (!settings.AllCategories && settings.MarkedCats.Count > 0)
         {
            // When remove amounts do not go with their own category, a "-" item is checked against
            // the remove category instead.
            string cat = (act == "-" && !settings.MinusAccumsWithCat) ? settings.EstData.Estimate.EmbeddedPL.CategoryForRemove : trItem.Cat;
            if (!settings.MarkedCats.Contains(cat))
            {
               if (!noMinus)
               {
                  // A "-" or "&" item whose category is not marked can still pass for its remove
                  // part when the remove category is marked; it is then accumulated as minus only.
                  if (act == "-" || act == "&")
                  {
                     if (settings.MarkedCats.Contains(settings.EstData.Estimate.EmbeddedPL.CategoryForRemove) && !settings.MinusAccumsWithCat)
                     {
                        minusOnly = true;
                        return true;
                     }
                  }
               }

               itemFilteredFromReportSettings = true;
               return false;
            }
            else if (!minusOnly)
            {
               // A "+" or "&" item in a marked category loses its remove part when the remove
               // category is not marked.
               if (act == "+" || act == "&")
               {
                  if (!settings.MarkedCats.Contains(settings.EstData.Estimate.EmbeddedPL.CategoryForRemove) && !settings.MinusAccumsWithCat)
                  {
                     noMinus = true;
                  }
               }
            }

            return true;
         }

         return true;
      }

      /// <summary>
      /// Determines if an itmes is in the filter specified by Report Settings.  Knows how to retrieve
      /// transfer item from item.
      /// </summary>
      /// <param name="item">Item.</param>
      /// <param name="group">Item's group.</param>
      /// <param name="doesItemAccum">Callback to determine if an item should be accumulated.</param>
      /// <param name="getTrItemHandler">Callback to determine if an tr item should be retrieved.</param>
      /// <param name="minusOnly">Out minusOnly.</param>
      /// <param name="noMinus">Out noMinus.</param>
      /// <param name="itemFilteredFromReportSettings">Out itemFilteredFromReportSettings.</param>
      /// <returns>True if the item passed.</returns>
      public bool IsItemInFilter(IItemDoc item, IGroupingDoc group, DoesItemAccumulateHandler doesItemAccum, GetTransferItemHandler getTrItemHandler, out bool minusOnly, out bool noMinus, out bool itemFilteredFromReportSettings)
      {
         return IsItemInFilter(item, group, _settings, doesItemAccum, getTrItemHandler, out minusOnly, out noMinus, out itemFilteredFromReportSettings);
      }

      /// <summary>
      /// Determines if an itmes is in the filter specified by Report Settings.
      /// </summary>
      /// <param name="item">Item.</param>
      /// <param name="group">Item's group.</param>
      /// <param name="settings">Filter settings.</param>
      /// <param name="doesItemAccum">Callback to determine if an item should be accumulated.</param>
      /// <param name="getTrItemHandler">Callback to determine if an tr item should be retrieved.</param>
      /// <param name="minusOnly">Out minusOnly.</param>
      /// <param name="noMinus">Out noMinus.</param>
      /// <param name="itemFilteredFromReportSettings">Out itemFilteredFromReportSettings.</param>
      /// <returns>True if the item passed.</returns>
      public static bool IsItemInFilter(IItemDoc item, IGroupingDoc group, Settings settings, DoesItemAccumulateHandler doesItemAccum, GetTransferItemHandler getTrItemHandler, out bool minusOnly, out bool noMinus, out bool itemFilteredFromReportSettings)
      {
         itemFilteredFromReportSettings = false;
         minusOnly = false;
         noMinus = false;

         // The unfiltered pass accepts every item, including notes and sound items.
         if (settings.NoFilter)
         {
            return true;
         }

         if (!settings.Excluded)
         {
            if (!doesItemAccum(item.ID))
            {
               return false;
            }

            // We should not accumulate hidden attached items, only their visible parents because the visible item has the totals from both items added.
            if (item.Attached && item.GetItemAttachedTo(group, out IItemDoc visibleItem) && !settings.EstData.LIN_DoesItemAccumulate(visibleItem.ID))
            {
               return false;
            }
         }

         if (item.Type == ItemDocType.Note)
         {
            if (settings.SuppressNotes || SkipNoteItem(item, settings))
            {
               itemFilteredFromReportSettings = true;
               return false;
            }
         }

         // we don't need to process this, because sound items do not count and did not count in
         // previous versions, so the count will be constant if we take them out
         if (item.Type == ItemDocType.Sound)
         {
            return false;
         }

         // With every filter wide open only the note and sound checks above matter, so the
         // transfer item is not fetched.
         if (settings.PWI && settings.AllCoverages && settings.AllCategories
            && settings.AllActivities && !settings.FilterByTags)
         {
            return true;
         }

         IItemDoc itemToPutAccumulationsInto;
         if (item.Type != ItemDocType.SummaryRef && item.Attached)
         {
            if (!item.GetItemAttachedTo(group, out itemToPutAccumulationsInto) || itemToPutAccumulationsInto == null)
            {
               // An attached item whose parent cannot be found passes unfiltered.
               return true;
            }
         }
         else
         {
            itemToPutAccumulationsInto = item;
         }

         ITransferContainerWithItem trItem;
         // An attached item is filtered by its visible parent's attributes, since its amounts go
         // into that parent.
         if (!getTrItemHandler(itemToPutAccumulationsInto, ItemFlags.Item | ItemFlags.Attributes, out trItem))
         {
            return false;
         }

         return ProjAmounts.IsItemInFilter(trItem, settings, out minusOnly, out noMinus, out itemFilteredFromReportSettings);
      }

      /// <summary>
      /// Determines whether a note item is to be skipped.
      /// </summary>
      /// <param name="item">The item.</param>
      /// <param name="settings">The settings.</param>
      /// <returns>The <see cref="bool"/>.</returns>
      public static bool SkipNoteItem(IItemDoc item, Settings settings)
      {
         if (!item.GetNote(out IItemNoteDoc note))
         {
            return true;
         }

         if (settings.ExcludeInternalNotes && note.InternalNote)
         {
            return true;
         }

         if (settings.ExcludeLineItemSystemNotes && EstDataBase.IsSystemNote(item))
         {
            return true;
         }

         if (!settings.IncludeQualityReviewNotes && note.QualityReviewNote)
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// Determines if the given act is one of the marked acts, and also returns if an act is
      /// included that means the item does not count in other marked categories (minus only) or both.
      /// </summary>
      /// <param name="activity">The act.</param>
      /// <param name="markedActivities">The marked activities.</param>
      /// <param name="minusOnly">The minus only.</param>
      /// <param name="noMinus">The no minus.</param>
      /// <returns>The <see cref="bool"/>.</returns>
      public static bool IsInActivityFilter(string activity, IReadOnlySet<string> markedActivities, out bool minusOnly, out bool noMinus)
      {
         minusOnly = noMinus = false;
         bool ret = markedActivities.Contains(activity);
         // "&" has both a remove and a replace part, so it passes when either "-" or "+" is
         // marked. Example: only "-" marked gives minusOnly; only "+" gives noMinus; both give
         // neither.
         if (!ret && activity == "&")
         {
            bool minus = markedActivities.Contains("-");
            bool plus = markedActivities.Contains("+");
            if (minus | plus)
            {
               ret = true;

               // only one of them is set
               if (!(minus && plus))
               {
                  minusOnly = markedActivities.Contains("-");
                  noMinus = markedActivities.Contains("+");
               }
            }
         }

         return ret;
      }

      private bool SummaryItemsPotentiallyAffectedByFilter(Settings settings)
      {
         if (!settings.PWI || !settings.AllCoverages || !settings.AllCategories || _settings.GrpMarksOnly)
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// full accumulation.  includes everything, useful for marketing and such.  one group, one
      /// item is passed in because it is being called from the headline accumulation while looping
      /// through items and from the full accumulation while looping through a group's items.
      /// </summary>
      /// <param name="item">LineItem.</param>
      /// <param name="group">Item's group.</param>
      /// <param name="roomInfo">Room Info.</param>
      /// <param name="minusOnly">Item is minus only.</param>
      /// <param name="noMinus">Item has no minus portion.</param>
      private void AddItemToAccumulatorsFull(IItemDoc item, IGroupingDoc group, RoomInfo roomInfo, bool minusOnly, bool noMinus)
      {
         ITransferContainerWithItem accumulatedItem;
         if (!this.LaborMinimumVirtualizor.GetTransferItem(item, minusOnly, noMinus, out accumulatedItem) || accumulatedItem == null)
         {
            return;
         }

         var trItem = accumulatedItem.Item;
         if (trItem.Sel == EstData.GetGeneralDataProvider().GetTranslator().GetMiscSelector(EstData.Estimate.EmbeddedPL.NonEnglishBased))
         {
            AnyMiscItems = true;
         }

         if (item.Type == ItemDocType.SummaryRef)
         {
            if (!trItem.IsFromMIL())
            {
               // Structural items are counted once per category and selector code, e.g. two lines
               // with the same code count as one.
               string code = Jalterel.Core.Pricelist.Extensions.Item.BuildCode(trItem.Cat, trItem.Sel);
               if (!_uniqueStructuralItems.Contains(code))
               {
                  _uniqueStructuralItems.Add(code);
               }
            }
         }
         else if (item.Type == ItemDocType.Note)
         {
            roomInfo.IncreaseNoteCount(trItem.KnownCoverageID);

            if (!item.Attached && item.GetNote(out IItemNoteDoc note) && note.CoverageID == 0)
            {
               roomInfo.IncreaseUnattachedNoteWithNoCoverageCount();
            }
         }

         int coverageID;
         int subLimitID;
         EstData.ResolveCoverageIDs(trItem, false, out coverageID, out subLimitID);
         if (FactoredCoverages.Contains(coverageID))
         {
            roomInfo.ContainsFactoredCovItems = true;
         }
         else
         {
            roomInfo.ContainsUnfactoredCovItems = true;
         }

         // Non-regular items add only to the item count and carry no amounts.
         if (trItem.Type != TransferItemType.Item)
         {
            roomInfo.IncreaseItemCount(trItem.KnownCoverageID);
            return;
         }

         var dict = roomInfo.CoveredActivities;
         int knownCovID = trItem.KnownCoverageID;
         var itemAct = trItem.Act;
         if (!dict.ContainsKey(knownCovID))
         {
            dict.Add(knownCovID, new List<string>());
         }

         if (!dict[knownCovID].Contains(itemAct))
         {
            dict[knownCovID].Add(itemAct);
         }

         if (trItem.ApplyFactor)
         {
            if (!roomInfo.CoverageIDsWithFactoredItems.Contains(knownCovID))
            {
               roomInfo.CoverageIDsWithFactoredItems.Add(knownCovID);
            }
         }
         else
         {
            if (!roomInfo.CoverageIDsWithUnfactoredItems.Contains(knownCovID))
            {
               roomInfo.CoverageIDsWithUnfactoredItems.Add(knownCovID);
            }
         }

         // incorporates filter settings through the settings dialog
         AdjustBasedOnAccumSettings(trItem);

         ActivityBreakdown itemActBD = GetItemActivityBreakdown(accumulatedItem);

         if (!_settings.ExcludeMILFromCatList || !trItem.IsFromMIL())
         {
            // add to category list regardless of item type, because summary item needs to be there as well.
            CategoryList.Add(_settings, trItem.Cat, trItem.Act, itemActBD, _settings.MinusAccumsWithCat, accumulatedItem);
         }

         if (!_settings.Ignore.HasFlag(ProjAmountsIgnore.IgnoreMILCategoryTotals)) // only add to MIL category list if we are doing end of job line item accumulations
         {
            if (trItem.IsFromMIL())
            {
               MILCategoryList.Add(_settings, trItem.Cat, trItem.Act, itemActBD, _settings.MinusAccumsWithCat, accumulatedItem);
            }
         }

         if (!_settings.Ignore.HasFlag(ProjAmountsIgnore.IgnorePhaseTotals))
         {
            if (!_settings.ExcludeMILFromPhaseList || !trItem.IsFromMIL())
            {
               this.PhaseList.Add(_settings, trItem, itemActBD);
            }
         }

         if (!_settings.Ignore.HasFlag(ProjAmountsIgnore.IgnoreSummaryItemTotals))
         {
            IItemSummaryRefDoc summaryRef;
            // An item with no summary ref only skips the summary list; components, room amounts,
            // distribution, fees and age groups below still take it.
            if (item.GetSummaryRef(out summaryRef))
            {
               this.SummaryItemList.Add(summaryRef.SumRef, itemActBD, trItem.Qty);
            }
         }

         // Items with a price note have no component amounts and stay out of ComponentList.
         if (trItem.PriceNote.Length == 0)
         {
            ComponentList.Add(_settings, accumulatedItem);
         }

         double unitExtPrice = 0;
         double unitExtCost = 0;
         int unitPriceDecPlaces = _settings.EstData.GetUnitPriceDecPlaces();
         // Reported-cost amounts are kept only when the reported cost is positive; unitExtCost is
         // the reported extended cost minus the computed extended price.
         if (SysMath.CompareDoubles(trItem.ReportedCost, 0) > 0)
         {
            unitExtPrice = Calculate.ExtendedCost(trItem.ReportedCost, trItem.Qty, null);
            unitExtCost = unitExtPrice - trItem.GetExtendedPrice(trItem.Act, trItem.Qty, unitPriceDecPlaces);
         }

         roomInfo.Add(itemActBD, trItem.RestoredMaterials, trItem.ReportedCost, unitExtPrice, unitExtCost, trItem.KnownCoverageID);

         if (!_settings.Ignore.HasFlag(ProjAmountsIgnore.IgnoreNonComponentTotals))
         {
            AddItemToNonComponentAmounts(accumulatedItem, itemActBD);
         }

         var linItemID = item.ID;
         this.ItemDistributedAmounts.Add(itemActBD, linItemID, this.LaborMinimumVirtualizor.GetSumIDFromLinID(linItemID), trItem);

         if (CorrosionMitigationMapping.IsMappedCleaningItem(EstData.GetCorrosionMitigationMapping, trItem.Cat, trItem.Sel))
         {
            this.CorrosionMitigationCleaningItemTotal += SysMath.Round(trItem.GetExtendedPrice(trItem.Act, trItem.Qty, unitPriceDecPlaces), 2);
         }

         if (!this.SublimitUsedByItem && trItem.SubLimitCoverageName.Length > 0 && subLimitID > 0)
         {
            this.SublimitUsedByItem = true;
         }

         // Both fee bases are built from each item; the fees themselves are computed after all
         // items are in.
         PermitAndFeeList.AddToBase(_settings.EstData.Estimate.Prm.PermitsAndFees, trItem.Cat, trItem.Sel, trItem.Act, coverageID, itemActBD);
         PermitAndFeeList.AddToBase(_settings.EstData.Estimate.Prm.PLFees, trItem, coverageID, itemActBD);
         _personDays.AddItem(itemActBD, coverageID, trItem.Tags.ToReadOnlyList());

         this.ItemAgeGroups.Add(itemActBD, linItemID, trItem);
         this.GroupingCoverageSublimitItemGroups.Add(item, group, coverageID, subLimitID, itemActBD);
         this.ReplacedItemGroupings.Add(trItem, itemActBD, group.ID);

         if (trItem.Age > 0)
         {
            this.CoverageItemsWithAge.Add(coverageID, 1);
         }
      }

      /// <summary>
      /// Changes item based on the report settings marked.
      /// </summary>
      /// <param name="trItem">Item to change.</param>
      public void AdjustBasedOnAccumSettings(ITransferItemDoc trItem)
      {
         if (trItem == null)
         {
            return;
         }

         if (this._settings.ExcludeDepreciation)
         {
            trItem.DeprecType = DeprecType.Unknown;
            trItem.Deprec = 0;
         }
         else if (trItem.Recoverable)
         {
            if (this._settings.ExcludeRecDeprec)
            {
               trItem.DeprecType = DeprecType.Unknown;
               trItem.Deprec = 0;
            }

            // Recoverable depreciation becomes nonrecoverable when the setting forces it or when
            // the item's coverage applies to ACV under the Calculate28Su11Way setting.
            if (this._settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero
               || (this._settings.Calculate28Su11Way && this.IsApplyToAcv(trItem.KnownCoverageID)))
            {
               trItem.Recoverable = false;
            }
         }

         if (this._settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero && trItem.PaidIfIncurred)
         {
            trItem.PaidIfIncurred = false;
         }
      }

      /// <summary>
      /// Lazily caches the apply-to of every coverage; an unknown coverage ID reads as false.
      /// </summary>
      public bool IsApplyToAcv(int covID)
      {
         if (this._applyToAcv == null)
         {
            this._applyToAcv = new Dictionary<int, bool>();
            var covDoc = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages;
            foreach (var cov in covDoc.Items)
            {
               this._applyToAcv.Add(cov.ID, covDoc.GetApplyTo(cov) == CovApplyTo.ACV);
            }
         }

         this._applyToAcv.TryGetValue(covID, out bool appliedToAcv);
         return appliedToAcv;
      }

      /// <summary>
      /// Gets the activityBreakdown for an item from a TransferDataObject.
      /// </summary>
      /// <param name="trContainer">Transfer item container to translate.</param>
      /// <returns>Activity breakdown for item.</returns>
      public ActivityBreakdown GetItemActivityBreakdown(ITransferContainerWithItem trContainer)
      {
         ITransferItemDoc trItem = trContainer.Item;
         ActivityBreakdown itemActBD = new ActivityBreakdown();
         itemActBD.FillFromTransferItem(_settings, trContainer);

         if (ItemDocExtensions.IsUpgradeItem(trItem.Availability) && trItem.Replaces.Count > 0)
         {
            GetUpgradeItemActivityBD(trItem, ref itemActBD);
         }

         return itemActBD;
      }

      /// <summary>
      /// Removes amounts from an upgrade, if it upgrades an item that was already incurred.
      /// </summary>
      /// <param name="upGrdTrItem">Upgrade transfer item.</param>
      /// <param name="upGrdItemActBD">Activity breakdown for upgrade item.</param>
      private void GetUpgradeItemActivityBD(ITransferItemDoc upGrdTrItem, ref ActivityBreakdown upGrdItemActBD)
      {
         var replaces = upGrdTrItem.Replaces;
         if (replaces.Count == 1)
         {
            IReadOnlySet<int> replacedBys;
            ItemReplacedByType replacedByType;
            if (EstData.Estimate.Get(replaces.First(), out IItemDoc origItem, out IGroupingDoc group)
               && EstData.GetReplacedBy(origItem.ID, out replacedBys, out replacedByType)
               && replacedBys != null
               && replacedBys.Count > 1
               && ItemDocExtensions.IsUpgradedItem(replacedByType))
            {
               GetUpgradeItemActivityBdForMultUpgrade(origItem, group, replacedBys, upGrdTrItem, ref upGrdItemActBD);
               return;
            }
         }

         ActivityBreakdown origItmActBD = new ActivityBreakdown();
         foreach (int origItemID in replaces)
         {
            if (this.GetOriginalItemActBD(origItemID, upGrdTrItem, out ActivityBreakdown tmpOrigItemActBD))
            {
               // add in case there are more than one original items replace id's in refitem list
               origItmActBD.Add(tmpOrigItemActBD);
            }
         }

         upGrdItemActBD.Subtract(origItmActBD);

         // set the upgrade amounts to zero if the original item was incurred for more than the upgrade item
         ActBDCalcSumValues sumValues = new ActBDCalcSumValues() { vType = ValueType.RCV, epType = ExtPriceType.Total };
         double finalRCV = upGrdItemActBD.GetSummedEPD(sumValues).TotalPrice;
         // Example: upgrade RCV 800 against original 1000 gives -200, so the upgrade counts as 0
         // rather than lowering the total.
         if (finalRCV < 0)
         {
            upGrdItemActBD = new ActivityBreakdown();
            _upgradeItemsLessThanOrigItem.Add(upGrdTrItem.RefItemID);
         }
      }

      /// <summary>
      /// The combined result is worked out once per original item and cached in
      /// OrigItemReplacedByMultUpgrdItems; later upgrades of the same original read that cache.
      /// </summary>
      private void GetUpgradeItemActivityBdForMultUpgrade(IItemDoc origItem, IGroupingDoc group, IReadOnlySet<int> origItmReplBy, ITransferItemDoc upGrdTrItem, ref ActivityBreakdown upGrdItemActBD)
      {
         if (this.OrigItemReplacedByMultUpgrdItems.TryGetValue(origItem.ID, out SingleOrigToMultUpgradeInfo origToMultUpgrdInfo))
         {
            if (origToMultUpgrdInfo.CombinedUpgrdAmtLessThanOrig)
            {
               upGrdItemActBD = new ActivityBreakdown();
               _upgradeItemsLessThanOrigItem.Add(upGrdTrItem.RefItemID);
            }
            else
            {
               ActivityBreakdown existingOrigItemActBD;
               // Only the most expensive upgrade takes the original's subtraction, so the original
               // is subtracted once for the whole set.
               if (upGrdTrItem.RefItemID == origToMultUpgrdInfo.MostExpensiveUpgrdItmID
                  && this.GetOriginalItemActBD(origItem, group, upGrdTrItem, out existingOrigItemActBD))
               {
                  upGrdItemActBD.Subtract(existingOrigItemActBD);
               }
            }

            return;
         }

         ActivityBreakdown combinedUpgrdItemActBD = new ActivityBreakdown();
         int upgrdItemID = 0;
         double oldPrice = 0;
         // Other upgrades count only if they pass the current filter.
         foreach (int upgrdByItemID in origItmReplBy)
         {
            ActivityBreakdown upgrdByActBD = null;
            if (upgrdByItemID == upGrdTrItem.RefItemID)
            {
               // the current item being run, so the amount will be what it is already going to be
               // amount.
               upgrdByActBD = upGrdItemActBD;
            }
            else
            {
               IItemDoc multUpgrd_item;
               IGroupingDoc multUpgrd_grp;
               bool multUpgrd_minusOnly;
               bool multUpgrd_noMinus;
               bool multUpgrd_itemFiltered;
               ITransferContainerWithItem multUpgrd_trItem;
               if (EstData.Estimate.Get(upgrdByItemID, out multUpgrd_item, out multUpgrd_grp)
                  && this.IsItemInFilter(multUpgrd_item, multUpgrd_grp, this.LaborMinimumVirtualizor.DoesItemAccumulate, this.LaborMinimumVirtualizor.GetTransferItem, out multUpgrd_minusOnly, out multUpgrd_noMinus, out multUpgrd_itemFiltered)
                  && this.LaborMinimumVirtualizor.GetTransferItem(multUpgrd_item, multUpgrd_minusOnly, multUpgrd_noMinus, out multUpgrd_trItem))
               {
                  upgrdByActBD = new ActivityBreakdown();
                  upgrdByActBD.FillFromTransferItem(_settings, multUpgrd_trItem);
               }
            }

            if (upgrdByActBD != null)
            {
               combinedUpgrdItemActBD.Add(upgrdByActBD);

               // getting most expensive upgrade item based on the rcv
               double rcv = upgrdByActBD.GetSummedEPD(new ActBDCalcSumValues { vType = ValueType.RCV, epType = ExtPriceType.Total }).TotalPrice;
               // Ties keep the first upgrade found; if none has positive RCV, the ID stays 0 and
               // no upgrade takes the subtraction.
               if (SysMath.CompareDoubles(rcv, oldPrice) > 0)
               {
                  upgrdItemID = upgrdByItemID;
                  oldPrice = rcv;
               }
            }
         }

         var multUpgrdInfo = new SingleOrigToMultUpgradeInfo
         {
            MostExpensiveUpgrdItmID = upgrdItemID
         };

         ActivityBreakdown origItemActBD;

         // this should always work here, because there should not be any faults in the original item
         // right here in this method.
         if (this.GetOriginalItemActBD(origItem, group, upGrdTrItem, out origItemActBD))
         {
            combinedUpgrdItemActBD.Subtract(origItemActBD);

            // set the upgrade amounts to zero if the original item was incurred for more than the
            // combined upgrade items
            ActBDCalcSumValues sumValues = new ActBDCalcSumValues() { vType = ValueType.RCV, epType = ExtPriceType.Total };
            // Example: upgrades of 400 and 500 against an original of 1000 give -100, so every
            // upgrade of that original is zeroed.
            double combinedBdFinalRcv = combinedUpgrdItemActBD.GetSummedEPD(sumValues).TotalPrice;
            if (combinedBdFinalRcv < 0)
            {
               multUpgrdInfo.CombinedUpgrdAmtLessThanOrig = true;
               this.AddOrigItemReplacedByMultUpgrdItems(origItem.ID, multUpgrdInfo);
               _upgradeItemsLessThanOrigItem.Add(upGrdTrItem.RefItemID);
               upGrdItemActBD = new ActivityBreakdown(); // set to zero
               return;
            }
         }

         this.AddOrigItemReplacedByMultUpgrdItems(origItem.ID, multUpgrdInfo);

         if (upGrdTrItem.RefItemID == multUpgrdInfo.MostExpensiveUpgrdItmID && origItemActBD != null)
         {
            upGrdItemActBD.Subtract(origItemActBD);
         }
      }

      private void AddOrigItemReplacedByMultUpgrdItems(int id, SingleOrigToMultUpgradeInfo info)
      {
         if (!this.OrigItemReplacedByMultUpgrdItems.ContainsKey(id))
         {
            this.OrigItemReplacedByMultUpgrdItems.Add(id, info);
         }
      }

      public bool GetOriginalItemActBD(int origItemID, ITransferItemDoc upgradeTrItem, out ActivityBreakdown origItemActBD)
      {
         IItemDoc origItem;
         IGroupingDoc group;
         if (EstData.Estimate.Get(origItemID, out origItem, out group))
         {
            return this.GetOriginalItemActBD(origItem, group, upgradeTrItem, out origItemActBD);
         }

         origItemActBD = null;
         return false;
      }

      /// <summary>
      /// The original's transfer item is changed to use the upgrade's coverage, sublimit and PWI
      /// with no depreciation, so the subtraction lands in the same buckets as the upgrade.
      /// </summary>
      private bool GetOriginalItemActBD(IItemDoc origItem, IGroupingDoc group, ITransferItemDoc upgradeTrItem, out ActivityBreakdown origItemActBD)
      {
         bool minusOnly;
         bool noMinus;
         bool itemFilteredFromReportSettings;
         ITransferContainerWithItem origTrItem;
         if (this.IsItemInFilter(origItem, group, this.LaborMinimumVirtualizor.DoesItemAccumulate, this.LaborMinimumVirtualizor.GetTransferItem, out minusOnly, out noMinus, out itemFilteredFromReportSettings)
            && this.LaborMinimumVirtualizor.GetTransferItem(origItem, minusOnly, noMinus, out origTrItem))
         {
            // for now use the condition and use the amounts from the original item so that this
            // calculation remains similar to pre 5.00 versions
            var origItem_trItem = origTrItem.Item;
            origItem_trItem.DeprecType = DeprecType.Unknown;
            origItem_trItem.Deprec = 0d;
            origItem_trItem.KnownCoverageID = upgradeTrItem.KnownCoverageID;
            origItem_trItem.KnownSubLimitCoverageID = upgradeTrItem.KnownSubLimitCoverageID;
            origItem_trItem.PaidIfIncurred = upgradeTrItem.PaidIfIncurred;

            origItemActBD = new ActivityBreakdown();
            origItemActBD.FillFromTransferItem(_settings, origTrItem);
            return true;
         }

         origItemActBD = null;
         return false;
      }

      private void AddItemToNonComponentAmounts(ITransferContainerWithItem trContainer, ActivityBreakdown actBD)
      {
         var trItem = trContainer.Item;
         foreach (ITransferItemActivityDoc act in trItem.ItemActivities.Items)
         {
            bool laborChargeAssignedToComponent;
            bool materialChargeAssignedToComponent;
            bool equipmentChargeAssignedToComponent;
            act.ComponentTypesUsed(trContainer.Container, out laborChargeAssignedToComponent, out materialChargeAssignedToComponent, out equipmentChargeAssignedToComponent);

            // Only charges not assigned to a component go into the non-component totals, so
            // component amounts are not counted twice.
            if (!laborChargeAssignedToComponent)
            {
               var sumValues = new ActBDCalcSumValues { act = act.Act, vType = ValueType.RCV, epType = ExtPriceType.Labor };
               var laborAmt = actBD.CalculateSum(sumValues);

               if (trItem.Homeowner)
               {
                  NonComponentHomeownerLabor.Add(laborAmt, trItem.PaidIfIncurred);
               }
               else
               {
                  NonComponentRetailLabor.Add(laborAmt, trItem.PaidIfIncurred);
               }
            }

            if (!materialChargeAssignedToComponent)
            {
               var sumValues = new ActBDCalcSumValues { act = act.Act, vType = ValueType.RCV, epType = ExtPriceType.Material };
               var materialAmt = actBD.CalculateSum(sumValues);

               NonComponentMaterial.Add(materialAmt, trItem.PaidIfIncurred);
            }

            if (!equipmentChargeAssignedToComponent)
            {
               var sumValues = new ActBDCalcSumValues { act = act.Act, vType = ValueType.RCV, epType = ExtPriceType.Equipment };
               var equipmentAmt = actBD.CalculateSum(sumValues);

               NonComponentEquipment.Add(equipmentAmt, trItem.PaidIfIncurred);
            }
         }
      }

      /// <summary>
      /// Recalculates BSC amounts when filtering is used.
      /// </summary>
      private void CalculateBSCs()
      {
         var estData = _settings.EstData;
         if ((estData.Estimate.Prm.LaborCostModel != LCMChoice.BSC)
            || (estData.Estimate.Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.NewConstruction))
         {
            return;
         }

         Dictionary<int, ITransferContainerWithItem> bscsNeedingFakeCreditVersion = new Dictionary<int, ITransferContainerWithItem>();
         foreach (ComponentInfo cmpInfo in this.ComponentList.Values)
         {
            if (IsApplicableBSC(cmpInfo, out IComponentDoc cmp))
            {
               if (cmpInfo != null && cmp != null)
               {
                  this.CalculateBSC(cmpInfo, cmp, ref bscsNeedingFakeCreditVersion);
               }
            }
         }

         foreach (var bsc in bscsNeedingFakeCreditVersion)
         {
            // second pass for components with BscIsUpgradedOnly flag
            var cmpID = bsc.Key;
            var bscContainer = bsc.Value;
            var bscTrItem = bscContainer.Item;

            IComponentDoc cmp_in;
            if (this.ComponentList.TryGetValue(cmpID, out ComponentInfo origCmpInfo)
               && EstData.Estimate.Get(cmpID, out cmp_in))
            {
               // distribute out to the fake credit bsc only
               // get comp ids that upgrade the components being checked
               ComponentInfo fakeCmpInfo = null;
               var replaceBy = origCmpInfo.UpgradedByLineItemIDs;
               HashSet<string> linIdActKeys;
               HashSet<int> usedCoverages;
               var upgradedBy = GetUpgradedByLabCmpIDs(replaceBy, out linIdActKeys, out usedCoverages);
               foreach (var labCmpID in upgradedBy)
               {
                  ComponentInfo upComponentInfo;
                  if (this.ComponentList.TryGetValue(labCmpID, out upComponentInfo) && upComponentInfo != null)
                  {
                     ComponentInfo fakeCreditBscInfo = new ComponentInfo(upComponentInfo);
                     fakeCreditBscInfo.FakeCmpOrigID = cmpID;

                     // if no items will accumulate, only the matched amounts in the settlement proposal, then we need to set the flag that this is PWI only and needs to be stored seperately
                     if (origCmpInfo.BscIsUpgradedUsedForSettlementOnly)
                     {
                        // Settlement-only upgrade BSCs are all made PWI so they show in a separate
                        // PWI section.
                        fakeCreditBscInfo.MakeNonPwiAmountsPwi(); // make everything pwi
                        fakeCreditBscInfo.BscIsPwiOnly = true;
                     }

                     fakeCreditBscInfo.BscIsAdditionalUpgradeCoverageOnly = true;

                     if (fakeCmpInfo == null)
                     {
                        // start with this cmp info as the base for now, but adjust by going through
                        // the other cmp and subtracting out what needs to be subtracted
                        fakeCmpInfo = fakeCreditBscInfo;
                        // The first upgrading component's copy becomes the base entry; copies from
                        // the other upgrading components are added into it.
                        this.FakeCreditBscList.Add(cmpID, fakeCmpInfo);
                     }
                     else
                     {
                        fakeCmpInfo.Add(fakeCreditBscInfo);
                     }
                  }
               }

               if (fakeCmpInfo != null)
               {
                  // fill in fakecmpbsc like the bsc info then follow normal distribution method below
                  bscTrItem.KnownCoverageID = 0;
                  bscTrItem.CreditItem = true;
                  bscTrItem.PaidIfIncurred = fakeCmpInfo.BscIsPwiOnly; // do this so that there
                                                                       // will be a separate PWI section in the Summary by Cat
                  double totalBsc = Pricelist.Calculations.Calculate.CreditAmount(CalculateBSC(cmp_in)); // borrow the method for calculating a totalbsc for a given cmp

                  fakeCmpInfo.PutBscAmt(totalBsc);
                  ActivityBreakdown totalItemActBD = new ActivityBreakdown();
                  totalItemActBD.FillFromTransferItem(_settings, bscContainer);
                  var amounts = this.ItemDistributedAmounts.DistributeFakeCreditBsc(totalItemActBD, fakeCmpInfo, upgradedBy.ToList(), linIdActKeys.ToList(), usedCoverages.ToList(), _settings);
                  var unusedCoverages = GetUnusedCoverageIDs();
                  for (int i = 0; i < amounts.Count; ++i)
                  {
                     // Coverages left out of the report get no fake credit BSC.
                     var sideBySideCovID = amounts.GetNthID(i);                       // the amounts for fake credit BSCs are added as a regular estimate items
                     if (unusedCoverages.Contains(sideBySideCovID))
                     {
                        continue;
                     }

                     // Amounts are made positive here; the credit flag set above carries the sign.
                     var amount = Math.Abs(amounts.GetNthAmount(i));
                     if (SysMath.CompareDoubles(amount, 0) == 0)
                     {
                        continue;
                     }

                     bscTrItem.KnownCoverageID = sideBySideCovID; // put this back where it belongs
                     ITransferItemActivityDoc trItemAct = bscTrItem.ItemActivities.GetByActivity("+");

                     if (trItemAct != null)
                     {
                        trItemAct.LabBase = amount;
                     }

                     totalItemActBD = new ActivityBreakdown();
                     totalItemActBD.FillFromTransferItem(_settings, bscContainer);

                     // in order to break the BSC down into the cat's in the components, we need
                     // to use this for the backup BSC Calc.
                     this.BSCList.Add(cmpID, totalItemActBD);

                     this.BSC.Add(totalItemActBD);
                  }

                  // The stored amount is reduced by the component's BSC reduction here only when
                  // the reduction was not already taken in CalculateBSC.
                  fakeCmpInfo.PutBscAmt(_calcBscReductionCorrectly ? totalBsc : totalBsc - this.GetBscReduction(cmpID));
               }
            }
         }
      }

      /// <summary>
      /// Collects labor components of upgrade lines that carry an applicable BSC with positive
      /// quantity, plus the line/activity keys and coverages used.
      /// </summary>
      private IReadOnlySet<int> GetUpgradedByLabCmpIDs(IReadOnlySet<int> replacedBy, out HashSet<string> linIdActKeys, out HashSet<int> usedCoverages)
      {
         HashSet<int> upgradedByLabCmpIDs = null;
         linIdActKeys = new HashSet<string>();
         usedCoverages = new HashSet<int>();

         if (replacedBy != null && replacedBy.Count > 0)
         {
            upgradedByLabCmpIDs = new HashSet<int>();
            foreach (int upgradeLinID in replacedBy)
            {
               ISumItemDoc sum;
               var sumID = this.EstData.Estimate.GetSumIDFromLinID(upgradeLinID);
               if (sumID > 0 && EstData.Estimate.Get(sumID, out sum))
               {
                  int sumCoverageID = sum.CoverageID;
                  foreach (var sumAct in sum.SumActivities.Items)
                  {
                     foreach (var sumAsy in sumAct.SumAssemblies.Items)
                     {
                        ComponentInfo cmpInfo;
                        var upgradeCmpID = sumAsy.CmpRef;
                        IComponentDoc cmpDoc;
                        if (this.ComponentList.TryGetValue(upgradeCmpID, out cmpInfo)
                           && cmpInfo.BscIsAdditionalUpgradeCoverageOnly
                           && this.IsApplicableBSC(cmpInfo, out cmpDoc)
                           && SysMath.IsZeroOrNegative(cmpDoc.BscQty) == false)
                        {
                           upgradedByLabCmpIDs.Add(upgradeCmpID);

                           string upgradeLinIDSumTaskKey = ItemDistributedAmounts.BuildKey(upgradeLinID, sumAct.Act);
                           if ((upgradeLinIDSumTaskKey != null) && !linIdActKeys.Contains(upgradeLinIDSumTaskKey))
                           {
                              linIdActKeys.Add(upgradeLinIDSumTaskKey);
                           }

                           if (!usedCoverages.Contains(sumCoverageID))
                           {
                              usedCoverages.Add(sumCoverageID);
                           }
                        }
                     }
                  }
               }
            }
         }

         // When replacedBy is null or empty the set passed in is null.
         return new ReadOnlySet<int>(upgradedByLabCmpIDs);
      }

      /// <summary>
      /// determines whether or not a bsc actually applies based on the rules.
      /// </summary>
      /// <param name="cmpInfo">Component info.</param>
      /// <param name="cmp">Out component doc.</param>
      /// <returns>True if applies.</returns>
      private bool IsApplicableBSC(ComponentInfo cmpInfo, out IComponentDoc cmp)
      {
         cmp = null;
         if (cmpInfo != null
            && cmpInfo.Div == "L" // only labor
            && EstData.Estimate.Get(cmpInfo.CmpID, out cmp) // only apply to components that actually
                                                            // have a bsc applies flag on them, and
                                                            // does not have a filter on the upgrade
            && cmp.LaborEfficiency == LaborEfficienciesType.RSRWithBreakout && cmp.BscApplies
            && cmpInfo.ApplyBsc && cmpInfo.AtLeastOneItemNonCredit && cmpInfo.GetQty(true, true, true) > 0)
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// calculate out the BSC amount for a component.
      /// </summary>
      /// <param name="cmp">component doc.</param>
      /// <returns>BSC value.</returns>
      private double CalculateBSC(IComponentDoc cmp)
      {
         var bsc = Pricelist.Calculations.Calculate.BscAmount(cmp.Base, cmp.LabMarkup, cmp.GetLaborBurden(), cmp.BscQty);
         if (_calcBscReductionCorrectly)
         {
            bsc -= this.GetBscReduction(cmp.ID);
         }

         return bsc;
      }

      private void CalculateBSC(ComponentInfo cmpInfo, IComponentDoc cmp, ref Dictionary<int, ITransferContainerWithItem> bscsNeedingFakeCreditVersion)
      {
         int actualCmpID = cmpInfo.CmpID;
         double totalBsc = this.CalculateBSC(cmp);

         // Create new item and activity.
         ITransferContainerWithItem bscContainer = this._settings.CreateNewTransferContainer();
         ITransferItemDoc trItem = bscContainer.Item;

         ITransferItemActivityDoc trItemAct = trItem.ItemActivities.CreateNewActivity("+");
         trItemAct.LabBase = totalBsc;

         trItem.Qty = 1;

         if (cmp.Taxable && cmpInfo.AtLeastOneItemTaxable)
         {
            trItem.Taxable = true;
         }

         // set tax job type
         bool opable = false;
         double overheadAppliedTaxBasis = 0;
         double overheadUntaxedTaxBasis = 0;
         int numSumLinks = EstData.GetCmpNumSumLinks(actualCmpID);
         for (int i = 0; i < numSumLinks; ++i)
         {
            int sumID = EstData.GetCmpNthSumLink(actualCmpID, i);
            ISumItemDoc sum;
            this.EstData.Estimate.Get(sumID, out sum); // this function is already handling the regular Labor Minimum function.
            if (!opable && sum.OPable)
            {
               opable = true;
               cmpInfo.BscIsOP = true;
            }

            double qty;
            double cost;
            EstData.GetSumItemTotalQtyAndAmt(sumID, out qty, out cost);

            // The BSC takes the tax job type holding more summary cost; ties go to type 0.
            // Example: 600 under type 0 and 400 otherwise gives 0.
            if (sum.TaxJobType == 0)
            {
               overheadAppliedTaxBasis += Math.Abs(cost);
            }
            else
            {
               overheadUntaxedTaxBasis += Math.Abs(cost);
            }
         }

         if (opable)
         {
            trItem.RawOPable = true;
         }

         trItem.TaxJobType = SysMath.CompareDoubles(overheadAppliedTaxBasis, overheadUntaxedTaxBasis) >= 0 ? 0 : 1; // just use the tax job type with the most amount of taxes

         if (cmpInfo.BscIsPwiOnly)
         {
            trItem.PaidIfIncurred = true;
         }

         // GetHighestUsedCatForCmp
         var tmpCat = bscContainer.Container.Categories.CreateItem();
         // The BSC goes in the category where the component has the most hours.
         tmpCat.Code = this.GetHighestUsedCatForCmp(actualCmpID);
         bscContainer.Container.Categories.AddOrOverwriteByCode(tmpCat);
         trItem.Cat = tmpCat.Code;

         ActivityBreakdown totalItemActBD = new ActivityBreakdown();
         totalItemActBD.FillFromTransferItem(_settings, bscContainer);

         // The full amount is stored before distribution, since distribution reads it from
         // cmpInfo.
         cmpInfo.PutBscAmt(totalBsc);

         // in order to break the BSC down into the cat's in the components, we need to use this for
         // the backup BSC Calci
         this.ItemDistributedAmounts.DistributeBSC(totalItemActBD, actualCmpID, cmpInfo, _settings);

         // add amounts based on which coverages were used by the upgrade line items, for reporting purposes
         var amounts = this.ItemDistributedAmounts.GetBSCBaseForCoverages2(actualCmpID, _settings.AdditionalUpgradeCovs);
         var unusedCoverages = this.GetUnusedCoverageIDs();
         for (int i = 0; i < amounts.Count; ++i)
         {
            var sideBySideCovID = amounts.GetNthID(i);
            if (unusedCoverages.Contains(sideBySideCovID))
            {
               continue;
            }

            var amount = amounts.GetNthAmount(i);
            if (SysMath.CompareDoubles(amount, 0) == 0)
            {
               continue;
            }

            trItem.KnownCoverageID = sideBySideCovID;
            // One BSC line is built per used coverage by reusing the container with that
            // coverage's amount.
            trItemAct.LabBase = amount;

            totalItemActBD = new ActivityBreakdown();
            totalItemActBD.FillFromTransferItem(_settings, bscContainer);

            // in order to break the BSC down into the cat's in the components, we need to use this for the backup BSC Calc.
            this.BSCList.Add(actualCmpID, totalItemActBD);

            this.BSC.Add(totalItemActBD);
         }

         cmpInfo.PutBscAmt(_calcBscReductionCorrectly ? totalBsc : totalBsc - this.GetBscReduction(actualCmpID));

         if (cmpInfo.BscIsUpgradedOnly && cmpInfo.UpgradedByLineItemIDs != null && cmpInfo.UpgradedByLineItemIDs.Count > 0)
         {
            // make grouping id 0 so for the semi second phase of this second pass, it will always be
            // placed in the additional items group
            trItem.KnownCoverageID = 0;
            bscsNeedingFakeCreditVersion.Add(actualCmpID, bscContainer);
         }
      }

      /// <summary>
      /// Gets a BSC reduction for a component.
      /// </summary>
      /// <param name="componentID">Component ID.</param>
      /// <returns>BSC reduction for component.</returns>
      private double GetBscReduction(int componentID)
      {
         double bscReduction = 0;
         if (this._bscReductions != null)
         {
            _bscReductions.TryGetValue(componentID, out bscReduction);
         }

         return bscReduction;
      }

      /// <summary>
      /// add bsc to total.
      /// </summary>
      private void AddBscChargesToTotal()
      {
         Totals.Add(BSC);
      }

      /// <summary>
      /// determines the category that the component was used in the most and should be applied to
      /// the BSC charge.
      /// </summary>
      /// <param name="cmpID">Component ID.</param>
      /// <returns>High cat.</returns>
      private string GetHighestUsedCatForCmp(int cmpID)
      {
         // go through the categories seeing if the component was used, keep track of the cat that it
         // was used the most in.
         double numHrs = 0;
         // Only categories with more than 0 hours for the component are chosen; with none the
         // result is an empty string.
         string catCd = ""; // should be set by the end of this.  catCd should never be empty if a
                            // valid component id is passed in.
         foreach (CategoryInfo cat in this.CategoryList.Values)
         {
            ComponentInfo cmpInfo;
            if (cat.ComponentList.TryGetValue(cmpID, out cmpInfo))
            {
               // found component in category
               double tmpNumHrs = cmpInfo.GetQty(true, true, false);
               if (tmpNumHrs > numHrs)
               {
                  // found a higher number of hours.
                  numHrs = tmpNumHrs;
                  catCd = cat.CatCode;
               }
            }
         }

         return catCd;
      }

      private void SetCmpFeeValues()
      {
         // Fee values are set once per coverage for every component that has price list fee tags.
         var covIDs = EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
         int numCovs = covIDs.Count;

         // go though cmps that have flat amounts, and adjust restricting them to one coverage and so they are rounded to the max if necessary
         for (int i = 0; i < numCovs; ++i)
         {
            int covID = covIDs[i];
            foreach (ComponentInfo cmpInfo in this.ComponentList.Values)
            {
               IComponentDoc cmp;
               if (EstData.Estimate.Get(cmpInfo.CmpID, out cmp)
                  && cmp.PLFeeTags.Length > 0)
               {
                  this.PermitAndFeeList.SetComponentValues(EstData.Estimate.Prm.PLFees, cmpInfo, cmp, covID); // only adding one coverage
               }
            }
         }
      }

      /// <summary>
      /// go through the summary accumulations and add to the estimate total.
      /// </summary>
      private void AddPermitsAndFeesToTotal()
      {
         // do the percents of items first, so that they get added into the percents of coverages (hurricane exclusion computation) and such later.
         foreach (IPermitFeeDoc fee in _settings.EstData.Estimate.Prm.PermitsAndFees.Items)
         {
            this.AddPermitOrFeeToTotal(fee);
         }

         foreach (IPLFeeDoc fee in _settings.EstData.Estimate.Prm.PLFees.Items)
         {
            this.AddPLFeeToTotal(fee);
         }

         // add the permit amount to the estimate totals
         Totals.Add(PermitsAndFees);
      }

      /// <summary>
      /// Adds the appropriate information to the expanded permit and fee object.
      /// </summary>
      /// <param name="fee">Fee to process.</param>
      private void AddPermitOrFeeToTotal(IPermitFeeDoc fee)
      {
         PermitOrFeeInfo info;
         if (!this.PermitAndFeeList.TryGetValue(fee.ID, out info))
         {
            info = new PermitOrFeeInfo(isPriceListFee: false);
            this.PermitAndFeeList.Add(fee.ID, info);
         }

         if (info != null)
         {
            switch (fee.CalculationType)
            {
               case PermitFeeCalcType.LaborHours:
                  this.CalculatePermitOrFeeBasedOnLaborHrs(fee, info);
                  break;

               case PermitFeeCalcType.PercentOfItems:
                  this.CalculatePermitOrFeeBasedOnPercentOfItems(fee, info);
                  break;

               case PermitFeeCalcType.PerPersonDay:
                  this.CalculatePermitOrFeeBasedOnPersonDays(fee, info);
                  break;

               case PermitFeeCalcType.PercentOfCoverage:
                  this.CalculatePermitOrFeeBasedOnPercentOfCov(fee, info);
                  break;

               default:
                  this.CalculatePermitOrFeeBasedOnFlatAmount(fee, info);
                  break;
            }
         }
      }

      /// <summary>
      /// Calculates a permit or fees amount that is labor hour based.
      /// </summary>
      /// <param name="fee">The fee to process.</param>
      /// <param name="info">Bucket to hold the new amount.</param>
      private void CalculatePermitOrFeeBasedOnLaborHrs(
         IPermitFeeDoc fee,
         PermitOrFeeInfo info)
      {
         // The newer calculation spreads fees across coverages; the old style puts the whole
         // amount on one coverage.
         if (this.PermitAndFeeList.IsOldStyleCalculation == false)
         {
            var coverageIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
            var unUsedCoverageIDs = this.GetUnusedCoverageIDs();
            int numCovs = coverageIDs.Count;
            double[] baseAmts = new double[numCovs];
            int covID;
            for (int i = 0; i < numCovs; ++i)
            {
               covID = coverageIDs[i];
               if (unUsedCoverageIDs.Contains(covID))
               {
                  baseAmts[i] = 0;
               }
               else
               {
                  baseAmts[i] =
                     SysMath.Round(this.ComponentList.GetContractorLaborHoursByCov(covID), 2);
               }
            }

            // Rounded per-coverage hours are forced to add up to the rounded total hours, so
            // rounding does not change the fee.
            SysMath.AdjustTotalDecisively(baseAmts, SysMath.Round(this.ComponentList.ContractorLaborHours, 2), 2);
            var extAmts = GetPermitOrFeeExtendedAmounts(baseAmts, fee.Amount, numCovs);

            this.SetPermitOrFeeInfo(fee, info, baseAmts, extAmts, coverageIDs);
         }
         else
         {
            // calculate for only one coverage.
            var covID = this.PermitAndFeeList.OldStyleCalculationCovID;
            info.SetBaseAmountByCoverage(covID, SysMath.Round(this.ComponentList.ContractorLaborHours, 2));
            info.SetExtendedAmountByCoverage(covID, SysMath.Round(info.BaseAmount * fee.Amount, 2));

            RestrictPermitOrFeeAmountToMax(info, fee.Max, covID);
            this.AddPermitOrFeeToTotal(info, fee.TaxAsType, covID, fee.ApplyAddons);
         }
      }

      /// <summary>
      /// calculates a permit or fee amount
      /// </summary>
      /// <param name="fee">fee to process</param>
      /// <param name="info">bucket to hold the new amount</param>
      private void CalculatePermitOrFeeBasedOnPercentOfItems(IPermitFeeDoc fee, PermitOrFeeInfo info)
      {
         // calculate for all of the coverages that are not filtered
         var coverageIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
         int numCovs = coverageIDs.Count;
         double[] extAmts = new double[numCovs];
         for (int i = 0; i < numCovs; ++i)
         {
            int covID = coverageIDs[i];
            // fee.Amount is a percent, e.g. a 2000 base at 5 gives 100.
            extAmts[i] = SysMath.Round(info.GetBaseAmountByCoverage(covID) * fee.Amount * 0.01, 2);
         }

         this.SetPermitOrFeeInfo(fee, info, null, extAmts, coverageIDs);
      }

      /// <summary>
      /// Calculates a permit or fees amount that is person day based.
      /// </summary>
      /// <param name="fee">The fee to process.</param>
      /// <param name="info">Bucket to hold the new amount.</param>
      private void CalculatePermitOrFeeBasedOnPersonDays(IPermitFeeDoc fee, PermitOrFeeInfo info)
      {
         if (this.PermitAndFeeList.IsOldStyleCalculation == false)
         {
            var coverageIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
            int numCovs = coverageIDs.Count;
            var unusedCoverageIDs = this.GetUnusedCoverageIDs();
            double[] baseAmts = new double[numCovs];
            int covID;
            for (int i = 0; i < numCovs; ++i)
            {
               covID = coverageIDs[i];
               baseAmts[i] = unusedCoverageIDs.Contains(covID) ? 0 : _personDays.GetPersonDaysByCov(fee.TagName, covID);
            }

            var extAmts = GetPermitOrFeeExtendedAmounts(baseAmts, fee.Amount, numCovs);
            this.SetPermitOrFeeInfo(fee, info, baseAmts, extAmts, coverageIDs);
         }
         else
         {
            // calculate for only one coverage.
            var covID = this.PermitAndFeeList.OldStyleCalculationCovID;
            // -1 asks for person days across all coverages for the old style single coverage.
            info.SetBaseAmountByCoverage(covID, _personDays.GetPersonDaysByCov(fee.TagName, -1));
            info.SetExtendedAmountByCoverage(covID, SysMath.Round(info.BaseAmount * fee.Amount, 2));

            RestrictPermitOrFeeAmountToMax(info, fee.Max, covID);
            this.AddPermitOrFeeToTotal(info, fee.TaxAsType, covID, fee.ApplyAddons);
         }
      }

      /// <summary>
      /// calculates a permit or fee amount
      /// </summary>
      /// <param name="fee">fee to process</param>
      /// <param name="info">bucket to hold the new amount</param>
      private void CalculatePermitOrFeeBasedOnPercentOfCov(IPermitFeeDoc fee, PermitOrFeeInfo info)
      {
         int coverageID = fee.KnownCoverageID;

         ActBDCalcSumValues sumValues = new ActBDCalcSumValues();
         sumValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1) { { coverageID, null } };
         sumValues.vType = ValueType.RCV;
         sumValues.epType = ExtPriceType.Total;

         // The base is the coverage's current RCV total, so it includes fees already added to
         // Totals.
         info.SetBaseAmountByCoverage(coverageID, this.Totals.CalculateSum(sumValues));
         info.SetExtendedAmountByCoverage(coverageID, SysMath.Round(info.BaseAmount * fee.Amount * 0.01, 2));

         RestrictPermitOrFeeAmountToMax(info, fee.Max, coverageID);
         this.AddPermitOrFeeToTotal(info, fee.TaxAsType, coverageID, fee.ApplyAddons);
      }

      /// <summary>
      /// calculates a permit or fee amount that is a flat charge
      /// </summary>
      /// <param name="fee">fee to process</param>
      /// <param name="info">bucket to hold the new amount</param>
      private void CalculatePermitOrFeeBasedOnFlatAmount(IPermitFeeDoc fee, PermitOrFeeInfo info)
      {
         // add line item to single coverage attached to permit/fee
         int coverageID = fee.KnownCoverageID;
         info.SetExtendedAmountByCoverage(coverageID, fee.Amount);

         RestrictPermitOrFeeAmountToMax(info, fee.Max, coverageID);
         this.AddPermitOrFeeToTotal(info, fee.TaxAsType, coverageID, fee.ApplyAddons);
      }

      /// <summary>
      /// Calcuates the extended amounts for permits and fees.
      /// </summary>
      /// <param name="baseAmts">Base amounts to modify.</param>
      /// <param name="rate">Percent for a permit or fee.</param>
      /// <param name="numCovs">Number of coverages.</param>
      /// <returns>Extended amounts.</returns>
      private static double[] GetPermitOrFeeExtendedAmounts(double[] baseAmts, double rate, int numCovs)
      {
         double[] extAmts = new double[numCovs];
         for (int i = 0; i < numCovs; ++i)
         {
            extAmts[i] = SysMath.Round(baseAmts[i] * rate, 2);
         }

         return extAmts;
      }

      /// <summary>
      /// Sets base amounts and extended amounts for permits or fees.
      /// </summary>
      /// <param name="fee">Fee info for amounts.</param>
      /// <param name="info">Total permits or info.</param>
      /// <param name="baseAmts">Amounts for base amounts on activity breakdown.</param>
      /// <param name="extAmts">Amounts for extended amounts on activity breakdown.</param>
      /// <param name="allCovs">All coverageID's.</param>
      private void SetPermitOrFeeInfo(
         IBaseFeeDoc fee,
         PermitOrFeeInfo info,
         double[] baseAmts,
         double[] extAmts,
         List<int> allCovs)
      {
         // only make the modifications if the value is nonzero
         double totalExtAmount = extAmts.Sum();
         // Nothing is set or added when all amounts total zero, so an empty fee leaves no zero
         // lines.
         if (!SysMath.IsZero(totalExtAmount))
         {
            RestrictPermitOrFeeAmountsToMax(extAmts, fee.Max, totalExtAmount);
            int numCovs = allCovs.Count;
            for (int i = 0; i < numCovs; ++i)
            {
               int covID = allCovs[i];
               if (baseAmts != null)
               {
                  info.SetBaseAmountByCoverage(covID, baseAmts[i]);
               }

               info.SetExtendedAmountByCoverage(covID, extAmts[i]);

               AddPermitOrFeeToTotal(info, fee.TaxAsType, covID, fee.ApplyAddons);
            }
         }
      }

      /// <summary>
      /// Restricts a permit or fee amount to the given max.
      /// </summary>
      /// <param name="info">Permit and fee info.</param>
      /// <param name="max">Maximum to use.</param>
      /// <param name="covID">Coverage ID to modify.</param>
      private static void RestrictPermitOrFeeAmountToMax(PermitOrFeeInfo info, double max, int covID)
      {
         // restrict the amount to max if necessary
         if (!SysMath.IsZeroOrNegative(max) && SysMath.CompareDoubles(info.GetExtendedAmountByCoverage(covID), max) > 0)
         {
            info.SetExtendedAmountByCoverage(covID, max);
         }
      }

      /// <summary>
      /// Restricts permit or fee amounts to the given max.
      /// </summary>
      /// <param name="extAmts">Amounts to modify.</param>
      /// <param name="max">Maximum to use.</param>
      /// <param name="totalExtAmount">The total of the extended amounts.</param>
      private static void RestrictPermitOrFeeAmountsToMax(
         double[] extAmts,
         double max,
         double totalExtAmount)
      {
         if (!SysMath.IsZeroOrNegative(max) && SysMath.CompareDoubles(totalExtAmount, max) > 0)
         {
            // Over the max, amounts are scaled in proportion, e.g. 60 and 40 with max 50 become 30
            // and 20.
            SysMath.ProportionallyAdjustTotal(extAmts, max, 2, true);
         }
      }

      /// <summary>
      /// Creates the permit or fee line item for a coverage and adds it to the totals.
      /// </summary>
      /// <param name="info">Info for base amounts.</param>
      /// <param name="taxAsType">Type of line item to create.</param>
      /// <param name="covID">Current coverage ID.</param>
      /// <param name="applyAddons">Whether addons apply.</param>
      private void AddPermitOrFeeToTotal(
         PermitOrFeeInfo info,
         PermitFeeTaxAsType taxAsType,
         int covID,
         bool applyAddons)
      {
         var amt = info.GetExtendedAmountByCoverage(covID);

         // Zero amounts make no fee line.
         if (SysMath.IsZero(amt))
         {
            return;
         }

         // do the permit or fee line item first.  this is important because the percent of item
         // permit and fees need to have the total permits and fees and addons taken into account in
         // their calculation.
         bool adjusted = false;
         int adjustment = 100;
         ICoverageDoc cov;
         EstData.Estimate.Get(covID, out cov);
         // Factored coverages pass their factor to the fee item; otherwise 100 with no adjustment.
         if (cov.ApplyFactor)
         {
            adjusted = true;
            adjustment = cov.Factor;
         }

         ITransferContainerWithItem trItemContainer = this.Settings.CreateNewTransferContainer();
         ITransferItemDoc trItem = trItemContainer.Item;
         trItem.MakePermitItem(amt, taxAsType, covID, applyAddons, adjusted, adjustment);

         // create an activity breakdown to hold the permit and fee line item
         ActivityBreakdown itemActBD = new ActivityBreakdown();
         itemActBD.FillFromTransferItem(_settings, trItemContainer);

         // add the item to the activity breakdown list
         PermitsAndFees.Add(itemActBD);

         // add to pricelist fee just the price list fees
         if (info.IsPriceListFee)
         {
            PriceListFees.Add(itemActBD);
         }

         // add the item to the specific source permit/fee actbd
         info.ExtendedAmountBD.Add(itemActBD);

         PolicyLimitExcessInfo.AddPermitOrFeesItem(trItem, itemActBD, info.IsPriceListFee);
      }

      /// <summary>
      /// Add the extended amount to the PriceListFee ActBD, and also to the appropriate source for
      /// the permit/fee type, so that way it can be broken out on the Loss Recap.
      /// </summary>
      /// <param name="fee">Price List fee.</param>
      private void AddPLFeeToTotal(IPLFeeDoc fee)
      {
         PermitOrFeeInfo info;
         // Price list fees are keyed at ID plus 1000 so they do not clash with permit and fee IDs
         // in the same list.
         if (!this.PermitAndFeeList.TryGetValue(fee.ID + 1000, out info))
         {
            info = new PermitOrFeeInfo(isPriceListFee: true);
            this.PermitAndFeeList.Add(fee.ID + 1000, info);
         }

         if (info != null)
         {
            switch (fee.CalculationType)
            {
               case PLFeeCalcType.PercentOfItems:
               case PLFeeCalcType.PercentOfCmps: // no need to treat labor differently in the accumulations, will be handled the same
                  this.CalculatePLFeeBasedOnPercent(fee, info);
                  break;

               case PLFeeCalcType.QtyOfItems:
               case PLFeeCalcType.QtyOfCmps:
               case PLFeeCalcType.QtyOfItemsFactor:
               case PLFeeCalcType.QtyOfCmpsFactor:
                  this.CalculatePLFeeBasedOnQty(fee, info);
                  break;

               default:
                  break;
            }
         }
      }

      /// <summary>
      /// calculates a permit or fee amount.
      /// </summary>
      /// <param name="fee">fee to process.</param>
      /// <param name="info">bucket to hold the new amount.</param>
      private void CalculatePLFeeBasedOnPercent(IPLFeeDoc fee, PermitOrFeeInfo info)
      {
         // calculate for all of the coverages that are not filtered
         var coverageIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
         int numCovs = coverageIDs.Count;
         double[] extAmts = new double[numCovs];
         for (int i = 0; i < numCovs; ++i)
         {
            int covID = coverageIDs[i];
            extAmts[i] = Calculate.RoundExtAmountsWithPercent(info.GetBaseAmountByCoverage(covID), fee.Amount);
         }

         this.SetPermitOrFeeInfo(fee, info, null, extAmts, coverageIDs);
      }

      /// <summary>
      /// calculates a permit or fee amount.
      /// </summary>
      /// <param name="fee">fee to process.</param>
      /// <param name="info">bucket to hold the new amount.</param>
      private void CalculatePLFeeBasedOnQty(IPLFeeDoc fee, PermitOrFeeInfo info)
      {
         // calculate for all of the coverages that are not filtered
         var coverageIDs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetCoverageIDs(true);
         int numCovs = coverageIDs.Count;
         double[] extAmts = new double[numCovs];

         for (int i = 0; i < numCovs; ++i)
         {
            if (fee.CalculationType == PLFeeCalcType.QtyOfItemsFactor || fee.CalculationType == PLFeeCalcType.QtyOfCmpsFactor)
            {
               double factoredQty = Calculate.CalculateFactoredQty(info.GetQtyByCoverage(coverageIDs[i]), fee.QtyFactor);
               if (fee.QtyRounding.HasValue)
               {
                  factoredQty = Calculate.RoundFactoredQty(factoredQty, fee.QtyRounding.Value);
               }

               extAmts[i] = Calculate.RoundExtAmounts(factoredQty, fee.Amount, true);
            }
            else
            {
               extAmts[i] = Calculate.RoundExtAmounts(info.GetQtyByCoverage(coverageIDs[i]), fee.Amount, false);
            }
         }

         // For quantity fees the extended amounts are also stored as the base amounts.
         this.SetPermitOrFeeInfo(fee, info, extAmts, extAmts, coverageIDs);
      }

      /// <summary>
      /// This method should be run after 'Accumulate' is run, and it goes through and recalculates
      /// the indivdually accumulated totals and inserts them into the corresponding instances in the
      /// report totals collections.
      /// </summary>
      public void AccumulateReportTotals()
      {
         // Report totals are rebuilt from Totals each time, so this may be called again after more
         // amounts are added.
         ReportTots.Empty(Totals);
         ReportTots.Accumulate();
      }

      /// <summary>
      /// Returns the index of the addin or an error code. DO NOT use the typical boolean comparison
      /// because error will be zero. Needed to access information that had already been calculated
      /// and fastest this way.
      /// </summary>
      /// <param name="extPrice">Extended price to use.</param>
      /// <param name="cValues">Comparison values.</param>
      /// <param name="idx">Index.</param>
      /// <returns>True if match found.</returns>
      private static bool GetAddonsIndex(ExtendedPriceData extPrice, ActBDCalcSumValues cValues, out int idx)
      {
         // A string addon number is resolved by category; otherwise it must box an int or the cast
         // throws.
         if (cValues.addonNum is string)
         {
            if (!extPrice.GetAddonNumFromCategory(cValues.addonNum.ToString(), out idx))
            {
               return false;
            }
         }
         else
         {
            idx = (int)cValues.addonNum;
         }

         return true;
      }

      /// <summary>
      /// retrieves the base for markups and overhead (first addon total / addon base 1)
      /// </summary>
      /// <param name="extPrice">extended price.</param>
      /// <param name="cValues">compare values.</param>
      /// <returns>base markup value.</returns>
      private static double GetAddonsBase1(ExtendedPriceData extPrice, ActBDCalcSumValues cValues)
      {
         if (cValues.addonNum == null)
         {
            return extPrice.GetAddonsBase1Total();
         }
         else
         {
            // only check on the index if cValues.addNum is not the default null value
            int idx;
            if (GetAddonsIndex(extPrice, cValues, out idx))
            {
               double retVal;
               if (extPrice.GetNthAddonBase1(idx, out retVal))
               {
                  return retVal;
               }
            }
         }

         return 0;
      }

      /// <summary>
      /// retrieves the markups and overhead (first addon total / addon 1).
      /// </summary>
      /// <param name="extPrice">extended price.</param>
      /// <param name="cValues">comparison values.</param>
      /// <returns>markup value.</returns>
      private static double GetAddons1(ExtendedPriceData extPrice, ActBDCalcSumValues cValues)
      {
         if (cValues.addonNum == null)
         {
            return extPrice.GetAddons1Total();
         }
         else
         {
            // only check on the index if cValues.addNum is not the default null value
            int idx;
            if (GetAddonsIndex(extPrice, cValues, out idx))
            {
               double retVal;
               if (extPrice.GetNthAddon1(idx, out retVal))
               {
                  return retVal;
               }
            }
         }

         return 0;
      }

      /// <summary>
      /// retrieves the base for profit (second addon total / addon base 2)
      /// </summary>
      /// <param name="extPrice">extended price.</param>
      /// <param name="cValues">compare values.</param>
      /// <returns>base markup value.</returns>
      private static double GetAddonsBase2(ExtendedPriceData extPrice, ActBDCalcSumValues cValues)
      {
         if (cValues.addonNum == null)
         {
            return extPrice.GetAddonsBase2Total();
         }
         else
         {
            // only check on the index if cValues.addNum is not the default null value
            int idx;
            if (GetAddonsIndex(extPrice, cValues, out idx))
            {
               double retVal;
               if (extPrice.GetNthAddonBase2(idx, out retVal))
               {
                  return retVal;
               }
            }
         }

         return 0;
      }

      /// <summary>
      /// retrieves the profit (second addon total / addon 2)
      /// </summary>
      /// <param name="extPrice">extended price.</param>
      /// <param name="cValues">comparison values.</param>
      /// <returns>profit value.</returns>
      private static double GetAddons2(ExtendedPriceData extPrice, ActBDCalcSumValues cValues)
      {
         if (cValues.addonNum == null)
         {
            return extPrice.GetAddons2Total();
         }
         else
         {
            // only check on the index if cValues.addNum is not the default null value
            int idx;
            if (GetAddonsIndex(extPrice, cValues, out idx))
            {
               double retVal;
               if (extPrice.GetNthAddon2(idx, out retVal))
               {
                  return retVal;
               }
            }
         }

         return 0;
      }

      /// <summary>
      /// retrieves different amounts from within the extended price class.
      /// </summary>
      /// <param name="extPrice">extended price to retrieve amount from.</param>
      /// <param name="cValues">ActBDCalcValues with conditions that tell what amount to retrieve.</param>
      /// <returns>desired amount requested.</returns>
      public static double GetExtPricePiece(ExtendedPriceData extPrice, ActBDCalcSumValues cValues)
      {
         switch (cValues.epType)
         {
            case ExtPriceType.FactoredSubtotal:
               return extPrice.FactoredBasePrice;

            case ExtPriceType.Subtotal:
               return extPrice.BasePrice;

            case ExtPriceType.Labor:
               return extPrice.Labor;

            case ExtPriceType.LabBase:
               return extPrice.LabBase;

            case ExtPriceType.LabMarkup:
               return extPrice.LabMarkup;

            case ExtPriceType.LabBurden:
               return extPrice.LabBurden;

            case ExtPriceType.LabNoBurden: // Lab Base + Lab Markup
               return extPrice.LabBase + extPrice.LabMarkup;

            case ExtPriceType.LabNoOverhead:
               return extPrice.LabBase + extPrice.LabBurden;

            case ExtPriceType.LabWithSoftCosts: // includes soft costs
               return extPrice.Labor + extPrice.SoftCosts;

            case ExtPriceType.Material:
               return extPrice.Material;

            case ExtPriceType.MatContSupply:
               return extPrice.MatCS;

            case ExtPriceType.MatNonContSupply:
               return extPrice.MatNCS;

            case ExtPriceType.Equipment:
               return extPrice.Equipment;

            case ExtPriceType.SoftCosts:
               return extPrice.SoftCosts;

            case ExtPriceType.MarketConditions:
               return extPrice.MarketConditions;

            case ExtPriceType.HomeownerAdjustments:
               return extPrice.HomeownerAdjustment;

            case ExtPriceType.HardCosts:
               return extPrice.BasePrice - extPrice.SoftCosts;

            case ExtPriceType.OverheadBase:
            case ExtPriceType.MarginBase:
            case ExtPriceType.MarkupBase:
               return GetAddonsBase1(extPrice, cValues);

            case ExtPriceType.Overhead:
            case ExtPriceType.Margin:
            case ExtPriceType.Markup:
               return GetAddons1(extPrice, cValues);

            case ExtPriceType.FactoredOverhead:
               return extPrice.GetFactoredAddons1Total();

            case ExtPriceType.ProfitBase:
               return GetAddonsBase2(extPrice, cValues);

            case ExtPriceType.Profit:
               return GetAddons2(extPrice, cValues);

            case ExtPriceType.FactoredProfit:
               return extPrice.GetFactoredAddons2Total();

            case ExtPriceType.Addons:
               return GetAddons1(extPrice, cValues) + GetAddons2(extPrice, cValues);

            case ExtPriceType.SubTotalWithAddons:
               return extPrice.BasePrice + GetAddons1(extPrice, cValues) + GetAddons2(extPrice, cValues);

            case ExtPriceType.Taxes:
               return GetExtPriceTaxPiece(extPrice, cValues);

            case ExtPriceType.TaxTotal:
               return extPrice.GetTax();

            case ExtPriceType.FactoredTotal:
               return extPrice.FactoredTotalPrice;

            case ExtPriceType.Total:
               return extPrice.TotalPrice;

            case ExtPriceType.MaterialWithTax:
               return extPrice.MaterialWithTax;

            case ExtPriceType.SubtotalWithTax:
               return extPrice.BasePrice + extPrice.GetTax(ExtendedPriceData.TaxType.TaxTotal);

            // Without tax numbers given, only the base price is returned.
            case ExtPriceType.SubtotalWithAddonsOnTaxTypeTax:
               if (cValues.AddonsOnTaxTypeTaxNums == null)
               {
                  return extPrice.BasePrice;
               }

               return extPrice.BasePrice + extPrice.GetTax(cValues.AddonsOnTaxTypeTaxNums, ExtendedPriceData.TaxType.TaxBeforeAddons);

            default:
               return 0;
         }
      }

      /// <summary>
      /// retrieves different tax amounts from within the extended price class.
      /// </summary>
      /// <param name="extPrice">extended price to retrieve amount from.</param>
      /// <param name="cValues">ActBDCalcValues with conditions that tell what amount to retrieve.</param>
      /// <returns>desired amount requested.</returns>
      public static double GetExtPriceTaxPiece(ExtendedPriceData extPrice, ActBDCalcSumValues cValues)
      {
         switch (cValues.eptType)
         {
            case ExtPriceTaxType.SubtotalBase: // tax on subtotal
               return extPrice.GetTaxBase(ExtendedPriceData.TaxType.TaxBeforeAddons, cValues.taxNum);

            case ExtPriceTaxType.Subtotal: // tax on subtotal
               return extPrice.GetTax(ExtendedPriceData.TaxType.TaxBeforeAddons, cValues.taxNum);

            case ExtPriceTaxType.AddonsBase: // tax on addons
               return extPrice.GetTaxBase(ExtendedPriceData.TaxType.TaxOnAddons, cValues.taxNum);

            case ExtPriceTaxType.Addons: // tax on addons
               return extPrice.GetTax(ExtendedPriceData.TaxType.TaxOnAddons, cValues.taxNum);

            case ExtPriceTaxType.TotalBase: // tax on subtotal + addons
               return extPrice.GetTaxBase(ExtendedPriceData.TaxType.TaxTotal, cValues.taxNum);

            case ExtPriceTaxType.Total: // tax on subtotal + addons
               return extPrice.GetTax(ExtendedPriceData.TaxType.TaxTotal, cValues.taxNum);

            case ExtPriceTaxType.FactoredTotal:
               return extPrice.GetFactoredTax(cValues.taxNum);

            case ExtPriceTaxType.ContSupply:
               return extPrice.GetTax(ExtendedPriceData.TaxType.TaxBeforeAddonsMatCS, cValues.taxNum);

            case ExtPriceTaxType.NonContSupply:
               return extPrice.GetTax(ExtendedPriceData.TaxType.TaxBeforeAddonsMatNCS, cValues.taxNum);

            case ExtPriceTaxType.ContSupplyBase:
               return extPrice.GetTaxBase(ExtendedPriceData.TaxType.TaxBeforeAddonsMatCS, cValues.taxNum);

            case ExtPriceTaxType.NonContSupplyBase:
               return extPrice.GetTaxBase(ExtendedPriceData.TaxType.TaxBeforeAddonsMatNCS, cValues.taxNum);

            case ExtPriceTaxType.Material:
               return extPrice.GetTax(ExtendedPriceData.TaxType.TaxMaterialTotal, cValues.taxNum);

            default:
               return 0;
         }
      }

      /// <summary>
      /// reset everything.
      /// </summary>
      private void Reset()
      {
         ResetExceptReductions();
         _bscReductions = null;
         _deductibleReductions = null;
         _limitReductions = null;
         _uniqueStructuralItems = new SysSortedList<string>();
         _filterHasExcludedItems = false;
         _itemHasEscapedFilter = false;
         LossRecapHasBeenUpdated = false;
      }

      /// <summary>
      /// reset the accumulators except for the reductions.
      /// </summary>
      private void ResetExceptReductions()
      {
         GroupList = new GroupList();
         CategoryList = new CategoryList();
         MILCategoryList = new CategoryList();
         PhaseList = new PhaseList();
         SummaryItemList = new SummaryItemList();
         this.ComponentList = new ComponentList();
         // Fake credit BSCs are rebuilt on every pass.
         FakeCreditBscList = new Dictionary<int, ComponentInfo>();        // reset for fake credit bscs.  They will get re-calculated with each accumulation recalculation
         PermitAndFeeList = new PermitAndFeeList(EstData.Estimate);
         _personDays = new PersonDays();
         Totals = new ActivityBreakdown();
         BSC = new ActivityBreakdown();
         BSCList = new BSCActBDList();
         PermitsAndFees = new ActivityBreakdown();
         PriceListFees = new ActivityBreakdown();
         this.ReportTots = new ReportTotals(this, Totals);
         ItemDistributedAmounts = new ItemDistributedAmounts(EstData);
         ItemAgeGroups = new ItemAgeGroupCollection();
         ReplacedItemGroupings = new GroupingReplacedItemSummaryCollection();
         GroupingCoverageSublimitItemGroups = new GroupingCoverageSublimitItemCollection();
         NonComponentRetailLabor = new NonPwiAndPwiAmts();
         NonComponentHomeownerLabor = new NonPwiAndPwiAmts();
         NonComponentMaterial = new NonPwiAndPwiAmts();
         NonComponentEquipment = new NonPwiAndPwiAmts();
         CorrosionMitigationCleaningItemTotal = 0;
         TotalLineItems = 0;
         // Clearing this makes the next read build a new PolicyLimitExcess, so the second pass
         // does not carry amounts from the first.
         _policyLimitExcess = null;
         SublimitUsedByItem = false;
         OrigItemReplacedByMultUpgrdItems = new Dictionary<int, SingleOrigToMultUpgradeInfo>();
         _upgradeItemsLessThanOrigItem = new HashSet<int>();
         CoverageItemsWithAge = new BreakdownByIdDoubleVal();
         AnyMiscItems = false;
      }

      #region Report Total Loads

      /// <summary>
      /// Loads ReportTotals into an IRTDoc for form filling.
      /// </summary>
      /// <param name="rtDoc">Object to load into.</param>
      public void LoadRTTotals(IReportTotalsDoc rtDoc)
      {
         ReportTotals reportTots = this.ReportTots;

         #region RCV

         rtDoc.RCV = reportTots.RCVWithPFAndAddonsTotal;
         #endregion RCV

         #region permit

         rtDoc.Permit.Amount = reportTots.PermitAndFeesTotal;

         #endregion permit

         #region BSC

         rtDoc.BSCs.Total = reportTots.BSCTotal;

         #endregion BSC

         #region addons

         ActBDCalcSumValues sumValues = new ActBDCalcSumValues();
         sumValues.vType = ValueType.RCV;
         sumValues.epType = ExtPriceType.Overhead;
         rtDoc.Addon1.Total = SysMath.Round(Totals.CalculateSum(sumValues), 2);
         rtDoc.Addon1.OnPermit = SysMath.Round(reportTots.Addons1PermitAndFeesAmountTotal, 2);
         rtDoc.Addon1.OnBSC = SysMath.Round(reportTots.Addons1BSCAmountTotal, 2);

         sumValues.epType = ExtPriceType.Profit;
         rtDoc.Addon2.Total = SysMath.Round(Totals.CalculateSum(sumValues), 2);
         rtDoc.Addon2.OnPermit = SysMath.Round(reportTots.Addons2PermitAndFeesAmountTotal, 2);
         rtDoc.Addon2.OnBSC = SysMath.Round(reportTots.Addons2BSCAmountTotal, 2);

         #endregion addons

         #region sales tax

         rtDoc.SalesTax.Total = SysMath.Round(reportTots.SalesTaxAmountTotal, 2);
         sumValues.epType = ExtPriceType.Taxes;
         sumValues.eptType = ExtPriceTaxType.Overhead;
         rtDoc.SalesTax.OnAddon1 = SysMath.Round(Totals.CalculateSum(sumValues), 2);
         sumValues.eptType = ExtPriceTaxType.Profit;
         rtDoc.SalesTax.OnAddon2 = SysMath.Round(Totals.CalculateSum(sumValues), 2);

         #endregion sales tax
      }

      /// <summary>
      /// Loads CategoryList into an IRTDoc for form filling.
      /// </summary>
      /// <param name="rtDoc">Object to load into dpackagedoc.</param>
      public void LoadRTCategories(IReportTotalsDoc rtDoc)
      {
         ActBDCalcSumValues sumValues = new ActBDCalcSumValues();
         CategoryList categoryList = this.CategoryList;
         int length = categoryList.Count;

         for (int i = 0; i < length; ++i)
         {
            CategoryInfo catInfo = categoryList.Values[i];
            IRTCategoryDoc catDoc = rtDoc.Details.Categories.CreateItem();

            // language ID and amounts.
            catDoc.Code = catInfo.CatCode;

            // The indexer is expected to hold every code in CategoryList, since both come from the
            // same accumulation.
            ReportTotalsInstance rtInstance = this.ReportTots.CategoryTotals[catDoc.Code];
            catDoc.Addon1 = rtInstance.Addons1;
            catDoc.Addon2 = rtInstance.Addons2;

            sumValues.vType = ValueType.RCV;
            sumValues.epType = ExtPriceType.LabBase;
            catDoc.LaborBaseWage = catInfo.CatTotals.CalculateSum(sumValues);

            sumValues.epType = ExtPriceType.LabBurden;
            catDoc.LaborBurden = catInfo.CatTotals.CalculateSum(sumValues);

            sumValues.epType = ExtPriceType.LabMarkup;
            catDoc.LaborMarkup = catInfo.CatTotals.CalculateSum(sumValues);

            sumValues.epType = ExtPriceType.Material;
            catDoc.Material = catInfo.CatTotals.CalculateSum(sumValues);

            sumValues.epType = ExtPriceType.Equipment;
            catDoc.Equipment = catInfo.CatTotals.CalculateSum(sumValues);

            sumValues.epType = ExtPriceType.MarketConditions;
            catDoc.MarketConditions = catInfo.CatTotals.CalculateSum(sumValues);

            catDoc.LaborHours = SysMath.Round(catInfo.LaborHours, 2);

            rtDoc.Details.Categories.Items.Add(catDoc);
         }
      }

      /// <summary>
      /// Adds lines to a message string for editing amounts / and returns all of the locations in
      /// the list.
      /// </summary>
      /// <param name="itemIDs">CollectionBasic of linitem id's to process.</param>
      /// <param name="cValues">CompareValues to use for getting ext price piece.</param>
      /// <param name="msg">Message string to edit.</param>
      /// <returns>List of linenumbers.</returns>
      private IReadOnlySet<int> AddLinesToMsg(IReadOnlySet<int> itemIDs, ActBDCalcSumValues cValues, ref StringBuilder msg)
      {
         ActivityBreakdown actBDMsg = new ActivityBreakdown();
         List<int> origLocations = new List<int>();
         foreach (int itemID in itemIDs)
         {
            // clean up for next round
            ITransferContainerWithItem trMsg = EstData.CreateNewTransferContainerWithItem();
            ITransferItemDoc trItem = trMsg.Item;
            ErrorStatus terr = trItem.GetFromLinObj(trMsg.Container, this.EstData.GetGeneralDataProvider().GetTranslator(), this.EstData.Estimate, itemID, null, ItemFlags.LinFill);
            if (terr == ErrorStatus.Success)
            {
               origLocations.Add(trItem.LineNumber);
               actBDMsg.FillFromTransferItem(this.Settings, trMsg);

               var translator = this.EstData.GetGeneralDataProvider().GetTranslator();
               object[] messageFormatInputs =
               {
                  trItem.LineNumber,
                  translator.CatCodeToDisplay(trItem.Cat, this.EstData.Estimate.EmbeddedPL.NonEnglishBased),
                  translator.SelCodeToDisplay(trItem.Cat, trItem.Sel, this.EstData.Estimate.EmbeddedPL.NonEnglishBased),
                  translator.ActCodeToDisplay(trItem.Act),
                  SysMath.Round(actBDMsg.CalculateSum(cValues), 2)
               };

               msg.AppendLine(string.Format("\t{0}.  {1} {2} ({3}) {4:C}", messageFormatInputs));
            }
         }

         return new ReadOnlySet<int>(origLocations);
      }

      #endregion Report Total Loads

      #region Misc

      /// <summary>
      /// For debug use only.  adds lines of report values to a message to display for analysis.
      /// </summary>
      /// <returns>Report amounts.</returns>
      public string DumpValues()
      {
         string msg = "";
         msg += "Report Values:\n---------------------------------------------\n";
         msg += this.ReportTots.DumpValues();

         return msg;
      }

      #endregion Misc

      /// <summary>
      /// Determines whether upgrade items exist whose amounts were less than the items they replace,
      /// and builds a message describing them.
      /// </summary>
      /// <returns>True if any were found.</returns>
      public bool UpgradeItemsLessThanOriginalItemsExist(out StringBuilder info, out ISet<int> returnUpgradeIdRefList)
      {
         // A copy is iterated so entries can be removed without touching the recorded set.
         var upgradeRefList = new HashSet<int>(_upgradeItemsLessThanOrigItem);
         if (upgradeRefList.Count == 0)
         {
            info = null;
            returnUpgradeIdRefList = null;
            return false;
         }

         returnUpgradeIdRefList = new HashSet<int>(upgradeRefList);
         int count = 0;
         info = new StringBuilder();
         for (int i = 0; i < upgradeRefList.Count; ++i)
         {
            int upItemID = upgradeRefList.ElementAt(i);
            ITransferContainerWithItem trMsg = EstData.CreateNewTransferContainerWithItem();
            ITransferItemDoc trItem = trMsg.Item;

            // the original amounts are not relevant for this message, and this should only get the
            // orig linenumber be the actual upgrade linenumber
            ErrorStatus terr = trItem.GetFromLinObj(trMsg.Container, this.EstData.GetGeneralDataProvider().GetTranslator(), this.EstData.Estimate, upItemID, null, ItemFlags.LinFill);
            if (terr == ErrorStatus.Success)
            {
               IReadOnlySet<int> upgradeLocations = new ReadOnlySet<int>(new[] { upItemID });
               var origLocations = trItem.Replaces;
               if (origLocations.Count == 1)
               {
                  // retrieve all upgrade items o a multiple upgrade case and add them to the list,
                  // because it is an upgrade line item of one item was not a factor, but the combined
                  // upgrade items RTU amounts
                  IReadOnlySet<int> replacedBys;
                  ItemReplacedByType replacedByType;
                  if (EstData.GetReplacedBy(origLocations.FirstOrDefault(), out replacedBys, out replacedByType)
                     && replacedBys != null && replacedBys.Count > 1)
                  {
                     // For an original replaced by several upgrades, one message covers them all
                     // and the other upgrade IDs are dropped from the list.
                     upgradeLocations = replacedBys;
                     foreach (var tmpUpItemID in upgradeLocations)
                     {
                        if (tmpUpItemID != upItemID)
                        {
                           upgradeRefList.Remove(tmpUpItemID);
                        }
                     }
                  }
               }

               if (count > 0)
               {
                  info.AppendLine(); // blank line between messages
               }

               // The headline is inserted here after the item lines are written, since it needs
               // their line numbers.
               int insertMaskLoc = info.Length;

               info.AppendLine();
               ActBDCalcSumValues sumValues = new ActBDCalcSumValues();
               sumValues.vType = ValueType.RCV;
               sumValues.epType = ExtPriceType.Total;
               sumValues.eptType = ExtPriceTaxType.Total;
               var groupID = trItem.RefGrpID;
               var upgradeIDs = AddLinesToMsg(upgradeLocations, sumValues, ref info);
               var origIDs = AddLinesToMsg(new ReadOnlySet<int>(origLocations), sumValues, ref info);
               var sub0Case = upgradeIDs.Count == 1;
               var origCase = origIDs.Count == 1;
               var subroomDescription = this.LaborMinimumVirtualizor.GetSubroom0Desc(groupID);
               object[] messageFormatInputs =
               {
                  ++count,
                  upgradeIDs,
                  origIDs,
                  this.EstData.GetGeneralDataProvider().GetTranslator().GrpDescToDisplay(subroomDescription)
               };

               if (sub0Case && origCase)
               {
                  info.Insert(insertMaskLoc, RS.UPGRADE_LT_ORIG_SINGLE_SINGLE(messageFormatInputs[0], messageFormatInputs[1], messageFormatInputs[2], messageFormatInputs[3]));
               }
               else if (sub0Case)
               {
                  info.Insert(insertMaskLoc, RS.UPGRADE_LT_ORIG_SINGLE_MULT(messageFormatInputs[0], messageFormatInputs[1], messageFormatInputs[2], messageFormatInputs[3]));
               }
               else
               {
                  info.Insert(insertMaskLoc, RS.UPGRADE_LT_ORIG_MULT_SINGLE(messageFormatInputs[0], messageFormatInputs[1], messageFormatInputs[2], messageFormatInputs[3]));
               }
            }
         }

         return info.Length > 0;
      }

      /// <summary>
      /// gets the activity breakdown for the labor minimums
      /// </summary>
      /// <returns></returns>
      public ActivityBreakdown GetLaborMinimums()
      {
         GroupInfo grpInfo;
         if (!this.GroupList.TryGetValue(this.LaborMinimumVirtualizor.LaborMinimumGroupId, out grpInfo))
         {
            return null;
         }

         return grpInfo.RoomTotals.RoomTotals;
      }

      public void UpdateLossRecap(bool resetReportTotals = true)
      {
         var coverages = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages;
         var autoUpdateLossRecap = this.EstData.Estimate.ClaimInfo.AutoUpdateLossRecap;
         // With manual loss recap, the stored values are pushed into the report totals before
         // reading them back.
         if (!autoUpdateLossRecap)
         {
            this.SetManualAdjustments();
         }

         foreach (var coverageDoc in coverages.Items)
         {
            var lossRecapData = coverageDoc.LossRecapData;
            var reportTotals = this.ReportTots;
            var coverageId = coverageDoc.ID;
            if (autoUpdateLossRecap)
            {
               lossRecapData.SetRounded_RCL(reportTotals.GetRCVWithPFAndAddonsNoPwiByCov(coverageId));

               // Betterment Losses are calculated by taking the noncoverable losses (depreciation)
               // and adding the recoverable losses (related depreciation)
               // We must ensure all betterment depreciation is obtained from the Loss Recap fields
               // intead of calculating it here as part of the ACV and RCV losses
               lossRecapData.SetRounded_BettermentDepr(
                  (reportTotals.GetNonRecoverableDeprecWithAddonsByCov(coverageId) + reportTotals.GetRecoverableDeprecWithAddonsByCov(coverageId)));

               lossRecapData.SetRounded_NonRecDeprec(reportTotals.GetNonRecoverableDeprecWithAddonsByCov(coverageId));
               lossRecapData.SetRounded_DeductApplied(reportTotals.GetDeductACVAdjustedByCov(coverageId));
            }

            lossRecapData.SetRounded_ACVLoss(reportTotals.GetACVWithPFAndAddonsNoPwiByCov(coverageId));

            lossRecapData.SetRounded_DirectReplacement(reportTotals.GetRCVReplServByCov(coverageId));

            // Adding in - amounts on main loss recap prior payments input
            lossRecapData.SetRounded_PriorPayments(reportTotals.GetAdvancePaymentsByCov(coverageId));

            // Coinsurance is set without the rounding used on the other fields.
            lossRecapData.Coinsurance = reportTotals.GetCoinsuranceACVByCov(coverageId);

            // when a coverage applies to ACV, the amount over limits is taken from the ACV amounts,
            // otherwise from the full replacement cost
            lossRecapData.SetRounded_OverLimits(coverages.GetApplyTo(coverageDoc) == CovApplyTo.ACV
               ? reportTotals.GetAmountOverLimitsACVByCov(coverageId)
               : reportTotals.GetAmountOverLimitsFullRCByCov(coverageId));

            lossRecapData.SetRounded_Salvage(reportTotals.GetSalvageInsuredByCov(coverageId));
            lossRecapData.SetRounded_ACVClaim(reportTotals.GetNetClaimACVByCov(coverageId));
            lossRecapData.SetRounded_RCVClaim(reportTotals.GetNetClaimWithRecoverableByCov(coverageId));

            lossRecapData.SetRounded_PotentialSupp(Calculate.PotentialSuppClaim(lossRecapData.GetRounded_ACVClaim(), lossRecapData.GetRounded_RCVClaim()));
         }

         // After the manual values are written back, overrides are cleared and report totals
         // rebuilt from the accumulated amounts.
         if (resetReportTotals && !autoUpdateLossRecap)
         {
            this.ReportTots.ManualAdjustments.ResetAll();
            this.AccumulateReportTotals();
         }

         this.LossRecapHasBeenUpdated = true;
      }

      public void SetManualAdjustments()
      {
         if (this.EstData.Estimate.ClaimInfo.AutoUpdateLossRecap)
         {
            return;
         }

         var manualAdjustments = this.ReportTots.ManualAdjustments;
         var coverages = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages;
         foreach (var coverageDoc in coverages.Items)
         {
            var covID = coverageDoc.ID;
            var lossRecDoc = coverageDoc.LossRecapData;
            manualAdjustments.SetRCVWithPFAndAddonsNoPwi(covID, lossRecDoc.GetRounded_RCL());
            manualAdjustments.SetNonRecDeprecWithAddons(covID, lossRecDoc.GetRounded_NonRecDeprec());
            manualAdjustments.SetRecDeprecWithAddons(covID, lossRecDoc.GetRecoverableDepreciation());
            manualAdjustments.SetDeductAdjusted(covID, lossRecDoc.GetRounded_DeductApplied());
            // Tells report totals to compute over-limit amounts from the manual figures.
            manualAdjustments.ReportTotalWillSetAmtOverLimits = true;
         }

         if (coverages.Items != null && coverages.Items.Any())
         {
            this.AccumulateReportTotals();
         }
      }
   }
}
