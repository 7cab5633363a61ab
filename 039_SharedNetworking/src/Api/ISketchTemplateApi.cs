/*
 * Refit contract for create, update and delete of sketch templates, each returning a BaseResponse
 * with an optional InstanceId header.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface ISketchTemplateApi
    {
        [Post("/sketchtemplate")]
        Task<BaseResponse> Create([Body] SketchTemplateRequest sketchTemplateRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// origInstanceId, origXid and origName pick the template to replace, and the body holds
        /// the new one.
        /// </summary>
        [Put("/sketchtemplate")]
        Task<BaseResponse> Update(int origInstanceId, long origXid, string origName, [Body] SketchTemplateRequest sketchTemplateRequest, [Header("InstanceId")] int? instanceId = null);

        [Delete("/sketchtemplate")]
        Task<BaseResponse> Delete(int instanceId, long xid, string name, [Header("InstanceId")] int? instance = null);
    }
}
