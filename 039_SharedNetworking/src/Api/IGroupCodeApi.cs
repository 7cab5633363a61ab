/*
 * Refit contract for create, delete and update calls on /groupcode, each returning a BaseResponse
 * and taking an optional InstanceId header.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
namespace Shared.Networking.Api
{
    public interface IGroupCodeApi
    {
        [Post("/groupcode")]
        Task<BaseResponse> Create([Body] GroupCodeRequest groupCodeRequest, [Header("InstanceId")] int? instanceId = null);
        [Delete("/groupcode")]
        Task<BaseResponse> Delete(int instanceId, int xid, string profile, string code, [Header("InstanceId")] int? instance = null);
        /// <summary>
        /// The orig-prefixed query values identify the record to replace, while the body carries
        /// its new contents.
        /// </summary>
        [Put("/groupcode")]
        Task<BaseResponse> Update(int origInstanceId, int origXid, string origProfile, string origCode, [Body] GroupCodeRequest groupCodeRequest, [Header("InstanceId")] int? instanceId = null);
    }
}
