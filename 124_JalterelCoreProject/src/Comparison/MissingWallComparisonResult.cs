/*
 * Records how one missing wall from the first estimate pairs with one from the second, by index.
 * Either index may be null. Each index setter recomputes ComparisonType, so the type always
 * follows which indexes are present. The four difference flags are set separately by the caller
 * and only mean something for a matched pair. MissingWallComparisonResults collects these records
 * for one subroom and offers scans by either index plus a subroom-wide HasDifferences.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Project.Comparison
{
    public class MissingWallComparisonResult
    {
        #region Fields

        /// <summary>
        /// Null means the wall has no counterpart on this side.
        /// </summary>
        private int? _missingWallIdx1;
        private int? _missingWallIdx2;

        #endregion

        #region Properties and Indexers

        /// <summary>
        /// Derived only through SetComparisonType, never set directly, so it cannot drift from the
        /// two indexes.
        /// </summary>
        public ComparisonType ComparisonType { get; private set; }

        public bool TypeDiffers { get; set; }
        public bool QuantityDiffers { get; set; }
        public bool DimensionsDiffer { get; set; }
        public bool OpensIntoDiffers { get; set; }

        public int? MissingWallIndex1
        {
            get { return _missingWallIdx1; }
            set
            {
                _missingWallIdx1 = value;
                SetComparisonType();
            }
        }

        public int? MissingWallIndex2
        {
            get { return _missingWallIdx2; }
            set
            {
                _missingWallIdx2 = value;
                SetComparisonType();
            }
        }

        #endregion // Properties and Indexers

        #region Methods

        public bool HasDifferences()
        {
            // An added or removed wall always counts as a difference, whatever its flags say.
            if (ComparisonType != ComparisonType.Matched)
            {
                return true;
            }

            return TypeDiffers || QuantityDiffers || DimensionsDiffer || OpensIntoDiffers;
        }

        void SetComparisonType()
        {
            // Both indexes present gives Matched. So does neither present: a result with no
            // indexes set still reports Matched. Setting index 1 and then index 2 passes through
            // Removed before ending at Matched.
            if (!MissingWallIndex1.HasValue && MissingWallIndex2.HasValue)
            {
                ComparisonType = ComparisonType.Added;
                return;
            }
            if (MissingWallIndex1.HasValue && !MissingWallIndex2.HasValue)
            {
                ComparisonType = ComparisonType.Removed;
                return;
            }

            ComparisonType = ComparisonType.Matched;
        }

        #endregion // Methods
    }

    public class MissingWallComparisonResults : List<MissingWallComparisonResult>
    {
        #region Methods

        /// <summary>
        /// Gets the Missing Wall Comparison result by the index of the missing wall in Est1
        /// </summary>
        public bool GetByEst1MissingWallIndex(int index, out MissingWallComparisonResult retResult)
        {
            // Linear scan that returns the first result in list order whose first index equals
            // index; retResult is null when the method returns false.
            foreach (MissingWallComparisonResult result in this)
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

        /// <summary>
        /// Gets the Missing Wall Comparison result by the index of the missing wall in Est2
        /// </summary>
        public bool GetByEst2MissingWallIndex(int index, out MissingWallComparisonResult retResult)
        {
            foreach (MissingWallComparisonResult result in this)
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
            return this.Any(mwResult => mwResult.HasDifferences());
        }

        #endregion // Methods
    }
}
