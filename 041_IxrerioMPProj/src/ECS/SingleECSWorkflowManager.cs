/*
 * Runs the ECS workflow for one item: name check, then an existing-project lookup under the same
 * profile code used for batches, then either the existing-projects dialog or a single download.
 * Unlike the batch path, it shows the dialog on the calling thread and does not retry. It also
 * does not call SetStatusFromDetails, so the outcome is left only on ECSProjDetails.
 */
using System;
using System.Threading.Tasks;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Windows.ECS;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.MP.Proj.ECS
{
    public class SingleECSWorkflowManager
    {
        private readonly Func<IExistingECSDialogOpener> _makeDialog;
        private readonly ExistingECSProjectsService _existingECSProjectsService;
        private readonly INewAdminDownloadHandler _adminDownloadHandler;

        public async Task ExecuteSingleECSWorkflow(ECSItem ecsItem)
        {
            if (!ValidProjData.CheckIsValidSolveLioProjectName(ecsItem.ECSProjDetails.OriginalProjectName))
            {
                ecsItem.ECSProjDetails.FinalOutcome = FinalOutcome.InvalidProjectName;
            }
            else
            {
                var existingProjects = await _existingECSProjectsService.FindMatchingProjectsAsync(
                    "2T",
                    ecsItem.ECSProjDetails.ClaimNumber);
                if (existingProjects is ISomeExistingECSProjects someExistingProjects)
                {
                    // A new dialog is made from the factory on every call and shown synchronously.
                    // The method does not wait on any dispatcher.
                    _makeDialog().ShowDialog(ecsItem, someExistingProjects);
                }
                else
                {
                    // There is one download attempt, and its outcome is left in
                    // ECSProjDetails.FinalOutcome for the caller to read.
                    await _adminDownloadHandler.ProcessECS(ecsItem.ECSProjDetails, true);
                }
            }
        }

        public SingleECSWorkflowManager(
            INewAdminDownloadHandler adminDownloadHandler,
            ExistingECSProjectsService existingECSProjectsService,
            System.Func<IExistingECSDialogOpener> makeDialog)
        {
            _makeDialog = makeDialog ?? throw new ArgumentNullException();
            _adminDownloadHandler = adminDownloadHandler;
            _existingECSProjectsService = existingECSProjectsService;
        }
    }
}
