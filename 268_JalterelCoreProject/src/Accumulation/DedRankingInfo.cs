/*
 * Carries a coverage's overage, RC overage and ACV flag so deductible candidates can be ordered.
 * CompareTo sorts ascending by overage, and HighestToLowestComparer reverses that order.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Holds info from LossDataDoc needed for ranking applicable deductible.
    /// </summary>
    internal class DedRankingInfo : IComparable
    {
        #region Fields

        private int _covID;
        private double _overage;
        private double _rcOverage;
        private bool _isApplyToACV;

        #endregion // Fields

        #region Construction
        public DedRankingInfo(int covID, double overage, bool isApplyToACV, double rcOverage)
        {
            _covID = covID;
            _overage = overage;
            _isApplyToACV = isApplyToACV;
            _rcOverage = rcOverage;
        }
        #endregion // Construction

        #region Properties
        public int CoverageID
        {
            get { return _covID; }
        }

        public double Overage
        {
            get { return _overage; }
        }

        public double RCOverage
        {
            get { return _rcOverage; }
        }

        public bool IsApplyToACV
        {
            get { return _isApplyToACV; }
        }

        #endregion // Properties

        /// <summary>
        /// Sorting is ascending by overage: an entry with overage 100 compares below one with 250.
        /// </summary>
        public int CompareTo(object obj)
        {
            DedRankingInfo other = obj as DedRankingInfo;
            if (other != null)
            {
                int result = _overage.CompareTo(other.Overage);
                // Equal ACV overages fall back to the RC overage only when neither entry
                // applies to ACV; the flag is read from both sides, so the order is symmetric.
                return (!_isApplyToACV && !other.IsApplyToACV && result == 0) ? _rcOverage.CompareTo(other.RCOverage) : result;
            }
            // Any argument that is not a DedRankingInfo, including null, makes this instance
            // compare greater.
            return 1;
        }


        internal class HighestToLowestComparer : IComparer<DedRankingInfo>
        {
            /// <summary>
            /// This single shared instance can be reused across sorts because the comparer keeps no
            /// state.
            /// </summary>
            public static HighestToLowestComparer Singleton = new HighestToLowestComparer();

            public int Compare(DedRankingInfo info1, DedRankingInfo info2)
            {
                // A null entry compares greater than any real entry, so nulls end up after all of
                // them in a descending sort.
                if (info1 == null && info2 == null)
                {
                    // both null, assumed equal
                    return 0;
                }
                if (info1 == null)
                {
                    return 1;
                }
                if (info2 == null)
                {
                    return -1;
                }
                // With overages 250 and 100, CompareTo gives a positive result for 250, and
                // negating it makes it negative, so 250 sorts first.
                return info1.CompareTo(info2) * -1;
            }
        }
    }
}
