/*
 * Presents a project schedule as a flat grid of phase and task rows, and turns user actions into
 * edits of the ScheduleDocument held by the model. Construction starts an asynchronous load of
 * import settings, which leads to a second asynchronous load of user task names; only then is the
 * schedule rebuilt, the grid filled and form editing turned on. Edits from commands, the action
 * combo and pop-up presenters all end the same way: change the document through AdjustSchedule,
 * then call RescheduleAndUpdateGrid with the affected task IDs. That call rebuilds the grid rows
 * from the document. Pop-ups are handed to the view through the public Show* delegates, and their
 * close events call back here. CleanUp detaches the close handlers kept in fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class ScheduleListPresenter : Presenter<ScheduleListModel>, ICleanUpPresenter
    {
        /// <summary>
        /// Entries of the action combo; the enum value is the key in ActionItems, and None (0) is
        /// the resting choice the combo is reset to after each action.
        /// </summary>
        public enum ActionComboBoxIndex
        {
            None,
            ApplyTemplate,
            AddEstimateTasks,
            SetBaseline,
            SuggestResources,
            SaveAsTemplate,
            UpdateSchedule
        }

        /// <summary>
        /// The most recent task editor; RowEditorOnWindowClosingEvent reads its results, so this
        /// must still point at the editor whose window closed.
        /// </summary>
        private ScheduleTaskEditorPresenter _taskEditorPresenter;
        private ScheduleTemplateSLManagerPresenter _templatesPresenter;
        /// <summary>
        /// Kept so CleanUp can detach ScheduleTaskSLWindowClosedEvent; only the last presenter
        /// created is held.
        /// </summary>
        private ScheduleTaskSLManagerPresenter _schedTaskManagerPresenter;
        public event OKCancelQuestionDelegate OKCancelQuestion;
        public event ShowInfoDelegate ShowInfo;
        public event ImportedEstimateEventHandler EstimateImported;
        public Action ShowScheduleTaskSL;
        public Action<ScheduleTemplateSLManagerPresenter> ShowTemplatesSL;
        public Action<ScheduleTaskEditorPresenter> ShowScheduleTaskEditor;
        public Action<TaskConflictPresenter> ShowTaskConflictEditor;
        public Action<EstimateProfileSLPresenter> ShowEstimateProfileSL;
        public Action<EstimateImportPresenter> ShowEstimateImportOption;
        public Action<SchedulePhaseSLManagerPresenter> ShowSchedulePhaseSL;
        public Action<AddScheduleTemplatePresenter> ShowAddScheduleTemplate;

        /// <summary>
        /// Tab the next task editor opens on; OnEditTaskCommand resets it to ScheduleTaskTab after
        /// each use.
        /// </summary>
        public ScheduleTaskEditorPresenter.ScheduleTaskEditorTab SelectedTaskEditorTab { get; set; }
        private Visibility _baselineVisibility;
        private Visibility _controlsFiltersVisibility;
        private bool _isNewSchedule;
        /// <summary>
        /// Set when a conflict editor is shown after an estimate import and cleared for template
        /// merges; TaskConflictWindowClosingEvent reads it to decide whether to suggest resources.
        /// </summary>
        private bool _doSuggestResourcesIfSet;
        private bool _formContentEnabled;
        private bool _defaultPhaseFormContentEnabled;
        private bool _actionDropDownOpen;
        private bool _isScheduleColumnVisible;
        private bool _isDefaultPhaseChecked;

        /// <summary>
        /// Rows the view reports as selected through UpdateSelectedItems; OnRemoveCommand and
        /// RemoveSelectedItems act on these, not on CurrentSelectedRow.
        /// </summary>
        private ObservableCollection<ScheduleListRow> _selectedItems;
        private TaskConflictPresenter _conflictPresenter;
        /// <summary>
        /// When set through OverrideScheduleTaskSLManagerModel, CreateScheduleTaskSLPresenter uses
        /// this model instead of the one it builds.
        /// </summary>
        private ScheduleTaskSLManagerModel _scheduleTaskSLManagerModel;
        private Dictionary<ActionComboBoxIndex, string> _actionItems;
        private KeyValuePair<ActionComboBoxIndex, string> _actionSelectedItem;

        public Action<ScheduleListPresenter> DataInitialized;
        public Action<int> SetActionComboSelectedToNone;
        public Action ScheduleTasksUpdated;

        /// <summary>
        /// The StartDate assignment goes through the property setter, so ScheduleStartDateChanged
        /// already writes the document start date and may rebuild the schedule before the import
        /// settings load begins.
        /// </summary>
        public ScheduleListPresenter([NotNull] ScheduleListModel model)
            : base(model)
        {
            _selectedItems = new ObservableCollection<ScheduleListRow>();
            InitializeCommands();
            StartDate = GetInitScheduleStartDate();
            InitEstimateImportInfo();
        }

        /// <summary>
        /// Init sets the mode-dependent layout and actions; the row check then sets whether
        /// EditTaskCommand is enabled.
        /// </summary>
        public override void Initialized()
        {
            Init();
            CheckCurrentRowSelection();
        }

        private void InitializeCommands()
        {
            AddTaskCommand = new RelayCommand(OnAddTaskCommand);
            EditTaskCommand = new RelayCommand(OnEditTaskCommand);
            RemoveCommand = new RelayCommand(OnRemoveCommand);
            MovePhaseUpCommand = new RelayCommand<string>(OnMovePhaseUp);
            MovePhaseDownCommand = new RelayCommand<string>(OnMovePhaseDown);
        }

        [NotNull]
        public ICommand AddTaskCommand { get; [NotNull] private set; }

        [NotNull]
        public RelayCommand EditTaskCommand { get; [NotNull] private set; }

        [NotNull]
        public ICommand RemoveCommand { get; [NotNull] private set; }

        public ICommand MovePhaseUpCommand { get; set; }

        public ICommand MovePhaseDownCommand { get; set; }

        #region Properties

        /// <summary>
        /// Bound enable flag for the form; FormContentEnableDisable sets it to the inverse of
        /// ReadOnly once loading is done.
        /// </summary>
        public bool FormContentEnabled
        {
            get { return _formContentEnabled; }

            set
            {
                _formContentEnabled = value;
                OnChange("FormContentEnabled");
            }
        }

        /// <summary>
        /// True only when the form is editable and a default phase came from the loaded import
        /// settings.
        /// </summary>
        public bool DefaultPhaseFormContentEnabled
        {
            get { return _defaultPhaseFormContentEnabled; }

            set
            {
                _defaultPhaseFormContentEnabled = value;
                OnChange("DefaultPhaseFormContentEnabled");
            }
        }

        /// <summary>
        /// Starts true only when a default phase is known and the document has UseDefaultPhase set;
        /// when true, SelectPhase skips the phase picker.
        /// </summary>
        public bool IsDefaultPhaseChecked
        {
            get { return _isDefaultPhaseChecked; }

            set
            {
                _isDefaultPhaseChecked = value;
                OnChange("IsDefaultPhaseChecked");
            }
        }

        public bool TaskNameReadOnly { get; set; }

        [NotNull]
        public ObservableCollection<ScheduleListRow> ScheduleListCollection
        {
            get { return _model.ScheduleListCollection; }

            [NotNull]
            set
            {
                _model.ScheduleListCollection = value;
                OnChange("ScheduleListCollection");
            }
        }

        [NotNull]
        public string ScheduleDescription
        {
            get { return _model.ScheduleDescription; }

            [NotNull]
            set
            {
                _model.ScheduleDescription = value;
                OnChange("ScheduleDescription");
            }
        }

        public bool ReadOnly
        {
            [NotNull]
            get { return _model.ReadOnly; }

            [NotNull]
            set
            {
                _model.ReadOnly = value;
                OnChange("ReadOnly");
            }
        }

        /// <summary>
        /// Setting this also recomputes the document start date and reschedules all tasks through
        /// ScheduleStartDateChanged, so even a bound date change rebuilds the grid.
        /// </summary>
        [NotNull]
        public XWDateTime StartDate
        {
            get { return _model.StartDate; }

            [NotNull]
            set
            {
                _model.StartDate = value;
                ScheduleStartDateChanged(_model.StartDate.DateTime);
                OnChange("StartDate");
            }
        }

        [NotNull]
        public string PercentCompleteText
        {
            get { return _model.PercentCompleteText; }

            [NotNull]
            set
            {
                _model.PercentCompleteText = value;
                OnChange("PercentCompleteText");
            }
        }

        [NotNull]
        public string BaselineSetText
        {
            get { return _model.BaselineSetText; }

            [NotNull]
            set
            {
                _model.BaselineSetText = value;
                OnChange("BaselineSetText");
            }
        }

        [NotNull]
        public ObservableCollection<string> TaskNameCollection
        {
            get { return _model.TaskNameCollection; }

            [NotNull]
            set
            {
                _model.TaskNameCollection = value;
                OnChange("TaskNameCollection");
            }
        }

        public Color BackgroundColor
        {
            get { return Colors.White; }
        }

        /// <summary>
        /// Forwards to the model and raises change notification so the view can show a busy state.
        /// </summary>
        public bool IsBusy
        {
            get { return _model.IsBusy; }

            set
            {
                _model.IsBusy = value;
                OnChange("IsBusy");
            }
        }

        public bool IsNewSchedule
        {
            [NotNull]
            get { return _isNewSchedule; }

            [NotNull]
            set { _isNewSchedule = value; }
        }

        [NotNull]
        public ScheduleDoc ScheduleDocument
        {
            get { return _model.ScheduleDocument; }

            [NotNull]
            set { _model.ScheduleDocument = value; }
        }

        [NotNull]
        public SchedulableResourcesDoc SchedulableResourceDocuments
        {
            get { return _model.SchedulableResourceDocuments; }

            [NotNull]
            set { _model.SchedulableResourceDocuments = value; }
        }

        [NotNull]
        public SchedulableDaysDoc SchedulableDaysDoc
        {
            get { return _model.ScheduleDaysDoc; }

            [NotNull]
            set { _model.ScheduleDaysDoc = value; }
        }

        /// <summary>
        /// The getter falls back to the first grid row when no row is selected and stores it, so it
        /// is null only when the grid is empty.
        /// </summary>
        [NotNull]
        public ScheduleListRow CurrentSelectedRow
        {
            get
            {
                if (_model.CurrentSelectedRow == null)
                {
                    _model.CurrentSelectedRow = ScheduleListCollection.FirstOrDefault();
                }

                return _model.CurrentSelectedRow;
            }

            [NotNull]
            set
            {
                // Store first so CheckCurrentRowSelection sees the new row when it sets the Edit
                // command state.
                _model.CurrentSelectedRow = value;
                CheckCurrentRowSelection();
                OnChange("CurrentSelectedRow");
            }
        }

        public Visibility BaselineVisibility
        {
            get { return _baselineVisibility; }

            set
            {
                _baselineVisibility = value;
                OnChange("BaselineVisibility");
            }
        }

        public Visibility ControlsFiltersVisibility
        {
            get { return _controlsFiltersVisibility; }

            set
            {
                _controlsFiltersVisibility = value;
                OnChange("ControlsFiltersVisibility");
            }
        }

        /// <summary>
        /// Schedule mode hides the filters and schedule column and fills dates and percent
        /// complete; other modes get the action combo.
        /// </summary>
        public ScheduleMode ModeSchedule
        {
            get { return _model.ModeSchedule; }
            set { _model.ModeSchedule = value; }
        }

        public bool IsScheduleColumnVisible
        {
            get { return _isScheduleColumnVisible; }

            set
            {
                _isScheduleColumnVisible = value;
                OnChange("IsScheduleColumnVisible");
            }
        }

        [NotNull]
        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }

            [NotNull]
            set { _model.Xm8State = value; }
        }

        public bool IsDataInitialized
        {
            get { return _model.IsDataInitialized; }
            set { _model.IsDataInitialized = value;}
        }

        /// <summary>
        /// Assigning a value runs the matching action at once; OnApplySelectedAction then assigns
        /// None back, which re-enters here and stops on the None case.
        /// </summary>
        public KeyValuePair<ActionComboBoxIndex, string> ActionSelectedItem
        {
            get { return _actionSelectedItem; }
            set
            {
                _actionSelectedItem = value;
                OnChange("ActionSelectedItem");
                OnApplySelectedAction(_actionSelectedItem.Key);
            }
        }

        public bool ActionDropDownOpen
        {
            get { return _actionDropDownOpen; }
            set
            {
                _actionDropDownOpen = value;
                OnChange("ActionDropDownOpen");
            }
        }

        /// <summary>
        /// Filled only by Init in modes other than Schedule; in Schedule mode it stays unset.
        /// </summary>
        public Dictionary<ActionComboBoxIndex, string> ActionItems
        {
            [NotNull]
            get { return _actionItems; }

            [NotNull]
            set
            {
                _actionItems = value;
                OnChange("ActionItems");
            }
        }

        #endregion

        /// <summary>
        /// In Schedule mode an unset document start (MinValue) becomes today at the work-day start
        /// time from SchedulableDaysDoc and is written back to the document; otherwise the stored
        /// start is used. Other modes return a default XWDateTime.
        /// </summary>
        [NotNull]
        private XWDateTime GetInitScheduleStartDate()
        {
            XWDateTime value = new XWDateTime();
            if (ModeSchedule == ScheduleMode.Schedule)
            {
                if (ScheduleDocument.StartDate == XWDateTime.MinValue)
                {
                    // A blank ScheduleTask is passed so only the calendar in SchedulableDaysDoc
                    // decides the start time.
                    XWDateTime workDayStart = AdjustSchedule.GetWorkDayStartTime(new ScheduleTask(), new XWDateTime(DateTime.Today, SaveFormat.Date), SchedulableDaysDoc);
                    // Only the hour, minute and second of workDayStart are kept and combined with
                    // today's date.
                    value = new XWDateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, workDayStart.Hour, workDayStart.Minute, workDayStart.Second);
                    ScheduleDocument.StartDate = value;
                }
                else
                {
                    value = ScheduleDocument.StartDate;
                }
            }

            return value;
        }

        /// <summary>
        /// Loads the schedulable-days settings only to read the import phase and the
        /// suggest-on-import flag; the presenter's own SchedulableDaysDoc is not replaced by this
        /// load.
        /// </summary>
        private void InitEstimateImportInfo()
        {
            Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.SchedulableDays,
                ((docPopulated, bytes) =>
                {
                    var schedulableDaysDoc = new SchedulableDaysDoc();

                    // Missing or unreadable bytes fall back to a fresh document, so the defaults
                    // of a new SchedulableDaysDoc apply.
                    if (bytes == null || !schedulableDaysDoc.Load(bytes, true))
                    {
                        schedulableDaysDoc = new SchedulableDaysDoc();
                    }

                    // An empty import phase leaves DefaultPhase as it was, which keeps the
                    // default-phase option off.
                    if (!string.IsNullOrEmpty(schedulableDaysDoc.ImportPhase))
                    {
                        _model.DefaultPhase = schedulableDaysDoc.ImportPhase;
                    }

                    _model.SuggestResourcesOnImport = schedulableDaysDoc.SuggestResources;
                    IsDefaultPhaseChecked = (!string.IsNullOrEmpty(_model.DefaultPhase) && ScheduleDocument.UseDefaultPhase);
                    // Runs inside the async callback, so the rest of the start-up sequence waits
                    // for this load.
                    OnEstimateImportInfoComplete();
                }));
        }

        /// <summary>
        /// Continues start-up after import settings load: percent and baseline labels, a
        /// global-change check when editable, then the asynchronous task-name load that finally
        /// fills the grid.
        /// </summary>
        private void OnEstimateImportInfoComplete()
        {
            UpdatePercentComplete();
            UpdateDateBaselineSetLabels();
            if (!ReadOnly)
            {
                AdjustSchedule.CheckForGlobalScheduleChanges(ScheduleDocument, SchedulableDaysDoc);
            }
            FillTaskCombo();
        }

        /// <summary>
        /// Only Schedule mode shows a percent; the document value is recomputed first, then shown
        /// with a percent sign, for example 45 gives "45%".
        /// </summary>
        private void UpdatePercentComplete()
        {
            if (ModeSchedule != ScheduleMode.Schedule)
            {
                return;
            }

            AdjustSchedule.AutoComputePercentCompleteForSchedule(ScheduleDocument, SchedulableDaysDoc, SchedulableResourceDocuments);
            PercentCompleteText = string.Format(CultureInfo.InvariantCulture, "{0}%", ScheduleDocument.PercentComplete);
        }

        /// <summary>
        /// The baseline date text is set even when the label is collapsed; "d" uses the current
        /// culture's short date pattern.
        /// </summary>
        private void UpdateDateBaselineSetLabels()
        {
            if (AdjustSchedule.IsBaseLineSet(ScheduleDocument))
            {
                BaselineVisibility = Visibility.Visible;
            }
            else
            {
                BaselineVisibility = Visibility.Collapsed;
            }

            BaselineSetText = ScheduleDocument.DateBaseLineSet.ToString("d");
        }

        /// <summary>
        /// Schedule mode returns early, before ActionItems is built, so no action combo entries
        /// exist in that mode.
        /// </summary>
        private void Init()
        {
            if (ModeSchedule == ScheduleMode.Schedule)
            {
                ControlsFiltersVisibility = Visibility.Collapsed;
                IsScheduleColumnVisible = false;
                return;
            }

            ControlsFiltersVisibility = Visibility.Visible;
            IsScheduleColumnVisible = true;
            ActionItems = new Dictionary<ActionComboBoxIndex, string>();
            ActionItems.Add(ActionComboBoxIndex.None, RS.GLOBAL_NONE);
            ActionItems.Add(ActionComboBoxIndex.ApplyTemplate, RS.APPLY_SCHEDULE_TEMPLATE);
            ActionItems.Add(ActionComboBoxIndex.AddEstimateTasks, RS.ADD_ESTIMATE_TASK);
            ActionItems.Add(ActionComboBoxIndex.SetBaseline, RS.SET_BASELINE);
            ActionItems.Add(ActionComboBoxIndex.SuggestResources, RS.SUGGEST_RESOURCES);
            ActionItems.Add(ActionComboBoxIndex.SaveAsTemplate, RS.SAVE_AS_TEMPLATE);
            ActionItems.Add(ActionComboBoxIndex.UpdateSchedule, RS.UPDATE_SCHEDULE);
            // Selecting None goes through the ActionSelectedItem setter, which runs
            // OnApplySelectedAction with None and returns without doing anything.
            ActionSelectedItem = ActionItems.First(x => x.Key == ActionComboBoxIndex.None);
        }

        /// <summary>
        /// Rebuilds task dates only when the form is editable and the working-days setup passes
        /// validation; in every case the grid is rebuilt from the document, so read-only views
        /// still refresh.
        /// </summary>
        private void RescheduleAndUpdateGrid([NotNull] List<int> tasksToReschedule)
        {
            if (!ReadOnly)
            {
                if (ScheduleMisc.ValidateAvailableWorkingDays(SchedulableDaysDoc))
                {
                    using (new WaitIndicator())
                    {
                        // The wait indicator covers only the rebuild; the percent update runs
                        // after it is disposed.
                        AdjustSchedule.RebuildSchedule(ScheduleDocument, SchedulableDaysDoc, SchedulableResourceDocuments, tasksToReschedule);
                    }
                    UpdatePercentComplete();
                }
            }

            UpdateUIFromScheduleDoc();
        }

        /// <summary>
        /// Clears and refills the existing collection rather than replacing it, so bindings to
        /// ScheduleListCollection keep working. Rows follow phase order, then task order within
        /// each phase.
        /// </summary>
        private void UpdateUIFromScheduleDoc()
        {
            if (ScheduleListCollection != null)
            {
                ScheduleListCollection.Clear();
            }

            foreach (SchedulePhaseDoc schedulePhase in ScheduleDocument.SchedulePhases)
            {
                foreach (ScheduleTask task in schedulePhase)
                {
                    ScheduleListRow row = AddNewRow(schedulePhase.Name, task);
                    ScheduleListCollection.Add(row);
                }
            }
        }

        /// <summary>
        /// DefaultPhaseFormContentEnabled checks for null only; it is set only when the loaded
        /// import phase was non-empty.
        /// </summary>
        private void FormContentEnableDisable()
        {
            FormContentEnabled = !ReadOnly;
            DefaultPhaseFormContentEnabled = (!ReadOnly && _model.DefaultPhase != null);
        }

        /// <summary>
        /// Replaces the task-name list with the user's saved names sorted by name, then rebuilds
        /// all tasks and enables the form; with no saved data the existing list is kept and the
        /// rebuild still runs.
        /// </summary>
        private void FillTaskCombo()
        {
            Xm8State.CoreTables.UserData.GetAsync(Xm8State.UserCode,
                UserDataType.ScheduleTask, string.Empty,
                userDataObject =>
                {
                    if (userDataObject != null && userDataObject.Doc != null)
                    {
                        var taskNameList = new UserScheduleTasks();
                        // The saved names come back as a byte array and are converted to
                        // UserScheduleTasks before their names are read.
                        taskNameList.CloneReferenceFrom(SysConvert.ConvertDocFromByteArray<UserScheduleTasks>(userDataObject.Doc));
                        var sortedTaskNames = taskNameList.OrderBy(u => u.Name).Select(u => u.Name);
                        TaskNameCollection = new ObservableCollection<string>(sortedTaskNames);
                    }

                    RescheduleAndUpdateGrid(AdjustSchedule.GetAllTaskIDs(ScheduleDocument));
                    FormContentEnableDisable();
                });
        }

        /// <summary>
        /// Red marks a resource conflict the task does not allow; black otherwise. A task with
        /// ResourceOnVacation and AllowConflict false is red; the same task with AllowConflict true
        /// stays black.
        /// </summary>
        [NotNull]
        private static SolidColorBrush MarkRowConflict([NotNull] ScheduleTask task)
        {
            SolidColorBrush brush = new SolidColorBrush(Colors.Black);
            if (task.ResourceOverscheduled || task.ResourceOnVacation || task.ResourceDoesntExist)
            {
                if (!task.AllowConflict)
                {
                    brush = new SolidColorBrush(Colors.Red);
                }
            }

            return brush;
        }

        [NotNull]
        private ScheduleListRow AddNewRow([NotNull] string phaseName, [NotNull] ScheduleTask task)
        {
            // ModeSchedule is passed so the row can show mode-specific data.
            ScheduleListRow row = new ScheduleListRow(phaseName, task, ScheduleDocument, SchedulableDaysDoc, SchedulableResourceDocuments, ModeSchedule);

            // Names of tasks in the document but not in the saved list are appended, so they
            // appear after the sorted saved names.
            if (!TaskNameCollection.Contains(task.Name))
            {
                TaskNameCollection.Add(task.Name);
            }
            // Every row gets the same collection instance, so a name added for one row shows in
            // every row's list.
            row.TaskNames = TaskNameCollection;
            row.IsReadOnly = ReadOnly;
            row.ResourceTextColor = MarkRowConflict(task);

            FillRow(task, row);
            return row;
        }

        /// <summary>
        /// Adds the task to the named phase, then reschedules only that task's ID before telling
        /// listeners the tasks changed.
        /// </summary>
        private void AddNewTask([NotNull] string phaseName, [NotNull] ScheduleTask task)
        {
            List<int> oldTasksToReschedule = new List<int>();
            List<int> tasksToReschedule = new List<int>();

            AdjustSchedule.AddTask(ScheduleDocument, phaseName, task);

            oldTasksToReschedule.Add(task.ID);
            tasksToReschedule.AddRange(oldTasksToReschedule);
            RescheduleAndUpdateGrid(tasksToReschedule);
            if (ScheduleTasksUpdated != null)
            {
                ScheduleTasksUpdated();
            }
        }

        /// <summary>
        /// Adds every pending task to the chosen group phase only when the pop-up closed with a
        /// positive result; each task triggers its own reschedule and grid rebuild.
        /// </summary>
        public void ScheduleTaskSLWindowClosedEvent([NotNull] ScheduleTaskSLManagerModel model)
        {
            if (model.DialogResult)
            {
                foreach (ScheduleTask task in model.PendingTasksToAddDropBox)
                {
                    AddNewTask(model.SelectedGroupPhase, task);
                }
            }
        }

        public void UpdateSelectedItems([NotNull] ObservableCollection<ScheduleListRow> selectedItems)
        {
            _selectedItems = selectedItems;
        }

        /// <summary>
        /// Builds a descriptor for each named task in the document; a task with ID 12 named
        /// "Framing" gives number "12" and display name "12 Framing". Tasks with an empty name are
        /// left out.
        /// </summary>
        [NotNull]
        public ScheduleTaskSLManagerPresenter CreateScheduleTaskSLPresenter([NotNull] Action<ScheduleTaskSLManagerPresenter> dataInitializedCallback)
        {
            List<TaskDescriptor> taskList = new List<TaskDescriptor>();
            SchedulePhasesDoc schedulePhasesDoc = ScheduleDocument.SchedulePhases;

            foreach (SchedulePhaseDoc schedulePhaseDoc in schedulePhasesDoc)
            {
                foreach (ScheduleTask scheduleTask in schedulePhaseDoc)
                {
                    TaskDescriptor taskDescriptor = new TaskDescriptor()
                                                        {
                                                            TaskName = scheduleTask.Name,
                                                            TaskNumber = scheduleTask.ID.ToString(CultureInfo.InvariantCulture),
                                                            TaskDisplayName =
                                                                string.Format(CultureInfo.InvariantCulture, "{0} {1}", scheduleTask.ID.ToString(CultureInfo.InvariantCulture), scheduleTask.Name)
                                                        };
                    if (!string.IsNullOrEmpty(taskDescriptor.TaskName))
                        taskList.Add(taskDescriptor);
                }
            }

            ScheduleTaskSLManagerModel model = new ScheduleTaskSLManagerModel(Xm8State, taskList) {IsNewSchedule = IsNewSchedule};
            // An override model replaces the freshly built one, including its task list and
            // IsNewSchedule value.
            if (_scheduleTaskSLManagerModel != null)
            {
                model = _scheduleTaskSLManagerModel;
            }

            _schedTaskManagerPresenter = new ScheduleTaskSLManagerPresenter(model, dataInitializedCallback, null)
                                             {IsNewSchedule = model.IsNewSchedule};
            // CleanUp detaches this handler; a later call replaces the field and the earlier
            // presenter keeps its subscription.
            _schedTaskManagerPresenter.WindowClosedEvent += ScheduleTaskSLWindowClosedEvent;
            return _schedTaskManagerPresenter;
        }

        public virtual void OverrideScheduleTaskSLManagerModel([NotNull] ScheduleTaskSLManagerModel model)
        {
            _scheduleTaskSLManagerModel = model;
        }

        /// <summary>
        /// Only Schedule mode requires a start date; a null or MinValue start fails, other modes
        /// always pass.
        /// </summary>
        public virtual bool ValidateStartDate()
        {
            if (ModeSchedule == ScheduleMode.Schedule)
            {
                if (StartDate == null || StartDate.DateTime == DateTime.MinValue)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Called with the answer of the yes/no question; false does nothing. Each selected task is
        /// deleted in turn, then every remaining task is rescheduled.
        /// </summary>
        private void RemoveSelectedItems(bool doRemoveItems)
        {
            if (doRemoveItems)
            {
                List<int> tasksToReschedule = new List<int>();
                if (_selectedItems != null)
                {
                    foreach (ScheduleListRow iter in _selectedItems)
                    {
                        // Affected tasks are gathered before the delete, while the task still
                        // exists in the document.
                        AdjustSchedule.GetTasksEffectedByRemove(ScheduleDocument, iter.ScheduleTask.ID, ref tasksToReschedule);
                        AdjustSchedule.TaskDeleted(ScheduleDocument, SchedulableResourceDocuments, iter.ScheduleTask.ID);
                    }

                    RescheduleAndUpdateGrid(AdjustSchedule.GetAllTaskIDs(ScheduleDocument));

                    if (ScheduleTasksUpdated != null)
                    {
                        ScheduleTasksUpdated();
                    }
                }
            }
        }

        /// <summary>
        /// Reorders tasks inside the document and rebuilds the rows without rescheduling dates.
        /// </summary>
        public void MoveRows(int rowOver, [NotNull] List<int> rowsToMove)
        {
            ScheduleDocument.MoveSelectedTasksID(rowOver, rowsToMove);
            UpdateUIFromScheduleDoc();
            // The collection object itself is unchanged, so the change is raised explicitly to
            // make the view rebind.
            OnChange("ScheduleListCollection");
        }

        #region ActionCommands

        /// <summary>
        /// Closes the drop-down first so the pop-up an action opens is not covered. After any
        /// action except None, the combo is reset to None both through the bound property and
        /// through the view callback.
        /// </summary>
        private void OnApplySelectedAction(ActionComboBoxIndex action)
        {
            ActionDropDownOpen = false;

            switch (action)
            {
                case ActionComboBoxIndex.None:
                    return;
                case ActionComboBoxIndex.ApplyTemplate:
                    OnApplyTemplate();
                    break;
                case ActionComboBoxIndex.AddEstimateTasks:
                    OnApplyEstimateTasks();
                    break;
                case ActionComboBoxIndex.SetBaseline:
                    OnSetBaseLine();
                    break;
                case ActionComboBoxIndex.SuggestResources:
                    OnSuggestResources();
                    break;
                case ActionComboBoxIndex.SaveAsTemplate:
                    OnSaveAsTemplate();
                    break;
                case ActionComboBoxIndex.UpdateSchedule:
                    OnUpdateSchedule();
                    break;
            }

            ActionSelectedItem = ActionItems.First(x => x.Key == ActionComboBoxIndex.None);
            // The callback gets the integer value of None (0) for views that select by index.
            SysAction.RunAction(SetActionComboSelectedToNone, (int) ActionComboBoxIndex.None);
        }

        /// <summary>
        /// The template picker calls MergeTemplateIntoScheduleAsync with the chosen template;
        /// nothing is merged until then.
        /// </summary>
        private void OnApplyTemplate()
        {
            ScheduleTemplateSLManagerModel scheduleTemplateSLManagerModel = new ScheduleTemplateSLManagerModel(Xm8State);
            _templatesPresenter = new ScheduleTemplateSLManagerPresenter(scheduleTemplateSLManagerModel);
            _templatesPresenter.HandleSelectedTemplate = MergeTemplateIntoScheduleAsync;
            _templatesPresenter.Initialized();
            if (ShowTemplatesSL != null)
            {
                ShowTemplatesSL(_templatesPresenter);
            }
        }

        /// <summary>
        /// The estimate picker's close event continues the import in
        /// SelectEstimateWindowClosedEvent.
        /// </summary>
        private void OnApplyEstimateTasks()
        {
            EstimateProfileSLModel model = new EstimateProfileSLModel(Xm8State);
            var popup = new EstimateProfileSLPresenter(model);
            popup.WindowClosedEvent += SelectEstimateWindowClosedEvent;
            if (ShowEstimateProfileSL != null)
            {
                ShowEstimateProfileSL(popup);
            }
        }

        /// <summary>
        /// An existing baseline is replaced only after the user confirms; with no OKCancelQuestion
        /// subscriber nothing happens. A first baseline is set without asking.
        /// </summary>
        private void OnSetBaseLine()
        {
            if (AdjustSchedule.IsBaseLineSet(ScheduleDocument))
            {
                if (OKCancelQuestion != null)
                {
                    OKCancelQuestion(RS.UPDATE_BASELINE, ChangeBaseLine);
                }
            }
            else
            {
                SetBaseLineAndUpdate();
            }
        }

        /// <summary>
        /// The warning is shown when no resources could be suggested, but all tasks are rescheduled
        /// either way.
        /// </summary>
        private void OnSuggestResources()
        {
            if (!AdjustSchedule.SuggestResources(ScheduleDocument, SchedulableResourceDocuments, SchedulableDaysDoc))
            {
                SendWarning(RS.SUGGEST_RESOURCES_NONE_AVAILABLE);
            }

            RescheduleAndUpdateGrid(AdjustSchedule.GetAllTaskIDs(ScheduleDocument));
        }

        private void OnSaveAsTemplate()
        {
            AddScheduleTemplateModel model = new AddScheduleTemplateModel(Xm8State);
            var addScheduleTemplatePresenter = new AddScheduleTemplatePresenter(model);
            addScheduleTemplatePresenter.WindowClosedEvent += AddScheduleTemplatePresenterOnWindowClosedEvent;
            if (ShowAddScheduleTemplate != null)
            {
                ShowAddScheduleTemplate(addScheduleTemplatePresenter);
            }
        }

        /// <summary>
        /// Builds a ScheduleDoc from the current schedule under the entered template name, strips
        /// it to a template and stores it as instance data. If saving to bytes fails, nothing is
        /// stored; the completion result is ignored.
        /// </summary>
        private void AddScheduleTemplatePresenterOnWindowClosedEvent([NotNull] AddScheduleTemplateModel model)
        {
            ScheduleDoc transportScheduleDoc = new ScheduleDoc(ScheduleDocument) {Name = model.TemplateName};
            transportScheduleDoc.StripScheduleAsTemplate();
            IInstanceData instanceData = Xm8State.CoreTables.InstanceData;
            byte[] docBytes;
            if (XactDoc.Save(transportScheduleDoc, out docBytes))
            {
                instanceData.AddOrUpdateAsync(null, InstanceDataType.ScheduleTemplate, model.TemplateName, model.TemplateDescription, docBytes,
                                              completed => { });
            }
        }

        /// <summary>
        /// Removes custom work days and manual percent values, then rebuilds every task so dates
        /// and percents are recomputed.
        /// </summary>
        private void OnUpdateSchedule()
        {
            AdjustSchedule.RemoveCustomWorkDays(ScheduleDocument);
            AdjustSchedule.ClearManualPercentCompleteForAllTasks(ScheduleDocument);
            RescheduleAndUpdateGrid(AdjustSchedule.GetAllTaskIDs(ScheduleDocument));
        }
        #endregion

        /// <summary>
        /// Runs only for an OK result on an editable schedule. An estimate already imported with
        /// the same name and profile shows the import options pop-up first; otherwise it is
        /// imported straight into the chosen phase.
        /// </summary>
        private void SelectEstimateWindowClosedEvent([NotNull] EstimateProfileSLModel model)
        {
            if (model.DialogResult == Result.OK && !ReadOnly)
            {
                SelectPhase(phaseName =>
                                {
                                    ImportedEstDoc doc = new ImportedEstDoc();
                                    doc.Name = model.SelectedEstimateName;
                                    doc.Profile = model.SelectedProfileCode;

                                    ImportedEstDoc existingDoc;
                                    if (ScheduleDocument.ImportedEstimates.Get(doc.Name, doc.Profile, out existingDoc))
                                    {
                                        var model2 = new EstimateImportModel(doc, phaseName);
                                        var estimateImportOption = new EstimateImportPresenter(model2);
                                        estimateImportOption.WindowClosedEvent += HandleEstimateImportResultsWindowClosedEvent;
                                        if (ShowEstimateImportOption != null)
                                        {
                                            ShowEstimateImportOption(estimateImportOption);
                                        }
                                    }
                                    else
                                    {
                                        ImportEstimate(doc, phaseName);
                                    }
                                });
            }
        }

        /// <summary>
        /// The message handler passes estimate messages to ShowInfo. The wait indicator covers
        /// starting the async import; the result arrives in AddEstimateIfImported.
        /// </summary>
        private void ImportEstimate([NotNull] ImportedEstDoc estimateDoc, [NotNull] string phaseName)
        {
            Estimate estimate = new Estimate(Xm8State, ScheduleDocument);
            estimate.MessageBox += new StringEventHandler(ShowInformation);

            using (new WaitIndicator())
            {
                estimate.ImportAsync(estimateDoc, phaseName,
                                     isImported => AddEstimateIfImported(isImported, estimateDoc, estimate));
            }
        }

        /// <summary>
        /// With the default-phase box checked the callback runs at once with the default phase.
        /// Otherwise a phase picker is shown; if it closes with no phase chosen, the default phase
        /// is used. With no ShowSchedulePhaseSL subscriber the callback never runs.
        /// </summary>
        private void SelectPhase([NotNull] Action<string> onPhaseSelected)
        {
            if (IsDefaultPhaseChecked)
            {
                onPhaseSelected(_model.DefaultPhase);
                return;
            }

            SchedulePhaseSLManagerModel model = new SchedulePhaseSLManagerModel(_model.DefaultPhase, Xm8State);
            var schedulePhasePopup = new SchedulePhaseSLManagerPresenter(model);
            schedulePhasePopup.WindowClosedEvent += (managerModel =>
                                                         {
                                                             string selectedPhase;
                                                             if (managerModel != null && !string.IsNullOrEmpty(managerModel.SelectedPhase))
                                                             {
                                                                 selectedPhase = managerModel.SelectedPhase;
                                                             }
                                                             else
                                                             {
                                                                 selectedPhase = _model.DefaultPhase;
                                                             }

                                                             onPhaseSelected(selectedPhase);
                                                         });
            if (ShowSchedulePhaseSL != null)
            {
                ShowSchedulePhaseSL(schedulePhasePopup);
            }
        }

        /// <summary>
        /// Imports only when the options pop-up says to; otherwise the existing import stays
        /// untouched.
        /// </summary>
        private void HandleEstimateImportResultsWindowClosedEvent([NotNull] EstimateImportModel model)
        {
            if (model.DoImport)
            {
                ImportEstimate(model.ImportedEstimateDoc, model.PhaseName);
            }
        }

        /// <summary>
        /// After a successful import: count usage, raise EstimateImported, reschedule all tasks.
        /// Conflicts open the conflict editor and defer the resource suggestion until it closes;
        /// with no conflicts, resources are suggested at once if the import settings ask for it.
        /// </summary>
        private void AddEstimateIfImported(bool isImported, [NotNull] ImportedEstDoc estimateDoc, [NotNull] Estimate estimate)
        {
            if (isImported)
            {
                UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjManImportEstimate);
                OnEstimateImported(estimateDoc);
                RescheduleAndUpdateGrid(AdjustSchedule.GetAllTaskIDs(ScheduleDocument));

                SchedulePhasesDoc conflictPhases = estimate.Conflicts;
                if (conflictPhases.Count > 0)
                {
                    // Resource columns are hidden for estimate conflicts; template merge conflicts
                    // show them.
                    _conflictPresenter = CreateTaskConflictPresenter(conflictPhases, false);
                    _doSuggestResourcesIfSet = true;
                    if (ShowTaskConflictEditor != null)
                    {
                        ShowTaskConflictEditor(_conflictPresenter);
                    }
                }
                else if (_model.SuggestResourcesOnImport)
                {
                    OnSuggestResources();
                }
            }
        }

        private void OnEstimateImported([NotNull] ImportedEstDoc estimateDoc)
        {
            if (EstimateImported != null)
            {
                EstimateImported(estimateDoc);
            }
        }

        private void ShowInformation([NotNull] string message)
        {
            if (ShowInfo != null)
            {
                ShowInfo(message, OnInfoClosed);
            }
        }

        /// <summary>
        /// Information boxes need no follow-up; a handler is still passed because ShowInfoDelegate
        /// takes one.
        /// </summary>
        private static void OnInfoClosed(Result result, [NotNull] MessageBoxModel messageBoxModel)
        {
            // nothing to do.
        }

        /// <summary>
        /// Loads the chosen template by name; missing or unreadable bytes fall back to an empty
        /// ScheduleDoc. The merge works on latestScheduleDoc, which starts as the current document,
        /// and the result is assigned back only on success.
        /// </summary>
        private void MergeTemplateIntoScheduleAsync([NotNull] ScheduleTemplateSLModel model)
        {
            var row = (TemplatesRow) model.CurrentItem;
            Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.ScheduleTemplate, row.Name,
                (completed, description, bytes) =>
                    {
                        ScheduleDoc doc = new ScheduleDoc();
                        if (bytes == null || !doc.Load(bytes, true))
                        {
                            doc = new ScheduleDoc();
                        }

                        ScheduleDoc latestScheduleDoc = ScheduleDocument;
                        AdjustSchedule.MergeScheduleDocsAsync(Xm8State, SchedulableResourceDocuments, doc, ref latestScheduleDoc,
                                                             (mergeSuccessful, errorMessage, conflictScheduleDoc) =>
                                                                 {
                                                                     // A failed merge with conflicting phases opens the
                                                                     // conflict editor with resources shown and no later
                                                                     // suggestion; a failure without conflicts shows the
                                                                     // error text.
                                                                     if (!mergeSuccessful)
                                                                     {
                                                                         if (conflictScheduleDoc.SchedulePhases != null && conflictScheduleDoc.SchedulePhases.Count > 0)
                                                                         {
                                                                             _conflictPresenter = CreateTaskConflictPresenter(conflictScheduleDoc.SchedulePhases, true);
                                                                             _doSuggestResourcesIfSet = false;
                                                                             if (ShowTaskConflictEditor != null)
                                                                             {
                                                                                 ShowTaskConflictEditor(_conflictPresenter);
                                                                             }
                                                                         }
                                                                         else
                                                                         {
                                                                             SendWarning(errorMessage);
                                                                         }
                                                                     }
                                                                     else
                                                                     {
                                                                         ScheduleDocument = latestScheduleDoc;
                                                                         List<int> tasksToReschedule = AdjustSchedule.GetAllTaskIDs(ScheduleDocument);
                                                                         RescheduleAndUpdateGrid(tasksToReschedule);
                                                                     }
                                                                 });
                    });
        }

        /// <summary>
        /// Confirmation handler for replacing the baseline; any result other than OK keeps the old
        /// baseline.
        /// </summary>
        private void ChangeBaseLine(Result result, [NotNull] MessageBoxModel messageBoxModel)
        {
            if (result == Result.OK)
            {
                SetBaseLineAndUpdate();
            }
        }

        /// <summary>
        /// Sets the baseline in the document, then refreshes the baseline label and its visibility.
        /// </summary>
        private void SetBaseLineAndUpdate()
        {
            AdjustSchedule.SetBaseLine(ScheduleDocument);
            UpdateDateBaselineSetLabels();
        }

        /// <summary>
        /// Adding tasks needs a valid start date in Schedule mode, because new tasks are scheduled
        /// from it.
        /// </summary>
        private void OnAddTaskCommand()
        {
            if (!ValidateStartDate())
            {
                SendWarning(RS.FIELD_CANT_BE_EMPTY(RS.START_DATE));
                return;
            }

            if (ShowScheduleTaskSL != null)
                ShowScheduleTaskSL();
        }

        /// <summary>
        /// Opens the editor on the selected row, or the first row when none is selected, and
        /// returns only when the grid is empty.
        /// </summary>
        public void OnEditTaskCommand()
        {
            if (CurrentSelectedRow == null)
                return;

            ScheduleTaskEditorModel model = new ScheduleTaskEditorModel(Xm8State, CurrentSelectedRow, ModeSchedule, _model.ReadOnly, false);
            _taskEditorPresenter = new ScheduleTaskEditorPresenter(model);
            _taskEditorPresenter.EventCloseWindow += RowEditorOnWindowClosingEvent;
            _taskEditorPresenter.ScheduleTaskTabIndex = (int) SelectedTaskEditorTab;
            if (ShowScheduleTaskEditor != null)
            {
                ShowScheduleTaskEditor(_taskEditorPresenter);
            }

            // Reset after opening so a tab chosen for one edit does not carry over to the next.
            SelectedTaskEditorTab = ScheduleTaskEditorPresenter.ScheduleTaskEditorTab.ScheduleTaskTab;
        }

        public void OnRemoveCommand()
        {
            if (_selectedItems == null || _selectedItems.Count == 0)
            {
                return;
            }

            // Removal waits for the yes/no answer, which RemoveSelectedItems receives.
            AskYesNoQuestion(RC.GetStr("DELETE_SELECTED_ITEMS"), RemoveSelectedItems);
        }


        /// <summary>
        /// Applies the editor's results only when it closed with true, in this order: resource,
        /// delay, name, then a reschedule of the collected task IDs.
        /// </summary>
        private void RowEditorOnWindowClosingEvent()
        {
            if (_taskEditorPresenter.DialogResult == null || _taskEditorPresenter.DialogResult.Value != true)
            {
                return;
            }

            var daysDoc = SchedulableDaysDoc;
            var scheduleDoc = ScheduleDocument;
            var resourcesDoc = SchedulableResourceDocuments;
            // The task ID is read from CurrentSelectedRow, so that row must still be the one the
            // editor was opened on.
            var taskId = CurrentSelectedRow.ScheduleTask.ID;

            List<Int32> tasksAffected = new List<int>();
            // The chosen resource is looked up from the tag document the resource panel returned.
            long resourceId = resourcesDoc.GetResourceByTagDoc(_taskEditorPresenter.ResourcePresenter.TagDocResult).ID;

            if (_taskEditorPresenter.ResourcePresenter.IsAddResourceAllCheckBoxChecked)
            {
                // This is part of the 'Conflicting Task' Editor
                SchedulableResourceDoc modifiedSchedulableResourceDoc = AdjustSchedule.GetResource(resourcesDoc, resourceId);
                AdjustSchedule.AddResourceToAllApplicableTasks(scheduleDoc, daysDoc, resourcesDoc, modifiedSchedulableResourceDoc, taskId);

                // Reschedule everything
                tasksAffected = AdjustSchedule.GetAllTaskIDs(scheduleDoc);
            }
            else
            {
                // Task Editor
                AdjustSchedule.ResourceChanged(scheduleDoc, resourcesDoc, taskId, resourceId);
                tasksAffected.Add(taskId);
            }

            // Delays and Dates
            AdjustSchedule.SetTaskDelay(scheduleDoc, daysDoc, resourcesDoc, taskId, _taskEditorPresenter.SetDelayDays, _taskEditorPresenter.SetDelayHours, _taskEditorPresenter.SetDelayApplyToDescendants, _taskEditorPresenter.SetDelayMoveAllForwardChecked, ref tasksAffected);

            AdjustSchedule.ChangeName(scheduleDoc, _taskEditorPresenter.CurrentScheduleListRow.TaskName, taskId);

            RescheduleAndUpdateGrid(tasksAffected);
        }

        /// <summary>
        /// Suggests resources after the conflict editor closes only when the estimate import asked
        /// for it and the import settings turn it on.
        /// </summary>
        private void TaskConflictWindowClosingEvent()
        {
            if (_doSuggestResourcesIfSet)
            {
                if (_model.SuggestResourcesOnImport)
                {
                    OnSuggestResources();
                }
            }
        }

        /// <summary>
        /// Also stores the presenter in _conflictPresenter so CleanUp can detach its close handler.
        /// </summary>
        [NotNull]
        private TaskConflictPresenter CreateTaskConflictPresenter([NotNull] SchedulePhasesDoc conflictPhases, bool showResources)
        {
            TaskConflictModel model = new TaskConflictModel(conflictPhases, showResources, ScheduleDocument, SchedulableDaysDoc, SchedulableResourceDocuments);
            _conflictPresenter = new TaskConflictPresenter(model);
            _conflictPresenter.EventCloseWindow += TaskConflictWindowClosingEvent;
            return _conflictPresenter;
        }

        /// <summary>
        /// Because the CurrentSelectedRow getter falls back to the first row, Edit is enabled
        /// whenever the grid has rows.
        /// </summary>
        private void CheckCurrentRowSelection()
        {
            if (CurrentSelectedRow == null)
            {
                EditTaskCommand.IsEnabled = false;
                return;
            }

            EditTaskCommand.IsEnabled = true;
        }

        /// <summary>
        /// Finds the phase by its header text (the first match if names repeat), moves it one place
        /// up and rebuilds rows without rescheduling.
        /// </summary>
        private void OnMovePhaseUp(string header)
        {
            SchedulePhaseDoc schedulePhaseDoc = ScheduleDocument.SchedulePhases.FirstOrDefault(x => x.Name == header);
            schedulePhaseDoc.MoveToPrev();
            UpdateUIFromScheduleDoc();
        }

        /// <summary>
        /// Same lookup as OnMovePhaseUp, moving the phase one place down.
        /// </summary>
        private void OnMovePhaseDown(string header)
        {
            SchedulePhaseDoc schedulePhaseDoc = ScheduleDocument.SchedulePhases.FirstOrDefault(x => x.Name == header);
            schedulePhaseDoc.MoveToNext();
            UpdateUIFromScheduleDoc();
        }

        /// <summary>
        /// Detaches the handlers this presenter added to the pop-up presenters it keeps in fields.
        /// </summary>
        public void CleanUp()
        {
            if(_taskEditorPresenter != null)
            {
                _taskEditorPresenter.EventCloseWindow -= RowEditorOnWindowClosingEvent;
            }

            if(_conflictPresenter != null)
            {
                _conflictPresenter.EventCloseWindow -= TaskConflictWindowClosingEvent;
            }

            if (_schedTaskManagerPresenter != null)
            {
                _schedTaskManagerPresenter.WindowClosedEvent -= ScheduleTaskSLWindowClosedEvent;
            }
        }

        /// <summary>
        /// Only Schedule mode formats dates: a start or finish that falls on a custom work day is
        /// bold, otherwise normal. An empty date leaves that column's weight unchanged.
        /// </summary>
        private void FillRow([NotNull] ScheduleTask task, [NotNull] ScheduleListRow row)
        {
            if (ModeSchedule == ScheduleMode.Schedule)
            {
                if (!task.StartDate.IsEmpty)
                {
                    if (AdjustSchedule.GetCustomWorkDay(task, task.StartDate, false) != null)
                    {
                        row.StartColumnFontWeight = FontWeights.Bold;
                    }
                    else
                    {
                        row.StartColumnFontWeight = FontWeights.Normal;
                    }
                }

                if (!task.FinishDate.IsEmpty)
                {
                    if (AdjustSchedule.GetCustomWorkDay(task, task.FinishDate, false) != null)
                    {
                        row.FinishColumnFontWeight = FontWeights.Bold;
                    }
                    else
                    {
                        row.FinishColumnFontWeight = FontWeights.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the picked day and replaces its time with the work-day start time; if work starts
        /// at 08:00, any time on the picked day becomes that day at 08:00:00. Every task is then
        /// rescheduled if the start date is valid.
        /// </summary>
        private void ScheduleStartDateChanged(DateTime dateTime)
        {
            XWDateTime workDayStart = AdjustSchedule.GetWorkDayStartTime(new ScheduleTask(), new XWDateTime(dateTime, SaveFormat.Date), SchedulableDaysDoc);

            XWDateTime selectedStartDate = new XWDateTime(dateTime.Date.Year, dateTime.Date.Month, dateTime.Date.Day, workDayStart.Hour, workDayStart.Minute, workDayStart.Second, SaveFormat.Date);
            ScheduleDocument.StartDate = new XWDateTime(selectedStartDate.DateTime, SaveFormat.Date);

            if (ValidateStartDate())
            {
                List<int> oldTasksToReschedule = AdjustSchedule.GetAllTaskIDs(ScheduleDocument);
                RescheduleAndUpdateGrid(oldTasksToReschedule);
            }
        }

        #region Delegates
        /// <summary>
        /// Asks an OK/Cancel question; the view calls closedEvent with the result, as
        /// ChangeBaseLine expects.
        /// </summary>
        public delegate void OKCancelQuestionDelegate(string message, MessageBoxModel.MessageBoxDialogClosed closedEvent);

        /// <summary>
        /// Shows a message; OnInfoClosed is the handler used here.
        /// </summary>
        public delegate void ShowInfoDelegate(string message, MessageBoxModel.MessageBoxDialogClosed closedEvent);

        /// <summary>
        /// Raised after an estimate import succeeds, with the imported document.
        /// </summary>
        public delegate void ImportedEstimateEventHandler(ImportedEstDoc estimateDoc);
        #endregion
    }
}
