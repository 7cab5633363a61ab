/*
 * A front that hands each ECS request to one of two managers. Single items go through
 * ExecutSingleECSWorkflow, and batches go through ExecuteMultiECSWorkflow, which returns the
 * number of completed downloads. The class keeps no state of its own beyond the two managers
 * supplied to its constructor.
 */
using System.Threading.Tasks;
using Ixrerio.Busi.Windows.ECS;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.MP.Proj.ECS
{
    public class ECSWorkflowManager
    {
        private readonly MultiECSWorkflowManager _multiECSWorkflowManager;
        private readonly SingleECSWorkflowManager _singleECSWorkflowManager;

        public async Task ExecutSingleECSWorkflow(ECSItem ecsItem)
        {
            await _singleECSWorkflowManager.ExecuteSingleECSWorkflow(ecsItem);
        }

        /// <summary>
        /// The cancel callback, retry limit and items are passed on unchanged. The returned count
        /// comes straight from the multi-item manager.
        /// </summary>
        public async Task<int> ExecuteMultiECSWorkflow(
            System.Func<bool> downloadCancelled,
            int retryLimit,
            System.Collections.Generic.IEnumerable<ECSItem> ecsItems)
        {
           return await _multiECSWorkflowManager.ExecuteMultiECSWorkflow(downloadCancelled, retryLimit, ecsItems);
        }

        public ECSWorkflowManager(
            SingleECSWorkflowManager singleECSWorkflowManager,
            MultiECSWorkflowManager multiECSWorkflowManager)
        {
            _singleECSWorkflowManager = singleECSWorkflowManager;
            _multiECSWorkflowManager = multiECSWorkflowManager;
        }
    }
}
