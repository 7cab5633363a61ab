/*
 * Builds the estimate's subtotals in a fixed sequence: it chooses margin/markup or O&P addons,
 * then puts them and the project sales taxes on the RCV calculator, and on the ACV one when ACV is
 * component based. It then prices every item of every room container to build up the RCV and ACV
 * totals, the per-container breakdown and the architect fee base. Permit fees are computed only
 * after those item totals exist, because the schedule and percentage based permits read them. The
 * permits are then folded into the architect fee base before O&P is read from the accumulated
 * addons. Besides the Subtotals objects passed in, the calculation writes results back into the
 * project parameters and the XTSettings document. The same partial class also splits occupancy
 * square footage into above grade and basement parts, sums occupancy subtotals recursively and
 * computes an item's labor hours.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.XV;
using Ixrerio.Interface.ITables;

namespace XV
{
    #region Document Processing Code

    /// <summary>
    /// These are the implementation parts of the XVData abstract class. This type
    /// is kept separate from the main abstract implementation in order to keep
    /// the main abstract implementation code as succint as possible.
    /// </summary>
    public abstract partial class XVData
    {
        /// <summary>
        /// Calculates the subtotals, permits, O&amp;P and architect fee base of the estimate.
        /// </summary>
        protected void CalculateSubTotals(
            Subtotals subTotals,
            Subtotals subTotalsACV,
            PLRoomItemsInfoArray roomItemsInfoArray,
            bool acvIsComponentBased,
            double total,
            bool includeOP,
            bool includePermits
        )
        {
            // The project parameters are both read and written here. Residential-type O&P rates
            // come from them, commercial and agricultural rates are written back into Overhead,
            // Profit and CumulativeOP, and a permit fee entry may be added to PermitsAndFees. The
            // cast throws InvalidCastException if EstData is not a ProjectDoc.
            var prm = ((ProjectDoc)EstData).Prm;
            var projectTaxes = prm.SalesTaxes;
            // One addons object is built here. The same instance goes to the RCV calculator and,
            // when ACV is component based, to the ACV calculator, so both price items with
            // identical addon settings.
            var addons = new ExtendedPriceAddons();

            /*********************************
             * Determine O&P and/or margin-markup values.
             *********************************/

            #region Add Addon

            if (!Core.Data.BuildType.IsEldaVio && Xm8State.IsAvailable(AvailableEnum.MarginAndMarkup))
            {
                // Margin/markup applies only outside EldaVio builds and only when the
                // MarginAndMarkup feature is available. Both percents are copied and Method alone
                // decides which one applies; for example, IsMargin true selects Margin while
                // MarkupPercent still holds the project's markup.
                addons.Method = prm.IsMargin ? AddonsMethod.Margin : AddonsMethod.Markup;
                addons.MarginPercent = prm.Margin;
                addons.MarkupPercent = prm.Markup;
            }
            else
            {
                // Every other case falls to O&P. Residential, the two condo types and EldaVio
                // manufactured homes take overhead, profit and the cumulative flag straight from
                // the project, and commercial and agricultural derive a single rate from settings.
                // Any other type leaves the addon percents as constructed.
                addons.Method = AddonsMethod.OP;

                // Ported O&P Code for Commercial from CalcXVData - has been changed from Res O&P logic to this more case specific logic
                if (this.IsResidential || this.IsCondoBWI || this.IsCondoAB || (this.IsManHome && BuildType.IsEldaVio))
                {
                    // Define Addons for Res O and P
                    addons.OverheadPercent = prm.Overhead;
                    addons.ProfitPercent = prm.Profit;
                    addons.CumulativeOP = prm.CumulativeOP;
                }
                else if (this.IsCommercial
                         || this.IsAgricultural)
                {
                    var secondaryOccupanciesdoc = this.NewXVDoc.SecondaryOccupancies;
                    var SecondaryOccupanciesCount = secondaryOccupanciesdoc.GetCount();
                    if (SecondaryOccupanciesCount > 0)
                    {
                        var rcvAmount = 0.0;
                        var acvAmount = 0.0;
                        rcvAmount += this.PrimaryOccupancySubTotal;
                        if (acvIsComponentBased)
                        {
                            acvAmount += this.PrimaryOccupancyACVSubTotal;
                        }

                        SumAdditionalOccupanciesAmounts(secondaryOccupanciesdoc, ref rcvAmount, ref acvAmount,
                            acvIsComponentBased);
                    }

                    // Commercial settings are the default and agricultural ones replace them, so
                    // each flag pair is read from the settings of the estimate's own type.
                    var useOP = Settings.CmcUseOverheadAndProfit;
                    var useOPdefaults = Settings.CmcUseOverheadAndProfitDefaults;
                    if (this.IsAgricultural)
                    {
                        useOP = Settings.AgrUseOverheadAndProfit;
                        useOPdefaults = Settings.AgrUseOverheadAndProfitDefaults;
                    }

                    // Commercial and agricultural O&P is carried as one combined rate. Overhead is
                    // forced to 0 and made non-cumulative, and the whole rate goes into
                    // ProfitPercent below.
                    addons.OverheadPercent = 0.0;
                    addons.CumulativeOP = false;

                    var opPercent = 0.0;
                    if (useOP)
                    {
                        if (useOPdefaults)
                        {
                            List<XTPricingScheduleDoc> schedule;
                            if (IsAgricultural)
                            {
                                schedule = Settings.AgrOverheadAndProfitsSchedule;
                            }
                            else
                            {
                                schedule = Settings.CmcOverheadAndProfitsSchedule;
                            }

                            // The first band whose inclusive range BeginningAmount..EndAmount
                            // contains total wins, and the break stops the search, so a shared
                            // endpoint goes to the earlier band. With bands 0–100,000 at 10 and
                            // 100,000–500,000 at 8, a total of 100,000 gives 10 and 250,000 gives
                            // 8. A total outside all bands leaves the rate at 0. Each entry is
                            // cast to XTOverheadAndProfitDoc, which throws InvalidCastException
                            // for any other entry type.
                            var opSchedules = schedule.ToArray();
                            var opScheduleCount = schedule.Count;
                            var percentageRate = 0.0;
                            for (var opScheduleIndex = 0; opScheduleIndex < opScheduleCount; ++opScheduleIndex)
                            {
                                var op = (XTOverheadAndProfitDoc) opSchedules[opScheduleIndex];
                                if (total >= op.BeginningAmount && total <= op.EndAmount)
                                {
                                    percentageRate = op.PercentageRate;
                                    opPercent = percentageRate;
                                    break;
                                }
                            }

                            // In the EldaVio build the band rate only counts when
                            // UseIncludesProfit is set. Otherwise both the profit addon and the
                            // stored rate are zero.
                            if (Core.Data.BuildType.IsEldaVio)
                            {
                                if (UseIncludesProfit)
                                {
                                    addons.ProfitPercent = percentageRate;
                                }
                                else
                                {
                                    addons.ProfitPercent = 0.0;
                                    opPercent = 0.0;
                                }
                            }
                            else
                            {
                                addons.ProfitPercent = percentageRate;
                            }

                            // XTSettings records percentageRate, the band rate, not opPercent. In
                            // an EldaVio build without UseIncludesProfit it therefore still holds
                            // the band rate while the profit addon and the project rate are 0.
                            var defaultSetting = this.NewXVDoc.XTSettings;
                            if (IsCommercial)
                            {
                                defaultSetting.CmcOverheadAndProfitPercentageRate = percentageRate;
                            }
                            else if (IsAgricultural)
                            {
                                defaultSetting.AgrOverheadAndProfitPercentageRate = percentageRate;
                            }

                            // Logging throughout this method is suppressed for auxiliary
                            // structures; the calculations themselves run the same.
                            if (!IsAuxiliaryStructures)
                                LogCalcResult("Overhead and Profit Rate = {0:F1}%", percentageRate);
                        }
                        else
                        {
                            // Without schedule defaults, one fixed O&P percent from settings
                            // applies whatever the total. The same EldaVio UseIncludesProfit
                            // gating as on the band path decides whether it counts.
                            if (IsCommercial)
                            {
                                if (Core.Data.BuildType.IsEldaVio)
                                {
                                    if (UseIncludesProfit)
                                    {
                                        addons.ProfitPercent = Settings.CmcOverheadAndProfitPercent;
                                        opPercent = Settings.CmcOverheadAndProfitPercent;
                                    }
                                    else
                                    {
                                        addons.ProfitPercent = 0.0;
                                        opPercent = 0.0;
                                    }
                                }
                                else
                                {
                                    addons.ProfitPercent = Settings.CmcOverheadAndProfitPercent;
                                    opPercent = Settings.CmcOverheadAndProfitPercent;
                                }
                            }
                            else if (IsAgricultural)
                            {
                                if (Core.Data.BuildType.IsEldaVio)
                                {
                                    if (UseIncludesProfit)
                                    {
                                        addons.ProfitPercent = Settings.AgrOverheadAndProfitPercent;
                                        opPercent = Settings.AgrOverheadAndProfitPercent;
                                    }
                                    else
                                    {
                                        addons.ProfitPercent = 0.0;
                                        opPercent = 0.0;
                                    }
                                }
                                else
                                {
                                    addons.ProfitPercent = Settings.AgrOverheadAndProfitPercent;
                                    opPercent = Settings.AgrOverheadAndProfitPercent;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With O&P switched off for this type, there is no profit addon and the
                        // project rate becomes 0.
                        addons.ProfitPercent = 0.0;
                        opPercent = 0.0;
                    }

                    // The derived rate is written back so the project parameters match the
                    // commercial or agricultural addons: overhead 0, profit equal to opPercent,
                    // non-cumulative. This write happens only for those two types.
                    prm.Overhead = 0.0;
                    prm.Profit = opPercent;
                    prm.CumulativeOP = false;
                }
            }

            // Addons must be on the calculators before the item loop below, because each item is
            // priced through subTotals.EPC. The ACV subtotals get the same instance only when ACV
            // is component based; otherwise subTotalsACV is not touched anywhere in this method.
            subTotals.EPC.Addons = addons;
            if (acvIsComponentBased)
            {
                if (this.IsCommercial
                    || this.IsAgricultural)
                {
                    subTotalsACV.EPC.Addons = addons;
                }
                else
                {
                    subTotalsACV.EPC.Addons = addons;
                }
            }

            #endregion

            #region Set Sales Taxes

            // Project sales taxes go on both calculators before any item is priced, for the same
            // ordering reason as the addons.
            subTotals.EPC.SetSalesTaxes(projectTaxes);
            if (acvIsComponentBased)
            {
                subTotalsACV.EPC.SetSalesTaxes(projectTaxes);
            }

            #endregion

            #region Set Totals/Breakdown totals for each stuff's container

            // Each room container can yield one breakdown entry. All of its items add to the RCV
            // and ACV totals and to the architect fee base.
            var roomsCount = roomItemsInfoArray.Count;
            for (var roomContainerIndex = 0; roomContainerIndex < roomsCount; ++roomContainerIndex)
            {
                var roomContainerInfo = roomItemsInfoArray[roomContainerIndex];
                var breakdownTotal = 0.0;
                TransferItemDoc transferItemDoc = null;
                // GetFirstItem fills transferItemDoc and returns false for an empty container,
                // which goes straight to the breakdown check with a total of 0. GetNextItem
                // advances from the current item and ends the loop when it returns false.
                if (roomContainerInfo.Container.Items.GetFirstItem(out transferItemDoc))
                {
                    do
                    {
                        // A fresh price object per item is filled from the transfer item using the
                        // RCV calculator, giving the item's priced data and its depreciation.
                        var projExtendedPriceData = new ProjExtendedPriceData();
                        string unitOfMeasureCode;
                        projExtendedPriceData.GetFromTransferItem(subTotals.EPC, transferItemDoc,
                            out unitOfMeasureCode);
                        // A missing result is treated as an empty ExtendedPriceData, so the sums
                        // below always add an object rather than null.
                        var extendedPriceData = projExtendedPriceData.GetItem() ?? new ExtendedPriceData();
                        var depreciationData = projExtendedPriceData.GetDeprec() ?? new ExtendedPriceData();

                        // Sum ITEM total
                        subTotals.TotalEPD = subTotals.TotalEPD + extendedPriceData;
                        // The item net of depreciation feeds the ACV architect base. With
                        // DepreciateOverheadAndProfit it also feeds the ACV total, while RCV
                        // totals always take the gross value.
                        var extendedPriceDataWithDepreciation =
                            extendedPriceData - depreciationData;

                        // Sum ACV / ACV Depreciation / ACV Other O&P / ACV Pre-Claim total
                        if (this.DepreciateOverheadAndProfit)
                        {
                            // CopyOverhead and Profit Depreciation to the OP totals
                            // As V2.7 server uses extended price data ACV depreciation
                            // which is the same as RCV depreciation
                            if (acvIsComponentBased)
                            {
                                // Here the ACV total reuses the net value from the single RCV
                                // pricing, with no second pricing pass.
                                subTotalsACV.TotalEPD =
                                    subTotalsACV.TotalEPD + extendedPriceDataWithDepreciation;
                            }
                        }
                        else
                        {
                            // Without DepreciateOverheadAndProfit the item is priced a second
                            // time, again through subTotals.EPC. The ACV total then takes this
                            // second net value instead of the first.
                            if (acvIsComponentBased)
                            {
                                var tempEPD2 = new ProjExtendedPriceData();

                                // Addresses the issue with replacement labor not depreciating.
                                // Please do not remove!
                                var isManHomeWithItemSpecificDepreciation =
                                    IsManHome && SysMath.CompareDoubles(NadaRCV_MH, 0) > 0
                                    && string.Equals(transferItemDoc.Code, MH_NADA_ITEM_CODE,
                                        System.StringComparison.Ordinal);

                                // The three depreciation flags are saved so that forcing them on
                                // for the one manufactured home item does not carry over to later
                                // items. Forcing happens only when IsManHome holds, NadaRCV_MH
                                // compares above 0 and the item code matches MH_NADA_ITEM_CODE by
                                // ordinal comparison.
                                var storedEPC_Material = subTotals.EPC.IsDepreciateMaterial;
                                var storedEPC_Tax = subTotals.EPC.IsDepreciateTaxes;
                                var storedEPC_NonMaterial = subTotals.EPC.IsDepreciateNonMaterial;

                                // The forced flags are set on subTotals.EPC, the same calculator
                                // the RCV pricing above used.
                                if (isManHomeWithItemSpecificDepreciation)
                                {
                                    subTotals.EPC.IsDepreciateMaterial = true;
                                    subTotals.EPC.IsDepreciateTaxes = true;
                                    subTotals.EPC.IsDepreciateNonMaterial = true;
                                }

                                // Sum Depreciation with ACV
                                tempEPD2.GetFromTransferItem(subTotals.EPC, transferItemDoc, out unitOfMeasureCode);
                                var second_extendedPriceData = tempEPD2.GetItem() ?? new ExtendedPriceData();
                                var second_depreciationData = tempEPD2.GetDeprec() ?? new ExtendedPriceData();
                                var second_extendedPriceDataWithDepreciation =
                                    second_extendedPriceData - second_depreciationData;
                                subTotalsACV.TotalEPD = subTotalsACV.TotalEPD + second_extendedPriceDataWithDepreciation;

                                // Restoring right after the second pricing keeps the flags forced
                                // for exactly one GetFromTransferItem call.
                                if (isManHomeWithItemSpecificDepreciation)
                                {
                                    subTotals.EPC.IsDepreciateMaterial = storedEPC_Material;
                                    subTotals.EPC.IsDepreciateTaxes = storedEPC_Tax;
                                    subTotals.EPC.IsDepreciateNonMaterial = storedEPC_NonMaterial;
                                }
                            }
                        }

                        // The container's breakdown total adds up each item's RCV subtotal,
                        // whichever ACV path ran above.
                        breakdownTotal += projExtendedPriceData.GetRcvSubtotal();

                        #region Calculate Architect Fee

                        // For the architect fee base, RCV adds the gross item value and ACV the
                        // net value. Residential items in the DR group are always left out, and
                        // items in the ADDTL group are left out exactly when
                        // ResIncludeAdditionalFeatures is true. So with the setting true, an ADDTL
                        // item is excluded, and with it false the item is included.
                        if (IsResidential)
                        {
                            if ((!(String.Equals(roomContainerInfo.Grouping, "ADDTL",
                                       System.StringComparison.Ordinal)) ||
                                 !Settings.ResIncludeAdditionalFeatures) &&
                                (roomContainerInfo.Grouping != "DR"))
                            {
                                subTotals.ArchBaseEPD = subTotals.ArchBaseEPD + extendedPriceData;
                                if (acvIsComponentBased)
                                {
                                    subTotalsACV.ArchBaseEPD =
                                        subTotalsACV.ArchBaseEPD + extendedPriceDataWithDepreciation;
                                }
                            }
                        }
                        else if (IsCommercial)
                        {
                            // Commercial applies the same ADDTL rule with
                            // CmcIncludeAdditionalFeatures but has no DR exclusion.
                            if ((!(String.Equals(roomContainerInfo.Grouping, "ADDTL",
                                       System.StringComparison.Ordinal)) ||
                                 !Settings.CmcIncludeAdditionalFeatures))
                            {
                                subTotals.ArchBaseEPD = subTotals.ArchBaseEPD + extendedPriceData;
                                if (acvIsComponentBased)
                                {
                                    subTotalsACV.ArchBaseEPD =
                                        subTotalsACV.ArchBaseEPD + extendedPriceDataWithDepreciation;
                                }
                            }
                        }
                        else if (IsAgricultural)
                        {
                            // Agricultural mirrors the commercial rule using
                            // AgrIncludeAdditionalFeatures.
                            if ((!(String.Equals(roomContainerInfo.Grouping, "ADDTL",
                                       System.StringComparison.Ordinal)) ||
                                 !Settings.AgrIncludeAdditionalFeatures))
                            {
                                subTotals.ArchBaseEPD = subTotals.ArchBaseEPD + extendedPriceData;
                                if (acvIsComponentBased)
                                {
                                    subTotalsACV.ArchBaseEPD =
                                        subTotalsACV.ArchBaseEPD + extendedPriceDataWithDepreciation;
                                }
                            }
                        }
                        else if (IsManHome)
                        {
                            // Manufactured homes leave the group decision to
                            // IncludeGrpInManHomeArchFees. Any other estimate type adds nothing to
                            // the architect base.
                            if (IncludeGrpInManHomeArchFees(roomContainerInfo.Grouping))
                            {
                                subTotals.ArchBaseEPD = subTotals.ArchBaseEPD + extendedPriceData;
                                if (acvIsComponentBased)
                                {
                                    subTotalsACV.ArchBaseEPD =
                                        subTotalsACV.ArchBaseEPD + extendedPriceDataWithDepreciation;
                                }
                            }
                        }

                        #endregion
                    } while (roomContainerInfo.Container.Items.GetNextItem(transferItemDoc, out transferItemDoc));
                }

                // A container is left out of the breakdown only when its total is exactly 0 and
                // its group code is empty. A total of 0 with group "DR" still gets an entry, as
                // does a total of 1,250 with an empty group. Headers and totals are added in
                // pairs, so BDHeaders and BDTotals stay index aligned.
                if (!(breakdownTotal == 0.0 && roomItemsInfoArray[roomContainerIndex].Grouping.Length == 0))
                {
                    var headerCode = roomItemsInfoArray[roomContainerIndex].Grouping;
                    subTotals.BDHeaders.Add(headerCode);
                    subTotals.BDTotals.Add(breakdownTotal);
                    if (!IsAuxiliaryStructures)
                        LogCalcResult("Breakdown amount for {0} = {1}", headerCode,
                            breakdownTotal.ToString("N2", SysLang.CULTURE_INFO_ENGLISH_US));
                }
            }
            #endregion

            // The subtotal is the base price of all accumulated items, before permits; the log
            // labels it as the amount before taxes.
            var subtotal = subTotals.TotalEPD.BasePrice;
            subTotals.Subtotal = subtotal;
            if (!IsAuxiliaryStructures)
                LogCalcResult("SubTotal before Taxes = {0:F2}", subtotal);
            if (acvIsComponentBased)
            {
                // The ACV subtotal is likewise the base price of its own accumulated items.
                subTotalsACV.Subtotal = subTotalsACV.TotalEPD.BasePrice;
                if (!IsAuxiliaryStructures)
                    LogCalcResult("ACV Subtotal before Taxes = {0:F2}", subTotalsACV.Subtotal);
            }

            #region Calculate Permit Fees

            // Both permit accumulators start as new objects and are filled only through
            // SetPermitAmount. When the schedule path finds no matching band, neither is passed
            // on, so they stay as constructed.
            var permitTotalData = new ExtendedPriceData();
            var acvPermitTotalData = new ExtendedPriceData();
            if (this.IsCommercial
                || this.IsAgricultural)
            {
                PermitFeeDoc permitFeeDoc;
                // Commercial and agricultural need at least one permit entry, so an empty list
                // gets a new one with the next available ID. Whether new or existing, the first
                // entry is then set to a flat calculation type.
                if (prm.PermitsAndFees.GetFirst(out permitFeeDoc) == false)
                {
                    var newPermitFeeDoc = new PermitFeeDoc();
                    newPermitFeeDoc.ID = prm.PermitsAndFees.NextAvailableID;
                    permitFeeDoc = newPermitFeeDoc;
                    prm.PermitsAndFees.Add(permitFeeDoc);
                }

                permitFeeDoc.CalculationType = PermitFeeCalcType.Flat;
                var usePermits = Settings.CmcUsePermits;
                var usePermitDefaults = Settings.CmcUsePermitDefaults;
                if (this.IsAgricultural)
                {
                    usePermits = Settings.AgrUsePermits;
                    usePermitDefaults = Settings.AgrUsePermitDefaults;
                }

                // Permit amounts are driven by the RCV base price subtotal. acvTotalSubtotal stays
                // 0 unless ACV is component based, and it is only read in that case.
                if (usePermits)
                {
                    var totalSubtotal = subTotals.TotalEPD.BasePrice;
                    var acvTotalSubtotal = 0.0;
                    if (acvIsComponentBased)
                    {
                        acvTotalSubtotal = subTotalsACV.TotalEPD.BasePrice;
                    }

                    var permitAmount = 0.0;

                    if (usePermitDefaults)
                    {
                        var defaultSettings = Settings;
                        List<XTPricingScheduleDoc> schedule;
                        if (IsAgricultural)
                        {
                            schedule = defaultSettings.AgrPermitsSchedule;
                        }
                        else
                        {
                            schedule = defaultSettings.CmcPermitsSchedule;
                        }

                        // The band lookup matches the RCV subtotal against inclusive ranges and
                        // the first match wins; the rate is a percent divided by 100. For example,
                        // rate 2 and subtotal 300,000 give 0.02 × 300,000 = 6,000. Each entry is
                        // cast to XTPermitDoc, which throws InvalidCastException for any other
                        // entry type.
                        var permitSchedules = schedule.ToArray();
                        var permitScheduleCount = schedule.Count;
                        var permitPercentageRate = 0.0;
                        for (var permitIndex = 0; permitIndex < permitScheduleCount; ++permitIndex)
                        {
                            var op = (XTPermitDoc) permitSchedules[permitIndex];
                            if (totalSubtotal >= op.BeginningAmount && totalSubtotal <= op.EndAmount)
                            {
                                permitPercentageRate = op.PercentageRate / 100.0;
                                permitAmount = permitPercentageRate * totalSubtotal;
                                if (acvIsComponentBased)
                                {
                                    double calculatedACVAmount;
                                    // Outside EldaVio the ACV permit equals the RCV permit. In
                                    // EldaVio it is taken from the ACV subtotal.
                                    if (!Core.Data.BuildType.IsEldaVio)
                                    {
                                        calculatedACVAmount = permitPercentageRate * totalSubtotal;
                                    }
                                    else
                                    {
                                        calculatedACVAmount = permitPercentageRate * acvTotalSubtotal;
                                    }

                                    this.SetPermitAmount(true, calculatedACVAmount, acvPermitTotalData, subTotalsACV,
                                        prm);
                                }

                                SetPermitAmount(true, permitAmount, permitTotalData, subTotals, prm);
                                break;
                            }
                        }

                        // The flat dollar amount stored in XTSettings is the RCV permit amount, or
                        // 0 when no band matched.
                        var xtSettings2 = this.NewXVDoc.XTSettings;
                        if (this.IsCommercial)
                        {
                            xtSettings2.CmcPermitsFlatDollarAmount = permitAmount;
                        }
                        else if (this.IsAgricultural)
                        {
                            xtSettings2.AgrPermitsFlatDollarAmount = permitAmount;
                        }

                        if (!IsAuxiliaryStructures)
                            LogCalcResult("Permit Rate = {0:F1}%", permitPercentageRate);
                    }
                    else
                    {
                        // Without schedule defaults one fixed percent applies. Here the ACV permit
                        // always comes from the ACV subtotal in every build; for example, 1.5
                        // percent of an ACV subtotal of 200,000 gives 3,000.
                        var permitPercentage = Settings.CmcPermitPercent / 100.0;
                        if (this.IsAgricultural)
                        {
                            permitPercentage = Settings.AgrPermitPercent / 100.0;
                        }

                        if (acvIsComponentBased)
                        {
                            var calculatedACVAmount = permitPercentage * acvTotalSubtotal;
                            this.SetPermitAmount(true, calculatedACVAmount, acvPermitTotalData, subTotalsACV, prm);
                        }

                        permitAmount = permitPercentage * totalSubtotal;
                        SetPermitAmount(true, permitAmount, permitTotalData, subTotals, prm);
                    }
                }
                else
                {
                    // With permits switched off, the zero amounts still go through SetPermitAmount
                    // on each side.
                    if (acvIsComponentBased)
                        SetPermitAmount(true, 0.0, acvPermitTotalData, subTotalsACV, prm);

                    SetPermitAmount(true, 0.0, permitTotalData, subTotals, prm);
                }
            }
            else
            {
                // Estimate types other than commercial and agricultural take their permit fee from
                // the project. The exception is EldaVio builds for residential and BWI condos,
                // which take it from settings.
                double permitFee;
                if (!Core.Data.BuildType.IsEldaVio)
                {
                    // Outside EldaVio the permit is the first amount already entered on the
                    // project.
                    permitFee = prm.PermitsAndFees.GetFirstAmount();
                }
                else
                {
                    // The residential settings are tried in a fixed order: flat amount, then
                    // percentage rate, then square foot rate. With none enabled, the fee stays 0.
                    permitFee = 0.0;
                    if (this.IsResidential || IsCondoBWI)
                    {
                        if (Settings.ResPermitUseFlatDollarAmount)
                        {
                            permitFee = Settings.ResPermitFlatDollarAmount;
                        }
                        else if (Settings.ResPermitUsePercentageRate)
                        {
                            // The percentage applies to the architect fee base total as built from
                            // items so far, since permits join that base only later. For example,
                            // rate 1.5 on a base of 200,000 gives 3,000.00 after rounding to two
                            // places.
                            var xvPermitFeeRate = Settings.ResPermitPercentageRate;
                            permitFee = SysMath.Round((xvPermitFeeRate / 100.0)
                                                      * subTotals.ArchBaseEPD.TotalPrice, 2);
                            if (!IsAuxiliaryStructures)
                                LogCalcResult("Permit Fee Rate = {0:F1}%", xvPermitFeeRate);
                        }
                        else if (Settings.ResPermitUseSFRate)
                        {
                            // The square foot rate uses the auxiliary structure's own SF for
                            // auxiliary structures and UserDefinedTotalSF otherwise. For example,
                            // 0.75 × 2,000 gives 1,500.00.
                            var xvPermitFeeSFRate = Settings.ResPermitSFRate;
                            if (IsAuxiliaryStructures)
                            {
                                permitFee = SysMath.Round(xvPermitFeeSFRate * AuxiliaryStructure.SF, 2);
                            }
                            else
                            {
                                permitFee = SysMath.Round(xvPermitFeeSFRate * UserDefinedTotalSF, 2);
                            }

                            if (!IsAuxiliaryStructures)
                                LogCalcResult("Permit Fee Rate per Square Foot = {0:C}", xvPermitFeeSFRate);
                        }
                    }
                    else
                    {
                        permitFee = prm.PermitsAndFees.GetFirstAmount();
                    }
                }

                // The ACV permit is the RCV permit reduced by a capped depreciation percent. The
                // percent is worked out in every build, but only EldaVio applies it.
                if (acvIsComponentBased)
                {
                    double depreciationPercent;
                    // With the percent method, DepreciationAmount is itself the depreciation
                    // percent. Otherwise the percent is derived from the RCV/ACV gap relative to
                    // ACV, e.g. RCV 120,000 and ACV 100,000 give 0.20. Equal totals, as with no
                    // items, give 0; an ACV of 0 under a positive RCV gives the capped maximum.
                    if (DepreciationType == (int) Core.Data.Estimation.DeprecType.Percent)
                    {
                        depreciationPercent = DepreciationAmount / 100.0;
                    }
                    else
                    {
                        depreciationPercent = GetBasePriceDepreciationShare(subTotals, subTotalsACV);
                    }

                    // The maximum comes as a percent and is scaled to a fraction before capping,
                    // so a depreciation of 0.30 against a maximum of 25 becomes 0.25.
                    var depreciationMaxPercent = GetMaximumDepreciationPercent();
                    depreciationMaxPercent /= 100.0;
                    if (depreciationPercent > depreciationMaxPercent)
                    {
                        depreciationPercent = depreciationMaxPercent;
                    }

                    double acvPermitFee;
                    if (!Core.Data.BuildType.IsEldaVio)
                    {
                        acvPermitFee = permitFee;
                    }
                    else
                    {
                        // EldaVio depreciates the permit: a fee of 1,000 at 0.25 gives 1,000 − 250
                        // = 750.
                        acvPermitFee = permitFee - (permitFee * depreciationPercent);
                    }

                    SetPermitAmount(true, acvPermitFee, acvPermitTotalData, subTotalsACV, prm);
                }

                // The RCV permit is always passed on, after the ACV one.
                SetPermitAmount(true, permitFee, permitTotalData, subTotals, prm);
            }

            #endregion

            #region Set Permit

            // includePermits only controls whether Permit is set on the subtotals. The permit data
            // is still added to the architect fee base below, subject to that base's own settings.
            if (includePermits)
            {
                subTotals.Permit = permitTotalData.BasePrice;
                if (!IsAuxiliaryStructures)
                    LogCalcResult("Permit = {0:F2}", subTotals.Permit);
                if (acvIsComponentBased)
                {
                    subTotalsACV.Permit = acvPermitTotalData.BasePrice;
                }
            }

            #endregion

            #region Calculate Architect Fee

            // Permits join the architect base according to each type's IncludePermits setting.
            // When the matching IncludeOP setting is off, WipeAddons runs after permits were
            // added, so it acts on the combined base. Manufactured homes always include permits
            // and never wipe addons, and other types leave the base unchanged.
            if (IsResidential)
            {
                if (Settings.ResIncludePermits)
                {
                    subTotals.ArchBaseEPD = subTotals.ArchBaseEPD + permitTotalData;
                    if (acvIsComponentBased)
                    {
                        subTotalsACV.ArchBaseEPD = subTotalsACV.ArchBaseEPD + acvPermitTotalData;
                    }
                }

                if (!Settings.ResIncludeOP)
                {
                    subTotals.ArchBaseEPD.WipeAddons();
                    if (acvIsComponentBased)
                    {
                        subTotalsACV.ArchBaseEPD.WipeAddons();
                    }
                }
            }
            else if (IsCommercial)
            {
                if (Settings.CmcIncludePermits)
                {
                    subTotals.ArchBaseEPD = subTotals.ArchBaseEPD + permitTotalData;
                    if (acvIsComponentBased)
                    {
                        subTotalsACV.ArchBaseEPD = subTotalsACV.ArchBaseEPD + acvPermitTotalData;
                    }
                }

                if (!Settings.CmcIncludeOP)
                {
                    subTotals.ArchBaseEPD.WipeAddons();
                    if (acvIsComponentBased)
                    {
                        subTotalsACV.ArchBaseEPD.WipeAddons();
                    }
                }
            }
            else if (IsAgricultural)
            {
                if (Settings.AgrIncludePermits)
                {
                    subTotals.ArchBaseEPD = subTotals.ArchBaseEPD + permitTotalData;
                    if (acvIsComponentBased)
                    {
                        subTotalsACV.ArchBaseEPD = subTotalsACV.ArchBaseEPD + acvPermitTotalData;
                    }
                }

                if (!Settings.AgrIncludeOP)
                {
                    subTotals.ArchBaseEPD.WipeAddons();
                    if (acvIsComponentBased)
                    {
                        subTotalsACV.ArchBaseEPD.WipeAddons();
                    }
                }
            }
            else if (IsManHome)
            {
                subTotals.ArchBaseEPD = subTotals.ArchBaseEPD + permitTotalData;
                if (acvIsComponentBased)
                {
                    subTotalsACV.ArchBaseEPD = subTotalsACV.ArchBaseEPD + acvPermitTotalData;
                }
            }

            #endregion

            // O&P comes from the addons total of the accumulated item totals, not from the
            // architect base, so wiping addons there does not change it. It is set only when
            // includeOP is true.
            if (includeOP)
            {
                subTotals.OP = (subTotals.TotalEPD.GetAddonsTotal());
                if (acvIsComponentBased)
                {
                    subTotalsACV.OP = (subTotalsACV.TotalEPD.GetAddonsTotal());
                }

                if (!IsAuxiliaryStructures)
                    LogCalcResult("O&P or Margin/Markup = {0:F2}", subTotals.OP);
            }

            if (!IsAuxiliaryStructures)
                LogCalcResult("Architect Fee Base = {0:F2}", subTotals.ArchBaseEPD.TotalPrice);
        }


        /// <summary>
        /// Computes the below grade area of the building from the below grade
        /// levels and the Basement/Main/AG answers, and splits the square footage
        /// of the primary and the unattached secondary occupancies into above
        /// grade and basement square footage by their below grade use.
        /// </summary>
        protected void CalculateSquareFootagesFromBelowGradeUse(XVSecondaryOccupanciesDoc secondaryOccupancies)
        {
            // The area used for the basement math is the primary square footage plus every
            // unattached secondary occupancy; attached ones are left out entirely.
            var subtotalsArea = 0.0;

            // Below grade areas can originally be identified on the XVE sheet through
            // the SF Details grid, but for commercial claims, all below grade area
            // is stored as part of the Total SF field on the Info-Property tab

            var totalSfToUse = 0.0;

            // Commercial uses the total SF and agricultural the primary occupancy SF. Any other
            // type starts at 0, which also caps the primary basement SF at 0.
            if (IsCommercial)
            {
                totalSfToUse = this.TotalSF;
            }
            else if (IsAgricultural)
            {
                totalSfToUse = this.PrimaryOccupancySF;
            }

            subtotalsArea += totalSfToUse;

            // One occupancy object serves as the GetFirst/GetNext cursor, and the second loop
            // below reuses the same object.
            var sod = new XVSecondaryOccupancyDoc();
            if (secondaryOccupancies.GetFirst(sod))
            {
                do
                {
                    // Only sum the unattached secondary occupancies into the "otherArea" value
                    // and then remove the other area from the main SF areas used for the basement math below,
                    // otherwise the basement math can end up with a different result.
                    if (!sod.Attached)
                    {
                        var tempSf = sod.SF;
                        subtotalsArea += tempSf;
                    }
                } while (secondaryOccupancies.GetNext(sod, sod));
            }

            #region Get the Area to be used for the calculations

            // The count of above grade levels is the commercial profile or the agricultural story
            // count; other types use 0.
            var gradeCount = 0.0;
            if (IsCommercial)
            {
                gradeCount = this.Profile;
            }
            else if (IsAgricultural)
            {
                gradeCount = NumberOfStories;
            }

            #endregion

            #region Retrieve the Basement/Main/AG from the Section 4 Q&A

            var sectionToInspect = this.FSection;

            // The three answers are percents for the section's B, HB and BB expressions, divided
            // by 100 into fractions.
            var belowGradePctInputValue = this.GetValueForQuestionSectionAndExpression(
                                              GetQuestionSectionTag(sectionToInspect), "B") / 100.0;

            var halfBelowValue = this.GetValueForQuestionSectionAndExpression(
                                     GetQuestionSectionTag(sectionToInspect), "HB") / 100.0;

            var belowBasementValue = this.GetValueForQuestionSectionAndExpression(
                                         GetQuestionSectionTag(sectionToInspect), "BB") / 100.0;

            #endregion

            double belowGradeArea;
            var sfDetailDocs = this.NewXVDoc.XVSqFtDetails;
            // The below grade area comes from one of three sources. Commercial square foot detail
            // rows are used when any exist, then a level based split for commercial buildings with
            // more than one below grade level, and otherwise a weighted share of the area.
            var sfDetailsDocsIsPopulated = (this.IsCommercial && sfDetailDocs.Count > 0);

            if (sfDetailsDocsIsPopulated)
            {
                // Only Commercial claims will trigger this
                belowGradeArea = GetSquareFootageByGradeFromSFDetail(sfDetailDocs, XVSqFtUtil.GradeType.Above, false);
            }
            else if (this.IsCommercial && this.BelowGradeLevels > 1)
            {
                // Example: an area of 12,000 with profile 2 and 2 below grade levels gives 4
                // levels of 3,000. HB 0.5 then gives 1,500 and B 1.0 gives 3,000 × 2 × 1.0 =
                // 6,000, for 7,500 below grade.
                var grades = gradeCount + this.BelowGradeLevels;
                var areasSum = subtotalsArea / grades;
                var mainBelowArea = areasSum * halfBelowValue;
                var belowArea = (areasSum * this.BelowGradeLevels) * belowGradePctInputValue;
                belowGradeArea = mainBelowArea + belowArea;
            }
            else
            {
                // The three fractions count as partial levels. For example, an area of 10,000 with
                // 2 levels above, B 1.0 and HB and BB at 0 gives 10,000 / 3 × 1 ≈ 3,333.33.
                var grades = belowBasementValue + halfBelowValue + belowGradePctInputValue;
                belowGradeArea = subtotalsArea / (gradeCount + grades) * grades;
            }

            // The primary basement SF is BelowGradeUse percent of the below grade area, capped at
            // the primary SF so the above grade remainder cannot go negative. For example, 50
            // percent of 3,333.33 gives 1,666.67, leaving 8,333.33 above grade out of 10,000.
            var calcBelowUse = this.BelowGradeUse / 100.0;

            var useSF = (calcBelowUse * belowGradeArea);

            if (useSF > totalSfToUse)
            {
                useSF = totalSfToUse;
            }

            var aboveGradeArea = totalSfToUse - useSF;

            this.AboveGradeSF = aboveGradeArea;
            this.BasementSF = useSF;

            // Each unattached secondary occupancy applies its own BelowGradeUse to the same
            // building wide below grade area, capped at its own SF, and gets its above grade and
            // basement split. Attached ones are not changed.
            if (secondaryOccupancies.GetFirst(sod))
            {
                do
                {
                    if (!sod.Attached)
                    {
                        var calcSeconadaryBelowUse = sod.BelowGradeUse / 100.0;
                        var secondaryUseSF = (calcSeconadaryBelowUse * belowGradeArea);

                        var secondarySF = sod.SF;
                        if (secondaryUseSF > secondarySF)
                        {
                            // Makes sure we don't use more than 100%
                            secondaryUseSF = secondarySF;
                        }

                        var secondaryAboveArea = secondarySF - secondaryUseSF;

                        sod.AboveGradeSF = secondaryAboveArea;
                        sod.BasementSF = secondaryUseSF;
                    }
                } while (secondaryOccupancies.GetNext(sod, sod));
            }
        }

        /// <summary>
        /// Use recursion to sum the subtotals of the secondary occupancies and
        /// their additional occupancy uses.
        /// </summary>
        protected static void SumAdditionalOccupanciesAmounts(
            XVSecondaryOccupanciesDoc secondaryOccupancies, ref double rcvAmount,
            ref double acvAmount, bool acvIsComponentBased)
        {
            // Each call uses its own cursor object, so the recursive call for nested uses cannot
            // disturb its caller's iteration.
            var secondaryOccupancy = new XVSecondaryOccupancyDoc();
            if (secondaryOccupancies.GetFirst(secondaryOccupancy))
            {
                do
                {
                    // Nested uses are summed depth first, before the occupancy's own subtotal, and
                    // the ACV amount grows only when ACV is component based. For example, an
                    // occupancy with subtotal 100 and one nested use of 40 adds 140 to rcvAmount.
                    var additional = secondaryOccupancy.AdditionalOccupanciesUses;
                    SumAdditionalOccupanciesAmounts(additional, ref rcvAmount, ref acvAmount, acvIsComponentBased);
                    var tempRcvAmount = secondaryOccupancy.Subtotal;
                    rcvAmount += tempRcvAmount;
                    if (acvIsComponentBased)
                    {
                        var tempAcvAmount = secondaryOccupancy.SubtotalACV;
                        acvAmount += tempAcvAmount;
                    }
                } while (secondaryOccupancies.GetNext(secondaryOccupancy, secondaryOccupancy));
            }
        }

        /// <summary>
        /// Calculate number of labor hours required for an item.
        /// </summary>
        protected static double CalcItemLabor(TransferItemDoc pTrItemDoc, double itemQty)
        {
            // Only the first activity is used: its base labor hours, from GetLabTotal with false,
            // are scaled by the quantity. For example, 1.5 hours × 10 units gives 15 hours, and an
            // item with no activities gives 0.
            var itemActivities = pTrItemDoc.ItemActivities;
            TransferItemActivityDoc itemActivityDoc;
            if (!(itemActivities.GetFirst(out itemActivityDoc)))
            {
                return 0.0;
            }

            var totalItemBaseLabHr = itemActivityDoc.GetLabTotal(false);
            var totalItemLabHr = totalItemBaseLabHr * itemQty;
            return totalItemLabHr;
        }
    }

    #endregion
}
