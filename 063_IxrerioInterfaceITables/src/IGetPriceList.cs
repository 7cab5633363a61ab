/*
 * Declares price-list access keyed by PriceListKey: an add-or-update with a nullable exists flag,
 * a read through an out parameter, and a key lookup by filter.
 */
using System.Collections.Generic;

namespace Ixrerio.Interface.ITables
{
    public interface IGetPriceList
    {
        bool AddOrUpdate(bool? exists, PriceListKey key, PriceListData data);
        bool Get(PriceListKey key, out PriceListData data);
        List<PriceListKey> GetKeys(PriceListFilter filter);
    }
}
