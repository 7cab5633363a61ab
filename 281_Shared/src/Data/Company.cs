/*
 * Company name and network address, mapped to lowercase JSON keys for Newtonsoft.
 */
using Newtonsoft.Json;

namespace Shared.Data
{
    public class Company
    {
        [JsonProperty("name")]
        public string Name;

        [JsonProperty("xactnetaddress")]
        public string XactNetAddress;
    }
}
