/*
 * A SysSortedList of LabelFilters to CategoryList, adding no members of its own.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Busi
{
    public class CategoryCache : SysSortedList<LabelFilters, CategoryList>
    {
    }
}
