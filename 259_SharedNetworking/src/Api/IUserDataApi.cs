/*
 * Declares Refit create, delete and update calls for user data records.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IUserDataApi
    {
        [Post("/user/data")]
        Task<BaseResponse> Create([Body] UserDataRequest userDataRequest, [Header("InstanceId")] int? instanceId);

        /// <summary>
        /// The record is identified by query values, and instance is sent in the query string as
        /// well, not as the header that Create uses.
        /// </summary>
        [Delete("/user/data")]
        Task<BaseResponse> Delete(int instanceId, long xid, string code, string type, string userCode, [Query(CollectionFormat.Multi)] int? instance);

        /// <summary>
        /// The orig-prefixed values locate the record to replace, and the new values go in the
        /// body.
        /// </summary>
        [Put("/user/data")]
        Task<BaseResponse> Update(int origInstanceId, long origXid, string origCode, string origType, string origUserCode, [Body] UserDataRequest userDataRequest, [Query(CollectionFormat.Multi)] int? instance);
    }
}
