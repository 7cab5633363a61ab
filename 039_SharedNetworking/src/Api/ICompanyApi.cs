/*
 * Refit client for creating, updating, deleting and looking up companies. Delete and Update
 * identify the existing record by plain parameters that Refit sends as query keys (instanceId,
 * xid, type and code). These keys are separate from the optional InstanceId header, which is
 * carried in the instance argument.
 */
using System.Net.Http;
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Networking.Api
{
    public interface ICompanyApi
    {
        [Post("/company")]
        Task<BaseResponse> Create(
            [Body] CompanyRequest companyRequest,
            [Header("InstanceId")] int? instanceId = null
        );
        
        [Delete("/company")]
        Task<BaseResponse> Delete(
            int instanceId,
            long xid,
            string companyType,
            string code,
            [Header("InstanceId")] int? instance = null
        );
        
        [Put("/company")]
        Task<BaseResponse> Update(
            int instanceId,
            long xid,
            string originalType,
            string originalCode,
            [Body] CompanyRequest companyRequest, 
            [Header("InstanceId")] int? instance = null
        );
        
        /// <summary>
        /// The keycode argument fills the {keycode} route segment rather than the query string.
        /// </summary>
        [Get("/company/keycode/{keycode}")]
        Task<CompanyInfo> GetCompanyInfo(
            [AliasAs("keycode")] string keycode
        );
    }
}
