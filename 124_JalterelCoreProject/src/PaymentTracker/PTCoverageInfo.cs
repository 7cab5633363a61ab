/*
 * Holds one coverage's limit, amounts already applied, outstanding ACV and deferred balances, a
 * user-entered amount, and sub-coverages keyed by sub-coverage ID. The public fields are filled
 * directly, and _parentList is set by PTCoverageList.Add. The coverage reads that parent list to
 * work out how much may still be applied and how much of a shared limit is already used. A
 * coverage whose shared-limit list is empty counts as its own main coverage; otherwise that list
 * names the main coverage.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.PaymentTracker
{
	//*******************************************************************************************************
	/// <summary>
	/// Store coverage information.
	/// </summary>
	//*******************************************************************************************************
	public class PTCoverageInfo
	{
		#region Data

		public int							_coverageID;
		public string						_coverageName;
		public double						_limit;
		public double						_effectiveLimit;
		public double						_amountAlreadyApplied;
		public double						_amountAlreadyAppliedForDeferred;
		public double						_outstandingACV;
		public double						_outstandingDeferred;
		public double						_userEnteredAmount;

		/// <summary>
		/// Dereferenced by MaxThatCanBeApplied and GetAmountAlreadyAppliedIncludingShared, so the
		/// coverage must be added to a PTCoverageList before those are read.
		/// </summary>
		public PTCoverageList				_parentList;
		public SharedPolicyLimitCovList		_covsSharingLimit	= new SharedPolicyLimitCovList(0, 0);
		SysSortedList<int,PTSubCoverageInfo> _subCoverageList	= new SysSortedList<int,PTSubCoverageInfo>();

		#endregion

		#region Public Properties

		public int CoverageID
		{
			get { return _coverageID; }
		}
		public string CoverageName
		{
			get { return _coverageName; }
		}
		/// <summary>
		/// A limit of zero is treated as unlimited, which is why WarnPast returns double.MaxValue
		/// in that case.
		/// </summary>
		public bool NoLimit
		{
			get { return SysMath.IsZero(Limit); }
		}
		public double Limit
		{
			get { return _limit; }
		}
		public double EffectiveLimit
		{
			get { return _effectiveLimit; }
			set { _effectiveLimit = value; }
		}
		public bool LimitIsShared
		{
			get { return _covsSharingLimit.Count > 0; }
		}
		public bool IsMainCoverage
		{
			get { return (!LimitIsShared || _covsSharingLimit.MainCoverageID == CoverageID); }
		}
		public int MainCoverageID
		{
			get 
			{
				return (IsMainCoverage ? 
					CoverageID : 
					_covsSharingLimit.MainCoverageID); 
			}
		}
		public SharedPolicyLimitCovList CoveragesSharingLimit
		{
			get { return _covsSharingLimit; }
		}
		public double AmountAlreadyApplied
		{
			get { return _amountAlreadyApplied; }
		}
		public double AmountAlreadyAppliedForDeferred
		{
			get { return _amountAlreadyAppliedForDeferred; }
		}
		public double MaxThatCanBeApplied
		{
			get 
			{
				// The total entered across the whole list, less this coverage's own entry, gives
				// the amount entered on the others. Example: outstanding ACV 500, list total 300
				// with 100 of it here gives 500 - 200 = 300; if the others had 600, the result
				// -100 is clamped to 0.
				var totalEntered = _parentList.TotalUserEnteredAmount();
				totalEntered -= UserEnteredAmount;

				var max = _outstandingACV - totalEntered;
				return System.Math.Max(0.0, max);
			}
		}
		public double OutstandingACV
		{
			get { return _outstandingACV; }
		}
		public double OutstandingDeferred
		{
			get { return _outstandingDeferred; }
		}
		public double TotalOutstanding
		{
			get { return SysMath.Round(_outstandingACV + _outstandingDeferred, 2); }
		}
		public double WarnPast
		{
			get 
			{
				if (NoLimit)
					return double.MaxValue;

				// Example: effective limit 1000, 400 applied here and 250 on coverages sharing the
				// limit gives 350 left before warning.
				return (EffectiveLimit - GetAmountAlreadyAppliedIncludingShared());
			}
		}
		public double UserEnteredAmount
		{
			get { return _userEnteredAmount; }
			set { _userEnteredAmount = value; }
		}
		public int SubCoverageCount
		{
			get { return _subCoverageList.Count; }
		}

		#endregion

		#region Public Methods

		public void Add(PTSubCoverageInfo info)
		{
			_subCoverageList.Add(info._subCoverageID, info);
		}
		public PTSubCoverageInfo GetNthSubCoverageInfo(int n)
		{
			return _subCoverageList.Values[n];
		}
		public PTSubCoverageInfo GetFromSubCoverageID(int subCovID)
		{
			PTSubCoverageInfo info;
			_subCoverageList.TryGetValue(subCovID,out info);
			return info;
		}
		public double GetAmountAlreadyAppliedIncludingShared()
		{
			var amount = AmountAlreadyApplied;
			if (LimitIsShared)
			{
				// IDs not present in the parent list are skipped rather than failing.
				foreach (var id in _covsSharingLimit)
				{
					var covInfo = _parentList.GetFromCoverageID(id);
					if (covInfo != null)
						amount += covInfo.AmountAlreadyApplied;
				}
			}

			return amount;
		}

		#endregion
	}
}
