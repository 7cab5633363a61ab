/*
 * Provides stateless pricing, overhead and profit, tax, depreciation and coinsurance arithmetic as
 * static functions of their arguments; the only other static state is the
 * DisableValidationAssertions flag and the power-of-ten table used for rounding. Rates are
 * fractions (0.10 means ten percent), and inputs named as percents are turned into rates through
 * PercentToRate. Most item-level methods come in pairs: a "Base" method picks the amount to apply
 * a rate to, and the matching method applies the rate. When the taxAndAddonsRoundingPerItem flag
 * is set, that result is rounded to two places. Composite results such as CmpLabBrd, CoinsPenalty
 * and AsmPricePerUnit are built from the smaller helpers further down.
 */
using System;
using XS = Jalterel.Core.Calculations.SysMath;

namespace Jalterel.Core.Pricelist.Calculations
{
	public static class Calculate
	{
		static bool disableValidationAssertions;

		public static bool DisableValidationAssertions { set { disableValidationAssertions = value; } }

		#region OP

		/// <summary>
		/// Adds the overhead and profit rates. When cumulativeOP is set, profit is also charged on
		/// overhead, so 0.10 and 0.10 give 0.10 + 0.10 + 0.01 = 0.21 instead of 0.20.
		/// </summary>
		public static double OPCombinedRate(double overheadRate, double profitRate, bool cumulativeOP)
		{
			double cmbRate = overheadRate + profitRate;

			if (cumulativeOP)
				cmbRate += (overheadRate * profitRate);

			return cmbRate;
		}

		/// <summary>
		/// Applies a combined rate, usually from OPCombinedRate, to a base amount; nothing is
		/// rounded here.
		/// </summary>
		public static double OP(double baseAmount, double opCombinedRate)
		{
			return baseAmount * opCombinedRate;
		}

		#endregion OP

		#region Overhead

		public static double Overhead(double amount, double overheadRate)
		{
			return amount * overheadRate;
		}

		#endregion Overhead

		#region Profit

		public static double Profit(double amount, double profitRate)
		{
			return amount * profitRate;
		}

		#endregion Profit

		#region Margin

		/// <summary>
		/// Margin is taken on the selling price, not on cost: the amount is grossed up to amount /
		/// (1 - rate), and only the added part is returned. For example, 100 at a rate of 0.2 gives
		/// 100 / 0.8 - 100 = 25, while Markup would give 20. A rate of exactly 1 divides by zero.
		/// </summary>
		public static double Margin(double amount, double marginRate)
		{
			return (amount / (1 - marginRate) - amount);
		}

		#endregion Margin

		#region Markup

		public static double Markup(double amount, double markupRate)
		{
			return amount * markupRate;
		}

		#endregion Markup

		#region Item Overhead

		/// <summary>
		/// The overhead base is the item amount unchanged; the rounding flag does not alter it.
		/// </summary>
		public static double ItemOverheadBase(double baseItemAmount, bool taxAndAddonsRoundingPerItem)
		{
			return baseItemAmount;
		}

		public static double ItemOverhead(double itemOverheadBase, double overheadRate, bool taxAndAddonsRoundingPerItem)
		{
			double itemOverhead = Overhead(itemOverheadBase, overheadRate);

			if (taxAndAddonsRoundingPerItem)
				itemOverhead = XS.Round(itemOverhead, 2);

			return itemOverhead;
		}

		#endregion Item Overhead

		#region Item Profit

		/// <summary>
		/// With cumulative O&amp;P, profit is charged on the item amount plus its overhead. So 100
		/// with an overhead of 10 gives a profit base of 110, and 100 otherwise. Pass the overhead
		/// from ItemOverhead so that both agree on rounding.
		/// </summary>
		public static double ItemProfitBase(double baseItemAmount, double itemOverheadAmount, bool cumulativeOP, bool taxAndAddonsRoundingPerItem)
		{
			double itemProfitBase = baseItemAmount;

			if (cumulativeOP)
				itemProfitBase += itemOverheadAmount;

			return itemProfitBase;
		}

		/// <summary>
		/// Works like ItemOverhead. Feed it the base from ItemProfitBase so that the cumulativeOP
		/// choice is carried through.
		/// </summary>
		public static double ItemProfit(double itemProfitBase, double profitRate, bool taxAndAddonsRoundingPerItem)
		{
			double itemProfit = Profit(itemProfitBase, profitRate);

			if (taxAndAddonsRoundingPerItem)
				itemProfit = XS.Round(itemProfit, 2);

			return itemProfit;
		}

		#endregion Item Profit

		#region Item Margin

