/*
 * Request naming a grouping type, profile and code, scoped by instance id and Xid.
 */
using Jalterel.Core.Project;

namespace Ixrerio.Data.NetworkingModels
{
    public class GroupCodeRequest
    {
      public GroupingType Type { get; set; }

        public string Profile { get; set; }

        public int InstanceId { get; set; }

        public string Code { get; set; }

        public long Xid { get; set; }
    }
}
