/*
 * A list of missing-wall results with linear lookups by either side's index and a check for any
 * entry with differences.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Busi.ProjComparison
{
    public class MissingWallComparisonResults : List<MissingWallComparisonResult>
	{
		/// <summary>
		/// Returns the first entry whose index 1 equals the given index; retResult is null when no
		/// entry matches.
		/// </summary>
		public bool GetByEst1MissingWallIndex(int index, [CanBeNull] out MissingWallComparisonResult retResult)
		{
			foreach (var result in this)
			{
				if (result.MissingWallIndex1 != null && result.MissingWallIndex1 == index)
				{
					retResult = result;
					return true;
				}
			}
			retResult = null;
			return false;
		}

		public bool GetByEst2MissingWallIndex(int index, [CanBeNull] out MissingWallComparisonResult retResult)
		{
			foreach (var result in this)
			{
				if (result.MissingWallIndex2 != null && result.MissingWallIndex2 == index)
				{
					retResult = result;
					return true;
				}
			}
			retResult = null;
			return false;
		}

		public bool HasDifferences()
		{
			foreach (var result in this)
			{
				if (result.HasDifferences())
				{
					return true;
				}
			}
			return false;
		}
    }
}