		public static double ItemMarginBase(double baseItemAmount, bool taxAndAddonsRoundingPerItem)
		{
			return baseItemAmount;
		}

		/// <summary>
		/// Goes through Margin, so the result is the gross-up difference and not base times rate.
		/// </summary>
		public static double ItemMargin(double itemMarginBase, double marginRate, bool taxAndAddonsRoundingPerItem)
		{
			double itemMargin = Margin(itemMarginBase, marginRate);

			if (taxAndAddonsRoundingPerItem)
				itemMargin = XS.Round(itemMargin, 2);

			return itemMargin;
		}

		#region Item Markup

		public static double ItemMarkupBase(double baseItemAmount, bool taxAndAddonsRoundingPerItem)
		{
			return baseItemAmount;
		}

		public static double ItemMarkup(double itemMarkupBase, double markupRate, bool taxAndAddonsRoundingPerItem)
		{
			double itemMarkup = Markup(itemMarkupBase, markupRate);

			if (taxAndAddonsRoundingPerItem)
				itemMarkup = XS.Round(itemMarkup, 2);

			return itemMarkup;
		}

		#endregion Item Markup

		#endregion Item Margin

		#region Item Overhead On Single Tax

		/// <summary>
		/// The single-tax variants mirror the item overhead, profit, margin and markup methods, but
		/// use the item's single-tax amount as the base.
		/// </summary>
		public static double ItemOverheadBaseOnSingleTax(double itemSingleTaxAmount,
			bool taxAndAddonsRoundingPerItem)
		{
			return itemSingleTaxAmount;
		}

		public static double ItemOverheadOnSingleTax(double itemOverheadBaseOnSingleTax, double overheadRate,
			bool taxAndAddonsRoundingPerItem)
		{
			double itemOverhead = Overhead(itemOverheadBaseOnSingleTax, overheadRate);

			if (taxAndAddonsRoundingPerItem)
				itemOverhead = XS.Round(itemOverhead, 2);

			return itemOverhead;
		}

		#endregion Item Overhead On Single Tax

		#region Item Profit On Single Tax

		/// <summary>
		/// As with ItemProfitBase, the overhead on the single tax is added only when cumulativeOP
		/// is set.
		/// </summary>
		public static double ItemProfitBaseOnSingleTax(double itemSingleTaxAmount, double itemOverheadOnSingleTaxAmount,
			bool cumulativeOP, bool taxAndAddonsRoundingPerItem)
		{
			double itemProfitBaseOnSingleTax = itemSingleTaxAmount;

			if (cumulativeOP)
				itemProfitBaseOnSingleTax += itemOverheadOnSingleTaxAmount;

			return itemProfitBaseOnSingleTax;
		}

		public static double ItemProfitOnSingleTax(double itemProfitBaseOnSingleTax, double profitRate,
			bool taxAndAddonsRoundingPerItem)
		{
			var itemProfit = Profit(itemProfitBaseOnSingleTax, profitRate);

			if (taxAndAddonsRoundingPerItem)
				itemProfit = XS.Round(itemProfit, 2);

			return itemProfit;
		}

		#endregion Item Profit On Single Tax

		#region Item Margin On Single Tax

		public static double ItemMarginBaseOnSingleTax(double itemSingleTaxAmount, bool taxAndAddonsRoundingPerItem)
		{
			return itemSingleTaxAmount;
		}

		public static double ItemMarginOnSingleTax(double itemMarginBaseOnSingleTax, double marginRate, bool taxAndAddonsRoundingPerItem)
		{
			var itemMargin = Margin(itemMarginBaseOnSingleTax, marginRate);

			if (taxAndAddonsRoundingPerItem)
				itemMargin = XS.Round(itemMargin, 2);

			return itemMargin;
		}

		#region Item Markup On Single Tax

		public static double ItemMarkupBaseOnSingleTax(double itemSingleTaxAmount, bool taxAndAddonsRoundingPerItem)
		{
			return itemSingleTaxAmount;
		}

		public static double ItemMarkupOnSingleTax(double itemMarkupBaseOnSingleTax, double markupRate, bool taxAndAddonsRoundingPerItem)
		{
			var itemMarkup = Markup(itemMarkupBaseOnSingleTax, markupRate);

			if (taxAndAddonsRoundingPerItem)
				itemMarkup = XS.Round(itemMarkup, 2);

			return itemMarkup;
		}

		#endregion Item Markup On Single Tax

		#endregion Item Margin On Single Tax

		#region Yield

