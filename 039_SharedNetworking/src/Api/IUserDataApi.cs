/*
 * Declares the Refit contract for creating, updating and deleting user data records.
 */
namespace Shared.Networking.Api
{
    using System.Threading.Tasks;

    using Refit;

    using Ixrerio.Data.NetworkingModels;

    public interface IUserDataApi
    {
        [Post("/userdata")]
        Task<BaseResponse> Create([Body] UserDataRequest userDataRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// The unattributed values identify the record by name in the query. The query instanceId
        /// is separate from the InstanceId header taken from instance.
        /// </summary>
        [Delete("/userdata")]
        Task<BaseResponse> Delete(int instanceId, long xid, string code, string type, string userCode, [Header("InstanceId")] int? instance = null);

        /// <summary>
        /// The orig values locate the current record, while the body holds its replacement.
        /// </summary>
        [Put("/userdata")]
        Task<BaseResponse> Update(
            int origInstanceId,
            long origXid,
            string origCode,
            string origType,
            string origUserCode,
            [Body] UserDataRequest userDataRequest,
            [Header("InstanceId")] int? instance = null);
    }
}
