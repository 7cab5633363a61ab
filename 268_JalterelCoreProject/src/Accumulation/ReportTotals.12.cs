using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Calculations;

using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;

namespace Jalterel.Core.Project.Accumulation
{ 
	//**********************************************************************************************************************************

	public class ReportTotalsInstance
	{
		internal double _addons1, _addons2, _itemTotal, _itemTotalNoPwi;
	}

	////**********************************************************************************************************************************

	public partial class ReportTotals
	{
		private void CalculateTotalContractorAmounts(ActivityBreakdown subtotals, IProjectDoc projDoc, 
			out double contractorCosts, out double netContractorPayment)
		{
			var cValues = new ActBDCalcSumValues
				{vType = ValueType.RCV, epType = ExtPriceType.LabWithSoftCosts};

			// labor
			contractorCosts = SysMath.Round(subtotals.CalculateSum(cValues));
			// _bsc is added without rounding, while every other piece of contractor cost is
			// rounded before it is added.
			contractorCosts += _bsc.GetTotal();

			// mat cont
			cValues.epType = ExtPriceType.MatContSupply;
			contractorCosts += SysMath.Round(subtotals.CalculateSum(cValues));

			// equipment
			cValues.epType = ExtPriceType.Equipment;
			contractorCosts += SysMath.Round(subtotals.CalculateSum(cValues));

			// cont + supply sales tax - based on addons
			contractorCosts += SysMath.Round(GetSalesTaxCSDivMatOnAddonsAmountTotalByFilter("ATN"));
			// non-cont + supply sales tax - based on addons
			contractorCosts += SysMath.Round(GetSalesTaxNCSDivMatOnAddonsAmountTotalByFilter("ATN"));

			// SalesTax (transfer _contractorCosts from ProjAmounts.GetData)
			foreach (var (s, i) in projDoc.Prm.SalesTaxes.Items.Select((s, i) => Tuple.Create(s, i)))
			{
				// cont + supply
				contractorCosts += SysMath.Round(GetSalesTaxContSuppliedAmountTotalByTax(i));

				// All taxes are mat-only except for ST
				if (s != null && !s.IsMaterialOnlyTax())
				{
					// non-cont + supply
					contractorCosts += SysMath.Round(GetSalesTaxNonMaterialAmountTotalByTax(i));
					// tax on addons
					contractorCosts += SysMath.Round(GetSalesTaxAddonsAmountTotalByTax(i));
				}
			}

			// Addons (transfer _contractorCosts from ProjAmounts.GetData)
			contractorCosts += SysMath.Round(_addons1WithPermitAndFeesAmount.GetTotal());
			contractorCosts += SysMath.Round(_addons2WithPermitAndFeesAmount.GetTotal());

			// Permit Fees (transfer _contractorCosts from ProjAmounts.GetData)
			contractorCosts += SysMath.Round(_pmtFees.GetTotal());

			// The deductible adjustment is taken only from the first coverage key. With no
			// coverages the adjustment is 0.
			double gcDeductAdjusted = 0;
			if (_covs.Keys.Count > 0)
			{
				var coverageType = _covs.Keys[0];
				gcDeductAdjusted = _rtManualAdj.GetDeductAdjusted(coverageType);
			}

			// final NCP
			netContractorPayment =
				SysMath.Round(contractorCosts - gcDeductAdjusted - _nonRecoverableDeprec.GetTotal());
		}
				 
