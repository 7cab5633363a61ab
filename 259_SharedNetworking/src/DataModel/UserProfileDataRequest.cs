/*
 * Plain property bag for one user profile data entry, carrying its profile, user code, type, code,
 * description, raw bytes and identifiers.
 */
using System;
using Ixrerio.Interface.ITables;

namespace Shared.Networking.DataModel
{
    public class UserProfileDataRequest
    {
        public string Profile { get; set; }
        public string UserCode { get; set; }
        public UserProfileDataType Type { get; set; }
        public String Code { get; set; }
        public String Description { get; set; }
        public byte[] ByteData { get; set; }
        public int InstanceId { get; set; }
        public long Xid { get; set; }
    }
}
