/*
 * Pairs an index with a rounded difference so that entries can be sorted by difference, largest
 * first. CompareTo gives ascending order by difference, and CompareTo_HighestToLowest negates that
 * and breaks ties by index.
 */
using System;

namespace Jalterel.Core.Calculations
{

    public sealed class AdjRankingInfo : IComparable
    {
        #region members

        readonly int _index;
        readonly double _roundedDiff;

        public AdjRankingInfo(int index, double roundedDiff)
        {
            _index = index;
            _roundedDiff = roundedDiff;
        }
        public int Index { get { return _index; } }
        public double RoundedDifference { get { return _roundedDiff; } }

        #endregion

        #region methods

        public int CompareTo(object obj)
        {
            AdjRankingInfo info2 = obj as AdjRankingInfo;
            if (info2 != null)
            {
                return _roundedDiff.CompareTo(info2.RoundedDifference);
            }
            else
            {
                // A null or non-AdjRankingInfo argument returns 1, so it ranks below this
                // instance.
                return 1;
            }
        }

        public static int CompareTo_HighestToLowest(AdjRankingInfo info1, AdjRankingInfo info2)
        {
            if (info1 == null) // so that adjs without rankings are placed at the bottom of the reorganized list
            {
                return 1;
            }

            // For example, 2.5 against 1.0 gives 1, which is negated to -1, so 2.5 comes first. A
            // null info2 gets 1 from CompareTo, negated to -1, so it also falls after info1.
            int result = info1.CompareTo(info2) * -1; // in descending order

            // Equal differences with distinct indexes are ordered by ascending index.
            if (result == 0 && info1.Index != info2.Index)
            {
                result = info1.Index.CompareTo(info2.Index);
            }
            return result;

        }

        #endregion

    }

}
