/*
 * Status update for an instance being created: message text, status value and numeric instance id.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class CreateInstanceStatusMessage
    {
        public string Message { get; set; }
        public CreateInstanceStatusEnum Status { get; set; }
        public int InstanceId { get; set; }
    }
}
