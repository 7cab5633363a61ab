/*
 * Builds a variation report comparing estimate values with price list values and saves it to a
 * file. The two-argument Run accumulates a VariationAmounts and passes it to the three-argument
 * Run. That overload fills the header and the cover sheet (claim number, dates, operator,
 * estimator, both price lists). It then adds one entry per line item that differs from the price
 * list. After the items it adds base service charges and labor minimums through the private
 * helpers, and finally rounded totals. When the Xm8State profile code is "2T", variation types,
 * item notes and per-type totals are left out.
 */
namespace Ixrerio.Rpt.DataReports
{
    using System;

    using Core.Interface.ITables;
    using Core.Sys;

    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.PL;
    using Ixrerio.Busi.ProjAccum;
    using Ixrerio.Data;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.Contact;
    using Ixrerio.Interface.ITables;

    public static class VariationXml
    {
        /// <summary>
        /// Accumulate runs here because the other overload only reads Items, the subtotals, the
        /// base service charges and the labor minimums from varAmounts.
        /// </summary>
        public static Boolean Run(EstData estData, String fileName)
        {
            VariationAmounts varAmounts = new VariationAmounts(estData);
            varAmounts.Accumulate();
            return Run(estData, fileName, varAmounts);
        }

        /// <summary>
        /// Expects varAmounts to be accumulated already. Nothing here recalculates it.
        /// </summary>
        public static Boolean Run(EstData estData, String fileName, VariationAmounts varAmounts)
        {
            VariationReportDoc varRpt = new VariationReportDoc(estData.Info.ProfileCode);

            VarHeaderDoc varHeader = new VarHeaderDoc(varRpt);
            varHeader.DateCreated = new XWDateTime(true);
            varHeader.CompanyName = estData.Prm.CompanyHeader.Name;

            VarCoversheetDoc varCoverSheet = new VarCoversheetDoc(varRpt);
            // The claim number is the file number when the FileNumbers feature is available;
            // otherwise it is the claim recorded in the coverage loss info.
            if (estData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.FileNumbers))
            {
                varCoverSheet.ClaimNumber = estData.Adm.FileNumber;
            }
            else
            {
                varCoverSheet.ClaimNumber = estData.Adm.CoverageLossInfo.Claim;
            }

            VarCSDatesDoc varCoverSheetDates = new VarCSDatesDoc(varCoverSheet);
            varCoverSheetDates.DateCompleted = estData.Adm.DateProjectCompleted;
            varCoverSheetDates.DateReceived = estData.Adm.DateReceived;

            VarCSOperatorDoc varCoverSheetOperator = new VarCSOperatorDoc(varCoverSheet);
            varCoverSheetOperator.ID = estData.Info.User;
            varCoverSheetOperator.Name = estData.Info.UserName;

            VarCSEstimatorDoc varCoverSheetEstimator = new VarCSEstimatorDoc(varCoverSheet);
            varCoverSheetEstimator.QuickCode = estData.Contacts.Estimator.QuickCode;
            varCoverSheetEstimator.Name = estData.Contacts.Estimator.Name;

            VarCSChkPointPLDoc varCoverSheetCheckPtPriceList = new VarCSChkPointPLDoc(varCoverSheet);
            String plName = estData.Prm.CheckPointPriceList;
            varCoverSheetCheckPtPriceList.Name = plName;
            PriceListRecord plRec;
            // The name is always written, but the description is filled only when the name is
            // non-empty, the tables are loaded and the price list is found. plRec is reused for
            // the estimate price list lookup below.
            if (plName.Length > 0 && estData.Xm8Tables != null && estData.Xm8Tables.PriceList.Get(plName, out plRec))
            {
                varCoverSheetCheckPtPriceList.Description = plRec.Description;
            }

            VarCSEstimatePLDoc varCoverSheetEstPriceList = new VarCSEstimatePLDoc(varCoverSheet);
            plName = estData.Prm.PriceList;
            varCoverSheetEstPriceList.Name = plName;
            if (plName.Length > 0 && estData.Xm8Tables != null && estData.Xm8Tables.PriceList.Get(plName, out plRec))
            {
                varCoverSheetEstPriceList.Description = plRec.Description;
            }
            varCoverSheetEstPriceList.LaborEfficiency =
                LaborEfficienciesParam.GetLabelText(estData.Prm.LaborEfficienciesTypeValue, false, estData.Xm8State);

