using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
  public partial class ReportTotals
  {
    #region Advance Payments

    /// <summary>
    /// Advance payments that were adjusted after limits, deductibles, salvage, or coinsurance have been applied.
    /// </summary>
    private void CalculateAdjustedAdvancePayments([NotNull] EstData estData)
    {
      // Without advance payments, none of the advance payment totals are set for any coverage.
      if (!estData.Prm.IncludeAdvancePayments) return;

      int count = _covs.Count;
      for (int i = 0; i < count; i++)
      {
        int covID = _covs.Keys[i];
        double advPayments = _advancePmts.GetAmountByID(covID);
        // The base an advance payment can be applied against is the factored total without
        // replacement services, with the insured-owed replacement services added back.
        double amtForAdvancePayments = _factoredTotal.GetAmountByID(covID) - _rcvReplServ.GetAmountByID(covID) + _rcvReplServOwedByInsured.GetAmountByID(covID);
        double residualForAdvancePayments;

        // ===================================== ACV Amounts ==========================================================
        double advPmtsAdjACV = SysMath.Round(SysMath.AtLeastZero(amtForAdvancePayments - _coinsACVAdj.GetAmountByID(covID) -
          _deductAdjACV.GetAmountByID(covID) - _amtOverLimitsACVAdj.GetAmountByID(covID) - _srAdjACV.GetAmountByID(covID)), 2);

        // What is paid out (and reported). Already adjusted against limits, deds, and/or coins.
        double appliedAdvForCov = GetAdjustedAmount(advPayments, advPmtsAdjACV, out residualForAdvancePayments);
        _advancePmtsAdjACV.Set(covID, appliedAdvForCov);

        // ................................ Repl adjusted nested data ...................................
        double advPmtsAdjRC = SysMath.Round(SysMath.AtLeastZero(amtForAdvancePayments - _deductAdjRC.GetAmountByID(covID) -
          _amtOverLimitsRCAdj.GetAmountByID(covID) - _srAdjRC.GetAmountByID(covID)), 2);
        // What is paid out (and reported). Already adjusted against limits, deds, and/or coins.
        _advancePmtsAdjRC.Set(covID, GetAdjustedAmount(advPayments, advPmtsAdjRC, out residualForAdvancePayments));
        // This residual comes from the RC call, because the out value from line 38 is overwritten
        // here. Lines 54 and 76 both use this RC residual.
        _advancePmtsResidual.Set(covID, residualForAdvancePayments);

        // ACV Residual = R - A
        // Step 1 - Calculate residual
        // Step 2 - Normal adjust residual
        double minResidual = SysMath.AtLeastZero(SysMath.Round(
          _rtManualAdj.GetRecDeprecWithAddons(covID) - _coinsRCAdj.GetAmountByID(covID) - _deductResidual.GetAmountByID(covID) - _amtOverLimitsResAdj.GetAmountByID(covID) -
          _srResidual.GetAmountByID(covID), 2));
        // The residual is capped at the most that recoverable depreciation can still absorb after
        // coinsurance, deductible, limit and salvage residuals. Example: residual 700, cap 450
        // gives 450.
        double resAdjusted = (SysMath.CompareDoubles(residualForAdvancePayments, minResidual) > 0) ? minResidual : residualForAdvancePayments;
        _advancePmtsResidualAdj.Set(covID, resAdjusted);

        // ============================================================================================================
        // ACV Residual PWI   = P - A
        // Step 1 - Calculate residual pwi
        // Step 2 - Adjust against residual pwi
        // Normal Non-PWI Rec Depr = R - P
        // Step 1 - Calculate non-pwi residual
        // Step 2 - Adjust against non-pwi residual
        double pwiResidual = SysMath.AtLeastZero(SysMath.Round(advPayments - appliedAdvForCov, 2));
        //  Step 1
        _advancePmtsResidualACVPWI.Set(covID, pwiResidual);
        // Step 2
        double adjACVResidualPWI = SysMath.AtLeastZero(SysMath.Round(
          _rcvWithAddonsPWI.GetAmountByID(covID) - _coinsACVAdjPWI.GetAmountByID(covID) - _deductResidualACVPWIAdj.GetAmountByID(covID) - _amtOverLimitsResACVPWIAdj.GetAmountByID(covID) -
          _srResidualACVPWIAdj.GetAmountByID(covID), 2));
        // The PWI residual is the part of the advance payment that was not applied against ACV,
        // capped at what PWI can still absorb.
        _advancePmtsResidualACVPWIAdj.Set(covID, SysMath.CompareDoubles(pwiResidual, adjACVResidualPWI) > 0 ? adjACVResidualPWI : pwiResidual);
        // ============================================================================================================
        // Non-PWI Residual = A - H
        // Step 1 - Calculate residual non pwi
        // Step 2 - Adjust against residual non pwi
        double residualRCNonPWI = SysMath.AtLeastZero(SysMath.Round(residualForAdvancePayments - resAdjusted, 2));
        //  Step 1
        _advancePmtsResidualRCPWI.Set(covID, residualRCNonPWI);
        // Step 2
        double adjRCResidualNonPWI = SysMath.AtLeastZero(SysMath.Round(
          _rcvWithAddonsPWI.GetAmountByID(covID) - _coinsRCAdjPWI.GetAmountByID(covID) - _deductResidualRCPWIAdj.GetAmountByID(covID) - _amtOverLimitsResRCPWIAdj.GetAmountByID(covID) -
          _srResidualRCPWIAdj.GetAmountByID(covID), 2));
        // The non-PWI residual is what the residual cap at line 54 cut off, again capped against
        // the PWI amount after its own adjustments.
        _advancePmtsResidualRCPWIAdj.Set(covID, SysMath.CompareDoubles(residualRCNonPWI, adjRCResidualNonPWI) > 0 ? adjRCResidualNonPWI : residualRCNonPWI);
      }
    }

    #endregion

    #region Payment Tracker Deductibles

    private void CalculatePTDeds([NotNull] EstData estData)
    {
      // Tracker deductibles count only after an ACV payment has been made on a generated tracker.
      // Otherwise every coverage gets 0, so later reads never miss a key.
      if (estData.PaymentTracker.Generated && estData.PaymentTracker.ACVPaymentMade())
      { // Report total currently has PT deds
        PTDeductsDoc ptDeds = estData.PaymentTracker.Deducts;
        int count = _covs.Count;
        for (int i = 0; i < count; i++)
        {
          int covID = _covs.Keys[i];
          PTDeductDoc ptDed = ptDeds.GetByID(covID);
          // A coverage missing from the tracker's deducts is treated as 0.
          _ptDeds.Set(covID, (ptDed == null ? 0 : ptDed.Deduct));
        }
      }
      else
      { // Report total currently does not have PT deds
        int count = _covs.Count;
        for (int i = 0; i < count; i++) _ptDeds.Set(_covs.Keys[i], 0);
      }
    }

    #endregion

    #region Coinsurance

    private void CalculateCoinsurance([NotNull] CovLossInfoDoc covInfo)
    {
      int count = _covs.Count;
      // ========================== Standard Calculations =========================
      bool applyCommercialPenaltyOverride = covInfo.IsCommercialTypePolicy && covInfo.CommercialPenaltyAfterDeduct;
      for (int i = 0; i < count; i++)
      {
        int covID = _covs.Keys[i];
        CoverageDoc cov;
        // Coverages not found in the estimate data get no coinsurance entries at all.
        if (!_projAmts.EstData.Get(covID, out cov)) continue;
        double deductAdj = _rtManualAdj.GetDeductAdjusted(covID);
        double amount = _isSF ? _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covID) : _acvWithPFAndAddonsNoPwi.GetAmountByID(covID); //need to use this new coins amount for SF
        double acvCoins = 0d;
        double rcCoins = 0d;
        var polLimit = _projAmts.EstData.GetPolicyLimitAmount(cov);

        CovApplyTo applyTo = cov.GetApplyTo();
        // Apply-to values other than RC and ACV turn on both the ACV and RC penalties.
        bool acvSelected = applyTo != CovApplyTo.RCV;
        bool rcSelected = applyTo != CovApplyTo.ACV;

        
        if (acvSelected)
        {
          acvCoins = SysMath.Round(Calculate.CoinsPenalty(amount, applyCommercialPenaltyOverride, deductAdj, cov.CoInsurancePercent, polLimit, cov.LossRecapData.ValACV), 2);
        }
        if (rcSelected)
        {
          rcCoins = SysMath.Round(Calculate.CoinsPenalty(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID), applyCommercialPenaltyOverride, deductAdj, cov.CoInsurancePercent, polLimit, cov.LossRecapData.ValRCV), 2);
        }
        
        _coinsACV.Set(covID, acvCoins);
        _coinsRC.Set(covID, rcCoins);
        // Unless the new calculation flag is set, replacement services are taken out of the most
        // coinsurance a coverage can absorb.
        double minimumCoinsuranceablePerCoverage = _useNew28Calc ? amount : amount - _rcvReplServ.GetAmountByID(covID);
        // The ACV penalty is capped at the coverage amount it can come from. Any part above the
        // cap is carried into the PWI figures at line 162.
        double coinsuranceAdjusted = SysMath.Round(SysMath.CompareDoubles(acvCoins, minimumCoinsuranceablePerCoverage) > 0 ? minimumCoinsuranceablePerCoverage : acvCoins, 2);
        _coinsACVAdj.Set(covID, coinsuranceAdjusted); // coins is increased to be total of normal and pwi coins..., adjust, to get normal...
        double minimumCoinsuranceablePerCoverageRCAdj = _rtManualAdj.GetRecDeprecWithAddons(covID);
        double coinsuranceRCNonAdj = (SysMath.CompareDoubles(rcCoins, minimumCoinsuranceablePerCoverageRCAdj) > 0 ? minimumCoinsuranceablePerCoverageRCAdj : rcCoins);
        _coinsRCAdj.Set(covID, coinsuranceRCNonAdj); // coins is inflated..., adjust, to get normal...
        // ========================== PWI Calculations =========================

        // We must calculate the PWI by calculating the NON-PWI first, then subtract
        double pwiAmount = _rcvWithAddonsPWI.GetAmountByID(covID);
        
        if (acvSelected)
        {
          // The PWI share is found by computing the penalty with PWI included, then subtracting
          // the penalty without it.
          double notAdjustedCoinsuranceWithPwi = SysMath.Round(Calculate.CoinsPenalty(amount + _rcvWithAddonsPWI.GetAmountByID(covID), applyCommercialPenaltyOverride, deductAdj, cov.CoInsurancePercent, polLimit, cov.LossRecapData.ValACV), 2);
          double coinsurancePWI = SysMath.AtLeastZero(SysMath.Round(notAdjustedCoinsuranceWithPwi - acvCoins, 2));
          double nonPwiCoinsurance = SysMath.AtLeastZero(SysMath.Round(acvCoins - coinsuranceAdjusted, 2));
          double pwiCoinsTotal = SysMath.Round(nonPwiCoinsurance + coinsurancePWI, 2);
          _coinsACVPWI.Set(covID, pwiCoinsTotal);
          // The total PWI coinsurance never goes above the PWI amount itself.
          _coinsACVAdjPWI.Set(covID, SysMath.CompareDoubles(pwiCoinsTotal, pwiAmount) > 0 ? pwiAmount : pwiCoinsTotal);
        }
        
        if (rcSelected)
        {
          double notAdjustedCoinsuranceWithPwi = SysMath.Round(Calculate.CoinsPenalty(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID) + _rcvWithAddonsPWI.GetAmountByID(covID), applyCommercialPenaltyOverride, deductAdj, cov.CoInsurancePercent, polLimit, cov.LossRecapData.ValRCV), 2);
          double coinsurancePWI = SysMath.AtLeastZero(SysMath.Round(notAdjustedCoinsuranceWithPwi - rcCoins, 2));
          double nonPwiCoinsurance = SysMath.AtLeastZero(SysMath.Round(rcCoins - coinsuranceRCNonAdj, 2));
          double pwiCoinsTotal = SysMath.Round(nonPwiCoinsurance + coinsurancePWI, 2);
          _coinsRCPWI.Set(covID, pwiCoinsTotal);
          _coinsRCAdjPWI.Set(covID, SysMath.CompareDoubles(pwiCoinsTotal, pwiAmount) > 0 ? pwiAmount : pwiCoinsTotal);   
        }

      }
    }

    #endregion

    #region Limits

    private void CalculateAmtOverPolicyLimits([NotNull] ProjAmounts projAmts)
    {
      int count = _covs.Count;
      for (int i = 0; i < count; i++)
      {
        int covID = _covs.Keys[i];
        LimitInfo limitInfo;
        if (!projAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(covID, out limitInfo)) continue;
        if (limitInfo == null) continue;

        // ACV ...
        double appliesToRC = limitInfo.GetACVOverageAmount(true, false);
        double appliesToAC = limitInfo.GetACVOverageAmount(true, true);
        // ACV overage that applies to ACV is reduced by coinsurance and deductible and floored at
        // zero. Overage that applies to RC is then added in full.
        _amtOverLimitsACV.Set(covID, SysMath.Round(SysMath.AtLeastZero(SysMath.Round(appliesToAC - _coinsACV.GetAmountByID(covID) - _rtManualAdj.GetDeductAdjusted(covID), 2)) + appliesToRC, 2));

        // RC ...
        appliesToRC = limitInfo.GetRCOverageAmount(true, false);
        double rcAppliesToAC = limitInfo.GetRCOverageAmount(true, true);
        _amtOverLimitsFullRC.Set(covID, SysMath.Round(SysMath.AtLeastZero(SysMath.Round(rcAppliesToAC - _coinsRC.GetAmountByID(covID) - _rtManualAdj.GetDeductAdjusted(covID), 2)) + appliesToRC, 2));

        // Recoverable ...
        double recOverLimits = SysMath.Round(rcAppliesToAC - _coinsRC.GetAmountByID(covID) - appliesToAC - _coinsACV.GetAmountByID(covID) -
          _amtOverLimitsFullRC.GetAmountByID(covID), 2);
        // The absorbed deductible is the recoverable over-limit amount, capped at the full
        // deductible and never below zero.
        _deductAbsorbed.Set(covID, SysMath.AtLeastZero(Math.Min(recOverLimits, _deduct.GetAmountByID(covID))));

        // (2) =========================================== Set Manual Amounts when enabled ===============================================
        // (2a) Amount over limits
        if (_rtManualAdj.ReportTotalWillSetAmtOverLimits)
        {
          _rtManualAdj.SetAmtOverLimitsACV(covID,
                                           CalculateManualOverage(_acvWithPFAndAddonsNoPwi.GetAmountByID(covID), limitInfo.LimitAmount, _deductAdjACV.GetAmountByID(covID),
                                                                  _coinsACV.GetAmountByID(covID)));
          _rtManualAdj.SetAmtOverLimitsRC(covID,
                                          CalculateManualOverage(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID), limitInfo.LimitAmount, _deductAdjRC.GetAmountByID(covID),
                                                                 _coinsRC.GetAmountByID(covID)));
        }
        _amtOverLimitsRC.Set(covID, SysMath.Round(_rtManualAdj.GetAmtOverLimitsACV(covID) + _coinsACV.GetAmountByID(covID), 2));

        // calculate adjusted limit amounts...
        double minimumOverageablePerCoverage = _useNew28Calc ? _factoredTotal.GetAmountByID(covID) : _factoredTotal.GetAmountByID(covID) - _rcvReplServ.GetAmountByID(covID);
        // ........ ACV .........
        double coinsAdjDiff = SysMath.AtLeastZero(minimumOverageablePerCoverage - _coinsACVAdj.GetAmountByID(covID) - _deductAdjACV.GetAmountByID(covID));
        double amtOverRepl = _rtManualAdj.GetAmtOverLimitsACV(covID);
        _amtOverLimitsACVAdj.Set(covID, SysMath.CompareDoubles(amtOverRepl, coinsAdjDiff) > 0 ? coinsAdjDiff : amtOverRepl);
        // ........ RC .........
        coinsAdjDiff = SysMath.AtLeastZero(minimumOverageablePerCoverage - _deductAdjRC.GetAmountByID(covID));
        double amtOverFullRepl = _amtOverLimitsRC.GetAmountByID(covID);
        _amtOverLimitsRCAdj.Set(covID, SysMath.CompareDoubles(amtOverFullRepl, coinsAdjDiff) > 0 ? coinsAdjDiff : amtOverFullRepl);

        // ........ Residual .........
        double residualNonPWI = SysMath.AtLeastZero(SysMath.Round(_rtManualAdj.GetAmtOverLimitsRC(covID) - _amtOverLimitsRCAdj.GetAmountByID(covID), 2));
        _amtOverLimitsRes.Set(covID, residualNonPWI);
        // Adjusted Residual: residual normal adj..., can not go over what could possibly go...
        double minimumResidualPerCoverage = residualNonPWI;
        double minimumResidualCalc = SysMath.AtLeastZero(SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(covID) - _coinsRCAdj.GetAmountByID(covID), 2) - _deductResidual.GetAmountByID(covID));
        // The adjusted residual is the smaller of the raw residual and what recoverable
        // depreciation can still absorb after coinsurance and the deductible residual.
        if (SysMath.CompareDoubles(minimumResidualPerCoverage, minimumResidualCalc) > 0) minimumResidualPerCoverage = minimumResidualCalc;
        _amtOverLimitsResAdj.Set(covID, SysMath.AtLeastZero(minimumResidualPerCoverage));

        // ACV = (ACV NON-PWI over) + (COV NON-PWI PWI Over)
        double ManACVPWI = SysMath.Round(SysMath.AtLeastZero(_amtOverLimitsACV.GetAmountByID(covID) - _amtOverLimitsACVAdj.GetAmountByID(covID)) + limitInfo.PWIPortionOfRCOverage, 2);
        _amtOverLimitsResACVPWI.Set(covID, SysMath.Round(ManACVPWI, 2));
        double maxManACVPWI = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsACVAdjPWI.GetAmountByID(covID) - _deductResidualACVPWIAdj.GetAmountByID(covID), 2));
        _amtOverLimitsResACVPWIAdj.Set(covID, SysMath.CompareDoubles(ManACVPWI, maxManACVPWI) > 0 ? maxManACVPWI : ManACVPWI);
        // The RC PWI overage is the part of the residual cut off at line 240.
        double ManRCPWI = SysMath.Round(SysMath.AtLeastZero(residualNonPWI - minimumResidualPerCoverage), 2);
        _amtOverLimitsResRCPWI.Set(covID, ManRCPWI);
        double maxManRCPWI = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covID) - _coinsRCAdjPWI.GetAmountByID(covID), 2) - _deductResidualRCPWIAdj.GetAmountByID(covID));
        // This takes the smaller of the two values, so the RC PWI overage never goes above what
        // PWI can absorb.
        _amtOverLimitsResRCPWIAdj.Set(covID, SysMath.CompareDoubles(maxManRCPWI, ManRCPWI) > 0 ? ManRCPWI : maxManRCPWI);

        // ========================== Debug =========================
        double manOverRC = SysMath.Round(_rtManualAdj.GetAmtOverLimitsRC(covID), 2) - _amtOverLimitsRC.GetAmountByID(covID);
        _amtOverLimitsRCDiff.Set(covID, SysMath.AtLeastZero(SysMath.Round(manOverRC, 2)));
      }
    }

    /// <summary>
    /// Returns 0 when the loss does not exceed the limit. Otherwise it returns loss - limit - both
    /// adjustments, floored at 0. Example: loss 12000, limit 10000, 500 and 300 give 1200. The two
    /// adjustments are only subtracted, so their order does not matter.
    /// </summary>
    private static double CalculateManualOverage(double lossAmt, double limit, double coinsurance, double deductible)
    {
      // Assumes:
      // 1) Coinsurance will ALWAYS be equal or less than (lossAmt - limit) due to the way "coins adj" are calculated
      // 2) Deductible will ALWAYS be equal or less than (lossAmt - limit - coins) due to the way "ded adj" are calculated

      double manOver = 0.0;
      if (SysMath.CompareDoubles(lossAmt, limit) > 0) manOver = lossAmt - limit - coinsurance - deductible;
      if (SysMath.CompareDoubles(manOver, 0.0) < 0) manOver = 0.0;
      return manOver;
    }

    #endregion

    #region Deductible

    private void CalculateFullDeductibles([NotNull] CovLossInfoDoc covInfo)
    {
      // With this setting, deductibles are left untouched here.
      if (_projAmts.Settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero) return; // Do not process deductibles, handled in NEC via recdepr adjustment 

      List<SharedDeductibleInfo> sharedDeducts = GetSharedDeductibles(covInfo.Coverages);
      int count = _covs.Count;

      for (int i = 0; i < count; i++)
      {
        int covID = _covs.Keys[i];
        CoverageDoc cov;
        if (!_projAmts.EstData.Get(covID, out cov)) continue;
        // Members of a shared deductible and additional coverages get no entry of their own. The
        // lead coverage's distribution covers them.
        if (cov.SharedDeductibleRefID != 0) continue; // Skip (will make entry under lead cov ID), skips additionals 
        if (cov.IsAdditionalCoverage) continue; // Skips additionals 

        // A manual deductible adjustment turns off shared distribution, so every coverage keeps
        // its own deductible.
        int sharedDeductIndx = _rtManualAdj.HasManualDedAdjustment ? -1 : sharedDeducts.IndexOf(new SharedDeductibleInfo(covID, 0)); //  when there is a manual deduct amount, remove any shared logic during calc
        if (sharedDeductIndx != -1) // shared
          DistributeFullDeductible(sharedDeducts[sharedDeductIndx], covInfo.CommercialPenaltyAfterDeduct);
        else // Not a shared cov:.....  Put this coverages deductible in (all on one coverage for not shared case)
          _deduct.Set(covID, cov.Deductible);
      }
    }

    [NotNull]
    internal List<SharedDeductibleInfo> GetSharedDeductibles([NotNull] CoveragesDoc covs)
    {
      List<SharedDeductibleInfo> sharedDeducts = new List<SharedDeductibleInfo>();
      // This flag changes the order coverages are walked in, and that decides which member is
      // listed first in each shared group.
      bool reprice = _projAmts.EstData.IsDefect28ResetRepriceFlagSet();// changes order
      CoverageDoc currentCoverage;
      // Iterate coverages per reprice logic 
      if (covs.GetFirst(reprice, out currentCoverage) && currentCoverage != null)
      {
        do
        {
          int sharedDeductibleLeadID;
          if (!currentCoverage.IsAdditionalCoverage)
          {
            sharedDeductibleLeadID = (currentCoverage.SharedDeductibleRefID);
          }
          else
          {// a SF is associated with a toggle covs..., look up coverages shared deductible information... the lead...., may also be a SF
            CoverageDoc associatedCov;
            // In a do/while, continue still evaluates the GetNext condition, so an unresolved
            // association only skips that coverage.
            if (!_projAmts.EstData.Get(currentCoverage.AssociatedCoverageID, out associatedCov)) continue;
            // An additional coverage follows its associated coverage's group. If that coverage is
            // not itself shared, it is treated as the lead.
            sharedDeductibleLeadID = (associatedCov.SharedDeductibleRefID == 0) ? associatedCov.ID : associatedCov.SharedDeductibleRefID; 
          }

          CoverageDoc sharedDeductCoverage;
          // Non-positive lead IDs mean the coverage is not shared, so it adds nothing to the list.
          if ((sharedDeductibleLeadID <= 0) || !_projAmts.EstData.Get(sharedDeductibleLeadID, out sharedDeductCoverage)) continue;

          SharedDeductibleInfo sharedDeductInfo = new SharedDeductibleInfo(sharedDeductibleLeadID, sharedDeductCoverage.Deductible);
          // IndexOf relies on SharedDeductibleInfo equality matching by lead ID. Line 290 searches
          // the same way with deductible 0.
          int sharedDeductIndx = sharedDeducts.IndexOf(sharedDeductInfo);
          if (sharedDeductIndx == -1)
          {
            sharedDeductInfo.Add(currentCoverage.ID);
            sharedDeducts.Add(sharedDeductInfo);
          }
          else // Shared deduct already exists..., set dist
            sharedDeducts[sharedDeductIndx].Add(currentCoverage.ID);
        } while (covs.GetNext(reprice, ref currentCoverage) && currentCoverage != null);
      }
      return sharedDeducts;
    }

    private void DistributeFullDeductible(SharedDeductibleInfo sharedDeductInfo, bool commercialPenaltyAfterDeduct)
    {
      if (sharedDeductInfo == null) return;
      // The lead coverage starts with the whole shared deductible. Later passes may overwrite or
      // add to it.
      _deduct.Set(sharedDeductInfo.FirstCoverageID, sharedDeductInfo.SharedDeductible);

      double totalAvailableDed = sharedDeductInfo.SharedDeductible;

      // The overage will only be different than zero in commercial policies with a limit option of "Limit-Ded(Commercial)"
      bool fix53606 = _projAmts.EstData.IsDefect53606FlagSet();
      List<DedRankingInfo> rankings = GetDedDistRankings(sharedDeductInfo, commercialPenaltyAfterDeduct, fix53606);

      // loss, then apply full deductible to overage..., then to acv...
      foreach (DedRankingInfo dedRankInfo in rankings)
      {
        if (dedRankInfo == null) continue;
        // Each ranked coverage first gets the lesser of its overage and what is left of the shared
        // deductible. Set replaces the lead coverage's full amount from line 341, so the lead
        // keeps that amount only if no ranking entry covers it.
        double appliesAmt = SysMath.CompareDoubles(dedRankInfo.Overage, totalAvailableDed) > 0 ? totalAvailableDed : dedRankInfo.Overage;
        _deduct.Set(dedRankInfo.CoverageID, appliesAmt);
        totalAvailableDed -= appliesAmt;
      }
      // Once the overage pass has used up the shared deductible, nothing further is distributed.
      if (SysMath.CompareDoubles(totalAvailableDed, 0) <= 0) return;

      if (fix53606) // Apply deductible to non-apply to acv overage first
      {
        foreach (DedRankingInfo dedRankInfo in rankings)
        {
          if ((dedRankInfo == null) || dedRankInfo.IsApplyToACV) continue;
          // With this flag set, coverages that do not apply to ACV take the part of their RC
          // overage above the ACV overage before any payment based pass. Example: RC overage 1000,
          // overage 600 gives 400.
          double amtOvrRC = SysMath.AtLeastZero(dedRankInfo.RCOverage - dedRankInfo.Overage);
          double appliesAmt = SysMath.CompareDoubles(amtOvrRC, totalAvailableDed) > 0 ? totalAvailableDed : amtOvrRC;
          _deduct.Add(dedRankInfo.CoverageID, appliesAmt);
          totalAvailableDed -= appliesAmt;
          if (SysMath.CompareDoubles(totalAvailableDed, 0) <= 0) return;
        }
      }

      // -------- Start of 28 reset changes --------
      bool is28Reset = _projAmts.EstData.IsDefect27_5ResetRepriceFlagSet();

      // This payment tracker pass runs before the general pass so coverages already charged on the
      // tracker are filled first. It is skipped when the old TOL collapses on print.
      if (!_projAmts.EstData.Adm.CoverageLossInfo.CollapseOldTOLOnPrint && // Only old TOL is collapsible
          (_projAmts.EstData.PaymentTracker.Generated && _projAmts.EstData.PaymentTracker.ACVPaymentMade()))
      { // The payment tracker has been started and ACV payment has been made.  Need to repopulate the deductible fields
        //  on the coverages according to the sooner of whatever has already been deducted on the payment tracker's deducts doc

        // Distribute to products with the highest ACV based on ACV at [covID], applies to products's payment. Add is for already existing.
        foreach (DedRankingInfo dedRankInfo in rankings)
        {
          if (dedRankInfo == null) continue;

          int covID = dedRankInfo.CoverageID;
          double totalSoFar = GetTotalSoFar(dedRankInfo, covID, is28Reset, true);
          double deductAmt = _deduct.GetAmountByID(covID);
          double ptDeductAmt = _ptDeds.GetAmountByID(covID);
          // Do not pile on deductible beyond what was already deducted
          double remainderUntilTarget = Math.Max(Math.Min(totalSoFar, ptDeductAmt) - deductAmt, 0);
          // Do not pile on deductible beyond the allowable deductible
          double finalDeductAmt = SysMath.CompareDoubles(remainderUntilTarget, totalAvailableDed) > 0 ? totalAvailableDed : remainderUntilTarget;
          _deduct.Add(covID, finalDeductAmt);
          totalAvailableDed -= finalDeductAmt;
          if (SysMath.CompareDoubles(totalAvailableDed, 0) <= 0) return; // all out so done
        }
      }

      // Distribute to products with the highest ACV based on ACV at [covID], applies to products. Add is for already existing.
      foreach (DedRankingInfo dedRankInfo in rankings)
      {
        if (dedRankInfo == null) continue;
        int covID = dedRankInfo.CoverageID;
        double totalSoFar = GetTotalSoFar(dedRankInfo, covID, is28Reset, true);
        // Each coverage absorbs at most its own remaining total (see GetTotalSoFar). The rest
        // moves down the ranking in order.
        double finalDeductAmt = SysMath.CompareDoubles(totalSoFar, totalAvailableDed) > 0 ? totalAvailableDed : totalSoFar;
        _deduct.Add(covID, finalDeductAmt);
        totalAvailableDed -= finalDeductAmt;
        if (SysMath.CompareDoubles(totalAvailableDed, 0) <= 0) return; // all out so done
      }
      // -------- End of 28 reset changes --------

      // Continue dist to products with the highest ACV based on ACV at [covID], only those with replacement services
      if (_useNew28Calc)
      {
        foreach (DedRankingInfo dedRankInfo in rankings)
        {
          if (dedRankInfo == null) continue;
          int covID = dedRankInfo.CoverageID;
          // This pass only reaches coverages with replacement services. It passes false so
          // replacement services are not subtracted, which lets these coverages absorb more than
          // in the previous pass.
          if (SysMath.IsZeroOrNegative(_rcvReplServ.GetAmountByID(covID))) continue; //skip
          double totalSoFar = GetTotalSoFar(dedRankInfo, covID, is28Reset, false);
          double finalDeductAmt = SysMath.CompareDoubles(totalSoFar, totalAvailableDed) > 0 ? totalAvailableDed : totalSoFar;
          _deduct.Add(covID, finalDeductAmt);
          totalAvailableDed -= finalDeductAmt;
          if (SysMath.CompareDoubles(totalAvailableDed, 0) <= 0) return; // all out so done
        }
      }

      // Continue dist to items with recoverable depreciation with addons that do not apply to ACV, and is non-zero.
      foreach (DedRankingInfo dedRankInfo in rankings)
      {
        if (dedRankInfo == null) continue;
        int covID = dedRankInfo.CoverageID;
        double recDeprWithAddons = _recoverableDeprecWithAddons.GetAmountByID(covID);
        // Only coverages that do not apply to ACV and have positive recoverable depreciation take
        // deductible here, capped at that depreciation.
        if ((!dedRankInfo.IsApplyToACV) && (SysMath.CompareDoubles(recDeprWithAddons, 0) > 0))
        {
          double finalDeductAmt = SysMath.CompareDoubles(recDeprWithAddons, totalAvailableDed) > 0 ? totalAvailableDed : recDeprWithAddons;
          _deduct.Add(covID, finalDeductAmt);
          totalAvailableDed -= finalDeductAmt;
        }
        if (SysMath.CompareDoubles(totalAvailableDed, 0) <= 0) return; // all out so done
      }

      // Continue with first cov with total greater than zero, or simply with highest total..., total 0, dolla fits all
      foreach (DedRankingInfo dedRankInfo in rankings)
      {
        if (dedRankInfo == null) continue;
        int covID = dedRankInfo.CoverageID;
        // Any remainder goes in one piece to the first ranked coverage with a positive item total,
        // and the method then ends.
        if (SysMath.CompareDoubles(_itemTotal.GetAmountByID(covID), 0) > 0)
        {
          _deduct.Add(covID, totalAvailableDed);
          return; // all out nothing left to do...., exit method
        }
      }
      // Applies to Coverage..., dolla fits all
      DedRankingInfo dedRankInf = rankings[0];
      if (dedRankInf != null) _deduct.Add(dedRankInf.CoverageID, totalAvailableDed);
    }

    private double GetTotalSoFar([NotNull] DedRankingInfo rankInfo, int covID, bool subtractSalvage, bool subtractDirectRepl)
    {
      // Advance payments are removed from what the insurance companies are paying,
      // since the deductible impacts the payment paid
      double totalSoFar = _isSF ? _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covID) : _factoredTotal.GetAmountByID(covID);
      {
        // Overage and advance payments are always removed. Salvage and replacement services are
        // removed only when the flags ask for it. The result is rounded to cents and floored at 0.
        totalSoFar = totalSoFar - rankInfo.Overage - _advancePmts.GetAmountByID(covID);
        if (subtractSalvage)
        {
          totalSoFar -= _salvageInsured.GetAmountByID(covID);
        }
        if (subtractDirectRepl)
        {
          totalSoFar -= _rcvReplServ.GetAmountByID(covID);
        }
      }
      return SysMath.AtLeastZero(SysMath.Round(totalSoFar, 2));
    }

    #endregion

    
  }
}
