using Refit;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// API to create/modify/delete a Profile List 
    /// </summary>
    public interface IProfileListApi
    {
        /// <summary>
        /// Create a new profile list record
        /// </summary>
        /// <param name="profileListRequest"></param>
        /// <param name="instanceId"></param>
        [Post("/profilelist")]
        Task<BaseResponse> Create([Body(BodySerializationMethod.Default)] ProfileListRequest profileListRequest, [Header("InstanceId")] int? instanceId = null);
        /// <summary>
        /// Delete an profile list record
        /// </summary>
        /// <param name="byInstance"></param>
        /// <param name="type"></param>
        /// <param name="profile"></param>
        /// <param name="code"></param>
        [Delete("/profilelist")]
        Task<BaseResponse> Delete([AliasAs("byInstance")] bool byInstance, [AliasAs("type")] ProfileListType type, [AliasAs("profile")] string profile,[AliasAs("code")] string code); 
        
        /// <summary>
        /// Update an existing profile list
        /// </summary>
        /// <param name="byInstance"></param>
        /// <param name="existingRecordType"></param>
        /// <param name="existingRecordCode"></param>
        /// <param name="existingRecordProfile"></param>
        /// <param name="profileListRequest"></param>
        /// <param name="instanceId"></param>
        [Put("/profilelist")]
        Task<BaseResponse> Update([AliasAs("byInstance")] bool byInstance, 
            [AliasAs("existingRecordType")]ProfileListType existingRecordType,[AliasAs("existingRecordCode")] string existingRecordCode,
            [AliasAs("existingRecordProfile")] string existingRecordProfile,
            [Body(BodySerializationMethod.Default)] ProfileListRequest profileListRequest, [Header("InstanceId")] int? instanceId = null);
    }
}
