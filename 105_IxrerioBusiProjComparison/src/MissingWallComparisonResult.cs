/*
 * Holds the outcome for one missing wall: which side's index it carries, the comparison type
 * derived from those indexes, and the per-property difference flags.
 */
using Core.Sys;

namespace Ixrerio.Busi.ProjComparison
{
    public class MissingWallComparisonResult
	{
	    private int? _missingWallIdx1;
	    private int? _missingWallIdx2;

		public ComparisonType ComparisonType { get; private set; }
	    public bool TypeDiffers { get; set; }
	    public bool QuantityDiffers { get; set; }
	    public bool DimensionsDiffer { get; set; }
	    public bool OpensIntoDiffers { get; set; }

		[CanBeNull]
		public int? MissingWallIndex1
		{
		    get { return _missingWallIdx1; }
		    set
		    {
			    _missingWallIdx1 = value;
				SetComparisonType();
		    }
		}

		[CanBeNull]
		public int? MissingWallIndex2
		{
		    get { return _missingWallIdx2; }
		    set
		    {
			    _missingWallIdx2 = value;
			    SetComparisonType();
		    }
		}

		/// <summary>
		/// Added and Removed results always count as differences; Matched results count only when a
		/// flag is set.
		/// </summary>
		public bool HasDifferences()
	    {
		    if (ComparisonType != ComparisonType.Matched)
		    {
				return true;
		    }
		    return TypeDiffers || QuantityDiffers || DimensionsDiffer || OpensIntoDiffers;
	    }

		/// <summary>
		/// Runs on every index assignment: index 1 alone gives Removed, index 2 alone gives Added,
		/// and both or neither give Matched.
		/// </summary>
		private void SetComparisonType()
		{
			if (MissingWallIndex1 == null && MissingWallIndex2 != null)
			{
				ComparisonType = ComparisonType.Added;
			}
			else if (MissingWallIndex1 != null && MissingWallIndex2 == null)
			{
				ComparisonType = ComparisonType.Removed;
			}
			else
			{
				ComparisonType = ComparisonType.Matched;
			}
		}
    }
}
