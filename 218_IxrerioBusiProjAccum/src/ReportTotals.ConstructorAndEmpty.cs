/*
 * Builds the report-totals holder for one estimate and resets its accumulators to an empty state.
 * The constructor keeps the amounts container, reads the coverage list and three cached flags from
 * its estimate data, then calls Empty, and only after that creates the manual-adjustment helper
 * around the finished instance. Empty reads the sales-tax count and the addon-category count, then
 * swaps each breakdown field for a new, empty object and zeroes the scalar labor, material,
 * equipment and soft-cost sums. Two lazily cached tax-number lists and a lookup that sums a
 * breakdown over the coverages of one base type follow.
 */
namespace Ixrerio.Busi.ProjAccum
{
	#region Namespace Imports

	using System;
	using System.Collections.Generic;
	using Core.Sys;
	using Busi.EstimateData;
	using Busi.Monetary;
	using Busi.PL;
	using Data;
    using Data.Res;
    using Data.Contact;
    using Data.ProjDoc;
	using Data.ProjPLShared;
	using Data.PLDoc;

    #endregion

	/// <summary>
	/// Class containing all report totals.
	/// </summary>
	/// <remarks>
	/// This class should not know about estimate data, code block totals or
	/// anything as its only goal in life is to make report totals available.
	/// </remarks>
	/// <seealso cref="AccumReportTotals" />
	public partial class ReportTotals
	{
        // The member fields (_projAmts, _covs, _taxNums, _addonsOnTaxTaxNums, _isCanada, _isSF,
        // _useNew28Calc) are declared once, in ReportTotals.cs.

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="projAmts">Container for the estimates data and summary totals.</param>
		/// <param name="totals">totals, already adjusted, of the estimate</param>
		public ReportTotals([NotNull]ProjAmounts projAmts, [NotNull]ActivityBreakdown totals)
		{
		    // Must be stored before anything else, because the lines below and Empty all read the
		    // estimate data through this field rather than through the parameter.
		    _projAmts = projAmts;
			// The coverage collection is read once here and kept for the object's lifetime; Empty
			// does not refresh it. GetAmountFromCovType walks it by position, so its order defines
			// which breakdown slot belongs to which coverage.
			_covs = _projAmts.EstData.GetCoverageIDsAndTypes();

			// performance
			_isCanada = _projAmts.EstData.Client.Addresses.IsCanada();
			// True only when the profile code equals this exact string, using C#'s ordinal,
			// case-sensitive string equality. Like the other flags here, it is computed once per
			// instance and is not recomputed by Empty.
			_isSF = _projAmts.EstData.Info.ProfileCode == "2T";
			_useNew28Calc = projAmts.EstData.IsDefect28ResetRepriceFlagSet();

		    // Empty runs from the constructor so that every accumulator exists before the
		    // manual-adjustment helper is built on the next line. It also needs the summary
		    // totals, which are not stored on the instance and so must be passed again on any
		    // later reset.
		    this.Empty(totals);
			// Receives this instance after Empty has populated every field, so the helper sees
			// fully built breakdowns rather than nulls.
			_rtManualAdj = new ReportTotalManualAdjustments(this);
		}

