/*
 * Refit contract for create, delete and update of profile data at /profiledata, returning
 * BaseResponse with an optional InstanceId header.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Networking.Api
{
    public interface IProfileDataApi
    {
        [Post("/profiledata")]
        Task<BaseResponse> Create([Body] ProfileDataRequest profileDataRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Records are keyed by instance id, xid, profile, ProfileDataTypeEnum value and code;
        /// Update sends that key with an orig prefix and the replacement in the body.
        /// </summary>
        [Delete("/profiledata")]
        Task<BaseResponse> Delete(int instanceId, long xid, string profile, ProfileDataTypeEnum type, string code, [Header("InstanceId")] int? instance = null);

        [Put("/profiledata")]
        Task<BaseResponse> Update(int origInstanceId, long origXid, string origProfile, ProfileDataTypeEnum origType, string origCode, [Body] ProfileDataRequest profileDataRequest, [Header("InstanceId")] int? instance = null);

    }

}
