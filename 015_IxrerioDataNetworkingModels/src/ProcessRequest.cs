/*
 * Names a process and its description, tagged with the instance and Xid.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ProcessRequest
    {
        public string ProcessName { get; set; }
        public string Description { get; set; }

        public int InstanceId { get; set; }
        public long Xid { get; set; }
    }
}
