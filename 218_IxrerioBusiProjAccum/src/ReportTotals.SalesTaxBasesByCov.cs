/*
 * Per-coverage read accessors over totals that ReportTotals has already accumulated in its
 * breakdown fields; apart from a few getters that subtract or add two or three stored values with
 * rounding, every method here just reads a stored figure. Two-key breakdowns take the coverage ID
 * on the left and either a tax number or an addon category index on the right, so one field can
 * answer a coverage total, a single coverage-and-tax cell, or a category total. Single-key
 * breakdowns are read with GetAmountByID(covID). A few getters branch on the shared flags _isSF
 * and _isCanada or on _projAmts.FactoredCoverages, so their results depend on how that state was
 * set before the call.
 */
using System;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjAccum
{
    public partial class ReportTotals
    {
        /// <summary>
        /// Reads the left-key total of a two-key sales-tax base breakdown for covID. The same kind
        /// of field is also read at single (covID, taxNum) cells by the ByTax getters further down,
        /// so this figure spans every tax number stored for the coverage.
        /// </summary>
        public double GetSalesTaxLineItemBaseByCov(int covID)
        {
            return _salesTaxLineItemBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxSubtotalBaseByCov(int covID)
        {
            return _salesTaxSubtotalBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxSubtotalPWIBaseByCov(int covID)
        {
            return _salesTaxSubtotalPWIBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfBaseByCov(int covID)
        {
            return _salesTaxSubtotalNoPwiNoPfBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxBaseByCov(int covID)
        {
            return _salesTaxBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxNoPwiBaseByCov(int covID)
        {
            return _salesTaxNoPwiBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxPWIBaseByCov(int covID)
        {
            return _salesTaxPWIBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxBaseNoPwiNoPfByCov(int covID)
        {
            return _salesTaxBaseNoPwiNoPf.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxPfBaseByCov(int covID)
        {
            return _salesTaxPfBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsBaseByCov(int covID)
        {
            return _salesTaxAddonsBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsBaseNoPWIByCov(int covID)
        {
            return _salesTaxAddonsBaseNoPWI.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsMinusNRDeprBaseByCov(int covID)
        {
            return _salesTaxAddonsMinusNRDeprBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsACVBaseByCov(int covID)
        {
            return _salesTaxAddonsACVBase.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// Filter lookups go through the shared helper GetSalesTaxValueByCovByFilter, which takes
        /// the filter first, covID second and the breakdown last, the reverse of this method's own
        /// parameter order. Every ByFilter getter in this file swaps the arguments the same way, so
        /// a new one must do so too.
        /// </summary>
        public double GetSalesTaxMaterialBaseByCovByFilter(int covID, string filter)
        {
            return this.GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxMaterialBase);
        }

        public double GetSalesTaxMaterialBaseByCovByTax(int covID, int taxNum)
        {
            // Reads one cell of the same field used by the filter and total getters: covID as the
            // left key, taxNum as the right key. Both are ints, so swapping them still compiles
            // but reads a different cell.
            return _salesTaxMaterialBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxMaterialBaseByCov(int covID)
        {
            return _salesTaxMaterialBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxNonMaterialBaseByCovByFilter(int covID, string filter)
        {
            return this.GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonMaterialBase);
        }

        /// <summary>
        /// The OnAddons fields sit beside their plain counterparts (NonMaterial, CSDivMat,
        /// NCSDivMat), and each field is exposed through the same three views: by filter, by tax
        /// number, and coverage total.
        /// </summary>
        public double GetSalesTaxNonMaterialOnAddonsBaseByCovByFilter(int covID, string filter)
        {
            return this.GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonMaterialOnAddonsBase);
        }

        public double GetSalesTaxNonMaterialBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNonMaterialBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNonMaterialOnAddonsBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNonMaterialOnAddonsBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNonMaterialBaseByCov(int covID)
        {
            return _salesTaxNonMaterialBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxNonMaterialOnAddonsBaseByCov(int covID)
        {
            return _salesTaxNonMaterialOnAddonsBase.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// The contractor-supplied group (ContSupplied, CSDivMat, CSDivMatOnAddons) mirrors the
        /// NonContSupplied group below method for method, each reading its own breakdown field.
        /// </summary>
        public double GetSalesTaxContSuppliedBaseByCovByFilter(int covID, string filter)
        {
            return this.GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxContSuppliedBase);
        }

        public double GetSalesTaxCSDivMatBaseByCovByFilter(int covID, string filter)
        {
            return this.GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxCSDivMatBase);
        }

        public double GetSalesTaxCSDivMatOnAddonsBaseByCovByFilter(int covID, string filter)
        {
            return this.GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxCSDivMatOnAddonsBase);
        }

        public double GetSalesTaxContSuppliedBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxContSuppliedBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxCSDivMatBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxCSDivMatBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxCSDivMatOnAddonsBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxCSDivMatOnAddonsBase.GetAmountByID(covID, taxNum);
        }


        public double GetSalesTaxContSuppliedBaseByCov(int covID)
        {
            return _salesTaxContSuppliedBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxCSDivMatBaseByCov(int covID)
        {
            return _salesTaxCSDivMatBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxCSDivMatOnAddonsBaseByCov(int covID)
        {
            return _salesTaxCSDivMatOnAddonsBase.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// Non-contractor-supplied counterpart of the group above; the filter, tax and total views
        /// follow the same argument order rules.
        /// </summary>
        public double GetSalesTaxNonContSuppliedBaseByCovByFilter(int covID, string filter)
        {
            return this.GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonContSuppliedBase);
        }

        public double GetSalesTaxNCSDivMatBaseByCovByFilter(int covID, string filter)
        {
            return this.GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNCSDivMatBase);
        }

        public double GetSalesTaxNCSDivMatOnAddonsBaseByCovByFilter(int covID, string filter)
        {
            return this.GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNCSDivMatOnAddonsBase);
        }

        public double GetSalesTaxNonContSuppliedBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNonContSuppliedBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNCSDivMatBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNCSDivMatBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNCSDivMatOnAddonsBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNCSDivMatOnAddonsBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNonContSuppliedBaseByCov(int covID)
        {
            return _salesTaxNonContSuppliedBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxNCSDivMatBaseByCov(int covID)
        {
            return _salesTaxNCSDivMatBase.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxNCSDivMatOnAddonsBaseByCov(int covID)
        {
            return _salesTaxNCSDivMatOnAddonsBase.GetTotalByLeftID(covID);
        }



        /// <summary>
        /// From here on most breakdowns are keyed by coverage alone and read with
        /// GetAmountByID(covID), not with a left-key total.
        /// </summary>
        public double GetItemTotalWithTaxesByCov(int covID)
        {
            return _itemTotalWithTaxes.GetAmountByID(covID);
        }

        public double GetItemTotalReplServWithTaxesByCov(int covID)
        {
            return _itemTotalReplServWithTaxes.GetAmountByID(covID);
        }

        /// <summary>
        /// RCV with neither taxes nor addons; the NoPwi variant below is the one the
        /// factored/unfactored split is built on.
        /// </summary>
        public double GetRCVNoTaxesNoAddonsByCov(int covID)
        {
            return _rcvNoTaxesNoAddons.GetAmountByID(covID);
        }

        public double GetRCVNoTaxesNoAddonsNoPwiByCov(int covID)
        {
            return _rcvNoTaxesNoAddonsNoPwi.GetAmountByID(covID);
        }

        /// <summary>
        /// Returns bd's amount for covID only when the coverage's membership in
        /// _projAmts.FactoredCoverages matches the requested flag, and 0 otherwise. Example: with
        /// coverage 7 in the set, factored=true returns bd.GetAmountByID(7) and factored=false
        /// returns 0; for a coverage not in the set the results are reversed.
        /// </summary>
        private double GetFactoredOrUnfactoredByCov([CanBeNull] BreakdownByIdDoubleVal bd, int covID, bool factored)
        {
            double factOrUnfact = 0;
            // A null breakdown is allowed (the parameter is marked CanBeNull) and yields 0 instead
            // of an exception.
            if (bd != null)
            {
                // Comparing the Contains result to the flag handles both requests with one test:
                // true==true picks factored coverages, false==false picks unfactored ones.
                if (_projAmts.FactoredCoverages.Contains(covID) == factored)
                {
                    factOrUnfact = bd.GetAmountByID(covID);
                }
            }
            return factOrUnfact;
        }
        /// <summary>
        /// When the field is set, adding the factored=true and factored=false results for one
        /// coverage gives GetRCVNoTaxesNoAddonsNoPwiByCov, because exactly one of the two calls
        /// passes the membership test.
        /// </summary>
        public double GetRCVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(int covID, bool factored)
        {
            return GetFactoredOrUnfactoredByCov(_rcvNoTaxesNoAddonsNoPwi, covID, factored);
        }

        /// <summary>
        /// The RCV figures below are each stored in their own breakdown; none is derived from
        /// another at read time.
        /// </summary>
        public double GetRCVByCov(int covID)
        {
            return _rcv.GetAmountByID(covID);
        }

        public double GetRCVPWIByCov(int covID)
        {
            return _rcvPWI.GetAmountByID(covID);
        }

        public double GetRCVNoPWIByCov(int covID)
        {
            return _rcvNoPWI.GetAmountByID(covID);
        }

        public double GetRCVWithTaxesAndAddonsNoPFByCov(int covID)
        {
            return _rcvWithTaxesAndAddonsNoPF.GetAmountByID(covID);
        }

        public double GetRCVReplServByCov(int covID)
        {
            return _rcvReplServ.GetAmountByID(covID);
        }
        /// <summary>
        /// Chooses between two stored breakdowns on the _isSF flag, so the same coverage can return
        /// different amounts depending on that flag.
        /// </summary>
        public double GetRCVReplServOwedByInsuredByCov(int covID)
        {
            if (!_isSF)
            {
                return _rcvReplServOwedByInsured.GetAmountByID(covID);
            }
            else
            {
                // SF variant, read only when _isSF is true.
                return _rcvReplServOwedByInsuredSF.GetAmountByID(covID);
            }
        }

        public double GetAdvancePaymentsByCov(int covID)
        {
            return _advancePmts.GetAmountByID(covID);
        }

        /// <summary>
        /// Passes the ACV-adjusted breakdown first and the RC-adjusted one second to
        /// GetAmountBasedOnApplyToByCov; the residual PWI getters below pass their ACV and RC
        /// fields in that same order.
        /// </summary>
        public double GetAdvancePaymentsAdjustedByCov(int covID)
        {
            return GetAmountBasedOnApplyToByCov(covID, _advancePmtsAdjACV, _advancePmtsAdjRC);

        }
        /// <summary>
        /// Reads the ACV-adjusted advance payments directly, without going through the selector
        /// used by GetAdvancePaymentsAdjustedByCov.
        /// </summary>
        public double GetAdvancePaymentsAcvAdjustedByCov(int covID)
        {
            return _advancePmtsAdjACV.GetAmountByID(covID);
        }

        public double GetAdvancePaymentsRcAdjustedByCov(int covID)
        {
            return _advancePmtsAdjRC.GetAmountByID(covID);
        }

        public double GetAdvancePaymentsResidualByCov(int covID)
        {
            return _advancePmtsResidual.GetAmountByID(covID);
        }

        /// <summary>
        /// Unlike the plain residual getter above, which reads one field, the PWI residual goes
        /// through the ACV/RC selector with separate ACV PWI and RC PWI breakdowns.
        /// </summary>
        public double GetAdvancePaymentsResidualPWIByCov(int covID)
        {
            return GetAmountBasedOnApplyToByCov(covID, _advancePmtsResidualACVPWI, _advancePmtsResidualRCPWI);
        }

        public double GetAdvancePaymentsResidualAdjustedByCov(int covID)
        {
            return _advancePmtsResidualAdj.GetAmountByID(covID);
        }

        /// <summary>
        /// Same selector again, this time over the adjusted ACV PWI and RC PWI residual breakdowns.
        /// </summary>
        public double GetAdvancePaymentsResidualPWIAdjByCov(int covID)
        {
            return GetAmountBasedOnApplyToByCov(covID, _advancePmtsResidualACVPWIAdj, _advancePmtsResidualRCPWIAdj);
        }

        public double GetRCVWithAddonsNoBSCByCov(int covID)
        {
            return _rcvWithAddonsNoBSC.GetAmountByID(covID);
        }

        public double GetRCVWithAddonsNoBscPwiByCov(int covID)
        {
            return _rcvWithAddonsNoBscPwi.GetAmountByID(covID);
        }

        /// <summary>
        /// Derived at read time, not stored: the no-BSC total minus its PWI part, with no rounding.
        /// Example: 500.00 without BSC and 120.00 PWI gives 380.00.
        /// </summary>
        public double GetRCVWithAddonsNoBscNoPwiByCov(int covID)
        {
            return this.GetRCVWithAddonsNoBSCByCov(covID) - this.GetRCVWithAddonsNoBscPwiByCov(covID);
        }


        public double GetRCVWithAddonsNoPWIByCov(int covID)
        {
            return _rcvWithAddonsNoPWI.GetAmountByID(covID);
        }

        public double GetRCVWithAddonsAndPriceListFeesNoPWIByCov(int covID)
        {
            return _rcvWithAddonsAndPlFeesNoPWI.GetAmountByID(covID);
        }

        public double GetRCVWithAddonsPWIByCov(int covID)
        {
            return _rcvWithAddonsPWI.GetAmountByID(covID);
        }

        /// <summary>
        /// Permit-and-fees and price-list-fees amounts feed the additional-charges subtraction
        /// below.
        /// </summary>
        public double GetPermitAndFeesByCov(int covID)
        {
            return _pmtFees.GetAmountByID(covID);
        }

        public double GetPermitAndFeesWithAddonsAndTaxesByCov(int covID)
        {
            return _pmtFeesWithAddonsAndTax.GetAmountByID(covID);
        }

        public double GetPriceListFeesByCov(int covID)
        {
            return _plFees.GetAmountByID(covID);
        }

        public double GetPriceListFeesWithTaxAndAddonsByCov(int covID)
        {
            return _plFeesWithTaxAndAddons.GetAmountByID(covID);
        }

        public double GetAdditionalChargesByCov(int covID)
        {
            // Rounds permit-and-fees to two places, subtracts the unrounded price-list fees, then
            // rounds the difference. Example: 100.456 rounds to 100.46; minus 40.204 gives 60.256,
            // which rounds to 60.26.
            return SysMath.Round(SysMath.Round(this.GetPermitAndFeesByCov(covID), 2) - this.GetPriceListFeesByCov(covID), 2);
        }

        public double GetAdditionalChargesWithTaxAndAddonsByCov(int covID)
        {
            // Same two-step rounding as the plain additional charges, over the tax-and-addons
            // versions of both amounts.
            return SysMath.Round(SysMath.Round(this.GetPermitAndFeesWithAddonsAndTaxesByCov(covID), 2) - this.GetPriceListFeesWithTaxAndAddonsByCov(covID), 2);
        }

        public double GetRCVWithPermitAndFeesByCov(int covID)
        {
            return _rcvWithPermitAndFees.GetAmountByID(covID);
        }

        public double GetRCVWithPermitAndFeesNoPwiByCov(int covID)
        {
            return _rcvWithPermitAndFeesNoPwi.GetAmountByID(covID);
        }

        public double GetHomeownerTotalByCov(int covID)
        {
            return _homeownerTotal.GetAmountByID(covID);
        }

        public double GetContractorTotalByCov(int covID)
        {
            return _contractorTotal.GetAmountByID(covID);
        }

        /// <summary>
        /// Recoverable, non-recoverable and total depreciation each have their own stored breakdown
        /// in every variant (no taxes, with addons-on-tax taxes, plain); the total is read as
        /// stored, not computed here as a sum.
        /// </summary>
        public double GetRecDeprecNoTaxesByCov(int covID)
        {
            return _recDeprecNoTaxes.GetAmountByID(covID);
        }

        public double GetNonRecDeprecNoTaxesByCov(int covID)
        {
            return _nonRecDeprecNoTaxes.GetAmountByID(covID);
        }

        public double GetTotalDeprecNoTaxesByCov(int covID)
        {
            return _totalDeprecNoTaxes.GetAmountByID(covID);
        }

        /// <summary>
        /// The WithAddonsOnTaxTaxes total is what the _isCanada branch of GetEBRCBDepreciationByCov
        /// starts from.
        /// </summary>
        public double GetRecDeprecWithAddonsOnTaxTaxesByCov(int covID)
        {
            return _recDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID);
        }

        public double GetNonRecDeprecWithAddonsOnTaxTaxesByCov(int covID)
        {
            return _nonRecDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID);
        }

        public double GetTotalDeprecWithAddonsOnTaxTaxesByCov(int covID)
        {
            return _totalDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID);
        }

        public double GetRecoverableDeprecByCov(int covID)
        {
            return _recoverableDeprec.GetAmountByID(covID);
        }

        public double GetNonRecoverableDeprecByCov(int covID)
        {
            return _nonRecoverableDeprec.GetAmountByID(covID);
        }

        /// <summary>
        /// The plain total depreciation is the starting term of the non-Canada branch of
        /// GetEBRCBDepreciationByCov.
        /// </summary>
        public double GetTotalDeprecByCov(int covID)
        {
            return _totalDeprec.GetAmountByID(covID);
        }

        /// <summary>
        /// Unlike its neighbours, this reads through _rtManualAdj rather than a breakdown field, so
        /// its value follows whatever that object holds for the coverage.
        /// </summary>
        public double GetRecoverableDeprecWithAddonsByCov(int covID)
        {
            return _rtManualAdj.GetRecDeprecWithAddons(covID);
        }


        /// <summary>
        /// Sums three terms, each rounded to two places before adding: a depreciation total, the
        /// addons1 plus addons2 amounts on depreciation, and a filtered sales-tax figure. The
        /// _isCanada flag decides which depreciation total and which tax lookup are used.
        /// </summary>
        public double GetEBRCBDepreciationByCov(int covID)
        {
            if (_isCanada)
            {
                // Canada branch: total depreciation with addons-on-tax taxes, plus the rounded
                // addon sum, plus sales tax on depreciation under filter "TN". Example: 100.004
                // gives 100.00, addons 5.555 + 1.111 = 6.666 gives 6.67, tax 7.123 gives 7.12, and
                // the result is 113.79.
                return SysMath.Round(this.GetTotalDeprecWithAddonsOnTaxTaxesByCov(covID), 2)
                + SysMath.Round(this.GetAddons1OnDeprecAmountByCov(covID) + this.GetAddons2OnDeprecAmountByCov(covID), 2)
                + SysMath.Round(GetSalesTaxOnDeprAmountByCovByFilter(covID, "TN"), 2);
            }
            else
            {
                // Other branch: plain total depreciation and the addons-depreciation sales tax
                // under filter "T"; the addon term is identical to the Canada branch.
                return SysMath.Round(this.GetTotalDeprecByCov(covID), 2)
                + SysMath.Round(this.GetAddons1OnDeprecAmountByCov(covID) + this.GetAddons2OnDeprecAmountByCov(covID), 2)
                + SysMath.Round(GetSalesTaxAddonsDeprAmountByCovByFilter(covID, "T"), 2);
            }
        }

        public double GetEBRCBRecDepreciationByCov(int covID)
        {
            return _ebrcbRecDepr.GetAmountByID(covID);
        }

        /// <summary>
        /// Reads the _sfSummaryRecDeprec breakdown per coverage.
        /// </summary>
        public double GetSolveLioSummaryRecDeprByCov(int covID)
        {
            return _sfSummaryRecDeprec.GetAmountByID(covID);
        }

        /// <summary>
        /// Read through _rtManualAdj like the recoverable counterpart above, not from a breakdown
        /// field.
        /// </summary>
        public double GetNonRecoverableDeprecWithAddonsByCov(int covID)
        {
            return _rtManualAdj.GetNonRecDeprecWithAddons(covID);
        }

        public double GetRemovalDeprecWithAddonsByCov(int covID)
        {
            return _removalDeprecWithAddons.GetAmountByID(covID);
        }

        public double GetTotalDeprecWithAddonsByCov(int covID)
        {
            return _totalDeprecWithAddons.GetAmountByID(covID);
        }

        public double GetActualRecDeprecWithAddonsByCov(int covID)
        {
            return _actualRecDeprecWithAddons.GetAmountByID(covID);
        }

        /// <summary>
        /// Returns the stored category count; the category getters below pass catIdx straight
        /// through without checking it against this count.
        /// </summary>
        public int GetAddonsByCatCount()
        {
            return _numAddonCat;
        }

        /// <summary>
        /// Category total across coverages: catIdx is the right key, so GetTotalByRightID
        /// aggregates it over every coverage on the left.
        /// </summary>
        public double GetAddons1BaseByCategory(int catIdx)
        {
            return _addons1BaseByCovAndCat.GetTotalByRightID(catIdx);
        }

        /// <summary>
        /// Base and BaseTotal are separate two-key fields; the Total variant is read from its own
        /// storage, not derived from the plain base.
        /// </summary>
        public double GetAddons1BaseTotalByCategory(int catIdx)
        {
            return _addons1BaseTotalByCovAndCat.GetTotalByRightID(catIdx);
        }

        /// <summary>
        /// The parameters arrive as (catIdx, covID) but the breakdown is read as (covID, catIdx),
        /// because coverage is the left key; the other ByCategoryByCov getters reorder the same
        /// way.
        /// </summary>
        public double GetAddons1BaseByCategoryByCov(int catIdx, int covID)
        {
            return _addons1BaseByCovAndCat.GetAmountByID(covID, catIdx);
        }

        public double GetAddons1BaseTotalByCategoryByCov(int catIdx, int covID)
        {
            return _addons1BaseTotalByCovAndCat.GetAmountByID(covID, catIdx);
        }

        public double GetAddons1BaseByCov(int covID)
        {
            return _addons1Base.GetAmountByID(covID);
        }

        public double GetAddons1AmountByCategory(int catIdx)
        {
            return _addons1AmountByCovAndCat.GetTotalByRightID(catIdx);
        }

        public double GetAddons1AmountTotalByCategory(int catIdx)
        {
            return _addons1AmountTotalByCovAndCat.GetTotalByRightID(catIdx);
        }

        public double GetAddons1AmountByCategoryByCov(int catIdx, int covID)
        {
            return _addons1AmountByCovAndCat.GetAmountByID(covID, catIdx);
        }

        public double GetAddons1AmountTotalByCategoryByCov(int catIdx, int covID)
        {
            return _addons1AmountTotalByCovAndCat.GetAmountByID(covID, catIdx);
        }

        public double GetAddons1AmountByCov(int covID)
        {
            return _addons1Amount.GetAmountByID(covID);
        }

        public double GetAddons1BSCBaseByCov(int covID)
        {
            return _addons1BSCBase.GetAmountByID(covID);
        }

        public double GetAddons1BSCAmountByCov(int covID)
        {
            return _addons1BSCAmount.GetAmountByID(covID);
        }

        /// <summary>
        /// Reads _addons1NoPwiWithPlFeesAmount, the no-PWI amount stored with price-list fees.
        /// </summary>
        public double GetAddons1NoPWIAmountByCov(int covID)
        {
            return _addons1NoPwiWithPlFeesAmount.GetAmountByID(covID);
        }

        public double GetAddons1WithPermitAndFeesBaseByCov(int covID)
        {
            return _addons1WithPermitAndFeesBase.GetAmountByID(covID);
        }

        public double GetAddons1WithPermitAndFeesAmountByCov(int covID)
        {
            return _addons1WithPermitAndFeesAmount.GetAmountByID(covID);
        }

        public double GetAddons1WithPermitAndFeesNoPwiBaseByCov(int covID)
        {
            return _addons1WithPermitAndFeesNoPwiBase.GetAmountByID(covID);
        }

        public double GetAddons1WithPermitAndFeesNoPwiAmountByCov(int covID)
        {
            return _addons1WithPermitAndFeesNoPwiAmount.GetAmountByID(covID);
        }

        /// <summary>
        /// The no-PWI, PWI-only and combined NoPf/NoBsc amounts are three separately stored fields;
        /// unlike GetRCVWithAddonsNoBscNoPwiByCov, none of them is derived by subtraction here.
        /// </summary>
        public double GetAddons1NoPwiNoPermitAndFeesNoBscAmountByCov(int covID)
        {
            return _addons1NoPwiNoPfNoBscAmount.GetAmountByID(covID);
        }

        public double GetAddons1PwiOnlyNoPermitAndFeesNoBscAmountByCov(int covID)
        {
            return _addons1PwiOnlyNoPfNoBscAmount.GetAmountByID(covID);
        }

        public double GetAddons1NoPermitAndFeesNoBscAmountByCov(int covID)
        {
            return _addons1NoPfNoBscAmount.GetAmountByID(covID);
        }

        /// <summary>
        /// Each addons1 variant (with depreciation, no PWI, recoverable, non-recoverable, on
        /// depreciation) comes as a Base/Amount pair backed by two distinct fields.
        /// </summary>
        public double GetAddons1WithDeprecBaseByCov(int covID)
        {
            return _addons1WithDeprecBase.GetAmountByID(covID);
        }

        public double GetAddons1WithDeprecAmountByCov(int covID)
        {
            return _addons1WithDeprecAmount.GetAmountByID(covID);
        }

        public double GetAddons1NoPWIWithDeprecBaseByCov(int covID)
        {
            return _addons1NoPWIWithDeprecBase.GetAmountByID(covID);
        }

        public double GetAddons1NoPWIWithDeprecAmountByCov(int covID)
        {
            return _addons1NoPWIWithDeprecAmount.GetAmountByID(covID);
        }

        public double GetAddons1RecoverableBaseByCov(int covID)
        {
            return _addons1RecoverableBase.GetAmountByID(covID);
        }

        public double GetAddons1RecoverableAmountByCov(int covID)
        {
            return _addons1RecoverableAmount.GetAmountByID(covID);
        }

        public double GetAddons1NonRecoverableBaseByCov(int covID)
        {
            return _addons1NonRecoverableBase.GetAmountByID(covID);
        }

        public double GetAddons1NonRecoverableAmountByCov(int covID)
        {
            return _addons1NonRecoverableAmount.GetAmountByID(covID);
        }

        public double GetAddons1WithNonRecoverableDeprecBaseByCov(int covID)
        {
            return _addons1WithNonRecoverableDeprecBase.GetAmountByID(covID);
        }

        public double GetAddons1WithNonRecoverableDeprecAmountByCov(int covID)
        {
            return _addons1WithNonRecoverableDeprecAmount.GetAmountByID(covID);
        }

        public double GetAddons1NoPWIWithNonRecoverableDeprecBaseByCov(int covID)
        {
            return _addons1NoPWIWithNonRecoverableDeprecBase.GetAmountByID(covID);
        }

        public double GetAddons1NoPWIWithNonRecoverableDeprecAmountByCov(int covID)
        {
            return _addons1NoPWIWithNonRecoverableDeprecAmount.GetAmountByID(covID);
        }

        public double GetAddons1OnDeprecBaseByCov(int covID)
        {
            return _addons1OnDeprecBase.GetAmountByID(covID);
        }

        /// <summary>
        /// This amount is one of the two addon terms summed in GetEBRCBDepreciationByCov.
        /// </summary>
        public double GetAddons1OnDeprecAmountByCov(int covID)
        {
            return _addons1OnDeprecAmount.GetAmountByID(covID);
        }

        public double GetAddons1PermitAndFeesBaseByCov(int covID)
        {
            return _addons1PermitAndFeesBase.GetAmountByID(covID);
        }

        public double GetAddons1PermitAndFeesAmountByCov(int covID)
        {
            return _addons1PermitAndFeesAmount.GetAmountByID(covID);
        }

        public double GetAddons1PriceListFeesAmountByCov(int covID)
        {
            return _addons1PlFeesAmount.GetAmountByID(covID);
        }

        public double GetAddons1AdditionalChargesAmountByCov(int covID)
        {
            // Unlike GetAdditionalChargesByCov, both operands are rounded to two places before
            // subtracting. Example: 12.346 rounds to 12.35 and 4.121 rounds to 4.12, giving 8.23.
            return SysMath.Round(SysMath.Round(_addons1PermitAndFeesAmount.GetAmountByID(covID), 2) - SysMath.Round(_addons1PlFeesAmount.GetAmountByID(covID), 2), 2);
        }

        public double GetAddons1PWIBaseByCov(int covID)
        {
            return _addons1PWIBase.GetAmountByID(covID);
        }

        public double GetAddons1PWIAmountByCov(int covID)
        {
            return _addons1PWIAmount.GetAmountByID(covID);
        }

        /// <summary>
        /// Addons2 getters follow the Addons1 getters of the same suffix, each reading its own
        /// addons2 field, so the two addon sets never share storage.
        /// </summary>
        public double GetAddons2BaseByCov(int covID)
        {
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

        /// <summary>
        /// Reads _addons2NoPwiWithPlFeesAmount, matching the addons1 no-PWI getter.
        /// </summary>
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

        /// <summary>
        /// Three separately stored addons2 amounts, as for addons1: no PWI, PWI only, and combined,
        /// all without permit-and-fees and BSC.
        /// </summary>
        public double GetAddons2NoPwiNoPermitAndFeesNoBscAmountByCov(int covID)
        {
            return _addons2NoPwiNoPfNoBscAmount.GetAmountByID(covID);
        }

        public double GetAddons2PwiOnlyNoPermitAndFeesNoBscAmountByCov(int covID)
        {
            return _addons2PwiOnlyNoPfNoBscAmount.GetAmountByID(covID);
        }

        public double GetAddons2NoPermitAndFeesNoBscAmountByCov(int covID)
        {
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

        /// <summary>
        /// Recoverable and non-recoverable addons2 figures each come as a Base/Amount pair, read
        /// from their own fields.
        /// </summary>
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

        /// <summary>
        /// Base counterpart of the addons2 on-depreciation amount that GetEBRCBDepreciationByCov
        /// adds to the addons1 amount.
        /// </summary>
        public double GetAddons2OnDeprecBaseByCov(int covID)
        {
            return _addons2OnDeprecBase.GetAmountByID(covID);
        }
    }
}
