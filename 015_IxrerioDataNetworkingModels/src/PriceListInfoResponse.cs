/*
 * Holds a price list Code and Desc, or ErrorMessage text, from a lookup.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class PriceListInfoResponse
    {
        public string Code { get; set; }
        public string Desc { get; set; }
        public string ErrorMessage { get; set; }
    }
}
