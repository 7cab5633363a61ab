/*
 * Lists the projects waiting in the estimate queue. A background task maps each queued guid to a
 * row and swaps the whole list into Projects on the UI context. Queue removal events delete the
 * matching row. Prioritize and archive act on the selected rows' guids off the UI thread. The
 * finished message shows only once a load has completed and left the list empty.
 */
using Core.Sys.Windows;
using DataMigrationTool.Data;
using DataMigrationTool.Model;
using System.Linq;
using System.Diagnostics;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Low.Model;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Windows.Input;
using Ixrerio.Data.Res;
using System.Collections.Generic;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.ControlCenter.Model;
using System.IO;
using Ixrerio.Data;

namespace DataMigrationTool.Presenter
{
    public sealed class QueuedProjectsPresenter : BaseMigrationPresenter<QueuedProjectsModel>
    {
        public string FinishedMessage => RS.PROJECTS_HAVE_BEEN_UPLOADED;
        public string ArchiveLocation => DbConnect.DataPathMigrationRemote;
        /// <summary>
        /// This is false before the first load finishes even though the list starts empty, so the
        /// message cannot appear while rows are still loading.
        /// </summary>
        public bool FinishedMessageVisible => _projectsInitialized && Projects.Count == 0;

        private bool _projectsInitialized;

        private ActionItem _prioritize;
        private ActionItem _archiveAction;

        public System.Windows.Input.ICommand ShowArchiveLocation { get; private set; }

        public QueuedProjectsPresenter(QueuedProjectsModel model) : base(model, DashboardType.Queued)
        {
            Projects = new Core.Sys.BatchObservableCollection<MigrationRow>();
            ShowArchiveLocation = new RelayCommand(OnShowArchiveLocation);
            LoadProjectsFromQueue();
            EstimateQueueModel.Instance.ProjectRemoved += RemoveProject;
        }

        protected override void InitializeActionItems()
        {
            // In uninstall mode no items are created, and both fields stay null.
            // SelectedProjectsChanged then skips its visibility step.
            if (!App.IsUninstall)
            {
                _prioritize = ActionItems.CreateNewActionItem(
                    ActionFlags.SingleAndMultiAction,
                    "publish",
                    RS.PRIORITIZE,
                    Prioritize,
                    "prioritizeBtn",
                    Key.P);
                _archiveAction = ActionItems.CreateNewActionItem(
                    ActionFlags.SingleAndMultiAction,
                    "archive",
                    RS.ARCHIVE,
                    ArchiveSelected,
                    "archiveBtn",
                    Key.S);
            }
        }

        private void ArchiveSelected()
        {
            // The guids are copied into a list on the UI thread, so the background archive works
            // on a fixed set. For example, 3 selected rows give ARCHIVED_LOCALLY(3) in the
            // snackbar.
            var guids = new List<string>(SelectedProjects.Select(x => x.Guid));
            var command = new RelayCommand<string>(OpenFolderLocationInExplorerWindow);
            ShowSnackbarWithAction(RS.ARCHIVED_LOCALLY(guids.Count), RS.VIEW, command, MigFile.ArchiveProjectsFolderPath);
            Task.Run(() => { EstimateQueueModel.Instance.ArchiveProjectsImmediately(guids); });
        }

        public override void CleanUp()
        {
            base.CleanUp();
            // This unsubscribes the handler added in the constructor; the base clean-up has
            // already detached the selection handler.
            EstimateQueueModel.Instance.ProjectRemoved -= RemoveProject;
        }

        private void LoadProjectsFromQueue()
        {
            Task.Run(() =>
            {
                var list = new List<MigrationRow>();
                foreach (var guid in EstimateQueueModel.Instance.GetListOfItemsInEstimateQueue())
                {
                    // Item1 of each queue entry is the project guid used to look up its row.
                    list.Add(AllEstimateTableProjectsModel.Instance.GetMigrationRow(guid.Item1));
                }
                
                // Send blocks the background task until the UI thread has applied the new list.
                // _projectsInitialized is set only after the rows are added, so
                // FinishedMessageVisible is computed against the loaded count.
                _uiContext.Send(x =>
                {
                    Projects.SuppressNotifications();
                    Projects.Clear();
                    Projects.AddRange(list);
                    Projects.StopSuppressingNotifications();
                    
                    _projectsInitialized = true;
                    OnChange(nameof(FinishedMessageVisible));
                }, null);
            });
        }

        private void OnShowArchiveLocation()
        {
            OpenFolderLocationInExplorerWindow(ArchiveLocation);
        }

        private void Prioritize()
        {
            // The selection order is reversed before it is passed to the queue: selecting A, B, C
            // sends C, B, A.
            var guids = SelectedProjects.Select(x => x.Guid).Reverse();
            Task.Run(() =>
            {
                EstimateQueueModel.Instance.PrioritizeProjects(guids);
                // Reloads the list so the new queue order is shown.
                Refresh();
            });
        }

        public override void Refresh()
        {
            base.Refresh();
            LoadProjectsFromQueue();
            OnChange(nameof(FinishedMessageVisible));
        }

        private void RemoveProject(string guid)
        {
            // Only the first row with the matching guid is removed, because of the break.
            for (int index = 0; index < Projects.Count; ++index)
            {
                var row = Projects[index];
                if (row.Guid != guid)
                {
                    continue;
                }
                
                // Send runs synchronously, so index still holds the found position when RemoveAt
                // executes.
                _uiContext.Send(x =>
                {
                    Projects.RemoveAt(index);
                    OnChange(nameof(FinishedMessageVisible));
                }, null);

                break;
            }
        }
        protected override void SelectedProjectsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            var first = Projects.FirstOrDefault();

            if (_prioritize != null && _archiveAction != null)
            {
                // Both actions are hidden when the list is empty or its first row is selected. For
                // rows [A, B, C], selecting B shows them, while selecting A and C hides them.
                _prioritize.IsVisible = _archiveAction.IsVisible = first != null && !SelectedProjects.Contains(first) ;
            }
            
            base.SelectedProjectsChanged(sender, args);
        }

        private void OpenFolderLocationInExplorerWindow(string path)
        {
            // A path that does not exist is ignored and no window opens.
            if (Directory.Exists(path))
            {
                Process.Start("explorer.exe", path);
            }
        }

    }
}
