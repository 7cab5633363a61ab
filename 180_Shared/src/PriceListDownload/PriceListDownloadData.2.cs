/*
 * Carries the state that download steps pass along and change. The derived Key is postal while
 * country and postal code are both set, and is otherwise built from PLKey, so a postal download
 * keeps the same key after a step fills in PLKey.
 */
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Shared.PriceListDownload
{
    public class PriceListDownloadData
    {
        public PriceListKey PLKey { get; set; }

        public IXm8State Xm8State { get; set; }

        public string PriceListCountry { get; set; }

        public string PriceListPostalCode { get; set; }

        public string Profile { get; set; } = "--";

        public string FendanexID { get; set; }

        public PriceListDownloadKey Key
        {
            get
            {
                if (!PriceListCountry.IsNullOrEmpty() && !PriceListPostalCode.IsNullOrEmpty())
                {
                    return PriceListDownloadKey.CreatePostal(PriceListCountry, PriceListPostalCode);
                }

                return new PriceListDownloadKey(PLKey);
            }
        }
    }
}
