/*
 * Builds the per-coverage and project-wide report totals for an estimate from the project amounts,
 * and exposes them as read-only properties. Accumulate merges the root group's room and group
 * totals into one breakdown, then calls a fixed sequence of steps. Each step writes per-coverage
 * amounts into fields that later steps read, so the order of calls matters. Most properties return
 * GetTotal of those holders, while the NoPwi variants take the difference of two holders at read
 * time.
 */
namespace Ixrerio.Busi.ProjAccum {
    #region Using directives

    using System;
    using Core.Sys;
    using Ixrerio.Data;
    using Ixrerio.Busi.EstimateData;

    #endregion

    public partial class ReportTotals {

        #region Public Properties

        /// <summary>
        /// Each property computes GetTotal on its holder when read, so values read before
        /// Accumulate runs reflect whatever the holders contained then.
        /// </summary>
        public double AddlAmt => _addlAmt.GetTotal();

        public double AddlAmtSubtotalNoPWIWithAddons =>
            _addlAmtSubtotalNoPWIWithAddons.GetTotal();

        public double AddlAmtSubtotalNoPWIWithAddonsCanadian =>
            _addlAmtSubtotalNoPWIWithAddonsCanadian.GetTotal();

        public double TMAAAIIPWIWithAddonsTotal => _tmaaaiiPWIWithAddons.GetTotal();

        public double TMAAAIIPWIWithAddonsCanadianTotal => _tmaaaiiPWIWithAddonsCanadian.GetTotal();

        public double TAOCIIPWINegTotal => _taociiPWINeg.GetTotal();

        public double TAOCIIPWINegCanadianTotal => _taociiPWINegCanadian.GetTotal();

        public double TAOCIIPWITotal => _taociiPWI.GetTotal();

        public double TAOCIIPWICanadianTotal => _taociiPWICanadian.GetTotal();

        public double TotalContractorCostsTotal => _totalContractorCosts.GetTotal();

        public double NetContractorPaymentTotal => _netContractorPayment.GetTotal();

        public double LaborHoursTotal => _laborHoursTotal.GetTotal();

        public double LaborHoursTotalPwi => _laborHoursTotalPwi.GetTotal();

        /// <summary>
        /// The no-PWI figure is not stored; it is the total minus the PWI part at read time, e.g.
        /// 120 hours total and 45 PWI hours give 75.
        /// </summary>
        public double LaborHoursTotalNoPwi => _laborHoursTotal.GetTotal() - _laborHoursTotalPwi.GetTotal();

        public double UnAdjLaborHoursTotal => _unadjLaborHoursTotal.GetTotal();

        public double UnAdjLaborHoursTotalPwi => _unadjLaborHoursTotalPwi.GetTotal();

        public double UnAdjLaborHoursTotalNoPwi => _unadjLaborHoursTotal.GetTotal() - _unadjLaborHoursTotalPwi.GetTotal();

        public double LaborUnitsTotal => _laborUnitsTotal.GetTotal();

        public double LaborUnitsTotalPwi => _laborUnitsTotalPwi.GetTotal();

        public double LaborUnitsTotalNoPwi => _laborUnitsTotal.GetTotal() - _laborUnitsTotalPwi.GetTotal();

        public double HomeOwnerLaborHoursTotal => _hmOwLaborHoursTotal.GetTotal();

        public double HomeOwnerLaborHoursTotalPwi => _hmOwLaborHoursTotalPwi.GetTotal();

        public double HomeOwnerLaborHoursTotalNoPwi => _hmOwLaborHoursTotal.GetTotal() - _hmOwLaborHoursTotalPwi.GetTotal();

        public double RestoredMaterialExtracted => _restoredMatExtracted;
        public double RestoredMaterialRestored => _restoredMatRestored;

        /// <summary>
        /// These plain fields are filled by the two CalculateComponentTotals passes; the NoPwi set
        /// comes from the second pass with piiType No.
        /// </summary>
        public double LaborNoFees => _labNoFees;
        public double LaborNoFeesNoPwi => _labNoFeesNoPwi;
        public double MaterialNoFees => _matNoFees;
        public double MaterialNoFeesNoPwi => _matNoFeesNoPwi;
        public double EquipmentNoFees => _eqpNoFees;
        public double EquipmentNoFeesNoPwi => _eqpNoFeesNoPwi;
        public double SoftCostsNoFees => _softCostsNoFees;
        public double SoftCostsNoFeesNoPwi => _softCostsNoFeesNoPwi;

