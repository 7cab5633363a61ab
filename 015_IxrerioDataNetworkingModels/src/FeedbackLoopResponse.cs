/*
 * Reads the pre-signed URL returned under the JSON key pre_signed_url.
 */
using Newtonsoft.Json;

namespace Ixrerio.Data.NetworkingModels
{
    public class FeedbackLoopResponse
    {
        [JsonProperty("pre_signed_url")]
        public string PreSignedURL { get; set; }
    }
}
