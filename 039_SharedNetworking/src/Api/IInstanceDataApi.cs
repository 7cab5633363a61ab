/*
 * Refit contract for create, delete and update of instance data at /instancedata, each returning a
 * BaseResponse with an optional InstanceId header.
 */
using Core.Interface.ITables;
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IInstanceDataApi
    {
        [Post("/instancedata")]
        Task<BaseResponse> Create([Body]InstanceDataRequest request, [Header("InstanceId")]int? instance = null);

        /// <summary>
        /// Delete names the record by instance id, xid, InstanceDataType and code as query values;
        /// Update uses the same key with an orig prefix and sends the replacement in the body.
        /// </summary>
        [Delete("/instancedata")]
        Task<BaseResponse> Delete(int instanceId, long xid, InstanceDataType type, string code, [Header("InstanceId")]int? instance = null);

        [Put("/instancedata")]
        Task<BaseResponse> Update(int origInstanceId, long origXid, InstanceDataType origType, string origCode, [Body]InstanceDataRequest request, [Header("InstanceId")]int? instance = null);
    }
}
