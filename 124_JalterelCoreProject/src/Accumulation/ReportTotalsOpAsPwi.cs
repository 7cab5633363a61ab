/*
 * Derives four per-coverage amounts from a ReportTotals given at construction: net claim ACV, the
 * subtotal of recoverable amounts, the RCV amount owed over the policy limit, and the total
 * recoverable amount. Accumulate computes them for every coverage key of that ReportTotals and
 * caches them in breakdowns keyed by coverage ID. The getters read those caches, and Reset empties
 * them so the next Accumulate recomputes from the current figures.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
	public class ReportTotalsOpAsPwi
	{
		private BreakdownByIdDoubleVal			_netClaimACV;
		private BreakdownByIdDoubleVal			_rcvResidualAmtOverLimits;
		private BreakdownByIdDoubleVal			_subtotalRecoverableAmts;
		private BreakdownByIdDoubleVal			_totalRecoverableAmt;
		private readonly ReportTotals			_rt;
		private bool							_hasAccumulated;

		public ReportTotalsOpAsPwi(ReportTotals rt)
		{
			_rt = rt;
			Reset();
		}

		public void Reset()
		{
			_netClaimACV				= new BreakdownByIdDoubleVal();
			_rcvResidualAmtOverLimits	= new BreakdownByIdDoubleVal();
			_subtotalRecoverableAmts	= new BreakdownByIdDoubleVal();
			_totalRecoverableAmt		= new BreakdownByIdDoubleVal();
			_hasAccumulated				= false;
		}

		public void Accumulate()
		{
			// Without a Reset in between, later calls keep the cached values even if the
			// ReportTotals figures have changed.
			if (_hasAccumulated)
				return;

			int count = _rt.Coverages.Count;
			for (int i = 0; i < count; i++)
			{
				int covID = _rt.Coverages.Keys[i];
				// Both addon amounts are rounded to cents together. The sum is subtracted from the
				// ACV over-limit amount and from the factored total, and added into the
				// recoverable subtotal.
				double addonsAmt =  SysMath.Round(_rt.GetAddons1WithDeprecAmountByCov(covID) + 
														_rt.GetAddons2WithDeprecAmountByCov(covID), 2);

				// Example: an ACV over-limit of 150 and addons of 100 give 50; an over-limit of 80
				// gives 0 rather than -20.
				double amtOverLimitsAdj = SysMath.AtLeastZero(SysMath.Round(_rt.GetAmountOverLimitsACVAdjByCov(covID) - addonsAmt, 2));

				// Factored total - addons - RCV replacement service + owed by insured
				// - Coinsurance - Deductible - Amount over limit - Salvage retention - Advance Payment
				double covNetClaimACV = SysMath.Round(_rt.GetFactoredTotalByCov(covID) -
									      addonsAmt			 -	_rt.GetRCVReplServByCov(covID) +
										 _rt.GetRCVReplServOwedByInsuredByCov(covID) -
										 _rt.GetCoinsuranceACVAdjustedByCov(covID) -
										 _rt.GetDeductACVAdjustedByCov(covID) -
										 amtOverLimitsAdj -
										 _rt.GetSalvRetACVAdjustedByCov(covID) -
										 _rt.GetAdvancePaymentsAcvAdjustedByCov(covID), 2);

				// E.g. factored total 1000, addons 100, deductible 200 and over-limit 50, with the
				// other terms 0, give 650.
				_netClaimACV.Set(covID, covNetClaimACV);

				// Subtotal of recoverable amounts
				double subTotalRecoverAmts = SysMath.Round(_rt.GetRecoverableDeprecWithAddonsByCov(covID) + addonsAmt, 2);
				_subtotalRecoverableAmts.Set(covID, subTotalRecoverAmts);

				// RCV over limits Amount Owed
				LimitInfo limitInfo;
				double rcvResidualAmtOverLimits = 0;
				if (_rt.ProjAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(covID, out limitInfo) && limitInfo != null)
				{
					double limitAmt = limitInfo.LimitAmount;
					// Continuing the example, a net claim ACV of 650 plus a subtotal of 180
					// against a limit of 700 leaves 130 owed over the limit; with no limit info
					// the value stays 0 and nothing is stored for this coverage.
					rcvResidualAmtOverLimits = SysMath.AtLeastZero(SysMath.Round(covNetClaimACV + subTotalRecoverAmts - limitAmt, 2));
					_rcvResidualAmtOverLimits.Set(covID, rcvResidualAmtOverLimits);
				}
												// Subtotal - Coinsurance adjusted		- Deductable			- RCV over Limit amount				- SR - Advance Payment
				double totalRecov = SysMath.Round(subTotalRecoverAmts		  - SysMath.Round(_rt.GetCoinsuranceRCAdjustedByCov(covID), 2) - SysMath.Round(_rt.GetDeductResidualByCov(covID), 2) - rcvResidualAmtOverLimits - SysMath.Round(_rt.GetSRResidualByCov(covID), 2) - SysMath.Round(_rt.GetAdvancePaymentsResidualAdjustedByCov(covID), 2), 2);
				// With a subtotal of 180, 130 over the limit and the other terms 0, the total
				// recoverable is 50; each subtracted term is rounded before the final rounding.
				_totalRecoverableAmt.Set(covID, totalRecov);
			}

			_hasAccumulated = true;
		}

		public double GetNetClaimACVByCov(int covID)			{ return _netClaimACV.GetAmountByID(covID); }
		public double GetRCVResidualAmtOverLimits(int covID)	{ return _rcvResidualAmtOverLimits.GetAmountByID(covID); }
		public double GetSubtotalOfRecoverableAmounts(int covID){ return _subtotalRecoverableAmts.GetAmountByID(covID); }
		public double GetTotalRecoverableAmount(int covID)		{ return _totalRecoverableAmt.GetAmountByID(covID); }
	}
}
