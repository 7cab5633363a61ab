namespace Jalterel.Core.Pricelist.Calculations
{
	using System;
	using System.Diagnostics;

	using Jalterel.Core.Calculations;

	using SysMath = Jalterel.Core.Calculations.SysMath;

	/// <summary>
	/// Helper methods for calculations and formulas
	/// Active and cacheable classes must use these formulas and conform to the formatting (ex. rates) expected by these methods
	/// </summary>
	public static class Calculate
	{
		///<summary> Used when LABOR_MINIMUM_RULE setting is on </summary>
		public const double LABOR_MINIMUM_AMOUNT = 0.00;

		/// <summary> Used when MATERIAL_MINIMUM_RULE setting is on </summary>
		public const double MATERIAL_MINIMUM_AMOUNT = 0.00;

		/// <summary> Used when EQUIPMENT_MINIMUM_RULE setting is on </summary>
		public const double EQUIPMENT_MINIMUM_AMOUNT = 0.00;
		
		/// <summary>
		/// When true, failed ValidateNumber checks are ignored instead of throwing, so tests can
		/// exercise out-of-range inputs without tripping the checks.
		/// </summary>
		public static bool DisableValidationAssertions
		{
			get;
			set;
		}

		/// <summary>
		/// Called only from the validation helpers. It throws ArgumentException unless
		/// DisableValidationAssertions is set.
		/// </summary>
		private static void OnAssertFailed(string message)
		{
			if (!DisableValidationAssertions)
			{
				throw new ArgumentException(message);
			}
		}

		/// <summary>
		/// Compiled away unless DEBUG or UNIT_TESTS is defined, so calls cost nothing in release
		/// builds and their arguments are not evaluated there.
		/// </summary>
		[Conditional("DEBUG"), Conditional("UNIT_TESTS")]
		public static void ValidateNumber(double num, int? maxDecPlaces, double? minValue, double? maxValue)
		{
			// The value fails if rounding it to maxDecPlaces changes it under
			// SysMath.CompareDoubles, e.g. 1.234 with maxDecPlaces 2.
			if (maxDecPlaces.HasValue && SysMath.CompareDoubles(num, SysMath.Round(num, maxDecPlaces.Value)) != 0)
			{
				OnAssertFailed("Parameter contains more decimal places than expected");
			}

			if (minValue.HasValue && SysMath.CompareDoubles(num, minValue.Value) < 0)
			{
				OnAssertFailed("Parameter is less than minimum allowed value");
			}

			if (maxValue.HasValue && SysMath.CompareDoubles(num, maxValue.Value) > 0)
			{
				OnAssertFailed("Parameter is greater than minimum allowed value");
			}
		}

		/// <summary>
		/// Conditional like ValidateNumber, so calls disappear outside DEBUG and UNIT_TESTS builds.
		/// </summary>
		[Conditional("DEBUG"), Conditional("UNIT_TESTS")]
		public static void ValidateNumberNotNegative(double number)
		{
		}

		/// <summary>
		/// Rates are fractions, not percents. With overhead 0.10 and profit 0.10 the combined rate
		/// is 0.20, or 0.21 when cumulative, because profit is then also charged on the overhead.
		/// </summary>
		public static double OPCombinedRate(double overheadRate, double profitRate, bool cumulativeOP)
		{
			// a.opCombinedRate = b.overheadRate + b.profitRate + (IF SETTING[CUMULATIVE_OP] = Yes THEN b.overheadRate * b.profitRate; Otherwise 0)
			double tmpOpCombinedRate = overheadRate + profitRate;
			if (cumulativeOP)
			{
				tmpOpCombinedRate += overheadRate * profitRate;
			}
			return tmpOpCombinedRate;
		}

		/// <summary>
		/// The rate must be the combined rate from OPCombinedRate, so a base of 1000 at 0.21 gives
		/// 210.
		/// </summary>
		public static double OP(double baseAmount, double opCombinedRate)
		{
			// WHERE a.Key = X Amt OP = (b.opCombinedRate * a.Amt);
			return baseAmount * opCombinedRate;
		}

		public static double Overhead(double amount, double overheadRate)
		{
			// WHERE a.Key = X Amt Overhd = (b.OverheadRate * a.Amt);
			return amount * overheadRate;
		}

		public static double Profit(double amount, double profitRate)
		{
			// WHERE a.Key = X Amt Profit = (b.ProfitRate * a.Amt);
			return amount * profitRate;
		}

		/// <summary>
		/// Margin is a share of the selling price, not of cost. For 100 at 0.20 the price is 100 /
		/// 0.8 = 125, so this returns 25. marginRate must stay below 1.0, because at 1.0 the
		/// division yields infinity.
		/// </summary>
		public static double Margin(double amount, double marginRate)
		{
			return (amount / (1.0 - marginRate)) - amount;
		}

		/// <summary>
		/// Markup is a share of cost. For 100 at 0.20 this returns 20, compared with 25 for the
		/// same margin rate.
		/// </summary>
		public static double Markup(double amount, double markupRate)
		{
			return amount * markupRate;
		}

		public static double ItemOverheadBase(double baseItemAmount, bool taxAndAddonsRoundingPerItem)
		{
			return baseItemAmount;
		}

		/// <summary>
		/// With per-item rounding the overhead is rounded to cents here, before it feeds
		/// ItemProfitBase, so profit is computed on the rounded figure.
		/// </summary>
		public static double ItemOverhead(double itemOverheadBase, double overheadRate, bool taxAndAddonsRoundingPerItem)
		{
			double tmpOP = Overhead(itemOverheadBase, overheadRate);
			if (taxAndAddonsRoundingPerItem)
			{
				return SysMath.Round(tmpOP, 2);
			}
			return tmpOP;
		}

		/// <summary>
		/// When cumulative O&amp;P is on, profit is taken on base plus overhead. For base 100 and
		/// overhead 10 the profit base is 110.
		/// </summary>
		public static double ItemProfitBase(double baseItemAmount, double itemOverheadAmount, bool cumulativeOP, bool taxAndAddonsRoundingPerItem)
		{
			double tmpAmount = baseItemAmount;
			if (cumulativeOP)
			{
				tmpAmount += itemOverheadAmount;
			}
			return tmpAmount;
		}

		public static double ItemProfit(double itemProfitBase, double profitRate, bool taxAndAddonsRoundingPerItem)
		{
			double tmpProfit = Profit(itemProfitBase, profitRate);
			if (taxAndAddonsRoundingPerItem)
			{
				return SysMath.Round(tmpProfit, 2);
			}
			return tmpProfit;
		}

		public static double ItemMarginBase(double baseItemAmount, bool taxAndAddonsRoundingPerItem)
		{
			return baseItemAmount;
		}

		/// <summary>
		/// Same per-item cent rounding as ItemOverhead, applied after the margin formula.
		/// </summary>
		public static double ItemMargin(double itemMarginBase, double marginRate, bool taxAndAddonsRoundingPerItem)
		{
			double tmpMargin = Margin(itemMarginBase, marginRate);
			if (taxAndAddonsRoundingPerItem)
			{
				return SysMath.Round(tmpMargin, 2);
			}
			return tmpMargin;
		}

		public static double ItemMarkupBase(double baseItemAmount, bool taxAndAddonsRoundingPerItem)
		{
			return baseItemAmount;
		}

		public static double ItemMarkup(double itemMarkupBase, double markupRate, bool taxAndAddonsRoundingPerItem)
		{
			double tmpMarkup = Markup(itemMarkupBase, markupRate);
			if (taxAndAddonsRoundingPerItem)
			{
				return SysMath.Round(tmpMarkup, 2);
			}
			return tmpMarkup;
		}

		#region Add-on Items (when setting [ADD-ON_RATE_EACH_TAX_RATE] is off)

		/// <summary>
		/// When setting [ADD-ON_RATE_EACH_TAX_RATE] is off, only DX add ons are applied here.  Single tax calcs will never be on ACV.
		/// </summary>
		public static double ItemOverheadBaseOnSingleTax(double itemSingleTaxAmount, bool taxAndAddonsRoundingPerItem)
		{
			return itemSingleTaxAmount;
		}

		/// <summary>
		/// When setting [ADD-ON_RATE_EACH_TAX_RATE] is off, only DX add ons are applied here.  Single tax calcs will never be on ACV.
		/// </summary>
		public static double ItemOverheadOnSingleTax(double itemOverheadBaseOnSingleTax, double overheadRate, bool taxAndAddonsRoundingPerItem)
		{
			double tmpOP = Overhead(itemOverheadBaseOnSingleTax, overheadRate);
			if (taxAndAddonsRoundingPerItem)
			{
				return SysMath.Round(tmpOP, 2);
			}
			return tmpOP;
		}

		/// <summary>
		/// When setting [ADD-ON_RATE_EACH_TAX_RATE] is off, only DX add ons are applied here.  Single tax calcs will never be on ACV.
		/// </summary>
		public static double ItemProfitBaseOnSingleTax(double itemSingleTaxAmount, double itemOverheadOnSingleTaxAmount, bool cumulativeOP, bool taxAndAddonsRoundingPerItem)
		{
			double tmpAmount = itemSingleTaxAmount;
			if (cumulativeOP)
			{
				tmpAmount += itemOverheadOnSingleTaxAmount;
			}
			return tmpAmount;
		}

		/// <summary>
		/// When setting [ADD-ON_RATE_EACH_TAX_RATE] is off, only DX add ons are applied here.  Single tax calcs will never be on ACV.
		/// </summary>
		public static double ItemProfitOnSingleTax(double itemProfitBaseOnSingleTax, double profitRate, bool taxAndAddonsRoundingPerItem)
		{
			double tmpProfit = Profit(itemProfitBaseOnSingleTax, profitRate);
			if (taxAndAddonsRoundingPerItem)
			{
				return SysMath.Round(tmpProfit, 2);
			}
			return tmpProfit;
		}

		/// <summary>
		/// When setting [ADD-ON_RATE_EACH_TAX_RATE] is off, only DX add ons are applied here.  Single tax calcs will never be on ACV.
		/// </summary>
		public static double ItemMarginBaseOnSingleTax(double itemSingleTaxAmount, bool taxAndAddonsRoundingPerItem)
		{
			return itemSingleTaxAmount;
		}

		/// <summary>
		/// When setting [ADD-ON_RATE_EACH_TAX_RATE] is off, only DX add ons are applied here.  Single tax calcs will never be on ACV.
		/// </summary>
		public static double ItemMarginOnSingleTax(double itemMarginBaseOnSingleTax, double marginRate, bool taxAndAddonsRoundingPerItem)
		{
			double tmpMargin = Margin(itemMarginBaseOnSingleTax, marginRate);
			if (taxAndAddonsRoundingPerItem)
			{
				return SysMath.Round(tmpMargin, 2);
			}
			return tmpMargin;
		}

		/// <summary>
		/// When setting [ADD-ON_RATE_EACH_TAX_RATE] is off, only DX add ons are applied here.  Single tax calcs will never be on ACV.
		/// </summary>
		public static double ItemMarkupBaseOnSingleTax(double itemSingleTaxAmount, bool taxAndAddonsRoundingPerItem)
		{
			return itemSingleTaxAmount;
		}

		/// <summary>
		/// When setting [ADD-ON_RATE_EACH_TAX_RATE] is off, only DX add ons are applied here.  Single tax calcs will never be on ACV.
		/// </summary>
		public static double ItemMarkupOnSingleTax(double itemMarkupBaseOnSingleTax, double markupRate, bool taxAndAddonsRoundingPerItem)
		{
			double tmpMarkup = Markup(itemMarkupBaseOnSingleTax, markupRate);
			if (taxAndAddonsRoundingPerItem)
			{
				return SysMath.Round(tmpMarkup, 2);
			}
			return tmpMarkup;
		}

		#endregion Add-on Items (when setting [ADD-ON_RATE_EACH_TAX_RATE] is off)

		/// <summary>
		/// sptPercent is a percent that is taken off the direct yield. A yield of 10 at 5 percent
		/// gives 10 * 0.95 = 9.5, and at 100 percent the yield is 0.
		/// </summary>
		public static double Yield(double directYield, double sptPercent)
		{
			return (directYield * ((PercentToRate(sptPercent) * -1.0) + 1.0));
		}

		/// <summary>
		/// A zero yield returns 0 rather than dividing by zero. When rounding, labor is first
		/// rounded to three places and then to two, so the result can differ from a single
		/// two-place rounding. Other divisions keep three places.
		/// </summary>
		public static double AsmPricePerUnit(double cmpUnitPrice, double directYield, double sptPercent, bool round, bool isLab)
		{
			double yield = Yield(directYield, sptPercent);
			if (SysMath.CompareDoubles(yield, 0.0) == 0)
			{
				return 0;
			}
			double tmpAsmPricePerUnit = cmpUnitPrice / yield;
			if (round)
			{
				if (isLab)
				{
					return SysMath.Round(SysMath.Round(tmpAsmPricePerUnit, 3), 2);
				}
				else
				{
					return SysMath.Round(tmpAsmPricePerUnit, 3);
				}
			}

			return tmpAsmPricePerUnit;
		}

		/// <summary>
		/// The inputs are percents and the sum is returned as a rate. Percents of 5 and 7.5 give
		/// 0.125. A null list gives 0.
		/// </summary>
		public static double GlobalBrdRateSum(System.Collections.Generic.List<double> globalBrdPercents)
		{
			var globalBrdPercentSum = 0.0;
			if (globalBrdPercents != null)
			{
				foreach (double globalBrdPercent in globalBrdPercents)
				{
					globalBrdPercentSum += globalBrdPercent;
				}
			}
			return Calculate.PercentToRate(globalBrdPercentSum);
		}

		/// <summary>
		/// This is the amount by which the labor, material and equipment shares exceed 100. Shares
		/// of 50, 40 and 20 give 10, and a total under 100 gives a negative result.
		/// </summary>
		public static int CatDivDistOveragePercent(int labDistPercent, int matDistPercent, int equDistPercent)
		{
			return labDistPercent + matDistPercent + equDistPercent - 100;
		}

		/// <summary>
		/// This is the share left over for market after the three divisions. Shares of 50, 30 and
		/// 10 give 10.
		/// </summary>
		public static int CatMktDistPercent(int labDistPercent, int matDistPercent, int equDistPercent)
		{
			return 100 - (labDistPercent + matDistPercent + equDistPercent);
		}

		/// <summary>
		/// Estimate must be on ACV, Phase II, not matched loss if setting is yes.
		/// Option set to SourceID.Setting.InsuranceCoverageAndValuationAmt
		///		Returns the total insurance applied to valuation or PolicyLimit if coinsurance doesn't apply.
		/// Option set to SourceID.Picklist.CoinsuranceFormula found in Jalterel.UI.ECons.InsuranceUtility
		///		Returns PolicyLimit.
		/// </summary>
		public static double InsAmtRequired(bool coinsApplies, int coinsPercent, double valAmount, double policyLimit)
		{
			if (!coinsApplies)
			{
				return policyLimit;
			}
			return InsRequiredAmt(coinsPercent, valAmount);
		}

		/// <summary>
		/// Example, if Policy Limit is less than Insurance Required ( as cited in the Small Claim Regulation a.k.a. Rule 80, "Insurance Required" means the coinsurance percentage as a decimal times the property value on the date of loss).
		/// </summary>
		public static double InsRateRequired(int coinsPercent, double valAmount, double policyLimit)
		{
			// CoinsApplies filters out a zero percent, a zero limit and a non-positive valuation
			// first, which also keeps the division below from seeing a zero required amount.
			if (!CoinsApplies(coinsPercent, valAmount, policyLimit))
			{
				return 1;
			}
			double rate = policyLimit / InsRequiredAmt(coinsPercent, valAmount);
			// A policy limit above the required amount never raises coverage past 100 percent.
			if (rate > 1)
			{
				return 1;
			}
			return SysMath.Round(rate, 4);
		}

		/// <summary>
		/// Insurance Required is the coinsurance percentage times the Valuation Amount of the property.
		/// </summary>
		public static double InsRequiredAmt(int coinsPercent, double valAmount)
		{
			return PercentToRate(coinsPercent) * valAmount;
		}

		/// <summary>
		/// The coinsurance percent, valuation and policy limit must all be meaningful for a penalty
		/// to exist. Otherwise callers treat coverage as full.
		/// </summary>
		public static bool CoinsApplies(int coinsPercent, double valAmount, double policyLimit)
		{
			if (coinsPercent == 0 || valAmount <= 0 || policyLimit == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Estimate must be on ACV, Phase II, not matched loss if setting is yes.  There has to be coins applied for the penalty to be calculated.
		/// </summary>
		public static double CoinsPenalty(double loss, bool penaltyAfterDeductible, double deductible, int coinsPercent, double policyLimit, double valAmount)
		{
			// When the penalty is taken after the deductible, the rate is applied to the loss net
			// of the deductible. For example, 10000 - 1000 gives a penalty of 2250 at 0.75.
			if (penaltyAfterDeductible)
			{
				loss = loss - deductible;
			}
			//Calculate coinsPenalty
			double covIns = loss * InsRateRequired(coinsPercent, valAmount, policyLimit);
			return loss - covIns;
		}

		/// <summary>
		/// Used in reports only.
		/// </summary>
		public static string CoinsFormula(double policyLimit, double valuation, int coinsPercent, double lossAmt, bool rcv)
		{
			const string FORMULA_ACV = "ACV: ({0}/{1})x{2}\n={3}\n{2}-{3}={4}";
			const string FORMULA_NOT_ACV = "RCV: ({0}/{1})x{2}\n={3}\n{2}-{3}={4}";

			// This is the required insurance: the valuation times the coinsurance rate, with both
			// the rate and the product rounded to four places.
			double ratio = SysMath.Round(valuation * SysMath.Round(PercentToRate(coinsPercent), 4), 4);
			double percentResult;
			double valuationResult;

			percentResult = InsRateRequired(coinsPercent, valuation, policyLimit) * lossAmt;

			if (rcv)
			{
				valuationResult = CoinsPenalty(lossAmt, false, 0, coinsPercent, policyLimit, valuation);
			}
			else
			{
				valuationResult = CoinsPenalty(lossAmt, false, 0, coinsPercent, policyLimit, valuation);
			}

			var insPolicyLimit = policyLimit.ToString("C");
			var insRatio = ratio.ToString("C");
			var dblLossAmt = lossAmt.ToString("C");
			var insPercentResult = percentResult.ToString("C");
			var insValuationResult = valuationResult.ToString("C");

			if (rcv)
			{
				return string.Format(FORMULA_NOT_ACV, insPolicyLimit, insRatio, dblLossAmt, insPercentResult, insValuationResult);
			}
			return string.Format(FORMULA_ACV, insPolicyLimit, insRatio, dblLossAmt, insPercentResult, insValuationResult);
		}
		
		/// <summary>
		/// This overload should be used for price lists to optimize performance.  
		/// The other overload is used for performance reason by ECons.
		/// </summary>
		public static double CmpUnitPrice(double divPrice, double directYield, double sptPercent, bool isLab)
		{
			double yield = Yield(directYield, sptPercent);
			return CmpUnitPrice(divPrice * yield, isLab);
		}

		/// <summary>
		/// This overload should be used for price lists to optimize performance.  
		/// The other overload is used for performance reason by ECons.
		/// </summary>
		private static double CmpUnitPrice(double unrCmpUnitPrice, bool isLab)
		{
			int precision = (isLab ? 2 : 3);
			return SysMath.Round(unrCmpUnitPrice, precision);
		}

		/// <summary>
		/// A non-positive labor base always gives zero burden. Otherwise the global, workers comp
		/// (when it is a rate), fringe and liability percents are applied to the base, the fixed
		/// amounts are added, and the total is rounded to cents.
		/// </summary>
		public static double CmpLabBrd(double labBase, double globalBrdRateSum, WorkersCompType wcType, double wcAmountOrRate, 
			double fbAmount, double fbPercent, double glPercent)
		{
			if (SysMath.CompareDoubles(labBase, 0) <= 0)
			{
				return 0;
			}

			double rateForTaxableBaseAmount = labBase * globalBrdRateSum;

			// Workers comp counts either as a percent of labor or as a fixed amount, never both.
			// Amount types are handled in CmpLabBrdFixedAmount.
			if (wcType != WorkersCompType.Amount)
			{
				rateForTaxableBaseAmount += labBase * PercentToRate(wcAmountOrRate);
			}

			rateForTaxableBaseAmount += labBase * PercentToRate(fbPercent);
			rateForTaxableBaseAmount += labBase * PercentToRate(glPercent);

			var tmpBrd = rateForTaxableBaseAmount +
				CmpLabBrdFixedAmount(wcType, wcAmountOrRate, fbAmount, false);

			return SysMath.Round(tmpBrd, 2);
		}

		/// <summary>
		/// This adds only the per-unit fixed parts: the workers comp amount when its type is
		/// Amount, plus the fringe amount.
		/// </summary>
		public static double CmpLabBrdFixedAmount(WorkersCompType wcType, double wcAmountOrRate, double fbAmount, bool round)
		{
			double tmpAmount = 0;
			if (wcType == WorkersCompType.Amount)
			{
				tmpAmount += wcAmountOrRate;
			}
			tmpAmount += fbAmount;
			if (round)
			{
				return SysMath.Round(tmpAmount, 2);
			}
			return tmpAmount;
		}

		public static double CmpLab(double retailLab, double hoLab)
		{
			return retailLab + hoLab;
		}

		/// <summary>
		/// The line-item quantity is divided by the adjusted yield. A quantity of 19 at yield 9.5
		/// gives 2, and a zero yield gives 0 rather than a division error.
		/// </summary>
		public static double CmpQty(double lineItemQty, double directYield, double sptPercent)
		{
			double tmpQty = 0;
			double yield = Yield(directYield, sptPercent);
			if (yield != 0)
			{
				tmpQty = lineItemQty / yield;
			}
			return tmpQty;
		}

		/// <summary>
		/// Calculates the number of Laborer Units for the Line Item
		/// </summary>
		/// <remarks>
		/// N_LAB_UNITS =  N_ESTIMATE_QTY * (60 / COMPONENTS.DIR_LINE_MINUTES)
		/// </remarks>
		public static double CmpLabUnits(double unadjustedQty, double unitsPerHour)
		{
			return unadjustedQty * unitsPerHour;
		}

		/// <summary>
		/// The labor unit price is base + markup + burden, and the extended amount is rounded to
		/// cents.
		/// </summary>
		public static double BscAmount(double labBase, double labMarkup, double labBrd, double bscQty)
		{
			return ExtendedCost(Lab(labBase, labMarkup, labBrd), bscQty, 2);
		}

		/// <summary>
		/// A null coverage list counts as empty, but the loss-of-use limit is always added.
		/// </summary>
		public static double PolicyLimitSum(System.Collections.Generic.List<double> coveragePolicyLimits, double lossOfUsePolicyLimit)
		{
			var tmpPolicyLimitSum = 0.0;
			if (coveragePolicyLimits != null)
			{
				foreach (double coveragePolicyLimit in coveragePolicyLimits)
				{
					tmpPolicyLimitSum += coveragePolicyLimit;
				}
			}
			tmpPolicyLimitSum += lossOfUsePolicyLimit;
			return tmpPolicyLimitSum;
		}

		public static double TotalInsuranceAmt(double structural, double contents, double otherStruct, bool includeOtherStructures)
		{
			if (includeOtherStructures)
			{
				return structural + contents + otherStruct;
			}
			return structural + contents;
		}

		public static double DeductibleSum(System.Collections.Generic.List<double> deductibles)
		{
			double deductibleSum = 0.0;
			if (deductibles != null)
			{
				foreach (double deductible in deductibles)
				{
					deductibleSum += deductible;
				}
			}
			return deductibleSum;
		}

		/// <summary>
		/// The factor percent is applied to the base and rounded to cents. A base of 1000 at 90
		/// percent gives 900.
		/// </summary>
		public static double CoverageFactoredTotal(double factorBase, int factorPercent)
		{
			return Product(factorBase, Calculate.PercentToRate(factorPercent), 2);
		}

		/// <summary>
		/// This is clamped to zero, so a factored total above its base never produces a negative
		/// deduction.
		/// </summary>
		public static double CoverageFactorDeduction(double factorBase, double factoredTotal)
		{
			return SysMath.AtLeastZero(factorBase - factoredTotal);
		}

		/// <summary>
		/// When the ACV is zero or negative, the depreciation is 0 rather than the full RCV.
		/// </summary>
		public static double Depreciation(double rcv, double acv)
		{
			if (acv > 0)
			{
				return SysMath.AtLeastZero(rcv - acv);
			}
			return 0;
		}

		public static double ValuationDepreciation(double valRcv, double valAcv)
		{
			return SysMath.AtLeastZero(valRcv - valAcv);
		}

		/// <summary>
		/// This is the straight-line percent per year. A 20-year life gives 5, and a zero or
		/// negative life gives 0.
		/// </summary>
		public static double AnnualDepreciationPercent(double lifeExpectancy)
		{
			if (SysMath.CompareDoubles(lifeExpectancy, 0.0) <= 0)
			{
				return 0;
			}
			return 100.0 / lifeExpectancy;
		}

		/// <summary>
		/// REMARKS:  Results in a decimal
		/// </summary>
		public static double DepreciationByAgeRate(double age, double lifeExpectancy, DeprecCondition deprecCondition, double itemMaxDeprPercent, double estMaxDeprRate)
		{
			bool limitedByMax;
			return DepreciationByAgeRate(age, lifeExpectancy, deprecCondition, itemMaxDeprPercent, estMaxDeprRate, out limitedByMax);
		}

		/// <summary>
		/// REMARKS:  Results in a decimal
		/// </summary>
		public static double DepreciationByAgeRate(double age, double lifeExpectancy, DeprecCondition deprecCondition, double itemMaxDeprPercent, double estMaxDeprRate, out bool limitedByMax)
		{
			limitedByMax = false;
			double retVal = 0;
			if (age > 0 && lifeExpectancy != 0)
			{
				retVal = ((age / lifeExpectancy) * GetDepreciationFactor(deprecCondition));
			}
			double maxDeprRate = System.Math.Min(Calculate.PercentToRate(itemMaxDeprPercent), estMaxDeprRate);

			// limitedByMax reports when the cap replaced the computed rate, so callers can tell a
			// capped value from a computed one.
			if (SysMath.CompareDoubles(retVal, maxDeprRate) > 0)
			{
				retVal = maxDeprRate;
				limitedByMax = true;
			}
			return retVal;
		}


		/// <summary>
		/// New and insurer-replaced items never depreciate by age. Unlisted conditions use a factor
		/// of 1.0.
		/// </summary>
		public static double GetDepreciationFactor(DeprecCondition use)
		{
			switch (use)
			{
				case DeprecCondition.AboveAverage:
					return 0.6;
				case DeprecCondition.BelowAverage:
					return 1.4;
				case DeprecCondition.New:
				case DeprecCondition.InsReplaced:
					return 0;
				default:
					return 1.0;
			}
		}
		/// <summary>
		/// The estimate max arrives here as a percent and is converted to a rate before the call,
		/// so the two DepreciationByAgeRate overloads are not interchangeable on that argument.
		/// </summary>
		public static double DepreciationByAgePercent(double age, double lifeExpectancy, DeprecCondition deprecCondition, double itemMaxDeprPercent, double estMaxDeprPercent)
		{
			return (DepreciationByAgeRate(age, lifeExpectancy, deprecCondition, itemMaxDeprPercent, PercentToRate(estMaxDeprPercent)) * 100.0);
		}

		/// <summary>
		/// Formula used to discount discount amounts by a rate such as for reductions for non-recoverable depreciation
		/// </summary>
		public static double DiscountedAmount(double amount, double rate)
		{
			return ((1.0 - rate) * amount);
		}

		public static double AdjGenLossAmt(double rcl, double nrDepr, double deductApplied)
		{
			return rcl - (nrDepr + deductApplied);
		}

		/// <summary>
		/// The order or precedence of parameters matters.  Test cases in CalculationsLib across three product areas use this order of precedence (i.e. (1, 2, 3), (rcv, depr, decimals))
		/// </summary>
		public static double Acv(double rcv, double depr, int? decPlaces)
		{
			if (decPlaces != null)
			{
				int tmpDecPlaces = (int)decPlaces.Value;
				double tmpRoundedRcv = SysMath.Round(rcv, tmpDecPlaces);
				double tmpSignedDepr = SysMath.Round(depr, tmpDecPlaces);
				return (SysMath.Round(tmpRoundedRcv - tmpSignedDepr, tmpDecPlaces));
			}
			return (rcv - depr);
		}

		public static double Lab(double labBase, double labMarkup, double labBrd)
		{
			return labBase + labMarkup + labBrd;
		}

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

		public static double NonMat(double subtotal, double mat)
		{
			return subtotal - mat;
		}

		public static double RemAndReplUnitPrice(double remUnitPrice, double replUnitPrice)
		{
			return remUnitPrice + replUnitPrice;
		}

		public static double HC(double lab, double mat, double equ)
		{
			return lab + mat + equ;
		}

		public static double SC(double mkt, double hoAdj)
		{
			return mkt + hoAdj;
		}

		/// <summary>
		/// Formula used for Line Item Extended Cost
		/// </summary>
		public static double ExtendedCost(double unitPrice, double qty, int? decPlaces)
		{
			return Product(unitPrice, qty, decPlaces);
		}

		/// <summary>
		/// Formula used for Line Item Extended Cost
		/// </summary>
		public static double Product(double multiplicand, double multiplier, int? decPlaces)
		{
			var retVal = multiplier * multiplicand;
			if (decPlaces != null)
			{
				retVal = SysMath.Round(retVal, (int)decPlaces);
			}
			return retVal;
		}
		
		public static double CreditAmount(double amount)
		{
			return amount * -1;
		}

		/// <summary>
		/// Formula for calculating estimate/loss adjustment amounts
		/// </summary>
		public static double Adjustment(double newAmount, double currentAmount)
		{
			return newAmount - currentAmount;
		}

		/// <summary>
		/// 15 percent becomes 0.15. Every percent-taking method here goes through this conversion.
		/// </summary>
		public static double PercentToRate(double percent)
		{
			return percent * 0.01;
		}

		public static double RateToPercent(double percent)
		{
			return percent * 100;
		}

        public static double ItemActLabBrd(double labBase, double globalBrdRateSum)
		{
			return SysMath.Round(labBase * globalBrdRateSum, 2);
		}

		public static double ItemActUnitPrice(double hc, double sc)
		{
			return hc + sc;
		}

		public static double ItemActConstituentFromAsmSum(double asmSum, int numDecPlaces)
		{
			return SysMath.Round(asmSum, numDecPlaces);
		}

		/// <summary>
		/// This is the percent difference relative to the first price, returned as a whole number.
		/// For 10 against 10.25 the difference is 2.5 percent, and a half rounds away from zero,
		/// giving 3.
		/// </summary>
		public static int ItemActUnitPricePercentDiff(double itemActUnitPrice1, double itemActUnitPrice2)
		{
			double tmpDiff = System.Math.Abs(itemActUnitPrice1 - itemActUnitPrice2);

			// If the difference equals Zero then return Zero
			if (SysMath.CompareDoubles(tmpDiff, 0.0) == 0)
			{
				return 0;
			}

			// If the difference does not equal zero and the Population Unit Cost equals zero then return Integer Max Value
			if (SysMath.CompareDoubles(itemActUnitPrice1, 0.0) == 0)
			{
				return int.MaxValue;
			}

			// NOTE: Always round up when result is .5
			return (int)(RoundAwayFromZero(((tmpDiff / itemActUnitPrice1) * 100), 0));
		}

        public static double ItemActSubtotal(double lab, double mat, double eqp)
		{
			return HC(lab, mat, eqp);
		}

        public static double ItemActTotal(double lab, double mat, double eqp, double sc, int numDecPlaces)
		{
			return SysMath.Round(HC(lab, mat, eqp) + sc, numDecPlaces);
		}

		/// <summary>
		/// The service charge is whatever makes the original hard cost reach the new unit price. A
		/// hard cost of 80 and a price of 100 give 20.
		/// </summary>
		public static double ItemActSC(double origHC, double newItemActUnitPrice, int numUnitPriceDecPlaces)
		{
			return newItemActUnitPrice - origHC;
		}

		/// <summary>
		///		Full Coverage  - RC Claim Amt - ACV Claim Amt
		///		(if one tx required)
		///		Partial Coverage  - RC Value (%) - ACV Depr (ins %)
		/// </summary>
		/// <param name="acvClaim">If one tx required, then ACV Claim Amt.  If ACV claim depr exceeds RC claim amount, then zero.</param>
		/// <param name="rcClaim">Full Coverage claim amount w/ [full_coverage_on_line_items = Y].</param>
		/// <returns>The amount beyond claimed that will likely be paid upon seeking repair to Claim Amt.</returns>
		public static double PotentialSuppClaim(double acvClaim, double rcClaim)
		{
			return SysMath.AtLeastZero(rcClaim - acvClaim);
		}

		public static double HudConveyanceRepairs(double cooling, double heating, double hvac, double eleWiring, double eleOther, 
			double stove, double cabinets, double appOther, double plumbing, double sink, double wtrOther, double wtrHeater, 
			double sewer, double toilet, double sanOther, double roofLeak, double roofLeakDmg, double roofStruct, double intHazards, double extHazards)
		{
			return cooling + heating + hvac + eleWiring + eleOther + stove + cabinets + appOther + plumbing + sink + wtrOther + wtrHeater + 
				sewer + toilet + sanOther + roofLeak + roofLeakDmg + roofStruct + intHazards + extHazards;
		}

        public static double BrokersScopeApplianceTotal(double dishwasher, double disposal, double range, double ventHood, double oven, double other)
        {
            return dishwasher + disposal + range + ventHood + oven + other;
        }

        public static double BrokersScopeCarpentryTotal(double cabinets, double counterTops, double interiorDoors, double windows, double extDoors, double extTrim, double fence, double garageDoors, double other)
        {
            return cabinets + counterTops + interiorDoors + windows + extDoors + extTrim + fence + garageDoors + other;
        }

        public static double BrokersScopeFlooringTotal(double carpet, double vinyl, double subfloor, double toilet, double other)
        {
            return carpet + vinyl + subfloor + toilet + other;
        }

        public static double BrokersScopePaintTotal(double interior, double cabinets, double extTrim, double extTotal, double wallpaper, double other)
        {
            return interior + cabinets + extTrim + extTotal + wallpaper + other;
        }

        public static double BrokersScopeSubtotal(double appliances, double carpentry, double environmental, double flooring, double paint)
        {
            return appliances + carpentry + environmental + flooring + paint;
        }

        public static double BrokersScopeElectricalTotal(double wiring, double fixture, double outlets, double other)
        {
            return wiring + fixture + outlets + other;
        }

        public static double BrokersScopeHvacTotal(double condenser, double furnace, double thermostat, double other)
        {
            return condenser + furnace + thermostat + other;
        }

        public static double BrokersScopePlumbingTotal(double waterHeater, double interior, double exterior, double faucets, double sinks, double showers, double tubs, double tile, double other)
        {
            return waterHeater + interior + exterior + faucets + sinks + showers + tubs + tile + other;
        }

        public static double BrokersScopePoolTotal(double repairs, double other)
        {
            return repairs + other;
        }

        public static double BrokersScopeRoofTotal(double repairLeak, double replacement, double decking, double other)
        {
            return repairLeak + replacement + decking + other;
        }

        public static double BrokersScopeStructureTotal(double inspection, double grading, double gutters, double piers, double termite, double other)
        {
            return inspection + grading + gutters + piers + termite + other;
        }

        public static double BrokersScopeTotal(double subtotal, double electrical, double hvac, double plumbing, double pool, double roof, double structure, double maintenance)
        {
            return subtotal + electrical + hvac + plumbing + pool + roof + structure + maintenance;
        }

     
        public static double RestoredMaterialQty(double itemQty, double restoredMaterialPercent)
        {
            return itemQty * PercentToRate(restoredMaterialPercent);
        }

        /// <summary>
        /// PArt of the Broker survival bubbe feature, states which part of the amt value should be taxed based on the tax extempted value
        /// </summary>
        /// <param name="amt">The full amount</param>
        /// <param name="taxOnlyInExcessOfAmt">The tax exempted value</param>
        public static double TaxablePortionAsFraction(double amt, double taxOnlyInExcessOfAmt)
		{
			if (SysMath.IsZero(amt) || SysMath.IsZero(taxOnlyInExcessOfAmt))
			{
				return 1;
			}
			var taxableAmt = amt - (taxOnlyInExcessOfAmt);
			if (SysMath.CompareDoubles(taxableAmt, 0.0) > 0)
			{
				return taxableAmt / amt;
			}
			return 0;
        }

        #region Tax Calculations

        /// <summary>
        /// Tax on the Taxbase of one specific tax region and default Op Jurisdiction w/o Addons.
        /// </summary>
        /// <param name="rawItemTaxBaseBeforeAddonsAmt"> Tax value of Line Item
        /// Used in Estimates.</param>
        public static double ItemTaxBaseBeforeAddons(double rawItemTaxBaseBeforeAddonsAmt)
        {
            return rawItemTaxBaseBeforeAddonsAmt;
        }

        /// <summary>
		/// In Line Item Details,
        ///		When Setting[Handle_Tax_Excemption_W_Rate]
        ///		When Setting[ADD-ON_RATE_EACH_TAX_RATE]
        /// Tax on the Taxbase of one specific tax region and default Op Jurisdiction w/o Addons.
        /// </summary>
        /// <param name="rawItemTaxBeforeAddonsAmt"> Tax value of Line Item
        /// Used in Estimates.</param>
        public static double ItemTaxBeforeAddons(double rawItemTaxBeforeAddonsAmt, bool taxAndAddonsRoundingPerItem)
        {
            if (taxAndAddonsRoundingPerItem)
            {
                return SysMath.Round(rawItemTaxBeforeAddonsAmt, 2);
            }
            return rawItemTaxBeforeAddonsAmt;
        }

        /// <summary>
		/// In AdvancedTaxRateGroups,
        ///		When Setting[Handle_Tax_Excemption_W_Rate]
        ///		When Setting[ADD-ON_RATE_EACH_TAX_RATE]
        /// OP on the Taxbase of one specific tax code- Not rounded per item, used for line items / Layout
        /// </summary>
        /// <param name="taxBaseBeforeAddons">"The tax value of an item or the tax base of a tax code (Used in Line Item Details/Advanced Tax Region), not rounded per item, used for line items / Layout (Can be amtTaxableBaseTrueSts or amtTaxableBase)"</param>
        /// <param name="opCombinedRate">User/global settings/estimate settings</param>
        public static double ItemTaxBaseOnOP(double taxBaseBeforeAddons, double opCombinedRate)
        {
            return OP(taxBaseBeforeAddons, opCombinedRate);
        }

        /// <summary>
		/// When setting[ADD-ON_RATE_EACH_TAX_RATE] is off, only DX add ons are applied here.
		/// Tax on the Taxbase of one specific tax rate and the OP jurisdiction.
        /// </summary>
		/// <param name="taxBeforeAddons"> Rounded Item TaxBaseOn MarkupValue, Used in Line Item Details/Advanced Tax Region.</param>
        public static double ItemTaxOnOP(double taxBeforeAddons, double opCombinedRate, bool taxAndAddonsRoundingPerItem)
        {
            double tmpOP = OP(taxBeforeAddons, opCombinedRate);
            if (taxAndAddonsRoundingPerItem)
            {
                return SysMath.Round(tmpOP, 2);
            }
            return tmpOP;
        }

        /// <summary>
        /// Low Level Abstraction
        /// Tax Item OP w/ [ADD-ON_RATE_EACH_TAX_RATE] = Yes
        /// </summary>
        public static double ItemTaxBaseOnMargin(double taxBaseBeforeAddons, double marginRate)
        {
            return Margin(taxBaseBeforeAddons, marginRate);
        }

        /// <summary>
        /// When setting[ADD-ON_RATE_EACH_TAX_RATE] is off, only DX add ons are applied here.
        /// </summary>
        /// <param name="taxBeforeAddons"> Rounded Item TaxBaseOn MarkupValue, Used in Line Item Details/Advanced Tax Region.</param>
        public static double ItemTaxOnMargin(double taxBeforeAddons, double marginRate, bool taxAndAddonsRoundingPerItem)
        {
            double tmpMargin = Margin(taxBeforeAddons, marginRate);
            if (taxAndAddonsRoundingPerItem)
            {
                return SysMath.Round(tmpMargin, 2);
            }
            return tmpMargin;
        }

        /// <summary>
		/// Tax Item MARKUP w/ Addon Rate Each Tax Rate = Yes
		/// In Ax Shape Used for newly added Item and Layout contribution data in E-Rater scheduling call
		/// </summary>
        public static double ItemTaxBaseOnMarkup(double taxBaseBeforeAddons, double markupRate)
        {
            return Markup(taxBaseBeforeAddons, markupRate);
        }

        /// <summary>
		/// This Tax is Item Tax MARKUP w/ Add On _Each Rate = No.
		/// In Ax Shape Used for newly added Item and Layout contribution data in E-Rater scheduling call
        /// </summary>
        /// <param name="taxBeforeAddons">Rounded Item TaxBaseOn MarkupValue, Used in Line Item Details/Advanced Tax Region.</param>
        public static double ItemTaxOnMarkup(double taxBeforeAddons, double markupRate, bool taxAndAddonsRoundingPerItem)
        {
            double tmpMarkup = Markup(taxBeforeAddons, markupRate);
            if (taxAndAddonsRoundingPerItem)
            {
                return SysMath.Round(tmpMarkup, 2);
            }
            return tmpMarkup;
        }

        /// <summary>
        /// Each part is rounded to cents before adding, so the total equals the sum of the
        /// displayed figures.
        /// </summary>
        public static double TotalWithAddons(double total, double addons1, double addons2)
		{
			return SysMath.Round(total, 2) + SysMath.Round(addons1, 2) + SysMath.Round(addons2, 2);
        }

        #endregion Tax Calculations

        #region XV Permit Calcs

        /// <summary>
        /// A Flat type uses the value as dollars. Otherwise the value is a percent of the base,
        /// so 2 on 5000 gives 100. Either way the result is rounded to cents.
        /// </summary>
        public static double XVPermit(PermitFeeCalcType permitFeeCalcType, double amountOrPercent, double baseAmount)
        {
            double amt;
            if (permitFeeCalcType == PermitFeeCalcType.Flat)
            {
                amt = amountOrPercent;
            }
            else
            {
                amt = baseAmount * PercentToRate(amountOrPercent);
            }
            amt = SysMath.Round(amt, 2);
            return amt;
        }
        #endregion

		/// <summary>
		/// amount is a percent. A base of 500 at 3 gives 15.
		/// </summary>
		public static double RoundExtAmountsWithPercent(double feeBase, double amount)
		{
			return SysMath.Round(feeBase * amount * 0.01, 2);
		}

        #region Factored Amounts
        public static double CalculateFactoredQty(double qty, double qtyFactor)
        {
            return qty * qtyFactor;
        }

		public static double RoundFactoredQty(double factoredQty, int qtyRounding)
		{
			return RoundAwayFromZero(factoredQty, qtyRounding);
		}

		/// <summary>
		/// By default SysMath.Round is used. Only when withMidpointRounding is true does a midpoint
		/// round away from zero.
		/// </summary>
		public static double RoundExtAmounts(double factoredQty, double amount, bool withMidpointRounding = false)
		{
			if (!withMidpointRounding)
			{
				return SysMath.Round(factoredQty * amount, 2);
			}
			return RoundAwayFromZero(factoredQty * amount, 2);
		}

		/// <summary>
		/// Round half away from zero fixing precision errors.
		/// </summary>
		/// <param name="value">The number to round.</param>
		/// <param name="digits">Digits after decimal place. Range is [0, 15].</param>
		/// <returns>The rounded number.</returns>
		private static double RoundAwayFromZero(double value, int digits)
		{
			// digits indexes roundPower10Double, so values outside 0 to 15 are rejected before the
			// lookup.
			if (digits < 0 || digits > 15) { throw new ArgumentOutOfRangeException("digits"); }

			// Ignore numbers with integral part > 1e16
			if (Math.Abs(value) < 1e16)
			{
				// Multiply value by power 10 to get digits after decimal
				// Note: To fix precision errors, the result must be greater than 1e14
				double power10 = roundPower10Double[digits];
				value *= power10;

				// Get fraction with sign
				double fraction = value - Math.Truncate(value);
				// The whole part is kept, and the sign of the fraction decides the direction, so
				// -2.5 with 0 digits becomes -3 and 2.5 becomes 3.
				value -= fraction;

				// Round away from zero
				if (Math.Abs(fraction) >= 0.5) { value += Math.Sign(fraction); }

				// Divide by power to get number with "digits" after decimal
				value /= power10;
			}

			return value;
		}

		#endregion Factored Amounts

		/// <summary>
		/// The entry at index n is 10 to the power n, matching the 0 to 15 digit range checked in
		/// RoundAwayFromZero.
		/// </summary>
		private static double[] roundPower10Double = new double[]
		{
			1E0, 1E1, 1E2, 1E3, 1E4, 1E5, 1E6, 1E7, 1E8,
			1E9, 1E10, 1E11, 1E12, 1E13, 1E14, 1E15
		};

	}
}