            VarVariationDoc varVariation = new VarVariationDoc(varRpt);
            // This one flag controls three things: the VariationType fields, the item notes and
            // the four per-type totals.
            Boolean includeVarTypeColumn = estData.Xm8State.ProfileCode != "2T";
            // The items section is created only when Items is non-empty. If every item is then
            // skipped, an empty section remains.
            if (varAmounts.Items.Count > 0)
            {
                VarItemsDoc varItems = new VarItemsDoc(varVariation);
                SysSortedList<VariationUsageItem> varItemsTest = varAmounts.Items;
                // sumNum counts only the items written, so IDs stay contiguous (SUM0, SUM1) even
                // when items are skipped. varNoteNum runs across all items, so note IDs are unique
                // in the report. For example, two notes on the first item and one on the next give
                // NOT0, NOT1 and NOT2.
                Int32 varNoteNum = 0;
                Int32 sumNum = 0;
                foreach (VariationUsageItem item in varItemsTest)
                {
                    // An item is left out only if both its price and its description match the
                    // price list. A difference in either one puts it in the report.
                    if (item.SameAsPriceList && item.SameDescriptionAsPriceList)
                    {
                        continue;
                    }
                    VarItemDoc varItem = new VarItemDoc();
                    
                    varItem.ID = "SUM" + sumNum++;

                    varItem.Category = item.CategoryCode;
                    varItem.Selector = item.SelectorCode;
                    varItem.Activity = item.ActivityCode;
                    // The difference is estimate extended price minus price list extended price,
                    // rounded to 2 places. For example, 125.456 - 120.00 = 5.456 gives 5.46.
                    varItem.AmountDifferent = SysMath.Round(item.ExtendedPrice - item.PriceListExtendedPrice, 2);
                    if (includeVarTypeColumn)
                    {
                        varItem.VariationType = item.VariationType;
                    }

                    VarItemInfoDoc plInfo = varItem.PriceList;
                    // Items missing from the price list get the localized "not found" text in the
                    // en-US culture instead of a price list description.
                    plInfo.Description = item.ExistsInPriceList ? item.PriceListDescription : RC.GetCultureStr("PROJACCUM_PL_NOT_FOUND", "en-US");
                    plInfo.Quantity = SysMath.Round(item.Quantity, 2);
                    plInfo.Unit = item.PriceListUnit;
                    // Unit prices use the estimate's configured decimal places, while quantities
                    // and costs always use 2.
                    plInfo.UnitPrice = SysMath.Round(item.PriceListUnitPrice, estData.QuickLookup.UnitPriceDecPlaces);
                    plInfo.Cost = SysMath.Round(item.PriceListExtendedPrice, 2);
                    plInfo.RoundingError = item.PLRoundingIssue();

                    VarItemInfoDoc estInfo = varItem.Estimate;
                    estInfo.Description = item.Description;
                    estInfo.Quantity = SysMath.Round(item.Quantity, 2);
                    estInfo.Unit = item.Unit;
                    estInfo.UnitPrice = SysMath.Round(item.UnitPrice, estData.QuickLookup.UnitPriceDecPlaces);
                    estInfo.Cost = SysMath.Round(item.ExtendedPrice, 2);
                    estInfo.RoundingError = item.RoundingIssue();

                    VariationUnitPriceInfo estUPInfo = item.UnitPriceInfo;
                    VariationUnitPriceInfo plUPInfo = item.PriceListUnitPriceInfo;
                    // Each component difference is the estimate value minus the price list value.
                    // NonContractorSuppliedMaterial maps to Material, ContractorSuppliedMaterial
                    // to Supplies and Labor to RetailLabor.
                    Double materialDiff = estUPInfo.NonContractorSuppliedMaterial - plUPInfo.NonContractorSuppliedMaterial;
                    Double suppliesDiff = estUPInfo.ContractorSuppliedMaterial - plUPInfo.ContractorSuppliedMaterial;
                    Double equipmentDiff = estUPInfo.Equipment - plUPInfo.Equipment;
                    Double retailLaborDiff = estUPInfo.Labor - plUPInfo.Labor;
                    Double mktCondDiff = estUPInfo.MarketConditions - plUPInfo.MarketConditions;
                    Double upDiff = materialDiff + suppliesDiff + equipmentDiff + retailLaborDiff + mktCondDiff;
                    // The breakdown is written only when the summed difference is non-zero.
                    // Components that cancel, such as material +2.00 and labor -2.00, sum to zero,
                    // so no breakdown is written even though the parts differ.
                    if (!SysMath.IsZero(upDiff))
                    {
                        VarItemUnitPriceDiffDoc upDiffItem = varItem.UnitPriceDifference;
                        upDiffItem.Material = SysMath.Round(materialDiff, 2);
                        upDiffItem.Supplies = SysMath.Round(suppliesDiff, 2);
                        upDiffItem.Equipment = SysMath.Round(equipmentDiff, 2);
                        upDiffItem.RetailLabor = SysMath.Round(retailLaborDiff, 2);
                        upDiffItem.MarketConditions = SysMath.Round(mktCondDiff, 2);
                        upDiffItem.AmountDifferent = SysMath.Round(upDiff, 2);
                    }
                    if (includeVarTypeColumn)
                    {
                        SysSortedList<String> notes = item.Notes;
                        if (notes.Count > 0)
                        {
                            VarItemNotesDoc itemNotes = varItem.ItemNotes;
                            foreach (String note in notes)
                            {
                                VarItemNoteDoc result = new VarItemNoteDoc();
                                result.ID = "NOT" + varNoteNum;
                                result.NoteText = note;
                                itemNotes.Add(result);
                                varNoteNum++;
                            }
                        }
                    }
                    varItems.Add(varItem);
                }
            }
            // Base service charges and labor minimums are added whether or not any line items
            // exist.
            AddBaseServiceCharges(varAmounts.BaseServiceCharges, varVariation, estData.QuickLookup.UnitPriceDecPlaces);
            AddLaborMinimums(varAmounts.LaborMinimums, varVariation, includeVarTypeColumn);

