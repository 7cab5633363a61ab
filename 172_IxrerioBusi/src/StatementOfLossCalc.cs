/*
 * Builds the statement-of-loss rows for each coverage from the project's accumulated report totals
 * and that coverage's loss recap data, and sums claim, loss and recoverable depreciation totals
 * across coverages. An UpdateLossRecapAndSOL overload refreshes the loss recap, then UpdateSOL
 * walks the coverages and calls SetMainCoverageInfo for each one. SetMainCoverageInfo may push
 * loss recap values into the report totals as manual adjustments, re-accumulates the totals, and
 * clears and rebuilds the coverage's rows. It also stores the chosen adjusted loss back on the
 * loss recap. Manual adjustments are shared state in ProjAmounts: coverages add them, and
 * UpdateSOL resets them after the last coverage. The overload that takes ProjAmounts then runs
 * GeneralLossDefaultValues, which copies summed loss recap figures into the general loss report
 * statement.
 */
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Stateless helper whose entry points are the two UpdateLossRecapAndSOL overloads; all other
    /// members are private static steps of that pipeline.
    /// </summary>
    public class StatementOfLossCalc
    {
        /// <summary>
        /// The coverage label shows the coinsurance percent and the value bases it applies to.
        /// BOTH appends both suffixes, RCV then ACV. A percent of zero or less gives the "not
        /// applicable" text instead.
        /// </summary>
        private static void SetCoverageCoinsuranceLabel(CoverageDoc cDoc, [NotNull] EstData estData)
        {
            string coinsLabel;
            if (cDoc.CoInsurancePercent > 0)
            {
                coinsLabel = RS.XC_CM_SOL_COINS_LABEL(cDoc.CoInsurancePercent);
                CovApplyTo applyTo = cDoc.GetApplyTo();
                if (applyTo == CovApplyTo.RCV || applyTo == CovApplyTo.BOTH)
                {
                    coinsLabel += RS.XC_CM_SOL_RCV;
                }
                if (applyTo == CovApplyTo.ACV || applyTo == CovApplyTo.BOTH)
                {
                    coinsLabel += RS.XC_CM_SOL_ACV;
                }
            }
            else
            {
                coinsLabel = RS.XC_CM_SOL_NOT_APPLICABLE;
            }
            // The final label wraps the coinsurance text together with the policy limit string
            // that estData formats for this coverage.
            cDoc.SOLData.CoverageLabel = RS.XC_CM_SOL_COVERAGE_LABEL(estData.GetPolicyLimitString(cDoc), coinsLabel);
        }

        /// <summary>
        /// Rebuilds one coverage's statement-of-loss rows. The ref totals are running sums shared
        /// across the coverage loop in UpdateSOL, so each call adds to them and never resets them.
        /// isCustom is true when the loss recap is not auto-updated.
        /// </summary>
        private static void SetMainCoverageInfo(CoverageDoc cDoc, bool isCommCP, bool applyLimit, bool isCustom, ProjAmounts projAmounts, ref double solLoss,
            ref double solClaim, ref double solRecDeprec)
        {
            var reportTots = projAmounts.ReportTots;
            LossDataDoc lossRecapInfo = cDoc.LossRecapData;
            int covId = cDoc.ID;
            double deductApplied = lossRecapInfo.DeductApplied;
            // In the custom case, the user-entered loss recap figures replace the calculated ones
            // in the report totals for this coverage ID. Adjustments set for earlier coverages
            // stay in place until UpdateSOL resets them.
            if (isCustom)
            {
                reportTots.ManualAdjustments.SetRCVWithPFAndAddonsNoPwi(covId, lossRecapInfo.RCL);
                reportTots.ManualAdjustments.SetNonRecDeprecWithAddons(covId, lossRecapInfo.NonRecDeprec);
                reportTots.ManualAdjustments.SetRecDeprecWithAddons(covId, lossRecapInfo.RecDeprec);
                reportTots.ManualAdjustments.SetDeductAdjusted(covId, deductApplied);
                reportTots.ManualAdjustments.ReportTotalWillSetAmtOverLimits = true;
            }
            else
            {
                // In the non-custom case, any leftover adjustments are cleared so the totals come
                // from the estimate alone.
                reportTots.ManualAdjustments.ResetAll();
            }
            // Must run after the adjustment changes above, because every report total getter used
            // below reads the accumulated result.
            projAmounts.AccumulateReportTotals();
            
            StatementOfLossDoc solData = cDoc.SOLData;
            // Clears the previous rows, so a rerun replaces the statement instead of appending
            // duplicates.
            solData.RemoveAll();

            SetCoverageCoinsuranceLabel(cDoc, projAmounts.Settings.EstData);
            // Both subtotals start from the report totals for this coverage. netClaimRC is a
            // running figure that each deduction row below subtracts from.
            double totalRCVForInsuranceCalc = reportTots.GetACVNonRecWithPFAndAddonsNoPwiByCov(covId);
            double totalACVForInsuranceCalc = reportTots.GetACVWithPFAndAddonsNoPwiByCov(covId);
            double netClaimRC = totalRCVForInsuranceCalc;
            // Zero or negative coverage loss leaves the row list empty except for the label.
            // AdjLossAmt is forced to zero, and none of the ref totals change.
            if (totalRCVForInsuranceCalc <= 0)
            {
                lossRecapInfo.AdjLossAmt = 0;
                return;
            }
            bool rcvUnderLimits = true;
            bool acvUnderLimits = true;
            // This limit is used both for the coinsurance compliance checks and for capping the
            // net claim further down.
            double policyLimit = projAmounts.EstData.GetPolicyLimitAmount(cDoc);
            var applyTo = cDoc.GetApplyTo();
            // RC-column rows appear whenever the coverage is not ACV-only, which includes BOTH.
            if (applyTo != CovApplyTo.ACV)
            {
                var totalRCVNonRecDepItem = new SOLItemDoc();
                totalRCVNonRecDepItem.Bold = true;
                totalRCVNonRecDepItem.Description = RS.SOL_RCV;
                // The chained assignment puts the same formatted RCV text into both RCDetail and
                // Value.
                totalRCVNonRecDepItem.RCDetail =
                    totalRCVNonRecDepItem.Value = lossRecapInfo.ValRCV.ToString("C");
                solData.Add(totalRCVNonRecDepItem);

                // With coinsurance, the required insurance is derived from the percent and the
                // replacement value. If it exceeds the policy limit, rcvUnderLimits becomes false,
                // which later adds the coinsurance penalty rows.
                if (cDoc.CoInsurancePercent > 0)
                {
                    var rcvComplyRequirementsItem = new SOLItemDoc();
                    double rcvInsuranceRequired =
                        Ixrerio.Busi.Monetary.Calculate.InsRequiredAmt(cDoc.CoInsurancePercent, lossRecapInfo.ValRCV);
                    rcvComplyRequirementsItem.Description = RS.XC_CM_SOL_REQUIRED(cDoc.CoInsurancePercent, lossRecapInfo.ValRCV.ToString("C"), rcvInsuranceRequired.ToString("C"));
                    if (rcvInsuranceRequired > policyLimit)
                    {
                        rcvComplyRequirementsItem.RCDetail = RS.SOL_DOES_NOT_COMPLY;
                        rcvUnderLimits = false;
                    }
                    else
                    {
                        rcvComplyRequirementsItem.RCDetail = RS.SOL_COMPLIES;
                    }
                    solData.Add(rcvComplyRequirementsItem);
                }
            }
            
            // The ACV total row is added for every apply-to setting.
            var totalACVNonRecDepItem = new SOLItemDoc();
            totalACVNonRecDepItem.Bold = true;
            totalACVNonRecDepItem.Description = RS.SOL_ACV;
            totalACVNonRecDepItem.ACVDetail =
                totalACVNonRecDepItem.Value = lossRecapInfo.ValACV.ToString("C");
            solData.Add(totalACVNonRecDepItem);

            // The ACV compliance check runs only when coinsurance applies to ACV (ACV or BOTH) and
            // the percent is positive.
            if (applyTo != CovApplyTo.RCV && cDoc.CoInsurancePercent > 0)
            {

                var acvComplyRequirementsItem = new SOLItemDoc();
                double acvInsuranceRequired =
                    Ixrerio.Busi.Monetary.Calculate.InsRequiredAmt(cDoc.CoInsurancePercent, lossRecapInfo.ValACV);
                acvComplyRequirementsItem.Description = RS.XC_CM_SOL_REQUIRED(cDoc.CoInsurancePercent, lossRecapInfo.ValACV.ToString("C"), acvInsuranceRequired.ToString("C"));
                if (acvInsuranceRequired > policyLimit)
                {
                    acvComplyRequirementsItem.ACVDetail = RS.SOL_DOES_NOT_COMPLY;
                    acvUnderLimits = false;
                }
                else
                {
                    acvComplyRequirementsItem.ACVDetail = RS.SOL_COMPLIES;
                }
                solData.Add(acvComplyRequirementsItem);
            }

            // Both columns and the Loss field show RCL here. RCL is also what feeds the overall
            // solLoss sum.
            var totalItem = new SOLItemDoc();
            totalItem.Bold = true;
            totalItem.Description = RS.SOL_TOTAL_EST_LOSS;
            if (applyTo != CovApplyTo.ACV)
            {
                totalItem.RCDetail = lossRecapInfo.RCL.ToString("C");
            }
            totalItem.ACVDetail = lossRecapInfo.RCL.ToString("C");
            totalItem.Loss = lossRecapInfo.RCL.ToString("C");
            // The loss total adds RCL whatever the apply-to setting and whatever the claim
            // outcome.
            solLoss = solLoss + lossRecapInfo.RCL;
            solData.Add(totalItem);

            var lessDepItem = new SOLItemDoc();
            lessDepItem.Description = RS.SOL_LESS_DEPREC;
            // Deductions are shown as currency wrapped in parentheses; this one uses the
            // betterment depreciation figure.
            lessDepItem.ACVDetail = string.Format("({0})", lossRecapInfo.BettermentDepr.ToString("C"));
            solData.Add(lessDepItem);

            var totalValueItem = new SOLItemDoc();
            totalValueItem.Bold = true;
            totalValueItem.Description = RS.SOL_ACV_LOSS;
            // This reads the same report total that seeded totalACVForInsuranceCalc. The later
            // deductible step changes only the local variable, not this row.
            totalValueItem.ACVDetail = reportTots.GetACVWithPFAndAddonsNoPwiByCov(covId).ToString("C");
            solData.Add(totalValueItem);

            if (applyTo != CovApplyTo.ACV)
            {
                var lessNonRecDepItem = new SOLItemDoc();
                lessNonRecDepItem.Description = RS.SOL_LESS_NON_REC;
                lessNonRecDepItem.RCDetail = string.Format("({0})", lossRecapInfo.NonRecDeprec.ToString("C"));
                solData.Add(lessNonRecDepItem);
            }

            // For a commercial penalty after deductible, the deductible row comes before
            // coinsurance and lowers the subtotals passed to CoinsFormula. For example, a 10000
            // subtotal and a 500 deductible give 9500. Otherwise the deductible row comes after
            // coinsurance and lowers only netClaimRC.
            if (isCommCP)
            {
                var commLessDeductItem = new SOLItemDoc();
                commLessDeductItem.Description = RS.SOL_LESS_DEDUCT_APPLIED;
                if (applyTo != CovApplyTo.ACV)
                {
                    commLessDeductItem.RCDetail = string.Format("({0})", deductApplied.ToString("C"));
                }
                commLessDeductItem.ACVDetail = string.Format("({0})", deductApplied.ToString("C"));
                solData.Add(commLessDeductItem);
                totalRCVForInsuranceCalc -= deductApplied;
                totalACVForInsuranceCalc -= deductApplied;
                netClaimRC -= deductApplied;
            }

            var totalNetLossItem = new SOLItemDoc();
            totalNetLossItem.Bold = true;
            totalNetLossItem.Description = RS.SOL_SUB_TOTAL;
            if (applyTo != CovApplyTo.ACV)
            {
                totalNetLossItem.RCDetail = totalRCVForInsuranceCalc.ToString("C");
            }
            totalNetLossItem.ACVDetail = totalACVForInsuranceCalc.ToString("C");
            solData.Add(totalNetLossItem);

            // The factor row appears only if the deduction compares greater than zero through
            // SysMath. It lowers netClaimRC only.
            double factorDeduction = projAmounts.ReportTots.GetFactorDeductionByCov(covId);
            if (SysMath.CompareDoubles(factorDeduction, 0) > 0)
            {
                var lessFactorDeductionItem = new SOLItemDoc();
                // Profile code "71" selects a different description text; the amount and columns
                // are the same either way.
                bool isRPC = projAmounts.Settings.EstData.Info.ProfileCode == "71";
                lessFactorDeductionItem.Description = isRPC ? RS.SOL_RPS : RS.SOL_LESS_SETTLEMENT_FACTOR;
                lessFactorDeductionItem.ACVDetail = string.Format("({0})", factorDeduction.ToString("C"));
                if (applyTo != CovApplyTo.ACV)
                {
                    lessFactorDeductionItem.RCDetail = lessFactorDeductionItem.ACVDetail;
                }
                solData.Add(lessFactorDeductionItem);
                netClaimRC -= factorDeduction;
            }

            // Penalty rows appear when either basis failed its compliance check. Only the RC
            // penalty is subtracted here, because the ACV net claim is read later from the report
            // totals.
            if (!rcvUnderLimits || !acvUnderLimits)
            {
                var lessCoinsuranceItem = new SOLItemDoc();
                lessCoinsuranceItem.Description = RS.SOL_LESS_COINS;
                if (applyTo != CovApplyTo.ACV)
                {
                    lessCoinsuranceItem.RCDetail = reportTots.GetCoinsuranceRCByCov(covId).ToString("C");
                    netClaimRC -= reportTots.GetCoinsuranceRCByCov(covId);
                }
                if (applyTo != CovApplyTo.RCV)
                {
                    lessCoinsuranceItem.ACVDetail = reportTots.GetCoinsuranceACVByCov(covId).ToString("C");
                }
                solData.Add(lessCoinsuranceItem);
                // A formula explanation row is added for each failing basis; the last CoinsFormula
                // argument is true for RC and false for ACV.
                if (applyTo != CovApplyTo.ACV && !rcvUnderLimits)
                {
                    var lessCoinsuranceRCItem = new SOLItemDoc();
                    lessCoinsuranceRCItem.Description = Monetary.Calculate.CoinsFormula(policyLimit,
                        lossRecapInfo.ValRCV,
                        cDoc.CoInsurancePercent,
                        totalRCVForInsuranceCalc, true);
                    solData.Add(lessCoinsuranceRCItem);
                }
                if (applyTo != CovApplyTo.RCV && !acvUnderLimits)
                {
                    var lessCoinsuranceACVItem = new SOLItemDoc();
                    lessCoinsuranceACVItem.Description = Monetary.Calculate.CoinsFormula(policyLimit,
                        lossRecapInfo.ValACV,
                        cDoc.CoInsurancePercent,
                        totalACVForInsuranceCalc, false);
                    solData.Add(lessCoinsuranceACVItem);
                }
            }

            // This is the non-commercial position of the deductible row, after coinsurance. It
            // reduces only netClaimRC.
            if (!isCommCP)
            {
                var lessDeductItemext2 = new SOLItemDoc();
                lessDeductItemext2.Description = RS.SOL_LESS_DEDUCT_APPLIED;
                if (applyTo != CovApplyTo.ACV)
                {
                    lessDeductItemext2.RCDetail = string.Format("({0})", deductApplied.ToString("C"));
                }
                lessDeductItemext2.ACVDetail = string.Format("({0})", deductApplied.ToString("C"));
                solData.Add(lessDeductItemext2);
                netClaimRC -= deductApplied;
            }

            // The row appears if either column has an over-limit amount. Only the full RC amount
            // is subtracted from netClaimRC; the ACV amount is display only.
            double amountOverLimits = reportTots.GetAmountOverLimitsFullRCByCov(covId);
            double amountOverLimitsACV = reportTots.GetAmountOverLimitsACVByCov(covId);
            if (amountOverLimits > 0 || amountOverLimitsACV > 0)
            {
                var lessDeductItemext3 = new SOLItemDoc();
                lessDeductItemext3.Description = RS.SOL_OVER_LIMITS;
                if (applyTo != CovApplyTo.ACV)
                {
                    lessDeductItemext3.RCDetail = string.Format("({0})", amountOverLimits.ToString("C"));
                }
                lessDeductItemext3.ACVDetail = string.Format("({0})", amountOverLimitsACV.ToString("C"));
                solData.Add(lessDeductItemext3);
                netClaimRC -= amountOverLimits;
            }

            double salvageInsured = reportTots.GetSalvageInsuredByCov(covId);
            if (salvageInsured > 0)
            {
                var lessSalvageItem = new SOLItemDoc();
                lessSalvageItem.Description = RS.SOL_LESS_SALVAGE;
                if (applyTo != CovApplyTo.ACV)
                {
                    lessSalvageItem.RCDetail = string.Format("({0})", salvageInsured.ToString("C"));
                }
                lessSalvageItem.ACVDetail = string.Format("({0})", salvageInsured.ToString("C"));
                solData.Add(lessSalvageItem);
                netClaimRC -= salvageInsured;
            }

            // The replacement services row lowers netClaimRC. Any positive amount owed by the
            // insured is then added back as its own row.
            double repServ = reportTots.GetRCVReplServByCov(covId);
            if (repServ > 0)
            {
                var lessReplSrvItem = new SOLItemDoc();
                lessReplSrvItem.Description = RS.SOL_LESS_DIRECT_REPL;
                lessReplSrvItem.ACVDetail = string.Format("({0})", repServ.ToString("C"));

                if (applyTo != CovApplyTo.ACV)
                {
                    lessReplSrvItem.RCDetail = lessReplSrvItem.ACVDetail;
                }
                solData.Add(lessReplSrvItem);
                netClaimRC -= repServ;
                double owedByInsured = reportTots.GetRCVReplServOwedByInsuredByCov(covId);
                if (!SysMath.IsZeroOrNegative(owedByInsured))
                {
                    var addReplSrvItem = new SOLItemDoc
                    {
                        Description = RS.SOL_OWED_FOR_REPLACEMENT,
                        ACVDetail = owedByInsured.ToString("C")
                    };
                    if (applyTo != CovApplyTo.ACV)
                    {
                        addReplSrvItem.RCDetail = addReplSrvItem.ACVDetail;
                    }
                    solData.Add(addReplSrvItem);
                    netClaimRC += owedByInsured;
                }
            }

            // Prior payments are shown in both columns when RC applies and are subtracted from
            // netClaimRC.
            double advPayments = reportTots.GetAdvancePaymentsByCov(covId);
            if (SysMath.CompareDoubles(advPayments, 0) > 0)
            {
                var priorPaymentsItem = new SOLItemDoc();
                priorPaymentsItem.Description = RS.SOL_LESS_PRIOR_PMTS;
                priorPaymentsItem.ACVDetail = string.Format("({0})", advPayments.ToString("C"));
                if (applyTo != CovApplyTo.ACV)
                {
                    priorPaymentsItem.RCDetail = priorPaymentsItem.ACVDetail;
                }
                solData.Add(priorPaymentsItem);
                netClaimRC -= advPayments;
            }

            // The residual deductible is RC-only and uses a literal description rather than a
            // resource string.
            double resDeduct = reportTots.GetDeductResidualByCov(covId);
            if (applyTo != CovApplyTo.ACV && resDeduct > 0)
            {
                var residualDeductItem = new SOLItemDoc
                {
                    Description = "Less Residual Deductible",
                    RCDetail = "(" + resDeduct.ToString("C") + ")"
                };
                netClaimRC -= resDeduct;
                solData.Add(residualDeductItem);
            }

            // In this code, both flags mean the loss reached the policy limit, not that it stayed
            // below it. netClaimACV comes straight from the report totals, while netClaimRC is the
            // running figure built above.
            bool isUnderLimits = false;
            bool isUnderLimitsWithRecoverable = false;
            var adjustedLoss = new SOLItemDoc();
            adjustedLoss.Bold = true;
            adjustedLoss.Description = RS.SOL_ADJ_LOSS_AMT;
            double netClaimACV = reportTots.GetNetClaimACVByCov(covId);
            // Limit handling runs only when the coverage set applies limits and this coverage's
            // limit is positive.
            if (applyLimit)
            {
                double limit = projAmounts.Settings.EstData.GetPolicyLimit(cDoc);
                if (SysMath.CompareDoubles(limit, 0) > 0)
                {
                    // When other coverages share this limit, the combined net claims of all of
                    // them are compared with the limit. This only sets the flags and does not cap
                    // this coverage's own figures.
                    var covsSameLimit = projAmounts.Settings.EstData.GetCovsSharingPolicyLimitWith(cDoc);
                    if (covsSameLimit != null && covsSameLimit.Count > 0)
                    {
                        // This coverage's ID is added to the returned list, so the combined totals
                        // include it.
                        covsSameLimit.Add(cDoc.ID);
                        double commonLimitTotalACVLoss = reportTots.GetNetClaimACV(covsSameLimit);
                        if (SysMath.CompareDoubles(commonLimitTotalACVLoss, limit) >= 0)
                        {
                            isUnderLimits = true;
                        }
                        double commonLimitTotalRCVLoss = reportTots.GetNetClaimWithRecoverable(covsSameLimit);
                        if (SysMath.CompareDoubles(commonLimitTotalRCVLoss, limit) >= 0)
                        {
                            isUnderLimitsWithRecoverable = true;
                        }
                    }
                    else
                    {
                        // With its own limit, each basis is capped and flagged separately. For
                        // example, netClaimRC 120000 against a 100000 limit becomes 100000 with
                        // isUnderLimitsWithRecoverable true.
                        if (netClaimACV >= policyLimit)
                        {
                            netClaimACV = policyLimit;
                            isUnderLimits = true;
                        }
                        if (netClaimRC >= policyLimit)
                        {
                            netClaimRC = policyLimit;
                            isUnderLimitsWithRecoverable = true;
                        }
                    }
                }
            }
            // The detail columns show zero for non-positive values. The Claim, AdjLossAmt and
            // solClaim below use the value as it is.
            if (applyTo != CovApplyTo.ACV)
            {
                adjustedLoss.RCDetail = netClaimRC > 0 ? netClaimRC.ToString("C") : 0.ToString("C");
            }
            adjustedLoss.ACVDetail = netClaimACV > 0 ? netClaimACV.ToString("C") : 0.ToString("C");
            // ACV-only coverages always claim ACV. Otherwise the larger basis wins and ties go to
            // ACV. For example, RC 8000 against ACV 6500 claims 8000 and takes the
            // recoverable-limit flag.
            if (applyTo == CovApplyTo.ACV)
            {
                adjustedLoss.Claim = netClaimACV.ToString("C");
                lossRecapInfo.AdjLossAmt = netClaimACV;
                isUnderLimits = isUnderLimits;
                solClaim += netClaimACV;
            }
            else if (netClaimRC > netClaimACV)
            {
                adjustedLoss.Claim = netClaimRC.ToString("C");
                lossRecapInfo.AdjLossAmt = netClaimRC;
                isUnderLimits = isUnderLimitsWithRecoverable;
                solClaim += netClaimRC;
            }
            else
            {
                adjustedLoss.Claim = netClaimACV.ToString("C");
                lossRecapInfo.AdjLossAmt = netClaimACV;
                isUnderLimits = isUnderLimits;
                solClaim += netClaimACV;
            }
            solData.Add(adjustedLoss);
            
            // The closing row carries recoverable depreciation when RC applies. It also carries a
            // "Policy Limit" marker in the claim column when the chosen basis reached the limit.
            if (applyTo != CovApplyTo.ACV || isUnderLimits)
            {
                var totalRDepItem = new SOLItemDoc();
                totalRDepItem.Bold = true;
                if (applyTo != CovApplyTo.ACV)
                {
                    totalRDepItem.Description = RS.SOL_REC_DEPREC;
                    totalRDepItem.RCDetail = reportTots.GetActualRecDeprecWithAddonsByCov(covId).ToString("C");
                    solRecDeprec += reportTots.GetActualRecDeprecWithAddonsByCov(covId);
                }
                if (isUnderLimits)
                {
                    totalRDepItem.Claim = "Policy Limit";
                }
                solData.Add(totalRDepItem);
            }
        }

        /// <summary>
        /// Runs SetMainCoverageInfo over every coverage the iterator returns and sums their
        /// results. It then adds loss of use and writes the three totals onto covInfo.
        /// </summary>
        private static void UpdateSOL(CovLossInfoDoc covInfo, bool autoUpdateLossRecap, ProjAmounts projAmounts)
        {
            CoveragesDoc coverages = covInfo.Coverages;
            CoverageDoc coverage;
            
            double solLoss = 0;
            double solClaim = 0;
            double solRecDeprec = 0;
            if (coverages.GetFirst(true, out coverage))
            {
                do
                {
                    // isCustom is the inverse of autoUpdateLossRecap, so manual adjustments are
                    // applied only when the loss recap is user-maintained.
                    SetMainCoverageInfo(coverage, covInfo.CommercialPenaltyAfterDeduct, 
                        coverages.ApplyLimits, !autoUpdateLossRecap, projAmounts, ref solLoss, ref solClaim, ref solRecDeprec);
                } while (coverages.GetNext(true, ref coverage));
            }
            // Loss of use adds its full total to the loss but only up to its limit to the claim.
            // For example, a 3000 total with a 2500 limit adds 2500 to the claim.
            solLoss += coverages.LossOfUseTotal;
            if (coverages.LossOfUseTotal > coverages.LossOfUseCovLimit)
            {
                solClaim += coverages.LossOfUseCovLimit;
            }
            else
            {
                solClaim += coverages.LossOfUseTotal;
            }
            covInfo.StatementOfLossTotalClaim = solClaim;
            covInfo.StatementOfLossTotalLoss = solLoss;
            covInfo.StatementOfLossTotalRecDeprec = solRecDeprec;
            // The adjustments were applied coverage by coverage above and stay active until this
            // point, so the report totals include them while the rows are built.
            if (!autoUpdateLossRecap)
            {
                projAmounts.ReportTots.ManualAdjustments.ResetAll();
                // This call is needed to actually reset manual adjustments.
                projAmounts.AccumulateReportTotals();
            }
        }

        /// <summary>
        /// Computes fresh ProjAmounts with nothing ignored. Unlike the other overload, it does not
        /// refresh the general loss report values.
        /// </summary>
        public static void UpdateLossRecapAndSOL(EstData estData)
        {
            ProjAmounts projAmounts;
            ProjAccumUtils.CalculateProjAmounts(estData,
                ProjAmountsIgnore.IgnoreNone, out projAmounts);
            // The loss recap is refreshed first because SetMainCoverageInfo reads each coverage's
            // LossRecapData.
            projAmounts.UpdateLossRecap(false);
            UpdateSOL(estData.Adm.CoverageLossInfo, estData.ClaimInfo.AutoUpdateLossRecap, projAmounts);
        }

        /// <summary>
        /// Uses the caller's ProjAmounts, which UpdateSOL leaves with its manual adjustments reset.
        /// </summary>
        public static void UpdateLossRecapAndSOL(EstData estData, ProjAmounts projAmounts)
        {            
            projAmounts.UpdateLossRecap(false);
            UpdateSOL(estData.Adm.CoverageLossInfo, estData.ClaimInfo.AutoUpdateLossRecap, projAmounts);
            // Runs after UpdateSOL so the AdjLossAmt values summed by the general loss totals come
            // from this pass.
            UpdateGeneralLossDefaultValues(estData);
        }

        private static void UpdateGeneralLossDefaultValues(EstData estData)
        {
            var glObj = new GeneralLossDefaultValues(estData);
            glObj.SetDefaults();
        }
    }

    /// <summary>
    /// Sums loss recap figures across coverages, plus advance payments from the payment tracker.
    /// Results go into the claim's general loss report statement and recommendation amount. The
    /// public properties hold the results of the last SetDefaults call.
    /// </summary>
    public class GeneralLossDefaultValues
    {
        /// <summary>
        /// SetDefaults overwrites this before CalculateValues reads it.
        /// </summary>
        bool _firstTime = true;

        public double TotalRCV { get; private set; }

        public double TotalDeprec { get; private set; }

        public double TotalACV { get; private set; }

        public double TotalLimit { get; private set; }

        public double CalculatedDeductible { get; private set; }

        public double CalculatedClaimPayable { get; private set; }

        public double CalculatedRecDeprec { get; private set; }

        public double CalculatedNonRecDeprec { get; private set; }
        
        public double CalculatedDueInsured { get; private set; }
        
        public double CalculatedAdvPayments { get; private set; }
        
        public double CalculatedNetClaim { get; private set; }

        public double CalculatedOverLimits { get; private set; }   

        public double CalculatedPayable { get; private set; }

        readonly EstimateData.EstData _claimInfo;

        public GeneralLossDefaultValues(EstData estData)
        {
            _claimInfo = estData;
        }
        
        public void SetDefaults()
        {
            ClaimInfoDoc claimInfo = _claimInfo.ClaimInfo;
            // The first time is defined as the general loss report never having run for this
            // claim.
            _firstTime = !claimInfo.HasGeneralLossRptRun();
            GeneralLossRptDoc glDoc = claimInfo.GeneralLossRpt;
            
            // The first-run setup flags the report and enclosures and records the image count. The
            // statement money fields set here are assigned again after SetCalculations below.
            if (_firstTime)
            {
                glDoc.ReportUpdated = true;
                glDoc.NewEnclosures.StatementOfLoss = true;
                glDoc.NewEnclosures.NumPhotos = _claimInfo.Images.Count;
                glDoc.Statement.ClaimPayable = CalculatedClaimPayable;
                glDoc.Statement.RecoverableDepreciation = CalculatedRecDeprec;
                glDoc.Statement.NonrecoverableDepreciation = CalculatedNonRecDeprec;
            }
            // The recommendation's amount type chooses whether the payable comes from the claim
            // payable (RCV) or the net claim.
            SetCalculations(glDoc.Recommend.AmountType == "RCV");
            
            GLStatementDoc stDoc = glDoc.Statement;
            stDoc.ClaimPayable = CalculatedClaimPayable;
            // A deductible the user entered is kept unless this is the first run. CalculateValues
            // applies the same rule before this point.
            if (_firstTime || !stDoc.UserSetValues)
            {
                stDoc.Deductible = CalculatedDeductible;
            }
            stDoc.Advances = CalculatedAdvPayments;
            stDoc.DueInsured = CalculatedDueInsured;
            stDoc.RecoverableDepreciation = CalculatedRecDeprec;
            stDoc.NonrecoverableDepreciation = CalculatedNonRecDeprec;
            stDoc.NetClaim = CalculatedNetClaim;
            
            // Each total is the sum of its four category fields, which are not set in this method.
            stDoc.RCV.Total = stDoc.RCV.Building + stDoc.RCV.Contents + stDoc.RCV.APS + stDoc.RCV.Other;
            stDoc.Depreciation.Total = 
                stDoc.Depreciation.Building + stDoc.Depreciation.Contents + 
                stDoc.Depreciation.APS + stDoc.Depreciation.Other;
            stDoc.ACV.Total = stDoc.ACV.Building + stDoc.ACV.Contents + stDoc.ACV.APS + stDoc.ACV.Other;
            stDoc.Limit.Total = stDoc.Limit.Building + stDoc.Limit.Contents + stDoc.Limit.APS + stDoc.Limit.Other;
            // Clearing the flag means a later run replaces the deductible unless the user sets
            // values again in between.
            stDoc.UserSetValues = false;

            _claimInfo.ClaimInfo.GeneralLossRpt.Recommend.RecommendAmount = CalculatedPayable;
        }

        void SetCalculations(bool isRCV)
        {
            CalculateValues(isRCV);
        }

        /// <summary>
        /// Fills the four total properties from the coverage loss info and the policy limit total.
        /// </summary>
        void CalculateTotals()
        {
            TotalRCV = _claimInfo.Adm.CoverageLossInfo.Total_LossRecapRCL(null);
            TotalDeprec = _claimInfo.Adm.CoverageLossInfo.Total_LossRecapBetterment(null);
            TotalACV = _claimInfo.Adm.CoverageLossInfo.Total_LossRecapACVLoss(null);
            
            TotalLimit = _claimInfo.GetGeneralLossPolicyLimitTotal();
        }

        void CalculateDeductible()
        {
            CalculatedDeductible = _claimInfo.Adm.CoverageLossInfo.Total_LossRecapDeductible(null);
        }

        void CalcClaimPayable()
        {
            CalculatedClaimPayable = _claimInfo.Adm.CoverageLossInfo.Total_LossRecapAdjLossAmt();
        }

        void CalcRecDeprec()
        {
            CalculatedRecDeprec = _claimInfo.Adm.CoverageLossInfo.Total_LossRecapRecDeprec();
        }

        void CalcNonRecDeprec()
        {
            CalculatedNonRecDeprec = _claimInfo.Adm.CoverageLossInfo.Total_LossRecapNonRecDeprec();
        }

        void CalcDueInsured()
        {
            // The amount due to the insured is the claim payable, so this must run after
            // CalcClaimPayable.
            CalculatedDueInsured = CalculatedClaimPayable;
        }

        /// <summary>
        /// Advance payments are summed over the IDs of all coverages.
        /// </summary>
        void CalcPriorPayments()
        {
            CalculatedAdvPayments =
                _claimInfo.PaymentTracker.GetAdvancedPayments(
                    _claimInfo.Adm.CoverageLossInfo.Coverages.AllCoveragesIDLIst);
        }

        void CalcNetClaim()
        {
            CalculatedNetClaim = _claimInfo.Adm.CoverageLossInfo.Total_LossRecapACVClaim();
        }
        void CalcAmountOverLimit()
        {
            CalculatedOverLimits = _claimInfo.Adm.CoverageLossInfo.Total_OverLimits();
        }

        /// <summary>
        /// Order matters: CalcDueInsured copies the claim payable, and CalculatePayable reads both
        /// the claim payable and the net claim, so those steps run later.
        /// </summary>
        void CalculateValues(bool isRCV)
        {
            CalculateTotals();
            CalcRecDeprec();
            CalcNonRecDeprec();
            CalculateDeductible();
            CalcPriorPayments();

            if (_firstTime || !_claimInfo.ClaimInfo.GeneralLossRpt.Statement.UserSetValues)
            {
                _claimInfo.ClaimInfo.GeneralLossRpt.Statement.Deductible = CalculatedDeductible;
            }
            
            CalcClaimPayable();
            
            CalcAmountOverLimit();
            CalcDueInsured();
            CalcNetClaim();
            
            CalculatePayable(isRCV);
        }

        /// <summary>
        /// For RCV the payable is the summed adjusted loss amounts; otherwise it is the summed ACV
        /// claim. SetDefaults writes the result to the recommendation amount.
        /// </summary>
        public void CalculatePayable(bool isRCV)
        {
            if (isRCV)
            {
                CalculatedPayable = CalculatedClaimPayable;
            }
            else
            {
                CalculatedPayable = CalculatedNetClaim;
            }
        }
    }
}
