using Refit;
using Ixrerio.Interface.ITables;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// API to create/modify/delete profile Data
    /// </summary>
    public interface IProfileDataApi
    {
        /// <summary>
        /// Create a new profile data record
        /// </summary>
        /// <param name="profileDataRequest"></param>
        /// <param name="instanceId"></param>
        [Post("/profiledata")]
        Task<BaseResponse> Create([Body(BodySerializationMethod.Default)] ProfileDataRequest profileDataRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Delete an profile data record
        /// </summary>
        /// <param name="instanceId"></param>
        /// <param name="xid"></param>
        /// <param name="profile"></param>
        /// <param name="type"></param>
        /// <param name="code"></param>
        /// <param name="instance">InstanceId for authorization</param>
        [Delete("/profiledata")]
        Task<BaseResponse> Delete([AliasAs("instanceId")] int instanceId, [AliasAs("xid")] long xid, [AliasAs("profile")] string profile, [AliasAs("type")] ProfileDataTypeEnum type, [AliasAs("code")] string code, [Header("InstanceId")] int? instance = null);

        /// <summary>
        /// Update an existing profile data
        /// </summary>
        /// <param name="origInstanceId">Original Instance ID</param>
        /// <param name="origXid">Original Xid</param>
        /// <param name="origProfile">Original Profile</param>
        /// <param name="origType">Original Type</param>
        /// <param name="origCode">Original Code</param>
        /// <param name="profileDataRequest"></param>
        /// <param name="instance"></param>
        [Put("/profiledata")]
        Task<BaseResponse> Update([AliasAs("origInstanceId")] int origInstanceId, [AliasAs("origXid")] long origXid,
            [AliasAs("origProfile")] string origProfile, [AliasAs("origType")] ProfileDataTypeEnum origType,
            [AliasAs("origCode")] string origCode,
            [Body(BodySerializationMethod.Default)] ProfileDataRequest profileDataRequest, [Header("InstanceId")] int? instance = null);
    }
}
