/*
 * A response wrapping one UserRecord alongside the members of BaseResponse.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class SyncUserRecordResponse : BaseResponse
    {
        public UserRecord UserRecord { get; set; }
    }
}
