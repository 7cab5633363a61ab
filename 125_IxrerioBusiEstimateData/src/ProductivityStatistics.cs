// ProductivityStatistics: the tree lacks the class. Written from its callers in this part (EstData's line-item
// insert and unit-cost change), which report each line item added, with how it was added, and each automatched
// item priced, each item once; listeners that keep productivity statistics subscribe to its events.
// Not static: 041's estimate status bar holds one per estimate (ProductivityStatistics-typed property and parameter);
// of the per-estimate members its callers name, Dispatcher is written (041 sets it); CreateNew, SaveStats and UnhookEvents
// are not written yet.
using System;

namespace Ixrerio.Busi.EstimateData
{
    public class ProductivityStatistics
    {
        /// <summary>
        /// The dispatcher of the thread that built the estimate's status bar (set by 041's EstimateStatusBarModel).
        /// </summary>
        public System.Windows.Threading.Dispatcher Dispatcher { get; set; }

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
