/*
 * Loads the stored results either for one project's queue tasks or for a single selected task, and
 * wraps each result as a list row. Each row gets a translated type label, a local time and an
 * error flag. Update resolves the results database from the IoC container, disposes it after the
 * query and replaces Results with a new list on each call.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Estimate;

namespace Shared.Project.Troubleshooting.ViewModels
{
    public class EstimateQueueTaskResultsViewModel
    {
        public string ProjectGuid { get; }
        public List<EstimateQueueTaskResultViewModel> Results { get; set; }
        public IEstimateQueueTask SelectedTask { get; }
        
        public EstimateQueueTaskResultsViewModel(string projectGuid, IEstimateQueueTask selectedTask)
        {
            ProjectGuid = projectGuid;
            SelectedTask = selectedTask;
            Update();
        }

        public void Update()
        {
            using (IEstimateQueueTaskResultsDatabase taskResultsDatabase =
                IoCContainer.Instance.Resolve<IEstimateQueueTaskResultsDatabase>())
            {
                // A null SelectedTask means every result recorded for the project is shown.
                List<IEstimateQueueTaskResultModel> results =
                    SelectedTask == null
                        ? taskResultsDatabase.GetTaskResults(ProjectGuid)
                        : taskResultsDatabase.GetTaskResults(SelectedTask);

                // HasError is true only when a non-empty exception message was stored.
                Results = results.Select((taskResult) => new EstimateQueueTaskResultViewModel
                {
                    TaskResult = taskResult,
                    Type = EstimateQueueTaskTranslator.TranslateTaskType(taskResult),
                    LocalTime = taskResult.DateTime.ToLocalTime(),
                    HasError = !string.IsNullOrEmpty(taskResult.ExceptionMessage)
                }).ToList();
            }
        }
    }

    public class EstimateQueueTaskResultViewModel
    {
        public IEstimateQueueTaskResultModel TaskResult { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Short date plus long time, both in the current culture.
        /// </summary>
        public string FormattedDateTime => LocalTime.ToShortDateString() + " " + LocalTime.ToLongTimeString();
        public string FormattedTime => LocalTime.ToLongTimeString();
        public System.DateTime LocalTime { get; set; }
        public bool HasError { get; set; }
    }
}
