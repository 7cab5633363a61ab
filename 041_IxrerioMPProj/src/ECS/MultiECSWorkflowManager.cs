/*
 * Runs the ECS workflow over a batch of items one at a time and counts how many downloads
 * complete. Each item is checked for a valid project name first. Next, existing projects are
 * looked up by claim number. A match opens a dialog on the UI dispatcher, and no match leads to a
 * download that is repeated until it completes or the retry limit is used up. The cancel callback
 * is polled before each item.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Windows.ECS;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.MP.Proj.ECS
{
    public class MultiECSWorkflowManager
    {
        private readonly Func<IExistingECSDialogOpener> _makeDialog;
        private readonly ExistingECSProjectsService _existingECSProjectsService;
        private readonly INewAdminDownloadHandler _adminDownloadHandler;

        public async Task<int> ExecuteMultiECSWorkflow(
            Func<bool> downloadCancelled,
            int retryLimit,
            IEnumerable<ECSItem> ecsItems)
        {
            int successes = 0;
            
            foreach (ECSItem item in ecsItems)
            {
                // The check happens only between items, so an item already in progress runs to its
                // end before the loop stops.
                if (downloadCancelled())
                {
                    break;
                }

                if (!ValidProjData.CheckIsValidSolveLioProjectName(item.ECSProjDetails.OriginalProjectName))
                {
                    item.ECSProjDetails.FinalOutcome = FinalOutcome.InvalidProjectName;
                }
                else
                {
                    var existingProjects = await _existingECSProjectsService.FindMatchingProjectsAsync("2T",
                        item.ECSProjDetails.ClaimNumber);
                    
                    // Items that open the dialog are never counted as successes, whatever the user
                    // then does in the dialog.
                    if (existingProjects is ISomeExistingECSProjects someExistingProjects)
                    {
                        IExistingECSDialogOpener dialog = _makeDialog();
                        
                        // The dialog is created here but shown on the application's dispatcher.
                        // Awaiting the operation holds the loop until the dialog call returns, so
                        // only one item is handled at a time.
                        await Application.Current.Dispatcher.BeginInvoke((new Action(() =>
                        {
                            dialog.ShowDialog(item, someExistingProjects);
                        })));
                    }
                    else if(await ECSDownloadWithRetry(retryLimit, item))
                    {
                        successes++;
                    }

                    // The status is refreshed only for items with a valid name. Items rejected for
                    // their name keep only the FinalOutcome set above.
                    item.SetStatusFromDetails();
                }
            }

            return successes;
        }

        /// <summary>
        /// This is a do-while, so there is always at least one attempt. With retryLimit 3, the
        /// counter goes 1, 2, 3 and ProcessECS runs three times. With 0 or a negative limit it runs
        /// once.
        /// </summary>
        private async Task<bool> ECSDownloadWithRetry(int retryLimit, ECSItem item)
        {
            int retryAttempt = 0;
            do
            {
                await _adminDownloadHandler.ProcessECS(item.ECSProjDetails, true);

                if (item.ECSProjDetails.FinalOutcome == FinalOutcome.DownloadComplete)
                {
                    // A completed item is deselected, so it drops out of the selection for a later
                    // run.
                    item.IsSelected = false;
                    return true;
                }

                retryAttempt++;
            } while (retryLimit > retryAttempt);

            return false;
        }

        public MultiECSWorkflowManager(
            INewAdminDownloadHandler adminDownloadHandler,
            ExistingECSProjectsService existingECSProjectsService,
            System.Func<IExistingECSDialogOpener> makeDialog)
        {
            _adminDownloadHandler = adminDownloadHandler;
            _existingECSProjectsService = existingECSProjectsService;
            // Only the dialog factory is checked for null. The other two dependencies are stored
            // as given.
            _makeDialog = makeDialog ?? throw new ArgumentNullException();
        }
    }
}
