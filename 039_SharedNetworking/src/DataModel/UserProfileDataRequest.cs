/*
 * Request body for one user-profile data item: owner identifiers, a typed code and description,
 * and a byte payload.
 */
using Ixrerio.Interface.ITables;

namespace Shared.Networking.DataModel
{
    public class UserProfileDataRequest
    {
        public string Profile { get; set; }
        public string UserCode { get; set; }
        public UserProfileDataType Type { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public byte[] ByteData { get; set; }
        public int InstanceId { get; set; }
        public long Xid { get; set; }
    }
}
