/*
 * Keeps only discount entries whose DataSetID is a non-empty suffix of the profile company code,
 * keyed by category and selector for lookup.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
    static class DiscountedItemsDocExtensions
    {
        public static SysSortedList<DiscountedItemKey, IDiscountedItem> GetItemsForDataSet(
            this IDiscountedItems discountedItems, string profileCompanyCode)
        {
            var discItemsForDataSet = new SysSortedList<DiscountedItemKey, IDiscountedItem>();

            // A null or empty company code returns an empty list, so Accumulate does nothing.
            if (string.IsNullOrEmpty(profileCompanyCode))
            {
                return discItemsForDataSet;
            }

            foreach (var item in discountedItems.Items)
            {
                var dataSetID = item.DataSetID;
                // Example: code "AB12" matches DataSetID "12" or "B12".
                if (dataSetID.Length > 0 && profileCompanyCode.EndsWith(dataSetID))
                {
                    discItemsForDataSet.Add(new DiscountedItemKey(item.CategoryCode, item.SelectorCode), item);
                }
            }

            return discItemsForDataSet;
        }
    }
}
