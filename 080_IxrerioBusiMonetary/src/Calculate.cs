using System.Collections.Generic;
using System;
using System.Diagnostics;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.Monetary
{
	/// <summary>
	/// Stateless money and rate formulas; most return unrounded values unless a decimal-place count
	/// or rounding flag is passed.
	/// </summary>
	public static class Calculate
	{
		/// <summary>
		/// Validate the number
		/// </summary>
		/// <param name="num"></param>
		/// <param name="maxDecPlaces"></param>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		[Conditional("UNIT_TESTS")]
		[Conditional("DEBUG")]
		internal static void ValidateNumber(double num, int? maxDecPlaces, double? minValue, double? maxValue)
		{
			// Validate decimal precision
			if (maxDecPlaces.HasValue)
			{
				// A value has too many decimals if rounding it to maxDecPlaces changes it beyond
				// SysMath tolerance.
				if (SysMath.CompareDoubles(num, SysMath.Round(num, maxDecPlaces.Value)) != 0)
				{
					// Defined only under DEBUG or UNIT_TESTS, so release builds drop these calls
					// together with their argument evaluation.
					throw new Exception("Parameter contains more decimal places than expected");
				}
			}

			// Validate minimum value
			if (minValue.HasValue)
			{
				// Comparison uses SysMath tolerance, so values a hair below the minimum still
				// pass.
				if (SysMath.CompareDoubles(num, minValue.Value) < 0)
				{
					throw new Exception("Parameter is less than minimum allowed value");
				}
			}

			// Validate maximum value
			if (maxValue.HasValue)
			{
				// The maximum check is inclusive within the same tolerance.
				if (SysMath.CompareDoubles(num, maxValue.Value) > 0)
				{
					throw new Exception("Parameter is greater than maximum allowed value");
				}
			}
		}

		/// <summary>
		/// Calls are removed from builds without DEBUG or UNIT_TESTS, and the body has no checks.
		/// </summary>
		[Conditional("DEBUG"), Conditional("UNIT_TESTS")]
		internal static void ValidateNumberNotNegative(double number)
		{
		}

		#region Base
	
		/// <summary>
		/// Calculate an O/P combined rate based on overheadRate and profitRate
		/// </summary>
		/// <param name="overheadRate">Overhead Rate</param>
		/// <param name="profitRate">Profit Rate</param>
		/// <param name="cumulativeOP">Calculate O/P?</param>
		/// <returns>The combined O/P Rate</returns>
		/// <remarks>
		/// Steps:
		///	1) Add o/h, p rates: 1.2% + 0.7% = 1.9%
		///	2) if Cumulative O & P... 
		///	  2a) multiply o/h rate * p rate
		///	  2b) add result to above value
		/// </remarks>
		public static double OPCombinedRate(double overheadRate, double profitRate, bool cumulativeOP)
		{
			// Rates are fractions, not percents, e.g. 0.10 + 0.10 = 0.20.
			double opRate = overheadRate + profitRate;
			// Cumulative mode charges profit on top of overhead, e.g. 0.10 + 0.10 + 0.01 = 0.21.
			if (cumulativeOP)
			{
				opRate += (overheadRate * profitRate);
			}

			// Not rounded; callers round the amounts this rate produces.
			return opRate;
		}

		/// <summary>
		/// Calculate O/P total of a given amount
		/// </summary>
		/// <param name="baseAmount">The base amount to calculate the O/P of</param>
		/// <param name="opCombinedRate">The O/P Rate combined</param>
		/// <returns>The O/P total amount</returns>
		public static double OP(double baseAmount, double opCombinedRate)
		{
			// Applies the combined rate, e.g. 100 at 0.21 gives 21.
			return baseAmount * opCombinedRate;
		}

		/// <summary>
		/// Calculate an O/H total of a given amount and overhead rate.  Will not round.  Probably should not be called directly unless you are only getting an estimate and nothing else like tax calculations are to be done.
		/// </summary>
		/// <param name="amount"></param>
		/// <param name="overheadRate"></param>
		/// <returns>The O/H total</returns>
		public static double Overhead(double amount, double overheadRate)
		{
			// Rate is a fraction, e.g. 200 at 0.10 gives 20.
			return amount * overheadRate;
		}

		/// <summary>
		/// Calculate a Profit total of a given amount and profitRate.  Will not round.  Probably should not be called directly unless you are only getting an estimate and nothing else like tax calculations are to be done.
		/// </summary>
		/// <param name="amount"></param>
		/// <param name="profitRate"></param>
		/// <returns>The Profit total</returns>
		public static double Profit(double amount, double profitRate)
		{
			// Rate is a fraction; in cumulative O/P the amount passed in already includes
			// overhead.
			return amount * profitRate;
		}

		/// <summary>
		/// Get a Margin total with a given amount and markupRate.  Will not round.
		/// </summary>
		/// <param name="amount"></param>
		/// <param name="marginRate"></param>
		/// <returns>The total Margin amount</returns>
		public static double Margin(double amount, double marginRate)
		{
			// Margin is a share of the selling price, not the cost, e.g. 80 at 0.20 gives 80 / 0.8
			// - 80 = 20.
			double ret = (amount / (1d - marginRate)) - amount;
            // A rate of 1 divides by zero and gives infinity; rates above 1 give a negative
            // margin.
            return ret;
		}

		/// <summary>
		/// Get a Markup total with a given amount and markupRate.  Will not round.
		/// </summary>
		/// <param name="amount"></param>
		/// <param name="markupRate"></param>
		/// <returns>The total Markup amount</returns>
		public static double Markup(double amount, double markupRate)
		{
			// Markup is a share of cost, e.g. 80 at 0.20 gives 16, less than the 20 margin at the
			// same rate.
			return amount * markupRate;
		}
		#endregion

		#region Line Item O/P
		/// <summary>
		/// Calculate the item's O/H Base Amount
		/// </summary>
		/// <param name="baseItemAmount">The O/H, Profit, Markup, and F.Benefits Base (usually the item's subtotal) amount</param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's O/H base amount</returns>
		public static double ItemOverheadBase(double baseItemAmount, bool taxAndAddonsRoundingPerItem)
		{
			// Returns the amount unchanged; the rounding flag does not affect the base.
			return baseItemAmount;
		}

		/// <summary>
		/// Calculate the item's O/H amount
		/// </summary>
		/// <param name="itemOverheadBase">The item's O/H base amount</param>
		/// <param name="overheadRate">The item's contractor exp. O/H percent</param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's total O/H amount</returns>
		public static double ItemOverhead(double itemOverheadBase, double overheadRate, bool taxAndAddonsRoundingPerItem)
		{
			// Rounded per item only when the flag is set; otherwise the raw value is kept for
			// rounding at the estimate level.
			double ret = Overhead(itemOverheadBase, overheadRate);
			// Per-item rounding can make the sum of rounded items differ by cents from the rounded
			// estimate total.
			if (taxAndAddonsRoundingPerItem)
				ret = SysMath.Round(ret, 2);

			// Not rounded when rounding is done per estimate.
			return ret;
		}

		/// <summary>
		/// Calculate the item's Profit Base amount
		/// </summary>
		/// <param name="baseItemAmount">The O/H, Profit, Markup, and F.Benefits Base (usually the item's subtotal) amount</param>
		/// <param name="itemOverheadAmount">The item's total O/H amount</param>
		/// <param name="cumulativeOP">Is this doing O/H + P cumulatively?</param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's Profit base amount</returns>
		public static double ItemProfitBase(double baseItemAmount, double itemOverheadAmount, bool cumulativeOP, bool taxAndAddonsRoundingPerItem)
		{
			// Non-cumulative profit uses the bare subtotal.
			double ret = baseItemAmount;
			// Cumulative profit is charged on subtotal plus the overhead, so ItemOverhead must run
			// first.
			if (cumulativeOP)
				ret += itemOverheadAmount;
			
			// Base is never rounded here, though the overhead added in may already be rounded.
			return ret;
		}

		/// <summary>
		/// Calculate the item's Profit Amount
		/// </summary>
		/// <param name="itemProfitBase">The item's Profit Base amount</param>
		/// <param name="profitRate">The estimate's contractor exp. Profit percent</param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's Profit Amount</returns>
		public static double ItemProfit(double itemProfitBase, double profitRate, bool taxAndAddonsRoundingPerItem)
		{
			// Rounded to cents only in per-item mode.
			double ret = Profit(itemProfitBase, profitRate);
			if (taxAndAddonsRoundingPerItem)
				ret = SysMath.Round(ret, 2);

			// Unrounded when rounding is done per estimate.
			return ret;
		}

		/// <summary>
		/// Calculate the item's Margin Base amount
		/// </summary>
		/// <param name="baseItemAmount">The O/H, Profit, Markup, and F.Benefits Base (usually the item's subtotal) amount</param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's Margin base amount</returns>
		public static double ItemMarginBase(double baseItemAmount, bool taxAndAddonsRoundingPerItem)
		{
			// The margin base is the subtotal unchanged.
			return baseItemAmount;
		}

		/// <summary>
		/// Calculate the item's Margin Amount
		/// </summary>
		/// <param name="itemMarginBase">The item's Margin Base amount</param>
		/// <param name="marginRate">The estimate's contractor exp. O/H percent</param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's total Margin amount</returns>
		public static double ItemMargin(double itemMarginBase, double marginRate, bool taxAndAddonsRoundingPerItem)
		{
			// Uses the gross-up formula, so the result is larger than a markup at the same rate.
			double ret = Margin(itemMarginBase, marginRate);
			// Rounded to cents only in per-item mode.
			if (taxAndAddonsRoundingPerItem)
				ret = SysMath.Round(ret, 2);

			// Unrounded when rounding is done per estimate.
			return ret;
		}

		/// <summary>
		/// Calculate the item's Markup Base amount
		/// </summary>
		/// <param name="baseItemAmount">The O/H, Profit, Markup, and F.Benefits Base (usually the item's subtotal) amount</param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's Margin base amount</returns>
		public static double ItemMarkupBase(double baseItemAmount, bool taxAndAddonsRoundingPerItem)
		{
			// The markup base is the subtotal unchanged.
			return baseItemAmount;
		}

		/// <summary>
		/// Calculate the item's Markup Amount
		/// </summary>
		/// <param name="itemMarkupBase">The item's Markup Base amount</param>
		/// <param name="markupRate">The estimate's contractor exp. O/H percent</param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's total Markup amount</returns>
		public static double ItemMarkup(double itemMarkupBase, double markupRate, bool taxAndAddonsRoundingPerItem)
		{
			// Simple product of base and markup rate.
			double ret = Markup(itemMarkupBase, markupRate);
			// Rounded to cents only in per-item mode.
			if (taxAndAddonsRoundingPerItem)
				ret = SysMath.Round(ret, 2);

			// Unrounded when rounding is done per estimate.
			return ret;
		}
		#endregion

		/* These functions are for tax on O/P, M, and MU.  Separates regular tax total on O/P, M, and MU
		 * from tax before O/P, M, and MU, to implement calculating O/H and profit on the total tax,
		 * including the tax on O&P, M, and MU */
		#region Single Tax O/P

		/// <summary>
		/// Calculate the item's O/H base amount for O/P Only Tax (tax on O/P, M, and MU)
		/// </summary>
		/// <param name="itemSingleTaxAmount"></param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's O/H base amount</returns>
		public static double ItemOverheadBaseOnSingleTax(double itemSingleTaxAmount, bool taxAndAddonsRoundingPerItem)
		{
			// The tax amount itself is the base, so O/H is charged on the tax.
			return itemSingleTaxAmount;
		}

		/// <summary>
		/// Calculate the item's O/H amount for O/P Only Tax (tax on O/P, M, and MU)
		/// </summary>
		/// <param name="itemOverheadBaseOnSingleTax"></param>
		/// <param name="overheadRate"></param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's total O/H amount</returns>
		public static double ItemOverheadOnSingleTax(double itemOverheadBaseOnSingleTax, double overheadRate, bool taxAndAddonsRoundingPerItem)
		{
			// Same as ItemOverhead, but applied to the tax amount.
			double ret = Overhead(itemOverheadBaseOnSingleTax, overheadRate);
			// Rounded to cents only in per-item mode.
			if (taxAndAddonsRoundingPerItem)
				ret = SysMath.Round(ret, 2);

			// Unrounded when rounding is done per estimate.
			return ret;
		}

		/// <summary>
		/// Calculate the item's Profit Base amount for O/P Only Tax (tax on O/P, M, and MU)
		/// </summary>
		/// <param name="itemSingleTaxAmount"></param>
		/// <param name="itemOverheadOnSingleTaxAmount"></param>
		/// <param name="cumulativeOP">Is this doing O/H + P cumulatively?</param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's Profit base amount</returns>
		public static double ItemProfitBaseOnSingleTax(double itemSingleTaxAmount, double itemOverheadOnSingleTaxAmount, bool cumulativeOP, bool taxAndAddonsRoundingPerItem)
		{
			// Non-cumulative profit on tax uses the tax amount alone.
			double ret = itemSingleTaxAmount;
			// Cumulative mode adds overhead on tax to the profit base, so overhead on tax must be
			// computed first.
			if (cumulativeOP)
				ret += itemOverheadOnSingleTaxAmount;

			// The base itself is never rounded here.
			return ret;
		}

		/// <summary>
		/// Calculate the item's Profit Amount for O/P Only Tax (tax on O/P, M, and MU)
		/// </summary>
		/// <param name="itemProfitBaseOnSingleTax"></param>
		/// <param name="profitRate"></param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's Profit Amount</returns>
		public static double ItemProfitOnSingleTax(double itemProfitBaseOnSingleTax, double profitRate, bool taxAndAddonsRoundingPerItem)
		{
			// Same as ItemProfit, but applied to the tax.
			double ret = Profit(itemProfitBaseOnSingleTax, profitRate);
			// Rounded to cents only in per-item mode.
			if (taxAndAddonsRoundingPerItem)
				ret = SysMath.Round(ret, 2);

			// Unrounded when rounding is done per estimate.
			return ret;
		}

		/// <summary>
		/// Calculate the item's Margin Base amount for O/P Only Tax (tax on O/P, M, and MU)
		/// </summary>
		/// <param name="itemSingleTaxAmount"></param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's Margin base amount</returns>
		public static double ItemMarginBaseOnSingleTax(double itemSingleTaxAmount, bool taxAndAddonsRoundingPerItem)
		{
			// Returns the tax amount unchanged.
			return itemSingleTaxAmount;
		}

		/// <summary>
		/// Calculate the item's Margin Amount for O/P Only Tax (tax on O/P, M, and MU)
		/// </summary>
		/// <param name="itemMarginBaseOnSingleTax"></param>
		/// <param name="marginRate"></param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's total Margin amount</returns>
		public static double ItemMarginOnSingleTax(double itemMarginBaseOnSingleTax, double marginRate, bool taxAndAddonsRoundingPerItem)
		{
			// Gross-up margin on the tax amount.
			double ret = Margin(itemMarginBaseOnSingleTax, marginRate);
			// Rounded to cents only in per-item mode.
			if (taxAndAddonsRoundingPerItem)
				ret = SysMath.Round(ret, 2);

			// Unrounded when rounding is done per estimate.
			return ret;
		}

		/// <summary>
		/// Calculate the item's Markup Base amount for O/P Only Tax (tax on O/P, M, and MU)
		/// </summary>
		/// <param name="itemSingleTaxAmount"></param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's Margin base amount</returns>
		public static double ItemMarkupBaseOnSingleTax(double itemSingleTaxAmount, bool taxAndAddonsRoundingPerItem)
		{
			// Returns the tax amount unchanged.
			return itemSingleTaxAmount;
		}

		/// <summary>
		/// Calculate the item's Markup Amount for O/P Only Tax (tax on O/P, M, and MU)
		/// </summary>
		/// <param name="itemMarkupBaseOnSingleTax"></param>
		/// <param name="markupRate"></param>
		/// <param name="taxAndAddonsRoundingPerItem">True for rounding O/H amount per item OR False for rounding O/H amount per estimate</param>
		/// <returns>The item's total Markup amount</returns>
		public static double ItemMarkupOnSingleTax(double itemMarkupBaseOnSingleTax, double markupRate, bool taxAndAddonsRoundingPerItem)
		{
			// Simple product of tax and markup rate.
			double ret = Markup(itemMarkupBaseOnSingleTax, markupRate);
			// Rounded to cents only in per-item mode.
			if (taxAndAddonsRoundingPerItem)
				ret = SysMath.Round(ret, 2);

			// Unrounded when rounding is done per estimate.
			return ret;
		}
		#endregion

		#region Functions for other components of the calculation - nothing to do with O/P - order not specific

		/// <summary>
		/// Calculate the Yield from the estimate DirYield and Item SPT%
		/// </summary>
		/// <param name="directYield"></param>
		/// <param name="sptPercent"></param>
		/// <returns>Yield</returns>
		public static double Yield(double directYield, double sptPercent)
		{
			// SPT% reduces yield, e.g. direct yield 1.0 with SPT 10 gives 0.9; SPT 100 gives 0 and
			// above 100 goes negative.
			double yield = directYield * (((PercentToRate(sptPercent)) * -1) + 1);
			return yield;
		}

		/// <summary>
		/// Calculate the ASM Price per Unit
		/// </summary>
		/// <param name="cmpUnitPrice"></param>
		/// <param name="directYield"></param>
		/// <param name="sptPercent"></param>
		/// <param name="round">Return rounded result?</param>
		/// <param name="isLab">For determining whether, if rounding, it is to 2 dp or 3 dp</param>
		/// <returns></returns>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public static double AsmPricePerUnit(double cmpUnitPrice, double directYield, double sptPercent, bool round, bool isLab)
		{
			// Yield is worked out once and checked before it is used as a divisor.
			double yield = Yield(directYield, sptPercent);

			// Zero yield returns a price of 0 instead of dividing by zero; near-zero values within
			// tolerance count as zero.
			if (SysMath.CompareDoubles(yield, 0) == 0)
			{
				// A price of 0 here means there was no usable yield, not a free item.
				return 0;
			}

			// Spreads the component price over the yield, e.g. 9.00 / 0.9 = 10.00.
			double divPrice = cmpUnitPrice / yield;

			// Unrounded results let callers sum before rounding.
			if (round)
			{
				// Labor is rounded to 3 dp and then to 2 dp; this double rounding can differ from
				// a single 2 dp round.
				if (isLab)
				{
					// Intermediate 3 dp step; keep it so labor prices stay consistent.
					double roundedCmp = SysMath.Round(divPrice, 3);
					// Labor unit prices end at cents.
					return SysMath.Round(roundedCmp, 2);
				}
				else
				{
					// Material and equipment keep 3 dp.
					return SysMath.Round(divPrice, 3);
				}
			}
			// Returns the raw quotient when rounding is not asked for.
			return divPrice;
		}

		/// <summary>
		/// Figure out the LAB Wrk.Comp, F.Benefits, and G.Liability
		/// </summary>
		/// <param name="globalBrdPercents"></param>
		public static double GlobalBrdRateSum([NotNull] List<double> globalBrdPercents)
		{
			// An empty list gives rate 0.
			double ret = 0;
			// Inputs are percents, so the sum is converted to a rate once at the end.
			foreach (double percent in globalBrdPercents)
				ret += percent;
			
			// Example: 5 and 2.5 sum to 7.5 percent, rate 0.075.
			return PercentToRate(ret);
		}

		/// <summary>
		/// Calculate the cat div dist override percent, which might be 0
		/// </summary>
		/// <param name="labDistPercent"></param>
		/// <param name="matDistPercent"></param>
		/// <param name="equDistPercent"></param>
		/// <returns>Percent to come off Divdist1/2 percent</returns>
		internal static int CatDivDistOveragePercent(int labDistPercent, int matDistPercent, int equDistPercent)
		{
			// Can be negative when the total is under 100; callers treat values of zero or below
			// as no overage.
			return labDistPercent + matDistPercent + equDistPercent - 100;
		}

		/// <summary>
		/// Calculate the cat div MKT Dist Percent - based on LAB and MAT distribution percents
		/// </summary>
		/// <param name="labDistPercent">Labor Distribution percent</param>
		/// <param name="matDistPercent">Material Distribution Percent</param>
		///<param name="equDistPercent">Equipment Distribution Percent</param>
		/// <returns>MKT Dist Percent</returns>
		public static int CatMktDistPercent(int labDistPercent, int matDistPercent, int equDistPercent)
		{
			// Market gets whatever LAB, MAT and EQU leave of 100, e.g. 100 - (50 + 30 + 10) = 10;
			// it is negative when they exceed 100.
			int mktDistPercent = (100) - (labDistPercent + matDistPercent + equDistPercent);
			return mktDistPercent;
		}

		/// <summary>
		/// Calculate the InsAmtRequired
		/// </summary>
		/// <param name="coinsApplies"></param>
		/// <param name="coinsPercent"></param>
		/// <param name="valAmount"></param>
		/// <param name="policyLimit"></param>
		/// <returns>Insurance - Amount Required</returns>
		public static double InsAmtRequired(bool coinsApplies, int coinsPercent, double valAmount, double policyLimit)
		{
			// Without coinsurance the policy limit itself is the required amount.
			return !coinsApplies ? policyLimit : InsRequiredAmt(coinsPercent, valAmount);
		}

		/// <summary>
		/// Calculate the InsRateRequired
		/// </summary>
		/// <param name="coinsPercent"></param>
		/// <param name="valAmount"></param>
		/// <param name="policyLimit"></param>
		/// <returns>Insurance - Rate Required</returns>
		public static double InsRateRequired(int coinsPercent, double valAmount, double policyLimit)
		{
			// Rate 1 means no penalty scaling when coinsurance does not apply.
			if (!CoinsApplies(coinsPercent, valAmount, policyLimit))
				return 1;

			// Ratio of carried limit to required cover, e.g. 80,000 / (80% of 125,000) = 0.8.
			double r = policyLimit / InsRequiredAmt(coinsPercent, valAmount);

			// Carrying more than required is capped at full payment.
			if (r > 1)
				return 1;
			else
				return SysMath.Round(r, 4);
		}

		/// <summary>
		/// Calculate the insurance amount required
		/// </summary>
		/// <param name="coinsPercent"></param>
		/// <param name="valAmount"></param>
		/// <returns>Coverage Amount Required</returns>
		public static double InsRequiredAmt(int coinsPercent, double valAmount)
		{
			// Example: 80 percent of 200,000 gives 160,000.
			return PercentToRate(coinsPercent) * valAmount;
		}

		/// <summary>
		/// Determine if coinsurance applies
		/// </summary>
		/// <param name="coinsPercent"></param>
		/// <param name="valAmount"></param>
		/// <param name="policyLimit"></param>
		/// <returns>Coinsurance applies - true/false</returns>
		public static bool CoinsApplies(int coinsPercent, double valAmount, double policyLimit)
		{
			// A zero percent, a zero limit or a non-positive valuation turns coinsurance off,
			// which also keeps division by zero out of InsRateRequired.
			if (coinsPercent == 0 || valAmount <= 0 || policyLimit == 0)
				return false;
			
			// Negative policy limits are not rejected here.
			return true;
		}

		/// <summary>
		/// Calculate coinsurance penalty
		/// </summary>
		/// <param name="loss"></param>
		/// <param name="penaltyAfterDeductible"></param>
		/// <param name="deductible"></param>
		/// <param name="coinsPercent"></param>
		/// <param name="policyLimit"></param>
		/// <param name="valAmount"></param>
		/// <returns>Coinsurance penalty amount</returns>
		public static double CoinsPenalty(double loss, bool penaltyAfterDeductible, double deductible, int coinsPercent, double policyLimit, double valAmount)
		{
			// Deductible is taken before scaling only when the flag is set; the loss can go
			// negative.
			if (penaltyAfterDeductible)
				loss -= deductible;

			// Rate is 1 when coinsurance does not apply, so the result is 0.
			double insRateRequired = InsRateRequired(coinsPercent, valAmount, policyLimit);
			// The amount paid after the coinsurance scaling.
			double insurancePen = loss * insRateRequired;
			
			// Returns the amount withheld, e.g. loss 10,000 at rate 0.8 gives 2,000.
			return loss - insurancePen;
		}

		/// <summary>
		/// Calculate the coinsurance formula statement
		/// </summary>
		/// <param name="policyLimit"></param>
		/// <param name="valuation"></param>
		/// <param name="coinsPercent"></param>
		/// <param name="lossAmt"></param>
		/// <param name="rcv"></param>
		/// <returns></returns>
		public static string CoinsFormula(double policyLimit, double valuation, int coinsPercent, double lossAmt, bool rcv)
		{
			// The required amount shown is rounded at 4 dp; the computation uses the unrounded
			// value.
			double amtRequired = SysMath.Round(valuation * SysMath.Round(PercentToRate(coinsPercent), 4), 4);
			// Despite its name this is the amount payable after scaling, not the amount withheld.
			double coinsPenalty = InsRateRequired(coinsPercent, valuation, policyLimit) * lossAmt;

			// "C" formats use the current thread culture's currency.
			string lossStr = lossAmt.ToString("C");
			// Formatted for the text statement only.
			string coinsStr = coinsPenalty.ToString("C");

			// The fifth value is the amount withheld, loss minus the payable amount.
			object[] o = new object[] {
					policyLimit.ToString("C"),
					amtRequired.ToString("C"),
					lossStr,
					coinsStr,
					(lossAmt - coinsPenalty).ToString("C")
				};

			// Chooses the RCV or ACV wording; the arguments are the same for both.
			return rcv ? RS.LOSS_RECAP_COINS_RCV_FORMULA(o[0], o[1], o[2], o[3], o[4]) : RS.LOSS_RECAP_COINS_ACV_FORMULA(o[0], o[1], o[2], o[3], o[4]);
		}

		/// <summary>
		/// Calculate CMP Unit Price based on the unrounded CMP Unit Price and labor vs non labor
		/// </summary>
		/// <param name="unrCmpUnitPrice"></param>
		/// <param name="isLab"></param>
		/// <returns>CMP Unit Price rounded to 2dp for labor, 3dp for non labor</returns>
		private static double CmpUnitPrice(double unrCmpUnitPrice, bool isLab)
		{
			// Labor is rounded to 2 dp; other components to 3 dp.
			return SysMath.Round(unrCmpUnitPrice, isLab ? 2 : 3);
		}

		/// <summary>
		/// Calculate CMP Unit Price based on the catalog item division price and estimate and item yield values
		/// </summary>
		/// <param name="divPrice"></param>
		/// <param name="directYield"></param>
		/// <param name="sptPercent"></param>
		/// <param name="isLab"></param>
		/// <returns></returns>
		public static double CmpUnitPrice(double divPrice, double directYield, double sptPercent, bool isLab)
		{
			// Multiplies by yield, which is the inverse of AsmPricePerUnit.
			double yield = Yield(directYield, sptPercent);

			// Example: 10.00 at yield 0.9 gives 9.00.
			double totPrice = divPrice * yield;

			// Rounded by component type.
			double cmp = CmpUnitPrice(totPrice, isLab);
			// Always rounded; there is no unrounded variant for this path.
			return cmp;
		}

		/// <summary>
		/// Calculate CMP_LAB_BRD that is the sum of WorkersComp + F.Benefits + G.Liability
		/// </summary>
		/// <param name="labBase"></param>
		/// <param name="globalBrdRateSum"></param>
		/// <param name="wcType"></param>
		/// <param name="wcAmountOrRate"></param>
		/// <param name="fbAmount"></param>
		/// <param name="fbPercent"></param>
		/// <param name="glPercent"></param>
		/// <returns>CMP_Lab_BRD, which is Round( WC + FB + GL, 2 )</returns>
		public static double CmpLabBrd(double labBase, double globalBrdRateSum, WorkersCompType wcType, double wcAmountOrRate, double fbAmount, double fbPercent, double glPercent)
		{
			// Zero or negative base gives no burden, and fixed amounts are skipped too.
			if (SysMath.CompareDoubles(labBase, 0) <= 0)
			{
				return 0;
			}
			
			// Global burden rate is already a fraction.
			double brd = labBase * globalBrdRateSum;

			// A rate-type WC adds to the percentage; fixed WC goes into the surcharge instead.
			if (wcType != WorkersCompType.Amount)
			{
				// The same parameter carries either a percent or an amount, so the type must be
				// checked first.
				brd += (labBase * PercentToRate(wcAmountOrRate));
			}

			// Fringe can have both a percent and a fixed amount.
			brd += (labBase * PercentToRate(fbPercent));
			// General liability is percent only.
			brd += (labBase * PercentToRate(glPercent));

			// Fixed parts are added unrounded so the whole sum is rounded only once.
			brd += CmpLabBrdFixedAmount(wcType, wcAmountOrRate, fbAmount, false);

			// Example: base 100, global 0.05, WC 10 percent, FB 2 percent plus 1.00 and GL 3
			// percent gives 21.00.
			return SysMath.Round(brd, 2);
		}

		/// <summary>
		/// Calculate LAB_BRD fixed amount surcharge portion
		/// </summary>
		/// <param name="wcType"></param>
		/// <param name="wcAmountOrRate"></param>
		/// <param name="fbAmount"></param>
		/// <param name="round">indicate whether to round the result or not</param>
		/// <returns>LAB_BRD fixed amount surcharge, rounded to 2 places if asked, which is Round(WC+FB, 2)</returns>
		/// <remarks>
		/// Workers Comp (wcType == fixed, wcAmt is fixed amt) AMT + Fringe Ben AMOUNT
		/// </remarks>
		public static double CmpLabBrdFixedAmount(WorkersCompType wcType, double wcAmountOrRate, double fbAmount, bool round)
		{
			// Fixed WC and fringe amounts are added per unit, not scaled by base.
			double surchargeSum = 0;
			// Only fixed WC counts as an amount; a rate-type WC is ignored here.
			if (wcType == WorkersCompType.Amount)
				surchargeSum += wcAmountOrRate;
			// Fringe amount is always included.
			surchargeSum += fbAmount;
			
			// CmpLabBrd passes false so rounding happens once at its end.
			if (round)
				return SysMath.Round(surchargeSum, 2);
			else
				return surchargeSum;
		}

		/// <summary>
        /// Calculate CMP_LAB
		/// </summary>
		/// <param name="hoLab"></param>
		/// <param name="retailLab"></param>
		/// <returns>CMP_LAB, which is retail LAB + HO LAB</returns>
		public static double CmpLab(double retailLab, double hoLab)
		{
			// Adds the two labor parts without rounding.
			return retailLab + hoLab;
		}

		/// <summary>
		/// Calculate CMP_Qty (adjusted Quantity)
		/// </summary>
		/// <param name="lineItemQty"></param>
		/// <param name="directYield"></param>
		/// <param name="sptPercent"></param>
		/// <returns>Adjusted Quantity</returns>
		public static double CmpQty(double lineItemQty, double directYield, double sptPercent)
		{
			// Stays 0 when yield is exactly zero.
			double rawCmpQty = 0;

			// The same yield as the price formulas, so quantity and price stay inverse.
			double yield = Yield(directYield, sptPercent);
			// Exact zero test, unlike the tolerance test in AsmPricePerUnit, so a tiny yield can
			// give a very large quantity.
			if (yield != 0)
			{
				// Example: 90 units at yield 0.9 gives 100.
				rawCmpQty = lineItemQty / yield;
			}

			// Not rounded.
			return rawCmpQty;
		}

		/// <summary>
		/// Calculate CMP Labor Units
		/// </summary>
		/// <param name="unadjustedQty"></param>
		/// <param name="unitsPerHour"></param>
		/// <returns></returns>
		public static double CmpLabUnits(double unadjustedQty, double unitsPerHour)
		{
			// Quantity times rate, unrounded.
			return unadjustedQty * unitsPerHour;
		}
	
		/// <summary>
		/// Calculate BSC Amount
		/// </summary>
		/// <param name="labBase"></param>
		/// <param name="labMarkup"></param>
		/// <param name="labBrd"></param>
		/// <param name="bscQty"></param>
		/// <returns>BSC Amount</returns>
		public static double BscAmount(double labBase, double labMarkup, double labBrd, double bscQty)
		{
			// Full labor includes burden.
			double lab = Lab(labBase, labMarkup, labBrd);

			// Rounded to cents.
			return ExtendedCost(lab, bscQty, 2);
		}

		/// <summary>
		/// Calculate Coverage Policy Limit Sum
		/// </summary>
		/// <param name="coveragePolicyLimits"></param>
		/// <param name="lossOfUsePolicyLimit"></param>
		/// <returns></returns>
		public static double PolicyLimitSum([NotNull] List<double> coveragePolicyLimits, double lossOfUsePolicyLimit)
		{
			// Starts at 0, so an empty list plus loss of use gives the loss-of-use limit alone.
			double policyLimitSum = 0;
			// Each coverage limit is added to the total.
			foreach (double coveragePolicyLimit in coveragePolicyLimits)
				policyLimitSum += coveragePolicyLimit;

			// Loss of use is added once, outside the list.
			policyLimitSum += lossOfUsePolicyLimit;

			// Not rounded.
			return policyLimitSum;
		}

		/// <summary>
		/// Calculate Coverage.Deductible Sum
		/// </summary>
		/// <param name="deductibles">Deductible amounts</param>
		/// <returns></returns>
		public static double DeductibleSum([NotNull] List<double> deductibles)
		{
			// An empty list gives 0.
			double ret = 0;
			// Each deductible is added to the total.
			foreach (double d in deductibles)
				ret += d;

			// Not rounded.
			return ret;
		}

		/// <summary>
		/// Calculate sum of Structural, Contents, and Structural - Other amounts
		/// </summary>
		/// <param name="structural"></param>
		/// <param name="contents"></param>
		/// <param name="otherStruct"></param>
		/// <returns>Total Insurance Amt</returns>
		public static double TotalInsuranceAmt(double structural, double contents, double otherStruct, bool includeOtherStructures)
		{
			// Other structures are included only when the flag is set.
			if (includeOtherStructures)
				return structural + contents + otherStruct;
			else
				return structural + contents;
		}
		
		/// <summary>
		/// Calculate Coverage Factored Total
		/// </summary>
		/// <param name="factorBase"></param>
		/// <param name="factorPercent"></param>
		/// <returns>Rounded</returns>
		public static double CoverageFactoredTotal(double factorBase, int factorPercent)
		{
			// Example: 1,000 at 80 percent gives 800.00, rounded to cents.
			return Product(factorBase, PercentToRate(factorPercent), 2);
		}

		/// <summary>
		/// Calculate What Coverage Factor Contributes to Deduction 
		/// </summary>
		/// <param name="factorBase"></param>
		/// <param name="factoredTotal"></param>
		/// <returns>Not rounded</returns>
		public static double CoverageFactorDeduction(double factorBase, double factoredTotal)
		{
			// Pass the rounded factored total so the deduction lands on cents.
			return factorBase - factoredTotal;
		}

		/// <summary>
		/// Calculate Depreciation
		/// </summary>
		/// <param name="rcv"></param>
		/// <param name="acv"></param>
		/// <returns>Depreciation</returns>
		public static double Depreciation(double rcv, double acv)
		{
			// Zero, negative or NaN ACV means no ACV was entered, so depreciation is 0.
			if (!(acv > 0))
				return 0;

			// RCV below ACV is floored at 0, never negative.
			return SysMath.AtLeastZero(rcv - acv);
		}

		/// <summary>
		/// Calculate Depreciation for Valuation
		/// </summary>
		/// <param name="valRcv"></param>
		/// <param name="valAcv"></param>
		/// <returns>Valuation Depreciation</returns>
		public static double ValuationDepreciation(double valRcv, double valAcv)
		{
			// Unlike Depreciation, a zero ACV here gives depreciation equal to the full RCV.
			return SysMath.AtLeastZero(valRcv - valAcv);
		}

		/// <summary>
		/// Calculate Annual depreciation percent based on Life Expectancy
		/// </summary>
		/// <param name="lifeExpectancy">Life expectancy in years</param>
		/// <returns>The percent</returns>
		public static double AnnualDepreciationPercent(double lifeExpectancy)
		{
			// Non-positive life gives 0 instead of dividing by zero.
			if (SysMath.CompareDoubles(lifeExpectancy, 0) <= 0)
			{
				return 0;
			}
						
			// Example: 20 years gives 5 percent a year.
			return 100 / lifeExpectancy;
		}

		/// <summary>
		/// Calculate Depreciation
		/// </summary>
		/// <param name="age">Age in years</param>
		/// <param name="lifeExpectancy">Life Expectancy in years</param>
		/// <param name="deprecUse"></param>
		/// <param name="itemMaxDeprPercent"></param>
		/// <param name="estMaxDeprRate"></param>
		/// <returns>Depreciation Rate</returns>
		public static double DepreciationByAgeRate(double age, double lifeExpectancy, DeprecUse deprecUse, double itemMaxDeprPercent, double estMaxDeprRate)
		{
			// Discards the cap flag.
			bool limitedByMax;
			// Delegates to the overload that reports whether the cap applied.
			return DepreciationByAgeRate(age, lifeExpectancy, deprecUse, itemMaxDeprPercent, estMaxDeprRate, out limitedByMax);
		}

		/// <summary>
		/// Calculate Depreciation
		/// </summary>
		/// <param name="age">Age in years</param>
		/// <param name="lifeExpectancy">Life Expectancy in years</param>
		/// <param name="deprecUse"></param>
		/// <param name="itemMaxDeprPercent"></param>
		/// <param name="estMaxDeprRate"></param>
		/// <param name="limitedByMax"></param>
		/// <returns>Depreciation Rate</returns>
		public static double DepreciationByAgeRate(double age, double lifeExpectancy, DeprecUse deprecUse, double itemMaxDeprPercent, double estMaxDeprRate, out bool limitedByMax)
		{
			// Set before any return path.
			limitedByMax = false;

			// Stays 0 for zero or negative age, or zero life.
			double depreciationRate = 0;
			// Negative life is not excluded and gives a negative rate.
			if (age > (double)0 && lifeExpectancy != (double)0)
			{
				// Example: age 5 and life 20 with factor 1 gives 0.25.
				depreciationRate = ((double)age / (double)lifeExpectancy) * DeprecUseMethods.GetFactor(deprecUse);
			}

			// Mixed units: the item max is a percent and the estimate max is already a rate.
			double effectiveMax = Math.Min(PercentToRate(itemMaxDeprPercent), estMaxDeprRate);

			// The smaller of two extremes - by life expectancy, or estimate/item max
			if (SysMath.CompareDoubles(depreciationRate, effectiveMax) > 0)
			{
				// Capped rate, e.g. 0.25 against a 0.20 max gives 0.20.
				depreciationRate = effectiveMax;
				// Tells callers the cap overrode the age rate.
				limitedByMax = true;
			}
	
			// Returned as a fraction, not a percent.
			return depreciationRate;
		}

		/// <summary>
		/// Calculate Depreciation
		/// </summary>
		/// <param name="age">Age in years</param>
		/// <param name="lifeExpectancy">Life Expectancy in years</param>
		/// <param name="deprecUse"></param>
		/// <param name="itemMaxDeprPercent"></param>
		/// <param name="estMaxDeprPercent"></param>
		/// <returns>The depreciation percent</returns>
        public static double DepreciationByAgePercent(double age, double lifeExpectancy, DeprecUse deprecUse, double itemMaxDeprPercent, double estMaxDeprPercent)
		{
			// Converts the estimate max to a rate first, then the result back to a percent.
			return DepreciationByAgeRate(age, lifeExpectancy, deprecUse, itemMaxDeprPercent, PercentToRate(estMaxDeprPercent)) * 100;
		}

		/// <summary>
		/// Calculate Discounted Amount
		/// </summary>
		/// <param name="amount"></param>
		/// <param name="rate"></param>
		/// <returns>Discounted Amount</returns>
		public static double DiscountedAmount(double amount, double rate)
		{
			// Example: 100 at 0.15 gives 85.
			return (1 - rate) * amount;
		}

		/// <summary>
		/// Calculate Adjustors General ACV Loss
		/// </summary>
		/// <param name="rcl"></param>
		/// <param name="nrDepr"></param>
		/// <param name="deductApplied"></param>
		/// <returns>Adjustors General Liability Loss</returns>
		public static double AdjGenLossAmt(double rcl, double nrDepr, double deductApplied)
		{
			// Can be negative when depreciation plus deductible exceeds the loss.
			return rcl - (nrDepr + deductApplied);
		}

		#region ACV/Depr Calculators with automatic rounding
		/// <summary>
		/// ACV
		/// </summary>
		/// <param name="rcv"></param>
		/// <param name="depr"></param>
		/// <returns></returns>
		public static double Acv(double rcv, double depr, int? decPlaces)
		{
			// Null means no rounding.
			if (decPlaces.HasValue)
			{
				// The rounding precision used for all three roundings below.
				int decP = decPlaces.Value;
				// Each term is rounded first so the ACV matches what RCV minus depreciation shows
				// on screen.
				return SysMath.Round(SysMath.Round(rcv, decP) - SysMath.Round(depr, decP), decP);
			}
			else
				return rcv - depr;
		}
		#endregion

		/// <summary>
		/// Calculate LAB = baseLabor + markup + brd
		/// </summary>
		/// <param name="labBase"></param>
		/// <param name="labMarkup"></param>
		/// <param name="labBrd">LAB_BRD</param>
		/// <returns>Total Labor</returns>
		public static double Lab(double labBase, double labMarkup, double labBrd)
		{
			// Order does not matter; unrounded.
			return labBase + labMarkup + labBrd;
		}
		
		/// <summary>
		/// Calculate LAB = baseLabor + markup
		/// </summary>
		/// <param name="labBase"></param>
		/// <param name="labMarkup"></param>
		/// <returns>Total Labor</returns>
		public static double LabNoBrd(double labBase, double labMarkup)
		{
			// Labor without burden, unrounded.
			return labBase + labMarkup;
		}

		/// <summary>
		/// Calculate Material Price with only CS Mat and NonCS Mat
		/// </summary>
		/// <param name="matCS"></param>
		/// <param name="matNCS"></param>
		/// <returns>Total Material Price</returns>
		public static double Mat(double matCS, double matNCS)
		{
			// Unrounded.
			return matCS + matNCS;
		}

		/// <summary>
		/// Calculate Material With Tax
		/// </summary>
		/// <param name="mat"></param>
		/// <param name="matTax"></param>
		/// <returns>Total Material With Tax Price</returns>
		public static double MatWTax(double mat, double matTax)
		{
			// Unrounded.
			return mat + matTax;
		}

		/// <summary>
		/// Calculate NonMat
		/// </summary>
		/// <param name="subtotal"></param>
		/// <param name="mat"></param>
		/// <returns>NonMat, which is subtotal - mat</returns>
		public static double NonMat(double subtotal, double mat)
		{
			// Non-Material is the subtotal less Material
			return subtotal - mat;
		}
		
		/// <summary>
		/// Calculate the REM and REPL Unit Price, with the "REM and REPL" column
		/// </summary>
		/// <param name="remUnitPrice"></param>
		/// <param name="replUnitPrice"></param>
		/// <returns></returns>
		public static double RemAndReplUnitPrice(double remUnitPrice, double replUnitPrice)
		{
			// Unrounded.
			double ret = remUnitPrice + replUnitPrice;
			return ret;
		}
		
		/// <summary>
		/// Calc HC (AKA ActSubtotal)
		/// </summary>
		/// <param name="lab"></param>
		/// <param name="mat"></param>
		/// <param name="equ"></param>
		/// <returns>HC, which is sum of the “LAB”, “MAT”, and “EQP” categories for any given repair activity item</returns>
		/// <remarks>
		/// The database will return the ActSubtotal = ActLabor + ActMaterials + ActEquipment
		/// </remarks>
		public static double HC(double lab, double mat, double equ)
		{
			// Not rounded.
			return lab + mat + equ;
		}

		/// <summary>
		/// Calc SC
		/// </summary>
		/// <param name="mkt"></param>
		/// <param name="hoAdj"></param>
		/// <returns>SC, which is MKT + HOAdj</returns>
		/// <remarks>
		/// The database will return the ActSupplement = ActMarket + ActHOAdj
		/// </remarks>
		public static double SC(double mkt, double hoAdj)
		{
			// Not rounded.
			return mkt + hoAdj;
		}

		/// <summary>
		/// Calculate Extended Cost (Extended Cost = Unit Price * Quantity)
		/// </summary>
		/// <param name="unitPrice"></param>
		/// <param name="qty"></param>
		/// <param name="decPlaces"></param>
		/// <returns>Total Extended Cost</returns>
		/// <remarks>Used for LAB, MAT, and EQU Extended costs as well as unit price conversion.</remarks>
		public static double ExtendedCost(double unitPrice, double qty, int? decPlaces)
		{
			// Null precision returns the raw product.
			return Product(unitPrice, qty, decPlaces);
		}

		/// <summary>
		/// Calculate the product
		/// </summary>
		/// <param name="multiplicand"></param>
		/// <param name="multiplier"></param>
		/// <param name="decPlaces"></param>
		/// <returns>Product</returns>
		public static double Product(double multiplicand, double multiplier, int? decPlaces)
		{
			// Null decPlaces leaves the result unrounded.
			double result = multiplier * multiplicand;

			// Rounded only when decPlaces is given.
			if (decPlaces.HasValue)
				result = SysMath.Round(result, decPlaces.Value);

			// Returns the product, rounded or not.
			return result;
		}

		/// <summary>
		/// Calculate the credit amount, which is the negated amount
		/// </summary>
		/// <param name="amount"></param>
		/// <returns></returns>
		public static double CreditAmount(double amount)
		{
			// Zero stays zero.
			return -amount;
		}

		/// <summary>
		/// Calculate the adjustment amount
		/// </summary>
		/// <param name="newAmount"></param>
		/// <param name="currentAmount"></param>
		/// <returns></returns>
		public static double Adjustment(double newAmount, double currentAmount)
		{
			// Positive when the new amount is larger.
			return newAmount - currentAmount;
		}

		/// <summary>
		/// Convert a percent to a rate, by multipling by .01, e.g. 20% becomes .2
		/// </summary>
		/// <param name="percent"></param>
		/// <returns></returns>
		public static double PercentToRate(double percent)
		{
			// Example: 20 gives 0.2.
			return percent * .01;
		}

		/// <summary>
		/// Convert a rate to a percent, by multiplying by 100, e.g. .20 becomes 20.0
		/// </summary>
		/// <param name="percent"></param>
		/// <returns></returns>
		public static double RateToPercent(double percent)
		{
			// Example: 0.2 gives 20; the parameter holds a rate despite its name.
			return percent * 100;
		}

		/// <summary>
		/// Calculate the item's ACT_LAB_BRD
		/// </summary>
        /// <param name="labBase"></param>
		/// <param name="globalBrdRateSum"></param>
		/// <returns>Item's ACT_LAB_BRD</returns>
		public static double ItemActLabBrd(double labBase, double globalBrdRateSum)
        {
            // Global burden only; WC, FB and GL are not included here.
            double brd = labBase * globalBrdRateSum;
            // Rounded to cents.
            brd = SysMath.Round(brd, 2);

            // Returns the rounded burden.
            return brd;
        }

        /// <summary>
        /// Calculate an itemAct's ActUnitPrice (HC + SC)
        /// </summary>
        /// <param name="hc"></param>
        /// <param name="sc"></param>
        /// <returns></returns>
        public static double ItemActUnitPrice(double hc, double sc)
        {
            // Unrounded.
            return hc + sc;
        }

        /// <summary>
        /// Calculate an itemAct's ActConstituent (ActConstituentFromAsmSum)
        /// </summary>
        /// <param name="asmSum"></param>
        /// <param name="numDecPlaces"></param>
        /// <returns></returns>
		public static double ItemActConstituentFromAsmSum(double asmSum, int numDecPlaces)
        {
            // Rounded to the caller's precision.
            return SysMath.Round( asmSum, numDecPlaces);
        }

		/// <summary>
		/// Calculate the percent difference between two ActUnitPrice's
		/// </summary>
		/// <param name="itemActUnitPrice1">i.e. Divided by this value afer subtraction</param>
		/// <param name="itemActUnitPrice2"></param>
		/// <returns>Rounded percent</returns>
		public static int ItemActUnitPricePercentDiff(double itemActUnitPrice1, double itemActUnitPrice2)
		{
			// Absolute difference, so direction does not matter.
			double difference = Math.Abs( itemActUnitPrice1 - itemActUnitPrice2 );
			// If no difference, percentage is 0
			if (SysMath.CompareDoubles(difference, 0) == 0)
				return 0;

			// If there is a difference but nothing to base it on, percentage is +inf
			if (SysMath.CompareDoubles(itemActUnitPrice1, 0) == 0)
				return int.MaxValue; 

			// The first price is the divisor.
			double diffPercentage = ( difference / itemActUnitPrice1 ) * 100;
            // Adds 0.5 before rounding, so any nonzero difference rounds up, e.g. 2.1 percent
            // gives 3.
            diffPercentage = SysMath.Round(diffPercentage + 0.5, 0);
			// Very large ratios can overflow the int cast.
			return (int)diffPercentage;
		}

		/// <summary>
		/// Calculate an itemAct's ActSubtotal
		/// </summary>
		/// <param name="lab"></param>
		/// <param name="mat"></param> 
		/// <param name="eqp"></param>
		/// <returns></returns>
		public static double ItemActSubtotal(double lab, double mat, double eqp)
		{
			// Same as HC.
			return HC(lab, mat, eqp);
		}

		/// <summary>
		/// Calculate an itemAct's Total Line Item
		/// </summary>
		/// <param name="eqp"></param>
		/// <param name="mat"></param>
		/// <param name="lab"></param>
		/// <param name="sc"></param>
		/// <param name="numDecPlaces"></param>
		/// <returns></returns>
		public static double ItemActTotal(double lab, double mat, double eqp, double sc, int numDecPlaces)
		{
			// Subtotal first, then supplement added.
			var tempHc = HC(lab, mat, eqp);

			// Only the total is rounded, not its parts.
			return SysMath.Round((tempHc + sc), numDecPlaces);
		}

		/// <summary>
		/// Calculate an itemAct's ActSupplement (ActMarket, classically, treating (except for lumpsums) as only being on replaced items)
		/// </summary>
		/// <param name="origHC"></param>
		/// <param name="newItemActUnitPrice"></param>
		/// <param name="numUnitPriceDecPlaces"></param>
		/// <returns></returns>
		public static double ItemActSC(double origHC, double newItemActUnitPrice, int numUnitPriceDecPlaces)
		{
			// numUnitPriceDecPlaces is not used; no rounding is applied.
			double tempActUnitPrice = newItemActUnitPrice;
			// Supplement is whatever the new price adds over the original HC, e.g. 12.00 - 10.00 =
			// 2.00.
			return tempActUnitPrice - origHC;
		}

		/// <summary>
		/// Calculate Potential Supplement Claim = Max(RC Claim - ACV Claim, 0)
		/// </summary>
		/// <param name="AcvClaim"></param>
		/// <param name="RcClaim"></param>
		/// <returns></returns>
		public static double PotentialSuppClaim(double AcvClaim, double RcClaim)
		{
			// RC minus ACV.
			double potClmUnroundedValue = RcClaim - AcvClaim;
			// Never negative.
			return SysMath.AtLeastZero(potClmUnroundedValue);
		}

		#region 3.03EA
		/// <summary>
		/// Calculate themSumContinued for HUD Breakdown according to given values
		/// </summary>
		/// <param name="cooling"></param>
		/// <param name="heating"></param>
		/// <param name="hvac"></param>
		/// <param name="eleWiring"></param>
		/// <param name="eleOther"></param>
		/// <param name="stove"></param>
		/// <param name="cabinets"></param>
		/// <param name="appOther"></param>
		/// <param name="plumbing"></param>
		/// <param name="sink"></param>
		/// <param name="wtrOther"></param>
		/// <param name="wtrHeater"></param>
		/// <param name="sewer"></param>
		/// <param name="toilet"></param>
		/// <param name="sanOther"></param>
		/// <param name="roofLeak"></param>
		/// <param name="roofLeakDmg"></param>
		/// <param name="roofStruct"></param>
		/// <param name="intHazards"></param>
		/// <param name="extHazards"></param>
		/// <returns></returns>
		public static double HudConveyanceRepairs(
			double cooling, double heating, double hvac, double eleWiring, double eleOther, double stove, double cabinets, double appOther, double plumbing, double sink, double wtrOther, double wtrHeater, double sewer, double toilet, double sanOther, double roofLeak, double roofLeakDmg, double roofStruct, double intHazards, double extHazards
			)
		{
			// Plain sum, unrounded.
			return cooling + heating + hvac + eleWiring + eleOther + stove + cabinets + appOther + plumbing + sink + wtrOther + wtrHeater + sewer + toilet + sanOther + roofLeak + roofLeakDmg + roofStruct + intHazards + extHazards;
		}

		/// <summary>
		/// Calculate the themTotal for Brokers Scope
		/// </summary>
		/// <param name="subtotal"></param>
		/// <param name="electrical"></param>
		/// <param name="hvac"></param>
		/// <param name="plumbing"></param>
		/// <param name="pool"></param>
		/// <param name="roof"></param>
		/// <param name="structure"></param>
		/// <param name="maintenance"></param>
		/// <returns></returns>
		public static double BrokersScopeTotal(
			double subtotal, double electrical, double hvac, double plumbing, double pool, double roof, double structure, double maintenance
			)
		{
			// Subtotal plus the trade categories, unrounded.
			return subtotal + electrical + hvac + plumbing + pool + roof + structure + maintenance;
		}

		/// <summary>
		/// Calculate the itemSubtotal for Appliances in Brokers Scope
		/// </summary>
		/// <param name="dishwasher"></param>
		/// <param name="disposal"></param>
		/// <param name="range"></param>
		/// <param name="ventHood"></param>
		/// <param name="oven"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static double BrokersScopeApplianceTotal(
			double dishwasher, double disposal, double range, double ventHood, double oven, double other
			)
		{
			// Plain sum, unrounded.
			return dishwasher + disposal + range + ventHood + oven + other;
		}

		/// <summary>
		/// Calculate the subtotalCarpentry for Brokers Scope
		/// </summary>
		/// <param name="cabinets"></param>
		/// <param name="counterTops"></param>
		/// <param name="interiorDoors"></param>
		/// <param name="windows"></param>
		/// <param name="extDoors"></param>
		/// <param name="extTrim"></param>
		/// <param name="fence"></param>
		/// <param name="garageDoors"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static double BrokersScopeCarpentryTotal(
			double cabinets, double counterTops, double interiorDoors, double windows, double extDoors, double extTrim, double fence, double garageDoors, double other
			)
		{
			// Plain sum, unrounded.
			return cabinets + counterTops + interiorDoors + windows + extDoors + extTrim + fence + garageDoors + other;
		}

		/// <summary>
		/// Calculate the subtotalFlooring for Brokers Scope
		/// </summary>
		/// <param name="carpet"></param>
		/// <param name="vinyl"></param>
		/// <param name="subfloor"></param>
		/// <param name="toilet"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static double BrokersScopeFlooringTotal(
			double carpet, double vinyl, double subfloor, double toilet, double other
			)
		{
			// Plain sum, unrounded.
			return carpet + vinyl + subfloor + toilet + other;
		}

		/// <summary>
		/// Calculate the subtotalPaint for Brokers Scope
		/// </summary>
		/// <param name="interior"></param>
		/// <param name="cabinets"></param>
		/// <param name="extTrim"></param>
		/// <param name="extTotal"></param>
		/// <param name="wallpaper"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static double BrokersScopePaintTotal(
			double interior, double cabinets, double extTrim, double extTotal, double wallpaper, double other
			)
		{
			// Plain sum, unrounded.
			return interior + cabinets + extTrim + extTotal + wallpaper + other;
		}

		/// <summary>
		/// Calculate the subtotal for Brokers Scope
		/// </summary>
		/// <param name="appliances"></param>
		/// <param name="carpentry"></param>
		/// <param name="environmental"></param>
		/// <param name="flooring"></param>
		/// <param name="paint"></param>
		/// <returns></returns>
		public static double BrokersScopeSubtotal(
			double appliances, double carpentry, double environmental, double flooring, double paint
			)
		{
			// Plain sum, unrounded.
			return appliances + carpentry + environmental + flooring + paint;
		}

		/// <summary>
		/// Calculate the electrical subtotal for Brokers Scope
		/// </summary>
		/// <param name="wiring"></param>
		/// <param name="fixture"></param>
		/// <param name="outlets"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static double BrokersScopeElectricalTotal(
			double wiring, double fixture, double outlets, double other
			)
		{
			// Plain sum, unrounded.
			return wiring + fixture + outlets + other;
		}

		/// <summary>
		/// Calculate the HVAC subtotal for Brokers Scope
		/// </summary>
		/// <param name="condenser"></param>
		/// <param name="furnace"></param>
		/// <param name="thermostat"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static double BrokersScopeHvacTotal(
			double condenser, double furnace, double thermostat, double other
			)
		{
			// Plain sum, unrounded.
			return condenser + furnace + thermostat + other;
		}

		/// <summary>
		/// Calculate the plumbing subtotal for Brokers Scope
		/// </summary>
		/// <param name="waterHeater"></param>
		/// <param name="interior"></param>
		/// <param name="exterior"></param>
		/// <param name="faucets"></param>
		/// <param name="sinks"></param>
		/// <param name="showers"></param>
		/// <param name="tubs"></param>
		/// <param name="tile"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static double BrokersScopePlumbingTotal(
			double waterHeater, double interior, double exterior, double faucets, double sinks, double showers, double tubs, double tile, double other
			)
		{
			// Plain sum, unrounded.
			return waterHeater + interior + exterior + faucets + sinks + showers + tubs + tile + other;
		}

		/// <summary>
		/// Calculate the pool subtotal for Brokers Scope
		/// </summary>
		/// <param name="repairs"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static double BrokersScopePoolTotal(
			double repairs, double other
			)
		{
			// Plain sum, unrounded.
			return repairs + other;
		}

		/// <summary>
		/// Calculate the roofing subtotal for Brokers Scope
		/// </summary>
		/// <param name="repairLeak"></param>
		/// <param name="replacement"></param>
		/// <param name="decking"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static double BrokersScopeRoofTotal(
			double repairLeak, double replacement, double decking, double other
			)
		{
			// Plain sum, unrounded.
			return repairLeak + replacement + decking + other;
		}

		/// <summary>
		/// Calculate the structure subtotal for Brokers Scope
		/// </summary>
		/// <param name="inspection"></param>
		/// <param name="grading"></param>
		/// <param name="gutters"></param>
		/// <param name="piers"></param>
		/// <param name="termite"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static double BrokersScopeStructureTotal(
			double inspection, double grading, double gutters, double piers, double termite, double other
			)
		{
			// Plain sum, unrounded.
			return inspection + grading + gutters + piers + termite + other;
		}
		#endregion

		#region Material Restoration
		/// <param name="itemQty"></param>
		/// <param name="restoredMaterialPercent"></param>
		/// <returns></returns>
		public static double RestoredMaterialQty( double itemQty, double restoredMaterialPercent )
		{
			// Example: 50 units at 40 percent gives 20.
			return itemQty * PercentToRate( restoredMaterialPercent );
		}
		#endregion

		#region for tax
		/// <summary>
		/// Calculate the asPercent expected by CalculateTaxBeforeAddons and CalculateTaxBaseBeforeAddons
		///  which is the quotient of 
		///  amtTotalTaxableMinusTaxOnlyInExcessAmt and amtTotalTaxable
		///  This applies not only to the whole estimate
		///  but also at the item level calculation time.
		/// If you wish to apply no restriction, here pass 0 for "taxOnlyInExcessOfAmt".
		/// </summary>
		/// <param name="amt"></param>
		/// <param name="taxOnlyInExcessOfAmt"></param>
		/// <returns></returns>
		public static double TaxablePortionAsFraction( double amt, double taxOnlyInExcessOfAmt)
		{
			// A zero amount or zero threshold makes the whole amount taxable, which also keeps
			// division by zero out.
			if ( SysMath.IsZero( amt ) || SysMath.IsZero( taxOnlyInExcessOfAmt ) )
				return 1;
			// Taxable part is what exceeds the threshold.
			double numerator = amt - taxOnlyInExcessOfAmt;
			// An amount at or under the threshold is untaxed; example: 1,000 over 400 gives 0.6.
			if (SysMath.CompareDoubles(numerator, 0) > 0)
				return numerator / amt;
			else
				return 0;
		}
		/// <param name="rawItemTaxBaseBeforeAddonsAmt"></param>
		/// <returns></returns>
		public static double ItemTaxBaseBeforeAddons( double rawItemTaxBaseBeforeAddonsAmt)
		{
			// Returned unchanged.
			return rawItemTaxBaseBeforeAddonsAmt;
		}
		/// <param name="rawItemTaxBeforeAddonsAmt"></param>
		/// <param name="taxAndAddonsRoundingPerItem"></param>
		/// <returns></returns>
		public static double ItemTaxBeforeAddons( double rawItemTaxBeforeAddonsAmt, bool taxAndAddonsRoundingPerItem )
		{
			// Rounded to cents only in per-item mode.
			if ( taxAndAddonsRoundingPerItem )
			{
				// The rounded tax for this item.
				return SysMath.Round( rawItemTaxBeforeAddonsAmt, 2 );
			}
			else
				return rawItemTaxBeforeAddonsAmt;
		}
		/// <summary>
		/// Calculate the item's tax base on OP
		/// </summary>
		/// <param name="taxBaseBeforeAddons"></param>
		/// <param name="opCombinedRate"></param>
		/// <returns></returns>
		public static double ItemTaxBaseOnOP( double taxBaseBeforeAddons, double opCombinedRate )
		{
			// Base is not rounded.
			return OP( taxBaseBeforeAddons, opCombinedRate );
		}		
		/// <summary>
		/// Calculate the item's tax on OP
		/// </summary>
		/// <param name="taxBeforeAddons"></param>
		/// <param name="opCombinedRate"></param>
		/// <param name="taxAndAddonsRoundingPerItem"></param>
		/// <returns></returns>
		public static double ItemTaxOnOP( double taxBeforeAddons, double opCombinedRate, bool taxAndAddonsRoundingPerItem )
		{
			// O/P charged on the tax.
			double ret = OP( taxBeforeAddons, opCombinedRate );
			// Rounded to cents only in per-item mode.
			if ( taxAndAddonsRoundingPerItem )
				ret = SysMath.Round( ret, 2 );

			// Unrounded when rounding is done per estimate.
			return ret;
		}

		/// <summary>
		/// Calculate the item's tax base on margin
		/// </summary>
		/// <param name="taxBaseBeforeAddons"></param>
		/// <param name="marginRate"></param>
		/// <returns></returns>
		public static double ItemTaxBaseOnMargin( double taxBaseBeforeAddons, double marginRate )
		{
			// Gross-up margin, not rounded.
			return Margin( taxBaseBeforeAddons, marginRate );
		}
		/// <summary>
		/// Calculate the item's tax on margin
		/// </summary>
		/// <param name="taxBeforeAddons"></param>
		/// <param name="marginRate"></param>
		/// <param name="taxAndAddonsRoundingPerItem"></param>
		/// <returns></returns>
		public static double ItemTaxOnMargin( double taxBeforeAddons, double marginRate, bool taxAndAddonsRoundingPerItem )
		{
			// Margin on the tax.
			double ret = Margin( taxBeforeAddons, marginRate );
			// Rounded to cents only in per-item mode.
			if ( taxAndAddonsRoundingPerItem )
				ret = SysMath.Round( ret, 2 );

			// Unrounded when rounding is done per estimate.
			return ret;
		}

		/// <summary>
		/// Calculate the item's tax base on markup
		/// </summary>
		/// <param name="taxBaseBeforeAddons"></param>
		/// <param name="markupRate"></param>
		/// <returns></returns>
		public static double ItemTaxBaseOnMarkup( double taxBaseBeforeAddons, double markupRate )
		{
			// Not rounded.
			return Markup( taxBaseBeforeAddons, markupRate );
		}
		/// <summary>
		/// Calculate the item's tax on markup
		/// </summary>
		/// <param name="taxBeforeAddons"></param>
		/// <param name="markupRate"></param>
		/// <param name="taxAndAddonsRoundingPerItem"></param>
		/// <returns></returns>
		public static double ItemTaxOnMarkup( double taxBeforeAddons, double markupRate, bool taxAndAddonsRoundingPerItem )
		{
			// Markup on the tax.
			double ret = Markup( taxBeforeAddons, markupRate );
			// Rounded to cents only in per-item mode.
			if ( taxAndAddonsRoundingPerItem )
				ret = SysMath.Round( ret, 2 );
				
			// Unrounded when rounding is done per estimate.
			return ret;
		}

		/// <summary>
		/// Calculate the total with addons (permit, pickup)
		/// </summary>
		/// <param name="total"></param>
		/// <param name="addons1"></param>
		/// <param name="addons2"></param>
		/// <returns></returns>
		public static double TotalWithAddons( double total, double addons1, double addons2)
		{
			// Each part is rounded before summing, so the total can differ by a cent from rounding
			// the sum once.
			return SysMath.Round( total, 2 ) + SysMath.Round( addons1, 2 ) + SysMath.Round( addons2, 2 ); 
		}

		/// <summary>
		/// Calculate the XV's permit fee
		/// </summary>
		/// <param name="permitFeeCalcType"></param>
		/// <param name="amountOrPercent"></param>
		/// <param name="baseAmount"></param>
		/// <returns></returns>
		public static double XVPermit( PermitFeeCalcType permitFeeCalcType, double amountOrPercent, double baseAmount )
		{
			// Fixed type takes the value as an amount; any other type treats it as a percent of
			// the base.
			double ret;
			// Only the Fixed type uses the value as a plain amount.
			if ( permitFeeCalcType == PermitFeeCalcType.Flat )
				ret = amountOrPercent;
			else
				ret = baseAmount * PercentToRate( amountOrPercent );
				
			// Example: 2.5 percent of 12,345 gives 308.63.
			ret = SysMath.Round( ret, 2 );
			// Rounded to cents in both modes.
			return ret;
		}
		#endregion
		#endregion
	}
}
