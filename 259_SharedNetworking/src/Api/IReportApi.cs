/*
 * Declares the Refit client for reports. GenerateReport posts a form-encoded request and returns a
 * string dictionary, GetReportStatus returns a bool for each download id, and Download fetches
 * that download's bytes.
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
		/// The token lets a caller abandon a long byte transfer.
		/// </summary>
		[Get("/Reports/{downloadId}/Download")]
		Task<byte[]> Download(string downloadId, CancellationToken cancellationToken);

		[Get("/Reports/{downloadId}")]
		Task<bool> GetReportStatus(string downloadId);

		[Post("/Reports")]
		Task<Dictionary<string, string>> GenerateReport([Body (BodySerializationMethod.UrlEncoded)] PrintReportRequest data);

		[Get("/Projects/{projectCode}/Reports/List/{profile}")]
		Task<ReportsListResponse> GetReportsList(string projectCode, string profile );

		[Post("/Reports/UploadClaimReport")]
		Task<ClaimReportResponse> UploadClaimReport(UploadClaimReportRequest uploadRequest);
	}
}
