/*
 * Refit contract for create, delete and update of process activities at /process/activity, each
 * returning a BaseResponse with an optional InstanceId header.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IProcessActivityApi
    {
        [Post("/process/activity")]
        Task<BaseResponse> Create([Body]ProcessActivityRequest request, [Header("InstanceId")]int? instanceId = null);

        /// <summary>
        /// A record is keyed by byInstance together with its process and activity names, all sent
        /// as query values.
        /// </summary>
        [Delete("/process/activity")]
        Task<BaseResponse> Delete(bool byInstance, string process, string activity, [Header("InstanceId")]int? instanceId = null);

        [Put("/process/activity")]
        Task<BaseResponse> Update(bool byInstance, string process, string activity, [Body]ProcessActivityRequest request, [Header("InstanceId")]int? instanceId = null);
    }
}
