/*
 * Refit contract for create, delete and update of model statements at /modelstatement, each
 * returning a BaseResponse with an optional InstanceId header.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IModelStatementApi
    {
        [Post("/modelstatement")]
        Task<BaseResponse> Create([Body]ModelStatementRequest request, [Header("InstanceId")]int? instanceId = null);

        [Delete("/modelstatement")]
        Task<BaseResponse> Delete([AliasAs("byInstance")]bool byInstance, [AliasAs("profile")]string profile, [AliasAs("name")]string name, [Header("InstanceId")]int? instanceId = null);

        /// <summary>
        /// The existing record is found by byInstance plus the query keys existingRecordProfile and
        /// existingRecordName, and the body holds its new values.
        /// </summary>
        [Put("/modelstatement")]
        Task<BaseResponse> Update([AliasAs("byInstance")]bool byInstance, [AliasAs("existingRecordProfile")]string profile, [AliasAs("existingRecordName")]string name, [Body]ModelStatementRequest request, [Header("InstanceId")]int? instanceId = null);
    }
}
