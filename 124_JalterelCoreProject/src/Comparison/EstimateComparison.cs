/*
 * Compares two estimates by accumulating each one's project amounts and filling an
 * EstimateComparisonResults in a fixed order of stages: coverages, admin, grouping structures and
 * items, then the BSC, subroom, sales tax, category and additional charge comparisons, most of
 * them chosen by flag bits. Bit 0x1 of the flags sets a modification mode that is passed down to
 * the sub-comparisons. When bit 0x2 is set, items that are "+" in the first estimate and "&" in
 * the second are rewritten in the first estimate before its amounts are accumulated, so every
 * later stage sees the converted items. UpdateComparisonResults reuses existing results and newly
 * accumulated amounts to redo only the item amounts and the remaining comparisons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Comparison
{
    public static class EstimateComparison
    {
        /// <summary>
        /// Every ProjAmounts built here uses this setting, so both estimates are accumulated under
        /// the same rules and their totals stay comparable.
        /// </summary>
        public const ProjAmountsIgnore IgnoreFlags = ProjAmountsIgnore.IgnoreAllExceptCompQty;

        /// <summary>
        /// log stays empty unless the conversion stage runs. When stepCompleted is given, it is
        /// invoked with an EstimateComparisonStep value before each stage, so a caller can report
        /// progress.
        /// </summary>
        public static EstimateComparisonResults Compare(
            EstDataBase estData1, 
            EstDataBase estData2, 
            EstimateComparisonFlags flags, 
            out string log,
            Action<object> stepCompleted = null
            )
        {
            log = "";

            bool modification = ((((uint)flags)) & 0x1) > 0;

            // Runs before either ProjAmounts is built because it modifies items in estData1;
            // amounts accumulated earlier would not reflect the conversion.
            if (((((uint)flags)) & 0x2) > 0)
            {
                CheckPlusToAmpersandChanges(estData1, estData2, out log);
            }

            ProjAmounts projAmts1 = new ProjAmounts(
                estData1,
                estData1.GetGeneralDataProvider(),
                estData1.GetGeneralDataProvider().GetCompanyType(),
                IgnoreFlags,
                null
                );
            stepCompleted?.RunAction(EstimateComparisonStep.Proj1);
            // Accumulate fills LaborMinimumVirtualizor, which the grouping, item, subroom and
            // category stages read, so it must finish before those stages start.
            projAmts1.Accumulate();

            ProjAmounts projAmts2 = new ProjAmounts(
                estData2,
                estData2.GetGeneralDataProvider(),
                estData2.GetGeneralDataProvider().GetCompanyType(),
                IgnoreFlags,
                null
                );
            stepCompleted?.RunAction(EstimateComparisonStep.Proj2);
            projAmts2.Accumulate();

            EstimateComparisonResults estResults = new EstimateComparisonResults();

            stepCompleted?.RunAction(EstimateComparisonStep.Coverages);
            // The coverage mapping is built first so that later stages can translate each
            // estimate's coverage IDs to shared indexes through the results object.
            GenerateCoverageMapping(estData1, estData2, ref estResults);

            stepCompleted?.RunAction(EstimateComparisonStep.Admin);
            estResults.Admin = CompareAdmin(estData1, estData2);

            stepCompleted?.RunAction(EstimateComparisonStep.Groups);
            // Assigning Groups through the property clears every cached total in the results, so
            // totals read afterwards are computed from the new grouping.
            estResults.Groups = GroupingComparison.CompareGroupingStructures(
                projAmts1.LaborMinimumVirtualizor,
                projAmts2.LaborMinimumVirtualizor,
                modification
                );

            stepCompleted?.RunAction(EstimateComparisonStep.Items);
            ItemComparison.CompareItemsInAllRooms(estResults, projAmts1.LaborMinimumVirtualizor, projAmts2.LaborMinimumVirtualizor, flags);

            stepCompleted?.RunAction(EstimateComparisonStep.Comparing);

            PerformRemainingComparisons(estResults, projAmts1, projAmts2, flags, modification);

            return estResults;
        }

        /// <summary>
        /// Extension wrapper that lets a callback that may be null be invoked without a separate
        /// check.
        /// </summary>
        private static void RunAction<T>(this Action<T> stepCompleted, T arg)
        {
            stepCompleted?.Invoke(arg);
        }

        /// <summary>
        /// Shared by Compare and UpdateComparisonResults. BSCs are always compared, with bit 0x10
        /// passed as an option. The other stages run only when their bit is set: 0x8 for subrooms,
        /// 0x20 for sales taxes, 0x40 for categories and 0x80 for additional charges.
        /// </summary>
        private static void PerformRemainingComparisons(EstimateComparisonResults estResults, ProjAmounts projAmts1, ProjAmounts projAmts2, EstimateComparisonFlags flags, bool modification)
        {
            BSCComparison.CompareBSCs(estResults, projAmts1, projAmts2, ((((uint)flags)) & 0x10) > 0, modification);

            // Subrooms are compared against the grouping results, so this stage is skipped when
            // Groups is null even if its flag bit is set.
            if (((((uint)flags)) & 0x8) > 0 && estResults.Groups != null)
            {
                SubroomComparison.CompareSubrooms(estResults.Groups, projAmts1.LaborMinimumVirtualizor, projAmts2.LaborMinimumVirtualizor, modification);
            }

            if (((((uint)flags)) & 0x20) > 0)
            {
                SalesTaxComparison.CompareSalesTaxes(estResults, projAmts1.EstData, projAmts2.EstData, modification);
            }

            if (((((uint)flags)) & 0x40) > 0)
            {
                CategoryComparison.CompareCategories(estResults.CategoryResults, projAmts1.LaborMinimumVirtualizor, projAmts2.LaborMinimumVirtualizor, modification);
            }

            if (((((uint)flags)) & 0x80) > 0)
            {
                AddlChargeComparison.CompareAdditionalCharges(estResults, projAmts1, projAmts2);
            }
        }

        /// <summary>
        /// Refreshes results already produced by Compare, using amounts the caller has accumulated
        /// again. The grouping structure and item pairing are kept; only item amounts are
        /// regenerated. Coverages are rebuilt only when the list is empty, so existing coverage
        /// indexes stay the same across updates.
        /// </summary>
        public static void UpdateComparisonResults(EstimateComparisonResults estResults, ProjAmounts projAmts1, ProjAmounts projAmts2, EstimateComparisonFlags flags)
        {
            if (estResults.Coverages.Count == 0)
            {
                GenerateCoverageMapping(projAmts1.EstData, projAmts2.EstData, ref estResults);
            }

            ItemComparison.RegenerateItemAmounts(estResults, projAmts1.LaborMinimumVirtualizor, projAmts2.LaborMinimumVirtualizor);

            PerformRemainingComparisons(estResults, projAmts1, projAmts2, flags, SysMath.IsFlagOn((uint)flags, (uint)EstimateComparisonFlags.Modification));
        }

#region Coverages

        /// <summary>
        /// Adds coverages from both estimates alternately by position, first estimate before
        /// second. Example: estimate 1 has [A, B, C] and estimate 2 has [B, D], so the calls go
        /// A(1), B(2), B(1), D(2), C(1). If the two B entries compare equal, the shared list
        /// becomes A, B, D, C and both estimates map their B ID to index 1.
        /// </summary>
        private static void GenerateCoverageMapping(EstDataBase estData1, EstDataBase estData2, ref EstimateComparisonResults results)
        {
            List<CoverageData> cov1 = GetCoverages(estData1);
            List<CoverageData> cov2 = GetCoverages(estData2);

            int est1CovCount = cov1.Count;
            int est2CovCount = cov2.Count;
            int maxCoverageCount = Math.Max(est1CovCount, est2CovCount);

            for (int i = 0; i < maxCoverageCount; i++)
            {
                if (i < est1CovCount)
                {
                    results.AddCoverage(cov1[i], true);
                }

                if (i < est2CovCount)
                {
                    results.AddCoverage(cov2[i], false);
                }
            }
        }

        /// <summary>
        /// Returns each coverage followed directly by its additional coverages, with the additional
        /// ones flagged. Names come from the translator's display form; when that is null or empty,
        /// the name is built from the ID and type.
        /// </summary>
        public static List<CoverageData> GetCoverages(EstDataBase estData)
        {
            List<CoverageData> coverages = new List<CoverageData>();
            ICoveragesDoc covDoc = estData.Estimate.Adm.CoverageLossInfo.Coverages;

            IEnumerable<ICoverageDoc> covList = covDoc.GetList(false);

            foreach (ICoverageDoc cov in covList)
            {
                int id = cov.ID;
                string name = estData.GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(cov.Name);

                if (string.IsNullOrEmpty(name))
                {
                    name = estData.GetCoverageDescContructedFromIdAndType(id, cov.Type);
                }
            
                coverages.Add(new CoverageData(id, name, cov.Type, false));
                // For additional coverages the fallback applies only when the display name is
                // null. The built name combines the additional coverage's ID with the parent
                // coverage's type.
                foreach (var acov in covDoc.GetListOfAdditionalCoverages(true, id))
                {
                    name = estData.GetCovDisplayName(acov);
                    if (name == null)
                    {
                        name = estData.GetCoverageDescContructedFromIdAndType(acov.ID, cov.Type);
                    }

                    coverages.Add(new CoverageData(acov.ID, name, acov.Type, true));
                }
            }
        
            return coverages;
        }
        #endregion //Coverages

#region Admin

        public static AdminComparisonResults CompareAdmin(EstDataBase estData1, EstDataBase estData2)
        {
            AdminComparisonResults admResults = new AdminComparisonResults();

            return admResults;
        }


#endregion

#region CheckForAndConvertPlusToAmpersandChanges

        /// <summary>
        /// Finds items that have the same ID in both estimates and qualify for conversion, then
        /// converts each one in estimate 1. IDs are collected first, so no item in estimate 1 is
        /// modified while its item list is being enumerated.
        /// </summary>
        private static void CheckPlusToAmpersandChanges(EstDataBase estData1, EstDataBase estData2, out string log)
        {
            List<int> linIDsToProcess = new List<int>();
            log = "";

            foreach (IItemDoc item in estData1.Estimate.GetItemsForSum(0, false))
            {
                if (((IProjectDoc)estData2.Estimate).Get(item.ID, out IItemDoc itemDoc2))
                {
                    CheckPlusToAmpersandChanges(estData1, item, estData2, itemDoc2, linIDsToProcess);
                }
            }

            foreach (int linID in linIDsToProcess)
            {
                // The containers are loaded again from the item ID, so each conversion works from
                // the estimate data as it stands at that point.
                ITransferContainerWithItem trContainer1 = estData1.CreateNewTransferContainerWithItem();
                trContainer1.Item.GetFromLinObj(trContainer1.Container, estData1.GetGeneralDataProvider().GetTranslator(), estData1.Estimate, linID, null, ItemFlags.LinFill);
                ITransferContainerWithItem trContainer2 = estData2.CreateNewTransferContainerWithItem();
                trContainer2.Item.GetFromLinObj(trContainer2.Container, estData2.GetGeneralDataProvider().GetTranslator(), estData2.Estimate, linID, null, ItemFlags.LinFill);

                ChangeItemToAmpersandItem(estData1, trContainer1, trContainer2, ref log);
            }
        }

        /// <summary>
        /// An item qualifies when it is "+" in estimate 1 and "&amp;" in estimate 2, and both sides
        /// have a nonzero extended price for the "+" activity with an empty error message. Only the
        /// ID is recorded here; the item is loaded again before it is converted.
        /// </summary>
        private static void CheckPlusToAmpersandChanges(EstDataBase estData1, IItemDoc itemDoc1, EstDataBase estData2, IItemDoc itemDoc2, List<int> linIDsToProcess)
        {
            ITransferContainerWithItem trContainer1 = estData1.CreateNewTransferContainerWithItem();
            trContainer1.Item.GetFromLinObj(trContainer1.Container,estData1.GetGeneralDataProvider().GetTranslator(), estData1.Estimate, itemDoc1.ID, null, ItemFlags.LinFill);
            ITransferContainerWithItem trContainer2 = estData2.CreateNewTransferContainerWithItem();
            trContainer2.Item.GetFromLinObj(trContainer2.Container,estData2.GetGeneralDataProvider().GetTranslator(), estData2.Estimate, itemDoc2.ID, null, ItemFlags.LinFill);

            if (trContainer1.Item.Act == "+" && trContainer2.Item.Act == "&")
            {
                if (SysMath.CompareDoubles(trContainer1.Item.GetExtendedPrice("+", trContainer1.Item.Qty, out string errorMsg, estData1.GetUnitPriceDecPlaces()), 0) != 0 && errorMsg.Length == 0)
                {
                    if (SysMath.CompareDoubles(trContainer2.Item.GetExtendedPrice("+", trContainer2.Item.Qty, out errorMsg, estData2.GetUnitPriceDecPlaces()), 0) != 0 && errorMsg.Length == 0)
                    {
                        linIDsToProcess.Add(itemDoc1.ID);
                    }
                }
            }
        }


        /// <summary>
        /// Splits estimate 1's "+" unit price between the "+" and "-" activities in the proportion
        /// of estimate 2's ACV for those activities. It then marks the item "&amp;" and writes it
        /// back to estimate 1. Example: estimate 2 ACVs of 60 for "+" and 40 for "-" give a ratio
        /// of 0.6, so a unit price of 50 becomes 30 for "+" and 20 for "-".
        /// </summary>
        private static void ChangeItemToAmpersandItem(EstDataBase estData1, ITransferContainerWithItem trContainer1, ITransferContainerWithItem trContainer2, ref string log)
        {
            ITransferItemDoc trItem1 = trContainer1.Item;
            ProjExtendedPriceCalculator epCalc = new ProjExtendedPriceCalculator(estData1);
            double item2AcvFor2ndAct = GetACVForItemAct(epCalc, trContainer2, "+");
            double item2FlAcvFor2ndAct = GetACVForItemAct(epCalc, trContainer2, "-");
            double item2Acv = item2AcvFor2ndAct + item2FlAcvFor2ndAct;
            // With no ACV in estimate 2 there is no ratio to apply. Returning here also avoids
            // dividing by zero, and the item is left unchanged.
            if (SysMath.CompareDoubles(item2Acv, 0) == 0)
            {
                return;
            }

            double item1FlacvToOcvRatio = item2AcvFor2ndAct / item2Acv;
            double origUnitPrice = trItem1.GetUnitPrice("+", epCalc.NumUnitPriceDecPlaces);
            double new2ndActUnitPrice = SysMath.Round(origUnitPrice * item1FlacvToOcvRatio, epCalc.NumUnitPriceDecPlaces);
            double newFlActUnitPrice = SysMath.Round(origUnitPrice - new2ndActUnitPrice, epCalc.NumUnitPriceDecPlaces); // To keep rounding errors at a minimum, always round new Function Level (FL) ACV to remaining difference from New clss-1 ACV.

            int amtDecimalPlaces = estData1.GetUnitPriceDecPlaces();
            ITransferItemActivityDoc flActFor1stItem = trItem1.ItemActivities.GetByActivity("+");
            // In the example, 30 - 50 = -20 is added to the "+" distributed total, which lowers
            // its share to 30.
            double flDistAmt = SysMath.Round(new2ndActUnitPrice - origUnitPrice, epCalc.NumUnitPriceDecPlaces);
            flActFor1stItem.AddToDistributedTotal(flDistAmt, trContainer1.GetItemCategory(), trItem1.Homeowner, amtDecimalPlaces, estData1.GetGeneralDataProvider().GetTranslator(), estData1.Estimate.EmbeddedPL.NonEnglishBased, false);

            ITransferItemActivityDoc flActFor2ndItem = trItem1.ItemActivities.FindActivityCreateIfNeeded("-");
            // The "-" activity is created if it is missing and receives the remainder, 20 in the
            // example.
            flActFor2ndItem.SetUnitPrice(newFlActUnitPrice, trItem1.Homeowner, amtDecimalPlaces);

            trItem1.Act = "&";
            // This call is what changes estimate 1; until then the edits exist only in the
            // transfer container.
            estData1.LIN_ModifyItemNoPLCheck(trItem1.RefItemID, trContainer1, false, false, true, true);
        }


        /// <summary>
        /// ACV for one activity is the rounded total price minus the rounded recoverable
        /// depreciation total. A missing part counts as 0, so an activity with neither part yields
        /// 0.
        /// </summary>
        private static double GetACVForItemAct(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act)
        {
            ProjExtendedPriceData oeExtendedData = new ProjExtendedPriceData();
            oeExtendedData.GetFromTransferItem(epc, trContainer, act, out _);
            ExtendedPriceData itemExPriceData = oeExtendedData.GetItem();
            itemExPriceData?.Round();
            ExtendedPriceData itemExRecDeprecData = oeExtendedData.GetRecDeprec();
            itemExRecDeprecData?.Round();
            double itemTotalPrice = itemExPriceData != null ? itemExPriceData.TotalPrice : 0;
            double itemTotalRecDeprec = itemExRecDeprecData != null ? itemExRecDeprecData.TotalPrice : 0;
            return (itemTotalPrice - itemTotalRecDeprec);
        }

#endregion //ConvertPlusToAmpersandChanges
    }
}
