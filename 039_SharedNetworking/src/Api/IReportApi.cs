/*
 * Refit contract for reports: requesting generation, checking status and downloading by id,
 * listing reports for a project and profile, and uploading a claim report.
 */
using Refit;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IReportApi
    {
        /// <summary>
        /// The CancellationToken is passed to the HTTP call, so cancelling it abandons a long
        /// download.
        /// </summary>
        [Get("/Report/Download")]
        Task<byte[]> Download([AliasAs("id")] string downloadId, CancellationToken cancellationToken);

        [Get("/Report/GetStatus")]
        Task<bool> GetReportStatus([AliasAs("id")] string downloadId);

        [Post("/Report/PrintReport")]
        Task<Dictionary<string, string>> GenerateReport([Body]PrintReportRequest data);

        [Get("/Report")]
        Task<ReportsListResponse> GetReportsList([AliasAs("projectCode")] string projectCode, [AliasAs("profileCode")] string profile);

        [Post("/Report/UploadClaimReport")]
        Task<ClaimReportResponse> UploadClaimReport([Body] UploadClaimReportRequest uploadRequest);

    }
}
