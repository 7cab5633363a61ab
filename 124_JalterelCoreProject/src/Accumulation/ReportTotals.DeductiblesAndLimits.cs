/*
 * Computes per-coverage salvage, advance-payment, payment-tracker deductible, coinsurance,
 * policy-limit overage and full-deductible amounts for ReportTotals, storing each result in a
 * collection keyed by coverage ID. Each method loops over the IDs in _covs. Several of them read
 * collections that another method fills. Coinsurance values feed the over-limit amounts, and both
 * feed the adjusted advance payments. So these steps only give consistent numbers when each source
 * collection is filled before it is read. GetSharedDeductibles groups coverages by the coverage
 * whose deductible they share, and CalculateFullDeductibles uses those groups to decide which
 * coverages get a distributed deductible.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {
        private void CalculateFullSalvRetentionAndAdvancePayments(IProjectDoc projDoc, ActivityBreakdown totals)
        {
            var salvageRetention = projDoc.Prm.SalvageRetention;
            // One sum request is reused for every coverage; ClearThenAdd resets its coverage list
            // so each CalculateSum covers exactly one coverage ID.
            var vals = new ActBDCalcSumValues { CoveragesAndSublimits = new CoverageAndSublimitCollection(1) };
            // The coverage count is read once into i, so the loop bound is fixed before any
            // entries are set.
            for (int i = _covs.Count, cov = 0; cov < i; cov++)
            {
                var covID = _covs.Keys[cov];
                vals.CoveragesAndSublimits.ClearThenAdd(covID);
                vals.vType = ValueType.SalvageInsured;
                _salvageInsured.Set(covID, SysMath.Round(totals.CalculateSum(vals), 2));
                // For a lump-sum salvage option, the chosen coverage's summed insured salvage is
                // replaced by the document's salvage retention amount; other coverages keep their
                // summed value.
                if (projDoc.Prm.SalvageOption == SalvageOptionEnum.LumpSum && covID == projDoc.Prm.SalvageCoverageID)
                {
                    _salvageInsured.Set(covID, salvageRetention);
                }
                vals.vType = ValueType.SalvageSalvor;
                _salvageSalvor.Set(covID, SysMath.Round(totals.CalculateSum(vals), 2));
                // When advance payments are excluded, _advancePmts is not written here, so its
                // entries keep whatever they held before.
                if (projDoc.Prm.IncludeAdvancePayments)
                {
                    var projCov = new CoverageIDList();
                    projCov.Add(covID);
                    var apAmt = projDoc.PaymentTracker.GetAdvancedPayments(projCov);
                    _advancePmts.Set(covID, apAmt);
                }
            }
        }
        
        /// <summary>
        /// Reads adjusted coinsurance, deductible, over-limit and the _sr* amounts, so those
        /// collections must already be filled. Nothing is written when advance payments are
        /// excluded.
        /// </summary>
        private void CalculateAdjustedAdvancePayments(IProjectDoc projDoc)
        {
            if (projDoc.Prm.IncludeAdvancePayments)
            {
                for (int i = _covs.Count, cov = 0; cov < i; cov++)
                {
                    var covID = _covs.Keys[cov];
                    var amt = _advancePmts.GetAmountByID(covID);
                    // The base amount is the factored total minus replacement services, with the
                    // part of replacement services owed by the insured added back.
                    var transValue = _factoredTotal.GetAmountByID(covID) - _rcvReplServ.GetAmountByID(covID) + _rcvReplServOwedByInsured.GetAmountByID(covID);
                    double transGtZero;

                    var acvTrans = SysMath.Round(SysMath.AtLeastZero(transValue - _coinsACVAdj.GetAmountByID(covID) - _deductAdjACV.GetAmountByID(covID) - _amtOverLimitsACVAdj.GetAmountByID(covID) - _srAdjACV.GetAmountByID(covID)), 2);
                    // Both GetAdjustedAmount calls write transGtZero, so the residual stored just
                    // below comes from the RC call only.
                    _advancePmtsAdjACV.Set(covID, GetAdjustedAmount(amt, acvTrans, out transGtZero));
                    var rcTrans = SysMath.Round(SysMath.AtLeastZero(transValue - _deductAdjRC.GetAmountByID(covID) - _amtOverLimitsRCAdj.GetAmountByID(covID) - _srAdjRC.GetAmountByID(covID)), 2);
                    _advancePmtsAdjRC.Set(covID, GetAdjustedAmount(amt, rcTrans, out transGtZero));
                    _advancePmtsResidual.Set(covID, transGtZero);
                    var rcpwiTrans = SysMath.AtLeastZero(SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(covID)
                                      - _coinsRCAdj.GetAmountByID(covID)
                                      - _deductResidual.GetAmountByID(covID)
                                      - _amtOverLimitsResAdj.GetAmountByID(covID)
                                      - _srResidual.GetAmountByID(covID), 2));
                    // The residual is limited to the recoverable depreciation left after
                    // coinsurance, deductible, over-limit and _srResidual adjustments. The smaller
                    // of the two values, as judged by CompareDoubles, is kept.
                    var apResidualAdj = SysMath.CompareDoubles(transGtZero, rcpwiTrans) > 0 ? rcpwiTrans : transGtZero;
                    _advancePmtsResidualAdj.Set(covID, apResidualAdj);
                    // The ACV PWI residual is the part of the advance payment not consumed by the
                    // adjusted ACV amount, for example 1000 paid against 700 adjusted gives 300.
                    var acvpwiTrans = SysMath.AtLeastZero(SysMath.Round(amt - _advancePmtsAdjACV.GetAmountByID(covID), 2));
                    _advancePmtsResidualACVPWI.Set(covID, acvpwiTrans);
                    var acvpwiAdjTrans = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsACVAdjPWI.GetAmountByID(covID) - _deductResidualACVPWIAdj.GetAmountByID(covID) - _amtOverLimitsResACVPWIAdj.GetAmountByID(covID) - _srResidualACVPWIAdj.GetAmountByID(covID), 2));
                    _advancePmtsResidualACVPWIAdj.Set(covID, SysMath.CompareDoubles(acvpwiTrans, acvpwiAdjTrans) > 0 ? acvpwiAdjTrans : acvpwiTrans);
                    // The RC PWI residual is whatever part of the RC residual was cut off by the
                    // cap above, for example 500 residual capped to 350 leaves 150.
                    var rcpwiTransAmount = SysMath.AtLeastZero(SysMath.Round((transGtZero - apResidualAdj), 2));
                    _advancePmtsResidualRCPWI.Set(covID, rcpwiTransAmount);
                    var rcpwiAdjTrans = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsRCAdjPWI.GetAmountByID(covID) - _deductResidualRCPWIAdj.GetAmountByID(covID) - _amtOverLimitsResRCPWIAdj.GetAmountByID(covID) - _srResidualRCPWIAdj.GetAmountByID(covID), 2));
                    _advancePmtsResidualRCPWIAdj.Set(covID, SysMath.CompareDoubles(rcpwiTransAmount, rcpwiAdjTrans) > 0 ? rcpwiAdjTrans : rcpwiTransAmount);
                }
            }
            
        }

        private void CalculatePTDeds(IProjectDoc estData)
        {
            // Tracker deductibles are used only once the tracker has generated and an ACV payment
            // has been made; otherwise every coverage gets 0.
            if (estData.PaymentTracker.LastGenerated.HasValue && estData.PaymentTracker.ACVPaymentMade())
            {
                var deducts = estData.PaymentTracker.Deducts;
                for (int i = _covs.Count, cov = 0; cov < i; cov++)
                {
                    var covID = _covs.Keys[cov];
                    var deductDoc = deducts.GetByID(covID);
                    // A coverage with no deductible entry in the tracker gets 0.
                    _ptDeds.Set(covID, deductDoc?.Deduct ?? 0);
                }
            }
            else
            {
                for (int i = _covs.Count, cov = 0; cov < i; cov++)
                    _ptDeds.Set(_covs.Keys[cov], 0);
            }
        }

        /// <summary>
        /// A coverage whose document is not found is skipped, so its coinsurance entries are left
        /// unset rather than zeroed.
        /// </summary>
        private void CalculateCoinsurance(ICovLossInfoDoc covInfo)
        {
            int i = _covs.Count;
            bool penAfterDeduct = covInfo.IsCommercialTypePolicy() && covInfo.CommercialPenaltyAfterDeduct;
            ICoveragesDoc covs = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages;
            for (int cov = 0; cov < i; cov++)
            {
                var covID = _covs.Keys[cov];
                var covDoc = covs.GetByID(covID);
                if (covDoc != null)
                {
                    var deductAdj = _rtManualAdj.GetDeductAdjusted(covID);
                    // The ACV base depends on _isSF, choosing between two differently accumulated
                    // ACV totals.
                    var acv = _isSF ? _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covID) : _acvWithPFAndAddonsNoPwi.GetAmountByID(covID);
                    double coinsAmtACV = 0;
                    double coinsAmtRC = 0;
                    var limitAmt = _projAmts.EstData.Estimate.GetPolicyLimitAmount(covDoc);
                    // An RCV-only coverage skips the ACV penalty and an ACV-only coverage skips
                    // the RC penalty. Any other apply-to value computes both, and a skipped side
                    // stays 0.
                    var applyTo = covs.GetApplyTo(covDoc);
                    var calcCoinsValuesACV = applyTo != CovApplyTo.RCV;
                    var calcCoinsValuesRC = applyTo != CovApplyTo.ACV;
                    if (calcCoinsValuesACV)
                    {
                        coinsAmtACV = SysMath.Round(Calculate.CoinsPenalty(acv,
                            penAfterDeduct,
                            deductAdj,
                            covDoc.CoInsurancePercent,
                            limitAmt,
                            covDoc.LossRecapData.GetRounded_ValACV()), 2);
                    }
                    if (calcCoinsValuesRC)
                    {
                        coinsAmtRC = SysMath.Round(Calculate.CoinsPenalty(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID),
                            penAfterDeduct,
                            deductAdj,
                            covDoc.CoInsurancePercent,
                            limitAmt,
                            covDoc.LossRecapData.GetRounded_ValRCV()), 2);
                    }
                    _coinsACV.Set(covID, coinsAmtACV);
                    _coinsRC.Set(covID, coinsAmtRC);
                    // When _useNew28Calc is set, replacement services are not subtracted from the
                    // cap.
                    var trans = _useNew28Calc ? acv : acv - _rcvReplServ.GetAmountByID(covID);
                    // The ACV penalty is capped at the available amount, for example a penalty of
                    // 500 against 300 available stores 300.
                    var coinsTrans = SysMath.Round((SysMath.CompareDoubles(coinsAmtACV, trans) > 0 ? trans : coinsAmtACV), 2);
                    _coinsACVAdj.Set(covID, coinsTrans);
                    // The RC penalty is capped at recoverable depreciation with add-ons.
                    var transrc = _rtManualAdj.GetRecDeprecWithAddons(covID);
                    var coinsTransrc = SysMath.CompareDoubles(coinsAmtRC, transrc) > 0 ? transrc : coinsAmtRC;
                    _coinsRCAdj.Set(covID, coinsTransrc);
                    var rcv_pwi = _rcvWithAddonsPWI.GetAmountByID(covID);
                    if (calcCoinsValuesACV)
                    {
                        // The PWI share of the penalty is the penalty recomputed with PWI added to
                        // the loss, minus the penalty without PWI.
                        double coinsAmtAcv_Pwi = SysMath.AtLeastZero(SysMath.Round((SysMath.Round(Calculate.CoinsPenalty(acv + _rcvWithAddonsPWI.GetAmountByID(covID),
                            penAfterDeduct,
                            deductAdj,
                            covDoc.CoInsurancePercent,
                            limitAmt,
                            covDoc.LossRecapData.GetRounded_ValACV()), 2) - coinsAmtACV), 2));
                        // The part of the ACV penalty that did not fit under the cap is carried
                        // into PWI. For example, a penalty of 500 capped to 300 leaves 200, and a
                        // PWI increment of 150 makes 350. That total is then capped at the PWI
                        // amount.
                        double coinsAmtAcv = SysMath.Round((SysMath.AtLeastZero(SysMath.Round((coinsAmtACV - coinsTrans), 2)) + coinsAmtAcv_Pwi), 2);
                        _coinsACVPWI.Set(covID, coinsAmtAcv);
                        // adjustment
                        _coinsACVAdjPWI.Set(covID, SysMath.CompareDoubles(coinsAmtAcv, rcv_pwi) > 0 ? rcv_pwi : coinsAmtAcv);
                    }

                    if (calcCoinsValuesRC)
                    {
                        // Same incremental approach as the ACV side, using the non-recoverable ACV
                        // base and the RCV recap value.
                        double coinsAmtRm_Pwi = SysMath.AtLeastZero(SysMath.Round((SysMath.Round(Calculate.CoinsPenalty(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID) + _rcvWithAddonsPWI.GetAmountByID(covID),
                            penAfterDeduct,
                            deductAdj,
                            covDoc.CoInsurancePercent,
                            limitAmt,
                            covDoc.LossRecapData.GetRounded_ValRCV()), 2) - coinsAmtRC), 2));
                        double coinsAmtRm = SysMath.Round((SysMath.AtLeastZero(SysMath.Round(coinsAmtRC - coinsTransrc, 2)) + coinsAmtRm_Pwi), 2);
                        _coinsRCPWI.Set(covID, coinsAmtRm);
                        // adjustment
                        _coinsRCAdjPWI.Set(covID, SysMath.CompareDoubles(coinsAmtRm, rcv_pwi) > 0 ? rcv_pwi : coinsAmtRm);
                    }
                }
            }
        }

        /// <summary>
        /// Only coverages with limit info are processed. This reads coinsurance and deductible
        /// collections, so CalculateCoinsurance and the deductible adjustments must already have
        /// run.
        /// </summary>
        private void CalculateAmtOverPolicyLimits(ProjAmounts projAmts)
        {
            int i = _covs.Count;
            for (int cov = 0; cov < i; cov++)
            {
                var covID = _covs.Keys[cov];
                LimitInfo limInfo;
                if (projAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(covID, out limInfo) && limInfo != null)
                {
                    // Both overage calls differ only in the second flag. The second result is
                    // reduced by ACV coinsurance and the adjusted deductible, floored at zero, and
                    // then the first result is added.
                    var acvPwi = limInfo.GetACVOverageAmount(true, false);
                    var acv = limInfo.GetACVOverageAmount(true, true);
                    _amtOverLimitsACV.Set(covID, SysMath.Round((SysMath.AtLeastZero(SysMath.Round(acv - _coinsACV.GetAmountByID(covID) - _rtManualAdj.GetDeductAdjusted(covID), 2)) + acvPwi), 2));
                    var rcPwi = limInfo.GetRCOverageAmount(true, false);
                    var rc = limInfo.GetRCOverageAmount(true, true);
                    _amtOverLimitsFullRC.Set(covID, SysMath.Round((SysMath.AtLeastZero(SysMath.Round(rc - _coinsRC.GetAmountByID(covID) - _rtManualAdj.GetDeductAdjusted(covID), 2)) + rcPwi), 2));
                    // The deductible absorbed by the overage is the smaller of this difference and
                    // the full deductible, and never below zero.
                    var amtOverFullRC = SysMath.Round(rc - _coinsRC.GetAmountByID(covID) - acv - _coinsACV.GetAmountByID(covID) - _amtOverLimitsFullRC.GetAmountByID(covID), 2);
                    _deductAbsorbed.Set(covID,
                        SysMath.AtLeastZero(System.Math.Min(amtOverFullRC, _deduct.GetAmountByID(covID))));

                    // When this flag is set, the manual-adjustment object takes the overages
                    // computed here, and later reads of GetAmtOverLimitsACV/RC in this loop see
                    // these values.
                    if (_rtManualAdj.ReportTotalWillSetAmtOverLimits)
                    {
                        _rtManualAdj.SetAmtOverLimitsACV(covID, CalculateManualOverage(_acvWithPFAndAddonsNoPwi.GetAmountByID(covID), limInfo.LimitAmount, _deductAdjACV.GetAmountByID(covID), _coinsACV.GetAmountByID(covID)));
                        _rtManualAdj.SetAmtOverLimitsRC(covID, CalculateManualOverage(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID), limInfo.LimitAmount, _deductAdjRC.GetAmountByID(covID), _coinsRC.GetAmountByID(covID)));
                    }

                    // Combines the ACV overage from the manual-adjustment object with the ACV
                    // coinsurance.
                    _amtOverLimitsRC.Set(covID, SysMath.Round(_rtManualAdj.GetAmtOverLimitsACV(covID) + _coinsACV.GetAmountByID(covID), 2));

                    // Same replacement-services switch as in CalculateCoinsurance.
                    var trans = _useNew28Calc ? _factoredTotal.GetAmountByID(covID) : _factoredTotal.GetAmountByID(covID) - _rcvReplServ.GetAmountByID(covID);
                    var transTest = SysMath.AtLeastZero(trans - _coinsACVAdj.GetAmountByID(covID) - _deductAdjACV.GetAmountByID(covID));
                    var amtOverLimitsTrans = _rtManualAdj.GetAmtOverLimitsACV(covID);
                    // The ACV overage is capped at what remains after adjusted coinsurance and
                    // deductible.
                    _amtOverLimitsACVAdj.Set(covID, SysMath.CompareDoubles(amtOverLimitsTrans, transTest) > 0 ? transTest : amtOverLimitsTrans);

                    transTest = SysMath.AtLeastZero(trans - _deductAdjRC.GetAmountByID(covID));
                    var amtOverLimitsRCTrans = _amtOverLimitsRC.GetAmountByID(covID);
                    _amtOverLimitsRCAdj.Set(covID, SysMath.CompareDoubles(amtOverLimitsRCTrans, transTest) > 0 ? transTest : amtOverLimitsRCTrans);

                    // The residual overage is whatever RC overage was not covered by the adjusted
                    // amount. It is then capped by recoverable depreciation remaining after
                    // coinsurance and the residual deductible.
                    var amtOverLimitsResidualTrans = SysMath.AtLeastZero(SysMath.Round(_rtManualAdj.GetAmtOverLimitsRC(covID) - _amtOverLimitsRCAdj.GetAmountByID(covID), 2));
                    _amtOverLimitsRes.Set(covID, amtOverLimitsResidualTrans);
                    var uResidualLimit = amtOverLimitsResidualTrans;
                    var residualTest = SysMath.AtLeastZero((SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(covID) - _coinsRCAdj.GetAmountByID(covID), 2) - _deductResidual.GetAmountByID(covID)));
                    if (SysMath.CompareDoubles(uResidualLimit, residualTest) > 0)
                        uResidualLimit = residualTest;
                    _amtOverLimitsResAdj.Set(covID, SysMath.AtLeastZero(uResidualLimit));

                    // The ACV overage not absorbed by the adjusted ACV overage is added to the PWI
                    // portion of the RC overage reported by the limit info.
                    var portionOfRCOverage = SysMath.Round((SysMath.AtLeastZero(_amtOverLimitsACV.GetAmountByID(covID) - _amtOverLimitsACVAdj.GetAmountByID(covID)) + limInfo.PWIPortionOfRCOverage), 2);
                    _amtOverLimitsResACVPWI.Set(covID, SysMath.Round((portionOfRCOverage), 2));
                    var amtOverLimitsAcv = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsACVAdjPWI.GetAmountByID(covID) - _deductResidualACVPWIAdj.GetAmountByID(covID), 2));
                    _amtOverLimitsResACVPWIAdj.Set(covID, SysMath.CompareDoubles(portionOfRCOverage, amtOverLimitsAcv) > 0 ? amtOverLimitsAcv : portionOfRCOverage);

                    // The residual cut off by the cap moves to RC PWI, for example 400 residual
                    // capped to 250 gives 150.
                    var resRCPWI = SysMath.Round(SysMath.AtLeastZero((amtOverLimitsResidualTrans - uResidualLimit)), 2);
                    _amtOverLimitsResRCPWI.Set(covID, resRCPWI);
                    var amtOverLimitsRc = SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsRCAdjPWI.GetAmountByID(covID), 2) - _deductResidualRCPWIAdj.GetAmountByID(covID);
                    var resRCPWIAdj = SysMath.AtLeastZero(amtOverLimitsRc);
                    _amtOverLimitsResRCPWIAdj.Set(covID, SysMath.CompareDoubles(resRCPWI, resRCPWIAdj) > 0 ? resRCPWIAdj : resRCPWI);

                    // Records how far the manual RC overage exceeds the combined RC amount
                    // computed above, floored at zero.
                    var amtOverLimitsTelltaleRC = SysMath.Round(_rtManualAdj.GetAmtOverLimitsRC(covID), 2) - _amtOverLimitsRC.GetAmountByID(covID);
                    _amtOverLimitsRCDiff.Set(covID, SysMath.AtLeastZero(SysMath.Round(amtOverLimitsTelltaleRC, 2)));
                }
            }
        }

        /// <summary>
        /// Returns the loss above the limit less both deductions, or 0 when the loss does not
        /// exceed the limit or the result is negative. For example, a loss of 12000 with a limit of
        /// 10000 and deductions of 300 and 500 gives 1200, while a loss of 9000 gives 0.
        /// </summary>
        private static double CalculateManualOverage(double lossAmt, double limit, double coinsurance, double deductible)
        {
            double value = 0;
            if (SysMath.CompareDoubles(lossAmt, limit) > 0)
                value = lossAmt - limit - coinsurance - deductible;
            if (SysMath.CompareDoubles(value, 0) < 0)
                value = 0;
            return value;
        }

        /// <summary>
        /// When the setting is on, the method returns at once and _deduct is left untouched.
        /// </summary>
        private void CalculateFullDeductibles(ICovLossInfoDoc covInfo)
        {
            if (_projAmts.Settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero)
                return;
            var sharedDeducts = GetSharedDeductibles(covInfo.Coverages);
            for (int i = _covs.Count, cov = 0; cov < i; cov++)
            {
                var covID = _covs.Keys[cov];
                ICoverageDoc covDoc;
                // Only found, non-additional coverages that do not point to another coverage's
                // deductible are handled; coverages that do point elsewhere get nothing here.
                if (_projAmts.EstData.Estimate.Get(covID, out covDoc) &&
                    covDoc.SharedDeductibleRefID == 0 &&
                    !covDoc.IsAdditionalCoverage())
                {
                    // A manual deductible adjustment forces idx to -1, so the coverage takes its
                    // own deductible. Otherwise the lookup seeks a group built for this coverage
                    // ID with deductible 0, so a match depends on how SharedDeductibleInfo
                    // compares entries.
                    var idx = !_rtManualAdj.HasManualDedAdjustment ? sharedDeducts.IndexOf(new SharedDeductibleInfo(covID, 0)) : -1;
                    if (idx != -1)
                    {
                        DistributeFullDeductible(sharedDeducts[idx], covInfo.CommercialPenaltyAfterDeduct);
                    }
                    else
                    {
                        _deduct.Set(covID, covDoc.Deductible);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one SharedDeductibleInfo per deductible-holding coverage and lists the IDs of
        /// coverages that use it. The defect-28 fixed-code flag decides whether additional
        /// coverages take part.
        /// </summary>
        internal List<SharedDeductibleInfo> GetSharedDeductibles(ICoveragesDoc covs)
        {
            var sharedDeductibles = new List<SharedDeductibleInfo>();
            var useFixedCode = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice);
            foreach (var covDoc in covs.Items)
            {
                if ((useFixedCode || !covDoc.IsAdditionalCoverage()))
                {
                    int dedId;
                    ICoverageDoc source;
                    if (!covDoc.IsAdditionalCoverage())
                    {
                        // A non-additional coverage with reference 0 gives dedId 0 and is skipped
                        // below, so it never joins a group through its own entry.
                        dedId = covDoc.SharedDeductibleRefID;
                    }
                    else if (_projAmts.EstData.Estimate.Get(covDoc.AssociatedCoverageID, out source))
                    {
                        // An additional coverage follows its associated coverage's deductible
                        // reference, or uses that coverage's own ID when it has none. This is how
                        // a group can exist for a coverage whose reference is 0.
                        dedId = source.SharedDeductibleRefID == 0 ? source.ID : source.SharedDeductibleRefID;
                    }
                    else
                    {
                        // An additional coverage whose associated coverage cannot be found is left
                        // out of every group.
                        continue;
                    }
                    
                    ICoverageDoc dedCov;
                    if (dedId > 0 && _projAmts.EstData.Estimate.Get(dedId, out dedCov))
                    {
                        var dedInfo = new SharedDeductibleInfo(dedId, dedCov.Deductible);
                        // An existing group is matched with IndexOf, so coverages sharing one
                        // deductible coverage collect into a single entry rather than duplicates.
                        var idx = sharedDeductibles.IndexOf(dedInfo);
                        if (idx == -1)
                        {
                            dedInfo.Add(covDoc.ID);
                            sharedDeductibles.Add(dedInfo);
                        }
                        else
                        {
                            sharedDeductibles[idx].Add(covDoc.ID);
                        }
                    }
                }
            }
            return sharedDeductibles;
        }
    }
}
