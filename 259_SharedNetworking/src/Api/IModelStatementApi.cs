using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// API to create/modify/delete a model statement 
    /// </summary>
    public interface IModelStatementApi
    {
        /// <summary>
        /// Create a new model statement record
        /// </summary>
        /// <param name="request"></param>
        /// <param name="instanceId"></param>
        [Post("/modelstatement")]
        Task<BaseResponse> Create([Body(BodySerializationMethod.Default)] ModelStatementRequest request, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Delete an model statement record
        /// </summary>
        /// <param name="byInstance"></param>
        /// <param name="profile"></param>
        /// <param name="name"></param>
        /// <param name="instanceId">InstanceId for authorization</param>
        [Delete("/modelstatement")]
        Task<BaseResponse> Delete([AliasAs("byInstance")] bool byInstance, [AliasAs("profile")] string profile,
            [AliasAs("name")] string name, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Update an existing model statement
        /// </summary>
        /// <param name="byInstance"></param>
        /// <param name="profile"></param>
        /// <param name="name"></param>
        /// <param name="request"></param>
        /// <param name="instanceId"></param>
        [Put("/modelstatement")]
        Task<BaseResponse> Update([AliasAs("byInstance")] bool byInstance, [AliasAs("existingRecordProfile")] string profile,
            [AliasAs("existingRecordName")] string name, [Body(BodySerializationMethod.Default)] ModelStatementRequest request,
            [Header("InstanceId")] int? instanceId = null);
    }
}
