/*
 * Drives a dialog for picking schedule tasks from a smart list. The constructor installs the
 * model's DataInitialized callback and then calls LoadData; that callback clears IsBusy when the
 * model loads asynchronously, then passes this presenter to the caller's callback.
 * CreateScheduleTaskSLPresenter builds the list model from the user task list and wires the button
 * handlers, which CleanUp later detaches. Add and Edit open an AddEditUserTaskPresenter, and
 * Delete removes rows; these paths change UserScheduleTasks, serialize it with XactDoc.Save and
 * upload it through UserData.AddOrUpdateAsync. Ok opens a task info window, and closing that
 * window with a true result stamps the selected tasks, queues them in PendingTasksToAddDropBox and
 * closes this dialog.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;
using System.Linq;
using Ixrerio.MP.ProjMan.Model;
using Core.MP.Model;
using Ixrerio.Busi.ProjMan;
using Core.MP.Presenter;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using SmartListModel = Core.MP.Model.SmartListModel;

#endregion

namespace Ixrerio.MP.ProjMan.Presenter
{
    /// <summary>
    ///ScheduleTaskSLManagerPresenter
    /// </summary>
    public class ScheduleTaskSLManagerPresenter : PresenterDialog<ScheduleTaskSLManagerModel>, ICleanUpPresenter
    {
        private bool _isNewSchedule;
        /// <summary>
        /// Created by CreateScheduleTaskSLPresenter, so the delete, edit-close and task-info-close
        /// handlers assume that method has already run.
        /// </summary>
        private ScheduleTaskSLModel _scheduleTaskSLModel;
        private SmartListPresenter _smartListPresenter;
        public Action<AddEditUserTaskPresenter> ShowAddEditUserTask;
        /// <summary>
        /// Starts true, so the view reads busy until the model's DataInitialized callback clears
        /// it.
        /// </summary>
        private bool _isBusy = true;
        public Action<TaskInfoPresenter> ShowTaskInfo;
        public Action<ScheduleTaskSLManagerPresenter> ScheduleTaskDataInitialized;

        //----------------------------------------------------------------------------------
        /// <inheritdoc/>
        public ScheduleTaskSLManagerPresenter([NotNull] ScheduleTaskSLManagerModel model, 
            [NotNull] Action<ScheduleTaskSLManagerPresenter> dataInitializedCallBack, [CanBeNull] List<ScheduleTask> tasksToHide) 
            : base(model)
        {
            _model = model;
            // Combined with +=, so other handlers added to ScheduleTaskDataInitialized later also
            // run after the load.
            ScheduleTaskDataInitialized += dataInitializedCallBack;
            // Assigned before LoadData, so a load that finishes during that call still finds the
            // handler.
            _model.DataInitialized = () => {
                                                 // IsBusy is cleared only for an asynchronous load,
                                                 // and a synchronous load leaves it true.
                                                 if (_model.AsyncDataInitialized)
                                                 {
                                                     IsBusy = false;
                                                 }
                                                 ScheduleTaskDataInitialized.RunAction(this);
                                             };
            _model.LoadData();
        }
        public override void Initialized()
        {
            
        }

        //----------------------------------------------------------------------------------
        /// <summary>
        /// IsBusy private filed is set by a call back after DB load in the model
        /// </summary>
        public bool IsBusy
        {
            [NotNull]
            get { return _isBusy; }
            [NotNull]
            set
            {
                _isBusy = value;
                // Raises the change notification for bindings on IsBusy.
                OnChange("IsBusy");
            }
        }


        //----------------------------------------------------------------------------------
        public bool IsNewSchedule
        {
            [NotNull]
            get
            {
                return _isNewSchedule;
            }
            [NotNull]
            set
            {
                _isNewSchedule = value;
                OnChange("IsNewSchedule");
            }
        }

        //----------------------------------------------------------------------------------
        public string SelectedGroupPhase
        {
            [NotNull]
            get
            {
                return _model.SelectedGroupPhase;
            }
            [NotNull]
            set
            {
                // Writes straight through to the model without raising a change notification.
                _model.SelectedGroupPhase = value;
            }
        }

        private void ScheduleTaskSLPresenterAddButtonClick([NotNull] object sender, [NotNull] EventArgs args)
        {
            // Passes a copy of GlobalTasks, so the add dialog cannot change the model's list; new
            // List<T>(null) throws ArgumentNullException if GlobalTasks is null.
            var existingTasks = new List<ScheduleTask>(_model.GlobalTasks);
            // Passing false selects add mode, and the result is null if the list model has not
            // been built yet.
            AddEditUserTaskPresenter addEditUserTaskWindow = CreateAddEditUserTaskWindow(existingTasks, false);
            ShowAddEditUserTask.RunAction(addEditUserTaskWindow);
        }

        private void ScheduleTaskSLPresenterOkButtonClick([NotNull] object sender, [NotNull] EventArgs args)
        {
            // Ok does not close this dialog; that happens in TaskInfoWindowClosedEvent, and only
            // when the info window ends with a true result.
            var taskInfo = CreateTaskInfoWindow();

            ShowTaskInfo.RunAction(taskInfo);
        }

        private void ScheduleTaskSLPresenterCancelButtonClick([NotNull] object sender, [NotNull] EventArgs args)
        {
            // Records the cancel before closing the window and calling DialogClosed.
            _model.DialogResult = false;
            CloseWindow();
            DialogClosed();
        }

        private void ScheduleTaskSLPresenterEditButtonClick([NotNull] object sender, [NotNull] EventArgs args)
        {
            var existingTasks = new List<ScheduleTask>(_model.GlobalTasks);

            AddEditUserTaskPresenter addEditUserTaskWindow = CreateAddEditUserTaskWindow(existingTasks, true);
            ShowAddEditUserTask.RunAction(addEditUserTaskWindow);
        }


        private void ScheduleTaskSLPresenterDeleteButtonClick([NotNull] object sender, [NotNull] EventArgs args)
        {
            // Only SelectedRowEventArg carries rows, so any other args make the delete do nothing.
            var eventArg = args as SelectedRowEventArg;

            if (eventArg != null)
            {
                IEnumerable<SmartListRow> scheduleRows = eventArg.Rows;

                // The foreach casts each row to ScheduleTaskRow, so the rows must be of that type.
                foreach (ScheduleTaskRow scheduleTaskRow in scheduleRows)
                {
                    _scheduleTaskSLModel.RemoveScheduleTaskFromList(scheduleTaskRow.ScheduleTask);

                    // Removes the entry from the persisted collection by name, keeping it in step
                    // with the list row removed just above.
                    _model.UserScheduleTasks.Remove(scheduleTaskRow.ScheduleTask.Name);
                }

                byte[] data;

                // Serializes the whole remaining collection; on failure only a warning is shown,
                // and the in-memory removals stay.
                if (!XactDoc.Save(_model.UserScheduleTasks, out data))
                    SendWarning(RS.PROJMAN_UI_DELETE_TASK_ERROR);
                else
                {
                    // Uploads asynchronously; a failed upload only warns and does not restore the
                    // removed rows.
                    _model.Xm8State.CoreTables.UserData.AddOrUpdateAsync(null,
                                                              _model.Xm8State.UserCode,
                                                              UserDataType.ScheduleTask,
                                                              data, 
                                                              (completed) =>
                                                                         {
                                                                             if(!completed)
                                                                                 SendWarning(RS.PROJMAN_UI_DELETE_TASK_ERROR);
                                                                         });
                }
            }
        }

        [NotNull]
        private List<string> GetUserTasksList()
        {
            // Returns just the names, which are handed to AddEditUserTaskModel with each add or
            // edit window.
            var userTasksList = new List<string>();
            foreach (UserScheduleTask userScheduleTask in _model.UserScheduleTasks)
            {
                userTasksList.Add(userScheduleTask.Name);
            }

            return userTasksList;
        }

        [NotNull]
        public SmartListPresenter CreateScheduleTaskSLPresenter()
        {
            // The list always opens on the User filter, whatever _model.CurrentFilter holds.
            IList<ScheduleTask> globalList = LoadTaskListByFilter(TaskListType.User);

            IList<ScheduleTask> selectedScheduleTasks = _model.SelectedScheduleTasks;

            // When the model has no preselection and the user list has any task, the first
            // non-null one is selected.
            if (globalList.Count > 0 && (selectedScheduleTasks == null || selectedScheduleTasks.Count == 0))
            {
                selectedScheduleTasks = new List<ScheduleTask>();
                // The user list comes back sorted by name, so for tasks "Pour" and "Dig" the
                // preselected task is "Dig".
                selectedScheduleTasks.Add(globalList.FirstOrDefault(x => x != null));
            }


            _scheduleTaskSLModel = new ScheduleTaskSLModel(
                                                       globalList,
                                                       selectedScheduleTasks);

            // Filter changes reload the rows and update which buttons are shown, through
            // FilterSelectionChanged.
            _scheduleTaskSLModel.SmartListFilterTypeChanged = FilterSelectionChanged;

            _smartListPresenter = new SmartListPresenter(_scheduleTaskSLModel, false);

            SmartListButtonInitializer.InitializeButtonsForScheduleSmartList(_scheduleTaskSLModel);

            // These five subscriptions must match the five removals in CleanUp.
            _smartListPresenter.OkButtonClick += ScheduleTaskSLPresenterOkButtonClick;
            _smartListPresenter.CancelButtonClick += ScheduleTaskSLPresenterCancelButtonClick;
            _smartListPresenter.AddButtonClick += ScheduleTaskSLPresenterAddButtonClick;
            _smartListPresenter.EditButtonClick += ScheduleTaskSLPresenterEditButtonClick;
            _smartListPresenter.DeleteButtonClick += ScheduleTaskSLPresenterDeleteButtonClick;

            return _smartListPresenter;
        }

        private void FilterSelectionChanged(TaskListType taskListType)
        {
            // Stored so that add and edit windows opened later receive the current filter.
            _model.CurrentFilter = taskListType;

            IList<ScheduleTask> globalList = LoadTaskListByFilter(taskListType);

            _scheduleTaskSLModel.RefreshData(globalList);

            EnableButtonVisibility(taskListType);
        }

        private void EnableButtonVisibility(TaskListType taskListType)
        {
            switch (taskListType)
            {
                // For Global, Add, Edit and Delete are hidden, and Ok, Options and Cancel keep
                // their current visibility.
                case TaskListType.Global:
                {
                    _scheduleTaskSLModel.AddButton.IsVisible = false;
                    _scheduleTaskSLModel.EditButton.IsVisible = false;
                    _scheduleTaskSLModel.DeleteButton.IsVisible = false;
                    break;
                }
                // For any other filter, all six buttons are made visible again, which undoes a
                // previous Global selection.
                default:
                {
                    _scheduleTaskSLModel.AddButton.IsVisible = true;
                    _scheduleTaskSLModel.EditButton.IsVisible = true;
                    _scheduleTaskSLModel.DeleteButton.IsVisible = true;
                    _scheduleTaskSLModel.OkButton.IsVisible = true;
                    _scheduleTaskSLModel.OptionsButton.IsVisible = true;
                    _scheduleTaskSLModel.CancelButton.IsVisible = true;

                    break;
                }
            }
        }

        [NotNull]
        private IList<ScheduleTask> LoadTaskListByFilter(TaskListType taskListType)
        {
            // A filter with no case returns this empty list, and so does Global when GlobalTasks
            // is null.
            List<ScheduleTask> updatedList = new List<ScheduleTask>();

            switch (taskListType)
            {
                case TaskListType.User:
                {
                    updatedList =
                        new List<ScheduleTask>(GetUserTaskListAsScheduleTaskList()).OrderBy(x => x.Name).ToList();

                    break;
                }
                case TaskListType.Milestone:
                {
                    // The Milestone filter matches the raw "Milestone" type, which
                    // GetUserTaskListAsScheduleTaskList leaves untranslated.
                    List<ScheduleTask> userTaskListAsScheduleTaskList = GetUserTaskListAsScheduleTaskList();
                    if (userTaskListAsScheduleTaskList != null)
                    {
                        updatedList =
                            userTaskListAsScheduleTaskList
                                .Where((item) => ((item != null) && (item.Type == "Milestone")))
                                .OrderBy(x => x.Name).ToList();
                    }
                    break;
                }
                case TaskListType.Global:
                {
                    if (_model.GlobalTasks != null)
                    {
                        updatedList =
                            new List<ScheduleTask>(_model.GlobalTasks).OrderBy(x => x.Name).ToList();
                    }
                    break;
                }
            }

            return updatedList;
        }

        [NotNull]
        private List<ScheduleTask> GetUserTaskListAsScheduleTaskList()
        {
            var newList = new List<ScheduleTask>();

            foreach (UserScheduleTask userScheduleTask in _model.UserScheduleTasks)
            {
                // Builds new ScheduleTask objects on each call, so callers never get the model's
                // own instances.
                var scheduleTask = new ScheduleTask();
                scheduleTask.Name = userScheduleTask.Name;
                scheduleTask.Type = userScheduleTask.Type;

                // Only types other than "Milestone" are converted to display text, and the
                // Milestone filter and the WorkHours rule rely on this.
                if (userScheduleTask.Type != "Milestone")
                {
                    scheduleTask.Type = _model.Xm8State.Translator.SimpleItemDescToDisplay(userScheduleTask.Type);
                }

                newList.Add(scheduleTask);
            }

            return newList;
        }

        private AddEditUserTaskPresenter CreateAddEditUserTaskWindow(IList<ScheduleTask> scheduleTasks,
                                                                     bool isEditMode)
        {
            AddEditUserTaskPresenter addEditUserTaskPresenter = null;

            // Returns null when the list model has not been built; the caller passes that result
            // straight to ShowAddEditUserTask.
            if (_scheduleTaskSLModel != null)
            {
                // Edit mode works on the selected task, and add mode works on a blank one.
                ScheduleTask scheduleTask = isEditMode
                                                ? _scheduleTaskSLModel.SelectedScheduleTask
                                                : new ScheduleTask();

                TaskListType taskListType = _model.CurrentFilter;

                var addEditUserTaskModel = new AddEditUserTaskModel(
                    _model.Xm8State, scheduleTask, isEditMode, scheduleTasks, taskListType, GetUserTasksList());

                addEditUserTaskPresenter = new AddEditUserTaskPresenter(addEditUserTaskModel);

                // Persistence and list updates happen only in this close handler, after the user
                // confirms.
                addEditUserTaskPresenter.WindowClosedEvent += AddEditUserTaskWindowClosedEvent;
            }

            return addEditUserTaskPresenter;
        }

        private TaskInfoPresenter CreateTaskInfoWindow()
        {
            var taskInfoModel = new TaskInfoModel(_model.TaskInfoDescriptors
                                                  , _model.Xm8State) { PhaseDoc = _model.PhaseDoc };

            var taskInfoPresenter = new TaskInfoPresenter(taskInfoModel);

            taskInfoPresenter.WindowClosedEvent += TaskInfoWindowClosedEvent;

            return taskInfoPresenter;
        }

        private void TaskInfoWindowClosedEvent(TaskInfoModel model)
        {
            // DialogResult is a nullable bool here, so both false and null abandon the selection.
            if (model == null || model.DialogResult == false || model.DialogResult == null)
                return;

            SelectedGroupPhase = model.SelectedGroupPhase;

            // The selection is rebuilt from the rows selected now, not from the task list passed
            // in when the list was built.
            List<SmartListRow> selectedScheduleTaskRows = _scheduleTaskSLModel.GetSelectedRows();

            _scheduleTaskSLModel.SelectedScheduleTasks.Clear();

            foreach (SmartListRow scheduleTaskRow in selectedScheduleTaskRows)
            {
                // An as-cast is used, so rows are expected to be ScheduleTaskRow instances.
                var taskRow = scheduleTaskRow as ScheduleTaskRow;
                _scheduleTaskSLModel.SelectedScheduleTasks.Add(taskRow.ScheduleTask);
            }

            foreach (ScheduleTask scheduleTask in _scheduleTaskSLModel.SelectedScheduleTasks)
            {
                // Get new Predecessors list
                string predecessorsCombined = model.PredecessorsAsString();

                scheduleTask.Predecessors = predecessorsCombined;
                // Milestones get 0 work hours and every other type gets 1.
                scheduleTask.WorkHours = scheduleTask.Type != "Milestone" ? 1 : 0;
                scheduleTask.PhaseName = model.SelectedGroupPhase;

                // Tasks are only queued here; adding them to the schedule happens outside this
                // presenter.
                _model.PendingTasksToAddDropBox.Add(scheduleTask);
            }

            // Both the presenter's and the model's DialogResult are set before the window closes.
            DialogResult = true;
            _model.DialogResult = true;

            CloseWindow();
        }

        private void AddEditUserTaskWindowClosedEvent([NotNull] AddEditUserTaskModel model)
        {
            // A cancelled add or edit changes nothing.
            if (!model.DialogResult)
                return;

            var newScheduleTask = new ScheduleTask();

            newScheduleTask.Name = model.TaskText;
            newScheduleTask.Type = model.SelectedItem;

            if (model.IsEditMode)
            {
                SmartListRow row = _scheduleTaskSLModel.CurrentItem;
                // The edited text and type are compared with the row's "Task" and "Type" columns,
                // so an edit that changes neither does nothing.
                if (model.TaskText != row.GetColVal("Task").ToString() ||
                    model.SelectedItem != row.GetColVal("Type").ToString())
                {
                    // The old task is rebuilt from the row values, so its removal depends on those
                    // values matching the stored task.
                    var oldScheduleTask = new ScheduleTask();

                    oldScheduleTask.Name = row.GetColVal("Task").ToString();
                    oldScheduleTask.Type = row.GetColVal("Type").ToString();

                    _scheduleTaskSLModel.RemoveScheduleTaskFromList(oldScheduleTask);

                    // Removal from the persisted collection is by name, as in the delete handler.
                    _model.UserScheduleTasks.Remove(oldScheduleTask.Name);

                    _scheduleTaskSLModel.AddScheduleTaskToList(newScheduleTask);

                    _scheduleTaskSLModel.SelectedScheduleTask = newScheduleTask;

                    // Saves the new name and type, which completes the replacement of the old
                    // entry.
                    SaveUserScheduleTasks(model.TaskText, model.SelectedItem);
                }
            }
            else
            {
                // In add mode a task already in the list is skipped, using ScheduleTask's Equals
                // through List.Contains.
                if (GetUserTaskListAsScheduleTaskList().Contains(newScheduleTask))
                    return;

                _scheduleTaskSLModel.AddScheduleTaskToList(newScheduleTask);

                _scheduleTaskSLModel.SelectedScheduleTask = newScheduleTask;

                SaveUserScheduleTasks(model.TaskText, model.SelectedItem);
            }
        }

        private void SaveUserScheduleTasks([NotNull] string taskName, [NotNull] string taskType)
        {
            UserScheduleTasks updatedUserTask = _model.UserScheduleTasks;

            // Passed by ref, so what gets serialized is whatever instance UpdateUserTasks leaves
            // in updatedUserTask.
            ScheduleMisc.UpdateUserTasks(taskName, taskType, ref updatedUserTask);

            byte[] data;

            // Uses the same save-then-async-upload pattern as delete, with a save-specific
            // warning.
            if (!XactDoc.Save(updatedUserTask, out data))
                SendWarning(RS.PROJMAN_UI_SAVE_TASK_ERROR);
            else
            {
                _model.Xm8State.CoreTables.UserData.AddOrUpdateAsync(null,
                                                          _model.Xm8State.UserCode,
                                                          UserDataType.ScheduleTask,
                                                          data, 
                                                          (completed) =>
                                                                     {
                                                                         if(!completed)
                                                                             SendWarning(RS.PROJMAN_UI_SAVE_TASK_ERROR);
                                                                     });
            }
        }


        public void CleanUp()
        {
            // Does nothing if CreateScheduleTaskSLPresenter was never called.
            if (_smartListPresenter != null)
            {
                _smartListPresenter.OkButtonClick -= ScheduleTaskSLPresenterOkButtonClick;
                _smartListPresenter.CancelButtonClick -= ScheduleTaskSLPresenterCancelButtonClick;
                _smartListPresenter.AddButtonClick -= ScheduleTaskSLPresenterAddButtonClick;
                _smartListPresenter.EditButtonClick -= ScheduleTaskSLPresenterEditButtonClick;
                _smartListPresenter.DeleteButtonClick -= ScheduleTaskSLPresenterDeleteButtonClick;
            }
        }
    }
}
