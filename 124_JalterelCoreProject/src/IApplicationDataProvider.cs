/*
 * Supplies build, product, company type, version, display, metric and platform facts
 * asynchronously, plus one method that sets a collect flag.
 */
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    public interface IApplicationDataProvider
    {
        Task<bool> IsEldaVioBuildTypeAsync();
        Task<CompanyTypeEnum> GetCompanyTypeAsync();
        Task<BuildProductEnum> GetInstanceProductAsync();
        Task<BuildProductEnum> GetBuildTypeProductAsync();
        Task<BuildOnlineEnum> GetBuildTypeAsync();
        /// <summary>
        /// Checks a company type and product passed as arguments, which callers can first fetch
        /// with the getters above.
        /// </summary>
        Task<bool> IsGaltavexCompanyTypeAsync(CompanyTypeEnum companyType, BuildProductEnum product);

        Task<bool> GetIsXactContentsOnlineAsync();
        Task<string> GetApplicationVersionAsync();
        Task<string> GetApplicationForDisplayAsync();
        Task<bool> UseMetricAsync();
        Task<string> GetProductForDisplayAsync(bool abbreviated);
        Task<string> GetProductDataNameAsync();
        Task SetApplicationCollectAsync(bool collect);
        Task<string> GetJalterelPlatformAsync();
    }
}
