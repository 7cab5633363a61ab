/*
 * Runs one ECS download for a project and records the result on its ECSProjDetails. First the
 * project code is checked against the country filter, then the state is switched to the "2T"
 * profile, a one-claim request is built and a client from ImportECS downloads it. DownloadStatus
 * records the transport result, and FinalOutcome records the post-processing result. When a
 * response arrives, the estimate is filled from it, saved and converted to a field assignment, and
 * a project that does not end at DownloadComplete is deleted. While the estimate is being filled,
 * its project GUID sits on the queue glue's exclude list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Data;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using CountryFilterTypeEnum = Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum;
using State = Core.Data.State;

namespace Ixrerio.Busi.Windows.ECS
{
    public class NewAdminDownloadHandler : INewAdminDownloadHandler
    {
        private readonly IXm8State _xm8State;
        private readonly ECSEstimateQueueGlue _ecsEstimateQueueGlue;

        public NewAdminDownloadHandler([NotNull] IXm8State xm8State, ECSEstimateQueueGlue ecsEstimateQueueGlue)
        {
            _xm8State = xm8State;
            // A null glue is replaced by one built from two do-nothing delegates, so later
            // exclude-list calls need no null checks.
            _ecsEstimateQueueGlue = ecsEstimateQueueGlue ?? new ECSEstimateQueueGlue(delegate { }, delegate { });
        }

        public async Task ProcessECS(ECSProjDetails ecsProjDetails, bool fillEstimate)
        {
            // The country check runs before the profile change or any request. A rejected code
            // only sets the status and returns, so nothing is downloaded.
            if (!ProjectCodeIsValidForCountryFilter(_xm8State.CountryFilterType, ecsProjDetails.OriginalProjectName))
            {
                ecsProjDetails.DownloadStatus = DownloadStatus.NotRequestedBecauseCountryInvalid;
                return;
            }

            // The profile is set before the URL is looked up from the same state, and before the
            // estimate table is queried under "2T".
            SetProfileOnXm8State("2T", _xm8State);
            AdminReqDoc reqDoc = MakeRequestXML(ecsProjDetails.ClaimNumber);

            Log.WriteLog(LogLevel.Info, $"[ECS] Made AdmReqDoc for claim number {reqDoc?.FirstClaimNumber}.");

            IECSClient ecsClient = MakeECSClient(reqDoc);
            Log.WriteLog(LogLevel.Info, $"[ECS] Created ECSClient of type {ecsClient.GetType().Name}.");

            // Download reports through ecsProjDetails.DownloadStatus instead of a return value, so
            // the status must be read afterwards.
            ecsClient.Download(ecsProjDetails);

            if (ecsProjDetails.DownloadStatus.ReceivedResponse)
            {
                // The estimate is created here so that its Info (profile code, GUID) filled during
                // processing is still available if the project has to be deleted.
                EstimateDoc estDoc = new EstimateDoc();
                await FillEstimateAndConvertToFieldAssignment(ecsProjDetails, _xm8State, fillEstimate, 
                    ecsClient.ResponseXML, estDoc);

                // If project fails, attempt to delete it
                if (ecsProjDetails.FinalOutcome != FinalOutcome.DownloadComplete)
                {
                    string errorMessage = null;
                    Log.WriteLog($"ECS failed. Attempting to delete project with project name {estDoc.Info.ProjCode} and id {estDoc.Info.ProjectGUID}.");
                    // Deletion uses FinalProjectName, not the OriginalProjectName that the fill
                    // used.
                    string projectToDelete = ecsProjDetails.FinalProjectName;
                    // The error text comes back through the ref parameter, and an empty value is
                    // treated as success below.
                    Busi.DataTransfer.XfrUtils.DeleteEstimate(estDoc.Info.ProfileCode, projectToDelete, _xm8State.Xm8Tables.Estimate, ref errorMessage);

                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        Log.WriteLog($"Successfully deleted project {projectToDelete}. This was the reason given: {errorMessage}");
                    }
                    else
                    {
                        Log.WriteLog($"Could not delete project {projectToDelete}. This was the reason given: {errorMessage}");
                    }
                }
            }
            else
            {
                // With no response, FinalOutcome is left untouched and only the status text is
                // logged.
                Log.WriteLog(LogLevel.Info, "[ECS] Failed to get a response from the ECS server.");
                Log.WriteLog(LogLevel.Info, Logging.ErrorStringFromDownloadStatus(ecsProjDetails.DownloadStatus));
            }

            // Only NewECSClient is disposed here, and other IECSClient types are left as they are.
            if (ecsClient is NewECSClient ecs)
            {
                ecs.Dispose();
            }
        }

        private IECSClient MakeECSClient(AdminReqDoc reqDoc)
        {
            return ImportECS.MakeECSClient(ImportECS.GetECSUrl(_xm8State), reqDoc);
        }

        private void SetProfileOnXm8State(string solveLioProfileCode, IXm8State xm8State)
        {
            if (xm8State.ProfileCode != solveLioProfileCode)
            {
                xm8State.ChangeProfile(solveLioProfileCode, out _);
            }
        }

        /// <summary>
        /// Builds a request document that holds a single claim-number element.
        /// </summary>
        public static AdminReqDoc MakeRequestXML(string claimNum)
        {
            AdminReqDoc doc = new AdminReqDoc();
            doc.Add(new AdminReqClaimNumDoc()
            {
                ClaimNumber = claimNum
            });
            return doc;
        }

        /// <summary>
        /// Decides from the first two characters whether a project code belongs to the filtered
        /// country. Null, empty or one-character codes always pass, and so does any filter that is
        /// neither US nor Canada. For example, under Canada a code "99X" passes because "99" is
        /// added to the list, while under US a code whose prefix is in the Canadian list fails.
        /// </summary>
        public static bool ProjectCodeIsValidForCountryFilter(CountryFilterTypeEnum filter, string projectCode)
        {
            if (filter == CountryFilterTypeEnum.None) { return true; }
            List<string> canadaProjectCodes = State.GetSolveLioCanadianProjectStateCodes();
            // The extra "00" and "99" prefixes count as Canadian only for the Canada filter, not
            // for the US check.
            if (filter == CountryFilterTypeEnum.Canada) { canadaProjectCodes.AddRange(new []{ "00", "99" }); }
            if (string.IsNullOrEmpty(projectCode) || projectCode.Length <= 1) { return true; }
            // Safe because codes shorter than two characters returned above.
            string projectCodePrefix = projectCode.Substring(0, 2);
            if (filter == CountryFilterTypeEnum.US && canadaProjectCodes.Contains(projectCodePrefix))
            {
                return false;
            }
            if (filter == CountryFilterTypeEnum.Canada && !canadaProjectCodes.Contains(projectCodePrefix))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills estDoc from the ECS response, saves it and converts it to a field assignment,
        /// setting FinalOutcome on every path except an exception. When useEstimateDefaults is
        /// false, the stored estimate must load first, or the method stops with
        /// PostProcessingFailed before the exclude list is touched.
        /// </summary>
        public async Task FillEstimateAndConvertToFieldAssignment(
            ECSProjDetails ecsProjDetails, 
            [NotNull] IXm8State state,
            bool useEstimateDefaults,
            XactDoc responseXML, 
            EstimateDoc estDoc)
        {
            Log.WriteLog(LogLevel.Info, $"[ECS] Now attempting to update estimate with ECS response data (claim number {ecsProjDetails.ClaimNumber})");
            if (!useEstimateDefaults && !LoadEstimateFromDatabase(state, ecsProjDetails.OriginalProjectName, estDoc))
            {
                ecsProjDetails.FinalOutcome = FinalOutcome.PostProcessingFailed;
                return;
            }
            AssignProjectGuidIfNeeded(estDoc.Info); // Assign a project guid if one doesn't exist, just to prevent issues later (like deletion of the project).

            bool added = false;
            string error = "";
            Log.WriteLog(LogLevel.Info, $"[ECS] Ready to fill estimate {ecsProjDetails.OriginalProjectName}");
            // Only the first nine characters are compared and filled; for example, "1234567890"
            // becomes "123456789".
            string formattedClaimNumber = FormatClaimNumber(ecsProjDetails.ClaimNumber);
            _ecsEstimateQueueGlue.AddProjectToExcludeList(estDoc.Info.ProjectGUID);
            // A separate copy of the stored "2T" estimate is kept so that it can be restored in
            // the finally block below if the project disappears during conversion. added records
            // whether that copy was found.
            EstimateDoc defaultEstDoc = new EstimateDoc();
            added = state.Xm8Tables.Estimate.SelectDoc("2T", ecsProjDetails.OriginalProjectName, defaultEstDoc, true, out _);
            // The steps short-circuit in order: status and claim check, fill, save, then a
            // non-empty SystemID. error holds the reason from whichever step failed first, and
            // nothing after it runs.
            if (ImportECS.CheckForSuccessStatusAndMatchingClaimNumber(formattedClaimNumber, responseXML, ref error)
                && ImportECS.FillECSEstimate(state, responseXML, ecsProjDetails.OriginalProjectName, formattedClaimNumber, estDoc, useEstimateDefaults, ref error)
                && Busi.DataTransfer.XfrUtils.SaveWorkEstimate(state, estDoc, null, null, ref error)
                && estDoc.Info.SystemID.Length > 0)
            {
                try
                {
                    Log.WriteLog(LogLevel.Info, $"[ECS] Filled estimate {ecsProjDetails.OriginalProjectName}. Converting to field assignment...");

                    // ConvertToFieldAssignment sets FinalOutcome to DownloadComplete or
                    // CouldNotConvertToFieldAssignment.
                    await ConvertToFieldAssignment(state, ecsProjDetails, estDoc);
                }
                finally
                {
                    // Re-add the default estimate if it was loaded and the project is
                    // no longer in the database.
                    if (added && !state.Xm8Tables.Estimate.Exists("2T", ecsProjDetails.OriginalProjectName))
                    {
                        state.Xm8Tables.Estimate.Add(state, defaultEstDoc);
                    }
                }
            }
            else
            {
                Log.WriteLog(LogLevel.Info, $"[ECS] Failed to fill estimate {ecsProjDetails.OriginalProjectName}.  Reason: {error}");
                ecsProjDetails.FinalOutcome = FinalOutcome.PostProcessingFailed;
            }

            // Runs after both the success and failure branches, but not when the conversion
            // throws.
            _ecsEstimateQueueGlue.RemoveProjectFromExcludeList(estDoc.Info.ProjectGUID);
        }        

        private void AssignProjectGuidIfNeeded(ProjInfoDoc info)
        {
            // A null GUID makes the comparison false, so a null GUID and an empty GUID both get a
            // new one.
            if (info.ProjectGUID?.Length > 0) { return; }

            info.ProjectGUID = Guid.NewGuid().ToString();
        }

        private async Task ConvertToFieldAssignment(IXm8State state, ECSProjDetails ecsProjDetails, EstimateDoc estDoc)
        {
            // A null or empty message from the service means the conversion succeeded.
            string errorMessage = await ECSFieldAssignmentService.ConvertToFieldAssignment(state, ecsProjDetails, estDoc);
            if (string.IsNullOrEmpty(errorMessage))
            {
                ecsProjDetails.FinalOutcome = FinalOutcome.DownloadComplete;
            }
            else
            {
                Log.WriteLog(LogLevel.Info, $"Could not convert project to field assignment. This was the error: {errorMessage}");
                ecsProjDetails.FinalOutcome = FinalOutcome.CouldNotConvertToFieldAssignment;
            }
        }

        /// <summary>
        /// Expects a non-null claim number, and one of nine characters or fewer is returned
        /// unchanged.
        /// </summary>
        private string FormatClaimNumber(string claimNum)
        {
            if (claimNum.Length > 9) { return claimNum.Substring(0, 9); }

            return claimNum;
        }

        /// <summary>
        /// Loads into the caller's estDoc under the "2T" profile. It returns false and logs the
        /// table's reason when the select fails.
        /// </summary>
        private bool LoadEstimateFromDatabase(IXm8State state, string projectName, EstimateDoc estDoc)
        {
            Log.WriteLog(LogLevel.Info, $"[ECS] Loading estimate {projectName} from database prior to ECS fill");
            if (!state.Xm8Tables.Estimate.SelectDoc("2T", projectName, estDoc, true, out string loadEstimateErrorReason))
            {
                Log.WriteLog(LogLevel.Info,
                    $"[ECS] Couldn't load estimate {projectName} from database. Reason : {loadEstimateErrorReason}");
                return false;
            }

            return true;
        }
    }
}
