/*
 * Pairs an index with a rounded difference, and CompareTo orders instances by that difference in
 * ascending order.
 */
using System;

namespace Jalterel.Core.Calculations
{
	public sealed class AdjRankingInfo : IComparable
	{
		private readonly int _index;
		private readonly double _roundedDiff;

		public AdjRankingInfo( int index, double roundedDiff )
		{
			_index = index;
			_roundedDiff = roundedDiff;
		}

		public int Index
		{
			get { return _index; }
		}

		public double RoundedDifference
		{
			get { return _roundedDiff; }
		}

		#region Implementation of IComparable
		public int CompareTo( object obj )
		{
			AdjRankingInfo ranking = obj as AdjRankingInfo;
			if( null != ranking )
			{
				return ( _roundedDiff.CompareTo( ranking.RoundedDifference ) );
			}
			return 1;
		}

		/// <summary>
		/// Sorts in descending order of difference. Equal differences with different indexes give
		/// -1 instead of 0. A null info1 gives 1, and a null info2 gives -1 because CompareTo's 1
		/// is negated.
		/// </summary>
		public static int CompareTo_HighestToLowest( AdjRankingInfo info1, AdjRankingInfo info2 )
		{
			if( null == info1 )
			{
				return 1;
			}

			int iRet = info1.CompareTo( info2 ) * -1;
			if ( 0 == iRet && info1.Index != info2.Index)
				iRet = -1;
			return iRet;
		}

		#endregion
	}
}
