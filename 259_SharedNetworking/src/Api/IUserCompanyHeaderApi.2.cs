/*
 * Declares Refit create, update and delete calls for company headers on /companyheader. Update and
 * delete identify the header by its profile, code and isUserCompanyHeader query values, and every
 * call accepts an optional InstanceId header.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IUserCompanyHeaderApi
    {
        [Post("/companyheader")]
        Task<BaseResponse> Create([Body] CompanyHeaderRequest companyHeaderRequest, [Header("InstanceId")] int? instanceId = null);

        [Delete("/companyheader")]
        Task<BaseResponse> Delete([AliasAs("profile")]string profile, [AliasAs("code")]string code, [AliasAs("isUserCompanyHeader")]bool isUser, [Header("InstanceId")] int? instanceId = null);

        [Put("/companyheader")]
        Task<BaseResponse> Update(
            [AliasAs("profile")]string profile,
            [AliasAs("code")]string code,
            [AliasAs("isUserCompanyHeader")]bool isUser,
            [Body]CompanyHeaderRequest companyHeaderRequest, [Header("InstanceId")] int? instanceId = null);
    }
}
