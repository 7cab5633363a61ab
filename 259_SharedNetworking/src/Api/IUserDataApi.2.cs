/*
 * Declares Refit create, update and delete calls for user data on /userdata, each with an optional
 * InstanceId header.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IUserDataApi
    {
        [Post("/userdata")]
        Task<BaseResponse> Create([Body] UserDataRequest userDataRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// The int instanceId here is a query value that identifies the record; it is separate from
        /// the optional instance argument, which only sets the InstanceId header.
        /// </summary>
        [Delete("/userdata")]
        Task<BaseResponse> Delete(int instanceId, long xid, string code, string type, string userCode, [Header("InstanceId")] int? instance = null);

        [Put("/userdata")]
        Task<BaseResponse> Update(
            int origInstanceId, 
            long origXid, 
            string origCode, 
            string origType, 
            string origUserCode,
            [Body] UserDataRequest userDataRequest, [Header("InstanceId")] int? instance = null);
    }
}
