/*
 * Builds a snapshot of the queue manager's state for one project. It covers the task now being
 * processed, with attempt and retry-delay text, and the tasks still waiting. A waiting task is
 * flagged when its item's last run ended in fatal failure. Items match the project when their
 * Identifier equals the project guid. Update rebuilds both properties from scratch.
 * RemoveQueueItemTask asks the manager to drop a task only if its view model belongs to the latest
 * snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.Res;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Estimate;

namespace Shared.Project.Troubleshooting.ViewModels
{
    public class EstimateQueueTasksViewModel
    {
        private IEstimateQueueManager _queueManager;
        private string _projectGuid;
        public EstimateQueueTaskViewModel TaskProcessing { get; private set; }
        public List<EstimateQueueTaskViewModel> TasksEnqueued { get; private set; }

        public EstimateQueueTasksViewModel(IEstimateQueueManager queueManager, string projectGuid)
        {
            _queueManager = queueManager;
            _projectGuid = projectGuid;
            Update();
        }

        public void Update()
        {
            IEstimateQueueItem processingItem = _queueManager.ItemsProcessing.FirstOrDefault(item => item.Identifier == _projectGuid);
            // Only the first task of the processing item counts as processing, taken from
            // RemainingTasks if any remain, otherwise from Tasks.
            IEstimateQueueTask processingTask = GetTasksFromItem(processingItem)?.FirstOrDefault();
            
            //Set Processing Task Item
            if (processingItem != null && processingTask != null)
            {
                var itemStatistics = 
                        _queueManager.Statistics.GetItemStatistics(processingItem);
                    // Attempts wraps modulo 5: an AttemptsCount of 7 shows attempt 3 (7 % 5 + 1).
                    // RetryDelay is divided by 1000 for the seconds label.
                    TaskProcessing = new EstimateQueueTaskViewModel()
                    {
                        Type = EstimateQueueTaskTranslator.TranslateTaskType(processingTask),
                        Attempts = RS.ATTEMPT_NUMBER_SIGN_X(itemStatistics.AttemptsCount % 5 + 1),
                        Delay = RS.DELAY_COLON_X_SECONDS(itemStatistics.RetryDelay / 1000),
                        Task = processingTask
                    };
            }
            else
            {
                TaskProcessing = null;
            }
            
            //Set Queued Task Items
            TasksEnqueued = _queueManager.QueuedItemsSnapshot.Where(item => item.Identifier == _projectGuid)
                .SelectMany((item) => GetTasksFromItem(item).Where(task => task != processingTask).Select(task => (item, task)))
                    .Select((itemWithTask) =>
                    {
                        var itemStatistics = 
                            _queueManager.Statistics.GetItemStatistics(itemWithTask.item);

                        // A queued task is marked failed only when it is the first task of its
                        // item, nothing for this project is processing, and the item's most recent
                        // result is FatalFailed. Later tasks in the same item are never flagged.
                        bool failed = GetTasksFromItem(itemWithTask.item).First() == itemWithTask.task &&
                                      processingTask == null &&
                                      itemStatistics.Results.Any() &&
                                      itemStatistics.Results.Last() == ProcessItemResult.FatalFailed;
                        
                        return new EstimateQueueTaskViewModel
                        {
                            Type = EstimateQueueTaskTranslator.TranslateTaskType(itemWithTask.task),
                            Task = itemWithTask.task,
                            Failed = failed
                        };
                    }).ToList();
        }

        public async Task RemoveQueueItemTask(EstimateQueueTaskViewModel taskViewModel)
        {
            // TaskProcessing (possibly null) and TasksEnqueued are combined and searched, so a
            // view model from an older Update is ignored.
            if (new List<EstimateQueueTaskViewModel>(){TaskProcessing}.Concat(TasksEnqueued).ToList().IndexOf(taskViewModel) == -1)
            {
                return;
            }
            
            await _queueManager.RemoveTask(taskViewModel.Task);
        }

        private IEnumerable<IEstimateQueueTask> GetTasksFromItem(IEstimateQueueItem item)
        {

            // Prefers RemainingTasks when it is non-empty, otherwise returns Tasks, and returns
            // null for a null item.
            return item?.RemainingTasks?.Any() == true ? item.RemainingTasks : item?.Tasks;
        }
    }

    public class EstimateQueueTaskViewModel
    {
        public IEstimateQueueTask Task { get; set; }
        public string Type { get; set; }
        public string Attempts { get; set; }
        public string Delay { get; set; }
        public bool Failed { get; set; }

        public string GetFailedDisplayString()
        {
            // Tasks that have not failed show an empty string rather than null.
            if (!Failed) return string.Empty;
            
            return Core.Data.Res.RS.DYNAMIC_PROGRESS_STATUS_FAILED;
        }
    }
}