		void CalculateLaborHours(IContractorLabComponentsDoc ctrLabCmps,
			IHomeownerLabComponentsDoc hmoLabCmps, 
			ProjAmounts projAmounts)
		{
			int covSlCnt = _covs.Count;

			int unitsPerHour = projAmounts.Settings.UnitsPerHour;

			// Every component is summed into each coverage separately. Components that have no
			// ComponentList entry, or a null one, are skipped.
			for (int i = 0; i < covSlCnt; i++)
			{
				// get current cov type for Qty calculation
				int covSlType = _covs.Keys[i];

				foreach (var li in ctrLabCmps.Items)
				{
					if (li != null && projAmounts.ComponentList.TryGetValue(li.ID, out var ci) && ci != null)
					{
						// T1 - SCC but not overhead or profit
						_laborHoursTotal.Add(covSlType,
							SysMath.Round(ci.GetQty(covSlType, true, true)));

						// T1 but non-pwi
						_laborHoursTotalPwi.Add(covSlType,
							SysMath.Round(ci.GetQty(covSlType, false, true)));

						// T2 - SCC but not overhead or profit
						_unadjLaborHoursTotal.Add(covSlType,
							SysMath.Round(ci.GetUnadjustedQty(covSlType, true, true)));

						// T2 but non-pwi
						_unadjLaborHoursTotalPwi.Add(covSlType,
							SysMath.Round(ci.GetUnadjustedQty(covSlType, false, true)));

						// T2 x UnitsPerHour - SCC but not overhead or profit
						_laborUnitsTotal.Add(covSlType,
							SysMath.Round(ci.GetUnadjustedQty(covSlType, true, true) * unitsPerHour));

						// T2 x UnitsPerHour but non-pwi
						_laborUnitsTotalPwi.Add(covSlType,
							SysMath.Round(ci.GetUnadjustedQty(covSlType, false, true) * unitsPerHour));
					}
				}

				foreach (var li in hmoLabCmps.Items)
				{
					if (li != null && projAmounts.ComponentList.TryGetValue(li.ID, out var ci) && ci != null)
					{
						// T1 - SCC but not overhead or profit
						_hmOwLaborHoursTotal.Add(covSlType,
							SysMath.Round(ci.GetQty(covSlType, true, true)));
					}
				}
			}
		}

		void CalculateTradeSummaryTotals(ProjAmounts projAmounts, 
			ActivityBreakdown laborMinimums)
		{
			CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, Totals,
				OPBreakdown.Type.OP, RepairedByBreakdown.Type.All,
				_tradeSummaryTotals._op, true);

			CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, Totals,
				OPBreakdown.Type.NonOP, RepairedByBreakdown.Type.All,
				_tradeSummaryTotals._nonOP, true);

			// Without labor minimums, the no-lab-min summaries point to the same objects as the
			// regular ones instead of holding copies.
			if (laborMinimums == null)
			{
				// if no lab mins are active, then any numbers given to this function are the same
				_tradeSummaryTotals._opNoLabMins = _tradeSummaryTotals._op;
				_tradeSummaryTotals._nonOpNoLabMins = _tradeSummaryTotals._nonOP;
			}
			else
			{
				// subtract lab mins from all component totals
				ActivityBreakdown tempTotals = new ActivityBreakdown(Totals);
				tempTotals.Subtract(laborMinimums);

				// get OP totals (minus lab mins)
				CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, tempTotals,
					OPBreakdown.Type.OP, RepairedByBreakdown.Type.All,
					_tradeSummaryTotals._opNoLabMins, false);

