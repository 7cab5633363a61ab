/*
 * Declares the Refit contract for creating, updating and deleting company headers. Each call can
 * send an optional InstanceId header.
 */
namespace Shared.Networking.Api
{
    using System.Threading.Tasks;

    using Refit;

    using Ixrerio.Data.NetworkingModels;

    public interface IUserCompanyHeaderApi
    {
        [Post("/companyheader")]
        Task<BaseResponse> Create([Body] CompanyHeaderRequest companyHeaderRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// The record to delete is picked by the profile, code and isUserCompanyHeader query
        /// values.
        /// </summary>
        [Delete("/companyheader")]
        Task<BaseResponse> Delete([AliasAs("profile")] string profile, [AliasAs("code")] string code, [AliasAs("isUserCompanyHeader")]bool isUser, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// The query values pick the existing record, and the body carries the new content.
        /// </summary>
        [Put("/companyheader")]
        Task<BaseResponse> Update(
            [AliasAs("profile")] string profile,
            [AliasAs("code")] string code,
            [AliasAs("isUserCompanyHeader")]bool isUser,
            [Body] CompanyHeaderRequest companyHeaderRequest,
            [Header("InstanceId")] int? instanceId = null);
    }
}
