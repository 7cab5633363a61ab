/*
 * Refit contract to create, delete, update and look up companies. Create sends the company as a
 * PUT body, while delete and update address an existing record by instance id, xid, type and code
 * in the path.
 */
using Refit;
using RefitInternalGenerated;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Shared.Logging;
using Core.Interface.ITables;
using System.Net.Http;
using ITM = Ixrerio.Interface.ITables;

namespace Shared.Networking.Api
{
    [Preserve(AllMembers = true)]
    public interface ICompanyApi
    {
        [Put("/api/companies")]
        Task<BaseResponse> Create ([Body] CompanyRequest companyRequest, [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instanceId);

        [Delete ("/api/companies/{instanceId}/{xid}/{companyType}/{code}")]
        Task<BaseResponse> Delete (
            int instanceId,
            long xid,
            string companyType,
            string code,
            [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instance
        );

        /// <summary>
        /// The path carries the record's original type and code, so the record can still be found
        /// when the body holds a changed type or code.
        /// </summary>
        [Post ("/api/companies/{instanceId}/{xid}/{originalType}/{originalCode}")]
        Task<BaseResponse> Update (
            int instanceId,
            long xid,
            string originalType,
            string originalCode,
            [Body] CompanyRequest companyRequest,
            [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instance
        );

        [Get ("/api/companies/info/{keycode}")]
        Task<CompanyInfo> GetCompanyInfo (string keycode);
    }
}
