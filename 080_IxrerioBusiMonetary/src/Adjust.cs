using Core.Data;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Busi.Monetary
{
	public static class Adjust
	{
		/// <summary>
		/// Adjust LAB, Base and Markup by given factor.
		/// </summary>
		public static void FactorLabCmp(double factorRate,
			ref double labBase, ref double labMarkup,
			double globalBrdRateSum, WorkersCompType wcType, double wcAmountOrRate, double fbAmount, double fbPercent, double glPercent)
		{
			// Burden is computed from the unfactored base so the target price reflects the
			// original WC, FB and GL split before scaling.
			double targetBrd = Calculate.CmpLabBrd(labBase, globalBrdRateSum, wcType, wcAmountOrRate, fbAmount, fbPercent, glPercent);
			double targetPrice = Calculate.Lab(labBase, labMarkup, targetBrd);
			// Target is the full labor price scaled and rounded to cents, e.g. 50.00 + 5.00 +
			// 10.00 = 65.00 at factor 1.1 gives 71.50.
			targetPrice = SysMath.Round(targetPrice * factorRate, 2);

			// Factor base and markup
			labBase = SysMath.Round(labBase * factorRate, 2);
			// Base and markup are scaled separately, but burden is not simply scaled, so their sum
			// with recomputed burden can miss the target by cents.
			labMarkup = SysMath.Round(labMarkup * factorRate, 2);

			// Reconciles the scaled base, markup and recomputed burden so they total exactly the
			// rounded target price.
			FinalAdjustContractorLab(targetPrice, ref labBase, ref labMarkup, globalBrdRateSum, wcType, wcAmountOrRate, fbAmount, fbPercent, glPercent);
		}

		/// <summary>
		/// Final Adjust LAB Base and LAB Markup until LAB Wrk.Comp, LAB F.Benefits, and LAB G.Liability are all would match
		/// </summary>
		private static void FinalAdjustContractorLab(double targetPrice, ref double labBase, ref double labMarkup,
			double globalBrdRateSum, WorkersCompType wcType, double wcAmountOrRate, double fbAmount, double fbPercent, double glPercent)
		{
			// Burden depends only on labBase, so it is recomputed only when the base changes.
			double adjustedLabBrd = Calculate.CmpLabBrd(labBase, globalBrdRateSum, wcType, wcAmountOrRate, fbAmount, fbPercent, glPercent);
			
			// Steps one cent at a time; ends only when the total compares equal to the target
			// within SysMath tolerance.
			while (true)
			{
				// Positive diff means base + markup + burden is above the target price.
				double diff = Calculate.Lab(labBase, labMarkup, adjustedLabBrd) - targetPrice;
				int comp = SysMath.CompareDoubles(diff, 0);
				if (comp == 0)
				{
					// Equal.  Adjustment has been made and we are done.
					return;
				}
				else if (comp > 0)
				{
					// Excess.
					if (labMarkup > 0)
					{
						// Markup absorbs the excess first so the base, and with it the burden,
						// stays at its scaled value.
						labMarkup -= 1.0/100.0;
					}
					else
					{
						// Markup can no longer absorb the excess, so the base drops a cent and
						// burden is recomputed from the new base.
						labBase -= 1.0/100.0;
						adjustedLabBrd = Calculate.CmpLabBrd(labBase, globalBrdRateSum, wcType, wcAmountOrRate, fbAmount, fbPercent, glPercent);
					}
				}
				else
				{
					// Negative
					labMarkup += 1.0/100.0;
				}
			}
		}

		/// <summary>
		/// Adjust Material CMP Unit Price by given factor
		/// </summary>
		public static void FactorMatCmp(double factorRate, ref double cmpUnitPrice)
		{
			// Component unit prices for material keep three decimal places, unlike labor's two.
			cmpUnitPrice = SysMath.Round(cmpUnitPrice * factorRate, 3);
		}

		/// <summary>
		/// Adjust Equipment CMP Unit Price by given factor
		/// </summary>
		public static void FactorEquCmp(double factorRate, ref double cmpUnitPrice)
		{
			// Equipment unit prices keep three decimal places, the same as material.
			cmpUnitPrice = SysMath.Round(cmpUnitPrice * factorRate, 3);
		}

		/// <summary>
		/// Adjust MKT by given factor
		/// </summary>
		public static void FactorMkt(double factorRate, ref double mkt, int numDecPlaces)
		{
			// Precision is set by the caller, so the same routine serves unit prices with
			// different decimal places.
			mkt = SysMath.Round(mkt * factorRate, numDecPlaces);
		}

		/// <summary>
		/// Adjust Item's ActUnitPrice by given factor, then adjust MKT overage or short.
		/// </summary>
		public static void FactorItemActUnitPrice(double factorRate, double itemActUnitPrice, ref double mkt, int numDecPlaces)
		{
			// Calculate the one entered
			double newItemActUnitPrice = SysMath.Round(itemActUnitPrice * factorRate, numDecPlaces);
			
			// Use the entered number to the other
			SetItemActUnitPrice(itemActUnitPrice, newItemActUnitPrice, ref mkt);
		}

		/// <summary>
		/// Adjust LAB Div3 or Div4 distribution percent so as not to exceed 100 total, applies only to LAB Carpentry and LAB Painting.
		/// </summary>
		public static void SetCatDivDistPercentBounds(ref int percent)
		{
			// Only the upper bound is enforced; negative values pass through unchanged.
			if (percent > 100)
				percent = 100;
		}

		/// <summary>
		/// Removes the overage from div1 first and takes any remainder from div2; zero or negative
		/// overage changes nothing.
		/// </summary>
		private static void PullCatDistOveragePercentFromOtherDists(int overagePercent, ref int divDistPercent1, ref int divDistPercent2)
		{
			// Example: overage 15 with div1 10 and div2 30 gives div1 0 and div2 25.
			if (overagePercent > 0)
			{
				// override is leftover percent that would make total go over 100...
				if (overagePercent <= divDistPercent1)
				{
					// ...it would satisfy off div1 dist %
					divDistPercent1 -= overagePercent;
				}
				else
				{
					// ...it just puts div1 dist % at zero...
					overagePercent -= divDistPercent1;
					// Div2 is not floored, so an overage larger than div1 + div2 leaves div2
					// negative.
					divDistPercent1 = 0;

					// ...and the rest comes off div2 dist %.
					divDistPercent2 -= overagePercent;
				}
			}
		}

		/// <summary>
		/// Adjust and retrieve Div3 and Div4 catdiv distribution percents to total to 100% with both LAB and MAT
		/// </summary>
		public static void CatDivDistPercents(
			int labDistPercent, int matDistPercent, int equDistPercent,
			ref int divDistPercent1, ref int divDistPercent2)
		{
			// Positive when LAB + MAT + EQU exceed 100, e.g. 60 + 30 + 20 gives 10.
			int overagePercent = Calculate.CatDivDistOveragePercent(labDistPercent, matDistPercent, equDistPercent);
			// Applied after computing the overage so the div percents shrink only by the amount
			// over 100.
			PullCatDistOveragePercentFromOtherDists(overagePercent, ref divDistPercent1, ref divDistPercent2);
		}

		/// <summary>
		/// Moves the change in unit price into MKT so the item price is adjusted without touching
		/// LAB, MAT or EQU.
		/// </summary>
		public static void SetItemActUnitPrice(double oldItemActUnitPrice, double newItemActUnitPrice, ref double mkt)
		{
			// Example: old 10.00 and new 11.00 add 1.00 to MKT; a lower price makes MKT smaller.
			double diff = newItemActUnitPrice - oldItemActUnitPrice;
			mkt += diff;
		}
	}
}
