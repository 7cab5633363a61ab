/*
 * Computes the trade summary, contractor payment, labor hour and category totals that ReportTotals
 * keeps. Most figures come from ActivityBreakdown.CalculateSum, using an ActBDCalcSumValues filter
 * that is changed step by step (value type, extended price type, paid-if-incurred type, tax
 * number, coverage) and restored where a later step reuses it. CalculateTradeSummaryTotals calls
 * CalculateTradeSummaryTotalsByOPAndRBType once per row group, and that method builds its
 * category, tax and overhead/profit rows through FillTradeSummaryRowWithCovInfo and
 * FillTradeSummaryRowInfo. Amounts are mostly rounded to two places per piece, per coverage or per
 * tax before they are summed, so a total matches the rounded figures shown beside it. The results
 * land in shared fields such as _tradeSummaryTotals, _catTotals and the labor hour accumulators,
 * and coverage codes are read from _covs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation {
    public partial class ReportTotals {
        /// <summary>
        /// Builds the contractor's gross cost from several pieces: the RCV of labor with soft
        /// costs, _bsc, contractor-supplied material, equipment, sales taxes, add-ons and payment
        /// fees. It then takes off the deductible and the non-recoverable depreciation to get the
        /// net payment. Most terms are rounded to two places before they are added. Both results
        /// are returned through out parameters, and the same sumValues filter is reused with only
        /// epType changed between the first three sums.
        /// </summary>
        private void CalculateTotalContractorAmounts(ActivityBreakdown subtotals, IProjectDoc projDoc, out double contractorCosts, out double netContractorPayment) {
            ActBDCalcSumValues sumValues = new ActBDCalcSumValues {vType = ValueType.RCV, epType = ExtPriceType.LabWithSoftCosts};
            contractorCosts = SysMath.Round(subtotals.CalculateSum(sumValues), 2);
            contractorCosts += _bsc.GetTotal();
            sumValues.epType = ExtPriceType.MatContSupply;
            contractorCosts += SysMath.Round(subtotals.CalculateSum(sumValues), 2);
            sumValues.epType = ExtPriceType.Equipment;
            contractorCosts += SysMath.Round(subtotals.CalculateSum(sumValues), 2);
            contractorCosts += SysMath.Round(GetSalesTaxCSDivMatOnAddonsAmountTotalByFilter("ATN"), 2);
            contractorCosts += SysMath.Round(GetSalesTaxNCSDivMatOnAddonsAmountTotalByFilter("ATN"), 2);

            // Pairs each sales tax entry with its zero-based position, which serves as the tax
            // number the per-tax getters take. A null entry or a material-only tax still adds its
            // contractor-supplied amount but skips the non-material and add-on amounts.
            foreach (Tuple<ISalesTaxDoc, int> tupleSTItemTxNum in projDoc.Prm.SalesTaxes.Items.Select((s, i) => Tuple.Create(s, i))) {
                var salesTaxDoc = tupleSTItemTxNum.Item1;
                int taxNum = tupleSTItemTxNum.Item2;

                contractorCosts += SysMath.Round(GetSalesTaxContSuppliedAmountTotalByTax(taxNum), 2);
                if (salesTaxDoc != null && !salesTaxDoc.IsMaterialOnlyTax()) {
                    contractorCosts += SysMath.Round(GetSalesTaxNonMaterialAmountTotalByTax(taxNum), 2);
                    contractorCosts += SysMath.Round(GetSalesTaxAddonsAmountTotalByTax(taxNum), 2);
                }
            }
            contractorCosts += SysMath.Round(_addons1WithPermitAndFeesAmount.GetTotal(), 2);
            contractorCosts += SysMath.Round(_addons2WithPermitAndFeesAmount.GetTotal(), 2);
            contractorCosts += SysMath.Round(_pmtFees.GetTotal(), 2);
            // Only the first coverage's adjusted deductible is subtracted, and with no coverages
            // deductTotal stays 0. Example: costs 1,250.00, a deductible of 500.00 and
            // non-recoverable depreciation of 100.00 give a net payment of 650.00.
            double deductTotal = 0;
            if (_covs.Keys.Count > 0) {
                deductTotal = _rtManualAdj.GetDeductAdjusted(_covs.Keys[0]);
            }
            netContractorPayment = SysMath.Round(contractorCosts - deductTotal - _nonRecoverableDeprec.GetTotal(), 2);
        } // CalculateTotalContractorAmounts

        /// <summary>
        /// For each coverage in _covs order, every contractor labor component found in
        /// ComponentList adds six rounded figures to the labor accumulators. Every homeowner
        /// component adds only its hours to _hmOwLaborHoursTotal. Components that are null, missing
        /// from ComponentList or mapped to a null ComponentInfo are skipped.
        /// </summary>
        private void CalculateLaborHours(IContractorLabComponentsDoc ctrLabCmps, IHomeownerLabComponentsDoc hmoLabCmps,
            ProjAmounts projAmounts) {
            var coverageCount = _covs.Count;
            var unitsPerHour = projAmounts.Settings.UnitsPerHour;

            ComponentInfo componentInfo;
            for (var index = 0; index < coverageCount; index++) {
                var cov = _covs.Keys[index];
                foreach (var component in ctrLabCmps.Items) {
                    if (component == null ||
                        !projAmounts.ComponentList.TryGetValue(component.ID, out componentInfo) ||
                        componentInfo == null) continue;
                    // The Pwi variants differ from the plain ones only by passing false instead of
                    // true as the second argument to GetQty or GetUnadjustedQty.
                    _laborHoursTotal.Add(cov, SysMath.Round(componentInfo.GetQty(cov, true, true, false), 2));
                    _laborHoursTotalPwi.Add(cov, SysMath.Round(componentInfo.GetQty(cov, false, true, false), 2));
                    _unadjLaborHoursTotal.Add(cov, SysMath.Round(componentInfo.GetUnadjustedQty(cov, true, true, false), 2));
                    _unadjLaborHoursTotalPwi.Add(cov,
                        SysMath.Round(componentInfo.GetUnadjustedQty(cov, false, true, false), 2));
                    // Units come from the unadjusted hours, not the adjusted ones, multiplied by
                    // Settings.UnitsPerHour. For example, 2.5 unadjusted hours at 4 units per hour
                    // add 10.00 units.
                    _laborUnitsTotal.Add(cov,
                        SysMath.Round(componentInfo.GetUnadjustedQty(cov, true, true, false)*unitsPerHour, 2));
                    _laborUnitsTotalPwi.Add(cov,
                        SysMath.Round(componentInfo.GetUnadjustedQty(cov, false, true, false)*unitsPerHour, 2));
                }

                foreach (var component in hmoLabCmps.Items) {
                    if (component == null ||
                        !projAmounts.ComponentList.TryGetValue(component.ID, out componentInfo) ||
                        componentInfo == null) continue;
                    _hmOwLaborHoursTotal.Add(cov, SysMath.Round(componentInfo.GetQty(cov, true, true, false), 2));
                }
            }
        } // CalculateLaborHours

        /// <summary>Calculates all totals needed by the Trade Summary.</summary>
        /// <param name="projAmounts">The project amounts needed by methods called in this method.</param>
        /// <param name="subTotals">
        /// Required. The sub-totals (excluding Profit, Overhead, taxes, etc. added at a project or
        /// account level).
        /// </param>
        /// <param name="laborMinimums">
        /// The sub-totals, minus Profit, Overhead, taxes, etc. added at a project or account level, but
        /// including only the labor minimum line items. Optional -- Can be null. If it is null, the Trade Summary values that
        /// exclude labor minimums will be set to the ones that include the labor minimums.
        /// </param>
        internal void CalculateTradeSummaryTotals(ProjAmounts projAmounts, ActivityBreakdown subTotals, ActivityBreakdown laborMinimums) {
            // Rows are filled in a fixed order: OP and NonOP with labor minimums, the same two
            // without them, then the combined All row and the homeowner row. The homeowner row is
            // computed as NonOP with the Homeowner repaired-by type, while every other row uses
            // RepairedByBreakdown.Type.All.
            CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, subTotals, OPBreakdown.Type.OP, RepairedByBreakdown.Type.All, _tradeSummaryTotals._op, true);
            CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, subTotals, OPBreakdown.Type.NonOP, RepairedByBreakdown.Type.All, _tradeSummaryTotals._nonOP, true);

            // Without labor minimums, the no-labor-minimum groups are assigned the groups just
            // filled for OP and NonOP.
            if (laborMinimums == null) {
                _tradeSummaryTotals._opNoLabMins = _tradeSummaryTotals._op;
                _tradeSummaryTotals._nonOpNoLabMins = _tradeSummaryTotals._nonOP;
            } else {
                // Labor minimums are subtracted from a new breakdown built from subTotals rather
                // than from subTotals itself, because the All and homeowner rows below still use
                // subTotals. Passing false makes the category rows read CatTotalsNoLabMins.
                var subTotalsMinusLabMins = new ActivityBreakdown(subTotals);
                subTotalsMinusLabMins.Subtract(laborMinimums);
                CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, subTotalsMinusLabMins, OPBreakdown.Type.OP, RepairedByBreakdown.Type.All, _tradeSummaryTotals._opNoLabMins, false);
                CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, subTotalsMinusLabMins, OPBreakdown.Type.NonOP, RepairedByBreakdown.Type.All, _tradeSummaryTotals._nonOpNoLabMins, false);
            }

            CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, subTotals, OPBreakdown.Type.All, RepairedByBreakdown.Type.All, _tradeSummaryTotals._opAndNonOP, true);
            CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, subTotals, OPBreakdown.Type.NonOP, RepairedByBreakdown.Type.Homeowner, _tradeSummaryTotals._homeowner, true);
            // The grand subtotal is taken from the combined All row, which includes OP and NonOP
            // categories plus every tax, overhead and profit that row adds.
            _tradeSummaryTotals._subTotal = _tradeSummaryTotals._opAndNonOP._subtotal;

            // The total row starts from the subtotal, and then the deductible plus insured salvage
            // is taken off all four RCV and ACV figures. Example: a 10,000.00 subtotal RCV with a
            // 500.00 deductible and 100.00 insured salvage gives 9,400.00.
            _tradeSummaryTotals._total = new TradeSummaryRowInfo(_tradeSummaryTotals._subTotal);

            var deduct = DeductTotal + _salvageInsured.GetTotal(); // salvage insured always has P.W.I. default = Yes

            _tradeSummaryTotals._total._rcv -= deduct;
            _tradeSummaryTotals._total._rcvMinusPWI -= deduct;
            _tradeSummaryTotals._total._acv -= deduct;
            _tradeSummaryTotals._total._acvMinusPWI -= deduct;
        } // CalculateTradeSummaryTotals

        /// <summary>
        /// Fills one TradeSummaryByOP group for a given O&amp;P type and repaired-by type. It adds
        /// one row per category, one per qualifying tax and, for OP or All groups, the overhead and
        /// profit rows. Category rows use each category's own totals, chosen by includeLabMins,
        /// while taxes, overhead and profit come from subTotals. The group's _catSubtotal and
        /// _subtotal are added to rather than reset.
        /// </summary>
        internal void CalculateTradeSummaryTotalsByOPAndRBType(ProjAmounts projAmounts,
            ActivityBreakdown subTotals,
            OPBreakdown.Type opType, RepairedByBreakdown.Type rbType, TradeSummaryByOP tradeSumByOP,
            bool includeLabMins) {

            EstDataBase estDataBase = projAmounts.EstData;

            // AddonsOnTaxTaxNumbers travels inside the filter into every CalculateSum call made
            // through the row helpers below.
            var cValues = new ActBDCalcSumValues {opType = opType, rbType = rbType, epType = ExtPriceType.Subtotal, AddonsOnTaxTypeTaxNums = AddonsOnTaxTaxNumbers};
            foreach (var cat in projAmounts.CategoryList.Values) {
                if (cat == null) continue;
                // Passing true also fills the add-ons-on-tax figures for category rows. The tax
                // and add-on rows below pass false and leave those figures at zero.
                var trRow = FillTradeSummaryRowWithCovInfo(includeLabMins ? cat.CatTotals : cat.CatTotalsNoLabMins, cValues, true);
                tradeSumByOP._categories.Add(cat.CatCode, trRow);
                tradeSumByOP._catSubtotal += trRow.RowInfo;
            }

            tradeSumByOP._subtotal += tradeSumByOP._catSubtotal;
            
            // do taxes
            cValues.opType = OPBreakdown.Type.All;
            cValues.epType = ExtPriceType.Taxes;
            cValues.eptType = ExtPriceTaxType.Total;
            foreach (Tuple<ISalesTaxDoc, int> tupleSTItemTxNum in estDataBase.Estimate.Prm.SalesTaxes.Items.Select(
                (s, i) => Tuple.Create(s, i))) {
                var salesTaxDoc = tupleSTItemTxNum.Item1;
                int taxNum = tupleSTItemTxNum.Item2;

                // All and homeowner rows take every tax entry, including null ones. An OP row
                // takes only taxes whose TaxOP is OPOnTax, and a NonOP row takes only non-null
                // taxes whose TaxOP is not OPOnTax.
                if (opType == OPBreakdown.Type.All || rbType == RepairedByBreakdown.Type.Homeowner ||
                    (opType == OPBreakdown.Type.OP && salesTaxDoc?.TaxOP == TaxOPType.OPOnTax) ||
                    (opType == OPBreakdown.Type.NonOP && salesTaxDoc != null && salesTaxDoc.TaxOP != TaxOPType.OPOnTax)) {
                    cValues.taxNum = taxNum;
                    var trRowWithCov = FillTradeSummaryRowWithCovInfo(subTotals, cValues, false);
                    tradeSumByOP._taxes.Add(taxNum, trRowWithCov);
                    // A NonOP row lists its taxes without adding them to its subtotal, unless it
                    // is the homeowner row. OP, All and homeowner rows add each tax they list.
                    if (rbType == RepairedByBreakdown.Type.Homeowner || opType == OPBreakdown.Type.OP ||
                        opType == OPBreakdown.Type.All) {
                        tradeSumByOP._subtotal += trRowWithCov.RowInfo;
                    }
                }
            }

            // Overhead and profit rows are filled only for OP and All groups, so the NonOP and
            // homeowner groups leave _addon1 and _addon2 untouched.
            if (opType == OPBreakdown.Type.All || opType == OPBreakdown.Type.OP) {
                cValues.epType = ExtPriceType.Overhead;
                FillTradeSummaryRowInfo(subTotals, cValues, tradeSumByOP._addon1, false);
                tradeSumByOP._subtotal += tradeSumByOP._addon1;
                cValues.epType = ExtPriceType.Profit;
                FillTradeSummaryRowInfo(subTotals, cValues, tradeSumByOP._addon2, false);
                tradeSumByOP._subtotal += tradeSumByOP._addon2;
                // to match the amounts in the summary stored in the summary objects and report totals objects
                double mehrRcv =_bsc.GetTotal() + _pmtFees.GetTotal();
                // The minus-PWI figures get the rounded sum of _bsc and payment fees less _bscPWI.
                // Example: _bsc 200.00, fees 15.00 and _bscPWI 50.00 add 215.00 to RCV and ACV,
                // and 165.00 to both minus-PWI figures, each result rounded to two places.
                double mehrRcvMinusPWI = SysMath.Round(mehrRcv, 2) - _bscPWI.GetTotal();
                tradeSumByOP.Subtotal._rcv = SysMath.Round(tradeSumByOP.Subtotal._rcv + mehrRcv, 2);
                tradeSumByOP.Subtotal._rcvMinusPWI = SysMath.Round(tradeSumByOP.Subtotal._rcvMinusPWI + mehrRcvMinusPWI, 2);
                tradeSumByOP.Subtotal._acv = SysMath.Round(tradeSumByOP.Subtotal._acv + mehrRcv, 2);
                tradeSumByOP.Subtotal._acvMinusPWI = SysMath.Round(tradeSumByOP.Subtotal._acvMinusPWI + mehrRcvMinusPWI, 2);
            }
        } // CalculateTradeSummaryTotalsByOPAndRBType

        /// <summary>
        /// Builds a row through FillTradeSummaryRowInfo, then splits its RCV, RCV minus PWI and
        /// add-ons-on-tax RCV across the coverages, giving each its percentage of the row figure.
        /// Each breakdown is then passed the row figure, or 100 for percentages, through
        /// AdjustTotal before the values are copied into the row.
        /// </summary>
        private TradeSummaryRowWithCovInfo FillTradeSummaryRowWithCovInfo(ActivityBreakdown actBD, ActBDCalcSumValues cValues, bool populateRcvWithAddonsOnTaxTaxNoPwi) {
            var trRowWithCov = new TradeSummaryRowWithCovInfo();
            FillTradeSummaryRowInfo(actBD, cValues, trRowWithCov.RowInfo, populateRcvWithAddonsOnTaxTaxNoPwi);

            var rcv = trRowWithCov.RowInfo._rcv;
            var rcvMinusPwi = trRowWithCov.RowInfo._rcvMinusPWI;
            var rcvWithAddonsOnTaxTaxNoPwi = trRowWithCov.RowInfo.RcvWithAddonsOnTaxTaxNoPwi;

            // There are three per-coverage amounts, each paired with a breakdown holding its
            // percentage of the matching row total.
            var byIdRcv = new BreakdownByIdDoubleVal();
            var byIdRcvMinusPwi = new BreakdownByIdDoubleVal();
            var byIdRcvWithAddonsOnTaxTaxNoPwi = new BreakdownByIdDoubleVal();
            var byIdDeprecPercent = new BreakdownByIdDoubleVal();
            var byIdDeprecPercentMinusPwi = new BreakdownByIdDoubleVal();
            var byIdDeprecPercentWithAddonsOnTaxTaxNoPwi = new BreakdownByIdDoubleVal();

            // FillTradeSummaryRowInfo leaves vType at NonRecoverableDeprec, so it is set back to
            // RCV before the per-coverage sums.
            cValues.vType = ValueType.RCV;
            // Each pass narrows the filter to a single coverage with ClearThenAdd. The collection
            // and piiType are restored after the loop, while epType is restored at the end of each
            // pass.
            cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1);
            var piiTypeOld = cValues.piiType;
            var epTypeOld = cValues.epType;
            var cCount = _covs.Count;
            for (var k = 0; k < cCount; k++) {
                var covCode = _covs.Keys[k];
                cValues.CoveragesAndSublimits.ClearThenAdd(covCode, null);

                cValues.piiType = PaidIfIncurredBreakdown.Type.All;
                byIdRcv.Set(covCode, SysMath.Round(actBD.CalculateSum(cValues), 2));

                // percentages:
                if (SysMath.CompareDoubles(rcv, 0.0) == 0) {
                    byIdDeprecPercent.Set(covCode, 0.0);
                } else {
                    byIdDeprecPercent.Set(covCode, byIdRcv.GetAmountByID(covCode)/rcv*100); // percentage of the total of rcv
                }

                // pwi
                cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                // includes salvage and payments
                byIdRcvMinusPwi.Set(covCode, byIdRcv.GetAmountByID(covCode) -
                                             SysMath.Round(actBD.CalculateSum(cValues), 2));

                // percentages:
                if (SysMath.CompareDoubles(rcvMinusPwi, 0.0) == 0) {
                    byIdDeprecPercentMinusPwi.Set(covCode, 0.0);
                } else {
                    byIdDeprecPercentMinusPwi.Set(covCode, byIdRcvMinusPwi.GetAmountByID(covCode) / rcvMinusPwi * 100); // percentage of the total of rcv
                }

                // This sum always uses SubtotalWithAddonsOnTaxTypeTax with piiType No, whatever
                // epType the caller passed, and the caller's epType is put back at the end of the
                // pass.
                cValues.epType = ExtPriceType.SubtotalWithAddonsOnTaxTypeTax;
                cValues.piiType = PaidIfIncurredBreakdown.Type.No;
                byIdRcvWithAddonsOnTaxTaxNoPwi.Set(covCode, SysMath.Round(actBD.CalculateSum(cValues), 2));

                // percentages:
                if (SysMath.CompareDoubles(rcvWithAddonsOnTaxTaxNoPwi, 0.0) == 0) {
                    byIdDeprecPercentWithAddonsOnTaxTaxNoPwi.Set(covCode, 0.0);
                } else {
                    byIdDeprecPercentWithAddonsOnTaxTaxNoPwi.Set(covCode, byIdRcvWithAddonsOnTaxTaxNoPwi.GetAmountByID(covCode) / rcvWithAddonsOnTaxTaxNoPwi * 100); // percentage of the total of rcv
                }

                cValues.epType = epTypeOld;
            } // covCount

            cValues.CoveragesAndSublimits = null;
            cValues.piiType = piiTypeOld;

            // The targets are the row figures from FillTradeSummaryRowInfo, which were summed from
            // the same per-coverage amounts rounded to two places.
            byIdRcv.AdjustTotal(rcv);
            byIdRcvMinusPwi.AdjustTotal(rcvMinusPwi);
            byIdRcvWithAddonsOnTaxTaxNoPwi.AdjustTotal(rcvWithAddonsOnTaxTaxNoPwi);
            byIdDeprecPercent.AdjustTotal(100);  // we want the row up to 100%
            byIdDeprecPercentMinusPwi.AdjustTotal(100);
            byIdDeprecPercentWithAddonsOnTaxTaxNoPwi.AdjustTotal(100);

            for (var k = 0; k < cCount; k++) {
                var covCode = _covs.Keys[k];
                trRowWithCov.SetCoverageInfo(
                    covCode,
                    byIdRcv.GetAmountByID(covCode), byIdDeprecPercent.GetAmountByID(covCode),
                    byIdRcvMinusPwi.GetAmountByID(covCode), byIdDeprecPercentMinusPwi.GetAmountByID(covCode),
                    byIdRcvWithAddonsOnTaxTaxNoPwi.GetAmountByID(covCode), byIdDeprecPercentWithAddonsOnTaxTaxNoPwi.GetAmountByID(covCode));
            }

            return trRowWithCov;
        }

        /// <summary>
        /// Fills one row by summing, over every coverage in _covs, amounts rounded to two places
        /// for that coverage alone, so the row equals the sum of its rounded coverage parts. For
        /// example, two coverages at 10.004 each give 20.00, not 20.01. When
        /// populateRcvWithAddonsOnTaxTaxNoPwi is false, the add-ons-on-tax RCV and depreciation
        /// stay 0, and AcvWithAddonsOnTaxTaxNoPwi becomes 0.
        /// </summary>
        private void FillTradeSummaryRowInfo(ActivityBreakdown actBD, ActBDCalcSumValues cValues, TradeSummaryRowInfo rowInfo, bool populateRcvWithAddonsOnTaxTaxNoPwi) {
            var rcv = 0.0;
            var rcvMinusPwi = 0.0;
            var rcvWithAddonsOnTaxTaxNoPwi = 0.0;
            var deprWithAddonsOnTaxTax = 0.0;
            var nonRecDepr = 0.0;
            var recDepr = 0.0;

            var epTypeOld = cValues.epType;
            cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1);
            var cCount = _covs.Count;
            for (var k = 0; k < cCount; k++) {
                var covCode = _covs.Keys[k];
                
                cValues.CoveragesAndSublimits.ClearThenAdd(covCode, null);
                cValues.vType = ValueType.RCV;
                rcv += SysMath.Round(actBD.CalculateSum(cValues), 2);

                // The sum with piiType Yes is the PWI amount. It is stored as _pwi and subtracted
                // from RCV to give the minus-PWI figures.
                cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                rcvMinusPwi += SysMath.Round(actBD.CalculateSum(cValues), 2);

                if (populateRcvWithAddonsOnTaxTaxNoPwi) {
                    cValues.piiType = PaidIfIncurredBreakdown.Type.No;
                    cValues.epType = ExtPriceType.SubtotalWithAddonsOnTaxTypeTax;
                    rcvWithAddonsOnTaxTaxNoPwi += SysMath.Round(actBD.CalculateSum(cValues), 2);

                    cValues.vType = ValueType.Deprec;
                    deprWithAddonsOnTaxTax += SysMath.Round(actBD.CalculateSum(cValues), 2);

                    // epType is restored here so the recoverable and non-recoverable depreciation
                    // sums below use the caller's price type.
                    cValues.epType = epTypeOld;
                }

                // piiType is set to All for the depreciation sums and stays All when the method
                // returns, while vType is left at NonRecoverableDeprec.
                cValues.piiType = PaidIfIncurredBreakdown.Type.All;
                cValues.vType = ValueType.RecoverableDeprec;
                recDepr += SysMath.Round(actBD.CalculateSum(cValues), 2);
                cValues.vType = ValueType.NonRecoverableDeprec;
                nonRecDepr += SysMath.Round(actBD.CalculateSum(cValues), 2);
            } // covCount

            cValues.CoveragesAndSublimits = null;

            rowInfo._rcv = rcv;
            // Example: RCV 1,000.00, PWI 200.00 and Deprec 300.00 give _rcvMinusPWI 800.00, _acv
            // 700.00 and _acvMinusPWI 500.00.
            rowInfo._rcvMinusPWI = rcv - rcvMinusPwi;

            rowInfo.RcvWithAddonsOnTaxTaxNoPwi = rcvWithAddonsOnTaxTaxNoPwi;
            rowInfo.DeprecWithAddonsOnTaxTax = deprWithAddonsOnTaxTax;

            rowInfo._nonRecDepr = nonRecDepr;
            rowInfo._recDepr = recDepr;
            rowInfo._pwi = rcvMinusPwi;
            rowInfo._acv = rcv - rowInfo.Deprec;
            rowInfo._acvMinusPWI = rowInfo._acv - rcvMinusPwi;
            rowInfo.AcvWithAddonsOnTaxTaxNoPwi = SysMath.Round(rcvWithAddonsOnTaxTaxNoPwi - deprWithAddonsOnTaxTax, 2);
        }

        /// <summary>Gets the total (rounded) based on the total subtotals (at any level) and all applied taxes. The amounts
        /// are all rounded according to D229. Overhead, Profit, and Taxes are also rounded.</summary>
        /// <param name="cValues">Order of precedence: Coverage Lower Limits, Group Level, Room Level, Subtotal Level. Cannot be null.</param>
        /// <param name="totals">Subtotal, Overhead, Profit, and Taxes are summed. If empty, returns 0.</param>
        /// <param name="taxNums">Cannot be null.</param>
        /// <returns>The total (rounded) based on the total subtotals (at any level).</returns>
        public static double GetTotalWithConstituentsRounded(ActBDCalcSumValues cValues, ActivityBreakdown totals, IEnumerable<int> taxNums) {
            // Each constituent is rounded before it is added, so subtotal, overhead and profit of
            // 0.004 each give 0.00 here, rather than the 0.01 that rounding 0.012 would give. The
            // method changes epType, eptType and taxNum on the caller's cValues.
            cValues.epType = ExtPriceType.Subtotal;
            var subtotalWithRounding = SysMath.Round(totals.CalculateSum(cValues), 2);
            cValues.epType = ExtPriceType.Overhead;
            subtotalWithRounding += SysMath.Round(totals.CalculateSum(cValues), 2);
            cValues.epType = ExtPriceType.Profit;
            subtotalWithRounding += SysMath.Round(totals.CalculateSum(cValues), 2);
            cValues.eptType = ExtPriceTaxType.Total;
            return subtotalWithRounding + GetTaxTotalWithConstituentsRounded(cValues, totals, taxNums, 2);
        } // GetTotalWithConstituentsRounded

        /// <summary>
        /// Rounds each tax's sum to decPlaces before adding it, and an empty taxNums gives 0.
        /// cValues is left with epType Taxes and taxNum set to the last tax number.
        /// </summary>
        public static double GetTaxTotalWithConstituentsRounded(ActBDCalcSumValues cValues, ActivityBreakdown actBD, IEnumerable<int> taxNums,
            int decPlaces) {
            var amount = 0.0;
            cValues.epType = ExtPriceType.Taxes;
            foreach (var tx in taxNums) {
                cValues.taxNum = tx;
                amount += SysMath.Round(actBD.CalculateSum(cValues), decPlaces);
            }
            return amount;
        } // GetTaxTotalWithConstituentsRounded

        /// <summary>
        /// Stores each category's overhead, profit, subtotal and subtotal without PWI in _catTotals
        /// as unrounded RCV sums, and records a null category as all zeros. The cross-category sums
        /// are rounded to two places only once at the end and then passed to
        /// _catTotals.AdjustToCatTotals.
        /// </summary>
        private void CalculateCategoryTotals(ProjAmounts projAmounts) {
            var catList = projAmounts.CategoryList;
            var categoryCount = catList.Count;
            var cValues = new ActBDCalcSumValues {vType = ValueType.RCV};

            var allCatAddon1Total = 0.0;
            var allCatAddon2Total = 0.0;
            var allCatItemTotal = 0.0;
            var allCatItemTotalNoPwi = 0.0;

            for (var catIndex = 0; catIndex < categoryCount; catIndex++) {
                // piiType is reset at the top of each category because the last sum of the
                // previous category leaves it at No.
                cValues.piiType = PaidIfIncurredBreakdown.Type.All;
                var catCode = catList.Keys[catIndex];
                var curCategoryDoc = catList.Values[catIndex];
                var catAddOn1Total = 0.0;
                var catAddOn2Total = 0.0;
                var catItemTotal = 0.0;
                var catItemTotalNoPWI = 0.0;

                if (curCategoryDoc != null) {
                    cValues.epType = ExtPriceType.Overhead;
                    catAddOn1Total = curCategoryDoc.CatTotals.CalculateSum(cValues);

                    cValues.epType = ExtPriceType.Profit;
                    catAddOn2Total = curCategoryDoc.CatTotals.CalculateSum(cValues);

                    cValues.epType = ExtPriceType.Subtotal;
                    catItemTotal = curCategoryDoc.CatTotals.CalculateSum(cValues);

                    // This sum keeps epType Subtotal from the previous step and only switches
                    // piiType, so the order of these four sums matters.
                    cValues.piiType = PaidIfIncurredBreakdown.Type.No;
                    catItemTotalNoPWI = curCategoryDoc.CatTotals.CalculateSum(cValues);
                }
                var catRepTotals = new ReportTotalsInstance {
                    _addons1 = catAddOn1Total,
                    _addons2 = catAddOn2Total,
                    _itemTotal = catItemTotal,
                    _itemTotalNoPwi = catItemTotalNoPWI
                };
                _catTotals[catCode] = catRepTotals;

                allCatAddon1Total += catAddOn1Total;
                allCatAddon2Total += catAddOn2Total;
                allCatItemTotal += catItemTotal;
                allCatItemTotalNoPwi += catItemTotalNoPWI;
            }

            allCatAddon1Total = SysMath.Round(allCatAddon1Total, 2);
            allCatAddon2Total = SysMath.Round(allCatAddon2Total, 2);
            allCatItemTotal = SysMath.Round(allCatItemTotal, 2);
            allCatItemTotalNoPwi = SysMath.Round(allCatItemTotalNoPwi, 2);

            var addVersusCats = new ReportTotalsInstance {
                _addons1 = allCatAddon1Total,
                _addons2 = allCatAddon2Total,
                _itemTotal = allCatItemTotal,
                _itemTotalNoPwi = allCatItemTotalNoPwi
            };
            _catTotals.AdjustToCatTotals(addVersusCats);
        } // CalculateCategoryTotals

        /// <summary>
        /// Combines the room-level and group-level restored materials of one group into a single
        /// list. The extracted total (GetMaterialTotal(true)) and the restored total (false) then
        /// overwrite the shared fields.
        /// </summary>
        private void CalculateRestoredMaterialTotals(GroupInfo grpInfo) {
            var restoredMatList = new RestoredMaterialList();
            restoredMatList.Add(grpInfo.RoomTotals.RestoredMaterials);
            restoredMatList.Add(grpInfo.GroupTotals.RestoredMaterials);

            _restoredMatExtracted = restoredMatList.GetMaterialTotal(true);
            _restoredMatRestored = restoredMatList.GetMaterialTotal(false);
        } // CalculateRestoredMaterialTotals
    } // ReportTotals
} // Jalterel.Core.Project.Accumulation
