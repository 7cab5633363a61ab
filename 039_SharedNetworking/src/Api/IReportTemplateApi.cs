/*
 * Refit contract fetching report template metadata and template content from the version 2
 * CloudSync service.
 */
namespace Shared.Networking.Api
{
    using Refit;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Ixrerio.Data.NetworkingModels;

    public interface IReportTemplateApi
    {
        /// <summary>
        /// Template names travel as the POST body, and templateNames defaults to null.
        /// </summary>
        [Post("/v2/CloudSync/GetReportTemplateList")]
        Task<List<ReportTemplateData>> GetReportTemplateData([Body] List<string> templateNames = null, [Header("InstanceId")] int? instanceId = null);

        [Post("/v2/CloudSync/GetReportTemplate")]
        Task<byte[]> GetReportTemplateDictionary([Body] List<string> templateNames, [Header("InstanceId")] int? instanceId = null);
    }
}
