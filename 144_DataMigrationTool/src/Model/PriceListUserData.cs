/*
 * Copies every price list from _priceList28 to _priceList29 in two steps. Set28Values snapshots
 * the rows into memory, and SetIn29 writes them with AddOrUpdate. SetIn29 must run after
 * Set28Values, because _priceLists is null until then.
 */
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace DataMigrationTool.Model
{
    public class PriceListUserData
    {
        internal readonly IPriceList _priceList28;
        internal readonly IPriceList _priceList29;

        private List<PriceListData> _priceLists;

        public PriceListUserData(IPriceList priceList28, IPriceList pricelist29)
        {
            _priceList28 = priceList28;
            _priceList29 = pricelist29;
        }

        public void Set28Values()
        {
            // Each call replaces the previous snapshot instead of appending to it.
            _priceLists = new List<PriceListData>();

            PriceListData data = default(PriceListData);
            foreach (var key in _priceList28.GetKeys(null))
            {
                // Keys whose Get returns false are skipped, so the snapshot can hold fewer entries
                // than GetKeys returned.
                if (_priceList28.Get(key, ref data))
                    _priceLists.Add(data);
            }
        }

        public void SetIn29()
        {
            foreach (var priceList in _priceLists)
            {
                // The same price list object is passed as both the second and the third argument.
                _priceList29.AddOrUpdate(null, priceList, priceList);
            }
        }
    }
}
