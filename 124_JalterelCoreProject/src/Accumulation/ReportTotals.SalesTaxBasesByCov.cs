/*
 * Exposes per-coverage read accessors over totals already accumulated in the ReportTotals
 * breakdown fields. Most methods just forward the coverage ID to a breakdown. Single-key
 * breakdowns answer GetAmountByID(covID). Two-key sales-tax and add-on breakdowns answer by
 * coverage plus a tax number or a category index, and filtered sales-tax queries go through
 * GetSalesTaxValueByCovByFilter. A few methods combine values: they pick a breakdown by the _isSF
 * or _isCanada flags or by coverage factoring, subtract one figure from another, or round parts to
 * two decimals before adding them.
 */
namespace Jalterel.Core.Project.Accumulation
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
    using ProjDoc;
	using Jalterel.Core.Calculations;
	using Jalterel.Core.Collections;
	using ResourceStrings.Data;
	
	public	partial class ReportTotals
	{
		/// <summary>
		/// Each ByCovByFilter method passes the filter string first and the coverage ID second to
		/// the shared GetSalesTaxValueByCovByFilter, together with the breakdown to query. Only the
		/// breakdown differs between these methods, so a new variant only needs a new field.
		/// </summary>
		public	double GetSalesTaxAddonsBaseByCovByFilter	(int covID,	String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsBase);
		}
		public	double GetSalesTaxAddonsBaseNoPWIByCovByFilter	(int covID,	String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsBaseNoPWI);
		}
		public	double GetSalesTaxAddonsMinusNRDeprBaseByCovByFilter(int covID,	String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsMinusNRDeprBase);
		}
		public	double GetSalesTaxAddonsACVBaseByCovByFilter	(int covID,	String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsACVBase);
		}
		/// <summary>
		/// ByCovByTax getters read one cell of a two-key breakdown, with the coverage ID as the
		/// left key and the tax number as the right key. For example, covID 3 and taxNum 2 give the
		/// amount stored for tax 2 under coverage 3.
		/// </summary>
		public	double GetSalesTaxLineItemBaseByCovByTax( Int32 covID,	Int32 taxNum) { return _salesTaxLineItemBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxSubtotalBaseByCovByTax( Int32 covID,	Int32 taxNum) { return _salesTaxSubtotalBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxSubtotalPWIBaseByCovByTax( Int32 covID,	Int32 taxNum) { return _salesTaxSubtotalPWIBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxSubtotalNoPwiNoPfBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxSubtotalNoPwiNoPfBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxNoPwiBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxNoPwiBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxPWIBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxPWIBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxBaseNoPwiNoPfByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxBaseNoPwiNoPf.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxPfBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxPfBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxAddonsBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxAddonsBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxAddonsBaseNoPWIByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxAddonsBaseNoPWI.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxAddonsMinusNRDeprBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxAddonsMinusNRDeprBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxAddonsACVBaseByCovByTax( Int32 covID,	Int32 taxNum) { return _salesTaxAddonsACVBase.GetAmountByID(covID, taxNum); }
		/// <summary>
		/// The plain ByCov getters over the same sales-tax breakdowns call GetTotalByLeftID. They
		/// return the breakdown's total for the coverage as left key, not any single tax-number
		/// cell.
		/// </summary>
		public	double GetSalesTaxLineItemBaseByCov	(Int32 covID)	{ return _salesTaxLineItemBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxSubtotalBaseByCov	(Int32 covID)	{ return _salesTaxSubtotalBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxSubtotalPWIBaseByCov	(Int32 covID)	{ return _salesTaxSubtotalPWIBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxSubtotalNoPwiNoPfBaseByCov (Int32 covID) { return _salesTaxSubtotalNoPwiNoPfBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxBaseByCov	(Int32 covID)	{ return _salesTaxBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxNoPwiBaseByCov(Int32 covID)	{ return _salesTaxNoPwiBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxPWIBaseByCov(Int32 covID)	{ return _salesTaxPWIBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxBaseNoPwiNoPfByCov(Int32 covID)	{ return _salesTaxBaseNoPwiNoPf.GetTotalByLeftID(covID); }
		public	double GetSalesTaxPfBaseByCov(Int32 covID)	{ return _salesTaxPfBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxAddonsBaseByCov	(Int32 covID)	{ return _salesTaxAddonsBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxAddonsBaseNoPWIByCov	(Int32 covID)	{ return _salesTaxAddonsBaseNoPWI.GetTotalByLeftID(covID); }
		public	double GetSalesTaxAddonsMinusNRDeprBaseByCov(Int32 covID)	{ return _salesTaxAddonsMinusNRDeprBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxAddonsACVBaseByCov(Int32 covID)	{ return _salesTaxAddonsACVBase.GetTotalByLeftID(covID); }
		
		/// <summary>
		/// The material, non-material, contractor-supplied and non-contractor-supplied bases below
		/// repeat the same three shapes: filtered, per tax number, and per-coverage total.
		/// </summary>
		public	double GetSalesTaxMaterialBaseByCovByFilter(int covID, String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxMaterialBase);
		}
		public	double GetSalesTaxMaterialBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxMaterialBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxMaterialBaseByCov	(Int32 covID)	{ return _salesTaxMaterialBase.GetTotalByLeftID(covID); }
		
		public	double GetSalesTaxNonMaterialBaseByCovByFilter(int covID, String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonMaterialBase);
		}
		/// <summary>
		/// OnAddons variants read their own breakdown, separate from the plain non-material base,
		/// so the two are never combined here.
		/// </summary>
		public	double GetSalesTaxNonMaterialOnAddonsBaseByCovByFilter(int covID, String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonMaterialOnAddonsBase);
		}
		public	double GetSalesTaxNonMaterialBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxNonMaterialBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxNonMaterialOnAddonsBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxNonMaterialOnAddonsBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxNonMaterialBaseByCov	(Int32 covID)	{ return _salesTaxNonMaterialBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxNonMaterialOnAddonsBaseByCov	(Int32 covID)	{ return _salesTaxNonMaterialOnAddonsBase.GetTotalByLeftID(covID); }
		
		public	double GetSalesTaxContSuppliedBaseByCovByFilter(int covID, String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxContSuppliedBase);
		}
		public	double GetSalesTaxCSDivMatBaseByCovByFilter(int covID, String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxCSDivMatBase);
		}
		public	double GetSalesTaxCSDivMatOnAddonsBaseByCovByFilter(int covID, String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxCSDivMatOnAddonsBase);
		}
		public	double GetSalesTaxContSuppliedBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxContSuppliedBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxCSDivMatBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxCSDivMatBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxCSDivMatOnAddonsBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxCSDivMatOnAddonsBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxContSuppliedBaseByCov	(Int32 covID)	{ return _salesTaxContSuppliedBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxCSDivMatBaseByCov	(Int32 covID)	{ return _salesTaxCSDivMatBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxCSDivMatOnAddonsBaseByCov	(Int32 covID)	{ return _salesTaxCSDivMatOnAddonsBase.GetTotalByLeftID(covID); }
		
		public	double GetSalesTaxNonContSuppliedBaseByCovByFilter(int covID, String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonContSuppliedBase);
		}
		public	double GetSalesTaxNCSDivMatBaseByCovByFilter(int covID, String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNCSDivMatBase);
		}
		public	double GetSalesTaxNCSDivMatOnAddonsBaseByCovByFilter(int covID, String filter)
		{
			return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNCSDivMatOnAddonsBase);
		}
		public	double GetSalesTaxNonContSuppliedBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxNonContSuppliedBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxNCSDivMatBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxNCSDivMatBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxNCSDivMatOnAddonsBaseByCovByTax( Int32 covID, Int32 taxNum) { return _salesTaxNCSDivMatOnAddonsBase.GetAmountByID(covID, taxNum); }
		public	double GetSalesTaxNonContSuppliedBaseByCov	(Int32 covID)	{ return _salesTaxNonContSuppliedBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxNCSDivMatBaseByCov(Int32 covID)	{ return _salesTaxNCSDivMatBase.GetTotalByLeftID(covID); }
		public	double GetSalesTaxNCSDivMatOnAddonsBaseByCov	(Int32 covID)	{ return _salesTaxNCSDivMatOnAddonsBase.GetTotalByLeftID(covID); }

		/// <summary>
		/// From here on, most getters read single-key breakdowns, so GetAmountByID takes only the
		/// coverage ID.
		/// </summary>
		public	double GetItemTotalWithTaxesByCov	(Int32 covID)	{ return _itemTotalWithTaxes.GetAmountByID(covID); }
		public	double GetItemTotalReplServWithTaxesByCov	(Int32 covID)	{ return _itemTotalReplServWithTaxes.GetAmountByID(covID); }
		public	double GetRCVNoTaxesNoAddonsByCov( Int32 covID) { return _rcvNoTaxesNoAddons.GetAmountByID(covID);
		}
		public	double GetRCVNoTaxesNoAddonsNoPwiByCov(Int32 covID)	{ return _rcvNoTaxesNoAddonsNoPwi.GetAmountByID(covID); }
		
		/// <summary>
		/// Returns the breakdown's amount for covID only when the coverage's membership in
		/// _projAmts.FactoredCoverages equals the factored flag. It returns 0 otherwise, or when bd
		/// is null. For a factored coverage holding 500, factored true yields 500 and factored
		/// false yields 0. Exactly one flag matches, so the two calls add up to the full amount of
		/// a non-null breakdown.
		/// </summary>
		private double GetFactoredOrUnfactoredByCov(BreakdownByIdDoubleVal bd, int covID, bool factored)
		{
			double amt = 0;
			
			// The null test comes first and short-circuits, so a breakdown that was never created
			// yields 0 without consulting FactoredCoverages.
			if((bd != null) && (this._projAmts.FactoredCoverages.Contains(covID) == factored))
			{
				amt = bd.GetAmountByID(covID);
			}
			
			return amt;
		}
		/// <summary>
		/// Reports the no-taxes, no-addons, no-PWI RCV of a coverage under either the factored or
		/// the unfactored heading; the value appears under exactly one of the two.
		/// </summary>
		public	double GetRCVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov	(Int32 covID, bool factored)
		{
			return GetFactoredOrUnfactoredByCov(this._rcvNoTaxesNoAddonsNoPwi, covID, factored);
		}
		
		public	double GetRCVByCov(Int32 covID)	{ return _rcv.GetAmountByID(covID); }
		public	double GetRCVPWIByCov	(Int32 covID)	{ return _rcvPWI.GetAmountByID(covID); }
		public	double GetRCVNoPWIByCov(Int32 covID)	{ return _rcvNoPWI.GetAmountByID(covID); }
		public	double GetRCVWithTaxesAndAddonsNoPFByCov	(Int32 covID)	{ return _rcvWithTaxesAndAddonsNoPF.GetAmountByID(covID); }
		public	double GetRCVReplServByCov(Int32 covID)	{ return _rcvReplServ.GetAmountByID(covID); }

		/// <summary>
		/// Gets the RCV replacement and services less the amount the insured owes by coverage.
		/// </summary>
		public double GetRCVReplServOwedByInsuredByCov(Int32 covID)
		{
			// _isSF chooses which of two separately accumulated breakdowns supplies the figure;
			// the other one is not read.
			return _isSF ? _rcvReplServOwedByInsuredSF.GetAmountByID(covID) : _rcvReplServOwedByInsured.GetAmountByID(covID);
		}

		public	double GetAdvancePaymentsByCov	(Int32 covID)	{ return _advancePmts.GetAmountByID(covID); }
		public	double GetAdvancePaymentsAdjustedByCov(Int32 covID)	
		{
			// Hands both the ACV-adjusted and RC-adjusted breakdowns to
			// GetAmountBasedOnApplyToByCov, which returns the coverage's value from them. The two
			// getters below read each breakdown directly, without that choice.
			return GetAmountBasedOnApplyToByCov(covID, _advancePmtsAdjACV, _advancePmtsAdjRC);
		}
		public	double GetAdvancePaymentsAcvAdjustedByCov	(Int32 covID) { return _advancePmtsAdjACV.GetAmountByID(covID); }
		public	double GetAdvancePaymentsRcAdjustedByCov	(Int32 covID)	{ return _advancePmtsAdjRC.GetAmountByID(covID); }
		public	double GetAdvancePaymentsResidualByCov(Int32 covID)	{ return _advancePmtsResidual.GetAmountByID(covID); }
		public	double GetAdvancePaymentsResidualPWIByCov(Int32 covID)
		{
			// Same pattern as the adjusted advance payments, over the ACV and RC residual PWI
			// breakdowns.
			return GetAmountBasedOnApplyToByCov(covID, _advancePmtsResidualACVPWI, _advancePmtsResidualRCPWI);
		}
		public	double GetAdvancePaymentsResidualAdjustedByCov	(Int32 covID)	{ return _advancePmtsResidualAdj.GetAmountByID(covID); }
		public	double GetAdvancePaymentsResidualPWIAdjByCov(Int32 covID)
		{
			// Same pattern again, over the adjusted residual PWI breakdowns for ACV and RC.
			return GetAmountBasedOnApplyToByCov(covID, _advancePmtsResidualACVPWIAdj, _advancePmtsResidualRCPWIAdj);
		}
		public	double GetRCVWithAddonsNoBSCByCov(Int32 covID) { return _rcvWithAddonsNoBSC.GetAmountByID(covID); }
		public	double GetRCVWithAddonsNoBscPwiByCov(Int32 covID) { return _rcvWithAddonsNoBscPwi.GetAmountByID(covID); }
		/// <summary>
		/// Derived rather than stored: RCV with addons and no BSC minus its PWI part, with no
		/// rounding. For example, 1200.00 - 200.00 = 1000.00. Both terms come from the two getters
		/// above, so any change to those breakdowns flows through here.
		/// </summary>
		public	double GetRCVWithAddonsNoBscNoPwiByCov(Int32 covID)	{ return GetRCVWithAddonsNoBSCByCov(covID) - GetRCVWithAddonsNoBscPwiByCov(covID); }
		public	double GetRCVWithAddonsNoPWIByCov(Int32 covID) { return _rcvWithAddonsNoPWI.GetAmountByID(covID); }
		public	double GetRCVWithAddonsAndPriceListFeesNoPWIByCov(Int32 covID) { return _rcvWithAddonsAndPlFeesNoPWI.GetAmountByID(covID); }
		public	double GetRCVWithAddonsPWIByCov	(Int32 covID)	{ return _rcvWithAddonsPWI.GetAmountByID(covID); }
		/// <summary>
		/// Permit and fees amounts also feed the additional-charges getters below.
		/// </summary>
		public	double GetPermitAndFeesByCov	(Int32 covID)	{ return _pmtFees.GetAmountByID(covID); }
		public	double GetPermitAndFeesWithAddonsAndTaxesByCov	(Int32 covID)	{ return _pmtFeesWithAddonsAndTax.GetAmountByID(covID); }

		public double GetTotalCodeUpgradeCovWithAddonsPWI(IEnumerable<ICoverageDoc> covs)
		{
			// Rounds each coverage's value to two decimals before summing, so the total equals the
			// sum of the rounded per-coverage figures. Two coverages of 10.004 give 20.00, whereas
			// summing first and rounding after would give 20.01. An empty sequence sums to 0.
			return covs.Sum(cov => SysMath.Round(GetRCVWithAddonsPWIByCov(cov.ID), 2));
		}


		/// <summary>
		/// Price list fees are subtracted from permit and fees in the additional-charges getters
		/// below.
		/// </summary>
		public	double GetPriceListFeesByCov	(Int32 covID)	{ return _plFees.GetAmountByID(covID); }
		public double GetPriceListFeesWithTaxAndAddonsByCov(Int32 covID) 
		{ 
			return _plFeesWithTaxAndAddons.GetAmountByID(covID); 
		}
		public	double GetAdditionalChargesByCov	(Int32 covID)	
		{ 
			// Permit and fees are rounded to two decimals before the price list fees are
			// subtracted, and the difference is rounded again. For example, 150.006 rounds to
			// 150.01, and 150.01 - 100.00 gives 50.01. The price list fees term itself is
			// subtracted unrounded.
			return SysMath.Round(SysMath.Round(GetPermitAndFeesByCov(covID), 2) - GetPriceListFeesByCov(covID), 2);
		}
		public	double GetAdditionalChargesWithTaxAndAddonsByCov	(Int32 covID)	
		{ 
			// Same rounding order as GetAdditionalChargesByCov, applied to the
			// with-addons-and-taxes amounts of both terms.
			return SysMath.Round(SysMath.Round(GetPermitAndFeesWithAddonsAndTaxesByCov(covID), 2) - GetPriceListFeesWithTaxAndAddonsByCov(covID), 2);
		}
		public	double GetRCVWithPermitAndFeesByCov(Int32 covID)	{ return _rcvWithPermitAndFees.GetAmountByID(covID); }
		public	double GetRCVWithPermitAndFeesNoPwiByCov(Int32 covID)	{ return _rcvWithPermitAndFeesNoPwi.GetAmountByID(covID); }
		public	double GetFactoredRCVWithPermitAndFeesNoPwiByCov(Int32 covID)	{ return _factoredRCVWithPermitAndFeesNoPwi.GetAmountByID(covID); }
		/// <summary>
		/// Homeowner and contractor totals come from separate breakdowns; nothing here ties them to
		/// any RCV figure.
		/// </summary>
		public	double GetHomeownerTotalByCov	(Int32 covID)	{ return _homeownerTotal.GetAmountByID(covID); }
		public	double GetContractorTotalByCov	(Int32 covID)	{ return _contractorTotal.GetAmountByID(covID); }
		
		/// <summary>
		/// Depreciation comes in three families here: no-taxes, with add-ons-on-tax taxes, and
		/// plain. Each family has recoverable, non-recoverable and total values read independently,
		/// so the total is never recomputed here as the sum of the other two.
		/// </summary>
		public	double GetRecDeprecNoTaxesByCov(Int32 covID) { return _recDeprecNoTaxes.GetAmountByID(covID); }
		public	double GetNonRecDeprecNoTaxesByCov	(Int32 covID)	{ return _nonRecDeprecNoTaxes.GetAmountByID(covID); }
		public	double GetTotalDeprecNoTaxesByCov	(Int32 covID)	{ return _totalDeprecNoTaxes.GetAmountByID(covID); }
		
		public double GetRecDeprecWithAddonsOnTaxTaxesByCov(Int32 covID)	{ return _recDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID); }
		public double GetNonRecDeprecWithAddonsOnTaxTaxesByCov(Int32 covID)	{ return _nonRecDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID); }
		public double GetTotalDeprecWithAddonsOnTaxTaxesByCov(Int32 covID)	{ return _totalDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID); }
		
		public	double GetRecoverableDeprecByCov	(Int32 covID)	{ return _recoverableDeprec.GetAmountByID(covID); }
		public	double GetNonRecoverableDeprecByCov	(Int32 covID)	{ return _nonRecoverableDeprec.GetAmountByID(covID); }
		public	double GetTotalDeprecByCov	(Int32 covID)	{ return _totalDeprec.GetAmountByID(covID); }
		/// <summary>
		/// Unlike its neighbours, this value comes from _rtManualAdj instead of a breakdown field
		/// held on this class.
		/// </summary>
		public	double GetRecoverableDeprecWithAddonsByCov	(Int32 covID)	{ return _rtManualAdj.GetRecDeprecWithAddons(covID); }

		/// <summary>
		/// _isCanada selects which depreciation figure and which sales-tax query make up the total.
		/// In both branches three parts are rounded to two decimals separately and then added, with
		/// add-ons 1 and 2 summed before their shared rounding. The result can therefore differ by
		/// a cent from rounding the unrounded sum. For example, three parts of 0.004 give 0.00, not
		/// 0.01.
		/// </summary>
		public double GetEBRCBDepreciationByCov(Int32 covID)
		{
			if( _isCanada)
			{
				// Canadian branch: depreciation that carries add-ons-on-tax taxes, plus the sales
				// tax on depreciation queried with the literal filter "TN".
				return (
					SysMath.Round(GetTotalDeprecWithAddonsOnTaxTaxesByCov(covID), 2)
					+ SysMath.Round(GetAddons1OnDeprecAmountByCov(covID)
					+ GetAddons2OnDeprecAmountByCov(covID), 2)
					+ SysMath.Round(GetSalesTaxOnDeprAmountByCovByFilter(covID, "TN"), 2));
			}
			else
			{
				// Other branch: plain total depreciation, plus the sales tax on add-ons
				// depreciation queried with the literal filter "T".
				return (SysMath.Round(GetTotalDeprecByCov(covID), 2)
					+ SysMath.Round((GetAddons1OnDeprecAmountByCov(covID) + GetAddons2OnDeprecAmountByCov(covID)), 2)
					+ SysMath.Round(GetSalesTaxAddonsDeprAmountByCovByFilter(covID, "T"), 2));
			}
		}
		/// <summary>
		/// Recoverable EBRCB depreciation is read from its own breakdown, not derived from
		/// GetEBRCBDepreciationByCov.
		/// </summary>
		public	double GetEBRCBRecDepreciationByCov	(Int32 covID)	{ return _ebrcbRecDepr.GetAmountByID(covID); }
		/// <summary>
		/// Read unconditionally, without the _isSF choice that GetRCVReplServOwedByInsuredByCov
		/// makes.
		/// </summary>
		public	double GetSolveLioSummaryRecDeprByCov(Int32 covID)	{ return _sfSummaryRecDeprec.GetAmountByID(covID); }
		
		/// <summary>
		/// Like the recoverable counterpart above, this value comes from _rtManualAdj rather than
		/// from a breakdown field.
		/// </summary>
		public	double GetNonRecoverableDeprecWithAddonsByCov (Int32 covID) { return _rtManualAdj.GetNonRecDeprecWithAddons(covID); }
		public	double GetRemovalDeprecWithAddonsByCov(Int32 covID)	{ return _removalDeprecWithAddons.GetAmountByID(covID); }
		public	double GetTotalDeprecWithAddonsByCov(int covID)	{ return this._totalDeprecWithAddons.GetAmountByID(covID); }
		public	double GetTotalFactoredDeprecWithAddonsByCov	(Int32 covID)	{ return _totalFactoredDeprecWithAddons.GetAmountByID(covID); }
		public	double GetActualRecDeprecWithAddonsByCov(Int32 covID)	{ return _actualRecDeprecWithAddons.GetAmountByID(covID); }
		/// <summary>
		/// Returns the stored category count _numAddonCat. The category methods below take a catIdx
		/// that serves as the right key of the cov-and-cat breakdowns.
		/// </summary>
		public	int GetAddonsByCatCount() { return _numAddonCat; }
		/// <summary>
		/// ByCategory methods call GetTotalByRightID(catIdx), giving the breakdown's total for that
		/// category as right key. ByCategoryByCov methods take catIdx first but pass covID then
		/// catIdx to GetAmountByID, because the coverage is the left key.
		/// </summary>
		public	double GetAddons1BaseByCategory(int catIdx)	{ return _addons1BaseByCovAndCat.GetTotalByRightID(catIdx); }
		public	double GetAddons1BaseTotalByCategory	(int catIdx)	{ return _addons1BaseTotalByCovAndCat.GetTotalByRightID(catIdx); }
		public	double GetAddons1BaseByCategoryByCov	(int catIdx,	int covID) { return _addons1BaseByCovAndCat.GetAmountByID(covID, catIdx); }
		public	double GetAddons1BaseTotalByCategoryByCov	(int catIdx,	int covID) 	{ return _addons1BaseTotalByCovAndCat.GetAmountByID(covID, catIdx); }
		/// <summary>
		/// Per-coverage add-on 1 base and amount come from single-key breakdowns separate from the
		/// category breakdowns; nothing here checks that they match the category totals.
		/// </summary>
		public	double GetAddons1BaseByCov	(int covID)	{ return _addons1Base.GetAmountByID(covID); }
		public	double GetAddons1AmountByCategory(int catIdx)	{ return _addons1AmountByCovAndCat.GetTotalByRightID(catIdx); }
		public	double GetAddons1AmountTotalByCategory	(int catIdx)	{ return _addons1AmountTotalByCovAndCat.GetTotalByRightID(catIdx); }
		public	double GetAddons1AmountByCategoryByCov	(int catIdx,	int covID) { return _addons1AmountByCovAndCat.GetAmountByID(covID, catIdx); }
		public	double GetAddons1AmountTotalByCategoryByCov	(int catIdx,	int covID) { return _addons1AmountTotalByCovAndCat.GetAmountByID(covID, catIdx); }
		public	double GetAddons1AmountByCov(int covID) { return _addons1Amount.GetAmountByID(covID); }
		public	double GetAddons1BSCBaseByCov(int covID)	{ return _addons1BSCBase.GetAmountByID(covID); }
		public	double GetAddons1BSCAmountByCov	(int covID)	{ return _addons1BSCAmount.GetAmountByID(covID); }
		
		/// <summary>
		/// Reads _addons1NoPwiWithPlFeesAmount, the no-PWI add-on 1 breakdown that includes price
		/// list fees.
		/// </summary>
		public	double GetAddons1NoPWIAmountByCov(int covID)	{ return _addons1NoPwiWithPlFeesAmount.GetAmountByID(covID); }

		public	double GetAddons1WithPermitAndFeesBaseByCov(int covID) { return _addons1WithPermitAndFeesBase.GetAmountByID(covID); }
		public	double GetAddons1WithPermitAndFeesAmountByCov	(int covID)	{ return _addons1WithPermitAndFeesAmount.GetAmountByID(covID); }
		public	double GetAddons1WithPermitAndFeesNoPwiBaseByCov(int covID)	{ return _addons1WithPermitAndFeesNoPwiBase.GetAmountByID(covID); }
		public	double GetAddons1WithPermitAndFeesNoPwiAmountByCov	(int covID)	{ return _addons1WithPermitAndFeesNoPwiAmount.GetAmountByID(covID); }
		/// <summary>
		/// Factored variants, for both add-on 1 and add-on 2, read breakdowns distinct from the
		/// unfactored add-on 1 permit-and-fees breakdowns above.
		/// </summary>
		public	double GetFactoredAddons1WithPermitAndFeesNoPwiAmountByCov(int covID)	{ return _factoredAddons1WithPermitAndFeesNoPwiAmount.GetAmountByID(covID); }
		public	double GetFactoredAddons2WithPermitAndFeesNoPwiAmountByCov(int covID)	{ return _factoredAddons2WithPermitAndFeesNoPwiAmount.GetAmountByID(covID); }
		public	double GetAddons1NoPwiNoPermitAndFeesNoBscAmountByCov	(int covID)	{ return _addons1NoPwiNoPfNoBscAmount.GetAmountByID(covID); }
		public	double GetAddons1PwiOnlyNoPermitAndFeesNoBscAmountByCov(int covID)	{ return _addons1PwiOnlyNoPfNoBscAmount.GetAmountByID(covID); }
		public	double GetAddons1NoPermitAndFeesNoBscAmountByCov(int covID)	{ return _addons1NoPfNoBscAmount.GetAmountByID(covID); }
		
		/// <summary>
		/// The depreciation-related add-on 1 getters read base and amount breakdowns in pairs. The
		/// OnDeprec amount getter also feeds GetEBRCBDepreciationByCov.
		/// </summary>
		public	double GetAddons1WithDeprecBaseByCov(int covID)	{ return _addons1WithDeprecBase.GetAmountByID(covID); }
		public	double GetAddons1WithDeprecAmountByCov(int covID)	{ return _addons1WithDeprecAmount.GetAmountByID(covID); }
		public	double GetAddons1NoPWIWithDeprecBaseByCov(int covID)
		{
			return _addons1NoPWIWithDeprecBase.GetAmountByID(covID);
		}
		public	double GetAddons1NoPWIWithDeprecAmountByCov(int covID)	{ return _addons1NoPWIWithDeprecAmount.GetAmountByID(covID); }
		public	double GetAddons1RecoverableBaseByCov(int covID)	{ return _addons1RecoverableBase.GetAmountByID(covID); }
		public	double GetAddons1RecoverableAmountByCov(int covID) { return _addons1RecoverableAmount.GetAmountByID(covID); }
		public	double GetAddons1NonRecoverableBaseByCov(int covID)	{ return _addons1NonRecoverableBase.GetAmountByID(covID); }
		public	double GetAddons1NonRecoverableAmountByCov	(int covID)	{ return _addons1NonRecoverableAmount.GetAmountByID(covID); }
		public	double GetAddons1WithNonRecoverableDeprecBaseByCov(int covID)	{ return _addons1WithNonRecoverableDeprecBase.GetAmountByID(covID); }
		public	double GetAddons1WithNonRecoverableDeprecAmountByCov	(int covID)	{ return _addons1WithNonRecoverableDeprecAmount.GetAmountByID(covID); }
		public	double GetAddons1NoPWIWithNonRecoverableDeprecBaseByCov	(int covID)	{ return _addons1NoPWIWithNonRecoverableDeprecBase.GetAmountByID(covID); }
		public	double GetAddons1NoPWIWithNonRecoverableDeprecAmountByCov	(int covID)	{ return _addons1NoPWIWithNonRecoverableDeprecAmount.GetAmountByID(covID); }
		public	double GetAddons1OnDeprecBaseByCov	(int covID)	{ return _addons1OnDeprecBase.GetAmountByID(covID); }
		public	double GetAddons1OnDeprecAmountByCov(int covID) { return _addons1OnDeprecAmount.GetAmountByID(covID); }
		/// <summary>
		/// Permit and fees add-on 1 base and amount close the set; like the rest, they return
		/// whatever the breakdown holds for covID.
		/// </summary>
		public	double GetAddons1PermitAndFeesBaseByCov	(Int32 covID)	{ return _addons1PermitAndFeesBase.GetAmountByID(covID); }
		public	double GetAddons1PermitAndFeesAmountByCov	(Int32 covID)	{ return _addons1PermitAndFeesAmount.GetAmountByID(covID); }
	}
}
