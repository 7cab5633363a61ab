
/*
 * Appends another set's items, with maxItems capping the total including existing items; -1 means
 * no cap. Example: 3 existing items, a cap of 5 and 4 incoming items adds only 2.
 */
namespace Jalterel.Core.Project.Extensions
{
    public static class SearchResultItemsExtensions
    {
        public static void Add(this ISearchResultItems self, ISearchResultItems other, int maxItems = -1)
        {
            var itemsAdded = self.Items.Count;
            foreach(var item in other.Items)
            {
                if(maxItems != -1 && itemsAdded >= maxItems)
                {
                    return;
                }

                self.Items.Add(item);
                itemsAdded++;
            }
        }
    }
}
