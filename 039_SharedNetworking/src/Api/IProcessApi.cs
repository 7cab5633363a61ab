/*
 * Refit contract for create, delete and update of processes at /Process, returning BaseResponse
 * and taking an optional InstanceId header.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IProcessApi
    {
        [Post("/Process")]
        Task<BaseResponse> Create([Body]ProcessRequest processRequest, [Header("InstanceId")] int? instanceId = null);

        [Delete("/Process")]
        Task<BaseResponse> Delete(string processName, bool byInstance, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// existingProcessName picks the process to replace, and the body holds its new definition.
        /// </summary>
        [Put("/Process")]
        Task<BaseResponse> Update(string existingProcessName, bool byInstance, [Body]ProcessRequest ProcessRequest, [Header("InstanceId")] int? instanceId = null);
    }
}