        [NotNull]
        public TradeSummaryTotals TradeSummary => _tradeSummaryTotals;

        [NotNull]
        public CategoryReportTotals CategoryTotals => _catTotals;

        [NotNull]
        public MideViaTotals CashSettlementTotals => _MideViaTotals;

        /// <summary>
        /// Built lazily on first access from _projAmts and cached, so changes to _projAmts made
        /// after the first read are not reflected.
        /// </summary>
        public ReportTotalsByCovBaseType TotalsByCoverageBaseType {
            get {
                if (_rtByCovBaseType == null) {
                    _rtByCovBaseType = new ReportTotalsByCovBaseType();
                    _rtByCovBaseType.Accumulate(_projAmts);
                }
                return _rtByCovBaseType;
            }
        }

        public ReportTotalManualAdjustments ManualAdjustments => _rtManualAdj;

        #endregion

        #region ProjAmounts methods, properties and fields
        internal void Accumulate() {
            var estData = _projAmts.EstData;
            // Uses the root group's entry from GroupList when it exists and is not null; otherwise
            // an empty GroupInfo for the root ID keeps the following lines from failing.
            var rootGrp = _projAmts.GroupList.ContainsKey(estData.RootGroup.ID)
                && _projAmts.GroupList[estData.RootGroup.ID] != null
                ? _projAmts.GroupList[estData.RootGroup.ID]
                : new GroupInfo(estData.RootGrpID);

            // Starts from the root group's room totals and adds its group-level totals, giving one
            // breakdown that the item, component, subtotal and ACV steps all read.
            var rmTotals = new ActivityBreakdown(rootGrp.RoomTotals.RoomTotals);
            rmTotals.Add(rootGrp.GroupTotals.RoomTotals);

            var projTot = _projAmts.Totals;
            var labMins = _projAmts.GetLaborMinimums();

            // CalculateItemTotals and CalculateBSC must run before CalculateSubtotals, which reads
            // _itemTotal, _itemTotalPWI, _itemTotalNoPWI, _bsc and _bscPWI set by them.
            CalculateItemTotals(rmTotals, labMins);
            CalculateComponentTotals(_projAmts.CategoryList, rmTotals);
            CalculateBSC(_projAmts.ComponentList, _projAmts.BSC, _projAmts.Settings);
            CalculateSalesTaxesByCov(projTot, rmTotals, estData.SalesTaxes);
            CalculateSubtotals(rmTotals, _projAmts.BSC);
            // Runs twice, first over the room breakdown with false and then over the project
            // totals with true.
            CalculateAddons1ByCategory(rmTotals, false);
            CalculateAddons1ByCategory(projTot, true);
            CalculateAddons1(projTot, _projAmts);
            CalculateAddons2(projTot, _projAmts, estData);
            CalculatePermitFees(_projAmts);
            CalculateRCV(estData, rmTotals, projTot);
            CalculateDepreciation(projTot, estData.SalesTaxes);
            CalculateACV(rmTotals);
            CalculatePTDeds(estData);
            CalculateFullSalvRetentionAndAdvancePayments(estData, _projAmts.Totals);
            var covDoc = estData.Adm.CoverageLossInfo;
            CalculateFullDeductibles(covDoc);
            CalculateCoinsurance(covDoc);
            CalculateAdjustedDeductibles();
            // Amounts over policy limits are calculated only when the coverages say to apply
            // limits.
            if (covDoc.Coverages.ApplyLimits)
                CalculateAmtOverPolicyLimits(_projAmts);
            CalculateAdjustedSalvRetention();
            // CalculateDirectReplacementOwedByInsured runs only when _useNew28Calc is set, placed
            // after salvage retention and before advance payments are adjusted.
            if (_useNew28Calc)
                CalculateDirectReplacementOwedByInsured();
            CalculateAdjustedAdvancePayments(estData);
            CalculateACVAndRCVTotals();
            CalculateSolveLioTotalsThatRelyOnApplyTo();
            CalculateContractorCosts(rmTotals, estData);
            CalculateLaborHours(estData.Components.ContractorLabComponents, estData.Components.HomeownerLabComponents, _projAmts);
            CalculateTradeSummaryTotals(_projAmts, projTot, labMins);
            CalculateCategoryTotals(_projAmts);
            CalculateRestoredMaterialTotals(rootGrp);
            // The cash-settlement totals are accumulated only for profile code "9E"; for any other
            // profile CashSettlementTotals is returned without this call.
            if (estData.Info.ProfileCode == "9E") {
                _MideViaTotals.Accumulate(_projAmts);
            }
        }

