/*
 * Sorted map from each CountryProductType to its Countries value.
 */
namespace Jalterel.Core.Project.Busi
{
    using Pricelist.Busi;
    using Jalterel.Core.Collections;

    public class CountryProductList : SysSortedList<CountryProductType, Countries>
    {
    }
}