		/// <summary>
		/// Turns a percent of supporting waste into the usable share of the direct yield. A direct
		/// yield of 1 and 10 percent gives 1 × (1 - 0.10) = 0.9. A percent of 100 or more gives
		/// zero or a negative yield, which callers must guard against.
		/// </summary>
		public static double Yield(double directYield, double sptPercent)
		{
			return directYield * (PercentToRate(sptPercent) * -1.0 + 1.0);
		}

		#endregion Yield

		#region Pricing
		
		/// <summary>
		/// Spreads the component unit price over the effective yield. A price of 10 at a yield of
		/// 0.9 gives 11.111… per unit, which becomes 11.111 when rounded and 11.11 for labor. This
		/// is the inverse of CmpUnitPrice, which multiplies by the same yield.
		/// </summary>
		public static double AsmPricePerUnit(double cmpUnitPrice, double directYield, double sptPercent, bool round, bool isLab)
		{
			double yld = Yield(directYield, sptPercent);

			// 4.5 STAR #5471 Yield of zero is a weird result, but better than divide-by-zero exception, so just return a zero too.
			if (XS.CompareDoubles(yld, 0) == 0)
				return 0;

			double asmPricePerUnit = cmpUnitPrice / yld;

			// The division above can yield a result like 2.2872499999999997, so it is rounded to three places first.
			// Labor-only assemblies require two decimal places, other divisions keep three.
			// The above results in rounding twice for all Labor-only assemblies, which is unnecessary but harmless.
			if (round)
				return (isLab) ? XS.Round(XS.Round(asmPricePerUnit, 3), 2) : XS.Round(asmPricePerUnit, 3);
			else
				return asmPricePerUnit;
		}

		#endregion Pricing

		#region BRD

		/// <summary>
		/// Adds the global burden percents first and converts once. For example, [2, 3] gives 5
		/// percent, which is 0.05. A null or empty list gives 0.
		/// </summary>
		public static double GlobalBrdRateSum(System.Collections.Generic.List<double> globalBrdPercents)
		{
			double globalBrdSum = 0;

			// 4.5 STAR #5482 Public interface, so be safe and check for null
			if (globalBrdPercents != null)
				foreach (double rate in globalBrdPercents)
					globalBrdSum += rate;

			return PercentToRate(globalBrdSum);
		}

		/// <summary>
		/// The market share is whatever the labor, material and equipment shares leave over from
		/// 100. For example, 30, 50 and 10 give 10. If the three add up to more than 100, the
		/// result is negative.
		/// </summary>
		public static int CatMktDistPercent(int labDistPercent, int matDistPercent, int equDistPercent)
		{
			return 100 - (labDistPercent + matDistPercent + equDistPercent);
		}

		#endregion BRD

		#region Insurance

		/// <summary>
		/// For preview only, not RFird
		/// </summary>
		public static double InsRateRequired(int coinsPercent, double valAmount, double policyLimit)
		{
			// The default of 1.0 means the full loss is paid when coinsurance does not apply.
			double insRateRequired = 1.0;

			if (CoinsApplies(coinsPercent, valAmount, policyLimit))
			{
				// Limit over required insurance. With coinsurance of 80 percent on a value of
				// 100000 and a limit of 60000, this is 60000 / 80000 = 0.75. It is capped at 1.0
				// so that overinsurance never raises the payout, and then kept to four places.
				insRateRequired = policyLimit / InsRequiredAmt(coinsPercent, valAmount);
				if (insRateRequired > 1.0) insRateRequired = 1.0;
				insRateRequired = XS.Round(insRateRequired, 4);
			}

			return insRateRequired;
		}

		/// <summary>
		/// For preview only, not RFird
		/// </summary>
		public static double InsRequiredAmt(int coinsPercent, double valAmount)
		{
			return PercentToRate(coinsPercent) * valAmount;
		}

		/// <summary>
		/// For preview only, not RFird
		/// </summary>
		public static bool CoinsApplies(int coinsPercent, double valAmount, double policyLimit)
		{
			// Coinsurance is checked only when a percent, a positive value and a nonzero limit are
			// all present. This also keeps InsRateRequired from dividing by a zero required
			// amount.
			bool coinsApplies = false;

			// No sense checking valAmount != 0.0 when already checking valAmount > 0.0 !
			if (coinsPercent != 0 && valAmount > 0.0 && policyLimit != 0.0)
				coinsApplies = true;

			return coinsApplies;
		}

		#endregion insurance

		#region Coinsurance

