/*
 * Works out, per coverage, how a manual deductible and salvage kept by the insured are absorbed by
 * the money available on the ACV and RC sides, and what is left over. It pushes the leftovers
 * (residuals) onto recoverable depreciation and PWI amounts, then builds net-claim, settlement and
 * solve-lio totals from them. GetDedDistRankings separately ranks the coverages sharing a
 * deductible, by limit overage less coinsurance penalty, highest first. Each Calculate method
 * loops over _covs by index and writes per-coverage amount collections that later methods read.
 * CalculateAdjustedDeductibles must run before CalculateAdjustedSalvRetention, and both before
 * CalculateDirectReplacementOwedByInsured and CalculateACVAndRCVTotals.
 */
using System;
using System.Collections.Generic;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

using Core.Sys;

using Ixrerio.Interface.ITables;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.Busi.ProjAccum
{
    public partial class ReportTotals
    {
        //**************************************************************************************************
        #region Calculation helper functions
        //**************************************************************************************************
        //GetDedDistRankings
        // This function uses policy limit evaluation in determining how to rank the covs 
        // for distributing a shared deductible
        [NotNull]
        private List<DedRankingInfo> GetDedDistRankings([NotNull] SharedDeductibleInfo sharedDeductInfo,
            bool commercialPenaltyAfterDeduct, bool includeRCOverage)
        {
            // One entry is added per coverage ID that sharedDeductInfo enumerates, except
            // additional upgrade coverages that are skipped below. An entry is still added when no
            // CoverageDoc is found; it then has zero penalties and is not marked apply-to-ACV.
            List<DedRankingInfo> dedRankings = new List<DedRankingInfo>();
            // Not reduced inside the loop, so every coverage's coinsurance penalty is computed
            // against the whole shared deductible.
            double sharedDeductRemaining = sharedDeductInfo.SharedDeductible;

            //Only include Additional Upgrade coverages when the legacy fix 'clears and resets the re-price flags' is on.
            bool includeAdditionalUpgradeCov = _projAmts.EstData.IsDefect28ResetRepriceFlagSet();

            // Each pass resets the four amounts so that a coverage with no limit info or no
            // document contributes zero rather than the previous coverage's values.
            foreach (int covTotalsID in sharedDeductInfo)
            {
                // Do this coverage
                double factoredACV = 0.0;
                double factoredACVPenalty = 0.0;
                double factoredRCV = 0.0;
                double factoredRCVPenalty = 0.0;
                
                LimitInfo limitInfo;
                // The overage stays zero unless limit info exists and is non-null; a coverage
                // within its limits therefore ranks only by its other terms.
                if (_projAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(covTotalsID, out limitInfo)
                    && limitInfo != null)
                {
                    factoredACV = limitInfo.GetACVOverageAmount(true, true);
                    if (includeRCOverage)
                    {
                        // The RC overage and RC penalty are only computed when includeRCOverage is
                        // set, so with it off every ranking's RC amount is zero.
                        factoredRCV = limitInfo.GetRCOverageAmount(true, true);
                    }
                }

                bool isApplyToACV = false;
                CoverageDoc covDoc;
                if (_projAmts.EstData.Get(covTotalsID, out covDoc))
                {
                    if (!includeAdditionalUpgradeCov && covDoc.IsAdditionalUpgradeCoverage)
                    {
                        // Skipping here means the coverage gets no ranking entry at all, so it
                        // takes no part in distributing the shared deductible.
                        continue;
                    }   
                    // The base for the ACV penalty depends on _isSF: the ACV without PWI, with
                    // addons and with no deductible or salvage/retention when it is set, otherwise
                    // the ACV with PF and addons without PWI. The same value later caps the RC
                    // overage.
                    double salvageAndDeductAmt = _isSF
                        ? _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covTotalsID)
                        : _acvWithPFAndAddonsNoPwi.GetAmountByID(covTotalsID);
                    double limitAmount = _projAmts.EstData.GetPolicyLimitAmount(covDoc);
                    // The penalty is rounded to cents before it is subtracted from the overage, so
                    // the ranking amounts differ by whole cents from an unrounded calculation.
                    factoredACVPenalty = SysMath.Round(Calculate.CoinsPenalty(
                                                            salvageAndDeductAmt,
                                                            commercialPenaltyAfterDeduct,
                                                            sharedDeductRemaining,
                                                            covDoc.CoInsurancePercent,
                                                            limitAmount,
                                                            covDoc.LossRecapData.ValACV
                                                        ), 2);
                    if (includeRCOverage)
                    {
                        factoredRCVPenalty = SysMath.Round(Calculate.CoinsPenalty(
                                                            _acvNRWithPFAndAddonsNoPwi.GetAmountByID(covTotalsID),
                                                            commercialPenaltyAfterDeduct,
                                                            sharedDeductRemaining,
                                                            covDoc.CoInsurancePercent,
                                                            limitAmount,
                                                            covDoc.LossRecapData.ValRCV
                                                        ), 2);
                        // IS amount: should not exceed acv; as a maximum recoverable equals to actual cost of repairs 
                        if (includeAdditionalUpgradeCov && !SysMath.IsZeroOrNegative(factoredRCV))
                        {
                            // Keeps the smaller of the two amounts. For example, a
                            // salvage-and-deduct amount of 500 with an RC overage of 800 gives
                            // 500; with an overage of 300 it stays 300. Equal values also give the
                            // salvage-and-deduct amount.
                            factoredRCV = SysMath.CompareDoubles(salvageAndDeductAmt, factoredRCV) > 0
                                          ? factoredRCV : salvageAndDeductAmt;
                        }
                    }
                    isApplyToACV = covDoc.GetApplyTo() == CovApplyTo.ACV;
                }

                // Both ranking amounts are floored at zero, so a penalty larger than the overage
                // cannot make a coverage rank below one with no overage. For example, an overage
                // of 200 with a penalty of 350 gives 0.
                var rankingInfo = new DedRankingInfo(
                    covTotalsID,
                    SysMath.AtLeastZero(factoredACV - factoredACVPenalty),
                    isApplyToACV,
                    SysMath.AtLeastZero(factoredRCV - factoredRCVPenalty)
                );
                dedRankings.Add(rankingInfo);
            }

            // Sorty should be from highest to lowest
            dedRankings.Sort(DedRankingInfo.CompareTo_HighestToLowest);

            // The list is sorted in place with DedRankingInfo.CompareTo_HighestToLowest before it
            // is returned.
            return dedRankings;
        }

        #region CalculateAdjustedDeductibles

        /// <summary>
        /// For each coverage, applies the manual deductible first against the ACV amount available
        /// and then against the RC amount. Whatever cannot be absorbed becomes a residual, which is
        /// split between recoverable depreciation and the PWI buckets. Results go into the
        /// _deductAdj* and _deductResidual* collections that the salvage, owed-by-insured and
        /// totals methods read.
        /// </summary>
        private void CalculateAdjustedDeductibles()
        {
            // The checked increment throws OverflowException instead of wrapping, and coverages
            // are taken by position in _covs.Keys.
            for (int covsCount = _covs.Count, ndx = 0; ndx < covsCount; ndx = checked(ndx + 1))
            {
                // total up here so its not calculated many times below
                int covID = _covs.Keys[ndx];
                double manualDeduction = _rtManualAdj.GetDeductAdjusted(covID);
                double CostAfterDeprecAndAddons = _factoredTotal.GetAmountByID(covID);
                // When _useNew28Calc is set, the replacement-service amount is not taken out of
                // the available total. Either way the result is floored at zero, so an
                // over-adjusted coverage has nothing available rather than a negative amount.
                double totalSoFar = _useNew28Calc
                    ? SysMath.AtLeastZero(CostAfterDeprecAndAddons - _coinsACVAdj.GetAmountByID(covID))
                    : SysMath.AtLeastZero(CostAfterDeprecAndAddons - _rcvReplServ.GetAmountByID(covID) - _coinsACVAdj.GetAmountByID(covID));

                // Shared by the ACV and RC calls below. The ACV call's residual is overwritten by
                // the RC call; only the RC residual is stored and used further on.
                double resid;



                //ACV
                #region DeductibleAdjACV
                _deductAdjACV.Set(covID, GetAdjustedAmount(manualDeduction, totalSoFar, out resid));
                #endregion



                //RC
                #region DeductibleAdjRC
                totalSoFar = _useNew28Calc
                    ? SysMath.AtLeastZero(CostAfterDeprecAndAddons)
                    : SysMath.AtLeastZero(CostAfterDeprecAndAddons - _rcvReplServ.GetAmountByID(covID));
                // The RC side subtracts no coinsurance adjustment, so more is usually available
                // here than on the ACV side. For example, with a deductible of 1000, a factored
                // total of 700, a coinsurance ACV adjustment of 100 and the new calc: ACV is
                // adjusted to 600, and RC to 700 with a residual of 300.
                double manualDeductionRC = GetAdjustedAmount(manualDeduction, totalSoFar, out resid);
                _deductAdjRC.Set(covID, manualDeductionRC);
                // The full RC residual is kept here before it is capped by recoverable
                // depreciation on the next lines.
                _deductFullResidual.Set(covID, resid);   //for use in transfer totals and some page 2 totals
                #endregion



                //Residual
                #region DeductibleResidual
                //total up what we have available, minus the amount used in the ACV deductible
                double rcvPwi = SysMath.AtLeastZero(SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(covID) -
                                                               _coinsRCAdj.GetAmountByID(covID), 2));
                // The residual charged against recoverable depreciation is the smaller of the RC
                // residual and what that depreciation holds after coinsurance. Continuing the
                // example, a recoverable depreciation of 200 caps the residual of 300 at 200.
                double adjustedResidual = SysMath.CompareDoubles(resid, rcvPwi) > 0
                    ? rcvPwi
                    : resid;

                _deductResidual.Set(covID, adjustedResidual);

                //Res (ACV) for CIT:
                double adjustedResidACV = SysMath.AtLeastZero(SysMath.Round(manualDeduction - _deductAdjACV.GetAmountByID(covID), 2));
                _deductResidualACVPWI.Set(covID, adjustedResidACV);

                double adjustedResidualACVRem = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) -
                                                               _coinsACVAdjPWI.GetAmountByID(covID), 2));
                // The ACV residual is capped by the PWI amount left after the ACV coinsurance
                // adjustment for PWI, so it never exceeds what that bucket can absorb.
                _deductResidualACVPWIAdj.Set(covID, SysMath.CompareDoubles(adjustedResidACV, adjustedResidualACVRem) > 0
                                                 ? adjustedResidualACVRem
                                                 : adjustedResidACV);
                //Res (RC) (replacement cost coverage)for CIT:
                double adjustedResidRC = SysMath.AtLeastZero(SysMath.Round(resid - adjustedResidual, 2));
                // This is the part of the RC residual that recoverable depreciation could not
                // take, 300 - 200 = 100 in the example. It is then capped by the PWI amount left
                // after the RC coinsurance adjustment.
                _deductResidualRCPWI.Set(covID, adjustedResidRC);
                double adjustedResidualRCRem = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) -
                                                               _coinsRCAdjPWI.GetAmountByID(covID), 2));
                _deductResidualRCPWIAdj.Set(covID, SysMath.CompareDoubles(adjustedResidRC, adjustedResidualRCRem) > 0
                                                    ? adjustedResidualRCRem
                                                    : adjustedResidRC);
                #endregion
            }
        }

        /// <summary>
        /// Returns the smaller of fullAmt and totalSoFar, and sets residual to the part of fullAmt
        /// that did not fit. For example, 1000 against 600 returns 600 with a residual of 400. 1000
        /// against 1200 returns 1000 with a residual of 0, and an equal pair takes the second
        /// branch with a residual of 0. Callers that only want the residual discard the return
        /// value.
        /// </summary>
        private static double GetAdjustedAmount(double fullAmt, double totalSoFar, out double residual)
        {
            // Compares through SysMath.CompareDoubles rather than the raw < operator, so the tie
            // case goes to the else branch as SysMath decides it.
            if (SysMath.CompareDoubles(totalSoFar, fullAmt) < 0)
            {
                residual = fullAmt - totalSoFar;
                return totalSoFar;
            }
            else
            {
                residual = 0.0;
                return fullAmt;
            }
        }

        #endregion

        #region CalculateAdjustedSalvRetention

        /// <summary>
        /// Applies the salvage kept by the insured the same way the deductible was applied, after
        /// coinsurance, the adjusted deductible and the over-limit amounts on each side. Any
        /// unabsorbed salvage is spread over recoverable depreciation and the PWI buckets. It reads
        /// _deductAdjACV, _deductAdjRC, _deductResidual and the _deductResidual*PWIAdj values, so
        /// CalculateAdjustedDeductibles must already have run.
        /// </summary>
        private void CalculateAdjustedSalvRetention()
        {
            // Salvage adjustments *should* shave from the values directly.

            for (int covsCount = _covs.Count, ndx = 0; ndx < covsCount; ndx = checked(ndx + 1))
            {
                int covID = _covs.Keys[ndx];
                // Unlike the deductible pass, this total is not floored. The _useNew28Calc switch
                // again decides whether replacement service is taken out first.
                double totalSoFar = _useNew28Calc
                    ? _factoredTotal.GetAmountByID(covID)
                    : _factoredTotal.GetAmountByID(covID) - _rcvReplServ.GetAmountByID(covID);

                //ACV
                #region SalvageADJ
                double retentionAdjACV = SysMath.Round(totalSoFar -
                                                       _coinsACVAdj.GetAmountByID(covID) -
                                                       _deductAdjACV.GetAmountByID(covID) -
                                                       _amtOverLimitsACVAdj.GetAmountByID(covID), 2);
                double salvageInsured = _salvageInsured.GetAmountByID(covID);
                // Takes the whole salvage when enough remains, otherwise what remains floored at
                // zero. For example, 150 remaining against a salvage of 400 gives 150. A negative
                // remainder gives 0.
                _srAdjACV.Set(covID, (SysMath.CompareDoubles(retentionAdjACV, salvageInsured) < 0
                                     ? SysMath.AtLeastZero(retentionAdjACV)
                                     : salvageInsured));
                #endregion         

                //RC
                #region SalvageADJ
                retentionAdjACV = SysMath.Round(totalSoFar -
                                                       _deductAdjRC.GetAmountByID(covID) -
                                                       _amtOverLimitsRCAdj.GetAmountByID(covID), 2);
                // The RC side reuses the variable retentionAdjACV and subtracts no coinsurance.
                // Otherwise it mirrors the ACV rule above.
                _srAdjRC.Set(covID, (SysMath.CompareDoubles(retentionAdjACV, salvageInsured) < 0
                                     ? SysMath.AtLeastZero(retentionAdjACV)
                                     : salvageInsured));

                //also note retention is total (recdeprall) - adjusted ded - adjusted salvage
                //IOW, retention adj here is the same thing as 'advance payments' adjusted
                double salEffect = SysMath.Round(salvageInsured - _srAdjRC.GetAmountByID(covID), 2);
                // The salvage that the RC side could not absorb, for example 400 - 150 = 250. It
                // is not floored, and it feeds the residual split below.
                _srFullResidual.Set(covID, salEffect);
                #endregion


                //Residual
                #region SalvageResidual
                // Residual x SR
                double res = SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(covID) -
                                           _coinsRCAdj.GetAmountByID(covID) -
                                           _deductResidual.GetAmountByID(covID) -
                                           _amtOverLimitsResAdj.GetAmountByID(covID), 2);
                // Takes the smaller of the unabsorbed salvage and what recoverable depreciation
                // holds after coinsurance, the deductible residual and the over-limit residual.
                // That remainder is not floored, so a negative value passes straight through to
                // _srResidual.
                double resAdj = SysMath.CompareDoubles(salEffect, res) > 0
                    ? res
                    : salEffect;
                _srResidual.Set(covID, resAdj);


                // _srResidual = _srFullResidual, unless the '_srFullResidual' (which accounts for ACV) is calculated to be greater than RCV (which will happen w/scheduled depr.)
                // if that's the case then the residual is adjusted to the full RC amount

                // Res (ACV) for CIT:
                double srFullResidualPWI = SysMath.AtLeastZero(SysMath.Round(salvageInsured - _srAdjACV.GetAmountByID(covID), 2));
                // Measured from the ACV adjustment, so it can differ from the RC-based salvage
                // effect above.
                _srResidualACVPWI.Set(covID, srFullResidualPWI);   //FOR USE CIT AND TRANSFER TOTALS

                //FOR USE IN CIT: adjustment so that we don't exceed the rcv+addons+pwi - coins rc - res acv - 'test claiment'/other amt over limits
                double totalAvailWithPWI = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) -
                                                               _coinsACVAdjPWI.GetAmountByID(covID) -
                                                               _deductResidualACVPWIAdj.GetAmountByID(covID) -
                                                               _amtOverLimitsResACVPWIAdj.GetAmountByID(covID), 2));
                // The cap subtracts the already capped deductible residual, so the deductible
                // takes priority over salvage for the PWI room.
                _srResidualACVPWIAdj.Set(covID, SysMath.CompareDoubles(srFullResidualPWI, totalAvailWithPWI) > 0
                                                 ? totalAvailWithPWI
                                                 : srFullResidualPWI);

                // Res (RC) (replacement cost coverage)for CIT:
                double srFullResidualRCPWI = SysMath.AtLeastZero(SysMath.Round(salEffect - resAdj, 2));
                // Whatever salvage recoverable depreciation did not take goes to the RC PWI
                // bucket, floored at zero, and is then capped by the RC PWI room left after
                // coinsurance, the deductible and over-limit residuals.
                _srResidualRCPWI.Set(covID, srFullResidualRCPWI);
                //adjustment so that we don't exceed the rcv+addons+pwi - coins rc - res rc - 'test claiment'/other amt over limits
                double totalAvailWithPWIRC = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) -
                                                               _coinsRCAdjPWI.GetAmountByID(covID) -
                                                               _deductResidualRCPWIAdj.GetAmountByID(covID) -
                                                               _amtOverLimitsResRCPWIAdj.GetAmountByID(covID), 2));
                _srResidualRCPWIAdj.Set(covID, SysMath.CompareDoubles(srFullResidualRCPWI, totalAvailWithPWIRC) > 0
                                                    ? totalAvailWithPWIRC
                                                    : srFullResidualRCPWI);
                #endregion
            }
        }

        #endregion

        /// <summary>
        /// Works out how much of the replacement-service amount the remaining ACV cannot cover, and
        /// records that as owed by the insured. For example, 120 left after all ACV adjustments
        /// against a replacement-service amount of 300 leaves 180 owed. It reads _srAdjACV, so it
        /// must run after the salvage pass.
        /// </summary>
        private void CalculateDirectReplacementOwedByInsured()
        {
            for (int covsCount = _covs.Count, ndx = 0; ndx < covsCount; ndx = checked(ndx + 1))
            {
                int covID = _covs.Keys[ndx];
                double totalSoFar = SysMath.AtLeastZero(
                    _factoredTotal.GetAmountByID(covID) - _coinsACVAdj.GetAmountByID(covID) - _deductAdjACV.GetAmountByID(covID)
                    - _amtOverLimitsACVAdj.GetAmountByID(covID) - _srAdjACV.GetAmountByID(covID));

                double resid;
                // Only the residual is used. The return value is discarded, and the total is
                // rounded to cents before the comparison.
                GetAdjustedAmount(_rcvReplServ.GetAmountByID(covID), SysMath.Round(totalSoFar, 2), out resid);
                _rcvReplServOwedByInsured.Set(covID, SysMath.Round(resid, 2));
            }
        }

        /// <summary>
        /// Combines the adjusted and residual amounts from the earlier passes into net-claim and
        /// settlement totals per coverage. It also reads advance-payment adjustments that none of
        /// these methods set, so those must be filled before it runs.
        /// </summary>
        private void CalculateACVAndRCVTotals()
        {
            //CALCS THAT RELY ON DERIVED CALCS ABOVE
            for (int covsCount = _covs.Count, ndx = 0; ndx < covsCount; ndx = checked(ndx + 1))
            {
                int covID = _covs.Keys[ndx];
                // Each term is rounded to cents before subtracting, and the difference is rounded
                // again, so this total matches the sum of the displayed amounts. It is not floored
                // and can be negative.
                double p = SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(covID),2)
                    - SysMath.Round(_coinsRCAdj.GetAmountByID(covID),2)
                    - SysMath.Round(_deductResidual.GetAmountByID(covID),2)
                    - SysMath.Round(_amtOverLimitsResAdj.GetAmountByID(covID),2)
                    - SysMath.Round(_srResidual.GetAmountByID(covID),2)
                    - SysMath.Round(_advancePmtsResidualAdj.GetAmountByID(covID),2);
                _actualRecDeprecWithAddons.Set(covID, SysMath.Round(p,2));

                //This is used in transfer totals and CIT
                double factoredTotal = _subtotalPWI.GetAmountByID(covID) + _salesTaxPWIAmount.GetTotalByLeftID(covID) +
                    _addons1PWIAmount.GetAmountByID(covID) + _addons2PWIAmount.GetAmountByID(covID);
                _pwiTotalWithRecDeprTotal.Set(covID, SysMath.Round(factoredTotal + _rtManualAdj.GetRecDeprecWithAddons(covID),2));

                //acv settlement: acv with addons (no bsc) minus salvage
                _acvSettlement.Set(covID, SysMath.Round(_acvWithAddonsNoBSC.GetAmountByID(covID) -
                                                           _salvageInsured.GetAmountByID(covID),2));


                // Built from the _acvSettlement value just stored. It subtracts the unadjusted
                // manual deductible and is floored at zero but not rounded.
                double acvSettlement = _acvSettlement.GetAmountByID(covID) + _bscWithAddonsAndTax.GetAmountByID(covID) + _pmtFeesWithAddonsAndTax.GetAmountByID(covID) -
                                           _rtManualAdj.GetDeductAdjusted(covID);
                _acvtSettlement.Set(covID, SysMath.AtLeastZero(acvSettlement));


                // Unlike acvSettlement, this starts from the ACV with addons including BSC and
                // takes no salvage out.
                double acvtNoSalv = SysMath.Round(_acvWithAddons.GetAmountByID(covID) +
                                        _pmtFeesWithAddonsAndTax.GetAmountByID(covID) -
                                        _rtManualAdj.GetDeductAdjusted(covID), 2);
                _acvtNoSalv.Set(covID, SysMath.AtLeastZero(acvtNoSalv));

                // Adds back the part of replacement service owed by the insured after removing the
                // whole replacement service, so only the covered part reduces the claim. The
                // result is not floored.
                _netClaimACV.Set(covID, SysMath.Round(_factoredTotal.GetAmountByID(covID) - _rcvReplServ.GetAmountByID(covID) +
                                                           _rcvReplServOwedByInsured.GetAmountByID(covID) -
                                                           _coinsACVAdj.GetAmountByID(covID) -
                                                           _deductAdjACV.GetAmountByID(covID) -
                                                           _amtOverLimitsACVAdj.GetAmountByID(covID) -
                                                           _srAdjACV.GetAmountByID(covID) -
                                                           _advancePmtsAdjACV.GetAmountByID(covID), 2));

                // Same as the ACV net claim but without the coinsurance ACV adjustment and with
                // the RC deductible, over-limit, salvage and advance-payment adjustments.
                _netClaimRC.Set(covID, SysMath.Round(_factoredTotal.GetAmountByID(covID) - _rcvReplServ.GetAmountByID(covID) +
                                                          _rcvReplServOwedByInsured.GetAmountByID(covID) -
                                                          _deductAdjRC.GetAmountByID(covID) -
                                                          _amtOverLimitsRCAdj.GetAmountByID(covID) -
                                                          _srAdjRC.GetAmountByID(covID) -
                                                          _advancePmtsAdjRC.GetAmountByID(covID), 2));

                // Repeats the residual subtraction used for _actualRecDeprecWithAddons on
                // unrounded terms, and adds it to the RC net claim.
                _netClaimWithRecoverable.Set(covID, SysMath.Round(_netClaimRC.GetAmountByID(covID) +
                                                                       _rtManualAdj.GetRecDeprecWithAddons(covID) -
                                                                       _coinsRCAdj.GetAmountByID(covID) -
                                                                       _deductResidual.GetAmountByID(covID) -
                                                                       _amtOverLimitsResAdj.GetAmountByID(covID) -
                                                                       _srResidual.GetAmountByID(covID) -
                                                                       _advancePmtsResidualAdj.GetAmountByID(covID),2));

                //SF 80% VALUES
                _netClaimRCSOL.Set(covID, SysMath.AtLeastZero(SysMath.Round(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID) - _factorDeduction.GetAmountByID(covID) -
                                                                _rcvReplServ.GetAmountByID(covID) +
                                                                _rcvReplServOwedByInsured.GetAmountByID(covID) - _coinsRC.GetAmountByID(covID) -
                                                                _rtManualAdj.GetDeductAdjusted(covID) -
                                                                _rtManualAdj.GetAmtOverLimitsRC(covID) -
                                                                _salvageInsured.GetAmountByID(covID) -
                                                                _advancePmts.GetAmountByID(covID),2)));
                // ACV coverages use the ACV-side PWI residuals and build on the ACV net claim.
                // Every other apply-to value uses the RC-side residuals and the net claim with
                // recoverables.
                CovApplyTo apply = GetCoverageApplyTo(covID);
                if (apply == CovApplyTo.ACV)
                {
                    // The PWI still payable is what the PWI total keeps after coinsurance, the
                    // deductible, over-limit, salvage and advance-payment residuals for this side,
                    // floored at zero.
                    _actualPWIAvailable.Set(covID, SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsACVAdjPWI.GetAmountByID(covID) -
                            _deductResidualACVPWIAdj.GetAmountByID(covID) - _amtOverLimitsResACVPWIAdj.GetAmountByID(covID) -
                            _srResidualACVPWIAdj.GetAmountByID(covID) - _advancePmtsResidualACVPWIAdj.GetAmountByID(covID),2)));

                    _netClaimWithRecoverableAndPWI.Set(covID, SysMath.Round(_netClaimACV.GetAmountByID(covID) + _actualPWIAvailable.GetAmountByID(covID),2));
                }
                else
                {
                    _actualPWIAvailable.Set(covID, SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsRCAdjPWI.GetAmountByID(covID) -
                            _deductResidualRCPWIAdj.GetAmountByID(covID) - _amtOverLimitsResRCPWIAdj.GetAmountByID(covID) -
                            _srResidualRCPWIAdj.GetAmountByID(covID) - _advancePmtsResidualRCPWIAdj.GetAmountByID(covID),2)));

                    _netClaimWithRecoverableAndPWI.Set(covID, SysMath.Round(_netClaimWithRecoverable.GetAmountByID(covID) + _actualPWIAvailable.GetAmountByID(covID),2));
                }
            }
        }

        /// <summary>
        /// Runs the per-mode solve-lio calculation for each coverage. A coverage without a
        /// CoverageDoc is treated as applying to both ACV and RC. The overload below overwrites the
        /// same collections on every call, so whichever mode runs last decides the stored values.
        /// </summary>
        private void CalculateSolveLioTotalsThatRelyOnApplyTo()
        {
            //This needs to be calculated after the 'new' ACV settlements (ded and salv as above) because it also uses them
            //NOTE that 'SF' totals are basically ACV
            for (int covsCount = _covs.Count, ndx = 0; ndx < covsCount; ndx = checked(ndx + 1))
            {
                int covID = _covs.Keys[ndx];
                CovApplyTo covApply = CovApplyTo.BOTH;
                CoverageDoc covDoc;
                if (_projAmts.EstData.Get(covID, out covDoc))
                {
                    covApply = covDoc.GetApplyTo();
                }


                // solvelio
                if (covApply == CovApplyTo.BOTH)
                {
                    // For BOTH, the ACV mode is run first only to capture its result before the RC
                    // mode overwrites the shared collections.
                    CalculateSolveLioTotalsThatRelyOnApplyTo(covID, true);
                    double managementAdjustmentACV = _nacvpNoPWIWithAddons.GetAmountByID(covID);
                    CalculateSolveLioTotalsThatRelyOnApplyTo(covID, false);
                    // The RC result is compared in its Canadian or non-Canadian form, depending on
                    // _isCanada.
                    double solveLioRC = _isCanada ? _taociiPWICanadian.GetAmountByID(covID) : _taociiPWI.GetAmountByID(covID);
                    if (SysMath.CompareDoubles(managementAdjustmentACV, solveLioRC) > 0)
                    {
                        // The ACV mode is run again so that its values, not the RC ones, are left
                        // in every collection. On a tie the RC values stay. For example, an ACV
                        // result of 900 against an RC result of 850 restores ACV.
                        CalculateSolveLioTotalsThatRelyOnApplyTo(covID, true);
                    }
                }
                else
                {
                    CalculateSolveLioTotalsThatRelyOnApplyTo(covID, covApply == CovApplyTo.ACV);
                }
            }
        }

        /// <summary>
        /// Computes the SF ACV total and, in RC mode with a positive additional amount, the
        /// payment-amount-due totals in plain and Canadian forms. The two are then added into the
        /// final _taociiPWI values. In ACV mode every RC-side amount is set to zero, so the final
        /// totals reduce to the ACV total floored at zero.
        /// </summary>
        private void CalculateSolveLioTotalsThatRelyOnApplyTo(int covID, bool isApplyToACV)
        {
            // Starts from the ACV without PWI, deductible or salvage/retention. It takes out the
            // unadjusted manual deductible and the salvage kept by the insured.
            double acvTotalSoFar = SysMath.Round(_acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covID),2) - _rtManualAdj.GetDeductAdjusted(covID) -
                                   _salvageInsured.GetAmountByID(covID);
            // ACV mode removes the ACV coinsurance and the manual ACV over-limit amount. RC mode
            // removes only the RC over-limit amount, leaving coinsurance to the recoverables
            // below.
            double rcvTotalSoFar = isApplyToACV
                                           ? SysMath.Round(acvTotalSoFar - _coinsACV.GetAmountByID(covID) -
                                             _rtManualAdj.GetAmtOverLimitsACV(covID), 2)
                                           : SysMath.Round(acvTotalSoFar - _amtOverLimitsRC.GetAmountByID(covID), 2);

            
            // note these functions must be called in this order
            double nacv = CalculateSfAcvTotal(covID, rcvTotalSoFar, false);
            // nacv includes advance payments and newACV leaves them out. Both calls store the same
            // owed-by-insured SF value.
            double newACV = CalculateSfAcvTotal(covID, rcvTotalSoFar, true);
            _acvtNoPWIWithAddons.Set(covID, nacv);
            // The unfloored value is kept in _acvtNoPWIWithAddons because a negative ACV is
            // carried into the RC subtotal below.
            _nacvpNoPWIWithAddons.Set(covID, SysMath.AtLeastZero(nacv));
            // Rounded sum of recoverable depreciation, the PWI subtotal and additional charges. It
            // decides below whether there is any RC amount to pay out.
            _addlAmt.Set(
                covID,
                SysMath.Round(
                    _rtManualAdj.GetRecDeprecWithAddons(covID) +
                        _subtotalPWI.GetAmountByID(covID) +
                        GetAdditionalChargesByCov(covID),
                    2
                )
            );
            double newRCPWINeg;
            double newRCPWINegCanadian;
            // Zeros every RC-side total when the coverage is in ACV mode or when CompareDoubles
            // does not return 1 for the additional amount against zero.
            if (isApplyToACV || SysMath.CompareDoubles(_addlAmt.GetAmountByID(covID), 0D) != 1)
            {
                _addlAmt.Set(covID, 0D);
                _addlAmtSubtotalNoPWIWithAddons.Set(covID, 0D);
                _addlAmtSubtotalNoPWIWithAddonsCanadian.Set(covID, 0D);
                _tmaaaiiPWIWithAddons.Set(covID, 0D);
                newRCPWINeg = 0D;
                _tmaaaiiPWIWithAddonsCanadian.Set(covID, 0D);
                newRCPWINegCanadian = 0D;
            }
            else
            {
                #region payment-amount-due-mode calcs
                double recoverableDeprec = _recoverableDeprec.GetAmountByID(covID);
                // Only a negative ACV is carried over, and it reduces the RC subtotal. For
                // example, an ACV of -120 with recoverable depreciation of 500 gives 380, while a
                // positive ACV adds nothing.
                double newACVsubtotal = SysMath.CompareDoubles(nacv, 0D) < 0
                                            ? nacv
                                            : 0D;
                // The Canadian carry-over uses newACV, which ignores advance payments. It is used
                // for newRCtotalNoPWIWithAddOns as well as its Canadian counterpart.
                double newACVsubtotalCanadian = SysMath.CompareDoubles(newACV, 0D) < 0
                                                    ? newACV
                                                    : 0D;
                _addlAmtSubtotalNoPWIWithAddons.Set(covID,
                                                    SysMath.Round(recoverableDeprec + newACVsubtotal, 2));
                // get and set payment-amount-due
                double newRCtotalNoPWIWithAddOns = SysMath.Round(recoverableDeprec + newACVsubtotalCanadian, 2);

                // NOTE THIS DIFFERS FROM ABOVE IN THAT RECOVERABLE DEPRECIATION HERE SHOULD NOT HAVE SALES TAX ON ADDONS INCLUDED.
                recoverableDeprec = SysMath.Round(
                    _totalDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID),
                    2
                ) - _nonRecDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID);

                // get and set payment-amount-due
                double newRCtotalNoPWIWithAddOnsCanadian = SysMath.Round(recoverableDeprec + newACVsubtotalCanadian, 2);

                // By this point recoverableDeprec holds total depreciation less non-recoverable
                // depreciation on addons-on-tax taxes. Recoverable addons, PWI addons and
                // additional charges are added here, less the RC coinsurance and the RC over-limit
                // difference, and shared by both forms below.
                double totalRecoverables = SysMath.Round(_addons1RecoverableAmount.GetAmountByID(covID), 2) + _addons2RecoverableAmount.GetAmountByID(covID) +
                                           SysMath.Round(_addons1PWIAmount.GetAmountByID(covID), 2) + SysMath.Round(_addons2PWIAmount.GetAmountByID(covID), 2) +
                                           GetAdditionalChargesByCov(covID) +
                                           GetAddons1AdditionalChargesAmountByCov(covID) + GetAddons2AdditionalChargesAmountByCov(covID) -
                                           _coinsRC.GetAmountByID(covID) -
                                           _amtOverLimitsRCDiff.GetAmountByID(covID);
                double newRCaddSalesTax = SysMath.Round(_salesTaxAddonsRecDeprAmount.GetTotalByLeftID(covID), 2) + SysMath.Round(_rcvPWI.GetAmountByID(covID), 2) +
                                          SysMath.Round(_salesTaxOnAddonsOnPWIAmount.GetTotalByLeftID(covID), 2) + totalRecoverables;
                // Floored at zero after adding the sales-tax and recoverables amount, so a large
                // negative ACV carry-over cannot make the payment amount due negative.
                _tmaaaiiPWIWithAddons.Set(
                    covID,
                    SysMath.AtLeastZero(
                        SysMath.Round(_addlAmtSubtotalNoPWIWithAddons.GetAmountByID(covID) + newRCaddSalesTax, 2)
                    )
                );
                newRCPWINeg = SysMath.AtLeastZero(SysMath.Round(newRCtotalNoPWIWithAddOns + newRCaddSalesTax, 2));

                // now CANADIAN RC Settlement
                _addlAmtSubtotalNoPWIWithAddonsCanadian.Set(covID,
                                                    SysMath.Round(recoverableDeprec + newACVsubtotal, 2));

                // The Canadian form swaps in the filtered sales tax on recoverable depreciation,
                // the rounded PWI subtotal and the PWI sales tax for this coverage, in place of
                // the addon sales-tax terms.
                double newRCGSTSalesTax = GetSalesTaxOnRecDeprAmountByCovByFilter(covID, "TN") + SysMath.Round(_subtotalPWI.GetAmountByID(covID), 2) +
                                        GetSalesTaxPWIAmountByCov(covID) + totalRecoverables;
                _tmaaaiiPWIWithAddonsCanadian.Set(covID,
                                                    SysMath.AtLeastZero(
                                                        SysMath.Round(
                                                            _addlAmtSubtotalNoPWIWithAddonsCanadian.GetAmountByID(covID) + newRCGSTSalesTax, 2)));
                newRCPWINegCanadian = SysMath.AtLeastZero(SysMath.Round(newRCtotalNoPWIWithAddOnsCanadian + newRCGSTSalesTax, 2));

                // Only called in this RC branch, after both the plain and Canadian payment totals
                // are set.
                CalculateEBRCBRecDepreciationByCov(covID);
                #endregion
            }

            //calculate payment-amount-due
            CalculateSolveLioSummaryRecDepr(covID);

            //calculate final settlement via depr mode
            double newACVRecDeprNeg = SysMath.AtLeastZero(newACV);
            // Final settlement: the ACV without advance payments, floored at zero, plus the RC PWI
            // amount due, which is zero in ACV mode. For example, 300 plus 450 gives 750.
            double newRCsecNeg = SysMath.Round(newACVRecDeprNeg + newRCPWINeg, 2);
            _taociiPWINeg.Set(covID, newRCsecNeg);
            _taociiPWI.Set(covID, SysMath.AtLeastZero(newRCsecNeg));

            double newRCNegCanadian = SysMath.Round(newACVRecDeprNeg + newRCPWINegCanadian, 2);
            _taociiPWINegCanadian.Set(covID, newRCNegCanadian);
            _taociiPWICanadian.Set(covID, SysMath.AtLeastZero(newRCNegCanadian));
        }

        /// <summary>
        /// Returns totalSoFar less replacement service, plus the part of replacement service owed
        /// by the insured, with advance payments optionally removed, rounded to cents. For example,
        /// 500 against a replacement service of 700 gives 200 owed and 0 under the new calc, or
        /// -200 under the old calc. With an advance payment of 100 not ignored, these become -100
        /// and -300.
        /// </summary>
        private double CalculateSfAcvTotal(int covID, double totalSoFar, bool ignoreAdvancePayments)
        {
            double finalRcvReplServ = _rcvReplServ.GetAmountByID(covID);
            double retRCOwedByIns = 0;
            if (_useNew28Calc)
            {

                // Under the new calc, the replacement service beyond what is available, floored at
                // zero, is owed by the insured and stored for SF totals. Under the old calc it
                // stays 0, so the whole replacement service reduces the result.
                GetAdjustedAmount(finalRcvReplServ, SysMath.AtLeastZero(totalSoFar), out retRCOwedByIns);
                retRCOwedByIns = SysMath.Round(retRCOwedByIns, 2);
                _rcvReplServOwedByInsuredSF.Set(covID, retRCOwedByIns);
            }


            double ret = (totalSoFar -
                          finalRcvReplServ + retRCOwedByIns);
            if (!ignoreAdvancePayments)
            {
                // Advance payments are taken out without flooring, so the result can go negative.
                // The caller relies on that to carry a shortfall into the RC subtotal.
                ret -= _advancePmts.GetAmountByID(covID);
            }
            return SysMath.Round(ret,2); 
        }
        #endregion //Calculation helper functions
        //**************************************************************************************************
    }
}
