/*
 * Declares Refit calls to create, delete and update a company header; create posts to
 * /company/header, while delete and update use /user/company/header.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IUserCompanyHeaderApi
    {
        [Post("/company/header")]
        Task<BaseResponse> Create([Body] CompanyHeaderRequest companyHeaderRequest, [Header("InstanceId")] int? instanceId);

        /// <summary>
        /// profile, code and isUser select the header through the query string, and instanceId has
        /// no default, so callers must pass it even when it is null.
        /// </summary>
        [Delete("/user/company/header")]
        Task<BaseResponse> Delete(string profile, string code, bool isUser, [Header("InstanceId")] int? instanceId);

        [Put("/user/company/header")]
        Task<BaseResponse> Update(string profile, string code, bool isUser, [Body] CompanyHeaderRequest companyHeaderRequest, [Header("InstanceId")] int? instanceId);
    }
}