		/// <summary>
		/// Returns the part of the loss that is not paid because of underinsurance. A loss of 10000
		/// with a deductible of 1000 taken first, at a rate of 0.75, gives 9000 - 6750 = 2250.
		/// Unlike loss, the deductible is not used when penaltyAfterDeductible is false.
		/// </summary>
		public static double CoinsPenalty(double loss, bool penaltyAfterDeductible, double deductible, int coinsPercent, double policyLimit,
			double valAmount)
		{
			if (penaltyAfterDeductible)
				loss -= deductible;
			double adjustedLoss = loss * InsRateRequired(coinsPercent, valAmount, policyLimit);
			double lossPenalty = (loss - adjustedLoss);
			return lossPenalty;
		}

		/// <summary>
		/// For preview only, not RFird
		/// </summary>
		public static string CoinsFormula(double policyLimit, double valuation, int coinsPercent, double lossAmt, bool rcv)
		{
			// The required amount uses a rate rounded to four places and is rounded again, so the
			// text matches what InsRateRequired works from. The settlement here comes from the
			// whole lossAmt, with no deductible applied.
			double coinsRequirement = XS.Round(valuation * XS.Round(PercentToRate(coinsPercent), 4), 4);
			double coinsSettlement = InsRateRequired(coinsPercent, valuation, policyLimit) * lossAmt;
			// Amounts are formatted with the current culture's currency pattern, so the text
			// changes with the thread culture.
			string s1 = lossAmt.ToString("C");
			string s2 = coinsSettlement.ToString("C");
			object[] args = new object[] { policyLimit.ToString("C"), coinsRequirement.ToString("C"), s1, s2, (lossAmt - coinsSettlement).ToString("C") };

			// Both branches use the same three-line layout: limit over requirement times loss, the
			// settlement, and loss minus settlement equals the penalty. They differ only in the
			// RCV or ACV prefix.
			if (rcv)
				return string.Format("RCV: ({0}/{1})x{2}\n={3}\n{2}-{3}={4}", args);
			else
				return string.Format("ACV: ({0}/{1})x{2}\n={3}\n{2}-{3}={4}", args);
		}

		#endregion coinsurance

		#region C0MpUnitPrice

		/// <summary>
		/// Labor unit prices keep two decimal places and the other divisions keep three, the same
		/// split as in AsmPricePerUnit.
		/// </summary>
		static double CmpUnitPrice(double unrCmpUnitPrice, bool isLab)
		{
			return XS.Round(unrCmpUnitPrice, (isLab) ? 2 : 3);
		}

		public static double CmpUnitPrice(double divPrice, double directYield, double sptPercent, bool isLab)
		{
			double yld = Yield(directYield, sptPercent);
			return CmpUnitPrice(divPrice * yld, isLab);
		}

		#endregion CmpUnitPrice

		#region CmpLabBrd

		/// <summary>
		/// Labor burden on a labor base that is zero or negative is zero. Otherwise the global
		/// burden rate, the percent-based WC, FB and GL charges and the fixed WC and FB amounts are
		/// added, and the sum is rounded once to two places. For example, a base of 100 with a
		/// global rate of 0.05, a WC rate of 10, FB of 5 percent, GL of 2 percent and a fixed FB of
		/// 3 gives 5 + 10 + 5 + 2 + 3 = 25.
		/// </summary>
		public static double CmpLabBrd(double labBase, double globalBrdRateSum,
			WorkersCompType wcType, double wcAmountOrRate, double fbAmount, double fbPercent, double glPercent)
		{
			if (XS.CompareDoubles(labBase, 0.0) <= 0)
				return 0.0;

			double brd = labBase * globalBrdRateSum;

			// WC, FB, GL

			if (wcType != WorkersCompType.Amount)
				brd += labBase * PercentToRate(wcAmountOrRate);

			brd += labBase * PercentToRate(fbPercent);
			brd += labBase * PercentToRate(glPercent);
			// The fixed amounts are passed unrounded so that only the final sum gets rounded.
			brd += CmpLabBrdFixedAmount(wcType, wcAmountOrRate, fbAmount, false);

			brd = XS.Round(brd, 2);
			return (brd);
		}

		public static double CmpLabBrdFixedAmount(WorkersCompType wcType, double wcAmountOrRate, double fbAmount, bool round)
		{
			double daa = 0.0;

			if (wcType == WorkersCompType.Amount)
				daa += wcAmountOrRate;

			daa += fbAmount;

			if (round)
				daa = XS.Round(daa, 2);

			return daa;
		}

		#endregion CmpLabBrd

		#region CmpQty

		/// <summary>
		/// Converts a line item quantity into the component quantity needed before waste. A
		/// quantity of 9 at a yield of 0.9 gives 10. This uses an exact zero test, while
		/// AsmPricePerUnit compares through XS.CompareDoubles; in both cases a zero yield gives 0.
		/// </summary>
		public static double CmpQty(double lineItemQty, double directYield, double sptPercent)
		{
			double cmpQty = 0.0;
			double yld = Yield(directYield, sptPercent);

			if (yld != 0.0)
				cmpQty = lineItemQty / yld;

			return cmpQty;
		}

