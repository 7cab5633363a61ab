using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.Rpt.DataParse;
using ICommand = System.Windows.Input.ICommand;


namespace Ixrerio.MP.ProjMan.Presenter
{
    /// <summary>
    /// Task Conflict Presenter.
    /// </summary>
    public class TaskConflictPresenter : PresenterDialog<TaskConflictModel>
    {
        /// <summary>
        /// Called with a list of grid rows to drop from the view; nothing in this class invokes it,
        /// so the grid reflects removals only through the bound TaskConflicts collection.
        /// </summary>
        public Action<IList<object>> RemoveSelectedRowFromGrid;
        private bool _isEnabled;
        private IList<object> _selectedRows;

        /// <summary>
        /// Gets or sets the add command.
        /// </summary>
        /// <value>The add command.</value>
        [NotNull]
        public ICommand AddCommand { get; set; }

        /// <summary>
        /// Gets or sets the merge command.
        /// </summary>
        /// <value>The merge command.</value>
        [NotNull]
        public ICommand MergeCommand { get; set; }

        /// <summary>
        /// Gets or sets the delete command.
        /// </summary>
        /// <value>The delete command.</value>
        [NotNull]
        public ICommand DeleteCommand { get; set; }

        /// <summary>
        /// Gets or sets the close command.
        /// </summary>
        /// <value>The close command.</value>
        [NotNull]
        public ICommand CloseCommand { get; set; }
        
        /// <summary>
        /// Initializes a new instance of the TaskConflictPresenter class.
        /// </summary>
        public TaskConflictPresenter([NotNull] TaskConflictModel model) : base(model)
        {
            // Runs before the commands exist, so the conflict rows are built from the model's
            // phases as soon as the presenter is constructed.
            RefreshConflictList();
            AddCommand = new RelayCommand<ObservableCollection<object>>(OnAddCommand);
            MergeCommand = new RelayCommand<ObservableCollection<object>>(OnMergeCommand);
            DeleteCommand = new RelayCommand<ObservableCollection<object>>(OnDeleteCommand);
            CloseCommand = new RelayCommand(OnCloseCommand);
        }

        /// <summary>
        /// Called when the object is initialized.
        /// </summary>
        public override void Initialized()
        {
        }

        [NotNull]
        public string Instructions { get => _model.Instructions; }

        [NotNull]
        public SchedulePhasesDoc ConflictPhases
        {
            get => _model.ConflictPhases;
            set => _model.ConflictPhases = value;
        }

        // This is the data bound to our view through the grid
        [NotNull]
        public ObservableCollection<ScheduleListRow> TaskConflicts
        {
            get
            {
                // Every read of this property clears and rebuilds the rows from ConflictPhases, so
                // rows removed from TaskConflicts come back unless the matching task was also
                // removed from its phase doc.
                RefreshConflictList();
                return _model.TaskConflicts;
            }
            set
            {
                // The setter replaces the model collection, but the getter rebuilds into whatever
                // collection the model then holds, so a set value is overwritten on the next read.
                _model.TaskConflicts = value;
                OnChange("TaskConflicts");
            }
        }

        [NotNull]
        public string WindowTitle { get => RS.PROJMAN_UI_TASK_CONFLICTS; }
        
        public bool IsEnabled
        {
            get
            {
                // The getter recomputes from current state and ignores any value stored through
                // the setter; the setter only stores it and raises the change notification.
                _isEnabled = (ConflictPhases != null) && (ConflictPhases.Count > 0)
                     && (SelectedRows != null) && (SelectedRows.Count > 0);
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                OnChange("IsEnabled");
            }
        }
        
        [CanBeNull]
        public IList<object> SelectedRows
        {
            get => _selectedRows;
            set
            {
                // Every assignment, including the copies made by the three commands, re-evaluates
                // IsEnabled and notifies the view.
                _selectedRows = value;
                // When updates
                ToggleButtons();
            }
        }
        
        /// <summary>
        /// Rebuilds the conflict rows from the current conflict phases.
        /// </summary>
        public void RefreshConflictList()
        {
            // Clear all
            _model.TaskConflicts.Clear();

            // Refresh with the current conflict list.
            foreach (SchedulePhaseDoc phaseDoc in _model.ConflictPhases)
            {
                // Rows come out grouped by phase, in phase order, then in task order within each
                // phase.
                foreach (ScheduleTask task in phaseDoc)
                {
                    // Create the row object.
                    ScheduleListRow row = CreateRow(phaseDoc, task);
                    // Repopulate the collection
                    _model.TaskConflicts.Add(row);
                }
            }
        }

