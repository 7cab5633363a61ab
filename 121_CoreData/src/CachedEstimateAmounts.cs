using System.Collections.Generic;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// This is a place to cache amounts from the estimate.  The idea is so information can be quickly
    /// pulled from here rather than having to use the estimate calculator.  The caller must determine when
    /// to refresh items on their own.
    /// </summary>
    public class CachedEstimateAmounts : Dictionary<EstimateAmountsType, object>
    {
        /// <summary>
        /// Every type except None is pre-seeded with null. A null entry therefore means "not cached
        /// yet", and the indexer never throws a missing-key error for a valid type.
        /// </summary>
        public CachedEstimateAmounts()
        {
            foreach (EstimateAmountsType eat in SysEnum<EstimateAmountsType>.GetValues(typeof(EstimateAmountsType)))
            {
                if (eat == EstimateAmountsType.None)
                    continue;
                Add(eat, null);
            }
        }
    }
}
