/*
 * Carries profile code, project code, and price list name and culture for a pack-out smart object
 * acceptance request.
 */
using Newtonsoft.Json.Serialization;

namespace Ixrerio.Data.NetworkingModels
{
    public class AcceptPackOutSmartObjectRequest
    {
        public string ProfileCode { get; set; }
        public string ProjectCode { get; set; }
        public string PriceListName { get; set; }
        public string PriceListCulture { get; set; }
    }
}
