/*
 * Lists the reports the server offers for a project, after first uploading the locally stored
 * estimate so the server works from current data. ProjectCode and ProfileCode must be set before
 * UpdateAvailableDocumentsAsync, which throws if either is empty. The upload loads the estimate
 * bytes by key and saves them through the project API; on success it records the returned checkout
 * user and sync time locally. If the server returns an error message, the update returns null and
 * leaves Documents untouched. Otherwise the report list is fetched, stored in Documents and
 * sorted.
 */
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using System.Collections.Generic;
using System;
using Shared.Networking.Errors;

namespace Shared.Project.Documents
{
    public class AvailableReportsModel : IAvailableDocumentsModel
    {
        private readonly IXm8EstimateOperations _estimateOperations;

        public AvailableReportsModel(IXm8EstimateOperations estimateOperations)
        {
            _estimateOperations = estimateOperations;
            this.Documents = new List<DocumentListElement>();
        }

        public string ProjectCode { get; set; }

        public string ProfileCode { get; set; }

        public string DocumentCultureCode { get; set; }

        public List<DocumentListElement> Documents { get; private set; }

        /// <summary>
        /// Fetches all reports that are available for download.
        /// This includes the upload of the estimate to the server
        /// to avoid stale PVR on the server.
        /// </summary>
        public async Task<List<DocumentListElement>> UpdateAvailableDocumentsAsync()
        {
            ValidateData();

            // We need to upload the estimate to refresh PVR
            if (!await UploadEstimateBytesAsync())
            {
                // Server responded with error message
                return null;
            }

            var cloudReports = await GetCloudReportsListAsync();
            // The report elements are placed in a new list of the base element type, which
            // replaces Documents.
            Documents = new List<DocumentListElement>(cloudReports);
            // Sort with no comparer relies on the elements' own IComparable implementation.
            Documents.Sort();
            return Documents;
        }

        private void ValidateData()
        {
            if (string.IsNullOrEmpty(ProjectCode))
            {
                throw new InvalidOperationException("ProjectCode cannot be null or empty.");
            }

            if (string.IsNullOrEmpty(ProfileCode))
            {
                throw new InvalidOperationException("ProfileCode cannot be null or empty.");
            }
        }

        /// <returns>
        /// False if the server responded with an error message
        /// </returns>
        private async Task<bool> UploadEstimateBytesAsync()
        {
            INetworkErrorBridge<IProjectApi> api = NetworkApi.Resolve<IProjectApi>();
            // The estimate key is built from ProfileCode and then ProjectCode; the same key is
            // recomputed below for the record update.
            var bytes = _estimateOperations.LoadEstBytesFromTable(_estimateOperations.GetEstKey(ProfileCode, ProjectCode));
            var response = await api.Execute(async projApi => await projApi.Save(bytes));
            // A broken lock surfaces as an exception rather than a false result, so callers must
            // handle it separately from ordinary server errors.
            if (response.ProjectStatus == Jalterel.Core.Project.ProjectStatus.LockBroken)
            {
                throw new ProjectStatusBrokenException(response.ErrorMessage);
            }            
            // Success means a null or empty error message; any message text counts as failure.
            var successful = String.IsNullOrEmpty(response.ErrorMessage);
            if (successful)
            {
                // The local record is updated only after a successful save, keeping the checkout
                // owner and last-sync time in step with the server.
                _estimateOperations.UpdateEstimateRecord(_estimateOperations.GetEstKey(ProfileCode, ProjectCode), 
                    response.CheckedOutBy, 
                    response.DateTimeLastSynced);
            }
            return successful;
        }

        private async Task<List<ReportsListElement>> GetCloudReportsListAsync()
        {
            // The call goes through the network error bridge, and its result is returned
            // unchanged.
            var reportsListResponse = await NetworkApi.Resolve<IReportApi>()
                .Execute(reportApi =>
                    reportApi.GetReportsList(ProjectCode, ProfileCode));

            return reportsListResponse;
        }
    }
}
