using Refit;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// API to create/modify/delete instance Data
    /// </summary>
    public interface IInstanceDataApi
    {
        /// <summary>
        /// Create a new instance data record
        /// </summary>
        /// <param name="request"></param>
        /// <param name="instance"></param>
        [Post("/instancedata")]
        Task<BaseResponse> Create([Body(BodySerializationMethod.Default)] InstanceDataRequest request, [Header("InstanceId")] int? instance = null);

        /// <summary>
        /// Delete an instance data record
        /// </summary>
        /// <param name="instanceId"></param>
        /// <param name="xid"></param>
        /// <param name="type"></param>
        /// <param name="code"></param>
        /// <param name="instance">InstanceId for authorization</param>
        [Delete("/instancedata")]
        Task<BaseResponse> Delete([AliasAs("instanceId")] int instanceId, [AliasAs("xid")] long xid, [AliasAs("type")]InstanceDataType type, [AliasAs("code")] string code, [Header("InstanceId")] int? instance = null);

        /// <summary>
        /// Update an existing instance data
        /// </summary>
        /// <param name="origInstanceId">Original Instance ID</param>
        /// <param name="origXid">Original Xid</param>
        /// <param name="origType">Original Type</param>
        /// <param name="origCode">Original Code</param>
        /// <param name="request"></param>
        /// <param name="instance"></param>
        [Put("/instancedata")]
        Task<BaseResponse> Update([AliasAs("origInstanceId")] int origInstanceId, [AliasAs("origXid")] long origXid,
            [AliasAs("origType")] InstanceDataType origType, [AliasAs("origCode")] string origCode,
            [Body(BodySerializationMethod.Default)] InstanceDataRequest request, [Header("InstanceId")] int? instance = null);
    }
}
