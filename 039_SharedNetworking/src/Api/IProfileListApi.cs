/*
 * Refit contract for create, delete and update of profile lists at /profilelist, each returning a
 * BaseResponse.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Core.Interface.ITables;

namespace Shared.Networking.Api
{
    public interface IProfileListApi
    {
        [Post("/profilelist")]
        Task<BaseResponse> Create([Body] ProfileListRequest profileListRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// A record is keyed by byInstance, ProfileListType, profile and code, all sent as query
        /// values.
        /// </summary>
        [Delete("/profilelist")]
        Task<BaseResponse> Delete(bool byInstance, ProfileListType type, string profile, string code);

        /// <summary>
        /// Update sends the same key under existingRecord-prefixed names and puts the new record in
        /// the body.
        /// </summary>
        [Put("/profilelist")]
        Task<BaseResponse> Update(bool byInstance, ProfileListType existingRecordType, string existingRecordCode, string existingRecordProfile, [Body] ProfileListRequest profileListRequest, [Header("InstanceId")] int? instanceId = null);
    }
}
