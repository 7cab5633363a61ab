/*
 * Computes per-coverage and whole-estimate report totals in ReportTotals: recoverable
 * depreciation, contractor costs and net payment, labor hours, trade summary rows, category totals
 * and restored material totals. Most methods walk the coverage IDs in _covs, narrow an
 * ActBDCalcSumValues to one coverage with ClearThenAdd, and ask an ActivityBreakdown for sums by
 * price type, value type and paid-if-incurred type. Each sum is usually rounded to two places
 * before it is added, so report lines add up to the cents shown. Results go into shared fields
 * such as _totalContractorCosts and _tradeSummaryTotals. Several methods read fields that must
 * already be filled, such as _bsc, _pmtFees, the sales tax breakdowns and _nonRecoverableDeprec.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Busi.ProjAccum
{
	/// <summary>
	/// Contains all of the totals used for various reports.
	/// </summary>
	public partial class ReportTotals
	{
		#region Private Methods

		/// <summary>
		/// Stores one coverage's recoverable depreciation in _ebrcbRecDepr. The value is the
		/// additions subtotal without PWI, plus addon recoverable depreciation, plus sales tax on
		/// recoverable depreciation, each rounded to cents. When _isCanada is set, the Canadian
		/// subtotal and the "TN" tax filter are used; otherwise the "T" filter is used.
		/// </summary>
		private void CalculateEBRCBRecDepreciationByCov(int covID)
		{
			CoverageDoc cov;
			_projAmts.EstData.Adm.CoverageLossInfo.Coverages.GetByID(covID, out cov);

			if(cov != null && cov.GetApplyTo() == CovApplyTo.ACV)
				_ebrcbRecDepr.Set(covID, 0);

			double ebrcbRecDepr;

			// Both branches choose their amount the same way. With the EstData flag set, the sum
			// is capped at this coverage's _tmaaaiiPWIWithAddons value (or its Canadian variant).
			// Without the flag, rounded coinsurance and the rounded over-limits RC difference are
			// subtracted from it.
			if(_isCanada)
			{
				double totalAmount = SysMath.Round(GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(covID), 2) + // Adltems Subtotal including Addons no PWI (no tax).
									 SysMath.Round(GetAddons1RecoverableAmountByCov(covID) + GetAddons2RecoverableAmountByCov(covID), 2) + // Recoverable depreciation for addons 
									 SysMath.Round(GetSalesTaxOnRecDeprAmountByCovByFilter(covID, "TN"), 2); // Sales tax on recoverable depreciation amount

				// Don't recalculate the non-recreverable depreciaton in the context of rounding
				if(_projAmts.EstData.IsDefect27_2ResetRepriceFlagSet())
					ebrcbRecDepr = Math.Min(totalAmount, _tmaaaiiPWIWithAddonsCanadian.GetAmountByID(covID));
				else
					// Additions Subtotal ACV with Addons Subtotal + Addons Tax - Coinsurance - Amount Over Limits (Recverable Depreciation Difference)
					ebrcbRecDepr = totalAmount - SysMath.Round(GetCoinsuranceByCov(covID), 2) - SysMath.Round(GetAmountOverLimitsRCDifferenceByCov(covID), 2);
			}
			else
			{
				double totalAmount = SysMath.Round(GetAddlAmtSubtotalNoPWIWithAddonsByCov(covID), 2) + // Adltems Subtotal including Addons no PWI.
									 SysMath.Round(GetAddons1RecoverableAmountByCov(covID) + GetAddons2RecoverableAmountByCov(covID), 2) + // Recoverable depreciation for addons 
									 SysMath.Round(GetSalesTaxAddonsRecDeprAmountByCovByFilter(covID, "T"), 2); // Sales tax on recoverable depreciation amount including addons

				// Don't recalculate the non-recreverable depreciaton in the context of rounding
				if(_projAmts.EstData.IsDefect27_2ResetRepriceFlagSet())
					ebrcbRecDepr = Math.Min(totalAmount, _tmaaaiiPWIWithAddons.GetAmountByID(covID));
				else
					// Additions Subtotal ACV with Addons Subtotal + Addons Tax - Coinsurance - Amount Over Limits (Recverable Depreciation Difference).
					ebrcbRecDepr = totalAmount - SysMath.Round(GetCoinsuranceByCov(covID), 2) - SysMath.Round(GetAmountOverLimitsRCDifferenceByCov(covID), 2);
			}
			// Cannot have negative total
			_ebrcbRecDepr.Set(covID, (SysMath.CompareDoubles(ebrcbRecDepr, 0.0) == -1) ? 0.0 : SysMath.Round(ebrcbRecDepr, 2));
		}

		/// <summary>
		/// Fills _sfSummaryRecDeprec for one coverage. The value is three parts rounded separately:
		/// the subtotal without PWI, addon recoverable depreciation, and sales tax on it. Unlike
		/// the method above, the sum is not clamped at zero or rounded again.
		/// </summary>
		private void CalculateSolveLioSummaryRecDepr(int covID)
		{
			double totalMinusPWIRecDepr; // Subtotal - Addons Recoverable - Sales tax on Addons Recoverable
			double salesTaxAddonsRecDepr; // Sales tax on Addons Recoverable

			if(_isCanada)
			{
				totalMinusPWIRecDepr = SysMath.Round(GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(covID), 2);
				salesTaxAddonsRecDepr = SysMath.Round(GetSalesTaxOnRecDeprAmountByCov(covID), 2);
			}
			else
			{
				totalMinusPWIRecDepr = SysMath.Round(GetAddlAmtSubtotalNoPWIWithAddonsByCov(covID), 2);
				salesTaxAddonsRecDepr = SysMath.Round(GetSalesTaxAddonsRecDeprAmountByCov(covID), 2);
			}

			double addonsRecDepr = SysMath.Round(GetAddons1RecoverableAmountByCov(covID) + GetAddons2RecoverableAmountByCov(covID), 2);

			_sfSummaryRecDeprec.Set(covID, totalMinusPWIRecDepr + addonsRecDepr + salesTaxAddonsRecDepr);
		}

		/// <summary>
		/// Builds _totalContractorCosts and _netContractorPayment for each coverage in _covs. A
		/// single ActBDCalcSumValues is narrowed to one coverage per pass, so every CalculateSum
		/// returns that coverage's RCV amount.
		/// </summary>
		private void CalculateContractorCosts([NotNull] ActivityBreakdown subtotals, [NotNull] EstData estData)
		{
			ActBDCalcSumValues cValues = new ActBDCalcSumValues();
			cValues.vType = ValueType.RCV;
			cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1);

			// the cost fields are broken down by coverage
			int i;
			int n = _covs.Count;
			for(i = 0; i < n; i++)
			{
				int covID = _covs.Keys[i];
				// Replaces the previous coverage in the one-slot collection, so sums never mix
				// coverages.
				cValues.CoveragesAndSublimits.ClearThenAdd(covID, null);

				double contCosts = 0;

				cValues.epType = ExtPriceType.LabWithSoftCosts;
				contCosts += subtotals.CalculateSum(cValues);
				contCosts += _bsc.GetAmountByID(covID);
				cValues.epType = ExtPriceType.MatContSupply;
				contCosts += subtotals.CalculateSum(cValues);
				cValues.epType = ExtPriceType.Equipment;
				contCosts += subtotals.CalculateSum(cValues);

				contCosts += _salesTaxCSDivMatAmount.GetTotalByLeftID(covID);
				contCosts += _salesTaxCSDivMatOnAddonsAmount.GetTotalByLeftID(covID);
				contCosts += _salesTaxNCSDivMatOnAddonsAmount.GetTotalByLeftID(covID);

				// Add Taxes																			. // Not contractor supplied
				for(int iTax = 0; iTax < _numTaxes; iTax++)
				{
					SalesTaxDoc tax = estData.SalesTaxes[iTax];
					if(tax != null && !tax.IsMaterialOnlyTax())
					{
						if(estData.IsDefect50982FlagSet())
						{
							contCosts += SysMath.Round(_salesTaxAmount.GetAmountByID(covID, iTax), 2);
							contCosts -= SysMath.Round(_salesTaxNonContSuppliedAmount.GetAmountByID(covID, iTax), 2);
						}
						else
						{
							contCosts += _salesTaxAmount.GetAmountByID(covID, iTax);
							contCosts -= _salesTaxNonContSuppliedAmount.GetAmountByID(covID, iTax);
						}
					}
				}

				contCosts += _addons1WithPermitAndFeesAmount.GetAmountByID(covID);
				contCosts += _addons2WithPermitAndFeesAmount.GetAmountByID(covID);
				contCosts += _pmtFees.GetAmountByID(covID);

				_totalContractorCosts.Set(covID, SysMath.Round(contCosts, 2));

				// Net Contractor Pmt = Total Contractor Costs - Total Manual Adjustment - Total Non-Recoverable Depreciation			. // Not contractor supplied

				double totalManAdj = 0.0;

				// The manual adjustment is deducted only from the first coverage in _covs; every
				// other coverage gets 0.0. Example: costs 1000.00, manual adjustment 250.00 and
				// non-recoverable depreciation 100.00 give a first-coverage payment of 650.00.
				if(i == 0)
					totalManAdj = _rtManualAdj.GetDeductAdjusted(covID);

				double pmt = _totalContractorCosts.GetAmountByID(covID) - totalManAdj - _nonRecoverableDeprec.GetAmountByID(covID);

				_netContractorPayment.Set(covID, SysMath.Round(pmt, 2));
			}
			// With this flag set, estimate-wide totals are rebuilt from separately rounded
			// constituents and passed to AdjustTotal on both breakdowns.
			if(estData.IsDefect52442FlagSet())
			{
				double totalContractorCosts, netContractorPayment;
				CalculateTotalContractorAmounts(subtotals, estData, out totalContractorCosts, out netContractorPayment);
				_totalContractorCosts.AdjustTotal(totalContractorCosts);
				_netContractorPayment.AdjustTotal(netContractorPayment);
			}
		}

		/// <summary>
		/// Computes estimate-wide contractor costs and net payment through out parameters, without
		/// a coverage filter. Each constituent is rounded to cents before it is added, so these
		/// totals can differ by cents from the sum of the per-coverage values.
		/// </summary>
		private void CalculateTotalContractorAmounts([NotNull] ActivityBreakdown subtotals, [NotNull] EstData estData, out double contractorCosts, out double netContractorPayment)
		{
			ActBDCalcSumValues cValues = new ActBDCalcSumValues();
			cValues.vType = ValueType.RCV;
			cValues.epType = ExtPriceType.LabWithSoftCosts;

			contractorCosts = SysMath.Round(subtotals.CalculateSum(cValues), 2);
			contractorCosts += _bsc.GetTotal();
			cValues.epType = ExtPriceType.MatContSupply;
			contractorCosts += SysMath.Round(subtotals.CalculateSum(cValues), 2);
			cValues.epType = ExtPriceType.Equipment;
			contractorCosts += SysMath.Round(subtotals.CalculateSum(cValues), 2);

			contractorCosts += SysMath.Round(GetSalesTaxCSDivMatOnAddonsAmountTotalByFilter("ATN"), 2);
			contractorCosts += SysMath.Round(GetSalesTaxNCSDivMatOnAddonsAmountTotalByFilter("ATN"), 2);

            // Add Taxes						  - Not contractor supplied
            for (int iTax = 0; iTax < _numTaxes; iTax++)
			{
				// The contractor-supplied tax amount is added for every tax. The non-material and
				// addons tax amounts are added only for taxes that are not material-only.
				contractorCosts += SysMath.Round(GetSalesTaxContSuppliedAmountTotalByTax(iTax), 2);
				SalesTaxDoc tax = estData.SalesTaxes[iTax];
				if(tax != null && !tax.IsMaterialOnlyTax())
				{
					contractorCosts += SysMath.Round(GetSalesTaxNonMaterialAmountTotalByTax(iTax), 2);
					contractorCosts += SysMath.Round(GetSalesTaxAddonsAmountTotalByTax(iTax), 2);
				}
			}
			contractorCosts += SysMath.Round(_addons1WithPermitAndFeesAmount.GetTotal(), 2);
			contractorCosts += SysMath.Round(_addons2WithPermitAndFeesAmount.GetTotal(), 2);
			contractorCosts += SysMath.Round(_pmtFees.GetTotal(), 2);

			// Net Contractor Pmt = Total Contractor Costs - Total Manual Adjustment - Total Non-Recoverable Depreciation			. // Not contractor supplied
			double totalManAdj = 0.0;
			// With no coverages, there is no coverage ID to read a manual adjustment from, so none
			// is deducted.
			if(_covs.Keys.Count > 0)
				totalManAdj = _rtManualAdj.GetDeductAdjusted(_covs.Keys[0]);
			netContractorPayment = SysMath.Round(contractorCosts - totalManAdj - _nonRecoverableDeprec.GetTotal(), 2);
		}

		/// <summary>
		/// Adds labor quantities from every contractor and homeowner labor component to
		/// per-coverage breakdowns. Components that are null or missing from ComponentList are
		/// skipped. Because it calls Add rather than Set, it accumulates onto whatever the
		/// breakdowns already hold.
		/// </summary>
		private void CalculateLaborHours([NotNull] ContractorLabComponentsDoc ctrLabCmps, [NotNull] HomeownerLabComponentsDoc hmoLabCmps, [NotNull] ProjAmounts projAmounts)
		{
			int n = ctrLabCmps.Count;
			int n2 = hmoLabCmps.Count;
			int numCov = _covs.Count;
			int unitsPerHour = projAmounts.Settings.UnitsPerHour;

			for(int iCov = 0; iCov < numCov; iCov++)
			{
				int covID = _covs.Keys[iCov];
				for(int i = 0; i < n; i++)
				{
					ComponentDoc cmp = ctrLabCmps[i];
					ComponentInfo cmpInfo;
					if(cmp != null && projAmounts.ComponentList.TryGetValue(cmp.ID, out cmpInfo) && cmpInfo != null)
					{
						// The first quantity (second argument true) goes to the plain total and
						// the second (second argument false) to the Pwi total. The same pairing is
						// used for unadjusted hours and for units.
						double qty = SysMath.Round(cmpInfo.GetQty(covID, true, true, false), 2);
						_laborHoursTotal.Add(covID, qty);
						qty = SysMath.Round(cmpInfo.GetQty(covID, false, true, false), 2);
						_laborHoursTotalPwi.Add(covID, qty);
						// Unadjusted Labor Hours Total
						qty = SysMath.Round(cmpInfo.GetUnadjustedQty(covID, true, true, false), 2);
						_unadjLaborHoursTotal.Add(covID, qty);
						qty = SysMath.Round(cmpInfo.GetUnadjustedQty(covID, false, true, false), 2);
						_unadjLaborHoursTotalPwi.Add(covID, qty);
						// Labor Units Total
						qty = SysMath.Round(cmpInfo.GetUnadjustedQty(covID, true, true, false) * unitsPerHour, 2);
						_laborUnitsTotal.Add(covID, qty);
						qty = SysMath.Round(cmpInfo.GetUnadjustedQty(covID, false, true, false) * unitsPerHour, 2);
						_laborUnitsTotalPwi.Add(covID, qty);
					}
				}
				for(int i = 0; i < n2; i++)
				{
					ComponentDoc cmp = hmoLabCmps[i];
					ComponentInfo cmpInfo;
					if(cmp != null && projAmounts.ComponentList.TryGetValue(cmp.ID, out cmpInfo) && cmpInfo != null)
					{
						double qty = SysMath.Round(cmpInfo.GetQty(covID, true, true, false), 2);
						_hmOwLaborHoursTotal.Add(covID, qty);
					}
				}
			}
		}

		/// <summary>
		/// Fills every TradeSummaryByOP in _tradeSummaryTotals, then derives the subtotal and the
		/// total. The OP and non-OP rows are built twice: once from subTotals, and once without
		/// labor minimums when laborMinimums is given.
		/// </summary>
		internal void CalculateTradeSummaryTotals([NotNull] ProjAmounts projAmounts, [NotNull] ActivityBreakdown subTotals, [CanBeNull] ActivityBreakdown laborMinimums)
		{
			CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, subTotals, OPBreakdown.Type.OP, RepairedByBreakdown.Type.All, _tradeSummaryTotals._op, true);
			CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, subTotals, OPBreakdown.Type.NonOP, RepairedByBreakdown.Type.All, _tradeSummaryTotals._nonOP, true);
			if(laborMinimums == null)
			{
				// With no labor minimums, the no-minimum rows refer to the same objects as the OP
				// and non-OP rows, so a change to one also shows in the other.
				_tradeSummaryTotals._opNoLabMins = _tradeSummaryTotals._op;
				_tradeSummaryTotals._nonOpNoLabMins = _tradeSummaryTotals._nonOP;
			}
			else
			{
				// The labor minimums are subtracted from a separate ActivityBreakdown built from
				// subTotals. subTotals itself is used again below for the combined and homeowner
				// rows.
				ActivityBreakdown tmSubTotals = new ActivityBreakdown(subTotals);
				tmSubTotals.Subtract(laborMinimums);
				CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, tmSubTotals, OPBreakdown.Type.OP, RepairedByBreakdown.Type.All, _tradeSummaryTotals._opNoLabMins, false);
				CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, tmSubTotals, OPBreakdown.Type.NonOP, RepairedByBreakdown.Type.All, _tradeSummaryTotals._nonOpNoLabMins, false);
			}
			CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, subTotals, OPBreakdown.Type.All, RepairedByBreakdown.Type.All, _tradeSummaryTotals._opAndNonOP, true);
			CalculateTradeSummaryTotalsByOPAndRBType(projAmounts, subTotals, OPBreakdown.Type.NonOP, RepairedByBreakdown.Type.Homeowner, _tradeSummaryTotals._homeowner, true);

			_tradeSummaryTotals._subTotal = _tradeSummaryTotals._opAndNonOP._subtotal; //By definition, the non op & op trades by op & type RB All contains all of the trade summary values.
			_tradeSummaryTotals._total = new TradeSummaryRowInfo(_tradeSummaryTotals._subTotal);
			// The total row is the subtotal minus the deductible and insured salvage, taken from
			// all four RCV and ACV columns. Example: an RCV subtotal of 5000.00 with a 500.00
			// deductible and 100.00 salvage gives 4400.00.
			double deductAndSalInsured = DeductTotal + _salvageInsured.GetTotal();
			_tradeSummaryTotals._total._rcv -= deductAndSalInsured;
			_tradeSummaryTotals._total._rcvMinusPWI -= deductAndSalInsured;
			_tradeSummaryTotals._total._acv -= deductAndSalInsured;
			_tradeSummaryTotals._total._acvMinusPWI -= deductAndSalInsured;
		}

		/// <summary>
		/// Adds category rows, tax rows and, for the OP and All types, overhead, profit, permit
		/// fees and BSC into tradeSumByOP. Each part is added to its _subtotal, which accumulates
		/// onto the existing value rather than replacing it. includeLabMins picks CatTotals or
		/// CatTotalsNoLabMins for the category rows.
		/// </summary>
		internal void CalculateTradeSummaryTotalsByOPAndRBType([NotNull] ProjAmounts projAmounts,[NotNull] ActivityBreakdown subTotals, OPBreakdown.Type opType, RepairedByBreakdown.Type rbType, [NotNull] TradeSummaryByOP tradeSumByOP, bool includeLabMins)
		{
			EstData estData = projAmounts.EstData;
			ActBDCalcSumValues cValues = new ActBDCalcSumValues();
			cValues.opType = opType;
			cValues.rbType = rbType;
			// subtotal
			cValues.epType = ExtPriceType.Subtotal;
			cValues.AddonsOnTaxTypeTaxNums = AddonsOnTaxTaxNumbers;
			foreach(CategoryInfo catInfo in projAmounts.CategoryList.Values)
			{
				if(catInfo != null)
				{
					TradeSummaryRowWithCovInfo catTotal = FillTradeSummaryRowWithCovInfo(includeLabMins ? catInfo.CatTotals : catInfo.CatTotalsNoLabMins, cValues, populateRcvWithAddonsOnTaxTaxNoPwi: true);
					tradeSumByOP._categories.Add(catInfo.CatCode, catTotal);
					tradeSumByOP._catSubtotal += catTotal.RowInfo;
				}
			}
			tradeSumByOP._subtotal += tradeSumByOP._catSubtotal;
			// From here on the OP filter is lifted. The loop condition alone decides which taxes
			// belong to this breakdown: every tax for All or Homeowner, only OP-on-tax taxes for
			// OP, and the rest for NonOP.
			cValues.opType = OPBreakdown.Type.All;

			// Sales tax
			cValues.epType = ExtPriceType.Taxes;
			cValues.eptType = ExtPriceTaxType.Total;
			for(int i = 0; i < _numTaxes; i++)
			{
				SalesTaxDoc thisTax = estData.SalesTaxes[i];
				if(opType == OPBreakdown.Type.All || rbType == RepairedByBreakdown.Type.Homeowner || (opType == OPBreakdown.Type.OP && thisTax != null && thisTax.TaxOP == SalesTaxDoc.TaxOPType.OPOnTax) || (opType == OPBreakdown.Type.NonOP && thisTax != null && thisTax.TaxOP != SalesTaxDoc.TaxOPType.OPOnTax))
				{
					cValues.taxNum = i;
					TradeSummaryRowWithCovInfo tax = FillTradeSummaryRowWithCovInfo(subTotals, cValues, false);
					tradeSumByOP._taxes.Add(i, tax);
					if(rbType == RepairedByBreakdown.Type.Homeowner || opType == OPBreakdown.Type.OP || opType == OPBreakdown.Type.All)
						tradeSumByOP._subtotal += tax.RowInfo; // Tax gets added if rbType.All && opType.OP OR rbType == RB Homeowner in all Ops
				}
			}

			// Profit and Overhead
			if(opType == OPBreakdown.Type.All || opType == OPBreakdown.Type.OP)
			{
				cValues.epType = ExtPriceType.Overhead;
				FillTradeSummaryRowInfo(subTotals, cValues, tradeSumByOP._addon1);
				tradeSumByOP._subtotal += tradeSumByOP._addon1;
				cValues.epType = ExtPriceType.Profit;
				FillTradeSummaryRowInfo(subTotals, cValues, tradeSumByOP._addon2);
				tradeSumByOP._subtotal += tradeSumByOP._addon2;

				// Taking permit and fees and BSC together as they are one category. Do not need to worry about PWI for BSC because they are all the same OP.
				double pmtFeesAndBSC = _bsc.GetTotal() + _pmtFees.GetTotal();
				double pmtFeesAndBSCNoPwi = SysMath.Round(pmtFeesAndBSC, 2) - _bscPWI.GetTotal(); // See Defect #3546
				tradeSumByOP.Subtotal._rcv = SysMath.Round(tradeSumByOP.Subtotal._rcv + pmtFeesAndBSC, 2);
				tradeSumByOP.Subtotal._rcvMinusPWI = SysMath.Round(tradeSumByOP.Subtotal._rcvMinusPWI + pmtFeesAndBSCNoPwi, 2);
				tradeSumByOP.Subtotal._acv = SysMath.Round(tradeSumByOP.Subtotal._acv + pmtFeesAndBSC, 2);
				tradeSumByOP.Subtotal._acvMinusPWI = SysMath.Round(tradeSumByOP.Subtotal._acvMinusPWI + pmtFeesAndBSCNoPwi, 2);
			}
		}

		/// <summary>
		/// Builds a row with per-coverage detail. The row totals come first, from
		/// FillTradeSummaryRowInfo. Then each coverage gets its amount, its PWI-less amount and its
		/// addons-on-tax amount without PWI, each with a percentage of the matching row total.
		/// </summary>
		[NotNull]
		private TradeSummaryRowWithCovInfo FillTradeSummaryRowWithCovInfo([NotNull] ActivityBreakdown actBD, [NotNull] ActBDCalcSumValues cValues, bool populateRcvWithAddonsOnTaxTaxNoPwi)
		{
			TradeSummaryRowWithCovInfo retVal = new TradeSummaryRowWithCovInfo();
			FillTradeSummaryRowInfo(actBD, cValues, retVal.RowInfo, populateRcvWithAddonsOnTaxTaxNoPwi);

			double rcv = retVal.RowInfo._rcv;
			double rcvMinusPWI = retVal.RowInfo._rcvMinusPWI;
			double rcvWithAddonsOnTaxTaxNoPwi = retVal.RowInfo.RcvWithAddonsOnTaxTaxNoPwi;

			var amts = new BreakdownByIdDoubleVal();
			var amtsMinusPWI = new BreakdownByIdDoubleVal();
			var amtsWithAddonsOnTaxTaxNoPwi = new BreakdownByIdDoubleVal();
			var percents = new BreakdownByIdDoubleVal();
			var percentsMinusPWI = new BreakdownByIdDoubleVal();
			var percentsWithAddonsOnTaxTaxNoPwi = new BreakdownByIdDoubleVal();

			// vType is reset to RCV here because FillTradeSummaryRowInfo leaves it at
			// NonRecoverableDeprec. piiType and epType are saved first and restored afterwards,
			// because the loop changes them.
			cValues.vType = ValueType.RCV;
			cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1);
			PaidIfIncurredBreakdown.Type tempPii = cValues.piiType;
			ExtPriceType tempExpType = cValues.epType;
			int n = _covs.Count;
			for(int i = 0; i < n; i++)
			{
				int covID = _covs.Keys[i];
				cValues.CoveragesAndSublimits.ClearThenAdd(covID, null);
				cValues.piiType = PaidIfIncurredBreakdown.Type.All;
				amts.Set(covID, SysMath.Round(actBD.CalculateSum(cValues), 2));
				// Percentages are computed from the rounded coverage amount. A zero row total
				// gives 0.0 rather than a division by zero. Example: 25.00 of a 200.00 row gives
				// 12.5.
				if(SysMath.CompareDoubles(rcv, 0.0) == 0)
					percents.Set(covID, 0.0);
				else
					percents.Set(covID, amts.GetAmountByID(covID) / rcv * 100);
				cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
				// Subtracting the PWI-Yes sum from the All sum leaves the part of the coverage's
				// amount that is not paid-if-incurred.
				amtsMinusPWI.Set(covID, amts.GetAmountByID(covID) - SysMath.Round(actBD.CalculateSum(cValues), 2));
				if(SysMath.CompareDoubles(rcvMinusPWI, 0.0) == 0)
					percentsMinusPWI.Set(covID, 0.0);
				else
					percentsMinusPWI.Set(covID, amtsMinusPWI.GetAmountByID(covID) / rcvMinusPWI * 100);
				cValues.epType = ExtPriceType.SubtotalWithAddonsOnTaxTypeTax;
				cValues.piiType = PaidIfIncurredBreakdown.Type.No;
				amtsWithAddonsOnTaxTaxNoPwi.Set(covID, SysMath.Round(actBD.CalculateSum(cValues), 2));
				if(SysMath.CompareDoubles(rcvWithAddonsOnTaxTaxNoPwi, 0.0) == 0)
					percentsWithAddonsOnTaxTaxNoPwi.Set(covID, 0.0);
				else
					percentsWithAddonsOnTaxTaxNoPwi.Set(covID, amtsWithAddonsOnTaxTaxNoPwi.GetAmountByID(covID) / rcvWithAddonsOnTaxTaxNoPwi * 100);
				cValues.epType = tempExpType;
			}
			cValues.CoveragesAndSublimits = null;
			cValues.piiType = tempPii;

			// Each breakdown is given its row-level figure: the summed amounts from
			// FillTradeSummaryRowInfo for the amounts, and 100.0 for the percentages.
			amts.AdjustTotal(rcv);
			amtsMinusPWI.AdjustTotal(rcvMinusPWI);
			amtsWithAddonsOnTaxTaxNoPwi.AdjustTotal(rcvWithAddonsOnTaxTaxNoPwi);
			percents.AdjustTotal(100.0);
			percentsMinusPWI.AdjustTotal(100.0);
			percentsWithAddonsOnTaxTaxNoPwi.AdjustTotal(100.0);

			for(int i = 0; i < n; i++)
			{
				int covID = _covs.Keys[i];
				retVal.SetCoverageInfo(covID, amts.GetAmountByID(covID), percents.GetAmountByID(covID), amtsMinusPWI.GetAmountByID(covID), percentsMinusPWI.GetAmountByID(covID), amtsWithAddonsOnTaxTaxNoPwi.GetAmountByID(covID), percentsWithAddonsOnTaxTaxNoPwi.GetAmountByID(covID));
			}

			return retVal;
		}

		/// <summary>
		/// Sums rounded per-coverage values into rowInfo. The local rcvMinusPWI actually holds the
		/// PWI-Yes portion, so the row's _rcvMinusPWI is rcv minus that portion and _pwi is the
		/// portion itself. On return, cValues has vType NonRecoverableDeprec, piiType All and no
		/// coverage filter.
		/// </summary>
		private void FillTradeSummaryRowInfo([NotNull] ActivityBreakdown actBD, [NotNull] ActBDCalcSumValues cValues, [NotNull] TradeSummaryRowInfo rowInfo, bool populateRcvWithAddonsOnTaxTaxNoPwi = false)
		{
			double rcv = 0;
			double rcvMinusPWI = 0;
			double rcvWithAddonsOnTaxTaxNoPwi = 0;
			double depreciation = 0;
			double nonRecDepr = 0;
			double recDepr = 0;
			ExtPriceType tempEPType = cValues.epType;
			cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1);
			int n = _covs.Count;
			for(int i = 0; i < n; i++)
			{
				int covID = _covs.Keys[i];
				cValues.CoveragesAndSublimits.ClearThenAdd(covID, null);
				cValues.vType = ValueType.RCV;
				rcv += SysMath.Round(actBD.CalculateSum(cValues), 2);
				cValues.piiType = PaidIfIncurredBreakdown.Type.Yes; // Rcv when PwI = Yes
				rcvMinusPWI += SysMath.Round(actBD.CalculateSum(cValues), 2);
				// Only when requested, the subtotal-with-addons-on-tax RCV and its depreciation
				// are summed with PWI excluded. epType is then restored for the depreciation sums
				// that follow.
				if(populateRcvWithAddonsOnTaxTaxNoPwi)
				{
					cValues.piiType = PaidIfIncurredBreakdown.Type.No;
					cValues.epType = ExtPriceType.SubtotalWithAddonsOnTaxTypeTax;
					rcvWithAddonsOnTaxTaxNoPwi += SysMath.Round(actBD.CalculateSum(cValues), 2);
					cValues.vType = ValueType.Deprec;
					depreciation += SysMath.Round(actBD.CalculateSum(cValues), 2);
					cValues.epType = tempEPType;
				}
				cValues.piiType = PaidIfIncurredBreakdown.Type.All;
				cValues.vType = ValueType.RecoverableDeprec;
				recDepr += SysMath.Round(actBD.CalculateSum(cValues), 2);
				cValues.vType = ValueType.NonRecoverableDeprec;
				nonRecDepr += SysMath.Round(actBD.CalculateSum(cValues), 2);
			}
			cValues.CoveragesAndSublimits = null;
			rowInfo._rcv = rcv;
			rowInfo._rcvMinusPWI = rcv - rcvMinusPWI;
			rowInfo.RcvWithAddonsOnTaxTaxNoPwi = rcvWithAddonsOnTaxTaxNoPwi;
			rowInfo.DeprecWithAddonsOnTaxTax = depreciation;
			rowInfo._nonRecDepr = nonRecDepr;
			rowInfo._recDepr = recDepr;
			rowInfo._pwi = rcvMinusPWI;
			// ACV is RCV minus rowInfo.Deprec, read after both depreciation fields are set. The
			// PWI-less ACV then subtracts the PWI portion.
			rowInfo._acv = rcv - rowInfo.Deprec;
			rowInfo._acvMinusPWI = rowInfo._acv - rcvMinusPWI;
			rowInfo.AcvWithAddonsOnTaxTaxNoPwi = SysMath.Round(rcvWithAddonsOnTaxTaxNoPwi - depreciation, 2);
		}

		/// <summary>
		/// Sums subtotal, overhead, profit and the listed taxes, rounding each to cents before
		/// adding. Example: 100.004 + 10.004 + 10.004 gives 120.00 this way, but 120.01 when
		/// rounded once at the end. The epType, eptType and taxNum fields of cValues are left
		/// changed for the caller.
		/// </summary>
		public static double GetTotalWithConstituentsRounded([NotNull] ActBDCalcSumValues cValues, [NotNull] ActivityBreakdown totals, [NotNull] IEnumerable<int> taxNums)
		{
			cValues.epType = ExtPriceType.Subtotal;
			double totalAmt = SysMath.Round(totals.CalculateSum(cValues), 2);
			cValues.epType = ExtPriceType.Overhead;
			totalAmt += SysMath.Round(totals.CalculateSum(cValues), 2);
			cValues.epType = ExtPriceType.Profit;
			totalAmt += SysMath.Round(totals.CalculateSum(cValues), 2);
			cValues.eptType = ExtPriceTaxType.Total;
			totalAmt += GetTaxTotalWithConstituentsRounded(cValues, totals, taxNums, 2);
			return totalAmt;
		}

		/// <summary>
		/// Each tax number in taxNums is summed and rounded to decPlaces on its own. Empty taxNums
		/// yields 0.0.
		/// </summary>
		public static double GetTaxTotalWithConstituentsRounded([NotNull] ActBDCalcSumValues cValues, [NotNull] ActivityBreakdown actBD, [NotNull] IEnumerable<int> taxNums, int decPlaces)
		{
			double taxesTotal = 0.0;
			cValues.epType = ExtPriceType.Taxes;
			foreach(int taxNum in taxNums)
			{
				cValues.taxNum = taxNum;
				taxesTotal += SysMath.Round(actBD.CalculateSum(cValues), decPlaces);
			}
			return taxesTotal;
		}

		/// <summary>
		/// Stores overhead, profit, item total and item total without PWI for each category in
		/// _catTotals. Values are left unrounded and summed; the sums are rounded only once, then
		/// passed to AdjustToCatTotals. A null category is stored with all zeros.
		/// </summary>
		private void CalculateCategoryTotals([NotNull] ProjAmounts projAmounts)
		{
			CategoryList catList = projAmounts.CategoryList;
			int numCats = catList.Count;
			ActBDCalcSumValues cValues = new ActBDCalcSumValues();
			cValues.vType = ValueType.RCV;
			double catAddons1Total = 0;
			double catAddons2Total = 0;
			double catTotal = 0;
			double catTotalNoPwi = 0;
			for(int i = 0; i < numCats; i++)
			{
				// piiType is reset on every pass because the PWI-excluded sum below leaves it at
				// No.
				cValues.piiType = PaidIfIncurredBreakdown.Type.All;

				string catName = catList.Keys[i];
				CategoryInfo cat = catList.Values[i];
				double addons1 = 0;
				double addons2 = 0;
				double itemTotal = 0;
				double itemTotalNoPwi = 0;
				if(cat != null)
				{
					cValues.epType = ExtPriceType.Overhead;
					addons1 = cat.CatTotals.CalculateSum(cValues);
					cValues.epType = ExtPriceType.Profit;
					addons2 = cat.CatTotals.CalculateSum(cValues);
					cValues.epType = ExtPriceType.Subtotal;
					itemTotal = cat.CatTotals.CalculateSum(cValues);
					cValues.piiType = PaidIfIncurredBreakdown.Type.No;
					itemTotalNoPwi = cat.CatTotals.CalculateSum(cValues);
				}
				ReportTotalsInstance retVal = new ReportTotalsInstance();
				retVal._addons1 = addons1;
				retVal._addons2 = addons2;
				retVal._itemTotal = itemTotal;
				retVal._itemTotalNoPwi = itemTotalNoPwi;
				_catTotals[catName] = retVal;
				catAddons1Total += addons1;
				catAddons2Total += addons2;
				catTotal += itemTotal;
				catTotalNoPwi += itemTotalNoPwi;
			}

			// To fix rounding errors: adjust addons 1,2 recoverable values to equal the total addon values.
			catAddons1Total = SysMath.Round(catAddons1Total, 2);
			catAddons2Total = SysMath.Round(catAddons2Total, 2);
			catTotal = SysMath.Round(catTotal, 2);
			catTotalNoPwi = SysMath.Round(catTotalNoPwi, 2);
			{
				ReportTotalsInstance retVal = new ReportTotalsInstance();
				retVal._addons1 = catAddons1Total;
				retVal._addons2 = catAddons2Total;
				retVal._itemTotal = catTotal;
				retVal._itemTotalNoPwi = catTotalNoPwi;
				_catTotals.AdjustToCatTotals(retVal);
			}
		}

		/// <summary>
		/// Combines room and group restored materials into one list. The GetMaterialTotal(true)
		/// result is stored as the extracted total and the GetMaterialTotal(false) result as the
		/// restored total.
		/// </summary>
		private void CalculateRestoredMaterialTotals([NotNull] GroupInfo grpInfo)
		{
			RestoredMaterialList totalRestoredMat = new RestoredMaterialList();
			totalRestoredMat.Add(grpInfo.RoomTotals.RestoredMaterials);
			totalRestoredMat.Add(grpInfo.GroupTotals.RestoredMaterials);

			_restoredMatExtracted = totalRestoredMat.GetMaterialTotal(true);
			_restoredMatRestored = totalRestoredMat.GetMaterialTotal(false);
		}

		#endregion
	}
}
