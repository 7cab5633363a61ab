using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Core.Data.Estimation;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ClaimDoc;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        private bool _readOnly = false;

        /// <summary>
        /// Gets the IDB translator
        /// </summary>
        public Ixrerio.Interface.ITables.Translator Translator
        {
            get { return Xm8State.Translator; }
        }

        // Named by Ixrerio.Busi's Factoring and the shared item-entry operations (180, 281): whether the coverage is
        // the dwelling (structural) or the other-structures coverage; false when there is none.
        public static bool CoverageIsDwellingOrOtherStructures(CoverageDoc coverage)
        {
            return coverage != null && (coverage.Type == CovBaseType.Structural || coverage.Type == CovBaseType.OtherStructures);
        }

        #region Estimate-wide changes

        public void RepriceItemsFromComponent(int cmpID)
        {
            // pull in the current default unit price decimal place value
            int unitPriceDecPlaces = QuickLookup.UnitPriceDecPlaces;

            // get the sum/items and acts using this component from the estimate
            List<SumIDAndAct> sumIDsAndActs = GetSumsActsUsingCmp(cmpID);

            // loop through, reprice from the component, and update the encompassing docs
            for (int i = 0, cnt = sumIDsAndActs.Count; i < cnt; ++i)
            {
                SumIDAndAct currentSumAndAct = sumIDsAndActs[i];

                SumItemDoc sumItemDoc;
                SumActivityDoc actDoc;

                // retrieve the docs and make sure we got them
                if (Get(currentSumAndAct.SumID, out sumItemDoc) && sumItemDoc.SumActivities.Get(currentSumAndAct.Act, out actDoc))
                {
                    // get a transfer item from the sum, and then reprice
                    TransferItemDoc transferItem = TransferItemDoc.Create();
                    transferItem.GetFromSum(this, sumItemDoc, currentSumAndAct.Act);
                    transferItem.RepriceFromComponents(unitPriceDecPlaces);

                    // now update the EstData collection doc so CalLElement recalc will be accurate
                    transferItem.RecomputeLabBurForProjItem(this);

                    TransferItemActivityDoc transferAct = transferItem.FindActivity(currentSumAndAct.Act);
                    
                    if (transferAct != null)
                    {
                        // take the results and set them into the quantities on the doc
                        actDoc.LabBase = transferAct.LabBase;
                        actDoc.LabMarkup = transferAct.LabMarkup;
                        actDoc.LabBurden = transferAct.LabBurden;
                        actDoc.MatCS = transferAct.MatCS;
                        actDoc.MatNCS = transferAct.MatNCS;
                        actDoc.Equ = transferAct.Equipment;
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the PL code to use for pricing where the price list doesn't specify a price
        /// </summary>
        public string ChkPntPLCode
        {
            get { return Prm.CheckPointPriceList; }
            set { Prm.CheckPointPriceList = value; }
        }

        // Written from Shared's PriceListModel: the price list and checkpoint price list as key objects (by code,
        // any culture: the price list table holds one list per code); setting one stores its code.
        public PriceListKeyObject PLKeyObj
        {
            get { return new PriceListKeyObject(PLCode, null, Xm8State); }
            set { Prm.PriceList = value.GetName() ?? string.Empty; }
        }

        public PriceListKeyObject ChkPntPLKeyObj
        {
            get { return new PriceListKeyObject(ChkPntPLCode, null, Xm8State); }
            set { ChkPntPLCode = value.GetName() ?? string.Empty; }
        }

        public void ChangeItemsToMatchDep(bool recoverable)
        {
            // loop through all items
            ItemDoc itemDoc;
            if (GetFirstItemForSum(0, out itemDoc))
            {
                do
                {
                    //get summary ref doc and update
                    ItemSummaryRefDoc sumRefDoc;
                    if (itemDoc.GetSummaryRef(out sumRefDoc) && sumRefDoc.Recoverable != recoverable)
                    {
                        sumRefDoc.Recoverable = recoverable;
                        SumItemDoc sumDoc;
                        Get(sumRefDoc.SumRef, out sumDoc);
                        AddDepModificationToSumItemHistory(sumDoc);
                    }
                } while (GetNextItemForSum(0, itemDoc, out itemDoc));
            }
            if (this.UIExchange != null)
            {
                UIExchange.EDCommRefreshLineItems();
            }
        }

        public void ChangeItemsToMatchDepBy(DeprecType depBy)
        {
            // loop through all items
            ItemDoc itemDoc;
            if (GetFirstItemForSum(0, out itemDoc))
            {
                do
                {
                    //get summary ref doc and update
                    ItemSummaryRefDoc sumRefDoc;
                    if (itemDoc.GetSummaryRef(out sumRefDoc) && sumRefDoc.DepreciationType != depBy)
                    {
                        sumRefDoc.DepreciationType = depBy;
                        sumRefDoc.Depreciation = 0;
                        SumItemDoc sumDoc;
                        Get(sumRefDoc.SumRef, out sumDoc);
                        AddDepModificationToSumItemHistory(sumDoc);
                    }
                } while (GetNextItemForSum(0, itemDoc, out itemDoc));
            }
            if (this.UIExchange != null)
            {
                UIExchange.EDCommRefreshLineItems();
            }
        }

        public void AddDepModificationToSumItemHistory(SumItemDoc sumItem)
        {
            string currUserId = Xm8State.UserRecord == null ? string.Empty : Xm8State.UserRecord.UserDoc.UserID;

            sumItem.History.Add(new ModificationDoc()
                                     {
                                         ModificationType = ModificationDoc.ModificationTypeEnum.depreciation,
                                         User = currUserId,
                                         SessionNum = SessionStats.Count-1 //most recent is the current
                                     });
        }

        public void ChangeItemsToMatchDefaultJobType(int jobType)
        {
            // loop through all sum/items
            SumItemsDoc sumItems = SumItems;
            int cnt = sumItems.Count;
            int[] sumItemIDs = new int[cnt];

            //create a queue for the sumItems
            for (int i = 0; i < cnt; i += 1)
            {
                sumItemIDs[i] = sumItems[i].ID;
            }

            //cycle through the queue
            for (int i = 0; i < cnt; i += 1)
            {
                TransferItemDoc transferItem = TransferItemDoc.Create();

                //get the transfer item based on the ID inside the queue
                transferItem.GetFromSum(this, sumItemIDs[i]);
                transferItem.TaxJobType = jobType;

                
                    SUM_Modification(transferItem, sumItemIDs[i], true);
                
            }


            //Regenerate quicklook, and refresh grids
            this.GenerateQuickLookup();
            if (this.UIExchange != null)
            {
                this.UIExchange.EDCommRefreshAll();
            }
        }

        public void ChangeItemsToMatchRepairedBy(RepairedBy repairedBy, bool checkSummary = true)
        {
            bool byHomeowner = (repairedBy == RepairedBy.Homeowner);
            //loop through all sum/items
            SumItemsDoc sumItems = SumItems;
            int cnt = sumItems.Count;
            int[] sumItemIDs = new int[cnt];

            //create a queue for the sumItems
            for (int i = 0; i < cnt; i += 1)
            {
                sumItemIDs[i] = sumItems[i].ID;
            }

            //cycle through the queue
            for (int i = 0; i < cnt; i += 1)
            {
                TransferItemDoc transferItem = TransferItemDoc.Create();

                //get the transfer item based on the ID inside the queue
                transferItem.GetFromSum(this, sumItemIDs[i]);

                transferItem.SetRepairedByHomeowner(this.Xm8State, this, byHomeowner, true);

                SUM_Modification(transferItem, sumItemIDs[i], checkSummary: checkSummary);
            }

            //Regenerate quicklook, and refresh grids
            this.GenerateQuickLookup();

            if (this.UIExchange != null)
            {
                this.UIExchange.EDCommRefreshAll();
            }

            this.WhenLastChanged = DateTime.Now;
        }

        public void ChangeSingleItemToMatchRepairedBy(string category, string code, RepairedBy repairedBy)
        {
            bool byHomeowner = (repairedBy == RepairedBy.Homeowner);

            //loop through all sum/items
            SumItemsDoc sumItems = SumItems;
            int cnt = sumItems.Count;
            int[] sumItemIDs = new int[cnt];

            //create a queue for the sumItems
            for (int i = 0; i < cnt; i += 1)
            {
                sumItemIDs[i] = sumItems[i].ID;
            }

            //cycle through the queue
            for (int i = 0; i < cnt; i += 1)
            {
                TransferItemDoc transferItem = TransferItemDoc.Create();

                //get the transfer item based on the ID inside the queue
                transferItem.GetFromSum(this, sumItemIDs[i]);

                if (string.Compare(transferItem.Cat, category) == 0 && string.Compare(transferItem.Code, code) == 0)
                {
                    transferItem.SetRepairedByHomeowner(this.Xm8State, this, byHomeowner, true);
                }

                SUM_Modification(transferItem, sumItemIDs[i], true);
            }


            //Regenerate quicklook, and refresh grids
            this.GenerateQuickLookup();
            if (this.UIExchange != null)
            {
                this.UIExchange.EDCommRefreshAll();
            }
            this.WhenLastChanged = DateTime.Now;
        }
        #endregion//Estimate-wide quantity changes


        /// <summary>
        /// Return weather the obj. is readonly
        /// </summary>
        /// <returns></returns>
        public bool IsReadOnly()
        {
            return _readOnly;
        }

        public bool IsComplete()
        {
            return Info.Status == ProjectStatus.Completed;
        }

        public bool IsCompleteStatus()
        {
            return Info.Status == ProjectStatus.Completed || Info.Status == ProjectStatus.AgreementRec;
        }

        /// <summary>
        /// Set the object to readOnly state
        /// </summary>
        /// <param name="readOnly"></param>
        /// <returns></returns>
        public void SetReadOnly(bool readOnly)
        {
            _readOnly = readOnly;
        }

        /// <summary>
        /// Determines from the Estimate Status and the object _readOnly flag
        /// if the estimate is in a readonly state. (also includes the progressLock and sentToAltaBex flags)
        /// NOTE: This overload can be used when the estimate docs are not available by passing in the current explicitly.
        /// </summary>
        /// <returns>bool</returns>
        public static bool IsReadOnlyStatus(ProjectStatus estStatus, bool progressLock, bool sentToAltaBex)
        {
            if (estStatus == ProjectStatus.Completed ||  // Read only if completed
                estStatus == ProjectStatus.Finalized ||  // Read ONLY if Finalized
                estStatus == ProjectStatus.AgreementRec   || // Read only if AgreementRec
                estStatus == ProjectStatus.MergeSourceInReview ||
                estStatus == ProjectStatus.MergeTarget ||
                estStatus == ProjectStatus.XactTouchPaymentApproved || // Bug 29768 - Payment Approved is politically ReadOnly
                estStatus == ProjectStatus.AgreementSent || // Bug 29768 - Approved is politically ReadOnly
                estStatus == ProjectStatus.XactTouchPaymentDenied ||  // Bug 29768 - Payment Denied is politically ReadOnly
                progressLock ||
                sentToAltaBex)
                return true;
            return false;
        }

        /// <summary>
        /// This method looks and the ReadOnly flag of the estimate and the status of
        /// the estimate to determine if the estimate is in a readonly state.
        /// </summary>
        /// <returns>bool</returns>
        public bool IsReadOnlyStatus()
        {
            return IsReadOnly() || IsReadOnlyStatus(Info.Status, Info.ProgressLock, Info.SentToAltaBex);
        }

        /// <summary>
        /// Are the margin/markup/addOn1/addOn2 fields for the estimate, pms and all cats all zero?
        /// </summary>
        /// <returns></returns>
        public bool IsAddonsAllZero()
        {
            if (Xm8State.IsAvailable(AvailableEnum.CategoryLevelAddOns))
            {
                if (!SysMath.IsZero(Prm.Margin) || !SysMath.IsZero(Prm.Markup))
                    return false;
                foreach (CategoryAddonDoc addon in Prm.CategoryAddons)
                {
                    if (!SysMath.IsZero(addon.Addon1) || !SysMath.IsZero(addon.Addon2))
                        return false;
                }
                return true;
            }
            return SysMath.IsZero(Prm.Overhead) && SysMath.IsZero(Prm.Profit);
        }

        public LCMChoice GetEffectiveLaborCostModel()
        {
            LCMChoice lcm = Prm.LaborCostModel;
            if (lcm == LCMChoice.Historical && !Xm8State.IsAvailable(AvailableEnum.HistoricalLaborCostModelFromProfile))
                lcm = LCMChoice.Standard;

            return lcm;
        }

        #region Coverage Loss and Policy Limit


        /// <summary>
        /// Adds the default coverages (and a couple of coverages based on the profile info, if they don't yet exist in the doc).
        /// Sets the ApplyLimits flag from the profile into the doc (always - it seems to be persisted well).
        /// </summary>
        /// <param name="estDoc">The estimate doc. CANNOT be null.</param>
        /// <param name="claimNum">The claim number. Can be null.</param>
        /// <param name="xm8State">The ixrerio state. CANNOT be null.</param>
        /// <param name="onComplete">On complete action</param>
        public static void AddDefaultCoverageLossAsync(
            [NotNull] EstimateDoc estDoc, string claimNum, [NotNull] IXm8State xm8State, Action onComplete)
        {
            CovLossInfoDoc covLoss = estDoc.Adm.CoverageLossInfo;
            if (claimNum != null)
            {
                // Bug 41318 [Feature] We need to store this transperently without messing up the pattern used
                //           in other places where the full 13 chars are used.
                if (xm8State.IsAvailable(AvailableEnum.ClaimCityThirteenChar) && claimNum.Length > 11)
                {
                    var tempClaimNum = claimNum.Substring(0, 11); // NOTE: Truncating here...
                    covLoss.Claim = tempClaimNum;
                }
                else
                {
                    covLoss.Claim = claimNum;
                }
            }
            if (covLoss.Coverages.Count == 0)
            {
                AddDefaultCovsAsync(estDoc, xm8State, () =>
                    {
                        covLoss.Coverages.ApplyLimits = xm8State.ProfileLastUsed.ApplyLimits;
                        if (onComplete != null)
                        {
                            onComplete();
                        }
                    });
            }
            else
            {
                covLoss.Coverages.ApplyLimits = xm8State.ProfileLastUsed.ApplyLimits;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        /// <summary>
        /// Adds the default coverages (and a couple of coverages based on the profile info, if they don't yet exist in the doc).
        /// Sets the ApplyLimits flag from the profile into the doc (always - it seems to be persisted well).
        /// </summary>
        /// <param name="estDoc">The estimate doc. CANNOT be null.</param>
        /// <param name="claimNum">The claim number. Can be null.</param>
        /// <param name="xm8State">The ixrerio state. CANNOT be null.</param>
        public static void AddDefaultCoverageLoss(
            [NotNull] EstimateDoc estDoc, string claimNum, [NotNull] IXm8State xm8State)
        {
            CovLossInfoDoc covLoss = estDoc.Adm.CoverageLossInfo;
            if (claimNum != null)
            {
                // Bug 41318 [Feature] We need to store this transperently without messing up the pattern used
                //           in other places where the full 13 chars are used.
                if (xm8State.IsAvailable(AvailableEnum.ClaimCityThirteenChar))
                {
                    string localCN = claimNum;
                    if (claimNum.Length > 11)
                        localCN = claimNum.Substring(0, 11);

                    localCN = localCN.Replace("-", "");

                    covLoss.Claim = localCN;
                }
                else
                {
                    covLoss.Claim = claimNum;
                }
            }
            if (covLoss.Coverages.Count == 0)
                AddDefaultCovs(estDoc, xm8State);
            covLoss.Coverages.ApplyLimits = xm8State.ProfileLastUsed.ApplyLimits;
        }

        /// <summary>
        /// Get the default coverages from the state's Profile last used. 
        /// </summary>
        /// <returns></returns>
        private static void AddDefaultCovsAsync(
            [NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State, Action onComplete)
        {
            xm8State.CoreTables.GetInstalledProfileRecsAsync(ApplicationEnum.Xact7, true, true, true, result =>
                {
                    if (result != null)
                    {
                        var observableCollection = result;
                        var recs = new JoinedProfileRecord[observableCollection.Count];
                        observableCollection.CopyTo(recs, 0);

                        AddDefaultCovs(estDoc, xm8State, recs);

                        if (onComplete != null)
                        {
                            onComplete();
                        }
                    }
                });
        }

        /// <summary>
        /// Adds the default coverages (and a couple of coverages based on the profile info) to the doc.
        /// Uses the the state's Profile last used (which should reflect the current profile).
        /// </summary>
        private static void AddDefaultCovs(
            EstimateDoc estDoc, IXm8State xm8State, IEnumerable<JoinedProfileRecord> recs)
        {
            CovLossInfoDoc covLoss = estDoc.Adm.CoverageLossInfo;
            if (estDoc.Info.ProfileCode == "2T")    // Estimating And/Or Adjusting - Commercial Building Only
            {
                var coverageDoc = new CoverageDoc();
                coverageDoc.Name = (xm8State.InstanceProduct == BuildProductEnum.Restoration
                                    ? estDoc.Info.IsAsgn ? "Building" : ""
                                    : "");
                coverageDoc.Type = CovBaseType.Structural;
                int covId = covLoss.Coverages.AddCoverage(null, coverageDoc);
                estDoc.Prm.SalvageCoverageID = covId;
            }
            else if (xm8State.IsXactContentsOnline)
            {
                var coverageDoc = new CoverageDoc();
                coverageDoc.Name = "Contents";
                coverageDoc.Type = CovBaseType.Contents;
                covLoss.Coverages.AddCoverage(null, coverageDoc);
            }
            else
            {
                bool dwelling = !xm8State.IsAvailable(AvailableEnum.FullRBDwellingNames);
                var coverageDoc = new CoverageDoc();
                if (xm8State.InstanceProduct == BuildProductEnum.Restoration)
                    coverageDoc.Name = dwelling ? "" : "Building";
                else if (xm8State.IsAvailable(AvailableEnum.GeneralLossFormatForPL))
                    coverageDoc.Name = RS.LIMIT;
                else
                    coverageDoc.Name = dwelling ? "" : "Dwelling";
                coverageDoc.Type = CovBaseType.Structural;
                int covId = covLoss.Coverages.AddCoverage(null, coverageDoc);
                estDoc.Prm.SalvageCoverageID = covId;
                if (!estDoc.Info.IsAsgn && !dwelling)
                {
                    coverageDoc = new CoverageDoc();
                    coverageDoc.Name = "Other Structures";
                    coverageDoc.Type = CovBaseType.OtherStructures;
                    covLoss.Coverages.AddCoverage(null, coverageDoc);
                    coverageDoc = new CoverageDoc();
                    coverageDoc.Name = "Contents";
                    coverageDoc.Type = CovBaseType.Contents;
                    covLoss.Coverages.AddCoverage(null, coverageDoc);
                }
            }
        }

        /// <summary>
        /// Adds the default coverages (and a couple of coverages based on the profile info) to the doc.
        /// Uses the the state's Profile last used (which should reflect the current profile).
        /// </summary>
        /// <remarks>
        /// For some reason GetInstalledProfilRecs is asynchronous
        /// Posting the existing AddDefaultCovs was causing coveragesdoc to not be intitialized
        /// as the AddDefaultCovs was accessing coverages non asynchronously.
        /// Creating an overload that allows passing in the onloadCompleted event handler to complete
        /// the covs.
        /// </remarks>
        private static void AddDefaultCovs([NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State)
        {
            AddDefaultCovs(estDoc, xm8State, recs:null);
        }

        public int NumberOfCoverages
        {
            get { return Adm.CoverageLossInfo.CovCount; }
        }

        /// <summary>
        /// Gets the name of the coverage with the given ID.  If no coverage was found, an empty string is returned.
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public string GetCovNameFromID(int covID)
        {
            CoverageDoc coverageDoc;
            return Get(covID, out coverageDoc) ? coverageDoc.Name : "";
        }

        /// <summary>
        /// Gets the id and type of the coverage with the given name.
        /// </summary>
        /// <param name="covName"></param>
        /// <returns>true if found</returns>
        public bool GetCoverageIDAndType(string covName, out int covID, out CovBaseType covType)
        {
            CoverageDoc coverageDoc;
            if (Adm.CoverageLossInfo.Coverages.Get(covName, out coverageDoc))
            {
                covID = coverageDoc.ID;
                covType = coverageDoc.Type;
                return true;
            }
            covID = 0;
            covType = CovBaseType.Structural;
            return false;
        }

        /// <summary>
        /// Gets the policy limit for the given coverage id. Computes the shared/additional coverage subject to primary coverage
        /// policy limit as necessary.
        /// </summary>
        /// <param name="covID">The coverage id (see the class comments about rules regarding data integtirty on this property.
        /// If the covID is invalid (e.g. 0 or doen't match a row in the data), then 0.0 will be returned.
        /// May NOT be 0 if the coverage is AdditionalCoverageSubjectToPrimaryCoverageLimit.</param>
        /// <returns>The policy limit</returns>
        public double GetPolicyLimit(int covID)
        {
            CoverageDoc coverageDoc;
            // bad cov id - return 0
            if (!Get(covID, out coverageDoc))
                return 0;

            return GetPolicyLimit(coverageDoc);
        }

        /// <summary>
        /// Gets the policy limit for the given coverage doc. 
        /// </summary>
        /// <param name="cov">The coverage doc. Must exist in the database.</param>
        /// <returns>The policy limit</returns>
        [SuppressMessage("ReSharper", "UseNullPropagation")]
        public double GetPolicyLimit([NotNull] CoverageDoc cov)
        {
            // Determine if we need to look at another coverage for the limit or not
            int sharedCovID = cov.AdditionalCoverageSubjectToPrimaryCoverageLimit ? 
                              cov.AssociatedCoverageID : 
                              cov.SharedLimitRefID;

            // no indirection necessary
            if (sharedCovID == 0)
            {
                // just return coverage's amount
                return GetPolicyLimitAmount(cov);
            }

            // load up the coverage that holds the limit - if it isn't there, show early
            CoverageDoc limitCovDoc;
            if (!Get(sharedCovID, out limitCovDoc))
                return 0;

            return GetPolicyLimitAmount(limitCovDoc);
        }

        /// <summary>
        /// Gets the summed policy limit for all coverages in the estimate (ignoring shared policy limit/additional coverage subject to primary coverage).
        /// </summary>
        [MethodCertified]
        [SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
        public double GetSummedPolicyLimit([CanBeNull] CovBaseType? covType)
        {
            double total = 0;

            // make note of which covs we account for
            var processedCovIDs = new SysDictionary<int>();

            // iterate through all the covs in the estimate
            var covs = Adm.CoverageLossInfo.Coverages;
            CoverageDoc coverageDoc;
            if (covs.GetFirst(true, out coverageDoc))
            {
                do
                {
                    // If a cov type other than ALL is passed, continue when current cov not the corresponding type.
                    if (covType.HasValue && coverageDoc.Type != covType)
                        continue;

                    if (coverageDoc.SharedLimitRefID > 0)
                    {
                        // It also might be bad data - e.g. a cov could have itself as the SharedLimitRefID
                        ProcessSharedPolicyLimit(coverageDoc.SharedLimitRefID, ref processedCovIDs, ref total);
                    }
                    // add additional cov to the cov that has the limit value.
                    else if (coverageDoc.AdditionalCoverageSubjectToPrimaryCoverageLimit)
                    {
                        ProcessSharedPolicyLimit(coverageDoc.AssociatedCoverageID, ref processedCovIDs, ref total);
                    }
                    // other wise process as normal the covs standard policy limit.
                    else if (!processedCovIDs.Contains(coverageDoc.ID))
                    {
                        total += GetPolicyLimitAmount(coverageDoc);
                        // add to already processed collection
                        processedCovIDs.Add(coverageDoc.ID);
                    }
                }
                while (covs.GetNext(true, ref coverageDoc));
            }

            return total;
        }

        /// <summary>
        /// Handles the scenarios that deal with SharedPolicyLimit property and additional covs on the policy limits for the estimate.
        /// </summary>
        /// <param name="sharedLimitCovID"></param>
        /// <param name="covsAccountedFor"></param>
        /// <param name="total"></param>
        [SuppressMessage("ReSharper", "UseNullPropagation")]
        void ProcessSharedPolicyLimit(int sharedLimitCovID, [NotNull] ref SysDictionary<int> covsAccountedFor, ref double total)
        {
            if (!covsAccountedFor.Contains(sharedLimitCovID))
            {
                // add to list
                covsAccountedFor.Add(sharedLimitCovID);

                // get the coverage that holds the limit and add to total
                CoverageDoc coverageDoc;
                if (Get(sharedLimitCovID, out coverageDoc))
                {
                    total += GetPolicyLimitAmount(coverageDoc);
                }
            }
        }

        /// <summary>
        /// Gets the general loss policy limit for the coverage loss. Uses AdjGenLossAmt to compute the general loss policy. Takes into
        /// consideration whether to include the dwelling building amount in the policy limit or not.
        /// </summary>
        /// <returns></returns>
        [MethodCertified]
        [SuppressMessage("ReSharper", "ArrangeRedundantParentheses")]
        public double GetGeneralLossPolicyLimitTotal()
        {
            double generalLossPolicyLimitTotal = 0;

            // loop through the covs to sum up their general loss policy limit (normal covs)
            var processedCovIDs = new SysDictionary<int>();
            CoveragesDoc covs = Adm.CoverageLossInfo.Coverages;
            CoverageDoc coverageDoc;

            if (covs.GetFirst(true, out coverageDoc))
            {
                do
                {
                    // only want to process a coverage if it hasn't already been processed due shared policy limit
                    int covID = coverageDoc.ID;
                    if (!processedCovIDs.Contains(covID))
                        generalLossPolicyLimitTotal += GetGeneralLossPolicyLimit(coverageDoc, ref processedCovIDs);
                }
                while (covs.GetNext(true, ref coverageDoc));
            }

            // loss of use policy limit - the lesser of loss of use total and cov limit (both of these are computed values)
            generalLossPolicyLimitTotal +=
                Math.Min(covs.LossOfUseTotal, covs.LossOfUseCovLimit);

            return generalLossPolicyLimitTotal;
        }

        /// <summary>
        /// Gets the general loss policy limit of an estimate coverage, along with the additonal coverages subject to primary coverage limit amount,
        /// shared policy limit coverage amounts.
        /// Handles a bug where the shared policy limit coverages can refer to each other which would have incorrectly doubled the get limit total.  
        /// </summary>
        /// <param name="coverageDoc"></param>
        /// <param name="processedCovIDs"></param>
        /// <returns></returns>
        [SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
        [SuppressMessage("ReSharper", "ArrangeRedundantParentheses")]
        public double GetGeneralLossPolicyLimit([NotNull] CoverageDoc coverageDoc, [NotNull] ref SysDictionary<int> processedCovIDs)
        {
            var lossRecap = coverageDoc.LossRecapData;

            //Not using limits - just get the builing amount of the cov.
            if (!Adm.CoverageLossInfo.Coverages.ApplyLimits)
                return Calculate.AdjGenLossAmt(lossRecap.RCL, lossRecap.NonRecDeprec, lossRecap.DeductApplied);
            
            double generalLossPolicyLimit = 0;

            int covID = coverageDoc.ID;

            // the shared policy limit covs (additional coverage subject to primary limits will be lumped when shared cov exists).
            SharedPolicyLimitCovList sharedCovList = GetCovsSharingPolicyLimitWith(coverageDoc);

            if (sharedCovList != null && sharedCovList.Count > 0)
            {
                sharedCovList.Add(covID);

                // loop through list adding amount
                foreach (int id in sharedCovList)
                {
                    // skip covs whose loss has already been counted
                    if (processedCovIDs.Contains(id))
                        continue;

                    CoverageDoc currCovDoc;
                    if (Get(id, out currCovDoc))
                    {
                        var currLossRecap = currCovDoc.LossRecapData;
                        var covLoss = Calculate.AdjGenLossAmt(currLossRecap.RCL, currLossRecap.NonRecDeprec, currLossRecap.DeductApplied);

                        // Bug 41869
                        var covPoliyLimit = GetPolicyLimitAmount(currCovDoc);
                        if (currCovDoc.IsAdditionalCoverage && !SysMath.IsZeroOrNegative(covPoliyLimit) && SysMath.CompareDoubles(covLoss, covPoliyLimit) > 0)
                        {
                            covLoss = covPoliyLimit;
                        }
                        generalLossPolicyLimit += covLoss;
                    }

                    // make note of covID processed
                    processedCovIDs.AddIfNotExists(id);
                }

                // get min of general loss and shared policy limit
                if (SysMath.CompareDoubles(generalLossPolicyLimit, sharedCovList.SharedPolicyLimit) > 0)
                    generalLossPolicyLimit = sharedCovList.SharedPolicyLimit;
            }
            else 
            {
                generalLossPolicyLimit = Calculate.AdjGenLossAmt(lossRecap.RCL, lossRecap.NonRecDeprec, lossRecap.DeductApplied);
                var covPoliyLimit = GetPolicyLimitAmount(coverageDoc);
                if (SysMath.CompareDoubles(generalLossPolicyLimit, covPoliyLimit) > 0)
                    generalLossPolicyLimit = covPoliyLimit;

                // make note of covID processed
                processedCovIDs.AddIfNotExists(covID);
            }

            return generalLossPolicyLimit;
        }

        /// <summary>
        /// Calculates the depreciation age for the loss date of an estimate.
        /// </summary>
        /// <param name="pickedDate"></param>
        /// <returns></returns>
        public static double CalculateDepreciationAge(DateTime pickedDate)
        {
            DateTime dt = DateTime.Now;

            // Find the difference between the two dates
            TimeSpan ts = dt.Subtract(pickedDate);

            // Here is the fraction of the year based on number of days
            double ageCount = ts.TotalDays / 365.25;

            // Round it off to two decimals
            double answer = Math.Round(ageCount, 2);
            return answer;
        }

        /// <summary>
        /// Gets the string representation of the policy limit. Returns the formatted policy limit amount, or the formatted name of the coverage 
        /// that holds the amount for the limit (if the the cov has shared cov policy limit handling).
        /// </summary>
        /// <param name="cov"></param>
        /// <returns></returns>
        [CanBeNull]
        [SuppressMessage("ReSharper", "UseNullPropagation")]
        public string GetPolicyLimitString([NotNull] CoverageDoc cov)
        {
            // Determine if we need to look at another coverage for the limit or not
            int sharedCovID = cov.AdditionalCoverageSubjectToPrimaryCoverageLimit ?
                      cov.AssociatedCoverageID :
                      cov.SharedLimitRefID;

            // no indirection necessary
            if (sharedCovID != 0)
            {
                // load up the coverage that holds the limit - if it isn't there, show early
                return GetSharedPolicyLimitString(sharedCovID);
            }

            return GetPolicyLimitAmount(cov).ToString("C");
        }

        /// <summary>
        /// Indicates whether cov has a shared policy limit as opposed to its own, returning
        /// The CovNameDisplayString if it has a shared cov limit.
        /// </summary>
        /// <param name="cov"> </param>
        /// <param name="sharedPolicyLimit"></param>
        /// <returns>True when the cov has a shared limit, else false.</returns>
        [SuppressMessage("ReSharper", "UseNullPropagation")]
        public bool GetSharedPolicyLimitString([NotNull] CoverageDoc cov, [CanBeNull] out string sharedPolicyLimit)
        {
            // Determine if we need to look at another coverage for the limit or not
            int sharedCovID = cov.AdditionalCoverageSubjectToPrimaryCoverageLimit ?
                      cov.AssociatedCoverageID :
                      cov.SharedLimitRefID;

            // no indirection necessary
            if (sharedCovID == 0)
            {
                sharedPolicyLimit = null;
                return false;
            }

            // load up the coverage that holds the limit
            sharedPolicyLimit = GetSharedPolicyLimitString(sharedCovID);
            return true;
        }

        /// <summary>
        /// Gets the formatted string representation of the shared policy limit for the up the
        /// coverage with the passed in covID.
        /// </summary>
        /// <param name="sharedCovID"></param>
        /// <returns></returns>
        [CanBeNull]
        string GetSharedPolicyLimitString(int sharedCovID)
        {
            //load up the coverage that holds the limit - if it isn't there, show early
            string sharedCovName = string.Empty;
            CoverageDoc limitCovDoc;
            if (Get(sharedCovID, out limitCovDoc))
            {
                sharedCovName = Translator.CoverageDescToDisplay(limitCovDoc.Name);
            }

            return RS.SHARED_WITH(sharedCovName);
        }

        /// <summary>
        /// Gets the string representation of the general loss policy limit.
        /// Returns the formatted generral loss policy limit amount, or the formatted name of the coverage that holds the amount for the limit
        /// (if the the cov has shared cov policy limit handling).
        /// </summary>
        /// <param name="cov"></param>
        /// <param name="sharedCovList"></param>
        /// <returns></returns>
        [CanBeNull]
        [MethodCertified]
        [SuppressMessage("ReSharper", "UseNullPropagation")]
        [SuppressMessage("ReSharper", "UnusedParameter.Global")]
        public string GetGeneralLossPolicyLimitString([NotNull] CoverageDoc cov, [CanBeNull] SharedPolicyLimitCovList sharedCovList)
        {
            SysDictionary<int> usedCovs = new SysDictionary<int>();
            double generalLossPolicyLimit = GetGeneralLossPolicyLimit(cov, ref usedCovs);

            // Determine if we need to look at another coverage for the limit or not
            if (cov.SharedLimitRefID > 0)
            {
                // load up the coverage that holds the limit - if it isn't there, show early
                return GetSharedPolicyLimitString(cov.SharedLimitRefID);
            }
            
            if(cov.AdditionalCoverageSubjectToPrimaryCoverageLimit)
            {
                // load up the coverage that holds the limit - if it isn't there, show early
                return GetSharedPolicyLimitString(cov.AssociatedCoverageID);
            }

            return generalLossPolicyLimit.ToString("C");
        }

        /// <summary>
        /// Get the list of other covs that will be consumed by a shared policy limit with the given cov.
        /// </summary>
        /// <returns>Null when the cov has its own policy limit, else the list of other covs sharing the policy limit.</returns>
        [CanBeNull]
        [SuppressMessage("ReSharper", "UseNullPropagation")]
        public SharedPolicyLimitCovList GetCovsSharingPolicyLimitWith([NotNull] CoverageDoc cov)
        {
            int covID = cov.ID;
            
            if (cov.IsAdditionalCoverage)            
            {                
                var sharedCovID = cov.AssociatedCoverageID;
                CoverageDoc sharedCovDoc;
                if (cov.AdditionalCoverageSubjectToPrimaryCoverageLimit && 
                    Get(sharedCovID, out sharedCovDoc))
                {
                    var sharedCovList = new SharedPolicyLimitCovList(GetPolicyLimitAmount(sharedCovDoc), sharedCovID)
                                            {
                                                sharedCovID
                                            };
                                            

                    //also must add in the other additional covs that share this shared limit which arent our passed in cov.
                    List<int> otherAdditionalCovs;
                    if (Adm.CoverageLossInfo.Coverages.GetAdditionalCovsSubjectToPrimaryLimit(sharedCovID, out otherAdditionalCovs))
                    {
                        otherAdditionalCovs.Remove(cov.ID);
                        sharedCovList.AddRange(otherAdditionalCovs);
                    }

                    return sharedCovList;
                }

                return null;
            }

            int sharedLimitCovID;

            // No shared - use the covID instead
            if (cov.SharedLimitRefID == 0)
            {
                // set ID to cov ID
                sharedLimitCovID = cov.ID;

                // use the cov amt for shared amt
                // No shared cov - use the cov amt as the limit
                double limit = GetPolicyLimitAmount(cov);

                return new SharedPolicyLimitCovList(limit, sharedLimitCovID);
            }

            sharedLimitCovID = cov.SharedLimitRefID;
            // load coverage with the shared limit
            CoverageDoc coverageDoc;
            if (!Get(sharedLimitCovID, out coverageDoc))
                return null;

            var retVal = (new SharedPolicyLimitCovList(GetPolicyLimitAmount(coverageDoc), sharedLimitCovID) { sharedLimitCovID });

            //also must add in the other additional covs that share this shared limit (which arent our passed in cov)
            List<int> otherAdditionalCovIDs;
            if (Adm.CoverageLossInfo.Coverages.GetAdditionalCovsSubjectToPrimaryLimit(sharedLimitCovID, out otherAdditionalCovIDs) && otherAdditionalCovIDs != null)
            {
                retVal.AddRange(otherAdditionalCovIDs);
            }

            //also must consider the regular (not additional) covs that also reference this shared limit cov.

            //now cycle through all the covs
            CoverageDoc coverageDoc2;
            if (Adm.CoverageLossInfo.Coverages.GetFirst(false, out coverageDoc2))
            {
                do
                {
                    //if the coverage is different from our passed in cov
                    //and it references the shared limit, include it in the shared list.
                    if (coverageDoc2.SharedLimitRefID == sharedLimitCovID &&
                        coverageDoc2.ID != covID)
                    {
                        retVal.Add(coverageDoc2.ID);
                    }
                } while (Adm.CoverageLossInfo.Coverages.GetNext(false, ref coverageDoc2));
            }

            return retVal;
        }

        /// <summary>
        /// Gets the policy limit amount for the first structural coverage.
        /// Useful to show in UIs.
        /// If no structural coverages exist, 0.0 is returned.
        /// </summary>
        public double GetFirstStructuralPolicyLimit()
        {
            var covDoc = Adm.CoverageLossInfo.Coverages.GetFirstStructural();
            if (covDoc == null)
                return 0;

            return GetPolicyLimitAmount(covDoc);
        }

        /// <summary>
        /// Gets the policy limit amount for the first other structures coverage.
        /// Useful to show in UIs.
        /// If no other structures coverages exist, 0.0 is returned.
        /// </summary>
        public double GetFirstOtherStructuresPolicyLimit()
        {
            var covDoc = Adm.CoverageLossInfo.Coverages.GetFirstOtherStructures();
            if (covDoc == null)
                return 0;

            return GetPolicyLimitAmount(covDoc);
        }

        /// <summary>
        /// Gets the policy limit amount for the first contents coverage.
        /// Useful to show in UIs.
        /// If no contents coverages exist, 0.0 is returned.
        /// </summary>
        public double GetFirstContentsPolicyLimit()
        {
            var covDoc = Adm.CoverageLossInfo.Coverages.GetFirstContents();
            if (covDoc == null)
                return 0;

            return GetPolicyLimitAmount(covDoc);
        }

        #endregion//Coverage Loss/Policy Limit properties and methods
    }
}
