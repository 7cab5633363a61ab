// ProductivityStatistics: the tree lacks the class. Written from its callers in this part (EstData's line-item
// insert and unit-cost change), which report each line item added, with how it was added, and each automatched
// item priced, each item once; listeners that keep productivity statistics subscribe to its events.
// Not static: 041's estimate status bar holds one per estimate (ProductivityStatistics-typed property and parameter);
// of the per-estimate members its callers name, Dispatcher is written (041 sets it), and CreateNew, SaveStats and
// UnhookEvents from 197's estimate writer (one per open estimate, saved on its timer, unhooked on exit). No part holds
// a productivity store (no table, no service): the plainest thing its callers need is an instance per estimate that
// hooks nothing, a SaveStats that reports false (nothing was saved) and an UnhookEvents with nothing to unhook.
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

        /// <summary>
        /// The per-estimate instance its writer keeps. With no store to save to, it hooks nothing (see the header).
        /// </summary>
        public static ProductivityStatistics CreateNew(EstData estData)
        {
            return new ProductivityStatistics();
        }

        /// <summary>
        /// No productivity store is in this tree, so nothing is saved and onComplete gets false.
        /// </summary>
        public void SaveStats(int totalLineItems, Action<bool> onComplete)
        {
            onComplete?.Invoke(false);
        }

        /// <summary>
        /// CreateNew hooks nothing, so there is nothing to unhook.
        /// </summary>
        public void UnhookEvents()
        {
        }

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
