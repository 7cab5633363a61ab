/*
 * Declares Refit create, update and delete calls for user profile data on /UserProfileData, each
 * with an optional InstanceId header.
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
        [Post("/UserProfileData")]
        Task<BaseResponse> Create([Body] UserProfileDataRequest userProfileDataRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// The existing record is identified by query values, including the UserProfileDataType
        /// enum and userCode, while the replacement data travels in the body.
        /// </summary>
        [Put("/UserProfileData")]
        Task<BaseResponse> Update(
            int origInstanceId, 
            long origXid,
            string origProfile,
            UserProfileDataType origType,
            string origCode,
            string userCode,
            [Body]UserProfileDataRequest userProfileDataRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// As with update, the record is identified by query values; the int instanceId is one of
        /// them, while the separate instance argument only sets the InstanceId header.
        /// </summary>
        [Delete("/UserProfileData")]
        Task<BaseResponse> Delete(
            int instanceId, 
            long xid, 
            string profile, 
            UserProfileDataType type, 
            string code, 
            string userCode,
            [Header("InstanceId")] int? instance = null);


    }
}
