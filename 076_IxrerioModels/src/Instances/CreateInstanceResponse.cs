/*
 * Holds three strings from an instance creation: error text, error code and instance id.
 */
namespace Ixrerio.Models.Instances
{
    public class CreateInstanceResponse
    {
        public string ErrorString { get; set; }
        public string ErrorCode { get; set; }
        public string InstanceId { get; set; }
    }
}
