/*
 * A sorted list from LabelFilters to CategoryList, adding only a constructor.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Busi
{
    public class CategoryCache : SysSortedList<LabelFilters, CategoryList>
    {
        public CategoryCache() : base() { }
    }
}
