/*
 * Refit contract to create, delete and update contacts. Delete and update locate the existing
 * record through a byInstance flag and its base contact type and code in the path.
 */
using Refit;
using RefitInternalGenerated;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using ITM = Ixrerio.Interface.ITables;

namespace Shared.Networking.Api
{
    [Preserve(AllMembers = true)]
    public interface IContactApi
    {
        [Put ("/api/contacts")]
        Task<BaseResponse> Create ([Body] ContactRequest contactRequest, [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instanceId);

        [Delete ("/api/contacts/{byInstance}/{type}/{code}/{?instanceId}")]
        Task<BaseResponse> Delete (
            bool byInstance,
            ITM.ContactBaseTypeEnum type,
            string code,
            [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instanceId
        );

        /// <summary>
        /// The existing type and code identify the stored record, and the ContactRequest body
        /// carries the values to write.
        /// </summary>
        [Post ("/api/contacts/{byInstance}/{existingRecordType}/{existingRecordCode}/{?instanceId}")]
        Task<BaseResponse> Update (
            bool byInstance,
            ITM.ContactBaseTypeEnum existingRecordType,
            string existingRecordCode,
            [Body] ContactRequest contactRequest,
            [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instanceId
        );
    }
}
