/*
 * Refit client for contact create, update and delete calls, each of which takes an optional
 * InstanceId header.
 */
using System.Net.Http;
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Networking.Api
{
    public interface IContactApi
    {
        [Post("/contact")]
        Task<BaseResponse> Create(
            [Body] ContactRequest contactRequest,
            [Header("InstanceId")] int? instanceId = null
        );
        
        [Delete("/contact")]
        Task<BaseResponse> Delete(
            bool byInstance,
            ContactBaseTypeEnum type,
            string code,
            [Header("InstanceId")] int? instanceId = null
        );
        
        /// <summary>
        /// byInstance and the existing type and code go in the query string to pick the record to
        /// change, while the body carries its new values.
        /// </summary>
        [Put("/contact")]
        Task<BaseResponse> Update(
            bool byInstance,
            ContactBaseTypeEnum existingRecordType,
            string existingRecordCode,
            [Body] ContactRequest contactRequest, 
            [Header("InstanceId")] int? instanceId = null
        );
    }
}
