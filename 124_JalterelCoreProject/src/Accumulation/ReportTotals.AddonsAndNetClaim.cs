/*
 * Exposes per-coverage report totals, mostly by reading one accumulated breakdown keyed by
 * coverage ID. A few figures go through _rtManualAdj instead. Others are derived here: additional
 * charges are a cent-rounded difference of two totals, and no-PWI labor figures are a total minus
 * its PWI part. Figures that exist in both ACV and RC forms are chosen per coverage by
 * GetAmountBasedOnApplyToByCov, which asks GetCoverageApplyTo for the settlement basis. When a
 * coverage's stored setting is neither RCV nor ACV, that basis comes from comparing net claim
 * breakdowns, so the basis-selected getters depend on those breakdowns having been filled first.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {

        public double GetAddons1PriceListFeesAmountByCov(int covID)
        {
            // Read unrounded. GetAddons1AdditionalChargesAmountByCov rounds this same breakdown to
            // two places before using it, so the two figures can differ in the third decimal.
            return _addons1PlFeesAmount.GetAmountByID(covID);
        }

        public double GetAddons1AdditionalChargesAmountByCov(int covID)
        {
            // Each amount is rounded to two places before subtracting, and the difference is
            // rounded again. This makes the charge match the two figures as printed. For example,
            // 150.456 and 40.123 become 150.46 − 40.12 = 110.34.
            return Jalterel.Core.Calculations.SysMath.Round(Jalterel.Core.Calculations.SysMath.Round(_addons1PermitAndFeesAmount.GetAmountByID(covID), 2) - Jalterel.Core.Calculations.SysMath.Round(_addons1PlFeesAmount.GetAmountByID(covID), 2), 2);
        }

        public double GetAddons1PWIBaseByCov(int covID)
        {
            // The Addons1 PWI base and amount are kept in separate breakdowns. No arithmetic
            // between them happens in these getters, and neither is rounded here.
            return _addons1PWIBase.GetAmountByID(covID);
        }

        public double GetAddons1PWIAmountByCov(int covID)
        {
            return _addons1PWIAmount.GetAmountByID(covID);
        }

        public double GetAddons2BaseByCov(int covID)
        {
            // Like most getters in this class, this one only reads the stored per-coverage value.
            // Any rounding or combining has to be done by the caller or during accumulation.
            return _addons2Base.GetAmountByID(covID);
        }

        public double GetAddons2AmountByCov(int covID)
        {
            return _addons2Amount.GetAmountByID(covID);
        }

        public double GetAddons2BSCBaseByCov(int covID)
        {
            return _addons2BSCBase.GetAmountByID(covID);
        }

        public double GetAddons2BSCAmountByCov(int covID)
        {
            return _addons2BSCAmount.GetAmountByID(covID);
        }

        public double GetAddons2NoPWIAmountByCov(int covID)
        {
            return _addons2NoPwiWithPlFeesAmount.GetAmountByID(covID);
        }

        public double GetAddons2WithPermitAndFeesBaseByCov(int covID)
        {
            return _addons2WithPermitAndFeesBase.GetAmountByID(covID);
        }

        public double GetAddons2WithPermitAndFeesAmountByCov(int covID)
        {
            return _addons2WithPermitAndFeesAmount.GetAmountByID(covID);
        }

        public double GetAddons2WithPermitAndFeesNoPwiBaseByCov(int covID)
        {
            return _addons2WithPermitAndFeesNoPwiBase.GetAmountByID(covID);
        }

        public double GetAddons2WithPermitAndFeesNoPwiAmountByCov(int covID)
        {
            return _addons2WithPermitAndFeesNoPwiAmount.GetAmountByID(covID);
        }

        public double GetAddons2NoPwiNoPermitAndFeesNoBscAmountByCov(int covID)
        {
            // This is one of three Addons2 breakdowns that exclude permit-and-fees and BSC: the
            // no-PWI one here, the PWI-only one below, and the combined one. Each is read from its
            // own field, and none is computed from the others in this class.
            return _addons2NoPwiNoPfNoBscAmount.GetAmountByID(covID);
        }

        public double GetAddons2PwiOnlyNoPermitAndFeesNoBscAmountByCov(int covID)
        {
            return _addons2PwiOnlyNoPfNoBscAmount.GetAmountByID(covID);
        }

        public double GetAddons2NoPermitAndFeesNoBscAmountByCov(int covID)
        {
            // Read from _addons2NoPfNoBscAmount directly, not as the sum of the no-PWI and
            // PWI-only getters above. Changing how one of them is accumulated does not update this
            // one.
            return _addons2NoPfNoBscAmount.GetAmountByID(covID);
        }

        public double GetAddons2WithDeprecBaseByCov(int covID)
        {
            return _addons2WithDeprecBase.GetAmountByID(covID);
        }

        public double GetAddons2WithDeprecAmountByCov(int covID)
        {
            return _addons2WithDeprecAmount.GetAmountByID(covID);
        }

        public double GetAddons2NoPWIWithDeprecBaseByCov(int covID)
        {
            return _addons2NoPWIWithDeprecBase.GetAmountByID(covID);
        }

        public double GetAddons2NoPWIWithDeprecAmountByCov(int covID)
        {
            return _addons2NoPWIWithDeprecAmount.GetAmountByID(covID);
        }

        public double GetAddons2RecoverableBaseByCov(int covID)
        {
            return _addons2RecoverableBase.GetAmountByID(covID);
        }

        public double GetAddons2RecoverableAmountByCov(int covID)
        {
            return _addons2RecoverableAmount.GetAmountByID(covID);
        }

        public double GetAddons2NonRecoverableBaseByCov(int covID)
        {
            return _addons2NonRecoverableBase.GetAmountByID(covID);
        }

        public double GetAddons2NonRecoverableAmountByCov(int covID)
        {
            return _addons2NonRecoverableAmount.GetAmountByID(covID);
        }

        public double GetAddons2WithNonRecoverableDeprecBaseByCov(int covID)
        {
            return _addons2WithNonRecoverableDeprecBase.GetAmountByID(covID);
        }

        public double GetAddons2WithNonRecoverableDeprecAmountByCov(int covID)
        {
            return _addons2WithNonRecoverableDeprecAmount.GetAmountByID(covID);
        }

        public double GetAddons2NoPWIWithNonRecoverableDeprecBaseByCov(int covID)
        {
            return _addons2NoPWIWithNonRecoverableDeprecBase.GetAmountByID(covID);
        }

        public double GetAddons2NoPWIWithNonRecoverableDeprecAmountByCov(int covID)
        {
            return _addons2NoPWIWithNonRecoverableDeprecAmount.GetAmountByID(covID);
        }

        public double GetAddons2OnDeprecBaseByCov(int covID)
        {
            return _addons2OnDeprecBase.GetAmountByID(covID);
        }

        public double GetAddons2OnDeprecAmountByCov(int covID)
        {
            return _addons2OnDeprecAmount.GetAmountByID(covID);
        }

        public double GetAddons2PermitAndFeesBaseByCov(int covID)
        {
            return _addons2PermitAndFeesBase.GetAmountByID(covID);
        }

        public double GetAddons2PermitAndFeesAmountByCov(int covID)
        {
            // This unrounded total is the first operand of GetAddons2AdditionalChargesAmountByCov,
            // where it is rounded to two places before the price-list fees are subtracted.
            return _addons2PermitAndFeesAmount.GetAmountByID(covID);
        }

        public double GetAddons2PriceListFeesAmountByCov(int covID)
        {
            // This is the amount subtracted in GetAddons2AdditionalChargesAmountByCov, after
            // rounding to two places.
            return _addons2PlFeesAmount.GetAmountByID(covID);
        }

        public double GetAddons2AdditionalChargesAmountByCov(int covID)
        {
            // Same cent-rounded difference as the Addons1 variant, taken from the Addons2
            // permit-and-fees and price-list-fee totals.
            return Jalterel.Core.Calculations.SysMath.Round(Jalterel.Core.Calculations.SysMath.Round(_addons2PermitAndFeesAmount.GetAmountByID(covID), 2) - Jalterel.Core.Calculations.SysMath.Round(_addons2PlFeesAmount.GetAmountByID(covID), 2), 2);
        }

        public double GetAddons2PWIBaseByCov(int covID)
        {
            return _addons2PWIBase.GetAmountByID(covID);
        }

        public double GetAddons2PWIAmountByCov(int covID)
        {
            return _addons2PWIAmount.GetAmountByID(covID);
        }

        public double GetRCVWithPFAndAddonsByCov(int covID)
        {
            // Read straight from its breakdown. Unlike the no-PWI variant below, it is not virtual
            // and does not pass through _rtManualAdj.
            return _rcvWithPFAndAddons.GetAmountByID(covID);
        }

        /// <summary>
        /// Virtual and read from _rtManualAdj instead of a breakdown field, so the value includes
        /// whatever manual adjustment that object applies. The factored variant below does not go
        /// through it.
        /// </summary>
        public virtual double GetRCVWithPFAndAddonsNoPwiByCov(int covID)
        {
            return _rtManualAdj.GetRCVWithPFAndAddonsNoPwi(covID);
        }

        public double GetFactoredRCVWithPFAndAddonsNoPwiByCov(int covID)
        {
            // Not virtual and not routed through _rtManualAdj, so a subclass overriding
            // GetRCVWithPFAndAddonsNoPwiByCov leaves this factored figure unchanged.
            return _factoredRCVWithPFAndAddonsNoPwi.GetAmountByID(covID);
        }

        public double GetACVNonRecWithPFAndAddonsByCov(int covID)
        {
            return _acvNRWithPFAndAddons.GetAmountByID(covID);
        }

        public double GetACVNonRecWithPFAndAddonsNoPwiByCov(int covID)
        {
            return _acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID);
        }

        public double GetACVWithPFAndAddonsByCov(int covID)
        {
            return _acvWithPFAndAddons.GetAmountByID(covID);
        }

        public double GetACVWithPFAndAddonsNoPwiByCov(int covID)
        {
            return _acvWithPFAndAddonsNoPwi.GetAmountByID(covID);
        }

        public double GetFactoredACVWithPFAndAddonsNoPwiByCov(int covID)
        {
            // The factored form is fixed here by reading the factored breakdown.
            // GetACVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov instead lets the caller choose.
            return _factoredACVWithPFAndAddonsNoPwi.GetAmountByID(covID);
        }

        public double GetACVWithAddonsByCov(int covID)
        {
            return _acvWithAddons.GetAmountByID(covID);
        }

        public double GetACVWithAddonsNoBSCByCov(int covID)
        {
            return _acvWithAddonsNoBSC.GetAmountByID(covID);
        }

        public double GetACVWithAddonsNoBscNoPwiByCov(int covID)
        {
            return _acvWithAddonsNoBscNoPwi.GetAmountByID(covID);
        }

        public double GetACVNoPWIWithAddonsByCov(int covID)
        {
            return _acvNoPWIWithAddons.GetAmountByID(covID);
        }

        public double GetACVNoTaxesNoAddonsByCov(int covID)
        {
            return _acvNoTaxesNoAddons.GetAmountByID(covID);
        }

        public double GetACVNoTaxesNoAddonsNoPwiByCov(int covID)
        {
            return _acvNoTaxesNoAddonsNoPwi.GetAmountByID(covID);
        }

        /// <summary>
        /// Delegates the choice between the factored and unfactored form of the no-PWI ACV total to
        /// GetFactoredOrUnfactoredByCov.
        /// </summary>
        public double GetACVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(int covID, bool factored)
        {
            // The same _acvNoTaxesNoAddonsNoPwi breakdown is passed whether factored is true or
            // false. The flag alone decides what GetFactoredOrUnfactoredByCov does with it.
            return GetFactoredOrUnfactoredByCov(_acvNoTaxesNoAddonsNoPwi, covID, factored);
        }

        public double GetACVNoBSCByCov(int covID)
        {
            return _acvNoBSC.GetAmountByID(covID);
        }

        public double GetACVSubtotalByCov(int covID)
        {
            return _acvSubtotal.GetAmountByID(covID);
        }

        public double GetACVSubtotalNoPWIByCov(int covID)
        {
            return _acvSubtotalNoPWI.GetAmountByID(covID);
        }

        public double GetACVByCov(int covID)
        {
            return _acv.GetAmountByID(covID);
        }

        public double GetACVNoPWIByCov(int covID)
        {
            return _acvNoPWI.GetAmountByID(covID);
        }

        /// <summary>
        /// Picks the ACV or RC breakdown for one coverage according to its settlement basis. An
        /// unknown coverage ID yields 0. The switch covers both values GetCoverageApplyTo can
        /// return, so the final return is reached only for a missing coverage.
        /// </summary>
        internal double GetAmountBasedOnApplyToByCov(int covID, BreakdownByIdDoubleVal acvBD, BreakdownByIdDoubleVal rcBD)
        {
            // The coverage is looked up on every call from the estimate's coverage list. An ID
            // that GetByID does not resolve is caught by the null check and falls through to the
            // final return.
            var coverage = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID);

            if (coverage != null)
            {
                // For a coverage whose stored setting is neither RCV nor ACV, this call compares
                // accumulated net claim totals. The side chosen here can therefore change as those
                // totals change.
                var covApplyTo = GetCoverageApplyTo(coverage);

                switch (covApplyTo)
                {
                    case CovApplyTo.RCV:
                        // For example, a coverage resolved to RCV with 800 in rcBD and 650 in
                        // acvBD returns 800. acvBD is not read on this path.
                        return rcBD.GetAmountByID(covID);

                    case CovApplyTo.ACV:
                        return acvBD.GetAmountByID(covID);
                }
            }

            // This 0 differs from GetCoverageApplyTo(int), which treats a missing coverage as RCV.
            // Callers going through this method get 0 rather than the RC amount for such an ID.
            return 0;
        }

        /// <summary>
        /// Same selection, but adds the matching manual-adjustment breakdown to the chosen side.
        /// Both sides are looked up by the same coverage ID.
        /// </summary>
        internal double GetAmountBasedOnApplyToByCov(int covID, BreakdownByIdDoubleVal acvBD, BreakdownByIdDoubleVal manACVBD, BreakdownByIdDoubleVal rcBD, BreakdownByIdDoubleVal manRCBD)
        {
            var coverage = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID);

            if (coverage != null)
            {
                var covApplyTo = GetCoverageApplyTo(coverage);

                switch (covApplyTo)
                {
                    case CovApplyTo.RCV:
                        // For example, an accumulated RC amount of 1,000 with a manual RC
                        // adjustment of -50 returns 950. The ACV manual breakdown is not read on
                        // this path.
                        return rcBD.GetAmountByID(covID) + manRCBD.GetAmountByID(covID);

                    case CovApplyTo.ACV:
                        return acvBD.GetAmountByID(covID) + manACVBD.GetAmountByID(covID);
                }
            }

            // A missing coverage yields 0 even when the manual breakdowns hold a value for this
            // ID.
            return 0;
        }

        /// <summary>
        /// An ID with no matching coverage defaults to RCV rather than failing, so callers such as
        /// GetAmountOverLimitsFullByCov still get a value.
        /// </summary>
        public CovApplyTo GetCoverageApplyTo(int covID)
        {
            var coverage = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID);
            // A known coverage goes to the ICoverageDoc overload, so the same
            // stored-setting-or-comparison rule applies to it.
            return coverage != null ? GetCoverageApplyTo(coverage) : CovApplyTo.RCV;
        }

        /// <summary>
        /// Returns the coverage's stored setting when it is explicitly RCV or ACV. For any other
        /// setting, the basis is chosen here by comparing the two net claim figures, so the result
        /// depends on totals already being accumulated.
        /// </summary>
        public CovApplyTo GetCoverageApplyTo(ICoverageDoc covDoc)
        {
            // Any setting other than RCV or ACV falls through to the comparison below.
            var covApplyTo = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetApplyTo(covDoc);
            if (covApplyTo == CovApplyTo.RCV || covApplyTo == CovApplyTo.ACV)
            {
                return covApplyTo;
            }

            var covID = covDoc.ID;
            double netClaimACV;
            double netClaimRCSOL;

            // The two branches compare different pairs of totals. The first uses the no-PWI net
            // ACV with add-ons against the PWI TAOCII total, taking the Canadian variant when
            // _isCanada is set. The second compares the net claim ACV with the net claim RCSOL.
            if (_isSF)
            {
                // _isSF and _isCanada are read but not changed here. Within one ReportTotals
                // instance they fix which pair of breakdowns decides the basis for every coverage.
                netClaimACV = _nacvpNoPWIWithAddons.GetAmountByID(covID);
                netClaimRCSOL = _isCanada ? _taociiPWICanadian.GetAmountByID(covID) : _taociiPWI.GetAmountByID(covID);
            }
            else
            {
                netClaimACV = _netClaimACV.GetAmountByID(covID);
                // For example, a net ACV of 1,200 against 1,150 selects ACV, while 1,150 against
                // 1,150 selects RCV.
                netClaimRCSOL = _netClaimRCSOL.GetAmountByID(covID);
            }

            // Ties go to RCV. ACV is chosen only when the net ACV figure is strictly greater than
            // the replacement-side figure. This method therefore never returns anything but RCV or
            // ACV.
            return (SysMath.CompareDoubles(netClaimACV, netClaimRCSOL) <= 0) ? CovApplyTo.RCV : CovApplyTo.ACV;
        }

        public double GetCoinsuranceByCov(int covID)
        {
            // The ACV or RC side is chosen on each call, so coinsurance for a coverage follows its
            // current basis. The same holds for the other coinsurance getters that delegate to
            // GetAmountBasedOnApplyToByCov.
            return GetAmountBasedOnApplyToByCov(covID, _coinsACV, _coinsRC);
        }

        public double GetCoinsuranceAdjustedByCov(int covID)
        {
            return GetAmountBasedOnApplyToByCov(covID, _coinsACVAdj, _coinsRCAdj);
        }

        public double GetCoinsuranceACVByCov(int covID)
        {
            // Always the ACV side, whatever the coverage's basis. Use GetCoinsuranceByCov when the
            // basis should decide.
            return _coinsACV.GetAmountByID(covID);
        }

        public double GetCoinsuranceRCByCov(int covID)
        {
            return _coinsRC.GetAmountByID(covID);
        }

        public double GetCoinsurancePWIByCov(int covID)
        {
            // The PWI coinsurance pair is selected the same way. An unknown coverage ID returns 0
            // rather than either side.
            return GetAmountBasedOnApplyToByCov(covID, _coinsACVPWI, _coinsRCPWI);
        }

        public double GetCoinsuranceACVAdjustedByCov(int covID)
        {
            return _coinsACVAdj.GetAmountByID(covID);
        }

        public double GetCoinsuranceRCAdjustedByCov(int covID)
        {
            return _coinsRCAdj.GetAmountByID(covID);
        }

        public double GetCoinsurancePWIAdjByCov(int covID)
        {
            return GetAmountBasedOnApplyToByCov(covID, _coinsACVAdjPWI, _coinsRCAdjPWI);
        }

        /// <summary>
        /// Read through _rtManualAdj, unlike GetAmountOverLimitsACVAdjByCov, which reads the
        /// accumulated adjusted breakdown directly.
        /// </summary>
        public double GetAmountOverLimitsACVByCov(int covID)
        {
            return _rtManualAdj.GetAmtOverLimitsACV(covID);
        }

        public double GetAmountOverLimitsACVAdjByCov(int covID)
        {
            return _amtOverLimitsACVAdj.GetAmountByID(covID);
        }

        /// <summary>
        /// For an ID with no coverage, GetCoverageApplyTo(int) yields RCV. This method then returns
        /// the RC figure from _rtManualAdj instead of the 0 that GetAmountBasedOnApplyToByCov would
        /// give.
        /// </summary>
        public double GetAmountOverLimitsFullByCov(int covID)
        {
            // Every basis other than RCV goes to the ACV figure. Both branches read through
            // _rtManualAdj rather than the accumulated breakdowns used by
            // GetAmountOverLimitsByCov.
            return GetCoverageApplyTo(covID) != CovApplyTo.RCV ? GetAmountOverLimitsACVByCov(covID) : GetAmountOverLimitsFullRCByCov(covID);
        }

        public double GetAmountOverLimitsFullRCByCov(int covID)
        {
            // GetAmountOverLimitsFullByCov calls this for RCV coverages and also for IDs that have
            // no coverage.
            return _rtManualAdj.GetAmtOverLimitsRC(covID);
        }

        public double GetAmountOverLimitsRCByCov(int covID)
        {
            // This accumulated RC breakdown has no manual adjustment added.
            // GetAmountOverLimitsByCov uses it as its RC side.
            return _amtOverLimitsRC.GetAmountByID(covID);
        }

        public double GetAmountOverLimitsRCAdjByCov(int covID)
        {
            return _amtOverLimitsRCAdj.GetAmountByID(covID);
        }

        public double GetAmountOverLimitsByCov(int covID)
        {
            // Manual adjustments are added only on the ACV side. The RC side gets a fresh, empty
            // breakdown, so an RCV coverage returns only the accumulated RC amount.
            return GetAmountBasedOnApplyToByCov(covID, _amtOverLimitsACV, _rtManualAdj.AmtOverLimitsACV, _amtOverLimitsRC, new BreakdownByIdDoubleVal());
        }

        public double GetAmountOverLimitsAdjByCov(int covID)
        {
            // Neither side adds a manual breakdown here, unlike GetAmountOverLimitsByCov.
            return GetAmountBasedOnApplyToByCov(covID, _amtOverLimitsACVAdj, _amtOverLimitsRCAdj);
        }

        public double GetAmountOverLimitsResidualByCov(int covID)
        {
            // A single breakdown, not split by basis, unlike the PWI residual getters below.
            return _amtOverLimitsRes.GetAmountByID(covID);
        }

        public double GetAmountOverLimitsResidualPWIByCov(int covID)
        {
            return GetAmountBasedOnApplyToByCov(covID, _amtOverLimitsResACVPWI, _amtOverLimitsResRCPWI);
        }

        public double GetAmountOverLimitsResidualAdjByCov(int covID)
        {
            return _amtOverLimitsResAdj.GetAmountByID(covID);
        }

        public double GetAmountOverLimitsResidualPWIAdjByCov(int covID)
        {
            return GetAmountBasedOnApplyToByCov(covID, _amtOverLimitsResACVPWIAdj, _amtOverLimitsResRCPWIAdj);
        }

        public double GetAmountOverLimitsRCDifferenceByCov(int covID)
        {
            return _amtOverLimitsRCDiff.GetAmountByID(covID);
        }

        /// <summary>
        /// Takes the deductible from _rtManualAdj's adjusted value. It is not chosen by settlement
        /// basis the way GetDeductAdjustedByCov is.
        /// </summary>
        public double GetDeductByCov(int covID)
        {
            return _rtManualAdj.GetDeductAdjusted(covID);
        }

        public double GetDeductACVAdjustedByCov(int covID)
        {
            return _deductAdjACV.GetAmountByID(covID);
        }

        public double GetDeductRCAdjustedByCov(int covID)
        {
            return _deductAdjRC.GetAmountByID(covID);
        }

        public double GetDeductAdjustedByCov(int covID)
        {
            // Chosen by basis from the two adjusted breakdowns, so it can differ from
            // GetDeductByCov for the same coverage.
            return GetAmountBasedOnApplyToByCov(covID, _deductAdjACV, _deductAdjRC);
        }

        public double GetDeductResidualByCov(int covID)
        {
            // The residual and full residual deductibles are separate breakdowns. Neither is
            // derived from the other here.
            return _deductResidual.GetAmountByID(covID);
        }

        public double GetDeductResidualPWIAdjByCov(int covID)
        {
            return GetAmountBasedOnApplyToByCov(covID, _deductResidualACVPWIAdj, _deductResidualRCPWIAdj);
        }

        public double GetDeductFullResidualByCov(int covID)
        {
            return _deductFullResidual.GetAmountByID(covID);
        }

        public double GetDeductResidualPWIByCov(int covID)
        {
            // The unadjusted PWI residual pair goes through the same basis selection as the
            // adjusted pair above.
            return GetAmountBasedOnApplyToByCov(covID, _deductResidualACVPWI, _deductResidualRCPWI);
        }

        public double GetDeductAbsorbedByCov(int covID)
        {
            return _deductAbsorbed.GetAmountByID(covID);
        }

        public double GetSRResidualByCov(int covID)
        {
            // Like the deductible residuals, the SR residual and full residual are independent
            // breakdowns read as stored.
            return _srResidual.GetAmountByID(covID);
        }

        public double GetSRResidualPWIAdjByCov(int covID)
        {
            return GetAmountBasedOnApplyToByCov(covID, _srResidualACVPWIAdj, _srResidualRCPWIAdj);
        }

        public double GetSRFullResidualByCov(int covID)
        {
            return _srFullResidual.GetAmountByID(covID);
        }

        public double GetSRResidualPWIByCov(int covID)
        {
            return GetAmountBasedOnApplyToByCov(covID, _srResidualACVPWI, _srResidualRCPWI);
        }

        public double GetSalvageInsuredByCov(int covID)
        {
            return _salvageInsured.GetAmountByID(covID);
        }

        public double GetSalvageSalvorByCov(int covID)
        {
            return _salvageSalvor.GetAmountByID(covID);
        }

        public double GetSalvRetACVAdjustedByCov(int covID)
        {
            return _srAdjACV.GetAmountByID(covID);
        }

        public double GetSalvRetRCAdjustedByCov(int covID)
        {
            return _srAdjRC.GetAmountByID(covID);
        }

        public double GetSalvRetAdjustedByCov(int covID)
        {
            // Uses the same basis selection as GetDeductAdjustedByCov, applied to _srAdjACV and
            // _srAdjRC. An unknown coverage gives 0.
            return GetAmountBasedOnApplyToByCov(covID, _srAdjACV, _srAdjRC);
        }

        public double GetPWITotalWithRecDeprTotalByCov(int covID)
        {
            return _pwiTotalWithRecDeprTotal.GetAmountByID(covID);
        }

        public double GetACVTNoSalvByCov(int covID)
        {
            return _acvtNoSalv.GetAmountByID(covID);
        }

        public double GetACVSettlementByCov(int covID)
        {
            return _acvSettlement.GetAmountByID(covID);
        }

        public double GetACVTSettlementByCov(int covID)
        {
            return _acvtSettlement.GetAmountByID(covID);
        }

        public double GetACVNoPWIWithAddonsNoDedNoSRByCov(int covID)
        {
            return _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covID);
        }

        public double GetACVTNoPWIWithAddonsByCov(int covID)
        {
            return _acvtNoPWIWithAddons.GetAmountByID(covID);
        }

        public double GetNACVPNoPWIWithAddonsByCov(int covID)
        {
            // When _isSF is set, _nacvpNoPWIWithAddons is the ACV side of the basis comparison in
            // GetCoverageApplyTo. Its value can therefore change which side every basis-selected
            // getter returns.
            return _nacvpNoPWIWithAddons.GetAmountByID(covID);
        }

        public double GetFactoredTotalByCov(int covID)
        {
            return _factoredTotal.GetAmountByID(covID);
        }

        public double GetFactorDeductionByCov(int covID)
        {
            return _factorDeduction.GetAmountByID(covID);
        }

        public double GetNetClaimACVByCov(int covID)
        {
            // When _isSF is false, _netClaimACV is the ACV side of the basis comparison in
            // GetCoverageApplyTo, besides being returned here.
            return _netClaimACV.GetAmountByID(covID);
        }

        /// <summary>
        /// Sums the net claim ACV over the given coverage IDs in one call instead of per coverage.
        /// </summary>
        public double GetNetClaimACV(System.Collections.Generic.IEnumerable<int> covIDs)
        {
            // The IDs go to GetTotal as given, without passing through
            // GetAmountBasedOnApplyToByCov. The sum is therefore the ACV figure for every
            // coverage, whatever each coverage's basis.
            return _netClaimACV.GetTotal(covIDs);
        }

        public double GetNetClaimRCByCov(int covID)
        {
            return _netClaimRC.GetAmountByID(covID);
        }

        public double GetNetClaimByCov(int covID)
        {
            // The basis is chosen per coverage. For a computed basis, when _isSF is false, the
            // comparison uses _netClaimRCSOL, while the RC value returned here comes from
            // _netClaimRC.
            return GetAmountBasedOnApplyToByCov(covID, _netClaimACV, _netClaimRC);
        }

        public double GetNetClaimWithRecoverableByCov(int covID)
        {
            return _netClaimWithRecoverable.GetAmountByID(covID);
        }

        public double GetNetClaimWithRecoverable(System.Collections.Generic.IEnumerable<int> covIDs)
        {
            // Summed over the given IDs in one call, with no basis selection, like GetNetClaimACV.
            return _netClaimWithRecoverable.GetTotal(covIDs);
        }

        public double GetNetClaimPWIByCov(int covID)
        {
            // Backed by _netClaimWithRecoverableAndPWI. It is not computed here from the
            // recoverable net claim plus a separate PWI figure.
            return _netClaimWithRecoverableAndPWI.GetAmountByID(covID);
        }

        public double GetActualPWIAvailableByCov(int covID)
        {
            return _actualPWIAvailable.GetAmountByID(covID);
        }

        public double GetAddlAmtByCov(int covID)
        {
            return _addlAmt.GetAmountByID(covID);
        }

        public double GetAddlAmtSubtotalNoPWIWithAddonsByCov(int covID)
        {
            return _addlAmtSubtotalNoPWIWithAddons.GetAmountByID(covID);
        }

        public double GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(int covID)
        {
            return _addlAmtSubtotalNoPWIWithAddonsCanadian.GetAmountByID(covID);
        }

        public double GetTMAAAIIPWIWithAddonsByCov(int covID)
        {
            return _tmaaaiiPWIWithAddons.GetAmountByID(covID);
        }

        public double GetTMAAAIIPWIWithAddonsCanadianByCov(int covID)
        {
            return _tmaaaiiPWIWithAddonsCanadian.GetAmountByID(covID);
        }

        public double GetTAOCIIPWINegByCov(int covID)
        {
            // The Neg figures are separate breakdowns and are not negated here. Sign handling
            // belongs to whatever filled them.
            return _taociiPWINeg.GetAmountByID(covID);
        }

        public double GetTAOCIIPWINegCanadianByCov(int covID)
        {
            return _taociiPWINegCanadian.GetAmountByID(covID);
        }

        public double GetTAOCIIPWIByCov(int covID)
        {
            // GetCoverageApplyTo compares against _taociiPWI when _isSF is set and _isCanada is
            // not.
            return _taociiPWI.GetAmountByID(covID);
        }

        public double GetTAOCIIPWICanadianByCov(int covID)
        {
            // The Canadian variant replaces _taociiPWI in the basis comparison when both _isSF and
            // _isCanada are set.
            return _taociiPWICanadian.GetAmountByID(covID);
        }

        #region Contractor Costs

        public double GetTotalContractorCostsByCov(int covID)
        {
            return _totalContractorCosts.GetAmountByID(covID);
        }

        public double GetNetContractorPaymentByCov(int covID)
        {
            // Read as stored. It is not computed from GetTotalContractorCostsByCov in this class.
            return _netContractorPayment.GetAmountByID(covID);
        }

        public double GetLaborHoursTotalByCov(int covID)
        {
            return _laborHoursTotal.GetAmountByID(covID);
        }

        public double GetLaborHoursTotalPwiByCov(int covID)
        {
            // This PWI portion is subtracted from _laborHoursTotal in
            // GetLaborHoursTotalNoPwiByCov, so it is expected never to exceed that total for the
            // same coverage.
            return _laborHoursTotalPwi.GetAmountByID(covID);
        }

        public double GetLaborHoursTotalNoPwiByCov(int covID)
        {
            // The no-PWI hours are derived as total minus the PWI portion, without rounding. For
            // example, 12.5 total hours with 4.25 PWI hours gives 8.25. Both breakdowns must be
            // accumulated over the same lines for the difference to hold.
            return _laborHoursTotal.GetAmountByID(covID) - _laborHoursTotalPwi.GetAmountByID(covID);
        }

        public double GetUnAdjLaborHoursTotalByCov(int covID)
        {
            // The unadjusted hours have their own total and PWI breakdowns and their own no-PWI
            // difference below.
            return _unadjLaborHoursTotal.GetAmountByID(covID);
        }

        public double GetUnAdjLaborHoursTotalPwiByCov(int covID)
        {
            return _unadjLaborHoursTotalPwi.GetAmountByID(covID);
        }

        public double GetUnAdjLaborHoursTotalNoPwiByCov(int covID)
        {
            // Same subtraction on the unadjusted hour totals. It must not be mixed with the
            // adjusted PWI hours.
            return _unadjLaborHoursTotal.GetAmountByID(covID) - _unadjLaborHoursTotalPwi.GetAmountByID(covID);
        }

        public double GetLaborUnitsTotalByCov(int covID)
        {
            // The units total is the minuend for GetLaborUnitsTotalNoPwiByCov. For example, 10
            // units with 3 PWI units gives 7.
            return _laborUnitsTotal.GetAmountByID(covID);
        }

        public double GetLaborUnitsTotalPwiByCov(int covID)
        {
            return _laborUnitsTotalPwi.GetAmountByID(covID);
        }

        public double GetLaborUnitsTotalNoPwiByCov(int covID)
        {
            // Labor units follow the same rule: the no-PWI figure is the total minus the PWI units
            // for the coverage.
            return _laborUnitsTotal.GetAmountByID(covID) - _laborUnitsTotalPwi.GetAmountByID(covID);
        }

        public double GetHomeOwnerLaborHoursTotalByCov(int covID)
        {
            // Only the total is exposed for home-owner labor hours. This class has no PWI or
            // no-PWI split for them.
            return _hmOwLaborHoursTotal.GetAmountByID(covID);
        }

        #endregion
    }
}