				// get non-OP totals (minus lab mins)
				CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, tempTotals,
					OPBreakdown.Type.NonOP, RepairedByBreakdown.Type.All,
					_tradeSummaryTotals._nonOpNoLabMins, false);
			}

			// OP + non-OP (only one subtotal into AdjReplCost)
			CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, Totals,
				OPBreakdown.Type.All, RepairedByBreakdown.Type.All,
				_tradeSummaryTotals._opAndNonOP, true);

			CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, Totals,
				OPBreakdown.Type.NonOP, RepairedByBreakdown.Type.Homeowner,
				_tradeSummaryTotals._homeowner, true);

			// SubTotal
			_tradeSummaryTotals._subTotal = _tradeSummaryTotals._opAndNonOP._subtotal;

			// TotalBeforeTax
			_tradeSummaryTotals._total = new TradeSummaryRowInfo(_tradeSummaryTotals._subTotal);

			// subtract out for salvage insured and deductible
			// cov level RCV, ACV, RCVMinusPWI, ACVMinusPWI all reduced equally
			double grandDeduct = DeductTotal + _salvageInsured.GetTotal();
			// Salvage insured and the deductible come off RCV, RCV minus PWI, ACV and ACV minus
			// PWI by the same amount, so the gaps between these four columns stay the same as in
			// the subtotal.
			_tradeSummaryTotals._total._rcv -= grandDeduct;
			_tradeSummaryTotals._total._rcvMinusPWI -= grandDeduct;
			_tradeSummaryTotals._total._acv -= grandDeduct;
			_tradeSummaryTotals._total._acvMinusPWI -= grandDeduct;
		}

		// calculate total* values for this cat, use it as compare to cat code val
		internal void CalculateTradeSummaryTotalsByOPAndRBType(ProjAmounts projAmounts, 
			ActivityBreakdown subTotals, OPBreakdown.Type opType, RepairedByBreakdown.Type rbType, 
			TradeSummaryByOP tradeSumByOP, bool includeLabMins)
		{
			var estData = projAmounts.EstData;
			var cValues = new ActBDCalcSumValues
			{
				opType = opType,
				rbType = rbType,
				epType = ExtPriceType.Subtotal
			};

			foreach (var ci in projAmounts.CategoryList.Values)
			{
				if (ci != null)
				{
					// PWI all
					TradeSummaryRowWithCovInfo rowinfo = FillTradeSummaryRowWithCovInfo(
						includeLabMins ? ci.CatTotals : ci.CatTotalsNoLabMins,
							cValues, true);

					tradeSumByOP._categories.Add(ci.CatCode, rowinfo);
					tradeSumByOP._catSubtotal += rowinfo.RowInfo;
				}
			}
			tradeSumByOP._subtotal += tradeSumByOP._catSubtotal;

			// Calculate and add taxes
			cValues.opType = OPBreakdown.Type.All;
			cValues.epType = ExtPriceType.Taxes;
			cValues.eptType = ExtPriceTaxType.Total;
			foreach (var (s, i) in estData.Estimate.Prm.SalesTaxes.Items.Select((s, i) => Tuple.Create(s, i)))
			{
				//       OpType**        Tax       TaxOP
				//       All	         All      Any
				//       CalcOP	     NonOP	  NonOP
				//       CalcOP	     OP	      OP
				//       All	         Yes	  OP
				// **ORed with rb [!= homeowner] = yep

				if (opType == OPBreakdown.Type.All || rbType == RepairedByBreakdown.Type.Homeowner
														   || (opType == OPBreakdown.Type.OP &&
															   s != null && s.TaxOP == TaxOPType.TaxedAsOP) ||
														   (opType == OPBreakdown.Type.NonOP &&
															   s != null && s.TaxOP != TaxOPType.TaxedAsOP))
				{
					cValues.taxNum = i;
					TradeSummaryRowWithCovInfo rowinfo = FillTradeSummaryRowWithCovInfo(subTotals, cValues,
						false);

					tradeSumByOP._taxes.Add(i, rowinfo);

					// add the op taxes (this simplifies the op code while removing the need for if's)
					if (rbType == RepairedByBreakdown.Type.Homeowner || opType == OPBreakdown.Type.OP ||
						opType == OPBreakdown.Type.All)
						tradeSumByOP._subtotal += rowinfo.RowInfo;
				}
			}

			// addons are normally just OP, but the situation might arise where this value set is all 
			// non-OP - which doesn't really make much sense from the Bid Process/OP standpoint, but 
			// we might as well include here anyways
			if (opType == OPBreakdown.Type.All || opType == OPBreakdown.Type.OP)
			{
				cValues.epType = ExtPriceType.Overhead;

				FillTradeSummaryRowInfo(subTotals, cValues, tradeSumByOP._addon1, false);
				tradeSumByOP._subtotal += tradeSumByOP._addon1;

				cValues.epType = ExtPriceType.Profit;

				FillTradeSummaryRowInfo(subTotals, cValues, tradeSumByOP._addon2, false);
				tradeSumByOP._subtotal += tradeSumByOP._addon2;

				double tempRCV = _bsc.GetTotal() + _pmtFees.GetTotal();
				// The base is rounded to 2 places before the PWI part of _bsc is taken off. The
				// _rcv line below also rounds to 2 places, while the other three columns use the
				// default rounding.
				double tempRCVMinusPWI = SysMath.Round(tempRCV, 2) - _bscPWI.GetTotal();

				// The _bsc and permit fee totals are added only to OP or All subtotals. Because
				// the All result feeds _subTotal, they are counted once in the grand total.
				tradeSumByOP.Subtotal._rcv =
					SysMath.Round(tradeSumByOP.Subtotal._rcv + tempRCV,2);
				tradeSumByOP.Subtotal._rcvMinusPWI = 
					SysMath.Round(tradeSumByOP.Subtotal._rcvMinusPWI + tempRCVMinusPWI);
				tradeSumByOP.Subtotal._acv =
					SysMath.Round(tradeSumByOP.Subtotal._acv + tempRCV);
				tradeSumByOP.Subtotal._acvMinusPWI = 
					SysMath.Round(tradeSumByOP.Subtotal._acvMinusPWI + tempRCVMinusPWI);
			}
		}


		TradeSummaryRowWithCovInfo FillTradeSummaryRowWithCovInfo(ActivityBreakdown actBD,
			ActBDCalcSumValues cValues, bool populateRcvWithAddonsOnTaxTaxNoPwi)
		{
			TradeSummaryRowWithCovInfo trSumWCovInfo =
				new TradeSummaryRowWithCovInfo();

			FillTradeSummaryRowInfo(actBD, cValues, trSumWCovInfo.RowInfo,
				populateRcvWithAddonsOnTaxTaxNoPwi);

			// these totals w/o adjustments are used to calculate either
			// paid-if-incurrec PWI or percent cost, so it's not *really* important
			// that they are exact, however it does make it previewable
			double totalRcv = trSumWCovInfo.RowInfo._rcv;
			double totalRcvMinusPwi = trSumWCovInfo.RowInfo._rcvMinusPWI;
			double totalRcvWithAddOnsOnTaxTypeTaxWithoutPwi = trSumWCovInfo.RowInfo.RcvWithAddonsOnTaxTaxNoPwi;

			BreakdownByIdDoubleVal nonAdjustedCovBreakdown = new BreakdownByIdDoubleVal();
			BreakdownByIdDoubleVal nonAdjustedPWICovBreakdown = new BreakdownByIdDoubleVal();
			BreakdownByIdDoubleVal nonAdjustedCovBreakdownWithAddOnsOnTaxTaxWithoutPwi =
				new BreakdownByIdDoubleVal();

			BreakdownByIdDoubleVal percentCovBreakdown = new BreakdownByIdDoubleVal();
			BreakdownByIdDoubleVal percentPWICovBreakdown = new BreakdownByIdDoubleVal();
			BreakdownByIdDoubleVal percentCovBreakdownRcvWithAddOnsOnTaxTaxWithoutPwi =
				new BreakdownByIdDoubleVal();

			cValues.vType = ValueType.RCV;

			// cov-level function
			cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1);

			// save these before feeding per-type vals through, as we need
			// the all-mask versions for all-stuff
			PaidIfIncurredBreakdown.Type existingPIIType = cValues.piiType;
			var existingEPType = cValues.epType;
			var existingTaxList = cValues.TaxNumbers;

			// for each coverage in the report
			int covSlCnt = _covs.Count;
			for (int i = 0; i < covSlCnt; i++)
			{
				// current Type
				int covType = _covs.Keys[i];

				// to access the value, create the col/sublimit list which in this case
				// is single col, no sublimit and let calc handle the rest
				cValues.CoveragesAndSublimits.ClearThenAdd(covType, null);

				// get total with/without hiding pwi/paid-if'd
				// "AllTypes" is All.

				cValues.piiType = PaidIfIncurredBreakdown.Type.All;
				nonAdjustedCovBreakdown.Set(covType,
					SysMath.Round(actBD.CalculateSum(cValues)));

				// Calculate NON adjusted percentage value - which is the basis of all other adj %
				// "'Deal Breakdown'" is vItemTotal/vTotalItems" * 100
				if (SysMath.CompareDoubles(totalRcv, 0) == 0)
					percentCovBreakdown.Set(covType, 0);
				else
					percentCovBreakdown.Set(covType,
						nonAdjustedCovBreakdown.GetAmountByID(covType) / totalRcv * 100);

				// Get Non-adjusted PWI
				// "PWI" is vItemTotal - vModPayReplCost
				cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
				// PWI for a coverage is its full amount minus its paid-if-incurred amount. Both
				// terms are rounded before the subtraction.
				nonAdjustedPWICovBreakdown.Set(covType,
					nonAdjustedCovBreakdown.GetAmountByID(covType) - SysMath.Round(actBD.CalculateSum(cValues)));
				// Calculate NON adjusted percentage value - which is the basis of all other adj %
				// "Trade/Item Breakdown" is PWI/vUnadjPWI" * 100 // PR: 1.10

				if (SysMath.CompareDoubles(totalRcvMinusPwi, 0) == 0)
					percentPWICovBreakdown.Set(covType, 0);
				else
					percentPWICovBreakdown.Set(covType,
						nonAdjustedPWICovBreakdown.GetAmountByID(covType) / totalRcvMinusPwi * 100);

				// REPLACMENT includes addons*, doesn't include PWI
				cValues.epType = ExtPriceType.SubtotalWithAddonsOnTaxTypeTax;
				cValues.TaxNumbers = AddonsOnTaxTaxNumbers;
				cValues.piiType = PaidIfIncurredBreakdown.Type.No;
				nonAdjustedCovBreakdownWithAddOnsOnTaxTaxWithoutPwi.Set(covType,
					SysMath.Round(actBD.CalculateSum(cValues)));
				if (SysMath.CompareDoubles(totalRcvWithAddOnsOnTaxTypeTaxWithoutPwi, 0) == 0)
					percentCovBreakdownRcvWithAddOnsOnTaxTaxWithoutPwi.Set(covType, 0);
				else
					percentCovBreakdownRcvWithAddOnsOnTaxTaxWithoutPwi.Set(covType,
						nonAdjustedCovBreakdownWithAddOnsOnTaxTaxWithoutPwi.GetAmountByID(covType) /
							totalRcvWithAddOnsOnTaxTypeTaxWithoutPwi * 100);

				// The epType and tax list were swapped for the add-ons-on-tax query, so they are
				// put back before the next coverage. Otherwise the next coverage's full-total
				// query would use the wrong price type.
				cValues.epType = existingEPType;
				cValues.TaxNumbers = existingTaxList;

				// REPLACEMENT also includes non-Salvage Insured 
				// REPLACEMENT also includes non-Incentive 
				// REPLACEMENT also includes non-Early Start Discount 
				// REPLACE happens to be addons* + isRecoverable (+ tax, obviously)
				// We really don't actually break that out - if we did, it would be done here
			}
			cValues.CoveragesAndSublimits = null;
			cValues.piiType = existingPIIType;

			// this has to happen last, as we must know the value of totalRcv and totalRcvPwi 
			// to get any decent resolution percentages
			nonAdjustedCovBreakdown.AdjustTotal(totalRcv);
			nonAdjustedPWICovBreakdown.AdjustTotal(totalRcvMinusPwi);
			nonAdjustedCovBreakdownWithAddOnsOnTaxTaxWithoutPwi.AdjustTotal(totalRcvWithAddOnsOnTaxTypeTaxWithoutPwi);

			// The percentages are reconciled to 100 so the coverage split adds up exactly. For
			// example, a three-way split of 33.333 each is adjusted to total 100.
			percentCovBreakdown.AdjustTotal(100);
			percentPWICovBreakdown.AdjustTotal(100);
			percentCovBreakdownRcvWithAddOnsOnTaxTaxWithoutPwi.AdjustTotal(100);

			for (int i = 0; i < covSlCnt; i++)
			{
				int covType = _covs.Keys[i];
				trSumWCovInfo.SetCoverageInfo(covType,
					nonAdjustedCovBreakdown.GetAmountByID(covType),
					percentCovBreakdown.GetAmountByID(covType),
					nonAdjustedPWICovBreakdown.GetAmountByID(covType),
					percentPWICovBreakdown.GetAmountByID(covType),
					nonAdjustedCovBreakdownWithAddOnsOnTaxTaxWithoutPwi.GetAmountByID(covType),
					percentCovBreakdownRcvWithAddOnsOnTaxTaxWithoutPwi.GetAmountByID(covType)
				);
			}
			return trSumWCovInfo;
		}

		/// <summary>
		/// Fill in the rest of the values per-cov... 
		/// This doesn't include tax, as that part is not due to change in the future
		/// </summary>
		void FillTradeSummaryRowInfo(
			ActivityBreakdown actBD, ActBDCalcSumValues cValues,
			TradeSummaryRowInfo rowInfo, bool populateRcvWithAddonsOnTaxTaxNoPwi)
		{
			double rcv = 0, rcvWithAddonsOnTaxTaxNoPwi = 0,
				deprecWithAddonsOnTaxTax = 0, nrDeprec = 0, rDeprec = 0, paidIfInc = 0;

			ExtPriceType existingEpType = cValues.epType;
			IEnumerable<int> existingTaxList = cValues.TaxNumbers;

			// row calculations
			cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1);

			// for each coverage in the report
			int covSlCnt = _covs.Count;
			for (int i = 0; i < covSlCnt; i++)
			{
				// current Type
				int covType = _covs.Keys[i];
				cValues.CoveragesAndSublimits.ClearThenAdd(covType, null);

				// CALCULATE RCV ///////////////////////////////////////////////////////////
				cValues.vType = ValueType.RCV;
				rcv += SysMath.Round(actBD.CalculateSum(cValues));

				// get PaidIfIncurred
				cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
				paidIfInc += SysMath.Round(actBD.CalculateSum(cValues));

				// optimize...
				if (populateRcvWithAddonsOnTaxTaxNoPwi)
				{
					cValues.piiType = PaidIfIncurredBreakdown.Type.No;
					cValues.epType = ExtPriceType.SubtotalWithAddonsOnTaxTypeTax;
					cValues.TaxNumbers = AddonsOnTaxTaxNumbers;
					rcvWithAddonsOnTaxTaxNoPwi += SysMath.Round(actBD.CalculateSum(cValues));

					// And by the same token...
					cValues.vType = ValueType.Deprec;
					deprecWithAddonsOnTaxTax += SysMath.Round(actBD.CalculateSum(cValues));

					cValues.epType = existingEpType;
					cValues.TaxNumbers = existingTaxList;
				}

				// CALCULATE RECOVERABLE DEPREC /////////////////////////////////////////////////////////////
				// pii doesn't really mean much with the depreciations
				cValues.piiType = PaidIfIncurredBreakdown.Type.All;
				cValues.vType = ValueType.RecoverableDeprec;
				rDeprec += SysMath.Round(actBD.CalculateSum(cValues));

				// CALCULATE NON RECOVERABLE DEPREC! //////////////////////////////////////////////////////////
				cValues.vType = ValueType.NonRecoverableDeprec;
				nrDeprec += SysMath.Round(actBD.CalculateSum(cValues));
			}

			cValues.CoveragesAndSublimits = null;

			rowInfo._rcv = rcv;
			// Every coverage is rounded before it is summed, so the row total equals the sum of
			// the displayed per-coverage values.
			rowInfo._rcvMinusPWI = rcv - paidIfInc;
			rowInfo.RcvWithAddonsOnTaxTaxNoPwi = rcvWithAddonsOnTaxTaxNoPwi;
			rowInfo.DeprecWithAddonsOnTaxTax = deprecWithAddonsOnTaxTax;
			rowInfo._nonRecDepr = nrDeprec;
			rowInfo._recDepr = rDeprec;
			rowInfo._pwi = paidIfInc;

			// ACV is RCV minus the row's total depreciation. Because of this, _rcv must already be
			// assigned above, as well as the depreciation fields that Deprec reads.
			rowInfo._acv = rcv - rowInfo.Deprec;
			rowInfo._acvMinusPWI = rowInfo._acv - paidIfInc;
			rowInfo.AcvWithAddonsOnTaxTaxNoPwi = SysMath.Round(rcvWithAddonsOnTaxTaxNoPwi - deprecWithAddonsOnTaxTax);
		}


		/// <summary>
		/// Rounds at point of use rather than at end
		/// </summary>
		public static double GetTotalWithConstituentsRounded(ActBDCalcSumValues cValues,
			ActivityBreakdown totals, IEnumerable<int> taxNums)
		{
			// Each piece is rounded on its own, so the result matches a sum of the displayed
			// figures. The cValues passed in comes back changed, with epType set to Taxes.
			cValues.epType = ExtPriceType.Subtotal;
			double total = SysMath.Round(totals.CalculateSum(cValues));
			cValues.epType = ExtPriceType.Overhead;

			total += SysMath.Round(totals.CalculateSum(cValues));
			cValues.epType = ExtPriceType.Profit;
			total += SysMath.Round(totals.CalculateSum(cValues));
			cValues.eptType = ExtPriceTaxType.Total;

			total += GetTaxTotalWithConstituentsRounded(
				cValues, totals, taxNums, 2);

			return total;
		}

		public static double GetTaxTotalWithConstituentsRounded(
			ActBDCalcSumValues cValues, ActivityBreakdown actBD, IEnumerable<int> taxNums,
			int decPlaces)
		{
			double tax = 0;
			cValues.epType = ExtPriceType.Taxes;
			foreach (var taxNum in taxNums)
			{
				cValues.taxNum = taxNum;
				// Each tax is rounded on its own to decPlaces before being added.
				tax += SysMath.Round(actBD.CalculateSum(cValues), decPlaces);
			}
			return tax;
		}

		
		/// <summary>
		/// CalculateCategoryTotals
		/// </summary>
		void CalculateCategoryTotals(ProjAmounts projAmounts)
		{
			CategoryList catList = projAmounts.CategoryList;
			int catListCount = catList.Count;

			var cValues = new ActBDCalcSumValues
			{
				vType = ValueType.RCV
			};

			// collectors
			double overheadAmounts = 0, profitAmounts = 0, rcvAmounts = 0, rcvNoPwiAmounts = 0;

			// per category
			for (int i = 0; i < catListCount; i++)
			{
				// set the PII here, as this might have changed from above operations
				cValues.piiType = PaidIfIncurredBreakdown.Type.All;

				string catCode = catList.Keys[i];
				CategoryInfo info = catList.Values[i];

				// we need the PO-WIP values, which ProjData includes - 
				// 1.10 (those need AdjustToCatTotals as well)

				double ohAmt = 0, prfAmt = 0, rcvAmt = 0, rcvNoPwi = 0;
				// A null category still gets an entry in _catTotals, with all values set to 0.
				if (info != null)
				{
					// current OH, Profit
					cValues.epType = ExtPriceType.Overhead;
					// Per-category values are kept unrounded, and only the overall sums are
					// rounded before the reconciliation below.
					ohAmt = info.CatTotals.CalculateSum(cValues);

					cValues.epType = ExtPriceType.Profit;
					prfAmt = info.CatTotals.CalculateSum(cValues);

					cValues.epType = ExtPriceType.Subtotal;
					rcvAmt = info.CatTotals.CalculateSum(cValues);

					cValues.piiType = PaidIfIncurredBreakdown.Type.No;
					rcvNoPwi = info.CatTotals.CalculateSum(cValues);
				}

				ReportTotalsInstance ti = new ReportTotalsInstance
					{ _addons1 = ohAmt, _addons2 = prfAmt, _itemTotal = rcvAmt, _itemTotalNoPwi = rcvNoPwi };

				// we may reset later
				_catTotals[catCode] = ti;

				// tally
				overheadAmounts += ohAmt;
				profitAmounts += prfAmt;
				rcvAmounts += rcvAmt;
				rcvNoPwiAmounts += rcvNoPwi;
			}

			// round these off
			overheadAmounts = SysMath.Round(overheadAmounts);
			profitAmounts = SysMath.Round(profitAmounts);
			rcvAmounts = SysMath.Round(rcvAmounts);
			rcvNoPwiAmounts = SysMath.Round(rcvNoPwiAmounts);

			// we know that subtotals will never change, so there is no need to repopoulate _catTotals

			// load these values - if there's an adjustment for replacement cost, the category _catSubtotals  
			// will be recalculated and subsequent profit/overhead/pwi calcs will be recalculated
			var categoryTotals = new ReportTotalsInstance
			{
				_addons1 = overheadAmounts, _addons2 = profitAmounts, _itemTotal = rcvAmounts,
				_itemTotalNoPwi = rcvNoPwiAmounts
			};
			// The rounded grand totals are handed over so that the per-category entries can be
			// reconciled with them.
			_catTotals.AdjustToCatTotals(categoryTotals);
		}

		//////////////////////////////////////////////////////////////////////////////////////////
		// CalculateRestoredMaterialTotals

		void CalculateRestoredMaterialTotals()
		{
			// doc list to info list
			RestoredMaterialList rml = new RestoredMaterialList();

			rml.Add(GrpInfo.RoomTotals.RestoredMaterials);
			rml.Add(GrpInfo.GroupTotals.RestoredMaterials);

			// Room and group restored materials are merged by type first, then summed across all
			// types.
			_restoredMatExtracted = rml.GetMaterialTotal(true);
			_restoredMatRestored = rml.GetMaterialTotal(false);
		}
	}


	////**********************************************************************************************************************************

	public class RestoredMaterialInfo
	{
		private double _qtyRestored;
		private double _qtyExtracted;
		private RestoredMaterialType _type;

		public RestoredMaterialInfo(double qtyRestored, double qtyExtracted, RestoredMaterialType type)
		{
			_qtyRestored = qtyRestored;
			_qtyExtracted = qtyExtracted;
			_type = type;
		}

		public RestoredMaterialInfo(RestoredMaterialInfo peer)
		{
			Assign(peer);
		}


		public double QtyRestored => _qtyRestored;
		public double QtyExtracted => _qtyExtracted;
		public RestoredMaterialType MaterialType => _type;


		public void Assign(RestoredMaterialInfo peer)
		{
			_qtyRestored = peer.QtyRestored;
			_qtyExtracted = peer.QtyExtracted;
			_type = peer.MaterialType;
		}

		public bool Add(RestoredMaterialInfo peer)
		{
			// The add is refused, returning false, when the peer is null or of a different
			// material type. In that case nothing changes.
			if (peer == null || peer.MaterialType != _type)
				return false;

			_qtyRestored += peer.QtyRestored;
			_qtyExtracted += peer.QtyExtracted;
			return true;
		}

		public void Add(double qtyRestored, double qtyExtracted)
		{
			_qtyRestored += qtyRestored;
			_qtyExtracted += qtyExtracted;
		}
	}

	////**********************************************************************************************************************************

	public class RestoredMaterialList : SysSortedList<int, RestoredMaterialInfo>
	{
		public RestoredMaterialList()
		{
		}

		public RestoredMaterialList(RestoredMaterialList peer)
		{
			// Both the copy constructor and the merge rely on Add for the work. Each new entry is
			// a copy, so it never shares state with the peer.
			Add(peer);
		}

		public void Add(RestoredMaterialList peer)
		{
			var listCount = peer.Count;
			for (var i = 0; i < listCount; i++)
			{
				var type = peer.Keys[i];
				var pm = peer.Values[i];

				// if we have it, we're adding to it
				if (TryGetValue(type, out var r))
					// add them
					r.Add(pm);
				else
					// initial add
					this[type] = new RestoredMaterialInfo(pm);
			}
		}

		public void Add(IRestoredMaterialsDoc materialsDoc)
		{
			foreach (var doc in materialsDoc.Items)
			{
				// Entries are keyed by the integer value of the type, so documents of the same
				// type add together.
				var type = (int)doc.Type;

				// we collect dynamic restored mats for summary purpose

				if (TryGetValue(type, out var r))
				{
					// The restored quantity is worked out from the quantity and percent, while the
					// extracted quantity is the document quantity itself.
					r.Add(
						Calculate.RestoredMaterialQty(doc.Qty, doc.Percent),
						doc.Qty);
				}
				else
				{
					this[type] = new RestoredMaterialInfo(
						Calculate.RestoredMaterialQty(doc.Qty, doc.Percent),
						doc.Qty,
						doc.Type);
				}
			}
		}


		public double GetMaterialTotal(bool getExtracted)
		{
			double totalMaterial = 0;
			var listCount = Count;
			for (int i = 0; i < listCount; i++)
			{
				var val = Values[i];
				// Null entries are skipped. An empty list gives 0.
				if (val != null)
				{
					totalMaterial += getExtracted ? val.QtyExtracted : val.QtyRestored;
				}
			}
			return totalMaterial;
		}

	}
}
