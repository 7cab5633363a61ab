/*
 * Has the server build a report for one document and saves the resulting PDF. DoWorkAsync asks
 * IReportApi to generate the report and gets back a print id. It polls that id every 15 seconds
 * until the report is ready or the time limit passes, then downloads the bytes and saves them
 * through the base class. Failures are reported to DownloadManager, with the exception when there
 * is one. A cancellation seen at any IsCancellationRequested check ends the work without a report.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Documents.Report
{
    public class ReportDownload : DocumentDownloadBase
    {
        private const int MaximumTimeToWatchPrintInMinutes = 30;
        private const int TimeBetweenStatusCallsInMilliseconds = 15 * 1000; //15 Sec 
        
        public override async void DoWorkAsync()
        {
            if ( CancellationToken.IsCancellationRequested ) {
                return;
            }
            
            DateTime startedTime = DateTime.Now;
            string printID = await RequestPrintReport();

            // A null id means RequestPrintReport already reported the failure, so nothing more is
            // reported here.
            if ( string.IsNullOrEmpty( printID ) ) {
                return;
            }

            // TimeSpan.Minutes is the minutes part of the elapsed time. At 30m59s Minutes is 30
            // and another round runs; at 31m0s the loop stops.
            while ( ( DateTime.Now - startedTime ).Minutes <= MaximumTimeToWatchPrintInMinutes ) {
                if ( CancellationToken.IsCancellationRequested ) {
                    return;
                }
                
                bool ready = false;
                try {
                    // Status errors arrive here as exceptions, because CheckReportReady catches
                    // nothing itself.
                    ready = await CheckReportReady( printID );
                }
                catch ( Exception e ) {
                    DocumentFailedDownload( Document, e);
                    return;
                }               
                if ( ready ) {
                    byte[] reportBytes = await DownloadReportAsync(printID);
                    // A null result was already reported by DownloadReportAsync. A cancellation
                    // after the download drops the bytes unsaved.
                    if ( reportBytes == null || CancellationToken.IsCancellationRequested) {
                        return;
                    }
                    try {
                        Document.FilePath = SaveDocumentToFileSystem(reportBytes, Document);
                    }
                    catch ( Exception e ) {
                        DocumentFailedDownload( Document, e);
                        return;
                    }
                    DocumentCompletedDownload(Document);
                    return;
                }
                await Task.Delay( TimeBetweenStatusCallsInMilliseconds );
            }

            // The time limit passed without the report becoming ready; this is reported without an
            // exception.
            DocumentFailedDownload(Document);
        }

        private async Task<string> RequestPrintReport()
        {
            try
            {
                var api = NetworkApi.Resolve<IReportApi>();
                var printRequest = new PrintReportRequest
                                   {
                                       ReportCodes = new System.Collections.Generic.List<string>() {
                                                                                                       Document
                                                                                                           .Element
                                                                                                           .Code
                                                                                                   },
                                       ProjectCode = Document.ProjectCode,
                                       ReportCultureCode = Document.CultureCode,
                                       ProfileCode = Document.ProfileCode,
                                   };
                var responseDict = await api.Execute( reportApi => reportApi.GenerateReport( printRequest ) );
                // Picks the entry whose key, upper-cased, equals Element.Code as stored, so a
                // match needs the code itself in upper case. No match makes First throw, and the
                // catch reports that as a failure.
                return responseDict
                       .Where( e => e.Key.ToUpper() == Document.Element.Code ).First().Value;
            }
            catch ( Exception e )
            {
                DocumentFailedDownload(Document, e);
                return null;
            }
        }

        private async Task<bool> CheckReportReady( string printID ) {
            var api = NetworkApi.Resolve<IReportApi>();
            return await api.Execute( reportApi => reportApi.GetReportStatus( printID ) );
        }

        private async Task<byte[]> DownloadReportAsync(string printID) {
            try
            {
                var api = NetworkApi.Resolve<IReportApi>();
                // The cancellation token is passed into the download call itself.
                return  await api.Execute(e=>e.Download(printID, CancellationToken));
            }
            catch (Exception e) {
                DocumentFailedDownload(Document, e);
                return null;
            }
        }
    }
}