		/// <summary>
		/// Resets the instance by allocating new objects rather than clearing the old ones. Any
		/// reference to an earlier breakdown that was taken before the call therefore still points
		/// at the old object, with its old values. The coverage list, the three flags and the two
		/// cached tax-number lists are left as they were.
		/// </summary>
		internal void Empty([NotNull]ActivityBreakdown totals)
		{
		    // The tax count is refreshed on every reset from the current sales-tax collection,
		    // unlike the cached lists behind TaxNumbers and AddonsOnTaxTaxNumbers.
		    _numTaxes = _projAmts.EstData.SalesTaxes.Count;

            // The summed values are requested with the RCV value type; only the addon count is
            // taken from the result, so the value type matters only insofar as it affects that
            // count.
            var sumValues = new ActBDCalcSumValues { vType = ValueType.RCV };
		    // If the breakdown has no addon categories this becomes zero.
		    _numAddonCat = totals.GetSummedEPD(sumValues).AddonsCount;

			// The single-key breakdowns hold one double per coverage ID, as the by-coverage
			// getters at the bottom of the file read them with GetAmountByID.
			_itemTotal = new BreakdownByIdDoubleVal();
			_labMins = new BreakdownByIdDoubleVal();
			_itemTotalPWI = new BreakdownByIdDoubleVal();
			_itemTotalNoPWI = new BreakdownByIdDoubleVal();
			_itemTotalWithAddonsOnTaxTaxesPwi = new BreakdownByIdDoubleVal();
			_itemTotalWithAddonsOnTaxTaxesNoPwi = new BreakdownByIdDoubleVal();
			_itemTotalReplServ = new BreakdownByIdDoubleVal();
			_itemTotalWithAddons = new BreakdownByIdDoubleVal();
            _itemTotalWithPermitFees = new BreakdownByIdDoubleVal();
            _itemTotalNoPwiWithPermitFees = new BreakdownByIdDoubleVal();
			_nonContSuppliedTotalWithTax = new BreakdownByIdDoubleVal();
			_bsc = new BreakdownByIdDoubleVal();
			_bscPWI = new BreakdownByIdDoubleVal();
			_bscWithAddonsOnTaxTax = new BreakdownByIdDoubleVal();
			_bscWithAddonsOnTaxTaxPwi = new BreakdownByIdDoubleVal();
			_bscWithAddonsAndTax = new BreakdownByIdDoubleVal();
			_subtotal = new BreakdownByIdDoubleVal();
			_subtotalPWI = new BreakdownByIdDoubleVal();
			_subtotalNoPWI = new BreakdownByIdDoubleVal();
			_subtotalWithAddons = new BreakdownByIdDoubleVal();
			_subtotalWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
			_subtotalWithAddonsOnTaxTaxesNoPWI = new BreakdownByIdDoubleVal();
			_subtotalWithAddonsOnTaxTaxesPWI = new BreakdownByIdDoubleVal();
			// The sales-tax amount and base breakdowns use the two-key type, so each entry is
			// addressed by a pair of IDs instead of one coverage ID.
			_salesTaxLineItemAmount = new BreakdownByTwoIDs();
			_salesTaxItemReplServAmount = new BreakdownByTwoIDs();
			_salesTaxSubtotalAmount = new BreakdownByTwoIDs();
			_salesTaxSubtotalPWIAmount = new BreakdownByTwoIDs();
			_salesTaxSubtotalNoPwiNoPfAmount = new BreakdownByTwoIDs();
			_salesTaxAmount = new BreakdownByTwoIDs();
			_salesTaxNoPwiAmount = new BreakdownByTwoIDs();
			_salesTaxPWIAmount = new BreakdownByTwoIDs();
			_salesTaxAmountNoPwiNoPf = new BreakdownByTwoIDs();
            _salesTaxAmountNoPwiNoAddlCharges = new BreakdownByTwoIDs();
            _salesTaxAmountNoPwiNoPfNoBsc = new BreakdownByTwoIDs();
            _salesTaxAmountPwiOnlyNoPfNoBsc = new BreakdownByTwoIDs();
            _salesTaxAmountNoPfNoBsc = new BreakdownByTwoIDs();
			_salesTaxPfAmount = new BreakdownByTwoIDs();
			_salesTaxWNonRecDeprAmount = new BreakdownByTwoIDs();
			_salesTaxNoPWIWNonRecDeprAmount = new BreakdownByTwoIDs();
			_salesTaxMaterialAmount = new BreakdownByTwoIDs();
			_salesTaxNonMaterialAmount = new BreakdownByTwoIDs();
			_salesTaxNonMaterialOnAddonsAmount = new BreakdownByTwoIDs();
			_salesTaxContSuppliedAmount = new BreakdownByTwoIDs();
			_salesTaxCSDivMatAmount = new BreakdownByTwoIDs();
			_salesTaxCSDivMatOnAddonsAmount = new BreakdownByTwoIDs();
			_salesTaxNonContSuppliedAmount = new BreakdownByTwoIDs();
			_salesTaxNCSDivMatAmount = new BreakdownByTwoIDs();
			_salesTaxNCSDivMatOnAddonsAmount = new BreakdownByTwoIDs();
			_salesTaxAddonsAmount = new BreakdownByTwoIDs();
			_salesTaxAddonsAmountNoPWI = new BreakdownByTwoIDs();
			_salesTaxAddonsMinusNRDeprAmount = new BreakdownByTwoIDs();
			_salesTaxAddonsACVAmount = new BreakdownByTwoIDs();
			_salesTaxAddonsRecDeprAmount = new BreakdownByTwoIDs();
			_salesTaxAddonsNonRecDeprAmount = new BreakdownByTwoIDs();
			_salesTaxAddonsDeprAmount = new BreakdownByTwoIDs();
			_salesTaxOnAddonsOnPWIAmount = new BreakdownByTwoIDs();
			_salesTaxOnDeprAmount = new BreakdownByTwoIDs();
			_salesTaxOnRecDeprAmount = new BreakdownByTwoIDs();
			_salesTaxOnNRecDeprAmount = new BreakdownByTwoIDs();
			_salesTaxLineItemBase = new BreakdownByTwoIDs();
			_salesTaxSubtotalBase = new BreakdownByTwoIDs();
			_salesTaxSubtotalPWIBase = new BreakdownByTwoIDs();
			_salesTaxSubtotalNoPwiNoPfBase = new BreakdownByTwoIDs();
			_salesTaxBase = new BreakdownByTwoIDs();
			_salesTaxNoPwiBase = new BreakdownByTwoIDs();
			_salesTaxPWIBase = new BreakdownByTwoIDs();
			_salesTaxBaseNoPwiNoPf = new BreakdownByTwoIDs();
			_salesTaxPfBase = new BreakdownByTwoIDs();
			_salesTaxAddonsBase = new BreakdownByTwoIDs();
			_salesTaxAddonsBaseNoPWI = new BreakdownByTwoIDs();
			_salesTaxAddonsMinusNRDeprBase = new BreakdownByTwoIDs();
			_salesTaxAddonsACVBase = new BreakdownByTwoIDs();
			_salesTaxMaterialBase = new BreakdownByTwoIDs();
			_salesTaxNonMaterialBase = new BreakdownByTwoIDs();
			_salesTaxNonMaterialOnAddonsBase = new BreakdownByTwoIDs();
			_salesTaxContSuppliedBase = new BreakdownByTwoIDs();
			_salesTaxCSDivMatBase = new BreakdownByTwoIDs();
			_salesTaxCSDivMatOnAddonsBase = new BreakdownByTwoIDs();
			_salesTaxNonContSuppliedBase = new BreakdownByTwoIDs();
			_salesTaxNCSDivMatBase = new BreakdownByTwoIDs();
			_salesTaxNCSDivMatOnAddonsBase = new BreakdownByTwoIDs();
			// The fields from here onward return to single-key breakdowns, covering totals with
			// taxes, RCV, depreciation, fees and settlement figures.
			_itemTotalWithTaxes = new BreakdownByIdDoubleVal();
			_itemTotalReplServWithTaxes = new BreakdownByIdDoubleVal();
			_rcvNoTaxesNoAddons = new BreakdownByIdDoubleVal();
			_rcvNoTaxesNoAddonsNoPwi = new BreakdownByIdDoubleVal();
			_rcv = new BreakdownByIdDoubleVal();
			_rcvPWI = new BreakdownByIdDoubleVal();
			_rcvNoPWI = new BreakdownByIdDoubleVal();
			_rcvWithTaxesAndAddonsNoPF = new BreakdownByIdDoubleVal();
			_rcvReplServ = new BreakdownByIdDoubleVal();
			_rcvReplServOwedByInsured = new BreakdownByIdDoubleVal();
			_rcvReplServOwedByInsuredSF = new BreakdownByIdDoubleVal();
			_advancePmts = new BreakdownByIdDoubleVal();
            _advancePmtsAdjACV = new BreakdownByIdDoubleVal();
            _advancePmtsAdjRC = new BreakdownByIdDoubleVal();
            _advancePmtsResidual = new BreakdownByIdDoubleVal();
            _advancePmtsResidualRCPWI = new BreakdownByIdDoubleVal();
            _advancePmtsResidualAdj = new BreakdownByIdDoubleVal();
            _advancePmtsResidualRCPWIAdj = new BreakdownByIdDoubleVal();
            _advancePmtsResidualACVPWI = new BreakdownByIdDoubleVal();
            _advancePmtsResidualACVPWIAdj = new BreakdownByIdDoubleVal();
			_ptDeds = new BreakdownByIdDoubleVal();
			_rcvWithAddonsNoBSC = new BreakdownByIdDoubleVal();
			_rcvWithAddonsNoBscPwi = new BreakdownByIdDoubleVal();
			_rcvWithAddonsNoPWI = new BreakdownByIdDoubleVal();
			_rcvWithAddonsAndPlFeesNoPWI = new BreakdownByIdDoubleVal();
			_rcvWithAddonsPWI = new BreakdownByIdDoubleVal();
			_pmtFees = new BreakdownByIdDoubleVal();
			_pmtFeesWithAddonsAndTax = new BreakdownByIdDoubleVal();
			_plFees = new BreakdownByIdDoubleVal();
			_plFeesWithTaxAndAddons = new BreakdownByIdDoubleVal();
			_rcvWithPermitAndFees = new BreakdownByIdDoubleVal();
            _rcvWithPermitAndFeesNoPwi = new BreakdownByIdDoubleVal();
			_homeownerTotal = new BreakdownByIdDoubleVal();
			_contractorTotal = new BreakdownByIdDoubleVal();
			_recDeprecNoTaxes = new BreakdownByIdDoubleVal();
			_nonRecDeprecNoTaxes = new BreakdownByIdDoubleVal();
			_totalDeprecNoTaxes = new BreakdownByIdDoubleVal();
			_recDeprecWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
			_nonRecDeprecWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
			_totalDeprecWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
			_recoverableDeprec = new BreakdownByIdDoubleVal();
			_nonRecoverableDeprec = new BreakdownByIdDoubleVal();
			_totalDeprec = new BreakdownByIdDoubleVal();
			_recoverableDeprecWithAddons = new BreakdownByIdDoubleVal();
			_nonRecoverableDeprecWithAddons = new BreakdownByIdDoubleVal();
			_removalDeprecWithAddons = new BreakdownByIdDoubleVal();
			_totalDeprecWithAddons = new BreakdownByIdDoubleVal();
			_actualRecDeprecWithAddons = new BreakdownByIdDoubleVal();
			_ebrcbRecDepr = new BreakdownByIdDoubleVal();
			_sfSummaryRecDeprec = new BreakdownByIdDoubleVal();
            // The two addon groups are allocated in parallel, with matching Base and Amount fields
            // for each variant. Only the first group has by-coverage-and-category breakdowns,
            // allocated just below with the two-key type.
            _addons1Base = new BreakdownByIdDoubleVal();
            _addons1Amount = new BreakdownByIdDoubleVal();
            _addons1BaseByCovAndCat = new BreakdownByTwoIDs();
            _addons1BaseTotalByCovAndCat = new BreakdownByTwoIDs();
            _addons1AmountByCovAndCat = new BreakdownByTwoIDs();
            _addons1AmountTotalByCovAndCat = new BreakdownByTwoIDs();
            _addons1BSCBase = new BreakdownByIdDoubleVal();
            _addons1BSCAmount = new BreakdownByIdDoubleVal();
            _addons1NoPWIAmount = new BreakdownByIdDoubleVal();
            _addons1NoPwiWithPlFeesAmount = new BreakdownByIdDoubleVal();
            _addons1WithPermitAndFeesBase = new BreakdownByIdDoubleVal();
            _addons1WithPermitAndFeesAmount = new BreakdownByIdDoubleVal();
            _addons1WithPermitAndFeesNoPwiBase = new BreakdownByIdDoubleVal();
            _addons1WithPermitAndFeesNoPwiAmount = new BreakdownByIdDoubleVal();
            _addons1NoPwiNoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons1PwiOnlyNoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons1NoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons1WithDeprecBase = new BreakdownByIdDoubleVal();
            _addons1WithDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1NoPWIWithDeprecBase = new BreakdownByIdDoubleVal();
            _addons1NoPWIWithDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1RecoverableBase = new BreakdownByIdDoubleVal();
            _addons1RecoverableAmount = new BreakdownByIdDoubleVal();
            _addons1NonRecoverableBase = new BreakdownByIdDoubleVal();
            _addons1NonRecoverableAmount = new BreakdownByIdDoubleVal();
            _addons1WithNonRecoverableDeprecBase = new BreakdownByIdDoubleVal();
            _addons1WithNonRecoverableDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1NoPWIWithNonRecoverableDeprecBase = new BreakdownByIdDoubleVal();
            _addons1NoPWIWithNonRecoverableDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1OnDeprecBase = new BreakdownByIdDoubleVal();
            _addons1OnDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1PermitAndFeesBase = new BreakdownByIdDoubleVal();
            _addons1PermitAndFeesAmount = new BreakdownByIdDoubleVal();
            _addons1PlFeesAmount = new BreakdownByIdDoubleVal();
            _addons1PWIBase = new BreakdownByIdDoubleVal();
            _addons1PWIAmount = new BreakdownByIdDoubleVal();
            // The second addon group mirrors the first one's variants, except for the
            // by-coverage-and-category breakdowns.
            _addons2Base = new BreakdownByIdDoubleVal();
            _addons2Amount = new BreakdownByIdDoubleVal();
            _addons2BSCBase = new BreakdownByIdDoubleVal();
            _addons2BSCAmount = new BreakdownByIdDoubleVal();
            _addons2NoPWIAmount = new BreakdownByIdDoubleVal();
            _addons2NoPwiWithPlFeesAmount = new BreakdownByIdDoubleVal();
            _addons2WithPermitAndFeesBase = new BreakdownByIdDoubleVal();
            _addons2WithPermitAndFeesAmount = new BreakdownByIdDoubleVal();
            _addons2WithPermitAndFeesNoPwiBase = new BreakdownByIdDoubleVal();
            _addons2WithPermitAndFeesNoPwiAmount = new BreakdownByIdDoubleVal();
            _addons2NoPwiNoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons2PwiOnlyNoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons2NoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons2WithDeprecBase = new BreakdownByIdDoubleVal();
            _addons2WithDeprecAmount = new BreakdownByIdDoubleVal();
            _addons2NoPWIWithDeprecBase = new BreakdownByIdDoubleVal();
            _addons2NoPWIWithDeprecAmount = new BreakdownByIdDoubleVal();
            _addons2RecoverableBase = new BreakdownByIdDoubleVal();
            _addons2RecoverableAmount = new BreakdownByIdDoubleVal();
            _addons2NonRecoverableBase = new BreakdownByIdDoubleVal();
            _addons2NonRecoverableAmount = new BreakdownByIdDoubleVal();
            _addons2WithNonRecoverableDeprecBase = new BreakdownByIdDoubleVal();
            _addons2WithNonRecoverableDeprecAmount = new BreakdownByIdDoubleVal();
            _addons2NoPWIWithNonRecoverableDeprecBase = new BreakdownByIdDoubleVal();
            _addons2NoPWIWithNonRecoverableDeprecAmount = new BreakdownByIdDoubleVal();
            _addons2OnDeprecBase = new BreakdownByIdDoubleVal();
            _addons2OnDeprecAmount = new BreakdownByIdDoubleVal();
            _addons2PermitAndFeesBase = new BreakdownByIdDoubleVal();
            _addons2PermitAndFeesAmount = new BreakdownByIdDoubleVal();
            _addons2PlFeesAmount = new BreakdownByIdDoubleVal();
            _addons2PWIBase = new BreakdownByIdDoubleVal();
            _addons2PWIAmount = new BreakdownByIdDoubleVal();
			_rcvWithPFAndAddons = new BreakdownByIdDoubleVal();
			_rcvWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
			_acvNRWithPFAndAddons = new BreakdownByIdDoubleVal();
			_acvNRWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
			_acvWithPFAndAddons = new BreakdownByIdDoubleVal();
			_acvWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
			_acvWithAddons = new BreakdownByIdDoubleVal();
			_acvWithAddonsNoBSC = new BreakdownByIdDoubleVal();
			_acvWithAddonsNoBscNoPwi = new BreakdownByIdDoubleVal();
			_acvNoPWIWithAddons = new BreakdownByIdDoubleVal();
			_acvNoTaxesNoAddons = new BreakdownByIdDoubleVal();
			_acvNoTaxesNoAddonsNoPwi = new BreakdownByIdDoubleVal();
			_acvNoBSC = new BreakdownByIdDoubleVal();
			_acvSubtotal = new BreakdownByIdDoubleVal();
			_acvSubtotalNoPWI = new BreakdownByIdDoubleVal();
			_acv = new BreakdownByIdDoubleVal();
			_acvNoPWI = new BreakdownByIdDoubleVal();
			_coinsACV = new BreakdownByIdDoubleVal();
			_coinsACVAdj = new BreakdownByIdDoubleVal();
			_coinsRC = new BreakdownByIdDoubleVal();
			_coinsRCAdj = new BreakdownByIdDoubleVal();
			_coinsRCPWI = new BreakdownByIdDoubleVal();
			_coinsRCAdjPWI = new BreakdownByIdDoubleVal();
			_coinsACVPWI = new BreakdownByIdDoubleVal();
			_coinsACVAdjPWI = new BreakdownByIdDoubleVal();
			_amtOverLimitsACV = new BreakdownByIdDoubleVal();
			_amtOverLimitsACVAdj = new BreakdownByIdDoubleVal();
			_amtOverLimitsFullRC = new BreakdownByIdDoubleVal();
			_amtOverLimitsRC = new BreakdownByIdDoubleVal();
			_amtOverLimitsRCAdj = new BreakdownByIdDoubleVal();
			_amtOverLimitsRes = new BreakdownByIdDoubleVal();
			_amtOverLimitsResAdj = new BreakdownByIdDoubleVal();
			_amtOverLimitsResACVPWI = new BreakdownByIdDoubleVal();
			_amtOverLimitsResACVPWIAdj = new BreakdownByIdDoubleVal();
			_amtOverLimitsResRCPWI = new BreakdownByIdDoubleVal();
			_amtOverLimitsResRCPWIAdj = new BreakdownByIdDoubleVal();
			_amtOverLimitsRCDiff = new BreakdownByIdDoubleVal();
			_deduct = new BreakdownByIdDoubleVal();
			_deductAdjACV = new BreakdownByIdDoubleVal();
			_deductAdjRC = new BreakdownByIdDoubleVal();
			_deductFullResidual = new BreakdownByIdDoubleVal();
			_deductResidualRCPWI = new BreakdownByIdDoubleVal();
			_deductResidual = new BreakdownByIdDoubleVal();
			_deductResidualRCPWIAdj = new BreakdownByIdDoubleVal();
			_deductResidualACVPWI = new BreakdownByIdDoubleVal();
			_deductResidualACVPWIAdj = new BreakdownByIdDoubleVal();
			_deductAbsorbed = new BreakdownByIdDoubleVal();
			_srAdjACV = new BreakdownByIdDoubleVal();
			_srAdjRC = new BreakdownByIdDoubleVal();
			_srFullResidual = new BreakdownByIdDoubleVal();
			_srResidualRCPWI = new BreakdownByIdDoubleVal();
			_srResidual = new BreakdownByIdDoubleVal();
			_srResidualRCPWIAdj = new BreakdownByIdDoubleVal();
			_srResidualACVPWI = new BreakdownByIdDoubleVal();
			_srResidualACVPWIAdj = new BreakdownByIdDoubleVal();
			_salvageInsured = new BreakdownByIdDoubleVal();
			_salvageSalvor = new BreakdownByIdDoubleVal();
			_pwiTotalWithRecDeprTotal = new BreakdownByIdDoubleVal();
			_acvtNoSalv = new BreakdownByIdDoubleVal();
			_acvSettlement = new BreakdownByIdDoubleVal();
			_acvtSettlement = new BreakdownByIdDoubleVal();
			_acvNoPWIWithAddonsNoDedNoSR = new BreakdownByIdDoubleVal();
			_acvtNoPWIWithAddons = new BreakdownByIdDoubleVal();
			_nacvpNoPWIWithAddons = new BreakdownByIdDoubleVal();
			_factoredTotal = new BreakdownByIdDoubleVal();
			_factorDeduction = new BreakdownByIdDoubleVal();
			_netClaimACV = new BreakdownByIdDoubleVal();
			_netClaimRC = new BreakdownByIdDoubleVal();
			_netClaimWithRecoverable = new BreakdownByIdDoubleVal();
			_netClaimWithRecoverableAndPWI = new BreakdownByIdDoubleVal();
			_actualPWIAvailable = new BreakdownByIdDoubleVal();
			_netClaimRCSOL = new BreakdownByIdDoubleVal();
			_addlAmt = new BreakdownByIdDoubleVal();
			_addlAmtSubtotalNoPWIWithAddons = new BreakdownByIdDoubleVal();
			_addlAmtSubtotalNoPWIWithAddonsCanadian = new BreakdownByIdDoubleVal();
			_tmaaaiiPWIWithAddons = new BreakdownByIdDoubleVal();
			_tmaaaiiPWIWithAddonsCanadian = new BreakdownByIdDoubleVal();
			_taociiPWINeg = new BreakdownByIdDoubleVal();
			_taociiPWINegCanadian = new BreakdownByIdDoubleVal();
			_taociiPWI = new BreakdownByIdDoubleVal();
			_taociiPWICanadian = new BreakdownByIdDoubleVal();
			_totalContractorCosts = new BreakdownByIdDoubleVal();
			_netContractorPayment = new BreakdownByIdDoubleVal();
			_laborHoursTotal = new BreakdownByIdDoubleVal();
			_laborHoursTotalPwi = new BreakdownByIdDoubleVal();
			_unadjLaborHoursTotal = new BreakdownByIdDoubleVal();
			_unadjLaborHoursTotalPwi = new BreakdownByIdDoubleVal();
			_laborUnitsTotal = new BreakdownByIdDoubleVal();
			_laborUnitsTotalPwi = new BreakdownByIdDoubleVal();
			_hmOwLaborHoursTotal = new BreakdownByIdDoubleVal();
			_hmOwLaborHoursTotalPwi = new BreakdownByIdDoubleVal();
			// The trade, category and MideVia totals are separate aggregate objects, also replaced
			// with new instances on each reset.
			_tradeSummaryTotals = new TradeSummaryTotals();
			_catTotals = new CategoryReportTotals();
			_MideViaTotals = new MideViaTotals();
			// Unlike the breakdowns, this field is cleared to null instead of being given a new
			// object.
			_rtByCovBaseType = null;
			// The scalar sums below are plain doubles, reset to zero rather than reallocated.
			_restoredMatExtracted = 0d;
			_restoredMatRestored = 0d;
			_labNoFees = 0d;
			_labNoFeesNoPwi = 0d;
			_matNoFees = 0d;
			_matNoFeesNoPwi = 0d;
			_eqpNoFees = 0d;
			_eqpNoFeesNoPwi = 0d;
			_softCostsNoFees = 0d;
			_softCostsNoFeesNoPwi = 0d;
			// Number of places to round base on for rounding to embedded totals only
			_rcvWithPermitAndFees.RoundingPlacesForTotals = 2;
			// These settings must follow the allocations above, because each reset creates new
			// objects that do not carry the previous setting. Only the two
			// RCV-with-permit-and-fees totals and the four addon permit-and-fees Amount breakdowns
			// get two places; their Base counterparts keep their default setting.
			_rcvWithPermitAndFeesNoPwi.RoundingPlacesForTotals = 2;
            _addons1WithPermitAndFeesAmount.RoundingPlacesForTotals = 2;
            _addons2WithPermitAndFeesAmount.RoundingPlacesForTotals = 2;
            _addons1WithPermitAndFeesNoPwiAmount.RoundingPlacesForTotals = 2;
            _addons2WithPermitAndFeesNoPwiAmount.RoundingPlacesForTotals = 2;
		}

