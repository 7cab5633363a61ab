/*
 * Carries Code, Type, Profile and Description with the instance and Xid, and also inherits every
 * member of BaseResponse.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ProfileListRequest : BaseResponse
    {
        public string Code { get; set; }
        public int Type { get; set; }
        public string Profile { get; set; }
        public string Description { get; set; }

        public int InstanceId { get; set; }
        public long Xid { get; set; }
    }
}