		#endregion CmpQty

		#region Bsc

		public static double BscAmount(double labBase, double labMarkup, double labBrd, double bscQty)
		{
			// The burdened labor unit price (base plus markup plus burden) times the quantity,
			// rounded to two places.
			double amount = ExtendedCost(Lab(labBase, labMarkup, labBrd), bscQty, 2 /* ISaa13656*/);
			return amount;
		}

		#endregion Bsc

		#region Coverage Factor

		public static double CoverageFactoredTotal(double factorBase, int factorPercent)
		{
			// Applies a whole-number factor percent to the base and rounds to cents. A base of
			// 1000 at 80 gives 800.
			double result
				= Product(factorBase, PercentToRate(factorPercent) /* ISaa13437*/, 2);
			return result;
		}

		/// <summary>
		/// Returns the part removed by the factor, kept at zero or above by XS.AtLeastZero. With
		/// decPlaces given, both operands and the difference are rounded so that the figure matches
		/// the displayed amounts.
		/// </summary>
		public static double CoverageFactorDeduction(double factorBase, double factoredTotal, int? decPlaces = null)
		{
			double result
				= XS.AtLeastZero((decPlaces == null) ?
					factorBase - factoredTotal :
					XS.Round(
					XS.Round(factorBase, (int)decPlaces)
					- XS.Round(factoredTotal, (int)decPlaces),
					(int)decPlaces
					)
					);

			return result;
		}
		#endregion Coverage Factor

		#region DEPRECIATION

		/// <summary>
		/// Straight-line percent per year. A life of 20 gives 5, and a life of zero or less gives 0
		/// instead of dividing by zero.
		/// </summary>
		public static double AnnualDepreciationPercent(double lifeExpectancy)
		{
			if (XS.CompareDoubles(lifeExpectancy, 0.0) <= 0)
				return 0.0;
			else
				return 100.0 / lifeExpectancy;
		}

		/// <summary>
		/// Depreciation life everywhere else is negative numbers, but this one
		/// is a positive number that represents life span.
		/// </summary>
		/// <returns>Returns a number between 0.0 - 1.0</returns>
		public static double DepreciationByAgeRate(double age, double lifeExpectancy, DeprecCondition deprecCondition,
			double itemMaxDeprPercent, double estMaxDeprRate)
		{
			bool limitedByMax;
			return DepreciationByAgeRate(age, lifeExpectancy, deprecCondition,
				itemMaxDeprPercent, estMaxDeprRate, out limitedByMax);
		}

		/// <summary>
		/// Same as DepreciationByAgeRate except you get the boolean to indicate whether
		/// or not the result was limited.
		/// </summary>
		public static double DepreciationByAgeRate(double age, double lifeExpectancy, DeprecCondition deprecCondition,
			double itemMaxDeprPercent, double estMaxDeprRate, out bool limitedByMax)
		{
			// Age over life is scaled by the condition factor and then limited by the smaller of
			// the item's maximum (a percent) and the estimate's maximum (already a rate). For
			// example, an age of 5, a life of 20 and a condition using the default 1.0 factor give
			// 0.25. With an item maximum of 100 and an estimate maximum of 0.2, the result is 0.2
			// and limitedByMax is true. An age of zero or less, or a life of zero, gives 0 before
			// the limit is applied.
			limitedByMax = false;
			double result = 0.0;

			if (age > 0 && lifeExpectancy != 0.0)
				result = (age / lifeExpectancy) * GetDepreciationFactor(deprecCondition);

			double max = Math.Min(PercentToRate(itemMaxDeprPercent), estMaxDeprRate);

			if (XS.CompareDoubles(result, max) > 0)
			{
				result = max;
				limitedByMax = true;
			}

			return result;
		}

		public static double GetDepreciationFactor(DeprecCondition use)
		{
			// These factors scale the age-over-life ratio. New and InsReplaced give zero, so no
			// age depreciation applies. Any condition not listed falls to 1.0.
			switch (use)
			{
				case DeprecCondition.AboveAverage:
					return .6;
				case DeprecCondition.BelowAverage:
					return 1.4;
				case DeprecCondition.New:
				case DeprecCondition.InsReplaced:
					return 0.0;
				default:
					return 1.0;
			}
		}

