/*
 * Uploads the locally stored estimate for EstKey, then fetches the server's reports list for that
 * project name and profile code. UpdateAvailableDocumentsAsync validates EstKey and awaits the
 * upload. If the save reports an error, it returns null and leaves Documents untouched. Otherwise
 * it replaces Documents with the fetched list and sorts it. EstKey must be set before an update;
 * DocumentCultureCode is not read here.
 */
using Xm8Operations;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.NetworkingModels;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using Shared.Models;
using Shared.Networking.Bridge;
using Shared.Networking.Api;
using Shared.Networking.Errors;


namespace Shared.Project.Documents
{
    public class AvailableReportsModel : IAvailableDocumentsModel
    {
        private readonly IXm8EstimateOperations _estimateOperations;

        public EstimateKeyPlus EstKey { get; set; }

        public string DocumentCultureCode { get; set; }

        public List<DocumentListElement> Documents { get; private set; }

        public AvailableReportsModel(IXm8EstimateOperations estimateOperations)
        {
            _estimateOperations = estimateOperations;
            Documents = new List<DocumentListElement>();
        }

        public async Task<List<DocumentListElement>> UpdateAvailableDocumentsAsync()
        {
            ValidateData();

            // The upload comes first, and a failed save stops the method before any report request
            // is made.
            var isUploadSuccess = await UploadEstimateBytesAsync();

            if (!isUploadSuccess)
            {
                // Returns null, not an empty list, so callers must tell a failed upload apart from
                // an empty result.
                return null;
            }

            var serverReportsList = await GetCloudReportsListAsync();

            Documents = new List<DocumentListElement>(serverReportsList);
            // Sorts with the element type's default comparer.
            Documents.Sort();
            return Documents;
        }

        private void ValidateData()
        {
            if (EstKey.IsNullOrEmpty())
            {
                throw new InvalidOperationException("EstKey cannot be null or empty.");
            }
        }

        /// <summary>
        /// This method will take estimate bytes from the database
        /// and upload them to the cloud.
        /// </summary>
        /// <returns>Success if properly uploaded, failure otherwise.</returns>
        private async Task<bool> UploadEstimateBytesAsync()
        {
            var projectApi = NetworkApi.Resolve<IProjectApi>();

            var estimateBytes = _estimateOperations.LoadEstBytesFromTable(EstKey);
            var saveResults = await projectApi.Execute(api => api.Save(estimateBytes));

            // An ownership change is raised as a ProjectStatusException carrying the server's
            // message, rather than being reported as a false result.
            if (ProjectStatusModel.HasOwnershipChanged(saveResults))
            {
                throw new ProjectStatusException(saveResults.ErrorMessage, null);
            }

            // The save counts as a success only when ErrorMessage is null or empty.
            var isUploadSuccessful = string.IsNullOrEmpty(saveResults.ErrorMessage);

            if (isUploadSuccessful)
            {
                // Only after a successful save does the local record take the checked-out-by and
                // last-synced values from the server's result.
                _estimateOperations.UpdateEstimateRecord(EstKey, saveResults.CheckedOutBy, saveResults.DateTimeLastSynced);
            }

            return isUploadSuccessful;
        }

        private async Task<List<ReportsListElement>> GetCloudReportsListAsync()
        {
            return await NetworkApi.Resolve<IReportApi>().Execute(reportApi => reportApi.GetReportsList(EstKey.ProjectName, EstKey.ProfileCode));
        }
    }
}
