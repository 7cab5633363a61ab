/*
 * Lists the milestone tasks from the model's warning phases and lets the user either mark the
 * selected ones complete in the schedule or ignore them. Either choice removes those rows from the
 * list. The list is built once at construction, with the first row preselected. Listeners learn of
 * each removed row through TaskListUpdated. The action buttons stay enabled only while rows
 * remain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class MilestoneWarningsPresenter : PresenterDialog<MilestoneWarningsModel>
    {
        #region Fields

        private IList<ScheduleListRow> _taskList;

        private IList<ScheduleListRow> _selectedTasks;

        private bool _isButtonEnabled;

        #endregion

        #region Actions

        /// <summary>
        /// Raised once per removed row. Removing a row from TaskList raises no change notification
        /// of its own, so this action is how listeners learn of it.
        /// </summary>
        public Action<ScheduleListRow> TaskListUpdated;

        public Action<IList<ScheduleListRow>> SelectedRowsUpdated;
  
        #endregion

        #region Properties

        [NotNull]
        public ICommand IgnoreCommand { get; set; }

        [NotNull]
        public ICommand CompleteCommand { get; set; }

        [NotNull]
        public ICommand CloseCommand { get; set; }

        #endregion

        #region Constructors

        public MilestoneWarningsPresenter([NotNull]MilestoneWarningsModel model)
            : base(model)
        {
            IgnoreCommand = new RelayCommand(OnIgnoreCommand);
            CompleteCommand = new RelayCommand(OnCompleteCommand);
            CloseCommand = new RelayCommand(OnCloseCommand);

            LoadTaskList();    
        }

        #endregion

        #region Public Methods

        public override void Initialized()
        {

        }
        
        #endregion

        #region Public Properties

        [NotNull]
        public IList<ScheduleListRow> TaskList
        {
            get
            {
                if (_taskList == null)
                    _taskList = new List<ScheduleListRow>();

                return _taskList;
            }
            set
            {
                _taskList = value;
                OnChange("TaskList");
            }
        }

        [NotNull]
        public IList<ScheduleListRow> SelectedTasks
        {
            get
            {
                if (_selectedTasks == null)
                    _selectedTasks = new List<ScheduleListRow>();

                // Reading the selection also re-evaluates the button state, so each read can raise
                // an IsButtonEnabled change.
                ToggleButtonStates();

                return _selectedTasks;
            }
            set
            {
                _selectedTasks = value;

                ToggleButtonStates();

                OnChange("SelectedTasks");
            }
        }

        public bool IsButtonEnabled
        {
            get
            {
                return _isButtonEnabled;
            }
            set
            {
                _isButtonEnabled = value;
                OnChange("IsButtonEnabled");
            }
        }

        [NotNull]
        public string Instructions
        {
            get { return RS.MILESTONE_WARNINGS_INSTRUCTIONS; }
        } 

        #endregion

        #region Support Methods

        private void OnCloseCommand()
        {
            // when the cmd is clicked close the window
            DialogResult = false;
            CloseWindow();
        }

        private void DeleteSelectedTasks()
        {
            // This loop enumerates SelectedTasks while removing from TaskList, so the two must be
            // separate list instances; removing from the list being enumerated would throw.
            foreach (ScheduleListRow task in SelectedTasks)
            {
                TaskList.Remove(task);              
                
                SysAction.RunAction(TaskListUpdated, task);
            }
        }

        private void OnCompleteCommand()
        {   
            foreach(ScheduleListRow task in SelectedTasks)
            {
                // The row's task is looked up again by ID in the model's schedule document, and
                // the 100 percent is written to the task found there.
                ScheduleTask scheduleTask = AdjustSchedule.GetSelectedTaskFromSchedule(_model.ScheduleDoc, task.ScheduleTask.ID);
                scheduleTask.PercentComplete = 100;
            }            

            // Completed rows are removed only after all of them are marked, then the buttons are
            // re-evaluated for the rows left.
            DeleteSelectedTasks();
            ToggleButtonStates();
        }

        private void OnIgnoreCommand()
        {
            // Ignoring only drops the rows from this list; the schedule document is not touched.
            DeleteSelectedTasks();
            ToggleButtonStates();
        }

        private void ToggleButtonStates()
        {
            // This depends only on rows remaining, not on the selection. With one row left and
            // none selected, the buttons stay enabled.
            bool enableButtons = TaskList.Count > 0;
            IsButtonEnabled = enableButtons;        
        }

        private void LoadTaskList()
        {

            foreach (SchedulePhaseDoc schedulePhase in _model.MilestoneWarningsPhases)
            {
                foreach (ScheduleTask scheduleTask in schedulePhase)
                {
                    // Each row carries its phase name, and no schedulable days document is
                    // supplied.
                    TaskList.Add(new ScheduleListRow(schedulePhase.Name, scheduleTask, _model.ScheduleDoc, null, _model.SchedulableResourcesDoc, ScheduleMode.Schedule));
                }
            }


            if(TaskList.Count > 0)
            {
                // Preselecting the first row lets the commands act at once. Listeners are told of
                // the selection through SelectedRowsUpdated.
                SelectedTasks = new List<ScheduleListRow>{TaskList[0]};
                SysAction.RunAction(SelectedRowsUpdated, SelectedTasks);
            }
        }

        #endregion

    }
}