            VarTotalsDoc varTotals = new VarTotalsDoc();
            varTotals.PriceListTotal = SysMath.Round(varAmounts.PriceListSubtotal, 2);
            varTotals.EstimateTotal = SysMath.Round(varAmounts.EstimateSubtotal, 2);

            // GetVariationTotal is passed null for the overall difference. Below it is passed
            // specific VariationTypeEnum values for the per-type totals.
            varTotals.AmountDifferent = SysMath.Round(varAmounts.GetVariationTotal(null), 2);

            if (includeVarTypeColumn)
            {
                varTotals.BasicTotal = SysMath.Round(varAmounts.GetVariationTotal(VariationTypeEnum.Basic), 2);
                varTotals.NFCPTotal = SysMath.Round(varAmounts.GetVariationTotal(VariationTypeEnum.NFCP), 2);
                varTotals.NotInPLTotal = SysMath.Round(varAmounts.GetVariationTotal(VariationTypeEnum.NotInPL), 2);
                varTotals.ItemZeroTotal = SysMath.Round(varAmounts.GetVariationTotal(VariationTypeEnum.ItemZeroInPL), 2);
            }

            // The totals are attached to the variation section last, after the items, charges and
            // labor minimums.
            varVariation.Totals = varTotals;

            // Returns Save's result for the whole report built above.
            return varRpt.Save(fileName, false);
        }

