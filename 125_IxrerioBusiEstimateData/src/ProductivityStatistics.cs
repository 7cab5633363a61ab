// ProductivityStatistics: the tree lacks the class. Written from its callers in this part (EstData's line-item
// insert and unit-cost change), which report each line item added, with how it was added, and each automatched
// item priced, each item once; listeners that keep productivity statistics subscribe to its events.
using System;

namespace Ixrerio.Busi.EstimateData
{
    public static class ProductivityStatistics
    {
        /// <summary>
        /// Raised for each line item added to an estimate, with how it was added.
        /// </summary>
        public static event Action<EstData, ProductivityAddItemMethod> ItemAddedToEstimate;

        /// <summary>
        /// Raised for each automatched line item priced in an estimate.
        /// </summary>
        public static event Action<EstData> ItemPricedInEstimate;

        public static void ItemAdded(EstData estData, ProductivityAddItemMethod addMethod)
        {
            ItemAddedToEstimate?.Invoke(estData, addMethod);
        }

        public static void ItemPriced(EstData estData)
        {
            ItemPricedInEstimate?.Invoke(estData);
        }
    }
}
