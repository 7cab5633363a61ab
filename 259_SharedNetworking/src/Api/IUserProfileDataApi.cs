/*
 * Declares Refit create, update and delete calls for user profile data, where each record is keyed
 * by instance, xid, profile, type, code and user code.
 */
using System.Threading.Tasks;
using Refit;
using Shared.Networking.DataModel;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Networking.Api
{
    public interface IUserProfileDataApi
    {
        [Post("/user/profiledata")]
        Task<BaseResponse> Create([Body] UserProfileDataRequest userProfileDataRequest, [Header("InstanceId")] int? instanceId);

        /// <summary>
        /// Both origInstanceId and the trailing instanceId argument go in the query string under
        /// their own names; only Create sends an InstanceId header.
        /// </summary>
        [Put("/user/profiledata")]
        Task<BaseResponse> Update(int origInstanceId, long origXid, string origProfile, UserProfileDataType origType, string origCode, string userCode, [Body] UserProfileDataRequest userProfileDataRequest, [Query(CollectionFormat.Multi)] int? instanceId);

        /// <summary>
        /// Here the extra value is sent under the query key instance, next to the instanceId that
        /// identifies the record.
        /// </summary>
        [Delete("/user/profiledata")]
        Task<BaseResponse> Delete(int instanceId, long xid, string profile, UserProfileDataType type, string code, string userCode, [Query(CollectionFormat.Multi)] int? instance);
    }
}
