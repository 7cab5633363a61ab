using ComponentDoc = Ixrerio.Data.ProjDoc.ComponentDoc;
using CategoryDoc = Ixrerio.Data.ProjDoc.CategoryDoc;
using RS = Ixrerio.Data.Res.RS;
using Core.Interface.IDatabase;
using Core.Sys;
using System;
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Core.Interface.ITables;
using Core.Data.Res;
using Core.Trail;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Core.Data;
using Ixrerio.Data.SystemDoc;
using Core.Data.Estimation;
using System.Linq;
using Ixrerio.Busi.XssCache;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;
namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Estimating data repository supports update, query, attribute validation, etc.
    /// </summary>
    /// <remarks>
    /// The Data Repository surfaces methods for updates and queries.
    /// </remarks>
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        public bool ValidateDeductibleForCoverage([NotNull] CoverageDoc coverageDoc)
        {

            bool valid;

            CovLossInfoDoc covLossInfo = this.Adm.CoverageLossInfo;

            CoverageDoc tempCovg = null;

            CoveragesDoc covDoc = covLossInfo.Coverages;

            // GetByID writes into the shared tempCovg, and Select reads it straight after Where
            // passes. This only works because LINQ evaluates each element through Where and then
            // Select before moving to the next one. Splitting these into separate passes would
            // make every entry return the last coverage found.
            CoverageDoc[] allCoverages = covDoc.AllCoveragesIDLIst.Where(id => covDoc.GetByID(id, out tempCovg)).Select(id => tempCovg).ToArray();

            if (covLossInfo.ApplyDeductibleAcrossAllCoveragesUI)
            {
                // Sending the coverage object is not really necessary as there is just one forced deductible amount
                CoverageDoc firstCov = allCoverages.FirstOrDefault();
                // When the deductible is applied across all coverages, the first coverage holds
                // the deductible and the rest are ignored. With no coverages at all, the
                // deductible falls back to 0.
                double forcedDeducitbleAmount = firstCov?.Deductible ?? 0;
                // The single deductible is checked against the sum of every coverage's policy
                // limit, not against one coverage.
                double totalAmount = allCoverages.Sum(c => GetPolicyLimitAmount(c));
                // A zero total against a zero deductible counts as valid, so a set of coverages
                // with no limits and no deductible is not rejected. Otherwise the deductible must
                // be strictly below the limit, so a deductible equal to the limit fails. For
                // example, limits of 100 and 50 against a deductible of 150 fail.
                valid = (totalAmount > forcedDeducitbleAmount) || ((SysMath.DoubleEQ(totalAmount, 0)) && (SysMath.DoubleEQ(forcedDeducitbleAmount, 0)));
            }
            else
            {
                // Per-coverage mode checks only the coverage passed in, using the same rules as
                // the shared deductible check.
                double amount = GetPolicyLimitAmount(coverageDoc);
                valid = (amount > coverageDoc.Deductible) || ((SysMath.DoubleEQ(amount, 0)) && (SysMath.DoubleEQ(coverageDoc.Deductible, 0)));
            }

            return valid;
        }

        /// <summary>
        /// Checks whether a similar Labor Minimum is already applied to some item in the estimate.
        /// The matching is based on the coverage Id + the sublimit coverage Id + the group code +
        /// the selector.
        /// </summary>
        /// <param name="trMinDoc">The transfer minimum doc to check.</param>
        /// <param name="laborMinimumDoc">Set to the project minimum doc that was found to match.
        /// <returns>True if a matching labor minimum was found otherwise false.</returns></param>
        public bool DoesLaborMinimumAlreadyExistInEstimate(TransferMinimumDoc trMinDoc, out MinimumDoc laborMinimumDoc)
        {
            if (trMinDoc.RefID != 0)
            {
                // An explicit reference ID is looked up directly and skips the attribute matching
                // below. If nothing has that ID, the result is false and no search by category and
                // selector is done.
                return this.Get(trMinDoc.RefID, out laborMinimumDoc) && (laborMinimumDoc != null);
            }


            // Starts at Int32.MaxValue so that the first matching minimum always has a lower ID
            // than the best found so far.
            int lowestRefIdFound = Int32.MaxValue;
            laborMinimumDoc = null;

            MinimumDoc minimumDoc;

            // Compare the other attributes that may exist in the transfer minimum...
            if (this.EmbeddedPL.Minimums.GetFirst(out minimumDoc))
            {
                string category = trMinDoc.Category;
                string selector = trMinDoc.Selector;
                double amount = trMinDoc.Amount;
                bool amountMatches = false;
                do
                {
                    // Coverage and sublimit must both equal the transfer's known IDs. Only such a
                    // match ends the search early; every other match is just a fallback candidate.
                    bool coveragesMatches = minimumDoc.CoverageID == trMinDoc.KnownCoverageID && minimumDoc.SublimitID == trMinDoc.KnownSublimitID;
                    if ((category == minimumDoc.Category) && (selector == minimumDoc.Selector))
                    {
                        // A candidate replaces the current match when nothing has matched yet, or
                        // when its coverage and sublimit both match. It also replaces it when its
                        // ID is lower than the best ID so far, as long as the current match's
                        // amount does not already equal the transfer amount or the candidate's
                        // amount equals it too. A higher ID wins only when the current match's
                        // amount differs and the candidate's amount equals the transfer amount. So
                        // an equal amount outranks a lower ID, and a lower ID breaks ties. For
                        // example, if ID 5 has a different amount and ID 9 has the same amount, ID
                        // 9 is kept.
                        if ((laborMinimumDoc == null) || coveragesMatches ||
                            ((minimumDoc.ID < lowestRefIdFound) && (!amountMatches || SysMath.CompareDoubles(minimumDoc.Amount, amount) == 0)) ||
                            ((minimumDoc.ID > lowestRefIdFound) && (!amountMatches && SysMath.CompareDoubles(minimumDoc.Amount, amount) == 0)))
                        {
                            laborMinimumDoc = minimumDoc;
                            lowestRefIdFound = minimumDoc.ID;
                            amountMatches = (SysMath.CompareDoubles(laborMinimumDoc.Amount, amount) == 0);

                            // If the coverage matches then also return
                            if (coveragesMatches)
                            {
                                return true;
                            }
                        }
                    }
                } while (this.EmbeddedPL.Minimums.GetNext(ref minimumDoc));
            }

            // Without a coverage match, this returns the best fallback found by category and
            // selector, or false if none matched.
            return laborMinimumDoc != null;
        }

        private double GetLaborAmountForLaborMinimum(TransferItemDoc trItem)
        {
            double result = 0.0;
            string extendedPriceModel;
            ExtendedPriceData epData = new ExtendedPriceData();
            ExtendedPriceCalculator epCalculator = new ExtendedPriceCalculator(this.IsDefect49996FlagSet(), this.IsDefect51664FlagSet(), this.IsDefect27_2ResetRepriceFlagSet(),
                                                                this.IsRoundTaxesAndAddonsPerItemFlagSet(), this.QuickLookup.UnitPriceDecPlaces, this.IsDefect28ResetRepriceFlagSet());
            if (epData.GetFromTransferItem(epCalculator, trItem, false, trItem.Act, false, true, false, false, this.Prm.LaborEfficienciesTypeValue, out extendedPriceModel))
            {
                result = epData.Labor;
            }

            return result;
        }

        public MinimumDoc GetMinimumDocFromTransferMinimumDoc(TransferMinimumDoc trMin)
        {

            MinimumDoc minDoc = new MinimumDoc()
            {
                ID = GetIDForNewMinimumDoc(trMin.RefID),
                LineNumber = GetLineNumberForNewMinimumDoc(trMin.LineNumber),
                LastModifiedSessionID = this.QuickLookup.QLLins.GetCurrentSessionID(),
                Selector = trMin.Selector,
                Category = trMin.Category,
                Amount = trMin.Amount,
                Description = trMin.Description,
                CoverageID = trMin.KnownCoverageID,
                SublimitID = trMin.KnownSublimitID,
                DepreciationPercent = trMin.DepreciationPercent,
                Recoverable = trMin.Recoverable,
                Taxable = trMin.Taxable,
                TaxJobType = trMin.TaxJobType,
                OPable = trMin.OPable,
                PhaseID = trMin.PhaseID,
                AmountModified = trMin.AmountModified,
                DescModified = trMin.DescModified,
                PWI = trMin.PWI,
                Apply = trMin.Apply
            };

            // Set locked amount if locked.
            if (trMin.Locked)
            {
                // A locked amount is applied after construction, on top of Amount, rather than
                // being copied as a plain field.
                minDoc.SetLockedAmount(trMin.LockedAmount);
            }

            return minDoc;
        }

        private int GetIDForNewMinimumDoc(int currentID)
        {
            MinimumDoc myMin;
            //If the id is already in use or not set then use next available id...
            if (this.Get(currentID, out myMin) || currentID == 0)
            {
                return this.EmbeddedPL.Minimums.GetNextAvailableID();
            }

            return currentID;
        }

        private int GetLineNumberForNewMinimumDoc(int currentLineItemNum)
        {
            if (currentLineItemNum == 0)
            {
                ProjInfoDoc info = this.Info;
                // A line number of 0 means unset. The project's last line number is incremented
                // and stored, so each call uses up one line number.
                return info.LastLineNumber += 1;
            }

            return currentLineItemNum;
        }

        /// <summary>
        /// Determines if a labor minimum is valid to be pasted into the destination estimate.
        /// For now the minimum will only be valid if the LCM settings in the source estimate
        /// are the same as the destination.
        /// </summary>
        /// <param name="sourceLcm">The LCM setting of the source estimate where the labor minimum is copied from.</param>
        /// <param name="destLcm">The LCM setting of the destination estimate where the labor minimum is to be pasted in.</param>
        /// <returns></returns>
        public static bool IsLaborMinimumValidForPaste(LCMChoice sourceLcm, LCMChoice destLcm)
        {
            // The transfer logic only checks that the correct labor minimum is used in the destination estimate
            // depending on its LCM settings, but doesn't take care of the conversion of the amount of the minimum
            // from the source estimate. This affects scenarios where only some lower limits/sublimits are using
            // different kinds of labor minimums and will possibly need to do the overall re-projection with the
            // calc optimization off, so for now disable the copy for such scenarios until the logic to convert the
            // amount is available and confidence of legacy support in location specific scenario.
            switch (sourceLcm)
            {
                case LCMChoice.Location:
                    return destLcm == LCMChoice.Location;
            }

            return destLcm != LCMChoice.Location;
        }

        public void CleanUpItemsUsingALaborMinForRemove(int laborMinID)
        {

            List<int> lineItemNumList;
            if (QuickLookup.AreItemsAttachedToLaborMin(laborMinID, out lineItemNumList))
            {
                ItemDoc itemDoc;
                ItemSummaryRefDoc sumRef;
                SumItemDoc sumItem;

                // Each attached line item is reached through its summary reference, because the
                // minimum's own line number and reference ID do not match the item's ID. Items
                // whose item, summary reference or summary item cannot be found are skipped.
                foreach (int lineItemNum in lineItemNumList)
                {
                    if (this.Get(lineItemNum, out itemDoc) && 
                        itemDoc.GetSummaryRef(out sumRef) && 
                        this.Get(sumRef.SumRef, out sumItem))
                    {
                        //minimum doc's line and refid does not refer to the 
                        //ID of itemdoc.
                        sumItem.LaborMinimumID = 0;
                    }
                }
            }

            // The minimum is removed from the lookup only after every summary item has been
            // unlinked. It is removed even when no items were attached.
            this.QuickLookup.RemoveLaborMinimum(laborMinID);
        }

        private bool IsScenarioTypeToRemoveLaborMin(ItemAvailabilityType type)
        {
            // Only Not Bundled and Working Total items lose their own labor minimum.
            if ((type == ItemAvailabilityType.NotBundled) || (type == ItemAvailabilityType.WTBundled))
                return true;
            else
                return false;
        }

        public void RemoveLaborMinimumForNonAccumScenarioItems(int itemID)
        {
            // only do this if we have the Static LCM option to greatly simplify the
            // logic for minimums on scenario items... Everything else will 
            // use the MMOS if the item has availability of Not Bundled or Working Total
            if (this.Prm.LaborCostModel != LCMChoice.Default)
            {
                return;
            }
            ItemDoc itemDoc;
            if (!this.Get(itemID, out itemDoc))
            {
                return;
            }

            if (IsScenarioTypeToRemoveLaborMin(itemDoc.Availability))
            {
                TransferItemDoc tItem = TransferItemDoc.Create();
                tItem.GetFromLinObj(this, itemDoc.ID);

                //Kill this item's minimum
                tItem.Minimum = null;
                LIN_ModifyItemNoPLCheck(itemDoc.ID, tItem, false, false, true);
            }
        }

        public void AddDefaultLaborMinToScenarioItem(int itemID, PriceList pl, ItemAvailabilityType newType)
        {
            ItemDoc itemDoc;
            if (!this.Get(itemID, out itemDoc))
            {
                return;
            }

            TransferItemDoc tItem = TransferItemDoc.Create();
            tItem.GetFromLinObj(this, itemDoc.ID);

            // A default minimum is added only when the item has none and is moving from a type
            // that has its minimum removed to a type that does not. Moves between two types of the
            // same kind change nothing.
            if ((tItem.Minimum == null) && IsScenarioTypeToRemoveLaborMin(itemDoc.Availability) && !IsScenarioTypeToRemoveLaborMin(newType))
            {
                TransferMinimumDoc defMin;
                // If the price list has no labor minimum group for this item's category and
                // selector, the item is left without a minimum.
                if (!GetDefaultLaborMinimumFromPL(pl, tItem, out defMin))
                {
                    return;
                }

                //The conditionalForce parameter is false here to preserve manual coverage selection.
                defMin.SetCoverageInfo(this, tItem.KnownCoverageID, tItem.KnownSubLimitCoverageID, false);

                tItem.Minimum = defMin;

                LIN_ModifyItemNoPLCheck(itemDoc.ID, tItem, false, false, true);
            }
        }

        /*
         * Called when a new coverage is picked manually by the user
         * Does nothing unless this is a FEMA regular project.
         * Updates the item based on the coverage that has been picked.
         * Returns true if something was changed 
        */
        public bool UpdateTransferItemForFemaFloodDefaults(PriceList pl, TransferItemDoc trItem, int prevCovID)
        {
            bool updated = false;
            // Don't do anything unless it's a FEMA regular project
            if (Info.ProjType == ProjectType.Standard)
            {
                CoveragesDoc coveragesDoc = Adm.CoverageLossInfo.Coverages;
                CoverageDoc currentCoverage;
                // The return values are ignored, so both coverages can be null. The checks below
                // guard against null on each path that uses them.
                coveragesDoc.GetByID(trItem.KnownCoverageID, out currentCoverage);
                CoverageDoc prevCoverage;
                coveragesDoc.GetByID(prevCovID, out prevCoverage);

                /****************** Labor Min B4 Null checked **********************/
                if (trItem.Minimum != null)
                {
                    //B4.2
                    if (IsDefaultNoLaborMinForFemaFlood(currentCoverage))
                    {
                        trItem.Minimum = null;
                        updated = true;
                    }
                }
                else
                {
                    //B4.3
                    TransferMinimumDoc laborMin;
                    // A default minimum is restored only when moving away from a
                    // removal-protection coverage to one that is not removal protection, and only
                    // if the price list supplies a default.
                    if (prevCoverage != null && IsDefaultNoLaborMinForFemaFlood(prevCoverage) && currentCoverage != null && !IsDefaultNoLaborMinForFemaFlood(currentCoverage) && GetDefaultLaborMinimumFromPL(pl, trItem, out laborMin))
                    {
                        laborMin.SetCoverageInfo(this, trItem.KnownCoverageID, trItem.KnownSubLimitCoverageID, false);
                        trItem.Minimum = laborMin;
                        updated = true;
                    }
                }

                /****************** B2 block  **********************/
                // FEMA
                if (trItem.RawOPable)
                {
                    // B2.2 under no conditions should this cat/sel have O&P
                    if (currentCoverage != null && IsDefaultNonOPForFemaFlood(currentCoverage))
                    {
                        trItem.RawOPable = false;
                        updated = true;
                    }
                }
                else
                {
                    //B2.3
                    if (prevCoverage != null && IsDefaultNonOPForFemaFlood(prevCoverage) && currentCoverage != null && !IsDefaultNonOPForFemaFlood(currentCoverage))
                    {
                        // B2.3.1 specific cat defaults overide the FEMA coverage defaults
                        if (DoesCatHaveSpecificFemaFloodOPDefaults(trItem))
                        {
                            UpdateTransferItemForFemaFloodCatDefaults(trItem);
                        }
                        else
                        {
                            trItem.RawOPable = trItem.CatDoc.OPable;
                        }
                        updated = true;
                    }
                }

                /***************** B3 block **************/
                if (trItem.Recoverable)
                {
                    //B3.2
                    if (IsDefaultNonRecoverableForFemaFlood(currentCoverage))
                    {
                        trItem.Recoverable = false;
                        updated = true;
                    }

                }
                else
                {
                    //B3.3
                    if (IsDefaultNonRecoverableForFemaFlood(prevCoverage) && !IsDefaultNonRecoverableForFemaFlood(currentCoverage))
                    {
                        // B2.3.1 specific cat defaults overide the FEMA coverage defaults
                        if (DoesCatHaveSpecificFemaFloodRecoverableDefaults(trItem))
                        {
                            UpdateTransferItemForFemaFloodCatDefaults(trItem);
                        }
                        else
                        {
                            // Without a category-specific override, recoverability goes back to
                            // the project's default rather than to the category's value.
                            trItem.Recoverable = Prm.DefaultRecoverable;
                        }
                        updated = true;
                    }
                }
            }

            // True whenever any of the three blocks changed the item, so the caller knows it has
            // to reapply the item.
            return updated;
        }

        public bool IsDefaultNoLaborMinForFemaFlood(TransferItemDoc trItem)
        {
            //non zero segment need not be checked as labor min is default 
            //to be always removal protection for FEMA regular projects.
            if (Info.ProjType == ProjectType.Standard)
            {
                CoverageDoc covDoc;
                if (Get(trItem.KnownCoverageID, out covDoc))
                {
                    return IsDefaultNoLaborMinForFemaFlood(covDoc);
                }
            }
            return false;
        }

        private bool IsDefaultNoLaborMinForFemaFlood(CoverageDoc covDoc)
        {
            if (covDoc != null && covDoc.IsRemovalProtection)
            {
                return true;
            }

            return false;
        }

        public bool IsDefaultNonRecoverableForFemaFlood(CoverageDoc covDoc)
        {
            if (covDoc != null)
            {
                // Only the detached-garage and personal-property flood coverages are
                // non-recoverable by default.
                if ((covDoc.ID == FemaDetachedGarageCovId ||
                    covDoc.ID == FemaPersonalPropertyCovId))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsDefaultNonOPForFemaFlood(CoverageDoc covDoc)
        {
            if (covDoc != null)
            {
                // Removal-protection coverages and personal property get no O&P by default.
                if (covDoc.IsRemovalProtection ||
                    covDoc.ID == FemaPersonalPropertyCovId)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsDefaultNonOPForFemaFlood(TransferItemDoc trItem)
        {
            //non zero segment need not be checked as labor min is default 
            //to be always removal protection for FEMA regular projects.
            if (Info.ProjType == ProjectType.Standard)
            {
                CoverageDoc covDoc;
                if (Get(trItem.KnownCoverageID, out covDoc))
                {
                    return IsDefaultNonOPForFemaFlood(covDoc);
                }
            }
            return false;
        }

        public void UpdateTransferItemForFemaFloodCatDefaults(TransferItemDoc trItem)
        {
            if (Info.ProjType == ProjectType.Standard)
            {
                // These categories lose O&P and recoverability under a Regular project, whatever
                // coverage is picked.
                if (DoesCatHaveSpecificFemaFloodOPDefaults(trItem))
                {
                    trItem.RawOPable = false;
                }

                if (DoesCatHaveSpecificFemaFloodRecoverableDefaults(trItem))
                {
                    trItem.Recoverable = false;
                }
            }
        }

        private bool DoesCatHaveSpecificFemaFloodOPDefaults(TransferItemDoc trItem)
        {
            if (trItem != null)
            {
                // For AWN, only selectors that begin with WIN count. Sel must not be null when Cat
                // is AWN.
                if (trItem.Cat == "CLN" ||
                    trItem.Cat == "APP" ||
                    trItem.Cat == "FCC" ||
                    trItem.Cat == "WTR" ||
                    (trItem.Cat == "AWN" && trItem.Sel.StartsWith("WIN")))
                {
                    return true;
                }
            }

            return false;
        }

        private bool DoesCatHaveSpecificFemaFloodRecoverableDefaults(TransferItemDoc trItem)
        {
            if (trItem != null)
            {
                // Personal Property category always has the recoverable property set to NON-Recoverable
                if (trItem.Cat == "APP" ||
                    trItem.Cat == "FCC" ||
                    (trItem.Cat == "AWN" && trItem.Sel.StartsWith("WIN")))
                {
                    return true;
                }
            }

            return false;
        }

        public void BuildLaborMinimumOptions([NotNull] ObservableCollection<LaborMinimumOptionRow> laborMinimumOptions,
            [CanBeNull] TransferItemDoc trItem, [CanBeNull] TransferMinimumDoc trItemSourceMinimum, [CanBeNull] PriceList pl,
            out int laborMinimumSelectedIndex, bool addNoneOption)
        {
            // The list is always rebuilt from scratch, and the index is -1 until a row is chosen.
            laborMinimumOptions.Clear();
            laborMinimumSelectedIndex = -1;

            if (addNoneOption)
                laborMinimumOptions.Add(new LaborMinimumOptionRow(RS.NONE, 0, 0, false, ""));

            CoverageDoc covDoc;
            string coverageName;

            foreach (MinimumDoc minDoc in this.EmbeddedPL.Minimums)
            {
                coverageName = "";

                Get(minDoc.CoverageID, out covDoc);
                if (covDoc != null)
                {
                    coverageName = covDoc.Name;
                }

                laborMinimumOptions.Add(new LaborMinimumOptionRow(minDoc.CatSelCode, minDoc.LineNumber, minDoc.ID, true, coverageName));
            }

            //If the selected labor minimum in the estimate for this item is one
            //dynamically generated from the pl, this is the selected... otherwise
            //indicate none selected
            TransferMinimumDoc trDefaultMin;
            // The price-list default is listed only if no estimate minimum already has the same
            // sort code. It is marked as not in the estimate, so choosing it creates a new
            // minimum.
            if (GetDefaultLaborMinimumFromPL(pl, trItem, out trDefaultMin))
            {
                if (!DoesLaborMinimumOptionsContain(laborMinimumOptions, trDefaultMin.SortCode))
                {
                    laborMinimumOptions.Add(new LaborMinimumOptionRow(trDefaultMin.SortCode, trDefaultMin.LineNumber, trDefaultMin.ID, false, trDefaultMin.CoverageName));
                }
            }

            bool minimumIndexFound = false;

            //If the selected labor minimum in the estimate for this item is one
            //dynamically generated from the pl, this is the selected... otherwise
            //indicate none selected.
            // 5.2 NOTE: RASC0XWVUM case we should never have a none as the minimum
            // so we need to fall through to the last else whereas before the none
            // was preferred after the LRG check(for null line, select none...
            // for defeature50122ValidCNPnotbundled case, trItem.Minimum has LineNum=0 and ProjDoc.Minimum pID = 1111
            // for Labor_Min_View case trItem.Minimum has LineNum = 0 and ProjDoc minimum ID = 873 and null line info

            if (trItemSourceMinimum != null)
            {
                for (int i = 0; i < laborMinimumOptions.Count; i++)
                {
                    if (laborMinimumOptions[i].Name == trItemSourceMinimum.SortCode)
                    {
                        // Select the minimum if the line numbers match or if the sort code matches and the "none" option is chosen.
                        if (laborMinimumOptions[i].LineNumber == trItemSourceMinimum.LineNumber || (trItemSourceMinimum.LineNumber == 0))
                        {
                            laborMinimumSelectedIndex = i;
                            minimumIndexFound = true;
                            break;
                        }
                    }
                }
            }

            // Securing against the worst scenario where the selected source minimum may no longer exist
            if (!minimumIndexFound)
            {
                // Select the "none" option in the labor minimum options.
                for (int i = 0; i < laborMinimumOptions.Count; i++)
                {
                    if (laborMinimumOptions[i].Name == RS.NONE)
                    {
                        laborMinimumSelectedIndex = i;
                        break;
                    }
                }
            }
        }

        public bool GetDefaultLaborMinimumFromPL(PriceList pl, TransferItemDoc trItem, out TransferMinimumDoc trMinimumDoc)
        {
            Ixrerio.Data.PLDoc.ItemDoc itemDoc;
            PlMinimumDoc plMinimum;
            if ((pl != null) && (pl.GetItem(trItem.Cat, trItem.Sel, out itemDoc)) &&
                (pl.PLDoc.Get(itemDoc.LaborMinGroup, out plMinimum)))
            {
                trMinimumDoc = TransferMinimumDoc.GetFromPricelist(plMinimum);

                return true;
            }

            trMinimumDoc = null;

            return false;
        }

        private bool DoesLaborMinimumOptionsContain([NotNull] ObservableCollection<LaborMinimumOptionRow> laborMinimumOptions,
            [NotNull] string name)
        {
            return laborMinimumOptions.Any(laborMinimumOptionRow => laborMinimumOptionRow.Name == name);
        }

        /// <summary>
        /// Sets the labor minimum transferred in the transfer item based on the selected labor minimum that is chosen in the labor minimum option rows.
        /// </summary>
        /// <param name="laborMinimumSelectedIndex">The index of the row displayed in the Labor Minimum Options Grid.</param>
        /// <param name="laborMinimumOptions">The collection of labor minimum rows that are to be built.</param>
        /// <param name="pl">The price list being used for the project. This will act as optional parameter, depending on the options provided in laborMinimumOptions.</param>
        /// <param name="trItem">The transfer item that will be updated with the chosen labor minimum.</param>
        public void SetLaborMinimumToTransferItem(int laborMinimumSelectedIndex, [NotNull] ObservableCollection<LaborMinimumOptionRow> laborMinimumOptions,
            [CanBeNull] PriceList pl, [NotNull] TransferItemDoc trItem)
        {
            // This validation is done to ensure the passed in laborMinimumSelectedIndex which is derived
            // from the Selected Index of the Labor Minimum Options Grid.
            if (laborMinimumSelectedIndex != -1 && laborMinimumOptions.Count > laborMinimumSelectedIndex)
            {
                // The minimum was not the default minimum..  It was a minimum we have in our list editable
                if (laborMinimumOptions[laborMinimumSelectedIndex].LabMinInEst)
                {
                    MinimumDoc projMin;
                    // If the chosen estimate minimum no longer exists, the item keeps its current
                    // minimum.
                    if (this.Get(laborMinimumOptions[laborMinimumSelectedIndex].RefID, out projMin))
                    {
                        trItem.Minimum = TransferMinimumDoc.GetFromProject(this, projMin, false);
                    }
                }
                //"none" is also considered a minimum in the minimum dropdown, so if the minimum
                //dropdown does not have any selected item, it means we need to clear the 
                //minimum
                else if (laborMinimumOptions[laborMinimumSelectedIndex].Name == RS.NONE)
                {
                    trItem.Minimum = null;
                }
                else
                {
                    // We don't want to mess with categories when creating an estimate from an xml cause this probably means we dont have a price list with the required categories
                    // we do want to be able to set the minimum dynamically in this case, though, so check fpr that and allow the processing
                    TransferMinimumDoc defaultLaborMinimum;
                    if (GetDefaultLaborMinimumFromPL(pl, trItem, out defaultLaborMinimum))
                    {
                        defaultLaborMinimum.SetCoverageInfo(this, trItem.KnownCoverageID, trItem.KnownSubLimitCoverageID, false);

                        trItem.Minimum = defaultLaborMinimum;

                        CategoryDoc projCatDoc;
                        TransferCategoryDoc plCat;
                        string minimumCategory = defaultLaborMinimum.Category;

                        //Don't add the category unless a valid price list was sent
                        if ((pl != null) && !Categories.Get(minimumCategory, out projCatDoc) &&
                            !trItem.Container.Categories.Get(minimumCategory, out plCat))
                        {
                            trItem.GetPLCatData(pl, minimumCategory, ItemFlags.CatData);
                        }
                    }
                }
            }
        }

        #region ============= properties =============


        /// <summary>The current XactNet v5.2+ paymentTracker's coverage ID</summary>
        public int CurrentPaymentTrackerCov
        {
            get { return PaymentTracker.CurrentPaymentTrackerCov; }
            set
            {
                PaymentTracker.CurrentPaymentTrackerCov = value;
                // Changing the coverage resets the selected payment to -1, so no payment from the
                // previous coverage stays selected.
                PaymentTracker.CurrentPaymentTrackerPayment = -1;
            }
        }

        /// <summary>The current XactNet v5.2+ paymentTracker's paymentID</summary>
        public int CurrentPaymentTrackerPayment
        {
            get { return PaymentTracker.CurrentPaymentTrackerPayment; }
            set { PaymentTracker.CurrentPaymentTrackerPayment = value; }
        }

        #endregion


        #region ============= phase level methods =============

        /// <summary>
        /// Called when loading EstMainView screen to fill in the 
        /// grouping structure encapsulating the phase information 
        /// including total hours and dependency levels.
        /// </summary>
        /// <param name="groupMarks">Filtering criteria.</param>
        /// <param name="phasesLevDoc">Project level phase document map to phase information.
        /// Project level phase doc will be null when calling this from somewhere other than 
        /// exec schedule screen</param>
        /// <param name="allExistingPreds">boolen stating that all existing preds should be included. Defaulted to false</param>
        /// <returns>
        /// phase level data groupings encapsulating phase ids and level, total hrs 
        /// to be displayed in the exec schedule screen.
        /// </returns>
        public PhaseLevelData GetPhaseLevelList(GroupMarks groupMarks, PhasesLevDoc phasesLevDoc, bool allExistingPreds)
        {
            SumItemsDoc sumItemsDoc = SumItems;
            SumItemDoc sumItemDoc;
            PhaseHash phaseHashTable = Xm8State.PhaseHash;
            PhaseLevelData pld = new PhaseLevelData(phaseHashTable.Count);

            //If there are no phases (regular diary projs), return empty 
            if (phaseHashTable.Count == 0)
            {
                return pld;
            }

            //This part calculates the labor hours for each phase
            if (sumItemsDoc.GetFirst(out sumItemDoc))
            {
                do
                {
                    //If the sequence inclues this activity, accumulate its total hours
                    //against its phaseID in the PhaseLevelItemTable.
                    if (IsSumInFilter(sumItemDoc, groupMarks))
                    {
                        SumActivitiesDoc sumActivitiesDoc = sumItemDoc.SumActivities;
                        SumActivityDoc sumActivityDoc;
                        if (sumActivitiesDoc.GetFirst(out sumActivityDoc))
                        {
                            do
                            {
                                double totalHours = 0;
                                int phaseId = sumActivityDoc.PhaseID;
                                if (phaseId > 10000)
                                {
                                    // phase > 10000 is potentially a formula phase ID.  If the formula
                                    // can be located in the CalcFormula list, the phase number will
                                    // be adjusted to place it at the "UnAssigned" point in the phase
                                    // table.  If it cannot be located, an exception will be thrown.
                                    //
                                    // This fix is for defect 49455.  It prevents errors thrown if hold items
                                    // exist in the estimate.  This removes the call to a function previously
                                    // used in this process.  That code performed the same test, but threw
                                    // an error.
                                }

                                //Skip any activities that have a phaseID that does not exist
                                //in the Phase Table (AKA not in the unit table).
                                    if (phaseHashTable.ContainsKey(phaseId))
                                    {
                                        pld.Add(phaseId, -1, phaseHashTable[phaseId].Desc);
                                    }

                                        // Instead of just totaling the SumActivity LabHours, we need to find the assembly lines
                                        // that have a division of 'L' and only use those QtyNeeded to sum up the hours. That way
                                        // if an activity has a mixed bag of labor/non-labor assemblies, we only take the labor hours.
                                        SumAssembliesDoc sumAssembliesDoc = sumActivityDoc.SumAssemblies;
                                        SumAssemblyDoc sumAssemblyDoc;
                                        if (sumAssembliesDoc.GetFirst(out sumAssemblyDoc))
                                        {
                                            do
                                            {
                                                // get the associated component
                                                ComponentDoc componentDoc;
                                                Get(sumAssemblyDoc.CmpRef, out componentDoc);

                                                // determine the division
                                                if (componentDoc.Div == "L")
                                                {
                                                    totalHours += GetTotalComponentQtyAsUsedInProjAccum(sumItemDoc.ID, sumAssemblyDoc.CmpRef, sumActivityDoc.Act, groupMarks, null);
                                                }
                                            } while (sumAssembliesDoc.GetNext(ref sumAssemblyDoc));
                                        }

                                        PhaseLevelItem pli = pld.Find(phaseId);
                                        if (pli != null)
                                        {
                                            // Credit items give negative hours.
                                            if (sumItemDoc.IsCredit) totalHours = -totalHours;
                                            pli.LaborHours += totalHours;
                                        }
                                        
                                    
                                
                            } while (sumActivitiesDoc.GetNext(ref sumActivityDoc));
                        }
                    }
                } while (sumItemsDoc.GetNext(ref sumItemDoc));
            }
            
            //Calculate levels (dependency) and total lab hrs for all his phases.
            PhasesLevDoc phases = phasesLevDoc ?? Phases;
            PhaseLevDoc phaseLevDoc;
            bool phaseGotten = phases.GetFirst(out phaseLevDoc);
            int count = pld.Count;
            int level = 0;
            int predId = -1;
            double totalValue = 0;
            for (int i = 0; i < count; i++)
            {
                
                PhaseLevelItem phaseLevelItem = pld.GetItem(i);

                //Level 0 phases are already calcd, just skip if no preds exist in 
                //the proj's tbl.
                if (phaseLevelItem.IsLevelCalculated)
                {
                    continue;
                }

                if (!phaseHashTable.ContainsKey(phaseLevelItem.PhaseID))
                {
                    continue;
                }

                bool phaseFound = false;
                if (phaseGotten && (phases.GetFromID(phaseLevelItem.PhaseID, out phaseLevDoc)))
                {
                    // A negative predecessor ID marks a root phase, at level 0 with no
                    // predecessor.
                    if (phaseLevDoc.PredID < 0)
                    {
                        phaseFound = true;
                        level = 0;
                        predId = -1;
                    }
                    else
                    {
                        level = GetPhaseLevel(phaseHashTable, phaseLevDoc.PredID, pld, true, phases, Xm8State,
                           allExistingPreds);
                        // A level of 0 from the stored predecessor counts as not found, so the
                        // hash-table predecessors are tried instead.
                        if (level != 0)
                        {
                            phaseFound = true;
                            predId = phaseLevDoc.PredID;
                            totalValue = phaseLevelItem.LaborHours + pld.Find(predId).TotalLaborHours;
                        }
                    }
                }

                if (!phaseFound)
                {
                    PhaseItem phaseItem = phaseHashTable[phaseLevelItem.PhaseID];
                    level = 0;
                    predId = -1;
                    totalValue = 0;
                    string preds = PredsToString(phaseItem.Preds);
                    if (preds.Trim().Length > 0)
                    {
                        if (allExistingPreds)
                        {
                            preds = AllExistingPreds(preds, pld, phaseHashTable);
                        }
                        char[] delimiters = new char[] { ',' };
                        string[] predList = preds.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);
                        foreach (string predStr in predList)
                        {
                            // Each predecessor in the comma list must parse as an integer, or
                            // Convert.ToInt32 throws. A phase listed as its own predecessor is
                            // ignored.
                            int pred = System.Convert.ToInt32(predStr);
                            if (pred != phaseItem.PhaseID)
                            {
                                if (!phaseLevelItem.Preds.Contains(pred))
                                {
                                    int pLevel = GetPhaseLevel(phaseHashTable, pred, pld, phaseGotten, phases,
                                        Xm8State, allExistingPreds);
                                    // The deepest predecessor sets the level. When two are equally
                                    // deep, the one with more total labor hours becomes the
                                    // critical predecessor. For example, with predecessors at
                                    // level 2 holding 10 and 15 hours and 4 hours of its own, the
                                    // phase totals 19.
                                    if (pLevel > level)
                                    {
                                        level = pLevel;
                                        predId = pred;
                                        PhaseLevelItem levItem = pld.Find(pred);
                                        totalValue = phaseLevelItem.LaborHours + levItem.TotalLaborHours;
                                        phaseLevelItem.Preds.Add(pred);
                                    }
                                    else if (pLevel != 0 && pLevel == level)
                                    {
                                        PhaseLevelItem currentItem = pld.Find(predId);
                                        PhaseLevelItem comparingItem = pld.Find(pred);
                                        if (comparingItem.TotalLaborHours > currentItem.TotalLaborHours)
                                        {
                                            predId = pred;
                                            totalValue = phaseLevelItem.LaborHours + comparingItem.TotalLaborHours;
                                        }
                                        phaseLevelItem.Preds.Add(pred);
                                    }
                                }
                            }
                        }
                    }
                }
                
                // Level-0 phases total only their own hours. Deeper phases add their own hours to
                // the chosen predecessor's running total.
                phaseLevelItem.TotalLaborHours = level == 0 ? phaseLevelItem.LaborHours : totalValue;
                phaseLevelItem.Level = level;

                //Store that the level has been calculated only if this is not an aggregated view
                phaseLevelItem.IsLevelCalculated = !allExistingPreds;
                phaseLevelItem.PredID = predId;
            
            }

            return pld;
        }


        /// <summary>
        /// Asynchronously fills out a PhaseLevelData structure and, at the end of the
        /// process, calls the callback function to report back to the data output function.
        /// </summary>
        /// <param name="groupMarks">A GroupMarks structure to provide grouping</param>
        /// <param name="phasesLevDoc">Project level data about phases, containing the phase predecessor values.</param>
        /// <param name="allExistingPreds">Whether all existing preds should be included.</param>
        /// <param name="onComplete">Callback function using an Action delegate.</param>
        public void GetPhaseLevelListAsync(GroupMarks groupMarks, Ixrerio.Data.ProjDoc.PhasesLevDoc phasesLevDoc, bool allExistingPreds, Action<PhaseLevelData> onComplete)
        {
            // The result is passed to onComplete rather than returned. The project's current phase
            // table is captured when the call is made.
            GetPhaseLevelDataAsync(groupMarks, phasesLevDoc, allExistingPreds, this.Xm8State.PhaseHash, onComplete);
        }
        #endregion
    }
}