		#region ActualDepreciationRate
		/// <summary>
		/// Establish the lowest; percentage, maximum age/life percentage, and maximum estimate depreciation percentage.
		/// Depreciation ActualDepreciationRate.
		/// </summary>
		/// <param name="specifiedDepreciationRate">Specified Age // Maximum (CLS - Policyholder) Minimum (Plugin - IA)</param>
		/// <param name="maxEstimateDepreciationRate">Depreciation Limit // Maximum estimate depreciation rate determined by Policyholder or IA</param>
		/// <param name="maxItemDepreciationRate">Age Life // Maximum item depreciation rate determintation via plugin</param>
		public static double GetActualDepreciationRate(double specifiedDepreciationRate, double maxEstimateDepreciationRate, 
			double maxItemDepreciationRate)
		{
			// The actual rate is the smallest of the three, so no single limit can be exceeded.
			return Math.Min(Math.Min(specifiedDepreciationRate, maxItemDepreciationRate),
				maxEstimateDepreciationRate);
		}
		#endregion
		#endregion DEPRECIATION

		#region DEPRECIATION - Residual
		/// <summary>
		/// Total recoverable depreciation.
		/// </summary>
		/// <param name="recoverableDepreciation">Recoverable depreciation.</param>
		/// <param name="adjustedResidualCoinsurance">Adjusted residual of total coinsurance.</param>
		/// <param name="adjustedResidualDeductible">Adjusted residual deductible amount.</param>
		/// <param name="adjustedResidualOverage">Adjusted residual overage.</param>
		/// <param name="adjustedResidualSalvage">Adjust residual salvage amount.</param>
		/// <param name="adjustedResidualAdvancePayments">Adjust residual advance payment amount.</param>
		/// <returns>Recoverable depreciation total.</returns>
		public static double RecoverableDepreciationTotal(double recoverableDepreciation, double adjustedResidualCoinsurance, 
			double adjustedResidualDeductible, double adjustedResidualOverage,
			double adjustedResidualSalvage, double adjustedResidualAdvancePayments)
		{
			double total;

			// Each amount is rounded to cents before it is subtracted and the total is rounded
			// again. This keeps the result equal to the arithmetic on the displayed two-place
			// figures.
			total = XS.Round(XS.Round(recoverableDepreciation, 2) - XS.Round(adjustedResidualCoinsurance, 2)
				- XS.Round(adjustedResidualDeductible, 2) - XS.Round(adjustedResidualOverage, 2)
				- XS.Round(adjustedResidualSalvage, 2) - XS.Round(adjustedResidualAdvancePayments, 2), 2);

			return total;
		}

		/// <summary>
		/// Gross adjust loss.
		/// </summary>
		/// <param name="rcl">RCL</param>
		/// <param name="nrDepr">Non recoverable depreciation</param>
		/// <param name="deductApplied">Deductible Applied</param>
		/// <returns>Gross adjust loss.</returns>
		public static double AdjGenLossAmt(double rcl, double nrDepr, double deductApplied)
		{
			return rcl - (nrDepr + deductApplied);
		}

		#endregion Depreciation Residual

		#region MULTIPLICATION

		/// <summary>
		/// A null decPlaces returns the raw difference. Otherwise both sides and the result are
		/// rounded to that many places.
		/// </summary>
		public static double Acv(double rcv, double depr, int? decPlaces)
		{
			return (decPlaces == null) ?
				(rcv - depr)
				: XS.Round(XS.Round(rcv, (int)decPlaces) - XS.Round(depr, (int)decPlaces), (int)decPlaces);
		}

		public static double Lab(double labBase, double labMarkup, double labBrd)
		{
			return labBase + labMarkup + labBrd;
		}

		/// <summary>
		/// For some reason we need this to not include labor brd in a couple places in the UI.
		/// </summary>
		public static double LabNoBrd(double labBase, double labMarkup)
		{
			return labBase + labMarkup;
		}

		public static double Mat(double matCS, double matNCS)
		{
			return matCS + matNCS;
		}

		public static double MatWTax(double mat, double matTax)
		{
			return mat + matTax;
		}

		public static double RemAndReplUnitPrice(double remUnitPrice, double replUnitPrice)
		{
			return remUnitPrice + replUnitPrice;
		}

		#region AIVolume

		/// <summary>
		/// The sum of labor, material and equipment. ItemActTotal builds on it.
		/// </summary>
		public static double HC(double lab, double mat, double equ)
		{
			return lab + mat + equ;
		}

		public static double SC(double mkt, double hoAdj)
		{
			return mkt + hoAdj;
		}

		#endregion AIVolume

