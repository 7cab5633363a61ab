/*
 * Records how one component from the first estimate pairs with one from the second, with flags for
 * apply, hours and rate differences. Setting either ID recomputes ComparisonType, so it always
 * follows the current pair of IDs. The three flags are set separately by the caller.
 */
using System;

namespace Jalterel.Core.Project.Comparison
{
    public class BSCComparisonResult
    {
        #region Private data members

        private Int32? _cmpID1;
        private Int32? _cmpID2;

        #endregion

        #region Public information

        public ComparisonType ComparisonType { get; private set; }
        public Boolean ApplyDiffers { get; set; }
        public Boolean HoursDiffer { get; set; }
        public Boolean RateDiffers { get; set; }

        public Int32? ComponentID1
        {
            get { return _cmpID1; }
            set
            {
                _cmpID1 = value;
                SetComparisonType();
            }
        }

        public Int32? ComponentID2
        {
            get { return _cmpID2; }
            set
            {
                _cmpID2 = value;
                SetComparisonType();
            }
        }

        #endregion

        #region Public methods

        public Boolean HasDifferences()
        {
            // A non-Matched type counts as a difference even when all three flags are false.
            return (ComparisonType != ComparisonType.Matched) || this.ApplyDiffers || this.HoursDiffer || this.RateDiffers;
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Only ID2 present gives Added and only ID1 gives Removed. Both present, or both null,
        /// give Matched, so a result with neither ID still counts as Matched.
        /// </summary>
        private void SetComparisonType()
        {
            if (!_cmpID1.HasValue && _cmpID2.HasValue)
            {
                ComparisonType = ComparisonType.Added;
            }
            else if (_cmpID1.HasValue && !_cmpID2.HasValue)
            {
                ComparisonType = ComparisonType.Removed;
            }
            else
            {
                ComparisonType = ComparisonType.Matched;
            }
        }
        #endregion
    }
}
