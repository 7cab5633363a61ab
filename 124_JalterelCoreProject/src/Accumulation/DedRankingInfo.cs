/*
 * Ranks coverages by their overage for deductible handling. CompareTo orders ascending by overage
 * and breaks ties by the replacement cost overage only when neither side applies to ACV.
 * HighestToLowestComparer reverses that order and places null entries after all others.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Project.Accumulation
{
    internal class DedRankingInfo : IComparable
    {
        private int _covID;
        private double _overage;

        private double _rcOverage;
        private bool _isApplyToACV;

        internal class HighestToLowestComparer : IComparer<DedRankingInfo>
        {
            public static readonly HighestToLowestComparer Singleton = new HighestToLowestComparer();

            //
            // IComparer Interface
            //

            public int Compare(DedRankingInfo info1, DedRankingInfo info2)
            {
                if (info1 == null && info2 == null)
                {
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

                // Negating the ascending result puts larger overages first. For example, overages
                // 250 and 100 put 250 first.
                return info1.CompareTo(info2) * -1;
            }
        }

        // Constructor
        public DedRankingInfo(int covID, double overage, bool isApplyToACV, double rcOverage)
        {
            _covID = covID;
            _overage = overage;
            _isApplyToACV = isApplyToACV;
            _rcOverage = rcOverage;
        }

        // CoverageID
        public int CoverageID
        {
            set => _covID = value;
            get => _covID;
        }

        // Overage
        public double Overage
        {
            set => _overage = value;
            get => _overage;
        }

        public double RCOverage
        {
            set => _rcOverage = value;
            get => _rcOverage;
        }

        public bool IsApplyToACV
        {
            set => _isApplyToACV = value;
            get => _isApplyToACV;
        }

        /// <summary>
        /// Equal overages are broken by the RC overage only when neither instance applies to ACV,
        /// so the order does not depend on which side is compared first. A non-matching object
        /// sorts before this one.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is DedRankingInfo rInfo)
            {
                int ret = _overage.CompareTo(rInfo.Overage);
                if (!_isApplyToACV && !rInfo.IsApplyToACV && ret == 0)
                {
                    ret = _rcOverage.CompareTo(rInfo.RCOverage);
                }
                return ret;
            }

            return 1;
        }
    }
}
