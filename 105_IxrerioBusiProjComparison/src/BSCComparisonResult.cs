/*
 * Records the comparison of one BSC component: which side holds it, and whether its apply type,
 * hours or rate differ.
 */
namespace Ixrerio.Busi.ProjComparison
{
    public class BSCComparisonResult
    {
        private int? _cmpID1;
        private int? _cmpID2;

        public ComparisonType ComparisonType { get; private set; }
        public bool ApplyDiffers { get; set; }
        public bool HoursDiffer { get; set; }
        public bool RateDiffers { get; set; }

        [Core.Sys.CanBeNull]
        public int? ComponentID1 { get { return _cmpID1; } set { _cmpID1 = value; SetComparisonType(); } }

        [Core.Sys.CanBeNull]
        public int? ComponentID2 { get { return _cmpID2; } set { _cmpID2 = value; SetComparisonType(); } }

        /// <summary>
        /// Added or removed components always count as differences; matched ones count only when
        /// one of the three flags is set.
        /// </summary>
        public bool HasDifferences()
        {
            if (ComparisonType != ComparisonType.Matched)
            {
                return true;
            }

            return ApplyDiffers || HoursDiffer || RateDiffers;
        }

        private void SetComparisonType()
        {
            if (_cmpID1 == null && _cmpID2 != null)
            {
                ComparisonType = ComparisonType.Added;
            }
            else if(_cmpID1 != null && _cmpID2 == null)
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
