/*
 * Sums eight per-coverage report amounts (RCV, recoverable and non-recoverable depreciation, ACV,
 * adjusted deductible, full and adjusted over-limit amounts, net claim) per coverage base type.
 * Accumulate first groups coverage IDs by base type, skipping coverages the print filters exclude
 * unless all coverages are wanted. It then adds each coverage's amounts from the ReportTotals into
 * breakdowns keyed by the base type's integer value. Callers walk the groups with the first/next
 * pairs and read totals with the getters, so Accumulate must run before any reads.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class ReportTotalsByCovBaseType
	{
		/// <summary>
		/// Each of the eight breakdowns is keyed by the integer value of a CovBaseType and holds
		/// the sum of one per-coverage amount over every coverage grouped under that base type.
		/// </summary>
		private BreakdownByIdDoubleVal												_rcv;
		private BreakdownByIdDoubleVal												_recDepr;
		private BreakdownByIdDoubleVal												_nonRecDepr;
		private BreakdownByIdDoubleVal												_acv;
		private BreakdownByIdDoubleVal												_deductAdj;
		private BreakdownByIdDoubleVal												_overLimit;
		private BreakdownByIdDoubleVal												_overLimitAdj;
		private BreakdownByIdDoubleVal												_netClaim;
		/// <summary>
		/// Maps each base type to the IDs of its included coverages, in the order
		/// PopulateCovsByBaseType met them; it is rebuilt on every Accumulate and read by the
		/// iteration methods.
		/// </summary>
		private SysSortedList<CovBaseType, CoverageIDList>		_covsByBaseType;
		/// <summary>
		/// Set after the first Accumulate so that a later call starts from fresh breakdowns instead
		/// of adding onto the previous totals.
		/// </summary>
		private bool																			_alreadyAccumulated;

		public ReportTotalsByCovBaseType() { Empty(); }

		public void Accumulate(ProjAmounts projAmts)
		{
			if (_alreadyAccumulated)
				Empty();

			// The grouping must exist before the loop, since amounts are added only for the IDs it
			// lists; e.g. IDs 5 and 9 of type X and 7 of type Y give X→[5,9] and Y→[7], so the RCV
			// under (int)X is RCV(5)+RCV(9).
			PopulateCovsByBaseType(projAmts);
			ReportTotals rt = projAmts.ReportTots;
			foreach (KeyValuePair<CovBaseType, CoverageIDList> kvPair in _covsByBaseType)
			{
				int covBaseType = (int)kvPair.Key;
				CoverageIDList coverageIDs = kvPair.Value;
				if (coverageIDs == null)
					continue;

				foreach (int covID in coverageIDs)
				{
					_rcv.Add(covBaseType, rt.GetRCVWithPFAndAddonsNoPwiByCov(covID));
					_recDepr.Add(covBaseType, rt.GetRecoverableDeprecWithAddonsByCov(covID));
					_nonRecDepr.Add(covBaseType, rt.GetNonRecoverableDeprecWithAddonsByCov(covID));
					_acv.Add(covBaseType, rt.GetACVWithPFAndAddonsNoPwiByCov(covID));
					_deductAdj.Add(covBaseType, rt.GetDeductACVAdjustedByCov(covID));
					_overLimit.Add(covBaseType, rt.GetAmountOverLimitsFullByCov(covID));
					_overLimitAdj.Add(covBaseType, rt.GetAmountOverLimitsAdjByCov(covID));
					_netClaim.Add(covBaseType, rt.GetNetClaimByCov(covID));
				}
			}

			_alreadyAccumulated = true;
		}

		/// <summary>
		/// GetFirstCovBaseType and GetNextCovBaseType step through the base types by index in key
		/// order; the caller passes the current value back in, and an unknown or last value yields
		/// false with 0.
		/// </summary>
		public bool GetFirstCovBaseType(out CovBaseType covBaseType)
		{
			if (_covsByBaseType.Count > 0)
			{
				covBaseType = _covsByBaseType.Keys[0];
				return true;
			}

			covBaseType = 0;
			return false;
		}

		public bool GetNextCovBaseType(ref CovBaseType covBaseType)
		{
			int idx = _covsByBaseType.IndexOfKey(covBaseType);
			if (idx > -1 && (idx + 1) < _covsByBaseType.Count)
			{
				covBaseType = _covsByBaseType.Keys[idx + 1];
				return true;
			}

			covBaseType = 0;
			return false;
		}

		/// <summary>
		/// The same first/next pattern over one base type's coverage IDs: IndexOf locates the
		/// current ID, and false with -1 marks the end or an unknown base type.
		/// </summary>
		public bool GetFirstCoverageID(CovBaseType covBaseType, out int covID)
		{
			CoverageIDList covIDs;
			if (_covsByBaseType.TryGetValue(covBaseType, out covIDs) && covIDs != null &&
				covIDs.Count > 0)
			{
				covID = covIDs[0];
				return true;
			}

			covID = -1;
			return false;
		}

		public bool GetNextCoverageID(CovBaseType covBaseType, ref int covID)
		{
			CoverageIDList covIDs;
			if (_covsByBaseType.TryGetValue(covBaseType, out covIDs) && covIDs != null)
			{
				int idx = covIDs.IndexOf(covID);
				if (idx > -1 && (idx + 1) < covIDs.Count)
				{
					covID = covIDs[idx + 1];
					return true;
				}
			}

			covID = -1;
			return false;
		}

		/// <summary>
		/// All eight getters share one rule: a null base type is looked up under ID -1 through
		/// GetCovBaseTypeID.
		/// </summary>
		public double GetRCV(CovBaseType? covBaseType)
		{
			return _rcv.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		public double GetRecoverableDepr(CovBaseType? covBaseType)
		{
			return _recDepr.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		public double GetNonRecoverableDepr(CovBaseType? covBaseType)
		{
			return _nonRecDepr.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		public double GetACV(CovBaseType? covBaseType)
		{
			return _acv.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		public double GetDeductibleAdjusted(CovBaseType? covBaseType)
		{
			return _deductAdj.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		public double GetOverage(CovBaseType? covBaseType)
		{
			return _overLimit.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		public double GetOverageAdjusted(CovBaseType? covBaseType)
		{
			return _overLimitAdj.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		public double GetNetClaim(CovBaseType? covBaseType)
		{
			return _netClaim.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		private void PopulateCovsByBaseType(ProjAmounts projAmts)
		{
			// Coverage documents come from the estimate and the print filters from the settings of
			// the same ProjAmounts.
			ICoveragesDoc covsDoc = projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages;
			ICoveragePrintFilters filters = projAmts.Settings.Coverages;
			bool allCoverages = projAmts.Settings.AllCoverages;
			foreach (ICoverageDoc coverageDoc in covsDoc.Items)
			{
				// When AllCoverages is false, only coverages matched by a print filter are
				// grouped, so the others add nothing to any total.
				if (!allCoverages)
				{
					// Check if it is filtered out because of one print filter or the other
					AdditionalCovType addCovType = (coverageDoc.IsAdditionalCoverage()) ? coverageDoc.AdditionalCoverageType : AdditionalCovType.None;
					ICoveragePrintFilter cpFilter;
					if (!filters.Find(coverageDoc, addCovType, out cpFilter))
						continue;	// It's not in the filters; skip it
				}

				CoverageIDList covIDs;
				CovBaseType covBaseType = coverageDoc.Type;
				int covID = coverageDoc.ID;
				if (_covsByBaseType.TryGetValue(covBaseType, out covIDs) && covIDs != null)
				{
					// CovBaseType is already in dictionary; add another coverage
					covIDs.Add(covID);
				}
				else
				{	// New CovBaseType; add a covID
					_covsByBaseType.Add(covBaseType, new CoverageIDList() { covID });
				}
			}
		}
	
		/// <summary>
		/// Called from the constructor and before re-accumulating; it leaves _alreadyAccumulated as
		/// it is, and Accumulate sets it again at its end.
		/// </summary>
		private void Empty()
		{
			_rcv			= new BreakdownByIdDoubleVal();
			_recDepr		= new BreakdownByIdDoubleVal();
			_nonRecDepr	= new BreakdownByIdDoubleVal();
			_acv			= new BreakdownByIdDoubleVal();
			_deductAdj	= new BreakdownByIdDoubleVal();
			_overLimit	= new BreakdownByIdDoubleVal();
			_overLimitAdj	= new BreakdownByIdDoubleVal();
			_netClaim	= new BreakdownByIdDoubleVal();
			_covsByBaseType = new SysSortedList<CovBaseType, CoverageIDList>();
		}

		private static int GetCovBaseTypeID(CovBaseType? covBaseType)
		{
			if (covBaseType != null)
				return (int)covBaseType;

			return -1;
		}
	}
}
