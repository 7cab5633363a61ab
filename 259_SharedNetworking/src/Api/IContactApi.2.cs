/*
 * Declares Refit create, delete and update calls for contacts, each of which may also send an
 * InstanceId header.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Networking.Api
{
    public interface IContactApi
    {
        [Post("/contact")]
        Task<BaseResponse> Create([Body] ContactRequest contactRequest, [Header("InstanceId")] int? instanceId = null);

        [Delete("/contact")]
        Task<BaseResponse> Delete(bool byInstance, ContactBaseTypeEnum type, string code, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// The existing record is located by byInstance, type and code in the query string, while
        /// the replacement data goes in the body.
        /// </summary>
        [Put("/contact")]
        Task<BaseResponse> Update(bool byInstance, ContactBaseTypeEnum existingRecordType, string existingRecordCode, [Body] ContactRequest contactRequest, [Header("InstanceId")] int? instanceId = null);
    }
}
