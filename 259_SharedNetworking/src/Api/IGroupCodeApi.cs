using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// API to create/modify/delete a group code 
    /// </summary>
    public interface IGroupCodeApi
    {
        /// <summary>
        /// Creates a new group code 
        /// </summary>
        /// <param name="groupCodeRequest"></param>
        /// <param name="instanceId"></param>
        [Post("/groupcode")]
        Task<BaseResponse> Create([Body(BodySerializationMethod.Default)] GroupCodeRequest groupCodeRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Deletes an existing group code
        /// </summary>
        /// <param name="instanceId"></param>
        /// <param name="xid"></param>
        /// <param name="profile"></param>
        /// <param name="code"></param>
        /// <param name="instance">InstanceId for authorization</param>
        [Delete("/groupcode")]
        Task<BaseResponse> Delete([AliasAs("instanceId")] int instanceId, [AliasAs("xid")] int xid, [AliasAs("profile")] string profile, [AliasAs("code")] string code, [Header("InstanceId")] int? instance = null);

        /// <summary>
        /// Update an existing group code 
        /// </summary>
        /// <param name="origInstanceId"></param>
        /// <param name="origXid"></param>
        /// <param name="origProfile"></param>
        /// <param name="origCode"></param>
        /// <param name="groupCodeRequest"></param>
        /// <param name="instanceId"></param>
        [Put("/groupcode")]
        Task<BaseResponse> Update([AliasAs("origInstanceId")] int origInstanceId, [AliasAs("origXid")] int origXid, [AliasAs("origProfile")] string origProfile, [AliasAs("origCode")] string origCode, [Body(BodySerializationMethod.Default)] GroupCodeRequest groupCodeRequest, [Header("InstanceId")] int? instanceId = null);
    }
}
