/*
 * Result of creating an instance: error text and number, and the new instance id as a string.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class CreateInstanceResponse
    {
        public string ErrorString { get; set; }
        public int ErrorCode { get; set; }
        public string InstanceId { get; set; }
    }
}
