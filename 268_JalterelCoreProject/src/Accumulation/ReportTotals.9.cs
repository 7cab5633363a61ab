/*
 * Computes per-coverage report totals: salvage and advance payments, payment-tracker deductibles,
 * coinsurance penalties, amounts over policy limits, full deductibles and the advance payment
 * adjustments built from them. Each loop walks _covs.Keys by index and writes one value per
 * coverage ID into shared amount collections, which later steps read back with GetAmountByID. The
 * methods depend on one another through those collections. CalculateAmtOverPolicyLimits reads the
 * coinsurance results of CalculateCoinsurance and the _deduct values set by
 * CalculateFullDeductibles. CalculateAdjustedAdvancePayments reads _advancePmts plus the
 * coinsurance and over-limit adjustments, so it must run after all of them to see current values.
 * Many intermediate results are rounded and passed through AtLeastZero before being stored.
 */
using System;
using System.Collections.Generic;
using Jalterel.DalmeNix;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Breakdowns;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Settings;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Locations.JalterelEngine;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {
        /// <summary>
        /// Calculates the Factored ACV without PWI and Add-Ons value
        /// </summary>
        /// <param name="coverageId">The coverage whose values are being calculated.</param>
        /// <returns>The Factored ACV without PWI and Add-Ons value for a coverage.</returns>
        private double CalculateFactoredAcvNoPwiWithAddonsNoDeductibleNoSalvage(int coverageId)
        {
            // The sum is limited to this single coverage, with piiType No, factored lines, the
            // FactorDeduction value type and total extended prices.
            var baseSumFunc = new ActBDCalcSumValues
            {
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1) { { coverageId, null } },
                piiType = PaidIfIncurredBreakdown.Type.No,
                applyFactorType = ApplyFactorBreakdown.Type.Factored,
                vType = ValueType.FactorDeduction,
                epType = ExtPriceType.Total
            };
            // The sum comes from SubtotalsWithPriceListFees rather than Totals, and is rounded
            // before the subtraction so both operands are rounded amounts.
            double factoredAcvNopwiAddonsTemp = SubtotalsWithPriceListFees.CalculateSum(baseSumFunc).Round();

            // Uses whatever _acvNoPWIWithAddonsNoDedNoSR holds for this coverage at call time, so
            // that collection must be filled first; e.g. 5000 stored and a factored deduction sum
            // of 350 return 4650.
            return _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(coverageId).Round() - factoredAcvNopwiAddonsTemp;
        }

        /// <summary>
        /// Calculates the ACV plus the factored portion of any insurance deduction (and rounds).
        /// </summary>
        /// <param name="covID">Coverage id.</param>
        /// <returns>ACV plus the portion of the deductible that was factored.</returns>
        private double CalculateACVPlusFactoredInsurancePortion(int covID)
        {
            // Rounding of pieces inside the ACV sum is switched on only when the estimate uses the
            // fixed code for Defect28ResetReprice; the rest asks for the unfactored ACV total of
            // this one coverage.
            ActBDCalcSumValues bd1 = new ActBDCalcSumValues
            {
                roundPiecesInAcvCalculation = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice),
                applyFactorType = ApplyFactorBreakdown.Type.Unfactored,
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1) { { covID, null } },
                vType = ValueType.ACV,
                epType = ExtPriceType.Total
            };
            double acv = Totals.CalculateSum(bd1).Round();

            // Adds the rounded _factorDeduction amount for the coverage, e.g. an ACV of 4650 plus
            // a factor deduction of 350 gives 5000.
            return acv + _factorDeduction.GetAmountByID(covID).Round();
        }

        /// <summary>
        /// Calculates the full salvage values and the advance payments.
        /// </summary>
        /// <param name="projDoc">The current project.</param>
        /// <param name="totals">All calculation details for totals, used if no system salvage.</param>
        private void CalculateFullSalvRetentionAndAdvancePayments(IProjectDoc projDoc, ActivityBreakdown totals)
        {
            // Read once outside the loop; it replaces the calculated insured salvage only for the
            // salvage coverage.
            double salvRetentionValue = projDoc.Prm.SalvageRetention;

            // One breakdown request is reused for every coverage and both salvage sums; its
            // coverage set and vType are overwritten on each pass.
            ActBDCalcSumValues bd1 = new ActBDCalcSumValues
            {
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
            };

            for (int i = 0; i < _covs.Count; i++)
            {
                int key = _covs.Keys[i];

                // Salvage insured
                bd1.CoveragesAndSublimits.ClearThenAdd(key);
                bd1.vType = ValueType.SalvageInsured;
                // The calculated value is stored first and then overwritten below when the salvage
                // option selects this coverage.
                _salvageInsured.Set(key, totals.CalculateSum(bd1).Round());

                // Only when SalvageOption is SalvageValue and this key equals SalvageCoverageID
                // does the project's retention amount replace the sum; other coverages keep the
                // calculated value.
                if (projDoc.Prm.SalvageOption == SalvageOption.SalvageValue && key == projDoc.Prm.SalvageCoverageID)
                {
                    _salvageInsured.Set(key, salvRetentionValue);
                }

                // Salvage - salvor
                bd1.vType = ValueType.SalvageSalvor;
                // vType was switched to SalvageSalvor just above, while the coverage set from this
                // iteration is kept.
                _salvageSalvor.Set(key, totals.CalculateSum(bd1).Round());

                // Advance payments
                if (projDoc.Prm.IncludeAdvancePayments)
                {
                    IPaymentTrackerDoc paymentTracker = projDoc.PaymentTracker;
                    // Asks the payment tracker for the advance payments of this one coverage. When
                    // IncludeAdvancePayments is off, _advancePmts is not written here, and
                    // CalculateAdjustedAdvancePayments returns early under the same flag.
                    double value = paymentTracker.GetAdvancedPayments(new CoverageIDList { key });

                    _advancePmts.Set(key, value);
                }
            }
        }

        /// <summary>
        /// Calculates the advance payment adjustments based on overages.
        /// </summary>
        /// <param name="projDoc">The current project.</param>
        private void CalculateAdjustedAdvancePayments(IProjectDoc projDoc)
        {
            // With advance payments excluded, none of the _advancePmts adjustment collections are
            // written by this method.
            if (!projDoc.Prm.IncludeAdvancePayments)
            {
                return;
            }

            for (int i = 0; i < _covs.Count; i++)
            {
                int covID = _covs.Keys[i];
                double advanceAmt = _advancePmts.GetAmountByID(covID);

                // Base amount for the advance payment caps: factored total less replacement
                // services plus replacement services owed by the insured, e.g. 10000 - 800 + 200 =
                // 9400.
                double totalForCov = _factoredTotal.GetAmountByID(covID) - _rcvReplServ.GetAmountByID(covID) + _rcvReplServOwedByInsured.GetAmountByID(covID);
                double adjForCov;

                // ACV
                double adjAcv = (totalForCov - _coinsACVAdj.GetAmountByID(covID) - _deductAdjACV.GetAmountByID(covID) - _amtOverLimitsACVAdj.GetAmountByID(covID) - _srAdjACV.GetAmountByID(covID))
                    .AtLeastZero()
                    .Round();
                // The ACV cap is the base less the coinsurance, deductible, over-limit and
                // _srAdjACV adjustments, floored at zero. GetAdjustedAmount also writes adjForCov,
                // but the RC call below overwrites it before it is read.
                _advancePmtsAdjACV.Set(covID, GetAdjustedAmount(advanceAmt, adjAcv, out adjForCov));

                // RC
                double adjRc = (totalForCov - _deductAdjRC.GetAmountByID(covID) - _amtOverLimitsRCAdj.GetAmountByID(covID) - _srAdjRC.GetAmountByID(covID))
                    .AtLeastZero()
                    .Round();
                // The RC cap leaves out coinsurance, unlike the ACV one; the adjForCov from this
                // call is the value carried into the residual steps.
                _advancePmtsAdjRC.Set(covID, GetAdjustedAmount(advanceAmt, adjRc, out adjForCov));
                _advancePmtsResidual.Set(covID, adjForCov);

                // Residual room: recoverable depreciation with add-ons less the RC coinsurance
                // adjustment, residual deductible, residual over-limit and _srResidual, floored at
                // zero.
                double residCalc = (_rtManualAdj.GetRecDeprecWithAddons(covID) - _coinsRCAdj.GetAmountByID(covID) - _deductResidual.GetAmountByID(covID) - _amtOverLimitsResAdj.GetAmountByID(covID) - _srResidual.GetAmountByID(covID))
                    .AtLeastZero()
                    .Round();
                // Keeps residCalc when CompareDoubles puts adjForCov above it, otherwise
                // adjForCov; e.g. adjForCov 600 with residCalc 450 stores 450, and with residCalc
                // 700 it stays 600.
                double residAdvPmtAdjusted = adjForCov.CompareDoubles(residCalc) > 0 ? residCalc : adjForCov;
                _advancePmtsResidualAdj.Set(covID, residAdvPmtAdjusted);

                // ACV/RC PWI
                double pwiAcv = (advanceAmt - _advancePmtsAdjACV.GetAmountByID(covID))
                    .Round()
                    .AtLeastZero();
                // The part of the advance payment the ACV adjustment did not take, e.g. advance
                // 1000 and adjusted ACV 700 give 300.
                _advancePmtsResidualACVPWI.Set(covID, pwiAcv);

                // Upper bound for the ACV PWI portion: the PWI amount with add-ons less its
                // coinsurance, deductible, over-limit and _srResidualACVPWIAdj adjustments.
                double pwiAcvCalc = (_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsACVAdjPWI.GetAmountByID(covID) - _deductResidualACVPWIAdj.GetAmountByID(covID) -
                                    _amtOverLimitsResACVPWIAdj.GetAmountByID(covID) - _srResidualACVPWIAdj.GetAmountByID(covID))
                    .Round()
                    .AtLeastZero();

                // Stores the smaller of the two, e.g. 300 against a bound of 250 stores 250.
                _advancePmtsResidualACVPWIAdj.Set(covID, pwiAcv.CompareDoubles(pwiAcvCalc) > 0 ? pwiAcvCalc : pwiAcv);

                // Residual RC PWI
                double residualRc = (adjForCov - residAdvPmtAdjusted)
                    .Round()
                    .AtLeastZero();
                // What the residual cap cut from adjForCov, e.g. 600 - 450 = 150; zero when
                // nothing was cut.
                _advancePmtsResidualRCPWI.Set(covID, residualRc);

                double pwiCalcRc = (_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsRCAdjPWI.GetAmountByID(covID) - _deductResidualRCPWIAdj.GetAmountByID(covID) -
                                    _amtOverLimitsResRCPWIAdj.GetAmountByID(covID) - _srResidualRCPWIAdj.GetAmountByID(covID))
                    .Round()
                    .AtLeastZero();

                // Same capping pattern as the ACV PWI step, using the RC PWI adjustments as the
                // bound.
                _advancePmtsResidualRCPWIAdj.Set(covID, residualRc.CompareDoubles(pwiCalcRc) > 0 ? pwiCalcRc : residualRc);
            }
        }

        /// <summary>
        /// Calculates the payment tracker deductible values.
        /// </summary>
        /// <param name="estData">The current project.</param>
        private void CalculatePTDeds(IProjectDoc estData)
        {
            // Tracker deductibles count only when the tracker has a LastGenerated value and
            // reports an ACV payment made; otherwise every coverage gets 0, so each key has an
            // entry either way.
            if (estData.PaymentTracker.LastGenerated.HasValue && estData.PaymentTracker.ACVPaymentMade())
            {
                IPTDeductsDoc ptDeducts = estData.PaymentTracker.Deducts;

                for (int i = 0; i < _covs.Count; i++)
                {
                    int key = _covs.Keys[i];
                    IPTDeductDoc dedDoc = ptDeducts.GetByID(key);
                    // A coverage without a deduct document in the tracker falls back to 0.
                    _ptDeds.Set(key, dedDoc?.Deduct ?? 0d);
                }
            }
            else
            {
                for (int i = 0; i < _covs.Count; i++)
                {
                    int key = _covs.Keys[i];
                    _ptDeds.Set(key, 0d);
                }
            }
        }

        /// <summary>
        /// Calculates coinsurance adjustments.
        /// </summary>
        /// <param name="covInfo">The current project's coverage info (used for commercial).</param>
        private void CalculateCoinsurance(ICovLossInfoDoc covInfo)
        {
            int count = _covs.Count;

            // The after-deductible flag passed to CoinsPenalty is true only for commercial
            // policies that also set CommercialPenaltyAfterDeduct.
            bool commPenAfterDeduct = covInfo.IsCommercialTypePolicy() && covInfo.CommercialPenaltyAfterDeduct;
            ICoveragesDoc coverages = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages;

            for (int i = 0; i < count; i++)
            {
                var key = _covs.Keys[i];
                var cov = coverages.GetByID(key);

                // Coverages missing from the estimate's coverage list get no coinsurance entries
                // from this method.
                if (cov == null)
                {
                    continue;
                }

                // Deductible and loss amounts
                double deduct = _rtManualAdj.GetDeductAdjusted(key);
                // _isSF selects which ACV collection is the loss amount for the ACV penalty; the
                // RC penalty uses _acvNRWithPFAndAddonsNoPwi.
                double lossAmount = _isSF ? _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(key) : _acvWithPFAndAddonsNoPwi.GetAmountByID(key);

                // Both penalties start at 0 and stay there when the apply-to setting excludes that
                // side.
                double rc = 0.0d;
                double rcNotRounded = 0.0d;

                double policyLimit = _projAmts.EstData.Estimate.GetPolicyLimitAmount(cov);

                // Apply to, ACV etc.
                CovApplyTo applyTo = coverages.GetApplyTo(cov);

                // RC-only leaves the ACV penalty at 0, ACV-only leaves the RC penalty at 0, and
                // any other apply-to value computes both.
                bool applyToAcv = (applyTo != CovApplyTo.RC);
                bool applyToRc = (applyTo != CovApplyTo.ACV);

                if (applyToAcv)
                {
                    // ACV penalty from the loss amount, the adjusted deductible, the coverage's
                    // coinsurance percent, the policy limit and the rounded ACV value from the
                    // loss recap.
                    rc = Calculate.CoinsPenalty(lossAmount, commPenAfterDeduct, deduct, cov.CoInsurancePercent, policyLimit,
                        cov.LossRecapData.GetRounded_ValACV()).Round();
                }

                if (applyToRc)
                {
                    // Rounded like the ACV penalty; it uses the RC loss amount and the rounded RCV
                    // value from the loss recap.
                    rcNotRounded = Calculate.CoinsPenalty(
                        _acvNRWithPFAndAddonsNoPwi.GetAmountByID(key), commPenAfterDeduct, deduct,
                        cov.CoInsurancePercent, policyLimit, cov.LossRecapData.GetRounded_ValRCV()).Round();
                }

                _coinsACV.Set(key, rc);
                _coinsRC.Set(key, rcNotRounded);

                // With _useNew28Calc the full loss amount is the cap; otherwise replacement
                // services are removed first, e.g. 4000 - 600 = 3400.
                double totalValue = _useNew28Calc
                    ? lossAmount
                    : lossAmount - _rcvReplServ.GetAmountByID(key);

                // Caps the ACV penalty at that amount, e.g. a penalty of 500 against 400 stores
                // 400 in _coinsACVAdj while _coinsACV keeps 500.
                double adjRc = rc
                    .CompareDoubles(totalValue) > 0
                        ? totalValue
                        : rc;

                adjRc = adjRc.Round();

                _coinsACVAdj.Set(key, adjRc);

                double recDepr = _rtManualAdj.GetRecDeprecWithAddons(key);
                // The RC penalty is capped at recoverable depreciation with add-ons instead.
                double adjRcNotRounded = rcNotRounded.CompareDoubles(recDepr) > 0
                    ? recDepr
                    : rcNotRounded;

                _coinsRCAdj.Set(key, adjRcNotRounded);

                // Commercial coinsurance ACV PWI
                double rcvPWIAdj = _rcvWithAddonsPWI.GetAmountByID(key);
                double pwiCalc;
                if (applyToAcv)
                {
                    // PWI share: the extra penalty from adding the PWI amount to the loss, floored
                    // at zero, plus what the cap above removed. E.g. rc 500, adjRc 400 and a
                    // penalty of 650 on loss plus PWI give 150 + 100 = 250.
                    pwiCalc = (Calculate.CoinsPenalty(lossAmount + _rcvWithAddonsPWI.GetAmountByID(key), commPenAfterDeduct, deduct,
                            cov.CoInsurancePercent, policyLimit, cov.LossRecapData.GetRounded_ValACV()).Round()
                        - rc).Round().AtLeastZero();

                    pwiCalc = (rc - adjRc).Round().AtLeastZero() + pwiCalc.Round();
                    pwiCalc = pwiCalc.Round();

                    _coinsACVPWI.Set(key, pwiCalc);

                    // The result is then capped at the PWI amount, so rcvPWIAdj 200 stores 200;
                    // when ACV is excluded, neither ACV PWI collection is written here.
                    _coinsACVAdjPWI.Set(key, pwiCalc.CompareDoubles(rcvPWIAdj) > 0 ? rcvPWIAdj : pwiCalc);
                }

                // Commercial coinsurance RC PWI
                if (applyToRc)
                {
                    // Same construction for RC: the extra penalty from adding PWI to the RC loss
                    // amount plus what the recoverable depreciation cap removed, then capped at
                    // the PWI amount.
                    double calcRcNr = (Calculate.CoinsPenalty(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(key) + _rcvWithAddonsPWI.GetAmountByID(key), commPenAfterDeduct, deduct,
                            cov.CoInsurancePercent, policyLimit, cov.LossRecapData.GetRounded_ValRCV()).Round()
                        - rcNotRounded).Round().AtLeastZero();

                    calcRcNr = (rcNotRounded - adjRcNotRounded).Round().AtLeastZero() + calcRcNr.Round();
                    calcRcNr = calcRcNr.Round();

                    _coinsRCPWI.Set(key, calcRcNr);
                    _coinsRCAdjPWI.Set(key, calcRcNr.CompareDoubles(rcvPWIAdj) > 0 ? rcvPWIAdj : calcRcNr);
                }
            }
        }

        /// <summary>
        /// Calculates overage based on policy limits.
        /// </summary>
        /// <param name="projAmts">ProjAmounts.</param>
        private void CalculateAmtOverPolicyLimits(ProjAmounts projAmts)
        {
            for (int i = 0; i < _covs.Count; i++)
            {
                int covID = _covs.Keys[i];

                // Coverages without limit information, or with a null entry, get no over-limit
                // values from this method.
                if (!projAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(covID, out CompleteLimitInfo covOverLimitInfo) ||
                    covOverLimitInfo == null)
                {
                    continue;
                }

                double tempOverage;
                double overPolVal;
                double overPolValComm;

                // ACV
                tempOverage = covOverLimitInfo.GetAcvOverageAmount();
                // Each of the four overage kinds takes the commercial reading less the coinsurance
                // penalty and the adjusted deductible, floored at zero, plus the non-commercial
                // reading; e.g. commercial 1200, coinsurance 300 and deductible 500 give 400, plus
                // 100 gives 500.
                overPolValComm = covOverLimitInfo.GetAcvOverageAmount(isCommercial: true);
                double acvOverageComm = overPolValComm;
                overPolVal = (overPolValComm - _coinsACV.GetAmountByID(covID) - _rtManualAdj.GetDeductAdjusted(covID)).Round().AtLeastZero();
                overPolVal += tempOverage;
                overPolVal = overPolVal.Round();
                _amtOverLimitsACV.Set(covID, overPolVal);

                // ACV Factored
                tempOverage = covOverLimitInfo.GetFactoredAcvOverageAmount();
                overPolValComm = covOverLimitInfo.GetFactoredAcvOverageAmount(isCommercial: true);
                overPolVal = (overPolValComm - _coinsACV.GetAmountByID(covID) - _rtManualAdj.GetDeductAdjusted(covID)).Round().AtLeastZero();
                overPolVal += tempOverage;
                overPolVal = overPolVal.Round();
                _factoredAmtOverLimitsAcv.Set(covID, overPolVal);

                // Full RCV
                tempOverage = covOverLimitInfo.GetReplacementCostOverageAmount();
                overPolValComm = covOverLimitInfo.GetReplacementCostOverageAmount(isCommercial: true);
                double rcOverageComm = overPolValComm;
                // The RC kinds subtract _coinsRC instead of _coinsACV; rcOverageComm and
                // acvOverageComm are kept for the deductible-absorbed step.
                overPolVal = (overPolValComm - _coinsRC.GetAmountByID(covID) - _rtManualAdj.GetDeductAdjusted(covID)).Round().AtLeastZero();
                overPolVal += tempOverage;
                overPolVal = overPolVal.Round();
                _amtOverLimitsFullRC.Set(covID, overPolVal);

                // Full RC Factored
                tempOverage = covOverLimitInfo.GetFactoredReplacementCostOverageAmount();
                overPolValComm = covOverLimitInfo.GetFactoredReplacementCostOverageAmount(isCommercial: true);
                overPolVal = (overPolValComm - _coinsRC.GetAmountByID(covID) - _rtManualAdj.GetDeductAdjusted(covID)).Round().AtLeastZero();
                overPolVal += tempOverage;
                overPolVal = overPolVal.Round();
                _factoredAmtOverLimitsFullRc.Set(covID, overPolVal);

                // Deductible absorbed: commercial RC overage less RC coinsurance, commercial ACV
                // overage, ACV coinsurance and the full RC over-limit, no more than the _deduct
                // value and floored at zero.
                double deductAbs = Math.Min((rcOverageComm - _coinsRC.GetAmountByID(covID) - acvOverageComm - _coinsACV.GetAmountByID(covID)
                    - _amtOverLimitsFullRC.GetAmountByID(covID)).Round(), _deduct.GetAmountByID(covID)).AtLeastZero();

                _deductAbsorbed.Set(covID, deductAbs);

                // When this flag is set, the manual over-limit amounts are recalculated and
                // written back, so the GetAmtOverLimitsACV/RC reads below see them; otherwise
                // those reads see what _rtManualAdj already held.
                if (_rtManualAdj.ReportTotalWillSetAmtOverLimits)
                {
                    // ACV uses the ACV loss with price-list fees and add-ons, RC uses the _acvNR
                    // loss; both are measured against the coverage's limit amount.
                    double adjACV = CalculateManualOverage(_acvWithPFAndAddonsNoPwi.GetAmountByID(covID), covOverLimitInfo.LimitAmount, _deductAdjACV.GetAmountByID(covID), _coinsACV.GetAmountByID(covID));
                    _rtManualAdj.SetAmtOverLimitsACV(covID, adjACV);

                    double adjRC = CalculateManualOverage(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID), covOverLimitInfo.LimitAmount, _deductAdjRC.GetAmountByID(covID), _coinsRC.GetAmountByID(covID));
                    _rtManualAdj.SetAmtOverLimitsRC(covID, adjRC);
                }

                // The RC over-limit is the manual ACV over-limit plus the ACV coinsurance penalty.
                _amtOverLimitsRC.Set(covID, (_rtManualAdj.GetAmtOverLimitsACV(covID) + _coinsACV.GetAmountByID(covID)).Round());

                _factoredAmtOverLimitsRc.Set(covID, (_factoredAmtOverLimitsAcv.GetAmountByID(covID) + _coinsACV.GetAmountByID(covID)).Round());

                // Same _useNew28Calc switch as in CalculateCoinsurance, applied to the factored
                // total.
                double totalVal = _useNew28Calc
                    ? _factoredTotal.GetAmountByID(covID)
                    : _factoredTotal.GetAmountByID(covID) - _rcvReplServ.GetAmountByID(covID);

                // ACV room is the total less adjusted ACV coinsurance and deductible; the
                // over-limit is capped at it, e.g. 500 against a room of 350 stores 350.
                double adjValRounded = (totalVal - _coinsACVAdj.GetAmountByID(covID) - _deductAdjACV.GetAmountByID(covID)).AtLeastZero();

                double maxOverLimitAmt = _rtManualAdj.GetAmtOverLimitsACV(covID);

                _amtOverLimitsACVAdj.Set(covID, maxOverLimitAmt.CompareDoubles(adjValRounded) > 0
                    ? adjValRounded
                    : maxOverLimitAmt);

                // RC room subtracts only the RC deductible adjustment.
                adjValRounded = (totalVal - _deductAdjRC.GetAmountByID(covID)).AtLeastZero();
                double maxOverLimitRcv = _amtOverLimitsRC.GetAmountByID(covID);

                _amtOverLimitsRCAdj.Set(covID, maxOverLimitRcv.CompareDoubles(adjValRounded) > 0
                    ? adjValRounded
                    : maxOverLimitRcv);

                // Residual
                double ampOverLimitsResDiff = (_rtManualAdj.GetAmtOverLimitsRC(covID) - _amtOverLimitsRCAdj.GetAmountByID(covID)).Round().AtLeastZero();
                // Residual over-limit: the manual RC over-limit left after the adjusted RC amount,
                // floored at zero.
                _amtOverLimitsRes.Set(covID, ampOverLimitsResDiff);

                double amtOverLimitsResAdj = ampOverLimitsResDiff;
                // Residual room is recoverable depreciation less the RC coinsurance adjustment and
                // residual deductible; the residual over-limit is capped at it.
                double residualVal = (_rtManualAdj.GetRecDeprecWithAddons(covID) - _coinsRCAdj.GetAmountByID(covID)).Round();
                residualVal = (residualVal - _deductResidual.GetAmountByID(covID)).AtLeastZero();

                if (amtOverLimitsResAdj.CompareDoubles(residualVal) > 0)
                {
                    amtOverLimitsResAdj = residualVal;
                }

                _amtOverLimitsResAdj.Set(covID, amtOverLimitsResAdj.AtLeastZero());

                // RCV PWI
                double pwiValue = (_amtOverLimitsACV.GetAmountByID(covID)
                    - _amtOverLimitsACVAdj.GetAmountByID(covID))
                    .AtLeastZero();

                double pwiValComm = covOverLimitInfo
                                        .PwiPortionOfReplacementCostOverage;

                // ACV PWI over-limit is the ACV over-limit the adjustment did not take plus the
                // limit info's PWI portion, then capped at the PWI amount less its coinsurance and
                // deductible adjustments.
                pwiValue = (pwiValue + pwiValComm).Round();

                _amtOverLimitsResACVPWI.Set(covID, pwiValue.Round());

                double pwiMax = (_rcvWithAddonsPWI.GetAmountByID(covID)
                    - _coinsACVAdjPWI.GetAmountByID(covID)
                    - _deductResidualACVPWIAdj.GetAmountByID(covID)).Round().AtLeastZero();

                if (pwiValue.CompareDoubles(pwiMax) > 0)
                {
                    pwiValue = pwiMax;
                }

                _amtOverLimitsResACVPWIAdj.Set(covID, pwiValue);

                // Residual PWI
                double residualPWICalc = (ampOverLimitsResDiff - amtOverLimitsResAdj).Round().AtLeastZero();
                // Residual PWI is what the residual cap removed, e.g. 300 - 200 = 100; the RC PWI
                // adjustment is the PWI room capped at this value.
                _amtOverLimitsResRCPWI.Set(covID, residualPWICalc);

                pwiValue = ((_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsRCAdjPWI.GetAmountByID(covID)).Round()
                    - _deductResidualRCPWIAdj.GetAmountByID(covID)).AtLeastZero();

                if (pwiValue.CompareDoubles(residualPWICalc) > 0)
                {
                    pwiValue = residualPWICalc;
                }

                _amtOverLimitsResRCPWIAdj.Set(covID, pwiValue);

                // The diff values hold how far the full RC readings exceed the RC values built
                // from ACV, floored at zero.
                double diffValue = _rtManualAdj.GetAmtOverLimitsRC(covID).Round() - _amtOverLimitsRC.GetAmountByID(covID);
                _amtOverLimitsRCDiff.Set(covID, diffValue.Round().AtLeastZero());

                diffValue = _factoredAmtOverLimitsFullRc.GetAmountByID(covID).Round() - _factoredAmtOverLimitsRc.GetAmountByID(covID);
                _factoredAmtOverLimitsRcDiff.Set(covID, diffValue.Round().AtLeastZero());
            }
        }

        /// <summary>
        /// Calculates the manual overage.
        /// </summary>
        /// <param name="lossAmt">The loss amount.</param>
        /// <param name="limit">The policy limit amount.</param>
        /// <param name="coinsurance">The coinsurance amount.</param>
        /// <param name="deductible">The deductible amount.</param>
        /// <returns>The amount over the policy limit.</returns>
        private static double CalculateManualOverage(double lossAmt, double limit, double coinsurance, double deductible)
        {
            double lossOverResult = 0d;

            // Only a loss above the limit gives an overage, e.g. loss 10000, limit 8000, then 500
            // and 1000 subtracted leaves 500.
            if (lossAmt.CompareDoubles(limit) > 0)
            {
                lossOverResult = lossAmt - limit - coinsurance - deductible;
            }

            // The subtractions can push the result below zero, e.g. a loss of 8500 gives -1000,
            // which is reset to 0.
            if (lossOverResult.CompareDoubles(0.0) < 0)
            {
                lossOverResult = 0.0;
            }

            return lossOverResult;
        }

        /// <summary>
        /// Calculates full deductibles and full deductibles for the policy limits/ded/coins.
        /// </summary>
        /// <param name="covInfo">The project's coverage info.</param>
        private void CalculateFullDeductibles(ICovLossInfoDoc covInfo)
        {
            // With this setting on, _deduct is not written, and later steps read whatever it
            // already holds.
            if (_projAmts.Settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero)
            {
                return;
            }

            // Shared deductible groups are built once from the coverage list for the whole loop.
            List<SharedDeductibleInfo> sharedDeds = GetSharedDeductibles(covInfo.Coverages);

            for (int i = 0; i < _covs.Count; i++)
            {
                var key = _covs.Keys[i];

                if (!_projAmts.EstData.Estimate.Get(key, out ICoverageDoc cov))
                {
                    continue;
                }

                // Regarding the logic: if any deductible is part of a share ded group, then they all are disqualified
                //  and will be deducted like normally in the LR or If IInc. reports
                bool isASharedDed = cov.SharedDeductibleRefID != 0;

                // Coverages in a shared deductible group and additional coverages get no _deduct
                // entry here.
                if (isASharedDed || cov.IsAdditionalCoverage())
                {
                    continue;
                }

                // A manual deductible adjustment forces index -1, so the coverage's own Deductible
                // is used. Otherwise List.IndexOf searches with a probe made of the key and 0, so
                // the match depends on how SharedDeductibleInfo defines equality.
                int index = _rtManualAdj.HasManualDedAdjustment ? - 1 : sharedDeds.IndexOf(new SharedDeductibleInfo(key, 0d));

                if (index != -1)
                {
                    // The matching group goes to DistributeFullDeductible along with the
                    // commercial after-deduct flag.
                    DistributeFullDeductible(sharedDeds[index], covInfo.CommercialPenaltyAfterDeduct);
                }
                else
                {
                    _deduct.Set(key, cov.Deductible);
                }
            }
        }
    }
}
