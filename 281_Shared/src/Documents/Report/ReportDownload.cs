/*
 * Generates a report on the server and waits for it. It requests a print for the element's Code,
 * polls the print status every 15 seconds, downloads the finished bytes, saves them and reports
 * completion. Each failure calls DocumentFailedDownload from the step where it happened. A
 * cancellation simply returns without reporting anything to the manager.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Shared.Networking;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Documents.Report
{
    public class ReportDownload : DocumentDownloadBase
    {
        private const int MaximumTimeToWatchPrintInMinutes = 30;
        private const int TimeBetweenStatusCallsInMilliseconds = 15000;

        public async override void DoWorkAsync()
        {
            if (CancellationToken.IsCancellationRequested)
            {
                return;
            }

            var startedTime = DateTime.Now;
            var printID = await RequestPrintReport();
            if (string.IsNullOrEmpty(printID))
            {
                // RequestPrintReport already reported the failure, whether it threw or returned an
                // empty print id.
                return;
            }

            // Polls while the Minutes component of the elapsed time is at most 30; at 15 seconds
            // per wait that is about 120 status calls, plus the time each call takes.
            while ((DateTime.Now - startedTime).Minutes <= MaximumTimeToWatchPrintInMinutes)
            {
                if (CancellationToken.IsCancellationRequested)
                {
                    return;
                }

                var printReady = false;
                try
                {
                    // CheckReportReady catches nothing itself, so any status error lands here and
                    // ends the download as failed.
                    printReady = await CheckReportReady(printID);
                }
                catch(Exception e)
				{
					DocumentFailedDownload(Document, e);
					return;
                }

                if (printReady)
                {
                    var reportBytes = await DownloadReportAsync(printID);
					// A null means DownloadReportAsync has already reported the failure; a
					// cancellation after the download discards the bytes without saving them.
					if(reportBytes == null || CancellationToken.IsCancellationRequested)
					{
						return;
					}
					try
					{
						Document.FilePath = SaveDocumentToFileSystem(reportBytes, Document);
					}
					catch (Exception e)
					{
						DocumentFailedDownload(Document, e);
						return;
					}
					DocumentCompletedDownload(Document);
					return;
                }

                await Task.Delay(TimeBetweenStatusCallsInMilliseconds);
            }

			// Reached only when the polling window ends without a ready report.
			DocumentFailedDownload(Document);
        }

        private async Task<string> RequestPrintReport()
        {
            try
            {
                var errorBridge = NetworkApi.Resolve<IReportApi>();
				var printRequest = new PrintReportRequest
				{
					ReportCodes = new List<string> {Document.Element.Code},
					ProjectCode = Document.ProjectCode,
					ReportCultureCode = Document.CultureCode,
					ProfileCode = Document.ProfileCode,
                    
				};
                var reportResponse = await errorBridge.Execute(reportApi => { return reportApi.GenerateReport(printRequest); });

                // Response is a Dictionary<reportName, printId>
                var printId = System.Linq.Enumerable.FirstOrDefault(reportResponse,
                    kvp => string.Equals(kvp.Key, Document.Element.Code, StringComparison.OrdinalIgnoreCase)).Value;

                // With no matching key, FirstOrDefault yields a default pair whose Value is null,
                // so a missing report is reported as a failure and null is returned.
                if (string.IsNullOrEmpty(printId))
                {
                    DocumentFailedDownload(Document);
                }
                return printId;
            }
			catch(Exception e)
			{
				// This also catches a null response, because FirstOrDefault throws on a null
				// source.
				DocumentFailedDownload(Document, e);
			}
            return null;
        }

        private async Task<bool> CheckReportReady(string printID)
        {
			var errorBridge = NetworkApi.Resolve<IReportApi>();
			var printReady = await errorBridge.Execute(reportApi => { return reportApi.GetReportStatus(printID); });
			return printReady;
        }

        private async Task<byte[]> DownloadReportAsync(string printID)
        {
			try
			{
				var errorBridge = NetworkApi.Resolve<IReportApi>();
				var reportStream = await errorBridge.Execute(reportApi => { return reportApi.Download(printID, CancellationToken); });
				return reportStream;
			}
			catch (Exception e)
			{
				DocumentFailedDownload(Document, e);
			}
			return null;
		}
    }
}
