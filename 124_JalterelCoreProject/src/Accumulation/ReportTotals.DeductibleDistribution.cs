/*
 * Spreads a shared deductible over the coverages that share it, then derives per-coverage adjusted
 * deductible, salvage/retention and direct-replacement-owed amounts. DistributeFullDeductible gets
 * coverages ordered by GetDedDistRankings, which builds each coverage's overage less its
 * coinsurance penalty and sorts them. It then fills coverages in successive passes, each capped by
 * a different per-coverage amount such as GetTotalSoFar, and stops as soon as nothing remains. The
 * three Calculate methods loop over _covs and keep their results in per-coverage fields.
 * CalculateAdjustedSalvRetention reads values stored by CalculateAdjustedDeductibles, and
 * CalculateDirectReplacementOwedByInsured reads values stored by both, so each relies on being
 * called after the ones it reads from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// Calculate report totals
	/// </summary>
	public partial class ReportTotals
	{
		#region Deductible Methods

		/// <summary>
		/// Distribute full deductible
		/// </summary>
		/// <param name="sharedDeductInfo">Deductible Information</param>
		/// <param name="commercialPenaltyAfterDeduct">Commercial Penalty Applies after Deductible</param>
		private void DistributeFullDeductible(SharedDeductibleInfo sharedDeductInfo, bool commercialPenaltyAfterDeduct)
		{
			// With no shared deductible info, nothing is written to _deduct.
			if (sharedDeductInfo==null)
			{
				return;
			}
			// The whole deductible is first recorded on FirstCoverageID. If that coverage is among
			// the rankings, the first pass's Set replaces this value; otherwise it keeps the full
			// amount.
			_deduct.Set(sharedDeductInfo.FirstCoverageID, sharedDeductInfo.SharedDeductible);
			// Running remainder; each pass subtracts what it assigns and returns once it reaches
			// zero.
			var toDistribute = sharedDeductInfo.SharedDeductible;
			var defect53606 = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect53606);
			// The same flag decides whether RC overage is computed, so RCOverage stays zero when
			// it is off.
			var rankings = GetDedDistRankings(sharedDeductInfo, commercialPenaltyAfterDeduct, defect53606);

			//Distribute deductible amount over the limits/excess overage
			foreach (var rankInfo in rankings)
			{
				if (rankInfo == null) continue;
				// Each coverage takes min(overage, remainder). Example: deductible 1000, overages
				// 600 then 300 gives 600 and 300, leaving 100. This pass has no early return, so
				// coverages after the remainder runs out are Set to 0, clearing any earlier value.
				var amount = SysMath.CompareDoubles(rankInfo.Overage, toDistribute) > 0 ? toDistribute : rankInfo.Overage;
				_deduct.Set(rankInfo.CoverageID, amount);
				toDistribute -= amount;
			}
			if (SysMath.CompareDoubles(toDistribute, 0) <= 0) { return; }

			//Distribute deductible amount over the RC overage that exceeds the ACV overage
			if (defect53606)
			{
				foreach (var rankInfo in rankings)
				{
					if (rankInfo == null || rankInfo.IsApplyToACV) continue;
					// Only the RC overage beyond the ACV overage already taken is used. Example:
					// RCOverage 800, Overage 600 gives room 200. Coverages applying to ACV are
					// skipped.
					var rcOverage = SysMath.AtLeastZero(rankInfo.RCOverage - rankInfo.Overage);
					var amount = SysMath.CompareDoubles(rcOverage, toDistribute) > 0 ? toDistribute : rcOverage;
					_deduct.Add(rankInfo.CoverageID, amount);
					toDistribute -= amount;
					if (SysMath.CompareDoubles(toDistribute, 0) <= 0) { return; }
				}
			}

			// This flag is passed as subtractSalvage to GetTotalSoFar in the later passes.
			var defect27587 = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_5ResetReprice);

			//RCValid.52728
			//Distribute deductible amount up to the payment tracker deductibles
			if (!_projAmts.EstData.Estimate.Adm.CoverageLossInfo.CollapseOldTOLOnPrint
				&& _projAmts.EstData.Estimate.PaymentTracker.LastGenerated.HasValue
				&& _projAmts.EstData.Estimate.PaymentTracker.ACVPaymentMade())
			{
				// This pass runs only when old type-of-loss entries are not collapsed, the payment
				// tracker has been generated and an ACV payment was made.
				foreach (var rankInfo in rankings)
				{
					if (rankInfo == null) continue;
					var covID = rankInfo.CoverageID;
					var totalSoFar = GetTotalSoFar(rankInfo, covID, defect27587, true);
					var amountDeductible = _deduct.GetAmountByID(covID);
					var payTracker = _ptDeds.GetAmountByID(covID);
					// Room is the smaller of the remaining total and the payment tracker
					// deductible, minus what is already assigned, floored at zero. Example:
					// totalSoFar 500, tracker 300, assigned 100 gives 200.
					var diff = Math.Max(Math.Min(totalSoFar, payTracker) - amountDeductible, 0);
					var amount = SysMath.CompareDoubles(diff, toDistribute) > 0 ? toDistribute : diff;
					_deduct.Add(covID, amount);
					toDistribute -= amount;
					if (SysMath.CompareDoubles(toDistribute, 0) <= 0) { return; }
				}
			}

			//Distribute deductible amount over the totals less direct replacement
			foreach (var rankInfo in rankings)
			{
				if (rankInfo == null) continue;
				var covID = rankInfo.CoverageID;
				var totalSoFar = GetTotalSoFar(rankInfo, covID, defect27587, true);
				// The cap here is the remaining total with direct replacement subtracted.
				var amount = SysMath.CompareDoubles(totalSoFar, toDistribute) > 0 ? toDistribute : totalSoFar;
				_deduct.Add(covID, amount);
				toDistribute -= amount;
				if (SysMath.CompareDoubles(toDistribute, 0) <= 0) { return; }
			}

			//Distribute deductible amount over coverages with direct replacement
			if (_useNew28Calc)
			{
				foreach (var rankInfo in rankings)
				{
					if (rankInfo == null) continue;
					var covID = rankInfo.CoverageID;
					// Only coverages with a positive direct replacement amount take part, and
					// their cap keeps direct replacement in the total.
					if (SysMath.IsZeroOrNegative(_rcvReplServ.GetAmountByID(covID))) continue;
					var totalSoFar = GetTotalSoFar(rankInfo, covID, defect27587, false);
					var amount = SysMath.CompareDoubles(totalSoFar, toDistribute) > 0 ? toDistribute : totalSoFar;
					_deduct.Add(covID, amount);
					toDistribute -= amount;
					if (SysMath.CompareDoubles(toDistribute, 0) <= 0) { return; }
				}
			}

			//Distribute deductible amount based on recoverable depreciation
			foreach (var rankInfo in rankings)
			{
				if (rankInfo == null) continue;
				var covID = rankInfo.CoverageID;
				var recDepRCPWI = _recoverableDeprecWithAddons.GetAmountByID(covID);
				// Coverages applying to ACV, or with no positive recoverable depreciation, get
				// nothing here, but the remainder check below still runs.
				if (!rankInfo.IsApplyToACV && SysMath.CompareDoubles(recDepRCPWI, 0) > 0)
				{
					var amount = SysMath.CompareDoubles(recDepRCPWI, toDistribute) > 0 ? toDistribute : recDepRCPWI;
					_deduct.Add(covID, amount);
					toDistribute -= amount;
				}
				if (SysMath.CompareDoubles(toDistribute, 0) <= 0) { return; }
			}

			//Give the rest to the first coverage with an item total
			foreach (var rankInfo in rankings)
			{
				if (rankInfo == null) continue;
				var covID = rankInfo.CoverageID;
				// Whatever is left goes entirely to the highest-ranked coverage with a positive
				// item total, with no cap.
				if (SysMath.CompareDoubles(_itemTotal.GetAmountByID(covID), 0) <= 0) continue;
				_deduct.Add(covID, toDistribute);
				return;
			}

			//nothing had any total so far, give the rest to the highest ranking
			var firstRankInfo = rankings.FirstOrDefault();
			if (firstRankInfo != null)
			{
				_deduct.Add(firstRankInfo.CoverageID, toDistribute);
			}
		}
		#endregion //Deductible Methods

		#region Support Methods
		/// <summary>
		/// Gets the total so far.
		/// </summary>
		/// <param name="rankInfo">The rank information.</param>
		/// <param name="covID">The cov identifier.</param>
		/// <param name="subtractSalvage">if set to <c>true</c> [subtract salvage].</param>
		/// <param name="subtractDirectRepl">if set to <c>true</c> [subtract direct repl].</param>
		/// <returns></returns>
		private double GetTotalSoFar(DedRankingInfo rankInfo, int covID, bool subtractSalvage,bool subtractDirectRepl)
		{
			// The base amount depends on _isSF.
			var totalSoFar = _isSF ? _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covID) : _factoredTotal.GetAmountByID(covID);
			// The overage already absorbed in the first pass and any advance payments are taken
			// out of the base.
			totalSoFar = totalSoFar - rankInfo.Overage - _advancePmts.GetAmountByID(covID);
			if (subtractSalvage)
			{
				totalSoFar -= _salvageInsured.GetAmountByID(covID);
			}

			if (subtractDirectRepl)
			{
				totalSoFar -= _rcvReplServ.GetAmountByID(covID);
			}
			// Rounded to cents and floored at zero. Example: 1000 − 600 overage − 50 advance − 100
			// salvage gives 250.
			return SysMath.AtLeastZero(SysMath.Round(totalSoFar, 2));
		}

		/// <summary>
		/// Builds one ranking per coverage ID enumerated from sharedDeductInfo, except skipped
		/// upgrade coverages.
		/// </summary>
		private List<DedRankingInfo> GetDedDistRankings(
			SharedDeductibleInfo sharedDeductInfo, bool commercialPenaltyAfterDeduct, bool includeRCOverage)
		{

			var rankings = new List<DedRankingInfo>();
			// The coinsurance penalty for every coverage is computed against the original total
			// deductible, not against a remainder.
			var origTotalDed = sharedDeductInfo.SharedDeductible;

			#region calculate rankings breakdowns

			var defect27_4 = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice);

            foreach (int covID in sharedDeductInfo)
            {
                var ovAmt = 0.0;
                var ovrageAmtRC = 0.0;
                var coinsMinAmt = 0.0;
                var coinsMinAmtRc = 0.0;
                LimitInfo li;

                // Without limit info, both overages stay zero.
                if (_projAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(covID, out li) && li != null)
                {
                    ovAmt = li.GetACVOverageAmount(true, true);
                    if (includeRCOverage)
                    {
                        ovrageAmtRC = li.GetRCOverageAmount(true, true);
                    }
                }

                var covsDoc = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages;
                var covDoc = covsDoc.GetByID(covID);
                var isApplyToACV = false;
                if (covDoc != null)
                {
                    // When this flag is off, additional upgrade coverages get no ranking, so no
                    // pass ever assigns them any deductible.
                    if (!defect27_4 && covDoc.IsAdditionalUpgradeCoverage())
                    {
                        //Skip additional upgrade coverages for shared deductible
                        continue;
                    }

                    double amountFactored2 = _isSF ? _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covID) : _acvWithPFAndAddonsNoPwi.GetAmountByID(covID);
                    var policyLimitAmt = _projAmts.EstData.Estimate.GetPolicyLimitAmount(covDoc);
                    // The penalty is later subtracted from the overage. Example: overage 500,
                    // penalty 200 gives a ranking overage of 300.
                    coinsMinAmt = (SysMath.Round(
                            Calculate.CoinsPenalty(amountFactored2, commercialPenaltyAfterDeduct, origTotalDed, covDoc.CoInsurancePercent, policyLimitAmt, covDoc.LossRecapData.GetRounded_ValACV()), 2));

                    if (includeRCOverage)
                    {
                        coinsMinAmtRc = (SysMath.Round(
                                Calculate.CoinsPenalty(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID), commercialPenaltyAfterDeduct, origTotalDed, covDoc.CoInsurancePercent, policyLimitAmt, covDoc.LossRecapData.GetRounded_ValRCV()), 2));

                        //RCValId.19585
                        // in the RC calc, ACV less actual RC cannot be negative. Go back to ACV amount if ACV less actual RC is zero or negative
                        if (defect27_4 && !SysMath.IsZeroOrNegative(ovrageAmtRC))
                        {
                            // When the flag is on and the RC overage is positive, the RC overage
                            // is capped at the factored ACV amount.
                            ovrageAmtRC = SysMath.CompareDoubles(amountFactored2, ovrageAmtRC) > 0 ? ovrageAmtRC : amountFactored2;
                        }
                    }
                    isApplyToACV = covsDoc.GetApplyTo(covDoc) == CovApplyTo.ACV;
                }

                // If the coverage document is missing, the penalties stay zero and the coverage
                // counts as not applying to ACV.
                var dedDistRankInfo = new DedRankingInfo(covID, SysMath.AtLeastZero(ovAmt - coinsMinAmt), isApplyToACV, SysMath.AtLeastZero(ovrageAmtRC - coinsMinAmtRc));
				rankings.Add(dedDistRankInfo);
			}
			#endregion

			#region sort rankings
			// The order comes entirely from HighestToLowestComparer, and every distribution pass
			// walks the coverages in this order.
			rankings = rankings.OrderBy(thing => thing, DedRankingInfo.HighestToLowestComparer.Singleton).ToList();
			return rankings;
			#endregion
		}
        #endregion //Support Methods

        #region calculations for taxes, overage and extended coverage etc... (moved from old code)

        /// <summary>
        /// adjusted relies on member BreakdownByItem s will be populated if SFHAndNotSF
        /// </summary>
        private void CalculateAdjustedDeductibles()
        {
            for (int i = 0, count = _covs.Count; i < count; i++)
            {
                var covId = _covs.Keys[i];

                var deductAdjustedAmt = _rtManualAdj.GetDeductAdjusted(covId);
                var amountFactored = _factoredTotal.GetAmountByID(covId);
                // This is the ACV room for the deductible. Direct replacement is subtracted only
                // when the new calculation is off.
                var totalSoFar = _useNew28Calc ? SysMath.AtLeastZero(amountFactored - _coinsACVAdj.GetAmountByID(covId)) : SysMath.AtLeastZero(amountFactored - _rcvReplServ.GetAmountByID(covId) - _coinsACVAdj.GetAmountByID(covId));
                double residual;
                // The residual from this ACV call is overwritten by the RC call below before it is
                // stored.
                var deductAdjACV = GetAdjustedAmount(deductAdjustedAmt, totalSoFar, out residual);
                _deductAdjACV.Set(covId, deductAdjACV);

                totalSoFar = _useNew28Calc ? SysMath.AtLeastZero(amountFactored) : SysMath.AtLeastZero(amountFactored - _rcvReplServ.GetAmountByID(covId));
                var deductAdjRC = GetAdjustedAmount(deductAdjustedAmt, totalSoFar, out residual);
                _deductAdjRC.Set(covId, deductAdjRC);

                // The stored full residual is the part of the deductible that did not fit the RC
                // room.
                _deductFullResidual.Set(covId, residual);

                var deprecAmt = SysMath.AtLeastZero(SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(covId) - _coinsRCAdj.GetAmountByID(covId), 2));
                // The stored residual is capped at recoverable depreciation less the RC
                // coinsurance adjustment.
                var residualRCPWI = SysMath.CompareDoubles(residual, deprecAmt) > 0 ? deprecAmt : residual;
                _deductResidual.Set(covId, residualRCPWI);

                //ACV
                var residualACVPWI = SysMath.AtLeastZero(SysMath.Round(deductAdjustedAmt - _deductAdjACV.GetAmountByID(covId), 2));
                // This is the part of the deductible the ACV room could not absorb.
                _deductResidualACVPWI.Set(covId, residualACVPWI);
                var amount = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covId) - _coinsACVAdjPWI.GetAmountByID(covId), 2));
                // The ACV PWI residual is capped at the PWI amount less its coinsurance
                // adjustment.
                _deductResidualACVPWIAdj.Set(covId, SysMath.CompareDoubles(residualACVPWI, amount) > 0 ? amount : residualACVPWI);

                //RC values
                var residualRCPWI2 = SysMath.AtLeastZero(SysMath.Round(residual - residualRCPWI, 2));
                // This is the residual left after the recoverable-depreciation portion is taken.
                _deductResidualRCPWI.Set(covId, residualRCPWI2);
                var defaultResVals = SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(covId) - _coinsRCAdjPWI.GetAmountByID(covId), 2));
                // This value is capped the same way as the ACV PWI residual, using the RC
                // coinsurance adjustment.
                _deductResidualRCPWIAdj.Set(covId, (SysMath.CompareDoubles(residualRCPWI2, defaultResVals) > 0 ? defaultResVals : residualRCPWI2));
            }
        }

        /// <summary>
        /// Returns min(fullAmt, totalSoFar) and puts the excess in residual. Example: full 1000,
        /// room 700 returns 700 with residual 300; room 1200 returns 1000 with residual 0. Equal
        /// values take the second branch, giving the full amount and a residual of 0.
        /// </summary>
        public static double GetAdjustedAmount(double fullAmt, double totalSoFar, out double residual)
        {
            if (SysMath.CompareDoubles(totalSoFar, fullAmt) < 0)
            {
                residual = fullAmt - totalSoFar;
                return totalSoFar;
            }
            residual = 0.0;
            return fullAmt;
        }

        private void CalculateAdjustedSalvRetention()
        {
            for (int i = 0, count = _covs.Count; i < count; i++)
            {
                var covId = _covs.Keys[i];

                // Direct replacement is excluded from the room only under the old calculation,
                // matching CalculateAdjustedDeductibles.
                var totalSoFar = _useNew28Calc ? 
                    _factoredTotal.GetAmountByID(covId) : 
                    _factoredTotal.GetAmountByID(covId) - _rcvReplServ.GetAmountByID(covId);

                //Adjusted Salv/Reten totals
                var amount = SysMath.Round(
						totalSoFar
                        - _coinsACVAdj.GetAmountByID(covId) 
                        - _deductAdjACV.GetAmountByID(covId) 
                        - _amtOverLimitsACVAdj.GetAmountByID(covId), 2);
                var salvage = _salvageInsured.GetAmountByID(covId);
                // Salvage is capped at the room left after coinsurance, deductible and limits,
                // floored at zero. Example: room 150, salvage 200 gives 150.
                _srAdjACV.Set(covId, SysMath.CompareDoubles(amount, salvage) < 0 ? SysMath.AtLeastZero(amount) : salvage);
                // The RC room does not subtract the coinsurance adjustment.
                amount = SysMath.Round(
						totalSoFar
                        - _deductAdjRC.GetAmountByID(covId) 
                        - _amtOverLimitsRCAdj.GetAmountByID(covId), 2);
                // The RC salvage amount is capped in the same way as the ACV one.
                _srAdjRC.Set(covId, SysMath.CompareDoubles(amount, salvage) < 0 ? SysMath.AtLeastZero(amount) : salvage);

                //full recoverable depreciation
                var resAmt = SysMath.Round(salvage - _srAdjRC.GetAmountByID(covId), 2);
                // This is the salvage not absorbed in the RC room.
                _srFullResidual.Set(covId, resAmt);

                var deprecAmt = SysMath.Round(
						_rtManualAdj.GetRecDeprecWithAddons(covId) 
                        - _coinsRCAdj.GetAmountByID(covId) 
                        - _deductResidual.GetAmountByID(covId) 
                        - _amtOverLimitsResAdj.GetAmountByID(covId), 2);
                // The full residual is capped at the depreciation still left, with no zero floor
                // here.
                var resAmtRCPWI = SysMath.CompareDoubles(resAmt, deprecAmt) > 0 ? deprecAmt : resAmt;
                _srResidual.Set(covId, resAmtRCPWI);

                //ACV with PWI
                var srResidualACVPWI = SysMath.AtLeastZero(SysMath.Round(salvage - _srAdjACV.GetAmountByID(covId), 2));
                // This is the salvage not absorbed in the ACV room.
                _srResidualACVPWI.Set(covId, srResidualACVPWI);
                deprecAmt = SysMath.AtLeastZero(SysMath.Round(
						_rcvWithAddonsPWI.GetAmountByID(covId) 
                        - _coinsACVAdjPWI.GetAmountByID(covId) 
                        - _deductResidualACVPWIAdj.GetAmountByID(covId) 
                        - _amtOverLimitsResACVPWIAdj.GetAmountByID(covId), 2));
                // It is capped by the PWI amount left after coinsurance, deductible residual and
                // limit residual.
                _srResidualACVPWIAdj.Set(covId, SysMath.CompareDoubles(srResidualACVPWI, deprecAmt) > 0 ? deprecAmt : srResidualACVPWI);

                //RC with PWI
                var resAmtRC = SysMath.AtLeastZero(SysMath.Round(resAmt - resAmtRCPWI, 2));
                // This is the part of the full residual beyond the recoverable-depreciation
                // portion.
                _srResidualRCPWI.Set(covId, resAmtRC);
                deprecAmt = SysMath.AtLeastZero(SysMath.Round(
						_rcvWithAddonsPWI.GetAmountByID(covId) 
                        - _coinsRCAdjPWI.GetAmountByID(covId) 
                        - _deductResidualRCPWIAdj.GetAmountByID(covId) 
                        - _amtOverLimitsResRCPWIAdj.GetAmountByID(covId), 2));
                // It is capped like the ACV PWI residual, using the RC-side adjustments.
                _srResidualRCPWIAdj.Set(covId, SysMath.CompareDoubles(resAmtRC, deprecAmt) > 0 ? deprecAmt : resAmtRC);
            }
        }

        /// <summary>
        /// ACV adjusted RC relies on member BreakdownByIDDoubleVals for AcvSalvage to be pre populated
        /// </summary>
        private void CalculateDirectReplacementOwedByInsured()
        {
            for (int i = 0, count = _covs.Count; i < count; i++)
            {
                var covId = _covs.Keys[i];

                var amountFactored = _factoredTotal.GetAmountByID(covId);
                // This is the ACV room left after coinsurance, adjusted deductible, limits and
                // salvage, floored at zero and rounded.
                var acvSalv = SysMath.Round(SysMath.AtLeastZero(amountFactored - _coinsACVAdj.GetAmountByID(covId) - _deductAdjACV.GetAmountByID(covId) - _amtOverLimitsACVAdj.GetAmountByID(covId) - _srAdjACV.GetAmountByID(covId)), 2);
                double residual;
                // The return value is ignored. Only the residual is used: direct replacement
                // beyond the ACV room, which is owed by the insured. Example: replacement 400,
                // room 250 gives 150.
                GetAdjustedAmount(_rcvReplServ.GetAmountByID(covId), acvSalv, out residual);
                _rcvReplServOwedByInsured.Set(covId, SysMath.Round(residual, 2));
            }
        }
        #endregion //calculations for taxes, overage and extended coverage etc...
	}
}
