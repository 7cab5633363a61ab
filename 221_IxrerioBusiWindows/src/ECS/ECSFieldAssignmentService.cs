/*
 * Converts an ECS estimate into a field assignment in two network steps. First the estimate is
 * serialized and saved to the cloud, and only if that succeeds is the service asked to create the
 * field assignment. Both responses pass through ProcessProjectResponseAsync, which loads the
 * returned estimate, saves it locally and handles a renamed project. Failures come back as
 * strings, with an empty string meaning success. A static list records which project GUIDs have a
 * creation call in flight.
 */
using System;
using Shared.Networking.Api;
using Core.Data;
using Core.Interface.ITables;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Networking.Errors;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.NetworkingModels;
using Core.Sys;
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;


namespace Ixrerio.Busi.Windows.ECS
{
    public class ECSFieldAssignmentService
    {
        /// <summary>
        /// Shared by all callers; an entry lives from the start of CreateFieldAssignment until it
        /// returns. Add does not check for duplicates and Remove drops one occurrence, so a GUID
        /// processed twice at once stays listed until both calls finish.
        /// </summary>
        private static readonly List<string> FieldAssignmentsBeingProcessedList = new List<string>(); 

        public static async Task<string> ConvertToFieldAssignment(IXm8State xm8State, ECSProjDetails ecsProjDetails, EstimateDoc ecsEstimate)
        {
            var errorMessageFromSave = await SaveProjectToCloudAsync(xm8State, ecsProjDetails, ecsEstimate);

            // A non-empty save error stops here, so the create call is only made after a
            // successful save.
            if (errorMessageFromSave.Length > 0)
            {
                return errorMessageFromSave;
            }

            var errorMessage = await CreateFieldAssignment(xm8State,ecsProjDetails, ecsEstimate);
            // Both branches return the same string; the branch only adds a log line when it is
            // non-empty.
            if (errorMessage.Length > 0)
            {
                Log.WriteLog($"{nameof(ECSFieldAssignmentService)}.{nameof(CreateFieldAssignment)} returned an error.");
                return errorMessage;
            }

            return errorMessage;
        }

        private static async Task<string> CreateFieldAssignment(IXm8State xm8State, ECSProjDetails ecsProjDetails, EstimateDoc ecsEstimate)
        {
            // Captured before the call so every exit path removes exactly the GUID it added.
            var origProjectGuid = ecsEstimate.Info.ProjectGUID;

            try
            {
                FieldAssignmentsBeingProcessedList.Add(origProjectGuid);

                var response = await NetworkApi
                    .Resolve<IProjectApi>()
                    .Execute(api => api.CreateFieldAssignment(ecsEstimate.Info.ProjectGUID));

                // Passing true makes the returned estimate's price lists get reconciled before it
                // is saved.
                var errorMessage = await ProcessProjectResponseAsync(xm8State, ecsProjDetails, ecsEstimate, response, true);

                FieldAssignmentsBeingProcessedList.Remove(origProjectGuid);

                return errorMessage;
            }
            catch (NetworkTaskException webEx)
            {
                Log.WriteLog(LogLevel.Error, $"Exception thrown trying to create an ECS field assignment. The project is named {ecsEstimate.Info.ProjCode}.");
                Log.LogException(webEx);

                FieldAssignmentsBeingProcessedList.Remove(origProjectGuid);

                return NetworkTaskException.GetMessageForNetworkError(webEx.Error, -1);
            }
            catch(Exception ex)
            {
                Log.WriteLog(LogLevel.Error, $"Exception thrown trying to create an ECS field assignment. The project is named {ecsEstimate.Info.ProjCode}.");
                Log.LogException(ex);

                FieldAssignmentsBeingProcessedList.Remove(origProjectGuid);

                return ex.Message;
            }
        }

        /// <summary>
        /// True while a CreateFieldAssignment call for this GUID has not yet returned.
        /// </summary>
        public static bool IsFieldAssignmentBeingProcessed(string origProjectGuid)
        {
            return FieldAssignmentsBeingProcessedList.Contains(origProjectGuid);
        }

        private static async Task<string> SaveProjectToCloudAsync(IXm8State xm8State, ECSProjDetails ecsProjDetails, EstimateDoc estDoc)
        {
            byte[] estBytes = null;

            // Serialization happens outside the try, so an exception here reaches the caller of
            // ConvertToFieldAssignment instead of becoming an error string.
            estDoc.Save(out estBytes, true);

            string error = "";

            try
            {
                var response = await NetworkApi
                    .Resolve<IProjectApi>()
                    .Execute(api => api.Save(estBytes));

                error = await ProcessProjectResponseAsync(xm8State, ecsProjDetails, estDoc, response, false);
            }
            catch (NetworkTaskException ex)
            {
                Log.WriteLog(LogLevel.Error, $"Exception thrown trying to save an ESC project to the cloud. The project is named {estDoc.Info.ProjCode}.");
                Log.LogException(ex);
                error = NetworkTaskException.GetMessageForNetworkError(ex.Error, -1);
            }
            catch (Exception ex)
            {
                Log.WriteLog(LogLevel.Error, $"Exception thrown trying to save an ESC project to the cloud. The project is named {estDoc.Info.ProjCode}.");
                Log.LogException(ex);
                error = ex.Message;
            }

            return error;
        }

        

