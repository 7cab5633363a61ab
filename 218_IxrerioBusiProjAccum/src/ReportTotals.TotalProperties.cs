using Core.Sys;
using System.Collections.Generic;
using System;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Accumulated application estimate totals. This summarizes the summed line totals.
    /// </summary>
    public partial class ReportTotals
    {
        /// <summary> Get RCV With Addon Fees (No BSC) Amt Without PWI</summary>
        public double RCVWithAddonsNoBscNoPwiTotal { get { return RCVWithAddonsNoBSCTotal - RCVWithAddonsNoBscPwiTotal; } }
        /// <summary>Get RCV With Addons excluding PWI total </summary>
        public double RCVWithAddonsNoPWITotal { get { return _rcvWithAddonsNoPWI.GetTotal(); } }
        /// <summary>The RCV total with addons and price list fees not including PWI</summary>
        public double RCVWithAddonsAndPriceListFeesNoPwiTotal { get { return _rcvWithAddonsAndPlFeesNoPWI.GetTotal(); } }
        /// <summary>Get RCV With Addons PWI total </summary>
        public double RCVWithAddonsPWITotal { get { return _rcvWithAddonsPWI.GetTotal(); } }
        /// <summary>Get PermitAndFees Amt total </summary>
        public double PermitAndFeesTotal { get { return _pmtFees.GetTotal(); } }
        /// <summary>Gets the Permit and Fees with Addons and Sales Taxes </summary>
        public double PermitAndFeesWithAddonsAndTaxesTotal { get { return _pmtFeesWithAddonsAndTax.GetTotal(); } }
        /// <summary>Get PriceListFees Amt total </summary>
        public double PriceListFeesTotal { get { return _plFees.GetTotal(); } }
        /// <summary>Gets the Price List Fees with Addons and Sales Taxes </summary>
        public double PriceListFeesWithTaxAndAddonsTotal { get { return _plFeesWithTaxAndAddons.GetTotal(); } }
        /// <summary>
        /// Get AdditionalCharges, the difference between permit and fees Fees and price list Fees
        /// </summary>
        public double AdditionalChargesTotal
        {
            // Computed on every read from the two fee totals; no value is cached.
            get
            {
                // Each operand is rounded to cents before subtracting, and the difference is
                // rounded again. Subtracting unrounded doubles can leave tiny binary residues:
                // 8000.004 - 101.001 gives 7899.003 rather than 7899.00. Rounding first makes the
                // result match the difference of the two totals as shown on the report. The outer
                // round removes any residue the subtraction itself creates.
                return SysMath.Round(SysMath.Round(PermitAndFeesTotal, 2) - SysMath.Round(PriceListFeesTotal, 2), 2);
                //more accurate, otherwise could lead it to be say $7899.00000000012 instead of $7899.00
            }
        }
        /// <summary>
        /// Get AdditionalCharges, the difference between permit and fees Fees and price list Fees with addons and taxes
        /// </summary>
        public double AdditionalChargesWithTaxAndAddonsTotal
        {
            // Computed on every read from the taxed-and-add-on fee totals; no value is cached.
            get
            {
                // Same two-stage rounding as the untaxed figure. Both the permit-and-fees total
                // and the price list fees total are cut to two decimals before subtracting, so the
                // printed difference agrees with the printed operands. For example, 120.005 and
                // 20.004 round to 120.01 and 20.00, giving 100.01. The result can be negative when
                // price list fees exceed permit and fees; nothing here clamps it.
                return SysMath.Round(SysMath.Round(PermitAndFeesWithAddonsAndTaxesTotal, 2) - SysMath.Round(PriceListFeesWithTaxAndAddonsTotal, 2), 2);
                //more accurate, otherwise could lead it to be say $7899.00000000012 instead of $7899.00
            }
        }
        /// <summary> Get RCVWithPermitAndFees Amt total </summary>
        public double RCVWithPermitAndFeesTotal { get { return _rcvWithPermitAndFees.GetTotal(); } }
        /// <summary> Get RCVWithPermitAndFeesNoPwi Amt total </summary>
        public double RCVWithPermitAndFeesNoPwiTotal { get { return _rcvWithPermitAndFeesNoPwi.GetTotal(); } }
        /// <summary> Get HomeownerTotal Amt total </summary>
        public double HomeownerTotal { get { return _homeownerTotal.GetTotal(); } }
        /// <summary> Get ContractorTotal Amt total </summary>
        public double ContractorTotal { get { return _contractorTotal.GetTotal(); } }
        /// <summary> Get RecDeprecNoTaxes Amt total </summary>
        public double RecDeprecNoTaxesTotal { get { return _recDeprecNoTaxes.GetTotal(); } }
        /// <summary> Get NonRecDeprecNoTaxesAmt total </summary>
        public double NonRecDeprecNoTaxesTotal { get { return _nonRecDeprecNoTaxes.GetTotal(); } }
        /// <summary> Get TotalDeprecNoTaxes Amt total </summary>
        public double TotalDeprecNoTaxesTotal { get { return _totalDeprecNoTaxes.GetTotal(); } }
        /// <summary> Get RecDeprecWithAddonsOnTaxTaxes Amt total </summary>
        public double RecDeprecWithAddonsOnTaxTaxesTotal { get { return _recDeprecWithAddonsOnTaxTaxes.GetTotal(); } }
        /// <summary> Get NonRecDeprecWithAddonsOnTaxTaxes Amt total </summary>
        public double NonRecDeprecWithAddonsOnTaxTaxesTotal { get { return _nonRecDeprecWithAddonsOnTaxTaxes.GetTotal(); } }
        /// <summary> Get TotalDeprecWithAddonsOnTaxTaxes Amt total </summary>
        public double TotalDeprecWithAddonsOnTaxTaxesTotal { get { return _totalDeprecWithAddonsOnTaxTaxes.GetTotal(); } }
        /// <summary> Get RecovererableDepr Amt total </summary>
        public double RecovererableDeprecTotal { get { return _recoverableDeprec.GetTotal(); } }
        /// <summary> Get NonRecovererableDepr Amt total </summary>
        public double NonRecovererableDeprecTotal { get { return _nonRecoverableDeprec.GetTotal(); } }
        /// <summary> Get TotalDepr Amt total </summary>
        public double TotalDeprecTotal { get { return _totalDeprec.GetTotal(); } }
        /// <summary> Get RecovererableDeprWithAddons Amt total </summary>
        public double RecovererableDeprecWithAddonsTotal { get { return _rtManualAdj.GetRecDeprecWithAddons(-1); } }
        /// <summary> Get NonRecovererableDeprWithAddons Amt total </summary>
        public double NonRecovererableDeprecWithAddonsTotal { get { return _rtManualAdj.GetNonRecDeprecWithAddons(-1); } }
        /// <summary> Get RemovalDeprWithAddons Amt total </summary>
        public double RemovalDeprecWithAddonsTotal { get { return _removalDeprecWithAddons.GetTotal(); } }
        /// <summary> Get TotalDeprWithAddons Amt total </summary>
        public double TotalDeprecWithAddonsTotal { get { return _totalDeprecWithAddons.GetTotal(); } }
        /// <summary> Get ActualRecDeprecWithAddons Amt total </summary>
        public double ActualRecDeprecWithAddonsTotal { get { return _actualRecDeprecWithAddons.GetTotal(); } }
        /// <summary> Get EBRCBDepreciation Amt </summary>
        public double GetEBRCBDepreciation()
        {
            // Sums per coverage over the report's coverage list instead of reading an accumulator
            // total. Each coverage's figure is computed on demand by GetEBRCBDepreciationByCov.
            double total = 0;
            // The loop relies on _covs.Keys being indexable in key order, which holds for a
            // sorted-list style collection. Every coverage in _covs is visited once.
            for (int i = 0; i < _covs.Count; i++)
            {
                total += GetEBRCBDepreciationByCov(_covs.Keys[i]);
            }

            // With no coverages the depreciation total is 0.
            return total;
        }
        /// <summary> Get EBRCBRecDepreciation Amt </summary>
        public double GetEBRCBRecDepreciation()
        {
            // Unlike the full depreciation figure, the recoverable part comes straight from its
            // accumulator. It is not recomputed per coverage.
            return _ebrcbRecDepr.GetTotal();
        }
        /// <summary> Get Addons1Base Amt total </summary>
        public double Addons1BaseTotal { get { return _addons1Base.GetTotal(); } }
        /// <summary> Get Addons1Amount Amt total </summary>
        public double Addons1AmountTotal { get { return _addons1Amount.GetTotal(); } }

        /// <summary> Get the unadjusted Addons1 Base total </summary>
        public double Addons1BSCBaseTotal { get { return _addons1BSCBase.GetTotal(); } }

        /// <summary> Get the unadjusted Addons1 total </summary>
        public double Addons1BSCAmountTotal { get { return _addons1BSCAmount.GetTotal(); } }
        /// <summary> Get NoPWI Addons1 Amt total </summary>
        public double Addons1NoPWIAmountTotal { get { return _addons1NoPwiWithPlFeesAmount.GetTotal(); } }
        /// <summary> Get WithPermitAndFees Addons1 Base total only if PF is defined</summary>
        public double Addons1WithPermitAndFeesBaseTotal { get { return _addons1WithPermitAndFeesBase.GetTotal(); } }
        /// <summary> Get WithPermitAndFees Addons1 Amt total only if PF is defined</summary>
        public double Addons1WithPermitAndFeesAmountTotal { get { return _addons1WithPermitAndFeesAmount.GetTotal(); } }
        /// <summary> Get WithPermitAndFees NoPWI Addons1 Base total only if PF is defined</summary>
        public double Addons1WithPermitAndFeesNoPwiBaseTotal { get { return _addons1WithPermitAndFeesNoPwiBase.GetTotal(); } }
        /// <summary> Get WithPermitAndFeesNoPwi Addons1Amount total only if PF is defined</summary>
        public double Addons1WithPermitAndFeesNoPwiAmountTotal { get { return _addons1WithPermitAndFeesNoPwiAmount.GetTotal(); } }
        /// <summary> Get NoPWIPermitAndFeesNoBSCAmount Addons1Amount total</summary>
        public double Addons1NoPwiNoPermitAndFeesNoBscAmountTotal { get { return _addons1NoPwiNoPfNoBscAmount.GetTotal(); } }
        /// <summary> Get PwiOnlyNoPermitAndFeesNoBSCAmount Addons1Amount total</summary>
        public double Addons1PwiOnlyNoPermitAndFeesNoBscAmountTotal { get { return _addons1PwiOnlyNoPfNoBscAmount.GetTotal(); } }
        /// <summary> Get NoPermitAndFeesNoBSCAmount Addons1Amount total</summary>
        public double Addons1NoPermitAndFeesNoBscAmountTotal { get { return _addons1NoPfNoBscAmount.GetTotal(); } }
        /// <summary> Get WithDepreacite Addons1 Base total only if Depr is defined</summary>
        public double Addons1WithDeprecBaseTotal { get { return _addons1WithDeprecBase.GetTotal(); } }
        /// <summary> Get WithDepreacite Addons1 Amt total onlu if Depr is defined</summary>
        public double Addons1WithDeprecAmountTotal { get { return _addons1WithDeprecAmount.GetTotal(); } }
        /// <summary>Get WithDepreacite NoPWI Addons1 Base total only if Depr is defined </summary>
        public double Addons1NoPWIWithDeprecBaseTotal { get { return _addons1NoPWIWithDeprecBase.GetTotal(); } }
        /// <summary>Get WithDepreacite NoPWI Addons1 Amt total onlu if Depr is defined</summary>
        public double Addons1NoPWIWithDeprecAmountTotal { get { return _addons1NoPWIWithDeprecAmount.GetTotal(); } }
        /// <summary>Get Recoverable Addons1 Base total </summary>
        public double Addons1RecoverableBaseTotal { get { return _addons1RecoverableBase.GetTotal(); } }
        /// <summary>Get Recoverable Addons1 Amt total </summary>
        public double Addons1RecoverableAmountTotal { get { return _addons1RecoverableAmount.GetTotal(); } }
        /// <summary>Get NonRecoverable Addons1 Base total </summary>
        public double Addons1NonRecoverableBaseTotal { get { return _addons1NonRecoverableBase.GetTotal(); } }
        /// <summary>Get NonRecoverable Addons1 Amt total </summary>
        public double Addons1NonRecoverableAmountTotal { get { return _addons1NonRecoverableAmount.GetTotal(); } }
        /// <summary>Get WithNonRecoverable Addons1 Base total </summary>
        public double Addons1WithNonRecoverableDeprecBaseTotal { get { return _addons1WithNonRecoverableDeprecBase.GetTotal(); } }
        /// <summary>Get WithNonRecoverable Addons1 Amt total </summary>
        public double Addons1WithNonRecoverableDeprecAmountTotal { get { return _addons1WithNonRecoverableDeprecAmount.GetTotal(); } }
        /// <summary>Get WithNonRecoverable NoPWI Addons1 Base total </summary>
        public double Addons1NoPWIWithNonRecoverableDeprecBaseTotal { get { return _addons1NoPWIWithNonRecoverableDeprecBase.GetTotal(); } }
        /// <summary>Get WithNonRecoverable NoPWI Addons1 Amt total </summary>
        public double Addons1NoPWIWithNonRecoverableDeprecAmountTotal { get { return _addons1NoPWIWithNonRecoverableDeprecAmount.GetTotal(); } }
        /// <summary> Get PWI Addons1 Base total </summary>
        public double Addons1PWIBaseTotal { get { return _addons1PWIBase.GetTotal(); } }
        /// <summary> Get PWI Addons1 Amt total </summary>
        public double Addons1PWIAmountTotal { get { return _addons1PWIAmount.GetTotal(); } }
        /// <summary> Get OnDecprec Addons1 Base total </summary>
        public double Addons1OnDeprecBaseTotal { get { return _addons1OnDeprecBase.GetTotal(); } }
        /// <summary> Get OnDecprec Addons1 Amt total </summary>
        public double Addons1OnDeprecAmountTotal { get { return _addons1OnDeprecAmount.GetTotal(); } }
        /// <summary> Get PermitAndFees Addons1 Base total </summary>
        public double Addons1PermitAndFeesBaseTotal { get { return _addons1PermitAndFeesBase.GetTotal(); } }
        /// <summary> Get PermitAndFees Addons1 Amt total </summary>
        public double Addons1PermitAndFeesAmountTotal { get { return _addons1PermitAndFeesAmount.GetTotal(); } }
        /// <summary> Get Addons2Base Amt total </summary>
        public double Addons2BaseTotal { get { return _addons2Base.GetTotal(); } }
        /// <summary> Get Addons2Amount Amt total </summary>
        public double Addons2AmountTotal { get { return _addons2Amount.GetTotal(); } }
        /// <summary>Get the unadjusted addons 2 base total </summary>
        public double Addons2BSCBaseTotal { get { return _addons2BSCBase.GetTotal(); } }

        /// <summary> Get the unadjusted addons 2 amount total </summary>
        public double Addons2BSCAmountTotal { get { return _addons2BSCAmount.GetTotal(); } }
        /// <summary> Get NoPWI Addons2 Amt total </summary>
        public double Addons2NoPWIAmountTotal { get { return _addons2NoPwiWithPlFeesAmount.GetTotal(); } }
        /// <summary> Get WithPermitAndFees Addons2 Base total only if PF is defined</summary>
        public double Addons2WithPermitAndFeesBaseTotal { get { return _addons2WithPermitAndFeesBase.GetTotal(); } }
        /// <summary> Get WithPermitAndFees Addons2 Amount total only if PF is defined</summary>
        public double Addons2WithPermitAndFeesAmountTotal { get { return _addons2WithPermitAndFeesAmount.GetTotal(); } }
        /// <summary> Get WithPermitAndFees NoPwi Addons2 Base total only if PF is defined</summary>
        public double Addons2WithPermitAndFeesNoPwiBaseTotal { get { return _addons2WithPermitAndFeesNoPwiBase.GetTotal(); } }
        /// <summary> Get WithPermitAndFees NoPwi Addons2 Amount total only if PF is defined</summary>
        public double Addons2WithPermitAndFeesNoPwiAmountTotal { get { return _addons2WithPermitAndFeesNoPwiAmount.GetTotal(); } }
        /// <summary>Get NoPWIPermitAndFeesNoBSC Addons2 Amount total</summary>
        public double Addons2NoPwiNoPermitAndFeesNoBscAmountTotal { get { return _addons2NoPwiNoPfNoBscAmount.GetTotal(); } }
        /// <summary>Get PwiOnlyNoPermitAndFeesNoBSC Addons2 Amount total</summary>
        public double Addons2PwiOnlyNoPermitAndFeesNoBscAmountTotal { get { return _addons2PwiOnlyNoPfNoBscAmount.GetTotal(); } }
        /// <summary>Get NoPermitAndFeesNoBSC Addons2 Amount total</summary>
        public double Addons2NoPermitAndFeesNoBscAmountTotal { get { return _addons2NoPfNoBscAmount.GetTotal(); } }
        /// <summary> Get WithDepreacite Addons2 Base total only if Depr is defined</summary>
        public double Addons2WithDeprecBaseTotal { get { return _addons2WithDeprecBase.GetTotal(); } }
        /// <summary> Get WithDepreacite Addons2 Amt total only if Depr is defined</summary>
        public double Addons2WithDeprecAmountTotal { get { return _addons2WithDeprecAmount.GetTotal(); } }
        /// <summary> Get NoPWI WithDepreacite Addons2 Base total only if Depr is defined</summary>
        public double Addons2NoPWIWithDeprecBaseTotal { get { return _addons2NoPWIWithDeprecBase.GetTotal(); } }
        /// <summary> Get NoPWI WithDepreacite Addons2 Amt total onlu if Depr is defined</summary>
        public double Addons2NoPWIWithDeprecAmountTotal { get { return _addons2NoPWIWithDeprecAmount.GetTotal(); } }
        /// <summary>Get Recoverable Addons2 Base total </summary>
        public double Addons2RecoverableBaseTotal { get { return _addons2RecoverableBase.GetTotal(); } }
        /// <summary>Get Recoverable Addons2 Amt total </summary>
        public double Addons2RecoverableAmountTotal { get { return _addons2RecoverableAmount.GetTotal(); } }
        /// <summary>Get NonRecoverable Addons2 Base total </summary>
        public double Addons2NonRecoverableBaseTotal { get { return _addons2NonRecoverableBase.GetTotal(); } }
        /// <summary>Get NonRecoverable Addons2 Amt total </summary>
        public double Addons2NonRecoverableAmountTotal { get { return _addons2NonRecoverableAmount.GetTotal(); } }
        /// <summary>Get WithNonRecoverable Addons2 Base total </summary>
        public double Addons2WithNonRecoverableDeprecBaseTotal { get { return _addons2WithNonRecoverableDeprecBase.GetTotal(); } }
        /// <summary>Get WithNonRecoverable Addons2 Amt total </summary>
        public double Addons2WithNonRecoverableDeprecAmountTotal { get { return _addons2WithNonRecoverableDeprecAmount.GetTotal(); } }
        /// <summary>Get WithNonRecoverable NoPWI Addons2 Base total </summary>
        public double Addons2NoPWIWithNonRecoverableDeprecBaseTotal { get { return _addons2NoPWIWithNonRecoverableDeprecBase.GetTotal(); } }
        /// <summary>Get WithNonRecoverable NoPWI Addons2 Amt total </summary>
        public double Addons2NoPWIWithNonRecoverableDeprecAmountTotal { get { return _addons2NoPWIWithNonRecoverableDeprecAmount.GetTotal(); } }
        /// <summary> Get PWI Addons2 Base total </summary>
        public double Addons2PWIBaseTotal { get { return _addons2PWIBase.GetTotal(); } }
        /// <summary> Get PWI Addons2 Amt total </summary>
        public double Addons2PWIAmountTotal { get { return _addons2PWIAmount.GetTotal(); } }
        /// <summary> Get OnDecprec Addons2 Base total </summary>
        public double Addons2OnDeprecBaseTotal { get { return _addons2OnDeprecBase.GetTotal(); } }
        /// <summary> Get OnDecprec Addons2 Amt total </summary>
        public double Addons2OnDeprecAmountTotal { get { return _addons2OnDeprecAmount.GetTotal(); } }
        /// <summary> Get PermitAndFees Addons2 Base total </summary>
        public double Addons2PermitAndFeesBaseTotal { get { return _addons2PermitAndFeesBase.GetTotal(); } }
        /// <summary> Get PermitAndFees Addons2 Amt total </summary>
        public double Addons2PermitAndFeesAmountTotal { get { return _addons2PermitAndFeesAmount.GetTotal(); } }
        /// <summary> Get RCVWithPFAndAddons Amt total </summary>
        public double RCVWithPFAndAddonsTotal { get { return _rcvWithPFAndAddons.GetTotal(); } }
        /// <summary>
        /// Get RCVWithPFAndAddons Amt total which Total the Pwi subtotals if the offPwiOption is chosen
        /// </summary>
        public double RCVWithPFAndAddonsNoPwiTotal { get { return _rtManualAdj.GetRCVWithPFAndAddonsNoPwi(-1); } }
        /// <summary>Get ACVNonRecWithPFAndAddons Amt total </summary>
        public double ACVNonRecWithPFAndAddonsTotal { get { return _acvNRWithPFAndAddons.GetTotal(); } }
        /// <summary>Get ACVNonRecWithPFAndAddonsNoPwi Amt total </summary>
        public double ACVNonRecWithPFAndAddonsNoPwiTotal { get { return _acvNRWithPFAndAddonsNoPwi.GetTotal(); } }
        /// <summary>Get ACVWithPFAndAddons Amt total </summary>
        public double ACVWithPFAndAddonsTotal { get { return _acvWithPFAndAddons.GetTotal(); } }
        /// <summary>Get ACVWithPFAndAddonsNoPwi Amt total </summary>
        public double ACVWithPFAndAddonsNoPwiTotal { get { return _acvWithPFAndAddonsNoPwi.GetTotal(); } }
        /// <summary>Get ACVWithAddons Amt total </summary>
        public double ACVWithAddonsTotal { get { return _acvWithAddons.GetTotal(); } }
        /// <summary>Get ACV With Addons Amt not including BSC </summary>
        public double ACVWithAddonsNoBSCTotal { get { return _acvWithAddonsNoBSC.GetTotal(); } }
        /// <summary>Get ACV With Addons Amt not including BSC or PWI </summary>
        public double ACVWithAddonsNoBscNoPwiTotal { get { return _acvWithAddonsNoBscNoPwi.GetTotal(); } }
        /// <summary>Get ACVNoPWIWithAddons Amt total </summary>
        public double ACVNoPWIWithAddonsTotal { get { return _acvNoPWIWithAddons.GetTotal(); } }
        /// <summary>Get ACVNoTaxesNoAddons Amt total </summary>
        public double ACVNoTaxesNoAddonsTotal { get { return _acvNoTaxesNoAddons.GetTotal(); } }
        /// <summary>Get ACVNoTaxesNoAddonsNoPwi Amt total </summary>
        public double ACVNoTaxesNoAddonsNoPwiTotal { get { return _acvNoTaxesNoAddonsNoPwi.GetTotal(); } }
        /// <summary>
        /// Returns the factored/or unfactored totals for the bd (BreakdownByIdValVsTotalValue) object
        /// </summary>
        private double GetFactoredOrUnfactoredTotal([CanBeNull] BreakdownByIdDoubleVal bd, bool factored)
        {
            // A null breakdown yields 0 rather than throwing, so callers can ask for factored or
            // unfactored totals of an accumulator that was never populated.
            double result = 0.0;

            if (bd != null)
            {
                // The same coverage set drives both branches. The factored and unfactored totals
                // of one breakdown therefore split its coverages into two disjoint groups.
                SysDictionary<int> factoredCovs = _projAmts.FactoredCoverages;

                if (factored)
                {
                    // The factored total is left entirely to the breakdown. It sums only the IDs
                    // found in the factored coverage set.
                    result = bd.GetTotal(factoredCovs);
                }
                else
                {
                    // The unfactored total is built here by hand from the report's own coverage
                    // list. Amounts held by the breakdown under an ID that is not in _covs are
                    // never counted on this branch, even when that ID is unfactored.
                    int count = _covs.Count;

                    for (int i = 0; i < count; i++)
                    {
                        int c = _covs.Keys[i];
                        // Only coverages outside the factored set contribute. A coverage in both
                        // _covs and the factored set is counted by the factored branch instead, so
                        // the two results never share a coverage.
                        if (!factoredCovs.Contains(c))
                        {
                            // Per-coverage lookup, added once per key. Because _covs.Keys are
                            // distinct, no coverage is added twice.
                            result += bd.GetAmountByID(c);
                        }
                    }
                }
            }

            // Returns 0 when bd is null, when _covs is empty on the unfactored path, or when every
            // coverage is factored.
            return result;
        }

        /// <summary>Get ACVNoTaxesNoAddonsNoPwi Amt Factored total </summary>
        public double ACVNoTaxesNoAddonsNoPwiFactoredTotal { get { return GetFactoredOrUnfactoredTotal(_acvNoTaxesNoAddonsNoPwi, true); } }
        /// <summary>Get ACVNoTaxesNoAddonsNoPwi Amt Unfactored total </summary>
        public double ACVNoTaxesNoAddonsNoPwiUnfactoredTotal { get { return GetFactoredOrUnfactoredTotal(_acvNoTaxesNoAddonsNoPwi, false); } }
        /// <summary>Get ACVNoBSC Amt total </summary>
        public double ACVNoBSC { get { return _acvNoBSC.GetTotal(); } }
        /// <summary>Get ACVSubtotal Amt total </summary>
        public double ACVSubtotal { get { return _acvSubtotal.GetTotal(); } }
        /// <summary>Get ACVSubtotalNoPWI Amt total </summary>
        public double ACVSubtotalNoPWI { get { return _acvSubtotalNoPWI.GetTotal(); } }
        /// <summary>Get ACV Amt total </summary>
        public double ACVTotal { get { return _acv.GetTotal(); } }
        /// <summary>Get ACVNoPWI Amt total </summary>
        public double ACVNoPWITotal { get { return _acvNoPWI.GetTotal(); } }
        /// <summary>
        /// Returns the appropriate amount based off of the acv and or rc branches. 
        /// The applyTo option is then used to determine 
        /// whether 0 ACV, the ACV amount, 0 RC, or the REC amount needs to be returned.
        /// </summary>
        private double GetTotalAmountBasedOnApplyTo([NotNull] BreakdownByIdDoubleVal acvBD, [NotNull] BreakdownByIdDoubleVal rcBD)
        {
            // Unlike a plain GetTotal on either breakdown, this sums a per-coverage choice. Each
            // coverage's apply-to setting decides whether its ACV amount, its RC amount, or zero
            // counts. The result is therefore not ACV total plus RC total.
            double result = 0.0;
                        
            // The sum runs over the report's coverage list, not over the IDs stored in the
            // breakdowns. An amount recorded under a coverage absent from _covs is ignored.
            for (int i = 0; i < _covs.Count; i++)
                {
                    int c = _covs.Keys[i];
                    // The choice between the ACV and RC figures is made coverage by coverage.
                    // Coverages with different apply-to options can therefore mix ACV and RC
                    // amounts in a single total.
                    result += GetAmountBasedOnApplyToByCov(c, acvBD, rcBD);
                }
            
            // An empty coverage list gives 0.
            return result;
        }
        /// <summary>
        /// Returns the appropriate amount based off of the acv and or rc branches. 
        /// The applyTo option is then used to determine 
        /// whether 0 ACV, the ACV amount, 0 RC, or the REC amount needs to be returned.
        /// </summary>
        private double GetTotalAmountBasedOnApplyTo([NotNull] BreakdownByIdDoubleVal acvBD, [NotNull] BreakdownByIdDoubleVal manAcvBD, [NotNull] BreakdownByIdDoubleVal rcBD, [NotNull] BreakdownByIdDoubleVal manRcBD)
        {
            // Same per-coverage apply-to selection as the two-breakdown overload, with a
            // manual-adjustment breakdown paired with each of the ACV and RC branches. Callers
            // that have no RC manual adjustment pass a new, empty breakdown, so that branch adds
            // nothing.
            double result = 0.0;
            
            // Iterates the report's coverage list. Adjustment amounts stored under IDs outside
            // _covs do not reach the total.
            for (int i = 0; i < _covs.Count; i++)
                {
                    int c = _covs.Keys[i];
                    // All four breakdowns are handed over per coverage, and the combination is
                    // decided inside the per-coverage method.
                    result += GetAmountBasedOnApplyToByCov(c, acvBD, manAcvBD, rcBD, manRcBD);
                }

            // An empty coverage list gives 0.
            return result;
        }
        /// <summary>
        /// Get the Coinsurrance Penality Amt. proj doc level Totals
        /// </summary>
        public double CoinsuranceTotal { get { return GetTotalAmountBasedOnApplyTo(_coinsACV, _coinsRC); } }
        /// <summary>Get the CoinsuranceAdjusted Penality Amt. proj doc level Totals</summary>
        public double CoinsuranceAdjustedTotal { get { return GetTotalAmountBasedOnApplyTo(_coinsACVAdj, _coinsRCAdj); } }
        /// <summary>Get the CoinsuranceACVTotal Penality Amt. proj doc level Totals</summary>
        public double CoinsuranceACVTotal { get { return _coinsACV.GetTotal(); } }
        /// <summary>Get the CoinsuranceRCTotal Penality Amt. proj doc level Totals</summary>
        public double CoinsuranceRCTotal { get { return _coinsRC.GetTotal(); } }
        /// <summary>Get the CoinsurancePWITotal Penality Amt. proj doc level Totals</summary>
        public double CoinsurancePWITotal { get { return GetTotalAmountBasedOnApplyTo(_coinsACVPWI, _coinsRCPWI); } }
        /// <summary>Get the CoinsuranceACVAdjustedTotal Penality Amt. proj doc level Totals</summary>
        public double CoinsuranceACVAdjustedTotal { get { return _coinsACVAdj.GetTotal(); } }
        /// <summary>Get the CoinsuranceRCAdjustedTotal Penality Amt. proj doc level Totals</summary>
        public double CoinsuranceRCAdjustedTotal { get { return _coinsRCAdj.GetTotal(); } }
        /// <summary>Get the CoinsurancePWIAdjTotal Penality Amt. proj doc level Totals</summary>
        public double CoinsurancePWIAdjTotal { get { return GetTotalAmountBasedOnApplyTo(_coinsACVAdjPWI, _coinsRCAdjPWI); } }
        /// <summary>Get the Base AmountOverLimits ACV Amt. </summary>
        public double AmountOverLimitsACVTotal { get { return _rtManualAdj.GetAmtOverLimitsACV(-1); } }
        /// <summary>Get the Adjusted AmountOverLimits ACV Amt. </summary>
        public double AmountOverLimitsACVAdjTotal { get { return _amtOverLimitsACVAdj.GetTotal(); } }
        /// <summary>Get the AmountOverLimits Full Total </summary>
        public double AmountOverLimitsFullTotal { get { return GetTotalAmountBasedOnApplyTo(_amtOverLimitsACV, _rtManualAdj.AmtOverLimitsACV, _amtOverLimitsFullRC, _rtManualAdj.AmtOverLimitsRC); } }
        /// <summary>Get the AmountOverLimits Full RC Amt. </summary>
        public double AmountOverLimitsFullRCTotal { get { return _rtManualAdj.GetAmtOverLimitsRC(-1); } }
        /// <summary>Get the AmountOverLimits RC Amt. </summary>
        public double AmountOverLimitsRCTotal { get { return _amtOverLimitsRC.GetTotal(); } }
        /// <summary>Get the AmountOverLimits RC Adj Amt. </summary>
        public double AmountOverLimitsRCAdjTotal { get { return _amtOverLimitsRCAdj.GetTotal(); } }
        /// <summary>Get the Base AmountOverLimits Total </summary>
        public double AmountOverLimitsTotal { get { return GetTotalAmountBasedOnApplyTo(_amtOverLimitsACV, _rtManualAdj.AmtOverLimitsACV, _amtOverLimitsRC, new BreakdownByIdDoubleVal()); } }
        /// <summary> Get the Adjusted AmountOverLimits Total </summary>
        public double AmountOverLimitsAdjTotal { get { return GetTotalAmountBasedOnApplyTo(_amtOverLimitsACVAdj, _amtOverLimitsRCAdj); } }
        /// <summary>Get the Base AmountOverLimits Residual Total </summary>
        public double AmountOverLimitsResidualTotal { get { return _amtOverLimitsRes.GetTotal(); } }
        /// <summary>Get the Full AmountOverLimits Residual PWI Total </summary>
        public double AmountOverLimitsResidualPWITotal { get { return GetTotalAmountBasedOnApplyTo(_amtOverLimitsResACVPWI, _amtOverLimitsResRCPWI); } }
        /// <summary>Get the AmountOverLimits Residual Adjusted Total </summary>
        public double AmountOverLimitsResidualAdjTotal { get { return _amtOverLimitsResAdj.GetTotal(); } }
        /// <summary>Get the AmountOverLimits Residual Adjusted PWI Total </summary>
        public double AmountOverLimitsResidualPWIAdjTotal { get { return GetTotalAmountBasedOnApplyTo(_amtOverLimitsResACVPWIAdj, _amtOverLimitsResRCPWIAdj); } }
        /// <summary>Get the AmountOverLimits RCDiff Total </summary>
        public double AmountOverLimitsRCDifferenceTotal { get { return _amtOverLimitsRCDiff.GetTotal(); } }
        /// <summary>Get the Deduction Total </summary>
        public double DeductTotal { get { return _rtManualAdj.GetDeductAdjusted(-1); } }
        /// <summary>Get the Deduction ACV Adjusted Total </summary>
        public double DeductACVAdjustedTotal { get { return _deductAdjACV.GetTotal(); } }
        /// <summary>Get the Deduction RC Adjusted Total </summary>
        public double DeductRCAdjustedTotal { get { return _deductAdjRC.GetTotal(); } }
        /// <summary>Get the Adjusted Deduction Total </summary>
        public double DeductAdjustedTotal { get { return GetTotalAmountBasedOnApplyTo(_deductAdjACV, _deductAdjRC); } }
        /// <summary>Get the Deduction Residual Total </summary>
        public double DeductResidualTotal { get { return _deductResidual.GetTotal(); } }
        /// <summary>Gets the Deduction Full Residual Total </summary>
        public double DeductFullResidualTotal { get { return _deductFullResidual.GetTotal(); } }
        /// <summary>Gets the Deduction Full Residual PWI Total </summary>
        public double DeductFullResidualPWITotal { get { return GetTotalAmountBasedOnApplyTo(_deductResidualACVPWI, _deductResidualRCPWI); } }
        /// <summary>Gets the Deduction Residual Adjusted PWI Total</summary>
        public double DeductResidualPWIAdjTotal { get { return GetTotalAmountBasedOnApplyTo(_deductResidualACVPWIAdj, _deductResidualRCPWIAdj); } }
        /// <summary> Get the Salvage and Retention ACV Adjusted Total</summary>
        public double SalvRetACVAdjustedTotal { get { return _srAdjACV.GetTotal(); } }
        /// <summary> Get the Salvage and Retention RC Adjusted Total</summary>
        public double SalvRetRCAdjustedTotal { get { return _srAdjRC.GetTotal(); } }
        /// <summary>Get the Adjusted Salvage Retention Total </summary>
        public double SalvRetAdjustedTotal { get { return GetTotalAmountBasedOnApplyTo(_srAdjACV, _srAdjRC); } }
        /// <summary> Get the salvage and Retention Residual   </summary>
        public double SRResidualTotal { get { return _srResidual.GetTotal(); } }
        /// <summary> Get the salvage and Retention Residual Adjusted PWI  </summary>
        public double SRResidualPWIAdjTotal { get { return GetTotalAmountBasedOnApplyTo(_srResidualACVPWIAdj, _srResidualRCPWIAdj); } }
        /// <summary>Get the salvage and Retention Full Residual </summary>
        public double SRFullResidualTotal { get { return _srFullResidual.GetTotal(); } }
        /// <summary>Get the salvage and Retention Full Residual total minus PWI</summary>
        public double SRResidualPWITotal { get { return GetTotalAmountBasedOnApplyTo(_srResidualACVPWI, _srResidualRCPWI); } }
        /// <summary>Salvage Insured Total </summary>
        public double SalvageInsuredTotal { get { return _salvageInsured.GetTotal(); } }
        /// <summary>Salvage Salvor Total </summary>
        public double SalvageSalvorTotal { get { return _salvageSalvor.GetTotal(); } }
        /// <summary>Get NACVPNoPWIWithAddons Total */</summary>
        public double NACVPNoPWIWithAddonsTotal { get { return _nacvpNoPWIWithAddons.GetTotal(); } }
        /// <summary> PWIT otal with Recdepr Total</summary>
        public double PWITotalWithRecDeprTotal { get { return _pwiTotalWithRecDeprTotal.GetTotal(); } }
        /// <summary> ACVT less the salvage Total</summary>
        public double ACVTNoSalvTotal { get { return _acvtNoSalv.GetTotal(); } }
        /// <summary> ACV Settlement Total</summary>
        public double ACVSettlementTotal { get { return _acvSettlement.GetTotal(); } }
        /// <summary> ACVT Settlement Total</summary>
        public double ACVTSettlementTotal { get { return _acvtSettlement.GetTotal(); } }
        /// <summary>Get ACVNoPWIWithAddonsNoDedNoSR Total</summary>
        public double ACVNoPWIWithAddonsNoDedNoSRTotal { get { return _acvNoPWIWithAddonsNoDedNoSR.GetTotal(); } }
        /// <summary>Get ACVTNoPWIWithAddons Total</summary>
        public double ACVTNoPWIWithAddonsTotal { get { return _acvtNoPWIWithAddons.GetTotal(); } }
        /// <summary> Factored Total </summary>
        public double FactoredTotal { get { return _factoredTotal.GetTotal(); } }
        /// <summary> Factor Deduction Total </summary>
        public double FactorDeductionTotal { get { return _factorDeduction.GetTotal(); } }
        /// <summary> Claim ACV </summary>
        public double NetClaimACVTotal { get { return _netClaimACV.GetTotal(); } }
        /// <summary> Claim RC </summary>
        public double NetClaimRCTotal { get { return _netClaimRC.GetTotal(); } }
        /// <summary> Get the Claim Total </summary>
        public double NetClaimTotal { get { return GetTotalAmountBasedOnApplyTo(_netClaimACV, _netClaimRC); } }
        /// <summary> Get the Grand Total </summary>
        public double GrandTotal { get { return GetTotalAmountBasedOnApplyTo(_netClaimACV, _netClaimWithRecoverable); } }
        /// <summary>Get the Claim Total with Recoverable</summary>
        public double NetClaimWithRecoverableTotal { get { return _netClaimWithRecoverable.GetTotal(); } }
        /// <summary> Get the Claim Total with PWI</summary>
        public double NetClaimWithPWITotal { get { return _netClaimWithRecoverableAndPWI.GetTotal(); } }
        /// <summary>Get Net Claim With Recoverable And Avail Actual PWI (Actual)</summary>
        public double ActualPWIAvailableTotal { get { return _actualPWIAvailable.GetTotal(); } }
    }
}