		/// <summary>
		/// A null decPlaces leaves the product unrounded.
		/// </summary>
		public static double ExtendedCost(double unitPrice, double qty, int? decPlaces)
		{
			return Product(unitPrice, qty, decPlaces);
		}
		/// <summary>
		/// Overload to allow simple operations like mduBase * mduMarkup
		/// </summary>
		public static double Product(double multiplicand, double multiplier, int? decPlaces)
		{
			var result = multiplier * multiplicand;
			if (decPlaces != null)
				result = XS.Round(result, (int)decPlaces);
			return result;
		}
		#endregion MULTIPLICATION

		#region SUBTRACTION


		public static double CreditAmount(double amount)
		{
			return -amount;
		}

		#endregion SUBTRACTION

		#region ADJUSTMENT Calculations

		public static double Adjustment(double newAmount, double currentAmount)
		{
			return newAmount - currentAmount;
		}

		#endregion ADJUSTMENT Calculations

		#region PERCENT

		/// <summary>
		/// 15 percent becomes 0.15. There is no range check, so values over 100 or below 0 pass
		/// straight through.
		/// </summary>
		public static double PercentToRate(double percent)
		{
			return (percent) * 0.01;
		}

		#endregion PERCENT

		#region SituationalEstimating

		#region ItemActivity

		/// <summary>
		/// The item-activity version applies only the global burden rate, with none of the WC, FB
		/// or GL charges used in CmpLabBrd.
		/// </summary>
		public static double ItemActLabBrd(double labBase, double globalBrdRateSum)
		{
			return XS.Round(labBase * globalBrdRateSum, 2);
		}

		public static double ItemActUnitPrice(double hc, double sc)
		{
			return hc + sc;
		}

		public static double ItemActConstituentFromAsmSum(double asmSum, int numDecPlaces)
		{
			return XS.Round(asmSum, numDecPlaces);
		}

		public static double ItemActTotal(double lab, double mat, double eqp, double sc, int numDecPlaces)
		{
			return XS.Round(HC(lab, mat, eqp) + sc, numDecPlaces);
		}

		/// <summary>
		/// Gives the adjustment needed so that ItemActUnitPrice(origHC, result) reproduces the new
		/// unit price. For example, 120 - 100 = 20. The decimal-places argument does not change the
		/// result.
		/// </summary>
		public static double ItemActSC(double origHC, double newItemActUnitPrice, int numUnitPriceDecPlaces)
		{
			return newItemActUnitPrice - origHC;
		}

		#endregion ItemActivity

		#region Misc

		public static double PotentialSuppClaim(double acvClaim, double rcClaim)
		{
			// Only a positive gap between the replacement-cost and actual-cash-value claims
			// counts. Otherwise the result is 0.
			return XS.AtLeastZero(rcClaim - acvClaim);
		}

		public static double RestoredMaterialQty(double itemQty, double restoredMaterialPercent)
		{
			return itemQty * PercentToRate(restoredMaterialPercent);
		}

		#endregion
		#endregion SituationalEstimating

		#region Tax

		/// <summary>
		/// The share of amt above the threshold. For example, 1000 with a threshold of 200 gives
		/// 0.8, and a threshold at or above the amount gives 0. A zero amount or a zero threshold
		/// makes the whole amount taxable (1.0), which also keeps the division from using a zero
		/// amt.
		/// </summary>
		public static double TaxablePortionAsFraction(double amt, double taxOnlyInExcessOfAmt)
		{
			if (XS.IsZero(amt) || XS.IsZero(taxOnlyInExcessOfAmt))
				return 1.0;
			double taxableAmt = amt - taxOnlyInExcessOfAmt;
			return (XS.CompareDoubles(taxableAmt, 0) > 0) ? taxableAmt / amt: 0.0;
		}

		public static double ItemTaxBaseBeforeAddons(double rawItemTaxBaseBeforeAddonsAmt)
		{
			return rawItemTaxBaseBeforeAddonsAmt;
		}

		public static double ItemTaxBeforeAddons(double rawItemTaxBeforeAddonsAmt,
			bool taxAndAddonsRoundingPerItem)
		{
			return taxAndAddonsRoundingPerItem ? XS.Round(rawItemTaxBeforeAddonsAmt, 2) : rawItemTaxBeforeAddonsAmt;
		}

		public static double ItemTaxBaseOnOP(double taxBaseBeforeAddons, double opCombinedRate)
		{
			return OP(taxBaseBeforeAddons, opCombinedRate);
		}

		/// <summary>
		/// Tax on O&amp;P is the tax before addons times the combined O&amp;P rate, rounded per
		/// item when the flag is set.
		/// </summary>
		public static double ItemTaxOnOP(double taxBeforeAddons, double opCombinedRate,
			bool taxAndAddonsRoundingPerItem)
		{
			var itemProfit = OP(taxBeforeAddons, opCombinedRate);
			return taxAndAddonsRoundingPerItem ? XS.Round(itemProfit, 2) : itemProfit;
		}

