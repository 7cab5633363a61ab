/*
 * Computes architect fees, grand totals, straight-line depreciation and the values of each
 * auxiliary structure for an estimate, working on a pair of Subtotals objects that carry the RCV
 * figures and, when ACV is component based, the ACV figures. CalculateAuxiliaryStructures runs
 * each structure as a small project of its own. It prices the structure's items, fills subtotals,
 * adds architect fees through CalculateArchitectFees, and then derives RCV and ACV. While it runs,
 * the shared IsAuxiliaryStructures flag is set, which makes CalculateArchitectFees use a flat 500
 * fee and keeps most of its log lines quiet. The ACV and year-built state is saved before the loop
 * and restored after it. Each fee becomes a priced line item through AddSpecialtyLineItem, and its
 * extended price is then folded back into the running totals.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;

using Core.Data;
using Core.Data.Estimation;

namespace XV
{
    public abstract partial class XVData
    {
        #region Architect Fees

        /// <summary>
        /// Decides whether a fee applies, computes the RCV fee and, when ACV is component based,
        /// the ACV fee, then records the fee as a line item and adds its priced result to the
        /// totals. includeOP decides whether the item's add-ons are counted in the O&amp;P
        /// subtotals.
        /// </summary>
        protected void CalculateArchitectFees(PriceList pl, PLRoomItemsInfoArray roomItemsInfoArray, Subtotals subTotals, Subtotals subTotalsACV, bool acvIsComponentBased, bool includeOP)
        {
            // Each building class has its own on/off setting. The refusal message is logged only
            // outside the auxiliary structure calculation, except for agricultural, which always
            // logs. A class matching none of these branches goes on, and gets a zero fee unless
            // auxiliary structures are being calculated.
            if (IsResidential)
            {
                if (!Settings.ResUseArchitectFees)
                {
                    if (!IsAuxiliaryStructures)
                    {
                        LogCalcResult("No Architect fees, flag turned off.");
                    }
                    return;
                }
            }
            else if (IsManHome)
            {
                if (!Settings.ManHomeUseArchitectFees)
                {
                    if (!IsAuxiliaryStructures)
                    {
                        LogCalcResult("No Architect fees. Flag turned off.");
                    }
                    return;
                }
            }
            else if (IsCommercial)
            {
                if (!Settings.CmcUseArchitectFees)
                {
                    if (!IsAuxiliaryStructures)
                    {
                        LogCalcResult("No Architect fees, flag turned off.");
                    }
                    return;
                }

                // On Eldavio builds the use type can also rule the fee out, even when the setting
                // is on.
                if (BuildType.IsEldaVio && !UseIncludesArchFees)
                {
                    if (!IsAuxiliaryStructures)
                    {
                        LogCalcResult("No Architect fees for current use type.");
                    }
                    return;
                }
            }
            else if (IsAgricultural)
            {
                if (!Settings.AgrUseArchitectFees)
                {
                    LogCalcResult("No Architect fees, flag turned off.");
                    return;
                }

                if (BuildType.IsEldaVio && !UseIncludesArchFees)
                {
                    LogCalcResult("No Architect fees for current use type.");
                    return;
                }
            }
            else if (IsCondoBWI || IsCondoAB)
            {
                // Condos always return here, whatever the settings are.
                LogCalcResult("No Architect fees, do not apply to condos.");
                return;
            }

            double archFees = 0;
            double archFeesACV = 0;

            if (IsAuxiliaryStructures)
            {
                // The auxiliary-structure branch comes first, so a structure's fee is this fixed
                // amount regardless of building class.
                archFees = 500;

                if (acvIsComponentBased)
                {
                    // The fee is depreciated by the share that ACV falls short of RCV, so a 500
                    // fee at a share of 0.2 becomes 400 at ACV.
                    double depreciationPercentage = GetBasePriceDepreciationShare(subTotals, subTotalsACV);

                    // The maximum is kept as a percent, so it is divided by 100 to compare it with
                    // the share. For example, a maximum of 80 becomes 0.8.
                    double maximumDepreciationLimit = GetMaximumDepreciationPercent();
                    maximumDepreciationLimit /= 100.0;

                    // The cap keeps the ACV fee from falling below archFees times one minus the
                    // maximum share.
                    depreciationPercentage = Math.Min(depreciationPercentage, maximumDepreciationLimit);
                    archFeesACV = archFees - archFees * depreciationPercentage;
                }
            }
            else if (IsResidential)
            {
                CalculateArchitectFeesByType(ref archFees, ref archFeesACV, ref subTotals, ref subTotalsACV, acvIsComponentBased, Settings.ResUseFlatDollarAmount, Settings.ResFlatDollarAmount, Settings.ResUsePercentageRate, Settings.ResPercentageRate, Settings.ResUseSFRate, Settings.ResSFRate);
            }
            else if (IsManHome)
            {
                CalculateArchitectFeesByType(ref archFees, ref archFeesACV, ref subTotals, ref subTotalsACV, acvIsComponentBased, Settings.ManHomeUseFlatDollarAmount, Settings.ManHomeFlatDollarAmount, Settings.ManHomeUsePercentageRate, Settings.ManHomePercentageRate, Settings.ManHomeUseSFRate, Settings.ManHomeSFRate);
            }
            else if (IsCommercial || IsAgricultural)
            {
                // Agricultural estimates reuse the commercial path but read their own default
                // flag, schedule and percent.
                bool cmcArchFeesDefaults = Settings.CmcUseArchitectFeesDefaults;
                if (IsAgricultural)
                {
                    cmcArchFeesDefaults = Settings.AgrUseArchitectFeesDefaults;
                }

                if (cmcArchFeesDefaults)
                {
                    List<XTPricingScheduleDoc> archFeesSchedule;
                    if (IsAgricultural)
                    {
                        archFeesSchedule = Settings.AgrArchitectFeesSchedule;
                    }
                    else
                    {
                        archFeesSchedule = Settings.CmcArchitectFeesSchedule;
                    }

                    // The schedule is searched against the architect base price, not the full
                    // subtotal.
                    int numSchedules = archFeesSchedule.Count;
                    double roomSubTotalValue = subTotals.ArchBaseEPD.TotalPrice;
                    double archFeesOverhead = 0;

                    for (int i = 0; i < numSchedules; i++)
                    {
                        XTArchitectFeeDoc schedule = (XTArchitectFeeDoc)archFeesSchedule[i];
                        double startAmount = schedule.BeginningAmount;
                        double endAmount = schedule.EndAmount;

                        // Both bounds are inclusive, so a value that sits on a shared boundary
                        // goes to the earlier row. If no row covers the value, the rate stays 0
                        // and the fee is 0. For example, a base of 250000 in a row from 100000 to
                        // 500000 at 6 gives 15000.
                        if (roomSubTotalValue >= startAmount && roomSubTotalValue <= endAmount)
                        {
                            archFeesOverhead = schedule.PercentageRate;
                            break;
                        }
                    }

                    // The same rate is applied to the ACV architect base, so the ACV fee shrinks
                    // with the ACV base rather than through a separate depreciation share.
                    archFees = SysMath.Round(archFeesOverhead / 100.0 * subTotals.ArchBaseEPD.TotalPrice, 2);
                    if (acvIsComponentBased)
                    {
                        archFeesACV = SysMath.Round(archFeesOverhead / 100.0 * subTotalsACV.ArchBaseEPD.TotalPrice, 2);
                    }

                    if (!IsAuxiliaryStructures)
                    {
                        LogCalcResult("Architect Fee Rate = {0:F1}%", archFeesOverhead);
                    }
                    // The rate and fee found in the schedule are stored in the settings of the
                    // document from NewXVDoc under the matching class's fields.
                    XVDoc xvDoc = NewXVDoc;
                    XTSettingsDoc settings = xvDoc.XTSettings;
                    XTSettingsDoc settingsDefault = xvDoc.XTSettings;
                    if (IsCommercial)
                    {
                        settings.CmcArchitectFeesFlatDollarAmount = archFees;
                        settings.CmcArchitectFeesPercentageRate = archFeesOverhead;
                        settingsDefault.CmcArchitectFeesFlatDollarAmount = archFees;
                        settingsDefault.CmcArchitectFeesPercentageRate = archFeesOverhead;
                    }
                    else if (IsAgricultural)
                    {
                        settings.AgrArchitectFeesFlatDollarAmount = archFees;
                        settings.AgrArchitectFeesPercentageRate = archFeesOverhead;
                        settingsDefault.AgrArchitectFeesFlatDollarAmount = archFees;
                        settingsDefault.AgrArchitectFeesPercentageRate = archFeesOverhead;
                    }
                }
                else
                {
                    // Without schedule defaults, a single configured percent of the architect base
                    // is used. For example, 5 on a base of 40000 gives 2000.00.
                    double value = Settings.CmcArchitectFeesPercent;
                    if (IsAgricultural)
                    {
                        value = Settings.AgrArchitectFeesPercent;
                    }
                    archFees = SysMath.Round(value / 100.0 * subTotals.ArchBaseEPD.TotalPrice, 2);
                    if (acvIsComponentBased)
                    {
                        archFeesACV = SysMath.Round(value / 100.0 * subTotalsACV.ArchBaseEPD.TotalPrice, 2);
                    }
                }
            }

            if (!IsAuxiliaryStructures)
            {
                LogCalcResult("Architect Fee = {0:F2}", archFees);
            }
            // The raw fee is kept in ArchFees. CalculateStraightLineDepreciation and the auxiliary
            // RCV later read it from there.
            subTotals.ArchFees = archFees;
            if (acvIsComponentBased)
            {
                subTotalsACV.ArchFees = archFeesACV;
            }

            // The fee is turned into a line item so that pricing, add-ons and depreciation come
            // from the same path as other items. The item lands in the last entry of
            // roomItemsInfoArray.
            TransferItemDoc container = TransferItemDoc.Create();
            AddSpecialtyLineItem(pl, roomItemsInfoArray, ref container, acvIsComponentBased, archFees, "FEE", "Permits and Fees", "PLAN", "Architect Fees", "+", "");

            ProjExtendedPriceData extPriceData = new ProjExtendedPriceData();
            string xrefStr;
            // The line item is priced back into extended price data. Its total is added to the
            // running TotalEPD, and Total is refreshed from it.
            extPriceData.GetFromTransferItem(subTotals.EPC, container, out xrefStr);

            // A missing item is replaced by an empty one, so the addition and the add-on totals
            // still work.
            ExtendedPriceData item = extPriceData.GetItem() ?? new ExtendedPriceData();
            subTotals.TotalEPD = subTotals.TotalEPD + item;
            subTotals.Total = subTotals.TotalEPD.TotalPrice;

            // The add-on total is logged below even when includeOP keeps it out of the O&P
            // subtotal.
            double ops = item.GetAddonsTotal();
            if (includeOP)
            {
                subTotals.OP += ops;
            }
            if (acvIsComponentBased)
            {
                ProjExtendedPriceData extPriceDataACV = new ProjExtendedPriceData();
                string xrefStrACV;
                extPriceDataACV.GetFromTransferItem(subTotals.EPC, container, out xrefStrACV);

                ExtendedPriceData item2 = extPriceDataACV.GetItem() ?? new ExtendedPriceData();
                ExtendedPriceData deprec = extPriceDataACV.GetDeprec() ?? new ExtendedPriceData();
                // ACV takes the item net of its depreciation, so the ACV totals grow by what is
                // left after depreciation.
                ExtendedPriceData netOfDepExtendedPriceData = item2 - deprec;

                subTotalsACV.TotalEPD = subTotalsACV.TotalEPD + netOfDepExtendedPriceData;
                subTotalsACV.Total = subTotalsACV.TotalEPD.TotalPrice;

                if (includeOP)
                {
                    // The ACV O&P adds both add-on groups net of the depreciation of each group.
                    subTotalsACV.OP += item2.GetAddons1Total() - deprec.GetAddons1Total();
                    subTotalsACV.OP += item2.GetAddons2Total() - deprec.GetAddons2Total();
                }
            }

            LogCalcResult("Architect O&P = {0:F2}", ops);
        }

        /// <summary>
        /// The share that the ACV base price falls short of the RCV base price, measured against
        /// ACV. For example, base prices RCV 1200 and ACV 1000 give 0.2. Equal base prices, as
        /// with no items, give 0.
        /// </summary>
        private static double GetBasePriceDepreciationShare(Subtotals subTotals, Subtotals subTotalsACV)
        {
            return subTotals.TotalEPD.BasePrice == subTotalsACV.TotalEPD.BasePrice ? 0.0 : (subTotals.TotalEPD.BasePrice - subTotalsACV.TotalEPD.BasePrice) / subTotalsACV.TotalEPD.BasePrice;
        }

        /// <summary>
        /// The settings are checked in a fixed order: flat amount first, then percentage, then rate
        /// per square foot. The first one enabled wins. If none is enabled, both fees keep the zero
        /// values passed in.
        /// </summary>
        private void CalculateArchitectFeesByType(ref double archFees, ref double archFeesACV, ref Subtotals subTotals, ref Subtotals subTotalsACV, bool acvIsComponentBased, bool useFlatDollarAmount, double flatDollarAmount, bool usePercentageRate, double percentageRate, bool useSFRate, double sfRate)
        {
            if (useFlatDollarAmount)
            {
                archFees = flatDollarAmount;

                if (acvIsComponentBased)
                {
                    double depreciationPercentage;

                    // When DepreciationType is 1, DepreciationAmount is read as a percent. For
                    // example, 25 gives a share of 0.25. Any other type uses the RCV/ACV base
                    // price share.
                    if (DepreciationType == 1)
                    {
                        depreciationPercentage = DepreciationAmount / 100.0;
                    }
                    else
                    {
                        depreciationPercentage = GetBasePriceDepreciationShare(subTotals, subTotalsACV);
                    }

                    double maximumDepreciationLimit = GetMaximumDepreciationPercent();
                    maximumDepreciationLimit /= 100.0;

                    depreciationPercentage = Math.Min(depreciationPercentage, maximumDepreciationLimit);
                    // For example, a flat 1000 with a share of 0.3 and a maximum of 50 gives 700
                    // at ACV.
                    archFeesACV = archFees - archFees * depreciationPercentage;
                }
            }
            else if (usePercentageRate)
            {
                double rate = percentageRate;

                // The rate is a percent of the architect base. For example, 4 on a base of 60000
                // gives 2400.00.
                archFees = SysMath.Round(rate * 0.01 * subTotals.ArchBaseEPD.TotalPrice, 2);

                if (acvIsComponentBased)
                {
                    archFeesACV = SysMath.Round(rate * 0.01 * subTotalsACV.ArchBaseEPD.TotalPrice, 2);
                }
                if (!IsAuxiliaryStructures)
                {
                    LogCalcResult("Architect Fee Rate = {0:F1}%", rate);
                }
            }
            else if (useSFRate)
            {
                double rate = sfRate;
                // The square footage comes from GetSfForSfRateCalc. For example, a rate of 1.5 on
                // 2000 sq ft gives 3000.00.
                double Sf = GetSfForSfRateCalc();

                archFees = SysMath.Round(rate * Sf, 2);

                if (acvIsComponentBased)
                {
                    // This ACV fee is computed from the same rate and square footage as the RCV
                    // fee.
                    archFeesACV = SysMath.Round(rate * Sf, 2);
                }
                if (!IsAuxiliaryStructures)
                {
                    LogCalcResult("Architect Fee Rate per Square Foot = {0:C}", rate);
                }
            }
        }

        #endregion

        #region Total Calculation

        /// <summary>
        /// The grand total is computed into a local and not returned. This overload is used for its
        /// effects on the subtotals and the log, with debris removal left out.
        /// </summary>
        protected void CalculateTotal(Subtotals subTotals, Subtotals subTotalsACV, bool acvIsComponentBased)
        {
            double grandTotal = 0;
            CalculateTotal(ref grandTotal, subTotals, subTotalsACV, acvIsComponentBased, false, 0.0);
        }

        protected void CalculateTotal(ref double grandTotal, Subtotals subTotals, Subtotals subTotalsACV, bool acvIsComponentBased, bool includeDebrisRemoval, double debrisRemovalPct)
        {
            // Sales tax is taken from the accumulated extended price data, and Total is reset to
            // its total price. This replaces any Total set earlier, such as by
            // CalculateArchitectFees.
            subTotals.SalesTax = subTotals.TotalEPD.GetTax();
            double total = subTotals.TotalEPD.TotalPrice;
            subTotals.Total = total;

            if (acvIsComponentBased)
            {
                subTotalsACV.SalesTax = subTotalsACV.TotalEPD.GetTax();
            }
            LogCalcResult("Sales Tax = {0:F2}", subTotals.SalesTax);


            // With debris removal, the grand total adds _debrisRemovalVal, read after
            // CalculateDebrisRemoval is called on the pre-debris total and percent. Without it,
            // the grand total is the rounded subtotal.
            if (includeDebrisRemoval)
            {
                LogCalcResult("Subtotal before debris removal = {0:F2}", total);
                CalculateDebrisRemoval(total, debrisRemovalPct);
                grandTotal = SysMath.Round(total + _debrisRemovalVal, 2);
            }
            else
            {
                grandTotal = SysMath.Round(total, 2);
            }

            LogCalcResult("Total = {0:F2}", grandTotal);
        }

        /// <summary>
        /// Fills pTrItemDoc for a one-unit specialty amount and appends it to the container of the
        /// last room entry. If the price list has the item, the priced item is kept and only its
        /// quantity, depreciation and amount are set. Otherwise an untaxed item without O&amp;P is
        /// built from scratch, with one "+" activity.
        /// </summary>
        protected void AddSpecialtyLineItem(PriceList pl, PLRoomItemsInfoArray roomItemsInfoArray, ref TransferItemDoc pTrItemDoc, bool acvIsComponentBased, double itemAmount, string catCode, string catDesc, string itemSelector, string itemDesc, string activity, string group)
        {
            // A price list lookup that succeeds leaves the item as priced. Any other status builds
            // the item by hand in the branch below.
            if (pTrItemDoc.GetFromPLAsUsedInEstimate(EstData.Xm8State,
                EstData,
                pl,
                Convert.ToInt32(0),
                catCode, itemSelector, activity, XVITEMFLAGS) != ErrorStatus.Success)
            {
                TransferCategoryDoc trCatDoc = new TransferCategoryDoc();
                trCatDoc.Code = (catCode);
                trCatDoc.Desc = (catDesc);

                pTrItemDoc.CatDoc = trCatDoc;
                pTrItemDoc.Sel = itemSelector;
                pTrItemDoc.Act = activity;
                pTrItemDoc.Desc = itemDesc;
                pTrItemDoc.Unit = "EA";


                if (acvIsComponentBased)
                {
                    // The estimate's depreciation type is copied onto the item. The amount doubles
                    // as the age only for age-based depreciation, and the maximum depreciation
                    // percent caps the item.
                    pTrItemDoc.DeprecType = ((DeprecType)(DepreciationType));
                    if (pTrItemDoc.DeprecType == DeprecType.Age)
                    {
                        pTrItemDoc.Age = DepreciationAmount;
                    }
                    pTrItemDoc.Deprec = DepreciationAmount;

                    double maximumDepreciationLimit = GetMaximumDepreciationPercent();
                    pTrItemDoc.MaxDeprecPercent = maximumDepreciationLimit;
                }

                pTrItemDoc.Qty = 1;
                pTrItemDoc.Calc = "1";
                // Existing activities are removed first, so the new "+" activity is the only one
                // and carries the whole amount as market conditions.
                pTrItemDoc.ItemActivities.RemoveAll();
                pTrItemDoc.Taxable = false;
                pTrItemDoc.RawOPable = false;

                TransferItemActivityDoc trActivDoc = pTrItemDoc.ItemActivities.CreateNewActivity("+");

                trActivDoc.MarketConditions = itemAmount;
            }
            else
            {
                if (acvIsComponentBased)
                {
                    pTrItemDoc.DeprecType = ((DeprecType)(DepreciationType));
                    if (pTrItemDoc.DeprecType == DeprecType.Age)
                    {
                        pTrItemDoc.Age = DepreciationAmount;
                    }
                    pTrItemDoc.Deprec = DepreciationAmount;

                    double maximumDepreciationLimit = GetMaximumDepreciationPercent();
                    pTrItemDoc.MaxDeprecPercent = maximumDepreciationLimit;
                }

                pTrItemDoc.Qty = 1;
                pTrItemDoc.Calc = "1";

                TransferItemActivityDoc trActivDoc = pTrItemDoc.OnlyItemActivity;
                // A price list item without a single activity keeps its priced amount, because
                // there is nowhere to put itemAmount.
                if (trActivDoc != null)
                {
                    trActivDoc.MarketConditions = itemAmount;
                }
            }

            // The last entry is used, so callers must add at least one room entry first. The
            // auxiliary structure calculation adds two, and its items land in the second one,
            // which has an empty grouping.
            PLRoomItemsInfo roomItemsInfo = roomItemsInfoArray[roomItemsInfoArray.Count - 1];
            roomItemsInfo.Container.AddItem(pTrItemDoc);

            // The grouping is set only if it is still empty, so a grouping set by an earlier item
            // is never overwritten.
            if (String.IsNullOrEmpty(roomItemsInfo.Grouping))
            {
                roomItemsInfo.Grouping = group;
            }
        }

        #endregion

        #region Depreciation

        /// <summary>
        /// Produces the ACV grand total in acvGrandTotal. With no secondary occupancies, or for an
        /// auxiliary structure, a single remaining-value share from item lives and age scales every
        /// component. Otherwise the ACV to RCV ratio of all uses scales the add-ons on top of the
        /// ACV use totals.
        /// </summary>
        protected void CalculateStraightLineDepreciation(StraightLineDepreciationInfoArray straightLineDepreciationInfoArray, Subtotals subTotals, ref double acvGrandTotal)
        {
            XVDoc xvDoc = XVDoc.NewFromProjDoc(EstData);
            XVSecondaryOccupanciesDoc secondaryOccupancies = xvDoc.SecondaryOccupancies;

            if ((secondaryOccupancies.GetCount() == 0) || (IsAuxiliaryStructures))
            {
                // The value returned is the share that remains after depreciation, not the share
                // lost. For example, 0.75 turns a subtotal of 100000 into 75000.
                double depreciationPercentage = GetStraightLineTotalDepreciationPercentage(straightLineDepreciationInfoArray);

                double rawSubTotal = subTotals.Subtotal * depreciationPercentage;

                acvGrandTotal = rawSubTotal;

                // CPAR support
                // To turn depreciation off for man home site bstruct and additional features
                // set NadaRCV_MH and NadaRCV_AddFeat else leave the values 0
                if (SysMath.CompareDoubles(NadaRCV_MH, 0.0) > 0)
                {
                    // The RCV minus ACV differences for manufactured home and additional features
                    // are subtracted. Max keeps the result from going negative. For example, 75000
                    // less 8000 and 2000 gives 65000.
                    double subtractDepAmt = NadaRCV_MH - NadaACV_MH + (NadaRCV_AddFeat - NadaACV_AddFeat);

                    acvGrandTotal = acvGrandTotal - subtractDepAmt;
                    acvGrandTotal = Math.Max(acvGrandTotal, 0);
                }

                double rawPermit = subTotals.Permit * depreciationPercentage;

                // O&P stays at full value unless DepreciateOverheadAndProfit is set. Permits,
                // sales tax and architect fees are always scaled.
                double rawOp = subTotals.OP;
                if (DepreciateOverheadAndProfit)
                {
                    rawOp = subTotals.OP * depreciationPercentage;
                }

                double rawSalesTax = subTotals.SalesTax * depreciationPercentage;

                double rawArchFees = subTotals.ArchFees * depreciationPercentage;

                acvGrandTotal = acvGrandTotal + rawPermit;
                acvGrandTotal = acvGrandTotal + rawOp;
                acvGrandTotal = acvGrandTotal + rawSalesTax;


                acvGrandTotal = acvGrandTotal + rawArchFees;

                // need to do all deprec adjustments for each room
                if (IsManHome)
                {
                    XVRoomsDoc roomsDoc = XVRooms;
                    XVRoomDoc roomDoc = new XVRoomDoc();
                    GroupMarks groupMarks = new GroupMarks();

                    roomsDoc.MarkAll(groupMarks);
                    if (roomsDoc.GetFirst(roomDoc))
                    {
                        do
                        {
                            GroupingType gtype = roomDoc.Type;

                            // Only rooms of a site-built addition grouping get an ACV subtotal,
                            // scaled by the same remaining share.
                            if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(gtype))
                            {
                                double roomSubTotalValue = roomDoc.Subtotal;

                                double roomValue = roomSubTotalValue * depreciationPercentage;

                                roomDoc.SubtotalACV = roomValue;
                            }
                        } while (roomsDoc.GetNext(roomDoc, roomDoc));
                    }
                }
            }
            else
            {
                double rcvUsesTotal = 0;
                double acvUsesTotal = 0;

                rcvUsesTotal += PrimaryOccupancySubTotal;
                acvUsesTotal += PrimaryOccupancyACVSubTotal;

                GetRCVandACVUseTotals(secondaryOccupancies, ref rcvUsesTotal, ref acvUsesTotal);

                // For example, use totals of RCV 200000 and ACV 150000 give 0.75, so permits of
                // 2000 contribute 1500.
                double ratioACVtoRCV = acvUsesTotal / rcvUsesTotal;

                double rawAdditionalFeatures = GetAdditionalFeatureTotal();

                double rawFeaturesAcv = rawAdditionalFeatures * ratioACVtoRCV;

                double rawPermitsAcv = subTotals.Permit * ratioACVtoRCV;
                double rawOpAcv = subTotals.OP * ratioACVtoRCV;
                double rawSalesTaxAcv = subTotals.SalesTax * ratioACVtoRCV;

                double archFeesAcv = subTotals.ArchFees * ratioACVtoRCV;

                // The use totals already hold ACV values. The additional features and each add-on
                // are scaled by the ratio before they are added.
                acvGrandTotal = acvUsesTotal + rawFeaturesAcv + rawPermitsAcv + rawOpAcv + rawSalesTaxAcv + archFeesAcv;
            }
            acvGrandTotal = SysMath.Round(acvGrandTotal, 2);
        }

        /// <summary>
        /// Weights each item's life expectancy by its share of the total cost and sums the results
        /// to get a weighted life. One over that life is the yearly rate, times DepreciationAge,
        /// capped at the maximum percent. The function returns one minus the result, floored at
        /// zero. For example, costs 600 and 400 with lives 20 and 50 give a life of 32. At age 8
        /// that is 0.25, so it returns 0.75.
        /// </summary>
        private double GetStraightLineTotalDepreciationPercentage(StraightLineDepreciationInfoArray straightLineDepreciationInfoArray)
        {
            int count = straightLineDepreciationInfoArray.Count;

            double totalValue = 0;

            for (int index = 0; index < count; index++)
            {
                StraightLineDepreciationInfo straightLineDepreciationInfo = straightLineDepreciationInfoArray[index];
                double totalCost = straightLineDepreciationInfo.TotalCost;

                totalValue += totalCost;
            }

            for (int index = 0; index < count; index++)
            {
                StraightLineDepreciationInfo straightLineDepreciationInfo = straightLineDepreciationInfoArray[index];

                double totalCost = straightLineDepreciationInfo.TotalCost;
                double lifeExpectancy = straightLineDepreciationInfo.LifeExpectancy;

                double weightedLifeExpectancy = lifeExpectancy;

                // When every cost is zero, each life counts unweighted, so the lives are simply
                // summed.
                if (totalValue > 0)
                {
                    weightedLifeExpectancy = totalCost / totalValue * lifeExpectancy;
                }

                straightLineDepreciationInfo.WeightedLifeExpectancy = weightedLifeExpectancy;
            }

            double netWeightedLifeExpectancy = 0;

            for (int index = 0; index < count; index++)
            {
                StraightLineDepreciationInfo straightLineDepreciationInfo = straightLineDepreciationInfoArray[index];

                double weightedLifeExpectancy = straightLineDepreciationInfo.WeightedLifeExpectancy;
                netWeightedLifeExpectancy += weightedLifeExpectancy;
            }

            double depreciationRatePercentage = 0;

            // A zero weighted life, as with an empty array, leaves the rate at 0. The function
            // then returns 1, meaning no depreciation.
            if (netWeightedLifeExpectancy > 0)
            {
                depreciationRatePercentage = 1 / netWeightedLifeExpectancy;
            }

            double depreciationAge = DepreciationAge;
            double totalDepreciationPercentage = depreciationRatePercentage * depreciationAge;

            double maximumDepreciationLimit = GetMaximumDepreciationPercent() / 100.0;

            if (totalDepreciationPercentage > maximumDepreciationLimit)
            {
                totalDepreciationPercentage = maximumDepreciationLimit;
            }

            totalDepreciationPercentage = 1 - totalDepreciationPercentage;
            totalDepreciationPercentage = SysMath.AtLeastZero(totalDepreciationPercentage);

            return totalDepreciationPercentage;
        }

        /// <summary>
        /// Adds every secondary occupancy's RCV and ACV subtotals to the running totals the caller
        /// passes in. For attached occupancies, it recurses into their additional uses, so nested
        /// uses at any depth are counted.
        /// </summary>
        protected static void GetRCVandACVUseTotals(XVSecondaryOccupanciesDoc secondaryOccupanciesDoc, ref double rcvUseTotal, ref double acvUseTotal)
        {
            XVSecondaryOccupancyDoc secondaryOccupancyDoc = new XVSecondaryOccupancyDoc();
            if (secondaryOccupanciesDoc.GetFirst(secondaryOccupancyDoc))
            {
                do
                {
                    double rcvUseSubTotal = secondaryOccupancyDoc.Subtotal;
                    double acvUseSubTotal = secondaryOccupancyDoc.SubtotalACV;

                    rcvUseTotal = rcvUseTotal + rcvUseSubTotal;
                    acvUseTotal = acvUseTotal + acvUseSubTotal;

                    if (secondaryOccupancyDoc.Attached)
                    {
                        XVSecondaryOccupanciesDoc additionalOccupancyDoc = secondaryOccupancyDoc.AdditionalOccupanciesUses;
                        GetRCVandACVUseTotals(additionalOccupancyDoc, ref rcvUseTotal, ref acvUseTotal);
                    }

                } while (secondaryOccupanciesDoc.GetNext(secondaryOccupancyDoc, secondaryOccupancyDoc));
            }
        }

        /// <summary>
        /// Scales the given RCV subtotal by the remaining-value share to give the ACV subtotal. The
        /// share is the same one computed for the full estimate.
        /// </summary>
        protected void CalculateStraightLineDepreciation(StraightLineDepreciationInfoArray straightLineDepreciationInfoArray, ref double rcvSubTotal, ref double acvSubTotal)
        {
            double depreciationPercentage = GetStraightLineTotalDepreciationPercentage(straightLineDepreciationInfoArray);

            double acvValue = rcvSubTotal * depreciationPercentage;

            acvSubTotal = acvValue;
        }

        #endregion

        #region Auxiliary Structures

        /// <summary>
        /// Returns false if the quantity calculation failed for any structure. The remaining
        /// structures are still calculated and written.
        /// </summary>
        protected bool CalculateAuxiliaryStructures(PriceList pl, bool writeItems, ref string pErrStr, XWDateTime startTime, ref string missingItems, ABSymbolTree3Doc calcInputData, EvalHandler evalHandler, bool acvIsComponentBased = true)
        {
            // The parameter keeps the signature compatible with the newer auxiliary structure calculation;
            // this calculation always works component based.
            if (acvIsComponentBased == false)
            {
                acvIsComponentBased = true;
            }

            bool ok = true;

            // The flag changes CalculateArchitectFees while the structures run, and it is cleared
            // again before the method returns.
            IsAuxiliaryStructures = true;

            // State variables used elsewhere must be cleared here
            AuxiliaryStructure = null;
            ClearAuxiliaryStructureGrouping();

            XVDoc xvDoc = XVDoc.NewFromProjDoc(EstData);

            XVAuxiliaryStructuresDoc auxiliaryStructuresDoc = xvDoc.AuxiliaryStructures;
            XVAuxiliaryStructureDoc auxiliaryStructureDoc;

            if (auxiliaryStructuresDoc.GetFirst(out auxiliaryStructureDoc))
            {
                // Save values from current calculation
                bool saveAcvBasedOnAge = ACVBasedOnAge;
                int saveYearBuilt = YearBuilt;
                int saveAcvActualAge = ACVActualAge;
                int saveAcvEffectiveAge = ACVEffectiveAge;
                double saveAcvCondition = ACVCondition;
                int saveAcvPercentage = ACVPercentage;

                // We want to basically calculate each structure as if it was its own project.
                ACVBasedOnAge = true;
                ACVEffectiveAge = 0;
                ACVPercentage = 0;

                if (_subtotalGrpDescArray.Count > 0)
                {
                    _subtotalGrpDescArray.Clear();
                }

                // Get the conditional blocks we will use to extract the items out of the aux structure
                List<string> aHBlockNamesToExtract = new List<string>();
                aHBlockNamesToExtract.Add("CALCULATION");

                List<string> grpArray = new List<string>();


                do
                {
                    AuxiliaryStructure = auxiliaryStructureDoc;
                    PutYearBuilt(auxiliaryStructureDoc.YearBuilt);
                    ACVActualAge = auxiliaryStructureDoc.ActualAge;
                    ACVCondition = auxiliaryStructureDoc.Condition;
                    // acvIsComponentBased is always true at this point, so false is passed as the
                    // first argument.
                    SetACVValues(!acvIsComponentBased, false, null);

                    // Two entries are created. The first carries the structure's tag as its
                    // grouping, and the second has an empty grouping. AddSpecialtyLineItem places
                    // fee items in the second entry.
                    PLRoomItemsInfoArray auxStructItemsInfoArray = new PLRoomItemsInfoArray();

                    PLRoomItemsInfo auxStructInfo = new PLRoomItemsInfo();
                    auxStructInfo.Grouping = auxiliaryStructureDoc.Tag;
                    auxStructInfo.Container = new TransferContainerDoc();
                    auxStructItemsInfoArray.Add(auxStructInfo);

                    PLRoomItemsInfo auxStructInfo2 = new PLRoomItemsInfo();
                    auxStructInfo2.Grouping = "";
                    auxStructInfo2.Container = new TransferContainerDoc();
                    auxStructItemsInfoArray.Add(auxStructInfo2);

                    PLItemArray PLItemsForCurrentAuxiliaryStructureTag = new PLItemArray();
                    IHBlockArray aHBlocksForCurrentAuxiliaryTag = new IHBlockArray();

                    double calculatedRCVTotal = 0;
                    double calculatedACVTotal = 0;

                    StraightLineDepreciationInfoArray straightLineDepreciationInfoArray = new StraightLineDepreciationInfoArray();

                    GetConditionalDataBlocks(aHBlockNamesToExtract, aHBlocksForCurrentAuxiliaryTag);

                    ExtractStructItems(PLItemsForCurrentAuxiliaryStructureTag, aHBlocksForCurrentAuxiliaryTag, calcInputData);

                    // ok stays false once any structure's quantity calculation fails.
                    ok = CalculateQuantities(PLItemsForCurrentAuxiliaryStructureTag, evalHandler, ref pErrStr) && ok;

                    CollapsePLItems(ref PLItemsForCurrentAuxiliaryStructureTag);

                    CalculateTotalFromPLItems(PLItemsForCurrentAuxiliaryStructureTag, pl, ref calculatedRCVTotal, ref calculatedACVTotal, auxStructItemsInfoArray, ref missingItems, straightLineDepreciationInfoArray, acvIsComponentBased);

                    // The priced RCV of the items is stored as Total before the subtotals are
                    // computed. CalculateAuxiliaryStructureRCV builds RCV on top of it.
                    auxiliaryStructureDoc.Total = calculatedRCVTotal;

                    ProjDocSettings projSettings = new ProjDocSettings();

                    // Eldavio builds gate each add-on on the auxiliary structure options. Other
                    // builds include O&P only when add-ons depreciate, and include permits and
                    // fees only when calculating auxiliary structures alone.
                    if (BuildType.IsEldaVio)
                    {
                        projSettings.IncludeOP = auxiliaryStructureDoc.IncludeOP && this._useAuxStructOP;
                        projSettings.IncludePermits = auxiliaryStructureDoc.IncludePermits && this._useAuxStructPermits;
                        projSettings.IncludeArchFees = auxiliaryStructureDoc.IncludeArchitectFees && this._useAuxStructAF;
                    }
                    else
                    {
                        projSettings.IncludeOP = auxiliaryStructureDoc.IncludeOP && EstData.Prm.IsDepreciateAddOns;
                        projSettings.IncludePermits = auxiliaryStructureDoc.IncludePermits && this.CalculateAuxiliaryStructuresOnly;
                        projSettings.IncludeArchFees = auxiliaryStructureDoc.IncludeArchitectFees && this.CalculateAuxiliaryStructuresOnly;
                    }

                    // The document settings are changed only between Configure and Restore. Both
                    // RCV and ACV of the structure must be computed in between.
                    ConfigureDocForAuxiliaryStructureCalculation(projSettings);

                    Subtotals subTotals = new Subtotals(EstData);
                    Subtotals subTotalsACV = new Subtotals(EstData);

                    CalculateAuxiliaryStructureRCV(subTotals, subTotalsACV, pl, auxiliaryStructureDoc, auxStructItemsInfoArray, acvIsComponentBased, projSettings);

                    CalculateAuxiliaryStructureACV(subTotals, subTotalsACV, auxiliaryStructureDoc, ref straightLineDepreciationInfoArray, acvIsComponentBased);

                    RestoreDocAfterAuxiliaryStructureCalculation(projSettings);


                    LogCalcResult("Auxiliary Structure SubTotal before Taxes for {0} = {1:F2}", auxiliaryStructureDoc.Desc, auxiliaryStructureDoc.Total);
                    LogCalcResult("Auxiliary Structure RCV for {0} = {1:F2}", auxiliaryStructureDoc.Desc, auxiliaryStructureDoc.RCV);
                    LogCalcResult("Sales taxes for {0} = {1:F2}", auxiliaryStructureDoc.Desc, auxiliaryStructureDoc.SalesTaxes);
                    LogCalcResult("O&P for {0} = {1:F2}", auxiliaryStructureDoc.Desc, auxiliaryStructureDoc.OP);
                    LogCalcResult("Permit amount for {0} = {1:F2}", auxiliaryStructureDoc.Desc, auxiliaryStructureDoc.Permits);
                    LogCalcResult("Architect fees for {0} = {1:F2}", auxiliaryStructureDoc.Desc, auxiliaryStructureDoc.ArchitectFees);
                    LogCalcResult("Auxiliary Structure ACV for {0} = {1:F2}", auxiliaryStructureDoc.Desc, auxiliaryStructureDoc.ACV);

                    // Clear this
                    AuxiliaryStructure = null;

                    if (writeItems)
                    {
                        OnCalcProgressSetLine1Text(XVRS.WRITING_AUXILIARY_STRUCTURE_ITEMS_TO_THE_PROJECT);

                        // we append a number to the name of the aux structure just incase they exist in multiple
                        // places in the project.  Keeps us from blowing away the line items from the previous equal
                        // named groups.
                        PLRoomItemsInfo tempAuxStructInfo = auxStructItemsInfoArray[0];
                        // Structures that share a tag get a numeric suffix from the number of
                        // earlier structures with that tag. For example, a third "GARAGE" is
                        // written as "GARAGE 3". The unsuffixed tag is recorded, and only
                        // structures that are written are counted.
                        string tag = tempAuxStructInfo.Grouping;
                        int numEq = 0;
                        int numAlreadyDone = grpArray.Count;
                        for (int i = 0; i < numAlreadyDone; i++)
                        {
                            if (tag == grpArray[i])
                            {
                                numEq++;
                            }
                        }
                        if (numEq > 0)
                        {
                            tempAuxStructInfo.Grouping += " ";
                            tempAuxStructInfo.Grouping += (numEq + 1).ToString();
                        }
                        grpArray.Add(tag);

                        WriteItemsToEstimate(auxStructItemsInfoArray, AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH, "Auxiliary Structures");

                        LogTimeResult("Time After writing auxiliary structure items to project = ", startTime);
                    }

                } while (auxiliaryStructuresDoc.GetNext(ref auxiliaryStructureDoc));

                // ok, done, we have to set these back else we will have all sorts of issues
                ACVBasedOnAge = saveAcvBasedOnAge;
                PutYearBuilt(saveYearBuilt, false);
                ACVActualAge = saveAcvActualAge;
                ACVEffectiveAge = saveAcvEffectiveAge;
                ACVCondition = saveAcvCondition;
                ACVPercentage = saveAcvPercentage;
            }

            // User-defined additional features are added even when there are no structures.
            CalculateAuxiliaryStructuresUserDefinedAdditionalFeatures(pl, auxiliaryStructuresDoc, acvIsComponentBased, writeItems, startTime);

            // Clear this
            AuxiliaryStructure = null;

            if (_subtotalGrpDescArray.Count > 0)
            {
                _subtotalGrpDescArray.Clear();
            }

            IsAuxiliaryStructures = false;

            return ok;
        }

        /// <summary>
        /// Collects the user-defined additional features of the auxiliary structures into a
        /// two-entry room array and writes them under the auxiliary structures branch when
        /// writeItems is set. The first entry's grouping is "STF" for agricultural estimates and
        /// "ADDTL" for all others.
        /// </summary>
        private void CalculateAuxiliaryStructuresUserDefinedAdditionalFeatures(PriceList pl, XVAuxiliaryStructuresDoc auxStructures, bool acvIsComponentBased, bool writeItems, XWDateTime startTime)
        {
            PLRoomItemsInfoArray auxStructItemsInfoArray = new PLRoomItemsInfoArray();

            PLRoomItemsInfo auxStructInfo = new PLRoomItemsInfo();
            auxStructInfo.Grouping = (IsAgricultural == false) ? "ADDTL" : "STF";
            auxStructInfo.Container = new TransferContainerDoc();
            auxStructItemsInfoArray.Add(auxStructInfo);

            PLRoomItemsInfo auxStructInfo2 = new PLRoomItemsInfo();
            auxStructInfo2.Grouping = "";
            auxStructInfo2.Container = new TransferContainerDoc();
            auxStructItemsInfoArray.Add(auxStructInfo2);

            XVAddFeaturesDoc addFeaturesDoc = auxStructures.AddFeatures;
            AddUserDefinedAdditionalFeatures(pl, addFeaturesDoc, auxStructItemsInfoArray, acvIsComponentBased);

            if (writeItems == true)
            {
                OnCalcProgressSetLine1Text(XVRS.WRITING_AUXILIARY_STRUCTURE_ITEMS_TO_THE_PROJECT);

                WriteItemsToEstimate(auxStructItemsInfoArray, AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH, "Auxiliary Structures");

                LogTimeResult("Time After writing auxiliary structure items to project = ", startTime);
            }
        }

        /// <summary>
        /// Fills the subtotals of the structure's items, adds architect fees only when they are
        /// included, and copies tax, O&amp;P and permits onto the structure. RCV is then Total plus
        /// tax, O&amp;P, permits and fees, rounded to cents. For example, 10000 + 500 + 1000 + 200
        /// + 500 gives 12200.00.
        /// </summary>
        private void CalculateAuxiliaryStructureRCV(Subtotals subTotals, Subtotals subTotalsACV, PriceList pl, XVAuxiliaryStructureDoc auxStructure, PLRoomItemsInfoArray auxiliaryStructureItemsInfoArray, bool acvIsComponentBased, ProjDocSettings projSettings)
        {
            CalculateSubTotals(subTotals, subTotalsACV, auxiliaryStructureItemsInfoArray, acvIsComponentBased, 0.0, projSettings.IncludeOP, projSettings.IncludePermits);
            if (projSettings.IncludeArchFees == true)
            {
                CalculateArchitectFees(pl, auxiliaryStructureItemsInfoArray, subTotals, subTotalsACV, acvIsComponentBased, projSettings.IncludeOP);
                // Without architect fees, the structure's ArchitectFees value is set to 0.
                auxStructure.ArchitectFees = subTotals.ArchFees;
            }
            else
            {
                auxStructure.ArchitectFees = 0;
            }
            auxStructure.SalesTaxes = subTotals.SalesTax;
            auxStructure.OP = subTotals.OP;
            auxStructure.Permits = subTotals.Permit;

            auxStructure.RCV = SysMath.Round(auxStructure.Total + auxStructure.SalesTaxes + auxStructure.OP + auxStructure.Permits + auxStructure.ArchitectFees, 2);
        }

        /// <summary>
        /// Component-based ACV is the rounded total price of the ACV extended data. Otherwise
        /// straight-line depreciation is applied to the RCV subtotals. Depreciation is RCV minus
        /// ACV, so it also covers the tax, O&amp;P, permits and fees inside RCV.
        /// </summary>
        private void CalculateAuxiliaryStructureACV(Subtotals subTotals, Subtotals subTotalsACV, XVAuxiliaryStructureDoc auxStructure, ref StraightLineDepreciationInfoArray straightLineDepreciationInfoArray, bool acvIsComponentBased)
        {
            double acvValue = 0;
            subTotals.TotalEPD.Round();
            if (acvIsComponentBased == true)
            {
                subTotalsACV.TotalEPD.Round();
                acvValue = subTotalsACV.TotalEPD.TotalPrice;
            }
            else
            {
                CalculateStraightLineDepreciation(straightLineDepreciationInfoArray, subTotals, ref acvValue);
            }
            auxStructure.ACV = acvValue;
            auxStructure.Depreciation = auxStructure.RCV - auxStructure.ACV;
        }

        #endregion
    }
}
