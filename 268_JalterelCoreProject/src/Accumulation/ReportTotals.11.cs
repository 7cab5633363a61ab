/*
 * Derives per-coverage settlement, net-claim, payment and contractor-cost totals for ReportTotals.
 * It reads amounts already stored in instance collections keyed by coverage ID and writes its
 * results into other such collections. CalculateACVAndRCVTotals builds the settlement and
 * net-claim figures. The apply-to pass picks an ACV or non-ACV path for each coverage. That path
 * runs the running total through CalculateSfAcvTotal, then the additional amounts,
 * CalculateEBRCBRecDepreciationByCov and CalculateSolveLioSummaryRecDepr. CalculateContractorCosts
 * sums priced subtotals and taxes for each coverage, so each method depends on fields written
 * earlier being present.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core;
using Jalterel.Core.Calculations;
using Jalterel.Core.Calculations.Project;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Collections;
using Jalterel.Core.Pricelist.Diff.Price;
using Jalterel.Core.Pricelist.Enums;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Pricelist.Reprice;
using Jalterel.Core.Project.Diff;
using Jalterel.Core.Project.Enums;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.RecDeprDoc;
using Jalterel.Core.Project.Extensions.SubBldg;
using Jalterel.Core.Project.FM360APIAdapter;
using Jalterel.Core.Project.Logging;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjDoc.Enums;

namespace Jalterel.Core.Project.Accumulation
{
  public partial class ReportTotals
  {
    /// <summary>
    /// For each coverage ID in _covs, computes settlement and net-claim totals and stores them per
    /// coverage. Several results are read back in the same pass, so the order of the Set calls
    /// matters: _acvSettlement feeds the ACVT settlement, _netClaimRC feeds
    /// _netClaimWithRecoverable, and _actualPWIAvailable feeds the PWI net-claim totals.
    /// </summary>
    private void CalculateACVAndRCVTotals()
    {
      int covCount = this._covs.Count;
      for (int index = 0; index < covCount; ++index)
      {
        int covID = this._covs.Keys[index];
        // Uses the same recoverable depreciation with addons and the same five residual
        // adjustments that _netClaimWithRecoverable subtracts below.
        double recDeprTotal = Jalterel.Core.Pricelist.Calculations.Calculate.RecoverableDepreciationTotal(this._rtManualAdj.GetRecDeprecWithAddons(covID), this._coinsRCAdj.GetAmountByID(covID), this._deductResidual.GetAmountByID(covID), this._amtOverLimitsResAdj.GetAmountByID(covID), this._srResidual.GetAmountByID(covID), this._advancePmtsResidualAdj.GetAmountByID(covID));
        this._actualRecDeprecWithAddons.Set(covID, recDeprTotal);
        // PWI subtotal plus its sales tax and both addon PWI amounts. Recoverable depreciation
        // with addons is added next, and only the full sum is rounded.
        double pwiTotal = this._subtotalPWI.GetAmountByID(covID) + this._salesTaxPWIAmount.GetTotalByLeftID(covID) + this._addons1PWIAmount.GetAmountByID(covID) + this._addons2PWIAmount.GetAmountByID(covID);
        this._pwiTotalWithRecDeprTotal.Set(covID, SysMath.Round(pwiTotal + this._rtManualAdj.GetRecDeprecWithAddons(covID), 2));
        this._acvSettlement.Set(covID, SysMath.Round(this._acvWithAddonsNoBSC.GetAmountByID(covID) - this._salvageInsured.GetAmountByID(covID), 2));
        // Adds BSC and payment fees to the ACV settlement and subtracts the adjusted deductible. A
        // negative result is stored as zero, e.g. 500 + 0 + 0 − 1000 stores 0 rather than −500.
        double acvtSettlement = this._acvSettlement.GetAmountByID(covID) + this._bscWithAddonsAndTax.GetAmountByID(covID) + this._pmtFeesWithAddonsAndTax.GetAmountByID(covID) - this._rtManualAdj.GetDeductAdjusted(covID);
        this._acvtSettlement.Set(covID, SysMath.AtLeastZero(acvtSettlement));
        // Same shape, but it starts from _acvWithAddons, has no salvage or separate BSC term, and
        // rounds before flooring at zero.
        double acvtNoSalv = SysMath.Round(this._acvWithAddons.GetAmountByID(covID) + this._pmtFeesWithAddonsAndTax.GetAmountByID(covID) - this._rtManualAdj.GetDeductAdjusted(covID), 2);
        this._acvtNoSalv.Set(covID, SysMath.AtLeastZero(acvtNoSalv));
        // The ACV and RC net claims share a base: the factored total minus replacement services
        // plus the part owed by the insured. ACV then subtracts the ACV-side coinsurance,
        // deductible, over-limits, sr and advance-payment adjustments. RC subtracts its RC-side
        // counterparts and has no coinsurance term.
        this._netClaimACV.Set(covID, SysMath.Round(this._factoredTotal.GetAmountByID(covID) - this._rcvReplServ.GetAmountByID(covID) + this._rcvReplServOwedByInsured.GetAmountByID(covID) - this._coinsACVAdj.GetAmountByID(covID) - this._deductAdjACV.GetAmountByID(covID) - this._amtOverLimitsACVAdj.GetAmountByID(covID) - this._srAdjACV.GetAmountByID(covID) - this._advancePmtsAdjACV.GetAmountByID(covID), 2));
        this._netClaimRC.Set(covID, SysMath.Round(this._factoredTotal.GetAmountByID(covID) - this._rcvReplServ.GetAmountByID(covID) + this._rcvReplServOwedByInsured.GetAmountByID(covID) - this._deductAdjRC.GetAmountByID(covID) - this._amtOverLimitsRCAdj.GetAmountByID(covID) - this._srAdjRC.GetAmountByID(covID) - this._advancePmtsAdjRC.GetAmountByID(covID), 2));
        this._netClaimWithRecoverable.Set(covID, SysMath.Round(this._netClaimRC.GetAmountByID(covID) + this._rtManualAdj.GetRecDeprecWithAddons(covID) - this._coinsRCAdj.GetAmountByID(covID) - this._deductResidual.GetAmountByID(covID) - this._amtOverLimitsResAdj.GetAmountByID(covID) - this._srResidual.GetAmountByID(covID) - this._advancePmtsResidualAdj.GetAmountByID(covID), 2));
        // Built from a different base, minus the factor deduction and the raw coinsurance RC,
        // deductible, over-limits RC, salvage and advance payments. It is rounded, then floored at
        // zero.
        this._netClaimRCSOL.Set(covID, SysMath.AtLeastZero(SysMath.Round(this._acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID) - this._factorDeduction.GetAmountByID(covID) - this._rcvReplServ.GetAmountByID(covID) + this._rcvReplServOwedByInsured.GetAmountByID(covID) - this._coinsRC.GetAmountByID(covID) - this._rtManualAdj.GetDeductAdjusted(covID) - this._rtManualAdj.GetAmtOverLimitsRC(covID) - this._salvageInsured.GetAmountByID(covID) - this._advancePmts.GetAmountByID(covID), 2)));
        // ACV coverages take PWI availability from the ACV-side PWI adjustments and add it to the
        // ACV net claim. Every other apply-to value uses the RC-side adjustments and adds the
        // result to the net claim with recoverable. Only that branch fills the two factored
        // net-claim totals.
        if (this.GetCoverageApplyTo(covID) == CovApplyTo.ACV)
        {
          this._actualPWIAvailable.Set(covID, SysMath.AtLeastZero(SysMath.Round(this._rcvWithAddonsPWI.GetAmountByID(covID) - this._coinsACVAdjPWI.GetAmountByID(covID) - this._deductResidualACVPWIAdj.GetAmountByID(covID) - this._amtOverLimitsResACVPWIAdj.GetAmountByID(covID) - this._srResidualACVPWIAdj.GetAmountByID(covID) - this._advancePmtsResidualACVPWIAdj.GetAmountByID(covID), 2)));
          this._netClaimWithRecoverableAndPWI.Set(covID, SysMath.Round(this._netClaimACV.GetAmountByID(covID) + this._actualPWIAvailable.GetAmountByID(covID), 2));
        }
        else
        {
          this._actualPWIAvailable.Set(covID, SysMath.AtLeastZero(SysMath.Round(this._rcvWithAddonsPWI.GetAmountByID(covID) - this._coinsRCAdjPWI.GetAmountByID(covID) - this._deductResidualRCPWIAdj.GetAmountByID(covID) - this._amtOverLimitsResRCPWIAdj.GetAmountByID(covID) - this._srResidualRCPWIAdj.GetAmountByID(covID) - this._advancePmtsResidualRCPWIAdj.GetAmountByID(covID), 2)));
          this._netClaimWithRecoverableAndPWI.Set(covID, SysMath.Round(this._netClaimWithRecoverable.GetAmountByID(covID) + this._actualPWIAvailable.GetAmountByID(covID), 2));
          // The adjusted deductible is floored at zero before it is subtracted, so a negative
          // deductible cannot raise the total. Neither factored total is rounded.
          this._netClaimWithFactored.Set(covID, this._acvWithFactoredInsurancePortion.GetAmountByID(covID) - SysMath.AtLeastZero(this.GetDeductAdjustedByCov(covID)) - this._coinsACVAdj.GetAmountByID(covID) - this._amtOverLimitsACVAdj.GetAmountByID(covID) - this._srAdjACV.GetAmountByID(covID) - this._advancePmtsAdjACV.GetAmountByID(covID));
          // Adds recoverable depreciation and removes the same residual adjustments as
          // _netClaimWithRecoverable, applied to the factored base.
          this._netClaimWithFactoredAndRecoverableDepreciation.Set(covID, this._netClaimWithFactored.GetAmountByID(covID) + this.GetRecoverableDeprecWithAddonsByCov(covID) - this._coinsRCAdj.GetAmountByID(covID) - this._deductResidual.GetAmountByID(covID) - this._amtOverLimitsResAdj.GetAmountByID(covID) - this._srResidual.GetAmountByID(covID) - this._advancePmtsResidualAdj.GetAmountByID(covID));
        }
      }
    }

    /// <summary>
    /// Chooses the ACV or non-ACV path for each coverage. A coverage that GetByID does not find is
    /// treated as BOTH.
    /// </summary>
    private void CalculateSolveLioTotalsThatRelyOnApplyTo()
    {
      int lastIndex = this._covs.Count - 1;
      for (int index = 0; index <= lastIndex; ++index)
      {
        int covID = this._covs.Keys[index];
        CovApplyTo applyTo = CovApplyTo.BOTH;
        ICoverageDoc coverage = this._projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID);
        if (coverage != null)
        {
          applyTo = this._projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetApplyTo(coverage);
        }
        // For BOTH, both paths run, and the one paying more is left in the shared fields, because
        // each run overwrites every total it sets. The ACV run goes first to capture its floored
        // factored payment, then the RC run, whose results stay unless the ACV figure is larger.
        // For example, ACV 1200 against RC 1000 reruns ACV, while a tie keeps RC.
        if (applyTo == CovApplyTo.BOTH)
        {
          this.CalculateSolveLioTotalsThatRelyOnApplyTo(covID, true);
          double acvPayment = this._factoredNacvpNoPwiWithAddons.GetAmountByID(covID);
          this.CalculateSolveLioTotalsThatRelyOnApplyTo(covID, false);
          // The RC-side figure compared is the Canadian variant when _isCanada is set.
          double rcvPayment = this._isCanada ? this._taociiPWICanadian.GetAmountByID(covID) : this._taociiPWI.GetAmountByID(covID);
          if (SysMath.CompareDoubles(acvPayment, rcvPayment) > 0)
            this.CalculateSolveLioTotalsThatRelyOnApplyTo(covID, true);
        }
        else
          this.CalculateSolveLioTotalsThatRelyOnApplyTo(covID, applyTo == CovApplyTo.ACV);
      }
    }

    /// <summary>
    /// Computes one coverage's totals for the given path, running a plain chain and a factored
    /// chain side by side. It then computes the additional amount above the ACV payment and the
    /// combined totals. Both chains start from the no-PWI ACV base minus the adjusted deductible
    /// and insured salvage.
    /// </summary>
    private void CalculateSolveLioTotalsThatRelyOnApplyTo(int covID, bool isApplyToACV)
    {
      double acvTotal = SysMath.Round(this._acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covID), 2) - this._rtManualAdj.GetDeductAdjusted(covID) - this._salvageInsured.GetAmountByID(covID);
      double factoredAcvTotal = SysMath.Round(this._factoredAcvNoPwiWithAddonsNoDedNoSr.GetAmountByID(covID), 2) - this._rtManualAdj.GetDeductAdjusted(covID) - this._salvageInsured.GetAmountByID(covID);
      // The ACV path removes coinsurance ACV and the ACV over-limits amount. The RC path removes
      // only the RC over-limits amount; coinsurance RC is taken later inside addonsAndCharges.
      double totalSoFar = isApplyToACV ? SysMath.Round(acvTotal - this._coinsACV.GetAmountByID(covID) - this._rtManualAdj.GetAmtOverLimitsACV(covID), 2) : SysMath.Round(acvTotal - this._amtOverLimitsRC.GetAmountByID(covID), 2);
      double factoredTotalSoFar = isApplyToACV ? SysMath.Round(factoredAcvTotal - this._coinsACV.GetAmountByID(covID) - this._factoredAmtOverLimitsAcv.GetAmountByID(covID), 2) : SysMath.Round(factoredAcvTotal - this._factoredAmtOverLimitsRc.GetAmountByID(covID), 2);
      double acvtTotal = this.CalculateSfAcvTotal(covID, totalSoFar, false);
      double factoredAcvtTotal = this.CalculateSfAcvTotal(covID, factoredTotalSoFar, false);
      // This call skips advance payments, and its result sets the ACV payment and the shortfall
      // carried into addlTotal. With _useNew28Calc, each of these three calls overwrites
      // _rcvReplServOwedByInsuredSF, so the value left stored comes from factoredTotalSoFar.
      double factoredAcvtNoAdvancePmts = this.CalculateSfAcvTotal(covID, factoredTotalSoFar, true);
      this._acvtNoPWIWithAddons.Set(covID, acvtTotal);
      this._factoredAcvtNoPwiWithAddons.Set(covID, factoredAcvtTotal);
      this._nacvpNoPWIWithAddons.Set(covID, SysMath.AtLeastZero(acvtTotal));
      this._factoredNacvpNoPwiWithAddons.Set(covID, SysMath.AtLeastZero(factoredAcvtTotal));
      this._addlAmt.Set(covID, SysMath.Round(this._rtManualAdj.GetRecDeprecWithAddons(covID) + this._subtotalPWI.GetAmountByID(covID) + this.GetAdditionalChargesByCov(covID), 2));
      double addlTotal;
      double addlTotalCanadian;
      // On the ACV path, or when the additional amount is zero or less, every additional-amount
      // field is zeroed. CalculateEBRCBRecDepreciationByCov is then not called for this coverage.
      if (isApplyToACV || SysMath.CompareDoubles(this._addlAmt.GetAmountByID(covID), 0.0) != 1)
      {
        this._addlAmt.Set(covID, 0.0);
        this._addlAmtSubtotalNoPWIWithAddons.Set(covID, 0.0);
        this._addlAmtSubtotalNoPWIWithAddonsCanadian.Set(covID, 0.0);
        this._tmaaaiiPWIWithAddons.Set(covID, 0.0);
        addlTotal = 0.0;
        this._tmaaaiiPWIWithAddonsCanadian.Set(covID, 0.0);
        addlTotalCanadian = 0.0;
      }
      else
      {
        double recDeprec = this._recoverableDeprec.GetAmountByID(covID);
        // A negative factored ACVT total is a shortfall that reduces the additional amount. For
        // example, recoverable depreciation of 1000 with a factored ACVT of −150 gives a subtotal
        // of 850; a positive ACVT adds nothing.
        double factoredShortfall = SysMath.CompareDoubles(factoredAcvtTotal, 0.0) < 0 ? factoredAcvtTotal : 0.0;
        double shortfallNoAdvancePmts = SysMath.CompareDoubles(factoredAcvtNoAdvancePmts, 0.0) < 0 ? factoredAcvtNoAdvancePmts : 0.0;
        this._addlAmtSubtotalNoPWIWithAddons.Set(covID, SysMath.Round(recDeprec + factoredShortfall, 2));
        // The stored subtotal uses the shortfall that includes advance payments. This local one
        // uses the shortfall without them and feeds addlTotal.
        double addlSubtotal = SysMath.Round(recDeprec + shortfallNoAdvancePmts, 2);
        // Canadian recoverable depreciation is total minus non-recoverable depreciation, both with
        // addons on tax taxes; only the total is rounded first.
        double recDeprecCanadian = SysMath.Round(this._totalDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID), 2) - this._nonRecDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID);
        this._addlAmtSubtotalNoPWIWithAddonsCanadian.Set(covID, SysMath.Round(recDeprecCanadian + factoredShortfall, 2));
        double addlSubtotalCanadian = SysMath.Round(recDeprecCanadian + shortfallNoAdvancePmts, 2);
        // Shared by the US and Canadian sums: the addon recoverable and PWI amounts and the
        // additional charges, less coinsurance RC and the factored over-limits RC difference.
        double addonsAndCharges = (SysMath.Round(this._addons1RecoverableAmount.GetAmountByID(covID), 2) + this._addons2RecoverableAmount.GetAmountByID(covID) + SysMath.Round(this._addons1PWIAmount.GetAmountByID(covID), 2) + SysMath.Round(this._addons2PWIAmount.GetAmountByID(covID), 2) + this.GetAdditionalChargesByCov(covID) + this.GetAddons1AdditionalChargesAmountByCov(covID) + this.GetAddons2AdditionalChargesAmountByCov(covID)) - this._coinsRC.GetAmountByID(covID) - this._factoredAmtOverLimitsRcDiff.GetAmountByID(covID);
        // US side: sales tax on addons' recoverable depreciation, RCV PWI and sales tax on addons
        // on PWI. The Canadian sum below uses the filtered sales tax on recoverable depreciation,
        // the PWI subtotal and its sales tax instead.
        double pwiAndTaxes = SysMath.Round(this._salesTaxAddonsRecDeprAmount.GetTotalByLeftID(covID), 2) + SysMath.Round(this._rcvPWI.GetAmountByID(covID), 2) + SysMath.Round(this._salesTaxOnAddonsOnPWIAmount.GetTotalByLeftID(covID), 2) + addonsAndCharges;
        this._tmaaaiiPWIWithAddons.Set(covID, SysMath.AtLeastZero(SysMath.Round(this._addlAmtSubtotalNoPWIWithAddons.GetAmountByID(covID) + pwiAndTaxes, 2)));
        // Both additional totals are floored at zero after rounding.
        addlTotal = SysMath.AtLeastZero(SysMath.Round(addlSubtotal + pwiAndTaxes, 2));
        double pwiAndTaxesCanadian = this.GetSalesTaxOnRecDeprAmountByCovByFilter(covID, "TN") + SysMath.Round(this._subtotalPWI.GetAmountByID(covID), 2) + this.GetSalesTaxPWIAmountByCov(covID) + addonsAndCharges;
        this._tmaaaiiPWIWithAddonsCanadian.Set(covID, SysMath.AtLeastZero(SysMath.Round(this._addlAmtSubtotalNoPWIWithAddonsCanadian.GetAmountByID(covID) + pwiAndTaxesCanadian, 2)));
        addlTotalCanadian = SysMath.AtLeastZero(SysMath.Round(addlSubtotalCanadian + pwiAndTaxesCanadian, 2));
        // Must run after the tmaaaii fields above are set, because its flagged branch caps by
        // them.
        this.CalculateEBRCBRecDepreciationByCov(covID);
      }
      // Runs on both paths and reads the subtotal fields just written, which are zero on the
      // zeroing branch.
      this.CalculateSolveLioSummaryRecDepr(covID);
      // acvPayment excludes advance payments and is floored at zero; e.g. a factored no-advance
      // total of −200 with addlTotal 900 gives 900. The Neg fields keep the rounded sum before the
      // final AtLeastZero.
      double acvPayment = SysMath.AtLeastZero(factoredAcvtNoAdvancePmts);
      double taociiTotal = SysMath.Round(acvPayment + addlTotal, 2);
      this._taociiPWINeg.Set(covID, taociiTotal);
      this._taociiPWI.Set(covID, SysMath.AtLeastZero(taociiTotal));
      double taociiTotalCanadian = SysMath.Round(acvPayment + addlTotalCanadian, 2);
      this._taociiPWINegCanadian.Set(covID, taociiTotalCanadian);
      this._taociiPWICanadian.Set(covID, SysMath.AtLeastZero(taociiTotalCanadian));
    }

    /// <summary>
    /// Subtracts replacement services from the running total, adds back the part owed by the
    /// insured, and subtracts advance payments unless told to ignore them. For example, 5000 − 800
    /// + 0 − 1000 gives 3200, or 4200 when advance payments are ignored.
    /// </summary>
    private double CalculateSfAcvTotal(int covID, double totalSoFar, bool ignoreAdvancePayments)
    {
      double rcvReplServ = this._rcvReplServ.GetAmountByID(covID);
      double refRcvReplServOwedByInsured = 0.0;
      // The owed-by-insured amount is zero unless _useNew28Calc is set. Otherwise
      // GetAdjustedAmount derives it from replacement services and the running total floored at
      // zero, and the result is rounded and stored.
      if (this._useNew28Calc)
      {
        this.GetAdjustedAmount(rcvReplServ, SysMath.AtLeastZero(totalSoFar), out refRcvReplServOwedByInsured);
        refRcvReplServOwedByInsured = SysMath.Round(refRcvReplServOwedByInsured, 2);
        this._rcvReplServOwedByInsuredSF.Set(covID, refRcvReplServOwedByInsured);
      }
      double val = totalSoFar - rcvReplServ + refRcvReplServOwedByInsured;
      if (!ignoreAdvancePayments)
        val -= this._advancePmts.GetAmountByID(covID);
      return SysMath.Round(val, 2);
    }

    /// <summary>
    /// Stores one coverage's ebrcb recoverable depreciation, floored at zero and rounded. The
    /// Canadian and US versions differ in the subtotal, the sales-tax filter and the tmaaaii cap
    /// they read.
    /// </summary>
    private void CalculateEBRCBRecDepreciationByCov(int covID)
    {
      ICoverageDoc coverage = this._projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID);
      if (coverage != null && this._projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetApplyTo(coverage) == CovApplyTo.ACV)
        this._ebrcbRecDepr.Set(covID, 0.0);
      double Value;
      if (this._isCanada)
      {
        double recDeprTotal = SysMath.Round(this.GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(covID), 2) + SysMath.Round(this.GetAddons1RecoverableAmountByCov(covID) + this.GetAddons2RecoverableAmountByCov(covID), 2) + SysMath.Round(this.GetSalesTaxOnRecDeprAmountByCovByFilter(covID, "TN"), 2);
        // With the DefectFlags.Defect27_2ResetReprice switch on, the value is capped at the
        // tmaaaii total, e.g. 900 against 700 gives 700. Otherwise coinsurance and the over-limits
        // RC difference are subtracted and no cap applies.
        if (this._projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice))
        {
          Value = System.Math.Min(recDeprTotal, this._tmaaaiiPWIWithAddonsCanadian.GetAmountByID(covID));
        }
        else
        {
          double coinsurance = SysMath.Round(this.GetCoinsuranceByCov(covID), 2);
          Value = recDeprTotal - coinsurance - SysMath.Round(this.GetAmountOverLimitsRCDifferenceByCov(covID), 2);
        }
      }
      else
      {
        double recDeprTotal = SysMath.Round(this.GetAddlAmtSubtotalNoPWIWithAddonsByCov(covID), 2) + SysMath.Round(this.GetAddons1RecoverableAmountByCov(covID) + this.GetAddons2RecoverableAmountByCov(covID), 2) + SysMath.Round(this.GetSalesTaxAddonsRecDeprAmountByCovByFilter(covID, "T"), 2);
        if (this._projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice))
        {
          Value = System.Math.Min(recDeprTotal, this._tmaaaiiPWIWithAddons.GetAmountByID(covID));
        }
        else
        {
          double coinsurance = SysMath.Round(this.GetCoinsuranceByCov(covID), 2);
          Value = recDeprTotal - coinsurance - SysMath.Round(this.GetAmountOverLimitsRCDifferenceByCov(covID), 2);
        }
      }
      // A CompareDoubles result of −1 marks a negative value, which is stored as 0.
      this._ebrcbRecDepr.Set(covID, SysMath.CompareDoubles(Value, 0.0) == -1 ? 0.0 : SysMath.Round(Value, 2));
    }

    /// <summary>
    /// Sums the rounded subtotal, the rounded addon recoverable amounts and the rounded sales tax,
    /// choosing Canadian or US sources. The sum itself is not rounded again.
    /// </summary>
    private void CalculateSolveLioSummaryRecDepr(int covID)
    {
      double addlSubtotal;
      double salesTax;
      if (this._isCanada)
      {
        addlSubtotal = SysMath.Round(this.GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(covID), 2);
        salesTax = SysMath.Round(this.GetSalesTaxOnRecDeprAmountByCov(covID), 2);
      }
      else
      {
        addlSubtotal = SysMath.Round(this.GetAddlAmtSubtotalNoPWIWithAddonsByCov(covID), 2);
        salesTax = SysMath.Round(this.GetSalesTaxAddonsRecDeprAmountByCov(covID), 2);
      }
      double addonsRecoverable = SysMath.Round(this.GetAddons1RecoverableAmountByCov(covID) + this.GetAddons2RecoverableAmountByCov(covID), 2);
      this._sfSummaryRecDeprec.Set(covID, addlSubtotal + addonsRecoverable + salesTax);
    }

    /// <summary>
    /// For each coverage, sums contractor costs and a net contractor payment. One argument object
    /// is reused across coverages and price types, and ClearThenAdd narrows it to the current
    /// coverage before each set of sums.
    /// </summary>
    private void CalculateContractorCosts(IProjectDoc projDoc)
    {
      ActBDCalcSumValues argsByClaimType = new ActBDCalcSumValues()
      {
        vType = ValueType.RCV,
        CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
      };
      int lastIndex = this._covs.Count - 1;
      for (int index1 = 0; index1 <= lastIndex; ++index1)
      {
        int covID = this._covs.Keys[index1];
        argsByClaimType.CoveragesAndSublimits.ClearThenAdd(covID, (ISet<int>) null);
        double contractorCosts = 0.0;
        // Three RCV CalculateSum calls cover the LabWithSoftCosts, MatContSupply and Equipment
        // price types, with BSC between them and the contractor-supplied material taxes after
        // them.
        argsByClaimType.epType = ExtPriceType.LabWithSoftCosts;
        contractorCosts += Subtotals.CalculateSum(argsByClaimType);
        contractorCosts += this._bsc.GetAmountByID(covID);
        argsByClaimType.epType = ExtPriceType.MatContSupply;
        contractorCosts += Subtotals.CalculateSum(argsByClaimType);
        argsByClaimType.epType = ExtPriceType.Equipment;
        contractorCosts += Subtotals.CalculateSum(argsByClaimType);
        contractorCosts += this._salesTaxCSDivMatAmount.GetTotalByLeftID(covID);
        contractorCosts += this._salesTaxCSDivMatOnAddonsAmount.GetTotalByLeftID(covID);
        contractorCosts += this._salesTaxNCSDivMatOnAddonsAmount.GetTotalByLeftID(covID);
        // Tax indexes map to projDoc's sales tax list by position. ElementAtOrDefault gives null
        // past the end, so out-of-range indexes and material-only taxes add nothing. Each
        // remaining tax adds its amount and removes its non-contractor-supplied part, each rounded
        // first when the Defect50982 switch is on.
        for (int index2 = 0; index2 < this._numTaxes; ++index2)
        {
          ISalesTaxDoc salesTaxDoc = ((IEnumerable<ISalesTaxDoc>) projDoc.Prm.SalesTaxes.Items).ElementAtOrDefault<ISalesTaxDoc>(index2);
          if (salesTaxDoc != null && !salesTaxDoc.IsMaterialOnlyTax())
          {
            if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982))
            {
              contractorCosts += SysMath.Round(this._salesTaxAmount.GetAmountByID(covID, index2), 2);
              contractorCosts -= SysMath.Round(this._salesTaxNonContSuppliedAmount.GetAmountByID(covID, index2), 2);
            }
            else
            {
              contractorCosts += this._salesTaxAmount.GetAmountByID(covID, index2);
              contractorCosts -= this._salesTaxNonContSuppliedAmount.GetAmountByID(covID, index2);
            }
          }
        }
        contractorCosts += this._addons1WithPermitAndFeesAmount.GetAmountByID(covID);
        contractorCosts += this._addons2WithPermitAndFeesAmount.GetAmountByID(covID);
        contractorCosts += this._pmtFees.GetAmountByID(covID);
        this._totalContractorCosts.Set(covID, SysMath.Round(contractorCosts, 2));
        double deductible = 0.0;
        // Only the first coverage in _covs order has the adjusted deductible subtracted. The
        // others use zero, so the deductible is taken once across coverages.
        if (index1 == 0)
        {
          deductible = this._rtManualAdj.GetDeductAdjusted(covID);
        }
        double netPayment = this._totalContractorCosts.GetAmountByID(covID) - deductible - this._nonRecoverableDeprec.GetAmountByID(covID);
        this._netContractorPayment.Set(covID, SysMath.Round(netPayment, 2));
      }
      // Without the Defect52442 switch, the per-coverage values stand as computed. With it,
      // CalculateTotalContractorAmounts supplies two figures that are passed to AdjustTotal on the
      // two collections.
      if (!projDoc.UseFixedCodeForDefect(DefectFlags.Defect52442))
        return;
      double ratioDenominator;
      double ratioNumerator;
      this.CalculateTotalContractorAmounts(this.Subtotals, projDoc, out ratioDenominator, out ratioNumerator);
      this._totalContractorCosts.AdjustTotal(ratioDenominator);
      this._netContractorPayment.AdjustTotal(ratioNumerator);
    }
  }
}
