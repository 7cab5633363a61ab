using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Busi.ProjAccum
{
	/// <summary>
	/// When adjustments are made to report totals, all of the figures in this class may change.
	/// However, if one of the other report total values is adjusted to <b>net to zero</b> (meaning
	/// that the calculated value is replaced by adding a figure that results in a zero result on the
	/// report), the figures for that other value may change, though the figures in this class should
	/// remain constant.  This is vitally important, because these values represent a reduction in the
	/// amount due on the claim by the insurance company attributable to fees and other charges.
	/// </summary>
	public class ReportTotalsInstance
	{
		internal double _addons1;
		internal double _addons2;
		internal double _itemTotal;
		internal double _itemTotalNoPwi;

		/// <summary></summary>
		public double Addons1
		{
			get
			{
				return _addons1;
			}
		}

		/// <summary></summary>
		public double Addons2
		{
			get
			{
				return _addons2;
			}
		}

		/// <summary></summary>
		public double ItemTotal
		{
			get
			{
				return _itemTotal;
			}
		}

		/// <summary></summary>
		public double ItemTotalNoPwi
		{
			get
			{
				return _itemTotalNoPwi;
			}
		}

		/// <summary></summary>
		public double GetItemTotalWithAddons()
		{
			return Monetary.Calculate.TotalWithAddons(_itemTotal, _addons1, _addons2);
		}
	}

	/// <summary>
	/// totals for each category on 418 reports
	/// </summary>
	public class CategoryReportTotals
	{
		/// <summary></summary>
		public ReportTotalsInstance this[string cat]
		{
			get
			{
				ReportTotalsInstance rv;
				if (_categories.TryGetValue(cat, out rv))
				{
					return rv;
				}
				// An unknown category returns a fresh all-zero instance that is not stored, so
				// changes made to it are lost.
				return new ReportTotalsInstance();
			}
			set
			{
				// Add rather than assignment, so setting a category that already exists fails
				// instead of replacing it.
				_categories.Add(cat, value);
			}
		}

		internal void AdjustToCatTotals(
			[NotNull] ReportTotalsInstance totals
			)
		{
			// The arrays follow the sorted order of _categories. A null category keeps zeros in
			// its slots and is skipped again when the results are written back.
			int count = _categories.Count;
			double[] a1 = new double[count];
			double[] a2 = new double[count];
			double[] it = new double[count];
			double[] itNopwi = new double[count];
			for (int i = 0; i < count; i++)
			{
				ReportTotalsInstance cat = _categories.Values[i];
				if (cat != null)
				{
					a1[i] = cat._addons1;
					a2[i] = cat._addons2;
					it[i] = cat._itemTotal;
					itNopwi[i] = cat._itemTotalNoPwi;
				}
			}

			// We need to adjust all four totals (amounts) so that the category totals added together (for
			// rounding) equal the claim total that will appear on the report.  That way you won't have
			// amounts that don't add up.  We adjust beginning with the 2nd position in the array, which
			// allows the most control by the testing and analysis personnel as to which figure gets adjusted.
			// The Core.Sys.SysMath.ProportionallyAdjustTotal function checks to see that the claim total param is not zero, so
			// it is acceptable to pass report totals items whose corresponding value is zero.
			SysMath.ProportionallyAdjustTotal(a1, totals._addons1, 2, false);
			SysMath.ProportionallyAdjustTotal(a2, totals._addons2, 2, false);
			SysMath.ProportionallyAdjustTotal(it, totals._itemTotal, 2, false);
			SysMath.ProportionallyAdjustTotal(itNopwi, totals._itemTotalNoPwi, 2, false);
			// The adjusted figures are written back in place, so instances returned earlier by the
			// indexer see the rounded values.
			for (int i = 0; i < count; i++)
			{
				ReportTotalsInstance cat = _categories.Values[i];
				if (cat != null)
				{
					cat._addons1 = a1[i];
					cat._addons2 = a2[i];
					cat._itemTotal = it[i];
					cat._itemTotalNoPwi = itNopwi[i];
				}
			}
		}

		[NotNull]
		readonly SysSortedList<string, ReportTotalsInstance> _categories = new SysSortedList<string, ReportTotalsInstance>();
	}

	/// <summary></summary>
	public class ReportTotalsByCovBaseType
	{
		/// <summary></summary>
		public ReportTotalsByCovBaseType()
		{
			Empty();
		}

		/// <summary></summary>
		public void Accumulate(
			[NotNull] ProjAmounts projAmts
			)
		{
			// A second call starts again from empty totals, so repeated calls do not double the
			// sums. The first call runs on the state set up by the constructor.
			if (_alreadyAccumulated)
			{
				Empty();
			}
			// The coverage lists must be built before the loop below, because it sums only the
			// coverages grouped here.
			PopulateCovsByBaseType(projAmts);
			Ixrerio.Busi.ProjAccum.ReportTotals rt = projAmts.ReportTots;
			foreach (System.Collections.Generic.KeyValuePair<CovBaseType,Ixrerio.Data.ProjDoc.CoverageIDList> kvp in _covsByBaseType)
			{
				CovBaseType baseType = kvp.Key;
				Ixrerio.Data.ProjDoc.CoverageIDList indivCovIDList = kvp.Value;
				if (indivCovIDList != null)
				{
					foreach (int covID in indivCovIDList)
					{
						// Each coverage's figures are added into the slot for its base type, keyed
						// by the enum's integer value, so all coverages of one type share one
						// total.
						_rcv.Add((int)baseType, rt.GetRCVWithPFAndAddonsNoPwiByCov(covID));
						_recDepr.Add((int)baseType, rt.GetRecoverableDeprecWithAddonsByCov(covID));
						_nonRecDepr.Add((int)baseType, rt.GetNonRecoverableDeprecWithAddonsByCov(covID));
						_acv.Add((int)baseType, rt.GetACVWithPFAndAddonsNoPwiByCov(covID));
						_deductAdj.Add((int)baseType, rt.GetDeductACVAdjustedByCov(covID));
						_overLimit.Add((int)baseType, rt.GetAmountOverLimitsFullByCov(covID));
						_overLimitAdj.Add((int)baseType, rt.GetAmountOverLimitsAdjByCov(covID));
						_netClaim.Add((int)baseType, rt.GetNetClaimByCov(covID));
					}
				}
			}
			_alreadyAccumulated = true;
		}

		/// <summary></summary>
		public bool GetFirstCovBaseType(
			out CovBaseType covBaseType
			)
		{
			// Iteration follows the sorted key order of _covsByBaseType, and it covers only base
			// types that had at least one coverage passing the print filter.
			int count = _covsByBaseType.Count;
			if (count > 0)
			{
				covBaseType = _covsByBaseType.Keys[0];
				return true;
			}
			covBaseType = default(CovBaseType);
			return false;
		}

		/// <summary></summary>
		public bool GetNextCovBaseType(
			ref CovBaseType covBaseType
			)
		{
			// A base type that is not in the list ends the iteration the same as reaching the last
			// one: the out value is set to the default and false is returned.
			int pos = _covsByBaseType.IndexOfKey(covBaseType);
			if (pos > -1)
			{
				pos++;
				if (pos < _covsByBaseType.Count)
				{
					covBaseType = _covsByBaseType.Keys[pos];
					return true;
				}
			}
			covBaseType = default(CovBaseType);
			return false;
		}

		/// <summary></summary>
		public bool GetFirstCoverageID(
			CovBaseType covBaseType,
			out int covID
			)
		{
			Ixrerio.Data.ProjDoc.CoverageIDList covlist;
			if (_covsByBaseType.TryGetValue(covBaseType, out covlist) && covlist != null)
			{
				int count = covlist.Count;
				if (count > 0)
				{
					covID = covlist[0];
					return true;
				}
			}
			// -1 marks "no coverage"; callers should test the return value rather than the ID.
			covID = -1;
			return false;
		}

		/// <summary></summary>
		public bool GetNextCoverageID(
			CovBaseType covBaseType,
			ref int covID
			)
		{
			Ixrerio.Data.ProjDoc.CoverageIDList covlist;
			if (_covsByBaseType.TryGetValue(covBaseType, out covlist) && covlist != null)
			{
				// This finds the first match for covID, so a duplicate ID in one list would make
				// the walk repeat from that first match.
				int pos = covlist.IndexOf(covID);
				if (pos > -1)
				{
					pos++;
					if (pos < covlist.Count)
					{
						covID = covlist[pos];
						return true;
					}
				}
			}
			covID = -1;
			return false;
		}

		/// <summary></summary>
		public double GetRCV(CovBaseType? covBaseType)
		{
			// A null base type looks up ID -1, so the result is whatever GetAmountByID gives for
			// an ID with nothing accumulated.
			return _rcv.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		/// <summary></summary>
		public double GetRecoverableDepr(CovBaseType? covBaseType)
		{
			return _recDepr.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		/// <summary></summary>
		public double GetNonRecoverableDepr(CovBaseType? covBaseType)
		{
			return _nonRecDepr.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		/// <summary></summary>
		public double GetACV(CovBaseType? covBaseType)
		{
			return _acv.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		/// <summary></summary>
		public double GetDeductibleAdjusted(CovBaseType? covBaseType)
		{
			return _deductAdj.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		/// <summary></summary>
		public double GetOverage(CovBaseType? covBaseType)
		{
			return _overLimit.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		/// <summary></summary>
		public double GetOverageAdjusted(CovBaseType? covBaseType)
		{
			return _overLimitAdj.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		/// <summary></summary>
		public double GetNetClaim(CovBaseType? covBaseType)
		{
			return _netClaim.GetAmountByID(GetCovBaseTypeID(covBaseType));
		}

		private void PopulateCovsByBaseType(
			[NotNull] ProjAmounts projAmts
			)
		{
			Ixrerio.Data.ProjDoc.CoveragesDoc covsDoc = projAmts.EstData.Adm.CoverageLossInfo.Coverages;
			Ixrerio.Data.ProjDoc.CoverageDoc cov;
			Ixrerio.Data.ProjDoc.CoveragePrintFilter filter = default(Ixrerio.Data.ProjDoc.CoveragePrintFilter);
			if (covsDoc.GetFirst(true, out cov) && cov != null)
			{
				Ixrerio.Data.ProjDoc.CoveragePrintFilters printFilters = projAmts.Settings.Coverages;
				bool allCoverages = projAmts.Settings.AllCoverages;
				do
				{
					if (!allCoverages)
					{
						// A print filter lookup is used, rather than a simple check of cov.CovSelected,
						// because a custom printing scheme may or may not take CovSelected into account.
						AdditionalCovType covType = cov.IsAdditionalCoverage ? cov.AdditionalCoverageType : AdditionalCovType.None;
						// A coverage that no filter matches is left out of every base-type total.
						// In a do-while, continue still runs the GetNext condition, so the walk
						// goes on.
						if (!printFilters.Find(cov, covType, out filter))
						{
							continue;
						}
					}

					Ixrerio.Data.ProjDoc.CoverageIDList posCovs;
					CovBaseType type = cov.Type;
					int id = cov.ID;
					// The first coverage of a base type creates its list, and later coverages of
					// that type are appended in the order the document lists them.
					if (_covsByBaseType.TryGetValue(type, out posCovs) && posCovs != null)
					{
						posCovs.Add(id);
					}
					else
					{
						_covsByBaseType.Add(type, new Ixrerio.Data.ProjDoc.CoverageIDList { id });
					}

				} while (covsDoc.GetNext(true, ref cov) && cov != null);
			}
		}

		private void Empty()
		{
			// New objects are created rather than reset, so collections handed out earlier are not
			// cleared underneath their holders.
			_rcv = new BreakdownByIdDoubleVal();
			_recDepr = new BreakdownByIdDoubleVal();
			_nonRecDepr = new BreakdownByIdDoubleVal();
			_acv = new BreakdownByIdDoubleVal();
			_deductAdj = new BreakdownByIdDoubleVal();
			_overLimit = new BreakdownByIdDoubleVal();
			_overLimitAdj = new BreakdownByIdDoubleVal();
			_netClaim = new BreakdownByIdDoubleVal();
			_covsByBaseType = new SysSortedList<CovBaseType, Ixrerio.Data.ProjDoc.CoverageIDList>();
		}

		[NotNull]
		private BreakdownByIdDoubleVal _rcv;

		[NotNull]
		private BreakdownByIdDoubleVal _recDepr;

		[NotNull]
		private BreakdownByIdDoubleVal _nonRecDepr;

		[NotNull]
		private BreakdownByIdDoubleVal _acv;

		[NotNull]
		private BreakdownByIdDoubleVal _deductAdj;

		[NotNull]
		private BreakdownByIdDoubleVal _overLimit;

		[NotNull]
		private BreakdownByIdDoubleVal _overLimitAdj;

		[NotNull]
		private BreakdownByIdDoubleVal _netClaim;

		[NotNull]
		private SysSortedList<CovBaseType, Ixrerio.Data.ProjDoc.CoverageIDList> _covsByBaseType;
		private bool _alreadyAccumulated = false;

		private static int GetCovBaseTypeID(CovBaseType? covBaseType)
		{
			if (covBaseType.HasValue)
			{
				return (int)covBaseType.Value;
			}
			return -1;
		}
	}

	/// <remarks>
	/// Note that this data structure is currently never reset (you're supposed to new it).  This is
	/// because when manual adjustments are made in claims, the edit fields have to retrieve the current
	/// values, adjust them and set them again.  Each get and set operation would have to destroy and
	/// recreate the manual adjustments.  Furthermore, when the user clicks "reset to previous position",
	/// the manual adjustments are set to initial conditions, which are zero for this class.
	/// </remarks>
	public class ReportTotalManualAdjustments
	{
		[NotNull]
		private ReportTotals _reportTotals;

		private bool _rptTotalsWillSetOverLimits = false;

		[NotNull]
		private BreakdownByIdDoubleVal _rcvWithPFAndAddonsNoPwiAdj = new BreakdownByIdDoubleVal();

		[NotNull]
		private BreakdownByIdDoubleVal _nonRecDeprecWithAddonsAdj = new BreakdownByIdDoubleVal();

		[NotNull]
		private BreakdownByIdDoubleVal _recDeprecWithAddonsAdj = new BreakdownByIdDoubleVal();

		[NotNull]
		private BreakdownByIdDoubleVal _deductAdj = new BreakdownByIdDoubleVal();

		[NotNull]
		private BreakdownByIdDoubleVal _overLimitsACVAdj = new BreakdownByIdDoubleVal();

		[NotNull]
		private BreakdownByIdDoubleVal _overLimitsRCAdj = new BreakdownByIdDoubleVal();

		internal ReportTotalManualAdjustments(
			[NotNull] ReportTotals reportTotals
			)
		{
			_reportTotals = reportTotals;
		}

		/// <summary>
		/// when <c>true</c>, adjustments to <c>ReportTotals</c> will not be exchanged with adjustments
		/// to the deductible or to the ACV when over limits are manually adjusted.
		/// </summary>
		public bool ReportTotalWillSetAmtOverLimits
		{
			get
			{
				return _rptTotalsWillSetOverLimits;
			}
			set
			{
				_rptTotalsWillSetOverLimits = value;
			}
		}

		/// <summary>
		/// when <c>true</c>, manual adjustments were made to deduct and no further
		/// adjustments to deductibles should be made
		/// regardless of report total adjustments made
		/// </summary>
		public bool HasManualDedAdjustment { get; private set; }

		/// <summary></summary>
		public void ResetAll()
		{
			_rcvWithPFAndAddonsNoPwiAdj.Reset();
			_nonRecDeprecWithAddonsAdj.Reset();
			_recDeprecWithAddonsAdj.Reset();
			_deductAdj.Reset();
			_overLimitsACVAdj.Reset();
			_overLimitsRCAdj.Reset();
			_rptTotalsWillSetOverLimits = false;
			HasManualDedAdjustment = false;
		}

		/// <summary></summary>		
		public void SetRCVWithPFAndAddonsNoPwi(
			int covID,
			double amt
			)
		{
			// Only the difference from the current computed value is stored. Later getters return
			// the live base plus that difference, so if the base is recomputed the manual delta is
			// kept, not the absolute amount.
			double init = _reportTotals._rcvWithPFAndAddonsNoPwi.GetAmountByID(covID);
			_rcvWithPFAndAddonsNoPwiAdj.Set(covID, Monetary.Calculate.Adjustment(amt, init));
		}

		/// <summary></summary>
		public double GetRCVWithPFAndAddonsNoPwi(
			int covID
			)
		{
			// The getter mirrors the setter: base + stored adjustment equals the amount last set,
			// as long as the base has not changed since.
			return _reportTotals._rcvWithPFAndAddonsNoPwi.GetAmountByID(covID)
				+ _rcvWithPFAndAddonsNoPwiAdj.GetAmountByID(covID);
		}

		/// <summary></summary>
		public void SetNonRecDeprecWithAddons(
			int covID,
			double amt
			)
		{
			double init = _reportTotals._nonRecoverableDeprecWithAddons.GetAmountByID(covID);
			_nonRecDeprecWithAddonsAdj.Set(covID, Monetary.Calculate.Adjustment(amt, init));
		}

		/// <summary></summary>
		public double GetNonRecDeprecWithAddons(
			int covID
			)
		{
			return _reportTotals._nonRecoverableDeprecWithAddons.GetAmountByID(covID)
				+ _nonRecDeprecWithAddonsAdj.GetAmountByID(covID);
		}

		/// <summary></summary>
		public void SetRecDeprecWithAddons(
			int covID,
			double amt
			)
		{
			double init = _reportTotals._recoverableDeprecWithAddons.GetAmountByID(covID);
			_recDeprecWithAddonsAdj.Set(covID, Monetary.Calculate.Adjustment(amt, init));
		}

		/// <summary></summary>
		public double GetRecDeprecWithAddons(
			int covID
			)
		{
			return _reportTotals._recoverableDeprecWithAddons.GetAmountByID(covID)
				+ _recDeprecWithAddonsAdj.GetAmountByID(covID);
		}

		/// <summary></summary>
		public void SetDeductAdjusted(
			int covID,
			double amt
			)
		{
			double init = _reportTotals._deduct.GetAmountByID(covID);
			_deductAdj.Set(covID, Monetary.Calculate.Adjustment(amt, init));
			// This flag is set even when the new amount equals the computed one and so the stored
			// adjustment is zero. Only ResetAll clears it.
			HasManualDedAdjustment = true;
		}

		/// <summary></summary>
		public double GetDeductAdjusted(
			int covID
			)
		{
			return _reportTotals._deduct.GetAmountByID(covID)
				+ _deductAdj.GetAmountByID(covID);
		}

		/// <summary></summary>
		[NotNull]
		internal BreakdownByIdDoubleVal AmtOverLimitsACV
		{
			get
			{
				// The raw adjustment deltas are exposed, not the adjusted totals. Callers that
				// need the shown amount must add the base from ReportTotals.
				return _overLimitsACVAdj;
			}
		}

		/// <summary></summary>
		public void SetAmtOverLimitsACV(
			int covID,
			double amt
			)
		{
			double init = _reportTotals._amtOverLimitsACV.GetAmountByID(covID);
			_overLimitsACVAdj.Set(covID, Monetary.Calculate.Adjustment(amt, init));
		}

		/// <summary></summary>
		public double GetAmtOverLimitsACV(
			int covID
			)
		{
			return _reportTotals._amtOverLimitsACV.GetAmountByID(covID)
				+ _overLimitsACVAdj.GetAmountByID(covID);
		}

		/// <summary></summary>
		[NotNull]
		internal BreakdownByIdDoubleVal AmtOverLimitsRC
		{
			get
			{
				return _overLimitsRCAdj;
			}
		}

		/// <summary></summary>
		public void SetAmtOverLimitsRC(
			int covID,
			double amt
			)
		{
			double init = _reportTotals._amtOverLimitsFullRC.GetAmountByID(covID);
			_overLimitsRCAdj.Set(covID, Monetary.Calculate.Adjustment(amt, init));
		}

		/// <summary></summary>
		public double GetAmtOverLimitsRC(
			int covID
			)
		{
			return _reportTotals._amtOverLimitsFullRC.GetAmountByID(covID)
				+ _overLimitsRCAdj.GetAmountByID(covID);
		}
	}
}
