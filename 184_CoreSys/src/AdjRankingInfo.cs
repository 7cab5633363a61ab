/*
 * Pairs an index with a rounded difference and orders such pairs in two ways: ascending by
 * difference through IComparable, or highest difference first through the static comparer, which
 * breaks ties by ascending index.
 */
using System;
using JetBrains.Annotations;

namespace Core.Sys
{
	internal sealed class AdjRankingInfo : IComparable
	{
		readonly int _index;
		readonly double _roundedDiff;

		public AdjRankingInfo(int index, double roundedDiff)
		{
			_index = index;
			_roundedDiff = roundedDiff;
		}

		public int Index { get { return _index; } }

		public double RoundedDifference { get { return _roundedDiff; } }

		public int CompareTo(object obj)
		{
			var ri = obj as AdjRankingInfo;
			if (ri != null)
			{
				return _roundedDiff.CompareTo(ri.RoundedDifference);
			}
			// Null or any other type returns 1, so it sorts before this instance.
			return 1;
		}

		public static int CompareTo_HighestToLowest(AdjRankingInfo info1, [NotNull] AdjRankingInfo info2)
		{
			if (info1 == null)
			{
				return 1;
			}
			// Reverses order to give highest first; equal differences with different indexes
			// are ordered by ascending index.
			int result = info1.CompareTo(info2) * -1;
			if (result == 0 && info1.Index != info2.Index)
			{
				result = info1.Index.CompareTo(info2.Index);
			}
			return result;
		}
	}
}
