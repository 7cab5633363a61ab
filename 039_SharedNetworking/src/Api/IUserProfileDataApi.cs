/*
 * Declares the Refit contract for user profile data records, identified by instance, xid, profile,
 * type, code and user code.
 */
namespace Shared.Networking.Api
{
    using System.Threading.Tasks;

    using Refit;

    using Shared.Networking.DataModel;

    using Ixrerio.Data.NetworkingModels;
    using Ixrerio.Interface.ITables;

    public interface IUserProfileDataApi
    {
        [Post("/UserProfileData")]
        Task<BaseResponse> Create([Body] UserProfileDataRequest userProfileDataRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Every value except the body and the header is sent as a query parameter. The userCode
        /// parameter has no orig prefix, unlike the other identifiers.
        /// </summary>
        [Put("/UserProfileData")]
        Task<BaseResponse> Update(
            int origInstanceId,
            long origXid,
            string origProfile,
            UserProfileDataType origType,
            string origCode,
            string userCode,
            [Body] UserProfileDataRequest userProfileDataRequest,
            [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Uses the same identifiers as Update, except that the query instanceId is separate from
        /// the InstanceId header taken from instance.
        /// </summary>
        [Delete("/UserProfileData")]
        Task<BaseResponse> Delete(int instanceId, long xid, string profile, UserProfileDataType type, string code, string userCode, [Header("InstanceId")] int? instance = null);
    }
}
