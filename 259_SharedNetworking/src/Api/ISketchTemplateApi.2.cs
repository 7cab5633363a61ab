/*
 * Declares Refit create, update and delete calls for sketch templates, all on the single
 * /sketchtemplate path and distinguished by HTTP verb.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface ISketchTemplateApi
    {
        [Post("/sketchtemplate")]
        Task<BaseResponse> Create([Body]SketchTemplateRequest sketchTemplateRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// The unattributed orig* arguments go to the query string to identify the existing
        /// template, and the new values travel in the body.
        /// </summary>
        [Put("/sketchtemplate")]
        Task<BaseResponse> Update(int origInstanceId, long origXid, string origName, [Body]SketchTemplateRequest sketchTemplateRequest, [Header("InstanceId")] int? instanceId = null);

        [Delete("/sketchtemplate")]
        Task<BaseResponse> Delete(int instanceId, long xid, string name, [Header("InstanceId")] int? instance = null);
    }
}