		public static double ItemTaxBaseOnMargin(double taxBaseBeforeAddons, double marginRate)
		{
			return Margin(taxBaseBeforeAddons, marginRate);
		}

		/// <summary>
		/// Tax on margin uses the same gross-up as Margin: the tax grossed up by 1 / (1 - rate),
		/// minus the tax itself.
		/// </summary>
		public static double ItemTaxOnMargin(double taxBeforeAddons, double marginRate,
			bool taxAndAddonsRoundingPerItem)
		{
			var itemMargin = Margin(taxBeforeAddons, marginRate);
			return taxAndAddonsRoundingPerItem ? XS.Round(itemMargin, 2) : itemMargin;
		}

		public static double ItemTaxBaseOnMarkup(double taxBaseBeforeAddons, double markupRate)
		{
			return Markup(taxBaseBeforeAddons, markupRate);
		}

		public static double ItemTaxOnMarkup(double taxBeforeAddons, double markupRate,
			bool taxAndAddonsRoundingPerItem)
		{
			double itemMarkup = Markup(taxBeforeAddons, markupRate);
			return taxAndAddonsRoundingPerItem ? XS.Round(itemMarkup, 2) : itemMarkup;
		}

		#endregion Tax

		#region Fees
		/// <summary>
		/// 4.3. Fees.  Because the amount fee base types DWLG, DWOP, DWMG, DWMU have limited (&lt;&gt;0)
		/// adjustments values, we can avoid rounding the factored amounts, as long as the fee values
		/// themselves are initially rounded, use the same functional forms given here for summation.
		/// </summary>
		public static double RoundExtAmountsWithPercent(double feeBase, double amount)
		{
			// The fee amount is a percent, so a base of 250 at 10 gives 25, rounded to cents.
			return XS.Round(feeBase * amount * .01, 2);
		}
		#endregion

		#region Factored Qty and Ext Amounts

		public static double CalculateFactoredQty(double qty, double qtyFactor)
		{
			return qty * qtyFactor;
		}

		public static double RoundFactoredQty(double factoredQty, int qtyRounding)
		{
			// Quantities round with midpoints away from zero, which differs from the XS.Round path
			// used for most amounts.
			return RoundAwayFromZero(factoredQty, qtyRounding);
		}

		/// <summary>
		/// Calculates external amounts and uses held factoredQty value when allowed (Currently only when using
		/// midpoint away from zero rounding).
		/// </summary>
		/// <param name="withMidpointRounding">True will cause rounding to use MidpointRounding.AwayFromZero(default is false)</param>
		public static double RoundExtAmounts(double factoredQty, double amount, bool withMidpointRounding = false)
		{
			// The flag picks either XS.Round or the away-from-zero rounding below for the product
			// of quantity and amount, so a midpoint such as x.xx5 may come out differently between
			// the two.
			return (!withMidpointRounding)
				//Using default rounding as intended to duplicate default behavior
				? XS.Round(factoredQty * amount, 2)

				//Using MidpointRounding utilized to round external amounts accordingly despite factored qty and line item amounts
				: RoundAwayFromZero((factoredQty * amount), 2);
		}

		/// <summary>
		/// Powers of ten indexed by the digit count, 0 to 15, which is the range RoundAwayFromZero
		/// accepts.
		/// </summary>
		private static double[] roundPower10Double = new double[] {1E0, 1E1, 1E2, 1E3, 1E4, 1E5, 1E6, 1E7, 1E8, 1E9, 1E10, 1E11,
			1E12, 1E13, 1E14, 1E15};
		private static double RoundAwayFromZero(double value, int digits)
		{
			if (digits < 0 || digits > 15)
				throw new ArgumentOutOfRangeException("digits");

			// Values of 1E16 or more are returned unchanged, since they have no fractional digits
			// left to round.
			if (Math.Abs(value) < 1E16)
			{
				double factor = roundPower10Double[digits];
				value *= factor;
				// Scales up, drops the fraction, and steps one unit away from zero when the
				// fraction is at least half. For example, 1.125 at two digits becomes 112.5, so
				// 112 + 1 = 113, which gives 1.13. Likewise -1.125 becomes -1.13.
				double fraction = value - Math.Truncate(value);
				value -= fraction;
				if (Math.Abs(fraction) >= .5)
					value += Math.Sign(fraction);
				value /= factor;
			}
			return value;
		}
		#endregion
	}
}
