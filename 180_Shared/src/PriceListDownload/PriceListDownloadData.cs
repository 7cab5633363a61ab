/*
 * Holds the inputs for one price list download and derives a PriceListDownloadKey from them. The
 * key is built from PLKey when it is set, and otherwise from the country and postal code.
 */
using Ixrerio.Interface.ITables;

namespace Shared.PriceListDownload
{
    public class PriceListDownloadData
    {
        PriceListDownloadKey _key;

        public IXm8State Xm8State { get; set; }
        public PriceListKey PLKey { get; set; }
        public string Profile { get; set; }
        public string FendanexID { get; set; }
        public string PriceListCountry { get; set; }
        public string PriceListPostalCode { get; set; }

        public PriceListDownloadKey Key
        {
            get
            {
                // The key is cached on first read, so later changes to PLKey, PriceListCountry or
                // PriceListPostalCode do not alter it.
                if (_key != null)
                    return _key;

                _key = PLKey != null
                            ? new PriceListDownloadKey(PLKey)
                            : PriceListDownloadKey.CreatePostal(PriceListCountry, PriceListPostalCode);
                return _key;
            }
        }
    }
}