        public static async Task<string> ProcessProjectResponseAsync(IXm8State xm8State, ECSProjDetails ecsProjDetails,
            EstimateDoc projectRequestEstimateDoc,
            ProjectResponse projectResponse, bool shouldUpdatePricelists)
        {
            // A null error message is treated as empty, so any non-empty text from the service is
            // returned unchanged as the failure.
            var projectResponseErrorMessage = projectResponse.ErrorMessage ?? "";
            if (projectResponseErrorMessage.Length > 0)
            {
                Log.WriteLog($"The API call returned the following error message: {projectResponseErrorMessage}");
                return projectResponseErrorMessage;
            }

            // No estimate bytes and no error counts as success, and nothing is saved locally.
            if (projectResponse.ProjectEstData == null)
                return projectResponseErrorMessage;

            var responseEstimateDoc = new EstimateDoc();
            responseEstimateDoc.Load(projectResponse.ProjectEstData, null);

            // Reconciling before the save means the locally stored copy carries the matched price
            // lists.
            if (shouldUpdatePricelists)
                await MakePricelistsMatch(responseEstimateDoc, xm8State);

            var projectRequestInfo = projectRequestEstimateDoc.Info;
            var projectResponseInfo = responseEstimateDoc.Info;

            if (TheNameOrTheGUIDChanged(projectRequestInfo, projectResponseInfo))
            {
                Log.WriteLog(LogLevel.Info, $"Handling a project rename in the course of converting an ECS project into a field assignment. " +
                    $"The original project name was {projectRequestInfo.ProjCode} and the new project name is {projectResponseInfo.ProjCode}.");

                // The local row is keyed by the request's profile and project code, so the old
                // copy is removed before the response copy is stored. Deleting first also keeps
                // the new copy when only the GUID changed and the code stayed the same.
                xm8State.Xm8Tables.Estimate.Delete(projectRequestInfo.ProfileCode,
                        projectRequestInfo.ProjCode);

                // SaveWorkEstimate reports through the ref argument, which becomes this method's
                // return value.
                XfrUtils.SaveWorkEstimate(xm8State, responseEstimateDoc, null, null, ref projectResponseErrorMessage);

                // Only a rename updates FinalProjectName; otherwise it keeps whatever value it
                // already had.
                ecsProjDetails.FinalProjectName = responseEstimateDoc.Info.ProjCode;
            }
            else
            {
                XfrUtils.SaveWorkEstimate(xm8State, responseEstimateDoc, null, null, ref projectResponseErrorMessage);
            }

            return projectResponseErrorMessage;
        }

        /// <summary>
        /// Makes PriceList and CheckPointPriceList agree on the loaded document, preferring the
        /// service's pick, then the existing checkpoint value, then the existing price list.
        /// </summary>
        private static async Task MakePricelistsMatch(EstimateDoc responseEstimateDoc, IXm8State xm8State)
        {
            if (responseEstimateDoc.Prm.PriceList != responseEstimateDoc.Prm.CheckPointPriceList ||
                string.IsNullOrEmpty(responseEstimateDoc.Prm.CheckPointPriceList))
            {
                AddressDoc addrProperty = null;
                responseEstimateDoc.Contacts.Client.Addresses.Get("Property",
                    out addrProperty);
                // The lookup returns an empty string on any failure, which falls through to the
                // branches below.
                var pricelist = await PriceLists.PriceListServices.GetPriceListNameByZipAndDateAsync(
                    addrProperty.Postal, addrProperty.Country.ToString(),
                    responseEstimateDoc.Adm.DateOfLoss.ToShortDateString(),
                    responseEstimateDoc.Info.ProfileCode);

                if (!string.IsNullOrEmpty(pricelist))
                {
                    responseEstimateDoc.Prm.CheckPointPriceList = pricelist;
                    responseEstimateDoc.Prm.PriceList = pricelist;
                }
                else if (!string.IsNullOrEmpty(responseEstimateDoc.Prm.CheckPointPriceList))
                {
                    // Example: PriceList "A", checkpoint "B" and an empty lookup leave both as
                    // "B".
                    responseEstimateDoc.Prm.PriceList = responseEstimateDoc.Prm
                        .CheckPointPriceList;
                }
                else
                {
                    // Reached only when both the lookup and the checkpoint are empty, so the
                    // existing PriceList is copied over.
                    responseEstimateDoc.Prm.CheckPointPriceList =
                        responseEstimateDoc.Prm.PriceList;
                }
            }
        }

        /// <summary>
        /// A change to either the project code or the GUID counts as a rename for
        /// ProcessProjectResponseAsync.
        /// </summary>
        public static bool TheNameOrTheGUIDChanged(ProjInfoDoc projectRequestInfo, ProjInfoDoc projectResponseInfo)
        {
            return projectRequestInfo.ProjCode != projectResponseInfo.ProjCode ||
                   projectRequestInfo.ProjectGUID != projectResponseInfo.ProjectGUID;
        }
    }
}