        /// <summary>
        /// Writes an entry for each charge whose quantity or unit price differs from the price
        /// list, as judged by CompareDoubles. If both match, the charge is skipped even when its
        /// extended prices differ. The section is created whenever the list is non-empty, so it can
        /// end up empty.
        /// </summary>
        private static void AddBaseServiceCharges([NotNull] SysSortedList<VariationBSCItem> bscs,
            [NotNull] VarVariationDoc varEle, Int32 unitPriceDecPlaces)
        {
            if (bscs.Count > 0)
            {
                VarBSCItemsDoc varBSCItems = new VarBSCItemsDoc(varEle);
                Int32 bscNum = 0;
                foreach (VariationBSCItem bsc in bscs)
                {
                    Boolean sameQty = SysMath.CompareDoubles(bsc.Quantity, bsc.PriceListQuantity) == 0;
                    Boolean sameUP = SysMath.CompareDoubles(bsc.UnitPrice, bsc.PriceListUnitPrice) == 0;
                    if (!sameQty || !sameUP)
                    {
                        VarBSCItemDoc varBSC = new VarBSCItemDoc();
                        // bscNum advances only for charges written, which keeps the IDs BSC0, BSC1
                        // contiguous.
                        varBSC.ID = "BSC" + bscNum++;

                        varBSC.TradeCode = bsc.Code;
                        varBSC.AmountDifferent = SysMath.Round(bsc.ExtendedPrice - bsc.PriceListExtendedPrice, 2);

                        VarItemInfoDoc plInfo = varBSC.PriceList;
                        // The charge holds a single description and unit, so the price list side
                        // and the estimate side show the same text.
                        plInfo.Description = bsc.Description;
                        plInfo.Quantity = SysMath.Round(bsc.PriceListQuantity, 2);
                        plInfo.Unit = bsc.Unit;
                        plInfo.UnitPrice = SysMath.Round(bsc.PriceListUnitPrice, unitPriceDecPlaces);
                        plInfo.Cost = SysMath.Round(bsc.PriceListExtendedPrice, 2);

                        VarItemInfoDoc estInfo = varBSC.Estimate;
                        estInfo.Description = bsc.Description;
                        estInfo.Quantity = SysMath.Round(bsc.Quantity, 2);
                        estInfo.Unit = bsc.Unit;
                        estInfo.UnitPrice = SysMath.Round(bsc.UnitPrice, unitPriceDecPlaces);
                        estInfo.Cost = SysMath.Round(bsc.ExtendedPrice, 2);

                        varBSCItems.Add(varBSC);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a standalone labor minimums container and assigns it to the variation section
        /// only when labMins is non-empty. The container is assigned even if every entry matches
        /// the price list and none is added.
        /// </summary>
        private static void AddLaborMinimums([NotNull] SysSortedList<String, VariationLaborMin> labMins,
            [NotNull] VarVariationDoc varEle, Boolean includeVarType)
        {
            if (labMins.Count > 0)
            {
                VarLaborMinimumsDoc varLabMins = new VarLaborMinimumsDoc();
                Int32 labMinNum = 0;
                foreach (VariationLaborMin labMin in labMins.Values)
                {
                    if (!labMin.SameAsPriceList())
                    {
                        VarLaborMinimumDoc varLabMin = new VarLaborMinimumDoc();
                        // Unlike the item and charge IDs, labor minimum IDs are plain numbers with
                        // no prefix, counting only the entries written.
                        varLabMin.ID = labMinNum++;
                        varLabMin.Code = labMin.Code;
                        // Amounts in this method are taken as given from VariationLaborMin, with
                        // no SysMath.Round call here.
                        varLabMin.AmountDifferent = labMin.GetVariationAmount();
                        if (includeVarType)
                        {
                            varLabMin.VariationType = labMin.VariationType;
                        }

                        VarLaborMinimumInfoDoc plInfo = varLabMin.PriceList;
                        // Labor minimums missing from the price list fall back to the same en-US
                        // "not found" text that line items use.
                        plInfo.Description = labMin.ExistsInPriceList ? labMin.PriceListDescription :
                            RC.GetCultureStr("PROJACCUM_PL_NOT_FOUND", "en-US");
                        plInfo.BaseAmount = labMin.PriceListBaseAmount;
                        // The price list adjusted amount is computed by a method call, while the
                        // estimate side reads the stored AdjustedAmount.
                        plInfo.AdjustedAmount = labMin.GetPriceListAdjustedAmount();

                        VarLaborMinimumInfoDoc estInfo = varLabMin.Estimate;
                        estInfo.Description = labMin.Description;
                        estInfo.BaseAmount = labMin.BaseAmount;
                        estInfo.AdjustedAmount = labMin.AdjustedAmount;
                        varLabMins.Add(varLabMin);
                    }
                }
                varEle.LaborMinimums = varLabMins;
            }
        }
    }
}