        /// <summary>
        /// Fills the per-coverage item-total holders from the merged room breakdown. For each
        /// coverage in _covs it sums slices of the breakdown, rounds each to two places, and
        /// derives the no-PWI and with-addons figures from those sums.
        /// </summary>
        private void CalculateItemTotals([NotNull] ActivityBreakdown subTotals, [CanBeNull] ActivityBreakdown labMins) {

            var subMin = new ActivityBreakdown(subTotals);

            if (labMins != null) {
                subMin.Subtract(labMins);
            }

            // One ActBDCalcSumValues is reused for every sum. Whatever epType, piiType and
            // replServType hold at each CalculateSum call decides the slice summed, so the order
            // of the assignments below matters.
            var cValues = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1),
                AddonsOnTaxTypeTaxNums = AddonsOnTaxTaxNumbers
            };

            int numOfCovs = _covs.Count;
            // ClearThenAdd narrows the sum to a single coverage per pass, so each holder gets one
            // entry per coverage key.
            for (Int32 covIdx = 0; covIdx < numOfCovs; covIdx++) {
                int covID = _covs.Keys[covIdx];
                cValues.CoveragesAndSublimits.ClearThenAdd(covID, null);

                // item totals
                cValues.epType = ExtPriceType.Subtotal;
                cValues.piiType = PaidIfIncurredBreakdown.Type.All;
                _itemTotal.Set(covID, SysMath.Round(subTotals.CalculateSum(cValues), 2));

                // item labor mins
                if (labMins != null) {
                    // Labor minimums are stored per coverage only when a minimums breakdown was
                    // supplied.
                    _labMins.Set(covID, SysMath.Round(labMins.CalculateSum(cValues), 2));
                }

                // item totals- pwi
                cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                // The no-PWI item total is derived rather than summed, e.g. an all-PWI total of
                // 1000.00 and a PWI total of 250.00 give 750.00.
                _itemTotalPWI.Set(covID, SysMath.Round(subTotals.CalculateSum(cValues), 2));

                // item totals- nopwi
                _itemTotalNoPWI.Set(covID, _itemTotal.GetAmountByID(covID) - _itemTotalPWI.GetAmountByID(covID));

                // item totals- with addons to tax type 4
                cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                cValues.epType = ExtPriceType.SubtotalWithAddonsOnTaxTypeTax;
                _itemTotalWithAddonsOnTaxTaxesPwi.Set(covID, SysMath.Round(subTotals.CalculateSum(cValues), 2));

                // item totals- no pwi with addons to tax type 4
                cValues.piiType = PaidIfIncurredBreakdown.Type.All;
                var shutUpCSharpVariable = SysMath.Round(subTotals.CalculateSum(cValues), 2);
                // The no-PWI amount with addons on tax is the All sum minus the PWI sum, rounded
                // again to two places.
                _itemTotalWithAddonsOnTaxTaxesNoPwi.Set(covID, SysMath.Round(shutUpCSharpVariable - _itemTotalWithAddonsOnTaxTaxesPwi.GetAmountByID(covID), 2));
                // epType goes back to Subtotal so the replacement-services sum below covers plain
                // subtotals only.
                cValues.epType = ExtPriceType.Subtotal;
                cValues.replServType = ReplServicesBreakdown.Type.ReplServ;

                // item totals- replacement services
                _itemTotalReplServ.Set(covID, SysMath.Round(subTotals.CalculateSum(cValues), 2));

                // replServType is restored to Both so the overhead and profit sums, and the next
                // coverage's sums, are not limited to replacement services.
                cValues.replServType = ReplServicesBreakdown.Type.Both;

                // ItemTotalWithAddons
                cValues.epType = ExtPriceType.Overhead;
                // Overhead and profit are each summed and rounded separately, then added to the
                // item total, e.g. 1000.00 + 100.00 + 50.00 = 1150.00.
                var cov = SysMath.Round(subTotals.CalculateSum(cValues), 2);
                cValues.epType = ExtPriceType.Profit;
                var pcov = SysMath.Round(subTotals.CalculateSum(cValues), 2);

                _itemTotalWithAddons.Set(covID, _itemTotal.GetAmountByID(covID) + cov + pcov);

            }
        }

        /// <summary>
        /// Calls the static overload twice with the same cValues. The first pass leaves piiType as
        /// created; the second sets it to No for the NoPwi fields.
        /// </summary>
        private void CalculateComponentTotals([NotNull] CategoryList catList, [NotNull] ActivityBreakdown subtotals) {

            var cValues = new ActBDCalcSumValues
            {
                vType = ValueType.RCV
            };
            CalculateComponentTotals(catList, subtotals, cValues,
                out _labNoFees, out _matNoFees, out _eqpNoFees, out _softCostsNoFees);

            cValues.piiType = PaidIfIncurredBreakdown.Type.No;
            CalculateComponentTotals(catList, subtotals, cValues,
                out _labNoFeesNoPwi, out _matNoFeesNoPwi,
                out _eqpNoFeesNoPwi, out _softCostsNoFeesNoPwi);
        }

        /// <summary>
        /// Sums labor, material, equipment and soft costs from the breakdown, rounding each. If a
        /// non-null "FEE" category exists, it then subtracts that category's rounded amounts, e.g.
        /// labor 500.00 minus FEE labor 40.00 gives 460.00. cValues is changed in place and ends
        /// with epType SoftCosts.
        /// </summary>
        private static void CalculateComponentTotals([NotNull] CategoryList catList, [NotNull] ActivityBreakdown subtotals, [NotNull] ActBDCalcSumValues cValues,
            out double labNoFees, out double matNoFees, out double eqpNoFees, out double softCostsNoFees) {

            cValues.epType = ExtPriceType.Labor;
            labNoFees = SysMath.Round(subtotals.CalculateSum(cValues), 2);
            cValues.epType = ExtPriceType.Material;
            matNoFees = SysMath.Round(subtotals.CalculateSum(cValues), 2);
            cValues.epType = ExtPriceType.Equipment;
            eqpNoFees = SysMath.Round(subtotals.CalculateSum(cValues), 2);
            cValues.epType = ExtPriceType.SoftCosts;
            softCostsNoFees = SysMath.Round(subtotals.CalculateSum(cValues), 2);

            CategoryInfo catinfo;
            // When no "FEE" category exists or its entry is null, the four figures keep the full
            // breakdown amounts.
            if (catList.TryGetValue("FEE", out catinfo) && catinfo != null) {
                cValues.epType = ExtPriceType.Labor;
                labNoFees -= SysMath.Round(catinfo.CatTotals.CalculateSum(cValues), 2);
                cValues.epType = ExtPriceType.Material;
                matNoFees -= SysMath.Round(catinfo.CatTotals.CalculateSum(cValues), 2);
                cValues.epType = ExtPriceType.Equipment;
                eqpNoFees -= SysMath.Round(catinfo.CatTotals.CalculateSum(cValues), 2);
                cValues.epType = ExtPriceType.SoftCosts;
                softCostsNoFees -= SysMath.Round(catinfo.CatTotals.CalculateSum(cValues), 2);
            }
        }

        private void CalculateBSC([NotNull] ComponentList compList, [NotNull] ActivityBreakdown bscBD, [NotNull] Settings settings) {

            // Only the BSC labor cost model fills the BSC holders; otherwise they keep their prior
            // contents, which CalculateSubtotals still reads.
            if (_projAmts.EstData.Prm.LaborCostModel != LCMChoice.BSC) {
                return; // no bsc if not simple
            }

            var cValues = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
            };

            int bscLen = _covs.Count;
            int numOfCompInfos = compList.Count;
            for (Int32 covIdx = 0; covIdx < bscLen; covIdx++) {
                var covID = _covs.Keys[covIdx];
                double bscAmt = 0;
                double bscAmtPWI = 0;
                // Adds each non-null component's BSC amounts for this coverage, then those in
                // FakeCreditBscList, and rounds only the final sums.
                for (Int32 cmpIdx = 0; cmpIdx < numOfCompInfos; cmpIdx++) {
                    var compInfo = compList.Values[cmpIdx];
                    if (compInfo != null) {
                        bscAmt += compInfo.GetBscAmt(covID, settings); // labor burden in G&P
                        bscAmtPWI += compInfo.GetBscPWIAmt(covID, settings);
                    }
                }
                // 28: add in FakeCredits
                foreach (var compInfo in _projAmts.FakeCreditBscList.Values) {
                    if (compInfo != null) {
                        bscAmt += compInfo.GetBscAmt(covID, settings);
                        bscAmtPWI += compInfo.GetBscPWIAmt(covID, settings);
                    }
                }
                _bsc.Set(covID, SysMath.Round(bscAmt, 2));
                _bscPWI.Set(covID, SysMath.Round(bscAmtPWI, 2));

                cValues.CoveragesAndSublimits.ClearThenAdd(covID);

                // The first amount uses cValues' current piiType and the second uses Yes. piiType
                // is then reset to All, which the with-addons-and-tax total and the next
                // coverage's first call see.
                _bscWithAddonsOnTaxTax.Set(covID, CalculateBscWithAddonsOnTaxTax(cValues, bscBD));
                cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                _bscWithAddonsOnTaxTaxPwi.Set(covID, CalculateBscWithAddonsOnTaxTax(cValues, bscBD));
                cValues.piiType = PaidIfIncurredBreakdown.Type.All;

                _bscWithAddonsAndTax.Set(covID, GetTotalWithConstituentsRounded(cValues, bscBD, TaxNumbers));
            }
        }

        /// <summary>
        /// Sets epType to Subtotal and eptType to Total on the shared cValues. It rounds the BSC
        /// breakdown subtotal, adds the tax for AddonsOnTaxTaxNumbers rounded to two places, and
        /// rounds the result again.
        /// </summary>
        private double CalculateBscWithAddonsOnTaxTax([NotNull] ActBDCalcSumValues cValues, [NotNull] ActivityBreakdown bscBD) {
            cValues.epType = ExtPriceType.Subtotal;
            var bdSum = SysMath.Round(bscBD.CalculateSum(cValues), 2);
            cValues.eptType = ExtPriceTaxType.Total;
            bdSum += GetTaxTotalWithConstituentsRounded(cValues, bscBD, AddonsOnTaxTaxNumbers, 2);
            return SysMath.Round(bdSum, 2);
        }

        /// <summary>
        /// Combines item totals with BSC amounts per coverage, then adds overhead and profit, and
        /// computes the non-contractor-supplied total with its tax.
        /// </summary>
        private void CalculateSubtotals([NotNull] ActivityBreakdown subTotals, [NotNull] ActivityBreakdown bsc) {

            var cValues = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
            };

            int numOfCovs = _covs.Count;
            for (Int32 covIdx = 0; covIdx < numOfCovs; covIdx++) {
                var covID = _covs.Keys[covIdx];

                // Each subtotal is item plus BSC for the same coverage, e.g. 1150.00 + 80.00 =
                // 1230.00; the no-PWI BSC part comes from GetBSCNoPWIByCov.
                _subtotal.Set(covID, _itemTotal.GetAmountByID(covID) + _bsc.GetAmountByID(covID));
                _subtotalPWI.Set(covID, _itemTotalPWI.GetAmountByID(covID) + _bscPWI.GetAmountByID(covID));
                _subtotalNoPWI.Set(covID, _itemTotalNoPWI.GetAmountByID(covID) + GetBSCNoPWIByCov(covID));

                cValues.CoveragesAndSublimits.ClearThenAdd(covID);

                // OH and Profit
                cValues.epType = ExtPriceType.Overhead;
                // Overhead and profit are summed over both the room and BSC breakdowns, and the
                // combined amount is rounded rather than each part.
                var cov = subTotals.CalculateSum(cValues);
                var pcov = bsc.CalculateSum(cValues);
                var covAmtTot = SysMath.Round(cov + pcov, 2);
                cValues.epType = ExtPriceType.Profit;
                cov = subTotals.CalculateSum(cValues);
                pcov = bsc.CalculateSum(cValues);
                var covProfTot = SysMath.Round(cov + pcov, 2);

                _subtotalWithAddons.Set(covID, SysMath.Round(_subtotal.GetAmountByID(covID) + covAmtTot + covProfTot, 2));

                // NonContSupplied
                cValues.epType = ExtPriceType.MatNonContSupply;
                // The tax comes from _salesTaxNonContSuppliedAmount by coverage, which Accumulate
                // calls CalculateSalesTaxesByCov to handle before this step; the sum with tax is
                // not rounded again.
                double nonContSubtot = SysMath.Round(subTotals.CalculateSum(cValues), 2);
                double taxForNCS = _salesTaxNonContSuppliedAmount.GetTotalByLeftID(covID);
                var nonContSuppliedTotalWithTax = nonContSubtot + taxForNCS;
                _nonContSuppliedTotalWithTax.Set(covID, nonContSuppliedTotalWithTax);
            }
        }

        #endregion ProjAmounts methods, properties and fields
    }

}