        /// <summary>
        /// Computed on first access and cached in the field. Empty does not clear the cache, so the
        /// list reflects the sales taxes present when it was first read. If GetTaxNums returned
        /// null, the null-coalescing form would call it again on every access.
        /// </summary>
        public List<int> TaxNumbers => _taxNums ?? (_taxNums = _projAmts.EstData.SalesTaxes.GetTaxNums());

	    /// <summary>
	    /// Cached in the same lazy way as TaxNumbers, and likewise not cleared by Empty.
	    /// </summary>
	    public List<int> AddonsOnTaxTaxNumbers => _addonsOnTaxTaxNums ?? (_addonsOnTaxTaxNums = _projAmts.EstData.SalesTaxes.GetAddonsOnTaxTypeTaxes());

        #region Public Methods

        #region Methods to Retrieve Amounts

        /// <summary>
        /// Sums one breakdown over the coverages whose base type matches. It relies on slot i of
        /// the breakdown lining up with position i of the coverage collection. For example, with
        /// coverage types [A, B, A] and amounts [10, 20, 5], type A yields 10 + 5 = 15 and type B
        /// yields 20.
        /// </summary>
        private double GetAmountFromCovType(BreakdownByIdDoubleVal bd, CovBaseType? type)
	    {
	        // A missing breakdown counts as zero instead of throwing.
	        if(bd == null) return 0;

		    //Get all
		    if(!type.HasValue) return bd.GetTotal();
		
		    // Stays zero when no coverage has the requested type, so an unmatched type yields 0
		    // rather than an error.
		    double amt = 0;
		    // Loops over the coverage count, not the breakdown's own size, so the breakdown must
		    // have a slot for each coverage position that is read.
		    for(int i = 0; i < _covs.Count; i ++)
		    {
			    var covType = _covs.Values[i];
			    // The comparison is between nullable values; since type has a value at this point,
			    // a coverage matches only when its type equals it.
			    if(covType == type && type.HasValue)
				    amt += bd.GetNthAmount(i);
		    }
		    return amt;
	    }
        /// <summary>
        /// Reads a single coverage's item total by ID instead of by position, so it does not depend
        /// on the coverage order that GetAmountFromCovType relies on.
        /// </summary>
        public double GetItemTotalByCov(int covID) { return _itemTotal.GetAmountByID(covID); }
        /// <summary>
        /// Same ID-based lookup, applied to the labor-minimum breakdown.
        /// </summary>
        public double GetLaborMinimumsByCov(int covID) { return _labMins.GetAmountByID(covID); }
        /// <summary>
        /// Passing null returns the breakdown's overall total instead of a per-type sum.
        /// </summary>
        public double GetSummedItemTotalByCovType(CovBaseType? type) {return GetAmountFromCovType(_itemTotal, type);}

        #endregion Methods to Retrieve Amounts

        #endregion Public Methods
	}
}
