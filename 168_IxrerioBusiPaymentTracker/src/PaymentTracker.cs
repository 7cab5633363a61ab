using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.PaymentTracker
{
    /// <summary>
    /// One item whose cost per unit is over its sub-coverage's single limit.
    /// </summary>
    public class PTSubCoverageSingleLimitInfo
    {
        internal int _itemID;
        internal string _desc;
        internal double _costPerUnit;

        /// <summary>
        /// Item ID
        /// </summary>
        public int ItemID
        {
            get
            {
                return _itemID;
            }
        }
        /// <summary>
        /// Item Description
        /// </summary>
        public string Desc
        {
            get
            {
                return _desc;
            }
        }
        /// <summary>
        /// Item Cost Per Unit (after sales tax, if applicable)
        /// </summary>
        public double CostPerUnit
        {
            get
            {
                return _costPerUnit;
            }
        }
    }
    /// <summary>
    ///  Contains the Subcoverage Info for a single Subcoverage.
    /// </summary>
    public class PTSubCoverageInfo
    {
        /// <summary>
        /// A limit value of exactly 0.0 means no limit is defined, as the properties below show.
        /// </summary>
        internal int _subCoverageID;
        internal string _subCoverageName;
        internal double _singleLimit;
        internal double _aggregateLimit;
        internal double _amountAlreadyApplied;
        internal double _amountAlreadyAppliedForDeferred;
        internal double _outstandingACV;
        internal double _outstandingDeferred;
        internal double _userEnteredAmount;
        internal List<PTSubCoverageSingleLimitInfo> _itemsExceedingSingleLimit;

        /// <summary>
        /// Subcoverage ID
        /// </summary>
        public int SubCoverageID
        {
            get
            {
                return _subCoverageID;
            }
        }
        /// <summary>
        /// SubCoverage Display Name
        /// </summary>
        public string SubCoverageName
        {
            get
            {
                return _subCoverageName;
            }
        }
        /// <summary>
        /// Is a Single Limit defined?
        /// </summary>
        public bool NoSingleLimit
        {
            // True when no single limit is set; an exact zero comparison is used, unlike the
            // tolerance check on the coverage limit.
            get
            {
                return _singleLimit == 0.0;
            }
        }
        /// <summary>
        /// Single Limit
        /// </summary>
        public double SingleLimit
        {
            get
            {
                return _singleLimit;
            }
        }
        /// <summary>
        /// Is an Aggregate Limit defined?
        /// </summary>
        public bool NoAggregateLimit
        {
            get
            {
                return _aggregateLimit == 0.0;
            }
        }
        /// <summary>
        /// Aggregate Limit
        /// </summary>
        public double AggregateLimit
        {
            get
            {
                return _aggregateLimit;
            }
        }
        /// <summary>
        /// Amount Already Applied
        /// </summary>
        public double AmountAlreadyApplied
        {
            get
            {
                return _amountAlreadyApplied;
            }
        }
        /// <summary>
        /// Amount Already Applied for Deferred
        /// </summary>
        public double AmountAlreadyAppliedForDeferred
        {
            get
            {
                return _amountAlreadyAppliedForDeferred;
            }
        }
        /// <summary>
        /// Outstanding ACV
        /// </summary>
        public double OutstandingACV
        {
            get
            {
                return _outstandingACV;
            }
        }
        /// <summary>
        /// Outstanding Deferred
        /// </summary>
        public double OutstandingDeferred
        {
            get
            {
                return _outstandingDeferred;
            }
        }
        /// <summary>
        /// Total Outstanding
        /// </summary>
        public double TotalOutstanding
        {
            get
            {
                // The sum is rounded to cents, e.g. 100.005 + 0.001 gives about 100.01.
                return Core.Sys.SysMath.Round(_outstandingACV + _outstandingDeferred, 2);
            }
        }
        /// <summary>
        /// Returns the amount that can be applied before exceeding the warning tolerance.
        /// </summary>
        public double WarnPast
        {
            // With no aggregate limit this returns double.MaxValue, so any amount stays under it.
            // Example: a limit of 5000 with 1200 applied gives 3800.
            get
            {
                if (!NoAggregateLimit)
                {
                    return AggregateLimit - AmountAlreadyApplied;
                }
                return double.MaxValue;
            }
        }

        /// <summary>
        /// Get the user-entered amount that applies to this Coverage.
        /// </summary>
        public double UserEnteredAmount
        {
            get
            {
                return _userEnteredAmount;
            }
            set
            {
                _userEnteredAmount = value;
            }
        }
        /// <summary>
        /// Returns the number of items that exceed the single limit.
        /// If 0, no items exceed the limit.
        /// </summary>
        public int ItemsExceedingSingleLimitCount
        {
            get
            {
                // The list is created only when the first item is added, so zero items and a null
                // list read the same.
                if (_itemsExceedingSingleLimit == null)
                {
                    return 0;
                }
                return _itemsExceedingSingleLimit.Count;
            }
        }
        /// <summary>
        /// Returns the nth item that exceeds the single limit.
        /// </summary>
        public PTSubCoverageSingleLimitInfo GetNthItemExceedingSingleLimit(int n)
        {
            // Throws when no items were ever added, because the list is still null; callers check
            // the count first.
            return _itemsExceedingSingleLimit[n];
        }

        internal void AddItemExceedingSingleLimit(PTSubCoverageSingleLimitInfo info)
        {
            if (_itemsExceedingSingleLimit == null)
            {
                _itemsExceedingSingleLimit = new List<PTSubCoverageSingleLimitInfo>();
            }
            _itemsExceedingSingleLimit.Add(info);
        }
    }

    /// <summary>
    ///  Contains the Subcoverage info for a single Coverage.
    /// </summary>
    public class PTCoverageInfo
    {
        internal int _coverageID;
        internal string _coverageName;
        internal double _limit;
        internal double _effectiveLimit;
        internal double _amountAlreadyApplied;
        internal double _amountAlreadyAppliedForDeferred;
        internal double _outstandingACV;
        internal double _outstandingDeferred;
        internal double _userEnteredAmount;
        /// <summary>
        /// Sorted by sub-coverage ID, so GetNthSubCoverageInfo walks in ID order. Adding a
        /// duplicate ID throws.
        /// </summary>
        private SysSortedList<int, PTSubCoverageInfo> _subCoverageList = new SysSortedList<int, PTSubCoverageInfo>();
        internal PTCoverageList _parentList;
        /// <summary>
        /// Starts empty, so a coverage counts as unshared until this list is filled.
        /// </summary>
        [NotNull]
        internal SharedPolicyLimitCovList _covsSharingLimit = new SharedPolicyLimitCovList(0.0, 0);

        /// <summary>
        /// The ID of the coverage.
        /// </summary>
        public int CoverageID
        {
            get
            {
                return _coverageID;
            }
        }
        /// <summary>
        /// Coverage Display Name
        /// </summary>
        public string CoverageName
        {
            get
            {
                return _coverageName;
            }
        }
        /// <summary>
        /// Is a limit defined?
        /// </summary>
        public bool NoLimit
        {
            get
            {
                // Uses a tolerance-based zero test, so a limit that is only near zero also counts
                // as no limit.
                return Core.Sys.SysMath.IsZero(Limit);
            }
        }
        /// <summary>
        /// Limit value.
        /// </summary>
        public double Limit
        {
            get
            {
                return _limit;
            }
        }
        /// <summary>
        /// Effective Limit Value.
        /// This could have the same value as Limit, but if LimitIsShared = True and not IsMainCoverage,
        ///  it will be set to the same value as the Main Coverage's Limit.
        /// </summary>
        public double EffectiveLimit
        {
            get
            {
                return _effectiveLimit;
            }
        }
        /// <summary>
        /// Does this Coverage Share a Limit with other Coverages?
        /// </summary>
        public bool LimitIsShared
        {
            get { return _covsSharingLimit.Count > 0; }
        }
        /// <summary>
        /// If LimitIsShared = False, returns True.
        /// If LimitIsShared = True, returns True only if this CoverageInfo is the Main Coverage.
        /// </summary>
        public bool IsMainCoverage
        {
            get
            {
                // This is true of non-shared lmoits, and for the main coverage.
                return !this.LimitIsShared ||
                        _covsSharingLimit.MainCoverageID == this.CoverageID;
            }
        }
        /// <summary>
        /// If LimitIsShared = False, returns the CoverageID of this CoverageInfo.
        /// If LimitIsShared = True, returns the CoverageID of the MainCoverage.
        /// </summary>
        public int MainCoverageID
        {
            get
            {
                if (!IsMainCoverage)
                    return _covsSharingLimit.MainCoverageID;
                return this.CoverageID;
            }
        }
        /// <summary>
        /// Amount Already Applied
        /// </summary>
        public double AmountAlreadyApplied
        {
            get
            {
                return _amountAlreadyApplied;
            }
        }
        /// <summary>
        /// Amount Already Applied for Deferred
        /// </summary>
        public double AmountAlreadyAppliedForDeferred
        {
            get
            {
                return _amountAlreadyAppliedForDeferred;
            }
        }
        /// <summary>
        /// This is used to trim user-entered values should they exceed the limit.
        /// </summary>
        public double MaxThatCanBeApplied
        {
            get
            {
                // This needs _parentList, which is set only when the coverage is added to a
                // PTCoverageList. Example: outstanding 1000, all entries total 700 and this one is
                // 200, so others hold 500 and the result is 500. The result is never below 0.
                double entered = _parentList.TotalUserEnteredAmount();
                entered -= this.UserEnteredAmount;
                return Math.Max(0.0, _outstandingACV - entered);
            }
        }

        /// <summary>
        /// Outstanding ACV
        /// </summary>
        public double OutstandingACV
        {
            get
            {
                return _outstandingACV;
            }
        }
        /// <summary>
        /// Outstanding Deferred
        /// </summary>
        public double OutstandingDeferred
        {
            get
            {
                return _outstandingDeferred;
            }
        }
        /// <summary>
        /// Total Outstanding
        /// </summary>
        public double TotalOutstanding
        {
            get
            {
                return Core.Sys.SysMath.Round(_outstandingACV + _outstandingDeferred, 2);
            }
        }
        /// <summary>
        /// Returns the amount that can be applied before exceeding the warning tolerance.
        /// </summary>
        public double WarnPast
        {
            get
            {
                // For a shared limit, the effective limit is checked against the amounts applied
                // by every coverage that shares it. Example: an effective limit of 10000 and 4000
                // applied across the group gives 6000.
                if (!NoLimit)
                {
                    return EffectiveLimit - this.GetAmountAlreadyAppliedIncludingShared();
                }
                return double.MaxValue;
            }
        }

        /// <summary>
        /// Get the user-entered amount that applies to this Coverage.
        /// </summary>
        public double UserEnteredAmount
        {
            get
            {
                return _userEnteredAmount;
            }
            set
            {
                _userEnteredAmount = value;
            }
        }
        /// <summary>
        /// Returns the number of Subcoverages defined for this Coverage.
        /// </summary>
        public int SubCoverageCount
        {
            get
            {
                return _subCoverageList.Count;
            }
        }
        /// <summary>
        /// Add a SubCoverageInfo to this Coverage's list.
        /// </summary>
        /// <param name="info"></param>
        public void Add([NotNull] PTSubCoverageInfo info)
        {
            _subCoverageList.Add(info._subCoverageID, info);
        }
        /// <summary>
        /// Returns a specific Subcoverage.
        /// </summary>
        public PTSubCoverageInfo GetNthSubCoverageInfo(int n)
        {
            return _subCoverageList.Values[n];
        }
        /// <summary>
        /// Returns a specific Subcoverage, based on its ID.
        /// </summary>
        public PTSubCoverageInfo GetFromSubCoverageID(int subCovID)
        {
            PTSubCoverageInfo s;
            _subCoverageList.TryGetValue(subCovID, out s);
            return s;
        }
        /// <summary>
        /// If the Coverage is not SHARED, returns AmountAlreadyApplied.
        /// If the Coverage is SHARED, adds in all other coverages for AmountAlreadyApplied.
        /// </summary>
        public double GetAmountAlreadyAppliedIncludingShared()
        {
            // The loop adds each listed coverage; if the list also holds this coverage's own ID,
            // its amount is counted twice. IDs that are not in the parent list are skipped.
            double amount = AmountAlreadyApplied;
            if (LimitIsShared)
            {
                PTCoverageInfo otherCovInfo;
                foreach (int otherCovID in _covsSharingLimit)
                {
                    otherCovInfo = _parentList.GetFromCoverageID(otherCovID);
                    if (otherCovInfo != null)
                        amount += otherCovInfo.AmountAlreadyApplied;
                }
            }
            return amount;
        }
    }
    /// <summary>
    /// This is a collection of PTCoverageInfo objects, one for each Coverage defined in the Policy Tracker.
    /// Each PTCoverageInfo object contains a collection of Subcoverages for that coverage.
    /// </summary>
    public class PTCoverageList
    {
        /// <summary>
        /// Number of Coverages.
        /// </summary>
        public int Count
        {
            get
            {
                return _list.Count;
            }
        }
        /// <summary>
        /// Add a PTCoverageInfo object to the list.
        /// </summary>
        public void Add([NotNull] PTCoverageInfo info)
        {
            // Links the child to this list so its shared-limit and max-applicable figures can look
            // up the other coverages. Adding a duplicate coverage ID throws.
            info._parentList = this;
            _list.Add(info._coverageID, info);
        }
        /// <summary>
        /// Gets a Coverage defined at the nth position.
        /// </summary>
        public PTCoverageInfo GetNthCoverageInfo(int n)
        {
            return _list.Values[n];
        }
        /// <summary>
        /// Gets a specific Coverage based on the Coverage ID.
        /// </summary>
        public PTCoverageInfo GetFromCoverageID(int coverageID)
        {
            PTCoverageInfo c;
            if (!_list.TryGetValue(coverageID, out c))
                return null;
            return c;
        }

        // return the sum of the user-entered values filled in
        public double TotalUserEnteredAmount()
        {
            double sum = 0.0;

            // A plain sum of every coverage's entered amount, taken in coverage-ID order.
            for (int n = 0; n < _list.Count; ++n)   // for each coverage described in the policy tracker
            {
                sum += _list.Values[n].UserEnteredAmount;
            }
            return sum;
        }

        private SysSortedList<int, PTCoverageInfo> _list = new SysSortedList<int, PTCoverageInfo>();
    }
    /// <summary>
    /// A single Subcoverage which exceeds its Coverage's limit.
    /// Contains a list of Items that exceed its Single Limit.
    /// </summary>
    public class PTExceedsCoverageLimitInfo
    {
        internal int _covID;
        internal int _subCovID;
        internal double _amount;
        internal List<PTSubCoverageSingleLimitInfo> _itemsExceedingSingleLimit;
        /// <summary>
        /// Coverage ID
        /// </summary>
        public int CoverageID
        {
            get
            {
                return _covID;
            }
        }
        /// <summary>
        /// Sub-Coverage ID
        /// </summary>
        public int SubCoverageID
        {
            get
            {
                return _subCovID;
            }
        }
        /// <summary>
        /// Amount that exceeds.
        /// </summary>
        public double Amount
        {
            get
            {
                return _amount;
            }
        }
        /// <summary>
        /// Returns the number of items that exceed the single limit.
        /// If 0, no items exceed the limit.
        /// </summary>
        public int ItemsExceedingSingleLimitCount
        {
            get
            {
                // The item list may be null when no item is over the single limit; this reads as
                // zero.
                if (_itemsExceedingSingleLimit == null)
                {
                    return 0;
                }
                return _itemsExceedingSingleLimit.Count;
            }
        }
        /// <summary>
        /// Returns the nth item that exceeds the single limit.
        /// </summary>
        public PTSubCoverageSingleLimitInfo GetNthItemExceedingSingleLimit(int n)
        {
            return _itemsExceedingSingleLimit[n];
        }
    }
    /// <summary>
    /// Contains a list of all Coverages/Subcoverages that exceed their limits.
    /// </summary>
    public class PTExceedsCoverageLimitList
    {
        /// <summary>
        /// Number of Coverages/Subcoverges that exceed limit.
        /// </summary>
        public int Count
        {
            get
            {
                return _list.Count;
            }
        }
        /// <summary>
        /// Gets the nth entry.
        /// </summary>
        public PTExceedsCoverageLimitInfo this[int n]
        {
            get
            {
                return _list[n];
            }
        }

        internal void Add(PTExceedsCoverageLimitInfo info)
        {
            _list.Add(info);
        }

        List<PTExceedsCoverageLimitInfo> _list = new List<PTExceedsCoverageLimitInfo>();
    }
}
