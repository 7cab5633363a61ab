/*
 * Response envelope carrying a GUID, a type string, a numeric timestamp and a data payload string.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ClaimXperienceResponse
    {
        public string guid { get; set; }
        public string type { get; set; }
        public long timeStamp { get; set; }
        public string data { get; set; }
    }
}
