/*
 * Declares Refit create, delete and update calls on the company resource, plus a lookup of company
 * info by keycode.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface ICompanyApi
    {
        [Post("/company")]
        Task<BaseResponse> Create([Body] CompanyRequest companyRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// The int instanceId is a query parameter that helps identify the record, separate from
        /// the optional instance argument sent as the InstanceId header.
        /// </summary>
        [Delete("/company")]
        Task<BaseResponse> Delete(int instanceId, long xid, string companyType, string code, [Header("InstanceId")] int? instance = null);

        [Put("/company")]
        Task<BaseResponse> Update(int instanceId, long xid, string originalType, string originalCode, [Body] CompanyRequest companyRequest, [Header("InstanceId")] int? instance = null);

        /// <summary>
        /// keycode fills the path segment of the same name.
        /// </summary>
        [Get("/company/keycode/{keycode}")]
        Task<CompanyInfo> GetCompanyInfo([AliasAs("keycode")] string keycode);

    }
}
