/*
 * Declares the Refit contract for reports. GenerateReport posts a PrintReportRequest and returns a
 * string dictionary. GetReportStatus and Download both take a download id, passed as the id query
 * parameter. Listing reports and uploading claim reports sit alongside these calls.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IReportApi
    {
        /// <summary>
        /// The CancellationToken is not sent to the server; Refit passes it to the HTTP call so the
        /// caller can cancel a long download.
        /// </summary>
        [Get("/Report/Download")]
        Task<byte[]> Download([AliasAs("id")] string downloadId, CancellationToken cancellationToken);

        /// <summary>
        /// Accepts a download id and returns a boolean indicating if the report is done generating
        /// </summary>
        [Get("/Report/GetStatus")]
        Task<bool> GetReportStatus([AliasAs("id")] string downloadId);

        [Post("/Report/PrintReport")]
        Task<Dictionary<string, string>> GenerateReport([Body] PrintReportRequest data);

        [Get("/Report")]
        Task<ReportsListResponse> GetReportsList([AliasAs("projectCode")] string projectCode, [AliasAs("profileCode")] string profile);

        [Post("/Report/UploadClaimReport")]
        Task<ClaimReportResponse> UploadClaimReport([Body] UploadClaimReportRequest uploadRequest);
    }
}