        /// <summary>
        /// Creates the row.
        /// </summary>
        /// <returns>ScheduleListRow.</returns>
        [NotNull]
        private ScheduleListRow CreateRow([NotNull] SchedulePhaseDoc phaseDoc, [NotNull] ScheduleTask task)
        {
            // Rows share the model's schedule, days and resources docs and always use Schedule
            // mode.
            return new ScheduleListRow(phaseDoc.Name, task, _model.ScheduleDoc, _model.SchedulableDaysDoc,
                _model.SchedulableResourcesDoc, ScheduleMode.Schedule);
        }

        private void OnCloseCommand()
        {
            DialogResult = true;
            CloseWindow();
        }

        private void OnDeleteCommand([NotNull] ObservableCollection<object> selectedRows)
        {
            // Local selected rows
            SelectedRows = new List<object>(selectedRows);

            // Iterates a copy of the selection, so removing rows from TaskConflicts inside the
            // loop does not disturb the enumeration.
            foreach (object row in SelectedRows)
            {
                ScheduleListRow selectedRow = row as ScheduleListRow;
                // Make sure we remove the conflict task from the conflict doc in the overall collection.
                SchedulePhaseDoc phaseDoc = ConflictPhases.FirstOrDefault(p => p != null && p.Name == selectedRow.PhaseName);
                // The task is removed from its phase doc as well as from the rows; otherwise the
                // next rebuild of TaskConflicts would restore the row. The phase is found by name,
                // so with duplicate names only the first match is changed.
                phaseDoc.Remove(selectedRow.ScheduleTask);

                // Remove the row from the list of rows.
                _model.TaskConflicts.Remove(selectedRow);
            }
            // Selection still holds the processed rows, so the buttons stay enabled while any
            // conflict phase remains.
            ToggleButtons();
        }

        private void OnMergeCommand([NotNull] ObservableCollection<object> selectedRows)
        {
            // Local selected rows.
            SelectedRows = new List<object>(selectedRows);

            // Same copy-then-iterate pattern as delete; each task is merged into its schedule
            // before it leaves the conflict list.
            foreach (object row in SelectedRows)
            {
                ScheduleListRow selectedRow = row as ScheduleListRow;
                // Correct the selected row(s).
                AdjustSchedule.MergeConflictTask(selectedRow.ScheduleDoc, selectedRow.PhaseName, selectedRow.ScheduleTask);
                // Make sure we remove the conflict task from the conflict doc in the overall collection.
                SchedulePhaseDoc phaseDoc = ConflictPhases.FirstOrDefault(p => p != null && p.Name == selectedRow.PhaseName);
                phaseDoc.Remove(selectedRow.ScheduleTask);

                // Remove the row corrected from the list of rows.
                _model.TaskConflicts.Remove(selectedRow);
            }
            
            ToggleButtons();
        }

        private void OnAddCommand([NotNull] ObservableCollection<object> selectedRows)
        {
            // Local selected rows
            SelectedRows = new List<object>(selectedRows);

            foreach (object row in SelectedRows)
            {
                ScheduleListRow selectedRow = row as ScheduleListRow;
                // The task is added to its schedule first; only then is it removed from the
                // conflict phase and from the rows.
                AdjustSchedule.AddTask(selectedRow.ScheduleDoc, selectedRow.PhaseName, selectedRow.ScheduleTask);
                // Make sure we remove the conflict task from the conflict doc in the overall collection.
                SchedulePhaseDoc phaseDoc = ConflictPhases.FirstOrDefault(p => p != null && p.Name == selectedRow.PhaseName);
                phaseDoc.Remove(selectedRow.ScheduleTask);

                // Remove the row from the list of rows.
                _model.TaskConflicts.Remove(selectedRow);
            }
            
            ToggleButtons();
        }

        private void ToggleButtons()
        {
            // The buttons need both at least one conflict phase and a non-empty selection; a null
            // or empty list gives false.
            IsEnabled = (ConflictPhases != null) && (ConflictPhases.Count > 0)
                 && (SelectedRows != null) && (SelectedRows.Count > 0);
        }
    }
}
