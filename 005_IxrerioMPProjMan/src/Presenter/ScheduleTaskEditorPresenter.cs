namespace Ixrerio.MP.ProjMan.Presenter
{
   #region Using Statements

   using System;
   using System.Collections.Generic;
   using System.Collections.ObjectModel;
   using System.ComponentModel;
   using System.Linq;
   using System.Windows;
   using System.Windows.Media;

   using Core.Busi;
   using Core.Data;
   using Core.Data.Res;
   using Core.Interface.ITables;
   using Core.Sys;

   using Ixrerio.Busi.ProjMan;
   using Ixrerio.Data;
   using Ixrerio.Data.Res;
   using Ixrerio.Interface.ITables;
   using Ixrerio.MP.Global;
   using Ixrerio.MP.ProjMan.Model;
   using RS = Ixrerio.Data.Res.RS;

   #endregion

   /// <summary>
   /// Presents a task to the user and allows the user to modify the task's name and type.
   /// </summary>
   public class ScheduleTaskEditorPresenter : PresenterDialog<ScheduleTaskEditorModel>,
                                              ICleanUpPresenter, IDataErrorInfo
   {
      private string _windowTitle;
      private SetDelayPresenter _setDelayPresenter;
      private WorkHoursPresenter _workHoursPresenter;
      private PercentCompletePresenter _percentCompletePresenter;
      private DateTimeEditorPresenter _dateTimePresenter;
      private string _baselineHours;
      private bool _isBusy;
      private string _predecessors;
      private string _selectedTaskTypeItem;
      private ObservableCollection<string> _taskTypeItems;
      private ScheduleTask _currentScheduleTask;
      private TagDoc _tagDoc;
      private ScheduleTask _tempScheduleTask;
      private bool _nameChangedCompleted;
      private bool _isTaskChecked;
      private string _tempTaskType;
      private string _taskNameText;
      private bool _resultValidate;
      private Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

      /// <summary>
      /// An Action Event for the SetDelay control
      /// </summary>
      public Action<SetDelayPresenter> ShowSetDelayView;

      /// <summary>
      /// An Action Event for the WorkHours control
      /// </summary>
      public Action<WorkHoursPresenter> ShowWorkHours;

      /// <summary>
      /// An Action Event for the PercentComplete Control
      /// </summary>
      public Action<PercentCompletePresenter> ShowPercentComplete;

      /// <summary>
      /// An Action Event for the ResourceList Control
      /// </summary>
      public Action<ResourceListPresenter> ShowResourceList;

      /// <summary>
      /// An Action Event for the DateTimeEditor control
      /// </summary>
      public Action<DateTimeEditorPresenter> ShowDateTimeEditor;

      /// <summary>
      /// An Action event to handle showing the help screen.
      /// </summary>
      public Action<int> ShowHelpScheduleListAction;

      /// <summary>
      /// An Action event to handle showing the conflict allow view
      /// </summary>
      public Action<ConflictAllowPresenter> ShowConflictAllowView;

      /// <summary>
      /// Creates a new instance of the ScheduleTaskEditorPresenter class.
      /// </summary>
      /// <param name="model"> The model for the screen </param>
      public ScheduleTaskEditorPresenter([NotNull] ScheduleTaskEditorModel model) : base(model)
      {
         // Stays true until the task-type list finishes loading asynchronously; only the callback
         // in LoadGlobalTaskTypesAsync sets it back to false.
         IsBusy = true;
         // A blank task stands in when the model carries none, so the constructor can read
         // Predecessors and Name without null checks. Initialized and several setters still read
         // _model.ScheduleTask directly and are not covered by this fallback.
         _currentScheduleTask = new ScheduleTask();

         if (model.ScheduleTask != null)
         {
            _currentScheduleTask = model.ScheduleTask;
         }

         // Set through the field, not the property, because the Predecessors setter would
         // validate, reschedule and mark the editor as changed.
         _predecessors = _currentScheduleTask.Predecessors;
         // This goes through the property, so Changed becomes true here. The load callback later
         // resets it to false.
         TaskNameText = _currentScheduleTask.Name;
         this.OkCommand = new RelayCommand(this.OnOkCommand);
         // OK stays enabled only for editable tasks. OnOkCommand still checks IsReadOnly on its
         // own.
         this.OkCommand.IsEnabled = !this.IsReadOnly;
         this.CancelCommand = new RelayCommand(this.OnCancelCommand);
         this.EmailTaskCommand = new RelayCommand(this.OnEmailTaskClicked);
         this.SetVisibility();
      }

      /// <summary>
      /// Performs any Initializations this presenter may require after it is set in the view.
      /// </summary>
      public override void Initialized()
      {
         this.WindowTitle = string.Format(System.Globalization.CultureInfo.InvariantCulture,
         "{0} - {1}", RS.PROJMAN_UI_EDIT_PROJECT_TASK, this.TaskNameText);

         this.InitializeSetDelay();
         this.InitializeWorkHours();
         this.InitializePercentComplete();
         this.InitalizeResourceList();

         // Email is offered only when resources exist and the task starts in the future.
         // UpdateControlsFromTask applies the same rule again and can disable it.
         if (!string.IsNullOrEmpty(_model.Resources) && _model.ScheduleTask.StartDate.DateTime > DateTime.Now)
         {
            IsEmailEnabled = true;
         }

         UpdateControlsFromTask();
         UpdateBaselineLabels();

         // This must run last. Its callback assigns SelectedTaskTypeItem, which writes the task
         // type and sets Changed, and then it clears Changed, so anything that runs after it would
         // leave the dialog marked dirty.
         LoadGlobalTaskTypesAsync();
      }

      /// <summary>
      /// Initializes the SetDelay Control and Presenter for the View
      /// </summary>
      private void InitializeSetDelay()
      {
         var setDelayModel = new SetDelayModel(_currentScheduleTask, IsReadOnly);
         _setDelayPresenter = new SetDelayPresenter(setDelayModel);
         _setDelayPresenter.Initialized();
         // The callback is wired only after Initialized, so initialization itself cannot trigger a
         // reschedule.
         _setDelayPresenter.UpdateSetDelay = UpdateSetDelay;
      }

      /// <summary>
      /// Initializes the WorkHours Control and Presenter.
      /// </summary>
      private void InitializeWorkHours()
      {
         ScheduleTask scheduleTask = _currentScheduleTask;
         var model = new WorkHoursModel(ScheduleDoc, scheduleTask, IsReadOnly);
         _workHoursPresenter = new WorkHoursPresenter(model);
         _workHoursPresenter.Initialized();
         _workHoursPresenter.UpdateFinishTimes = UpdateFinishTimes;
      }

      /// <summary>
      ///  Initializes the PercentComplete Control and Presenter.
      /// </summary>
      private void InitializePercentComplete()
      {
         int percentComplete = _currentScheduleTask.PercentComplete;
         _percentCompletePresenter = PercentCompletePresenter.CreateNewPercentCompletePresenter(_model.CurrentScheduleListRow, percentComplete);
         _percentCompletePresenter.Initialized();
         // A change in percent complete only marks the dialog dirty. The value is committed later
         // through SavePercentComplete.
         _percentCompletePresenter.PercentChanged = FieldChanged;
      }

      /// <summary>
      /// Initializes the ResourceList Control and Presenter.
      /// </summary>
      private void InitalizeResourceList()
      {
         // The final argument is passed as true, and its meaning is defined by ResourceListModel.
         var model = new ResourceListModel(Xm8State, _model.CurrentScheduleListRow, true);
         ResourcePresenter = new ResourceListPresenter(model);
         ResourcePresenter.Initialized();
      }

      /// <summary>
      /// Initializes the DateTime Control and Presenter.
      /// </summary>
      private void InitalizeDateTimePresenter()
      {
         // Create the DateTimeEditor
         TimeSpan availableTime = AdjustSchedule.ConvertHoursDoubleToTimeSpan(
            _currentScheduleTask.WorkHours);
         var scheduleStart = new XWDateTime(_model.ScheduleDoc.StartDate.DateTime, SaveFormat.DateTime);
         var currentStartDate = new XWDateTime(_currentScheduleTask.StartDate.DateTime, SaveFormat.DateTime);
         var currentFinishDate = new XWDateTime(_currentScheduleTask.FinishDate.DateTime, SaveFormat.DateTime);

         // The editor works in End mode, so the date it returns is treated as the finish date in
         // DateTimePresenterOnWindowClosedEvent.
         var model = new DateTimeEditorModel(Xm8State, availableTime, DateTimeMode.End, scheduleStart,
            currentStartDate, currentFinishDate, IsReadOnly);

         _dateTimePresenter = new DateTimeEditorPresenter(model);
         _dateTimePresenter.Initialized();
         // This handler is detached in CleanUp. The presenter is created again on each OK press
         // from the Gantt chart, so every creation adds a new subscription.
         _dateTimePresenter.WindowClosedEvent +=
            DateTimePresenterOnWindowClosedEvent;
      }

      #region Model Properties

      /// <summary>
      /// Model Data:  State of the application.
      /// </summary>
      public IXm8State Xm8State
      {
         [NotNull]
         get
         {
            return _model.Xm8State;
         }
      }


      /// <summary>
      /// Model Data:  Current schedule doc.
      /// </summary>
      public ScheduleDoc ScheduleDoc
      {
         [CanBeNull]
         get
         {
            return _model.ScheduleDoc;
         }
      }

      /// <summary>
      /// Model Data:  Current schedule resource's docs.
      /// </summary>
      public SchedulableResourcesDoc SchedResourcesDocs
      {
         [CanBeNull]
         get
         {
            return _model.ScheduleResourcesDocs;
         }
      }

      /// <summary>
      /// Model Data:  Current schedule list row model.
      /// </summary>
      public ScheduleListRow CurrentScheduleListRow
      {
         [NotNull]
         get
         {
            return _model.CurrentScheduleListRow;
         }
      }

      /// <summary>
      /// Model Data:  Title of the current task editor.
      /// </summary>
      public string WindowTitle
      {
         [NotNull]
         get
         {
            return _windowTitle;
         }
         [NotNull]
         set
         {
            _windowTitle = value;
            OnChange("WindowTitle");
         }
      }

      /// <summary>
      /// Model Data:  Checkbox to display all or just active tasks for selected resource in email.
      /// </summary>
      public bool IsAddResourceAllCheckBoxChecked
      {
         [NotNull]
         get
         {
            return _model.IsAddResourceAllCheckBoxChecked;
         }
         [NotNull]
         set
         {
            _model.IsAddResourceAllCheckBoxChecked = value;
            OnChange("IsAddResourceAllCheckBoxChecked");
         }
      }

      /// <summary>
      /// Model Data:  User assigned to the task.
      /// </summary>
      public TagDoc SelectedTagDoc
      {
         [NotNull]
         get
         {
            return _model.SelectedTagDoc;
         }
         [NotNull]
         set
         {
            _model.SelectedTagDoc = value;
         }
      }

      private bool _isYesNoResult;
      /// <summary>
      /// Model Data: Yes = True, No = False
      /// </summary>
      public bool IsYesNoResult
      {
         [NotNull]
         get
         {
            return _isYesNoResult;
         }
         [NotNull]
         set
         {
            _isYesNoResult = value;
         }
      }

      /// <summary>
      /// Model Data:  Read only flag.
      /// </summary>
      public bool IsReadOnly
      {
         [NotNull]
         get
         {
            return _model.ReadOnly;
         }
      }

      /// <summary>
      /// Model Data:  Predecessotrs for the task.
      /// </summary>
      public string Predecessors
      {
         [NotNull]
         get
         {
            return this._predecessors;
         }
         [NotNull]
         set
         {
            // A value that fails validation is dropped without a word. The property keeps the old
            // string, and the error is shown through IDataErrorInfo and a warning. Comparison here
            // is ordinal, but IsPredecessorsValid ignores case.
            if (IsPredecessorsValid(value) && this._predecessors != value)
            {
               this._predecessors = value;
               Changed = true;
               OnChange("Predecessors");
            }
         }
      }


      /// <summary>
      /// Model Data:  The current scheduled task's start time.
      /// </summary>
      public DateTime StartTime
      {
         [NotNull]
         get
         {
            return _currentScheduleTask.StartDate.DateTime;
         }
         [NotNull]
         set
         {
            // Adjust the start date and see if it effects any of its successors

            AdjustSchedule.ChangeStartDate(_model.ScheduleDoc, _model.ScheduleDaysDoc, new XWDateTime(value, SaveFormat.DateTime), _model.ScheduleTask.ID);
            // ChangeStartDate only moves this task. The rebuild then pushes the change out to
            // dependent tasks and recomputes percent complete, and only after that do the
            // sub-editors refresh from the updated task.
            Reschedule();
            _workHoursPresenter.FillData();
            _setDelayPresenter.UpdateUI();
            Changed = true;
            OnChange("StartTime");
            // Both dates are raised because moving the start can move the finish.
            OnChange("FinishTime");
         }
      }


      /// <summary>
      /// Model Data:  The current scheduled task's finish time.
      /// </summary>
      public DateTime FinishTime
      {
         [NotNull]
         get
         {
            return _currentScheduleTask.FinishDate.DateTime;
         }

         [NotNull]
         set
         {
            // Adjust the maximum finish date and see if it effects any of its successors
            AdjustSchedule.ChangeFinishDate(_model.ScheduleDoc, _model.ScheduleDaysDoc, _model.ScheduleResourcesDocs,
                                            new XWDateTime(value, SaveFormat.DateTime), _model.ScheduleTask.ID);
            // This setter raises only FinishTime. A finish change is not assumed to move the
            // start.
            Reschedule();
            _workHoursPresenter.FillData();
            _setDelayPresenter.UpdateUI();
            Changed = true;
            OnChange("FinishTime");
         }
      }


      /// <summary>
      /// Model Data:  Current schedule start date.
      /// </summary>
      public DateTime ScheduleStartDate
      {
         [NotNull]
         get
         {
            return this._model.ScheduleStartDate;
         }
      }

      /// <summary>
      /// Model Data:  Email enabled or no.
      /// </summary>
      public bool IsEmailEnabled
      {
         get
         {
            return this._model.IsEmailEnabled;
         }

         set
         {
            this._model.IsEmailEnabled = value;
            OnChange("IsEmailEnabled");
         }
      }

      /// <summary>
      /// Model Data:  Include all is checked or no.
      /// </summary>
      public bool IncludeAllIsChecked
      {
         get
         {
            return this._model.IncludeAllIsChecked;
         }

         set
         {
            this._model.IncludeAllIsChecked = value;
            OnChange("IncludeAllIsChecked");
         }
      }

      /// <summary>
      /// Model Data:  Is the Gantt Chart launch or no.
      /// </summary>
      public bool IsLaunchedGanttChart
      {
         get
         {
            return this._model.IsLaunchedGanttChart;
         }

         set
         {
            this._model.IsLaunchedGanttChart = value;
         }
      }

      private Visibility _emailVisibility;

      /// <summary>
      /// Model Data:  Visibility of the email image based on is Launched GanttChart.
      /// </summary>
      public Visibility EmailVisibility
      {
         get
         {
            return _emailVisibility;
         }

         set
         {
            _emailVisibility = value;
         }
      }

      private Visibility _baselineVisibility;

      /// <summary>
      /// Model Data:  Visibility of the Baseline based on if a baseline has bee set.
      /// </summary>
      public Visibility BaselineVisibility
      {
         get
         {
            return _baselineVisibility;
         }

         set
         {
            _baselineVisibility = value;
         }
      }

      /// <summary>
      /// Model Data:  Length of a Predecessors string.
      /// </summary>
      public int PredecessorMaxLength
      {
         get
         {
            // Maximum length of the predecessor text box, fixed at 50 characters.
            return 50;
         }
      }

      /// <summary>
      /// Model Data:  BaselineHours string.
      /// </summary>
      public string BaselineHours
      {
         [NotNull]
         get
         {
            return _baselineHours;
         }
         [NotNull]
         set
         {
            _baselineHours = value;
            Changed = true;
            OnChange("BaselineHours");
         }
      }

      /// <summary>
      /// The number of hours set from a delay.
      /// </summary>
      public int SetDelayHours
      {
         get;
         set;
      }

      /// <summary>
      /// The number of days set from a delay.
      /// </summary>
      public int SetDelayDays
      {
         get;
         set;
      }

      /// <summary>
      /// If the delay should be applied to decendants.
      /// </summary>
      public bool SetDelayApplyToDescendants
      {
         get;
         set;
      }

      /// <summary>
      /// If the delay should be done to all.
      /// </summary>
      public bool SetDelayMoveAllForwardChecked
      {
         get;
         set;
      }

      /// <summary>
      /// Model Data:  What type schedule is currently displayed.
      /// </summary>
      public ScheduleMode ModeSchedule
      {
         [NotNull]
         get
         {
            return this._model.ModeSchedule;
         }
         [NotNull]
         set
         {
            this._model.ModeSchedule = value;
            OnChange("ModeSchedule");
         }
      }

      /// <summary>
      /// Model Data:  How to change the visibility of the schedule tasks.
      /// </summary>
      public Visibility SchedulesSpecificVisibility { get; set; }

      /// <summary>
      /// Model Data:  Names of the tasks on the schedule task lists.
      /// </summary>
      [NotNull]
      public ObservableCollection<string> TaskNames
      {
         get
         {
            return _model.TaskNames;
         }
         [NotNull]
         set
         {
            _model.TaskNames = value;
            OnChange("TaskNames");
         }
      }

      #endregion

      #region Presenter Properties

      /// <summary>
      /// Presenter Data:  TabIndex of which screen to display on initilization of ScheduleTaskScreen.
      /// </summary>
      public int ScheduleTaskTabIndex
      {
         get
         {
            return _model.ScheduleTaskTabIndex;
         }
         set
         {
            _model.ScheduleTaskTabIndex = value;
            OnChange("ScheduleTaskTabIndex");
         }
      }

      /// <summary>
      /// Presenter Data:  Background color of the window.
      /// </summary>
      public Color BackgroundColor
      {
         get
         {
            // Always white and never read from the model.
            return Colors.White;
         }
      }

      /// <summary>
      /// Presenter Data:  Busy indicator for refreshing the TaskTypesItems list.
      /// </summary>
      public bool IsBusy
      {
         get
         {
            return _isBusy;
         }
         set
         {
            _isBusy = value;
            OnChange("IsBusy");
         }
      }

      /// <summary>
      /// Presenter Data:  List of TaskType items on the Schedules.
      /// </summary>
      public ObservableCollection<string> TaskTypeItems
      {
         [NotNull]
         get
         {
            return _taskTypeItems;
         }
         [NotNull]
         set
         {
            _taskTypeItems = value;
            OnChange("TaskTypeItems");
         }
      }

      /// <summary>
      /// Presenter Data:  Current SelectedTaskTypeItem from TaskType.
      /// </summary>
      public string SelectedTaskTypeItem
      {
         [NotNull]
         get
         {
            return _selectedTaskTypeItem;
         }
         [NotNull]
         set
         {
            _selectedTaskTypeItem = value;
            // Writes straight into the task, so picking a type changes the schedule task even if
            // the dialog is later cancelled.
            _model.ScheduleTask.Type = _selectedTaskTypeItem;
            Changed = true;
            OnChange("SelectedTaskTypeItem");
         }
      }

      /// <summary>
      /// Presenter Data:  Name of the current task.
      /// </summary>
      public string TaskNameText
      {
         [NotNull]
         get
         {
            return _taskNameText;
         }
         [NotNull]
         set
         {
            _taskNameText = value;
            Changed = true;
            OnChange("TaskNameText");
         }
      }

      private ResourceListPresenter _resourcePresenter;
      /// <summary>
      /// Presenter Data:  Presenter of the resource list for the Task.
      /// </summary>
      public ResourceListPresenter ResourcePresenter
      {
         [NotNull]
         get
         {
            return _resourcePresenter;
         }
         [NotNull]
         set
         {
            _resourcePresenter = value;
         }
      }

      /// <summary>
      /// Presenter Data:  Dirty flag.
      /// </summary>
      public bool Changed
      {
         get
         {
            return _model.Changed;
         }
         private set
         {
            // The dirty flag is kept in the model so the caller can read it after the dialog
            // closes.
            _model.Changed = value;
         }
      }

      #endregion

      #region Commands

      /// <summary>
      /// Model Data: Ok's the current changes and fires of where needed.
      /// </summary>
      public RelayCommand OkCommand
      {
         [NotNull]
         get;
         [NotNull]
         set;
      }

      /// <summary>
      /// Model Data: Cancels the edits.
      /// </summary>
      public RelayCommand CancelCommand
      {
         [NotNull]
         get;
         [NotNull]
         set;
      }

      /// <summary>
      /// Model Data: Event handler for when the user presses on the email image
      /// </summary>
      public RelayCommand EmailTaskCommand
      {
         [NotNull]
         get;
         [NotNull]
         set;
      }

      #endregion

      /// <summary>
      /// Loads the global tasks list with the enum values from database.
      /// </summary>
      private void LoadGlobalTaskTypesAsync()
      {
         // A fresh collection is assigned before the async call, so the view binds to it empty and
         // fills in as items are added in the callback.
         TaskTypeItems = new ObservableCollection<string>();
         var globalTasks = new SimpleItemsDoc();

         // The result is read from globalTasks, which the translator fills. The doc argument of
         // the callback is not used.
         Xm8State.Translator.SimpleItemsDescToDisplayAsync(Xm8State.CoreTables.InstanceData,
                                                           InstanceDataType.ScheduleTasks,
                                                           globalTasks,
                                                           doc =>
                                                           {
                                                              // Copy away from temporary doc.
                                                              foreach (SimpleItemDoc itemDoc in globalTasks)
                                                              {
                                                                 TaskTypeItems.Add(itemDoc.ItemName);
                                                              }

                                                              // Now determine the selected item.
                                                              SelectedTaskTypeItem =
                                                                 TaskTypeItems.Where(
                                                                    item =>
                                                                    item.Equals(
                                                                       this._currentScheduleTask.Type)).
                                                                    FirstOrDefault() ?? TaskTypeItems.FirstOrDefault() ?? string.Empty;

                                                              // Cleared after the selection is set, because
                                                              // setting SelectedTaskTypeItem marks the dialog
                                                              // dirty even though the user has not edited anything
                                                              // yet.
                                                              Changed = false;
                                                              IsBusy = false;
                                                           });
      }

      /// <summary>
      /// returns if the task is readonly and for email Visibility
      /// </summary>
      private void SetVisibility()
      {
         // Schedule-only controls are collapsed in every other mode. This is evaluated once, in
         // the constructor.
         if (ModeSchedule == ScheduleMode.Schedule)
         {
            SchedulesSpecificVisibility = Visibility.Visible;
         }
         else
         {
            SchedulesSpecificVisibility = Visibility.Collapsed;
         }

         // Email is shown only when the dialog is opened from the Gantt chart. OnEmailTaskClicked
         // applies the same check.
         if (IsLaunchedGanttChart)
         {
            EmailVisibility = Visibility.Visible;
         }
         else
         {
            EmailVisibility = Visibility.Collapsed;
         }
      }

      /// <summary>
      /// A action handler for when the user has responded to the finishdate response
      /// </summary>
      /// <param name="result"></param>
      private void FinishDateResponse(bool result)
      {
         // A "no" answer leaves the finish date as it is and opens nothing.
         if (result)
         {
            Action<DateTimeEditorPresenter> handler = ShowDateTimeEditor;
            if (handler != null)
            {
               handler(_dateTimePresenter);
            }
         }
      }

      /// <summary>
      /// Handler for the DateTimePresenter event to  adjust the finish date appropriately.
      /// </summary>
      /// <param name="model"></param>
      private void DateTimePresenterOnWindowClosedEvent([NotNull] DateTimeEditorModel model)
      {
         // This reads the editor dialog's own DialogResult, not the date-time editor's.
         // OnOkCommand sets it to false first, so this branch only runs if something later sets it
         // true.
         if (base.DialogResult == true)
         {
            XWDateTime dateTime = model.CurrentDateTime;

            // An empty date skips the finish-date change, but the schedule is still rebuilt.
            if (!dateTime.IsEmpty)
            {
               // Adjust the maximum finish date and see if it effects any of its successors
               AdjustSchedule.ChangeFinishDate(_model.ScheduleDoc, _model.ScheduleDaysDoc, _model.ScheduleResourcesDocs, dateTime, _currentScheduleTask.ID);
            }

            Reschedule();
         }
         // Runs whatever the result, because the start date may have moved past the present.
         UpdateControlsFromTask();
      }

      /// <summary>
      /// Updates the baseline indicator image and the baseline label.
      /// </summary>
      private void UpdateBaselineLabels()
      {
         // Without a baseline, BaselineHours keeps its previous value and is only hidden.
         if (AdjustSchedule.IsBaseLineSet(_currentScheduleTask))
         {
            BaselineVisibility = Visibility.Visible;
            BaselineHours = ScheduleMisc.WorkHoursDoubleToString(_currentScheduleTask.BaselineWorkHours);
         }
         else
         {
            BaselineVisibility = Visibility.Collapsed;
         }
      }

      /// <summary>
      /// Updates the controls enabling/disabling them as needed.
      /// </summary>
      private void UpdateControlsFromTask()
      {
         // Validate that it has a valid resource and if the task has even started yet.
         if (string.IsNullOrEmpty(_model.Resources) || _currentScheduleTask.StartDate.DateTime < DateTime.Now)
         {
            IsEmailEnabled = false;
         }
         else
         {
            IsEmailEnabled = true;
         }
      }

      /// <summary>
      /// Reschedule the current task with the parent and children task(s).
      /// </summary>
      private void Reschedule()
      {
         var taskIds = new List<int>();
         // The rebuild starts from this task only. RebuildSchedule decides which related tasks
         // follow.
         taskIds.Add(_currentScheduleTask.ID);

         AdjustSchedule.RebuildSchedule(ScheduleDoc, _model.ScheduleDaysDoc, SchedResourcesDocs, taskIds);
         // Percent complete is recomputed for the whole schedule after every rebuild, because
         // moved dates can change it.
         AdjustSchedule.AutoComputePercentCompleteForSchedule(ScheduleDoc, _model.ScheduleDaysDoc,
                                                                 SchedResourcesDocs);
      }

      /// <summary>
      /// The command for when the ok button is clicked.
      /// Posts new task descriptions to "Users.UserScheduleTasks".
      /// Posts !Users.CurrentUsers . lastScheduleTaskTypeIndex,
      /// same for lastScheduleTaskTypeText,
      /// and lastScheduleTaskNameText.
      /// </summary>
      private void OnOkCommand()
      {
         // Starts out false. Only CheckIfDone sets it to true after the whole save chain finishes,
         // so an early return leaves the dialog open with a false result.
         base.DialogResult = false;

         if (IsReadOnly)
         {
            CloseWindow();
            return;
         }

         // The model is saved before any validation, so the changes are kept even when a later
         // check stops the close.
         _model.SaveChanges();

         if (IsLaunchedGanttChart)
         {
            // Prepared ahead so FinishDateResponse has an editor to show. Each press creates a new
            // one and subscribes again.
            this.InitalizeDateTimePresenter();
            // A milestone can only be 0 or 100 percent complete. For example, 50 triggers the
            // warning and stops the save.
            if ((_currentScheduleTask.Type == "Milestone") && ((_percentCompletePresenter.PercentComplete > 0) && (_percentCompletePresenter.PercentComplete < 100)))
            {
               SendWarning(RS.MILESTONE_PERCENT_COMLETE);
               return;
            }

            if ((_currentScheduleTask.PercentComplete == 100) && (_currentScheduleTask.Type != "Milestone"))
            {
               // This is asked without waiting for the answer. The rest of OnOkCommand carries on,
               // and only a "yes" opens the date editor.
               AskYesNoQuestion(RS.ADJUST_FINISH_DATE, FinishDateResponse);
            }
         }

         // Rechecks the stored string. Because it equals _predecessors, IsPredecessorsValid
         // returns true here without validating again.
         if (!this.IsPredecessorsValid(_predecessors))
         {
            base.DialogResult = false;
            return;
         }

         bool isValidTime = ValidateStartFinishTimes();

         if (isValidTime)
         {
            // The resource check is reached only when both dates are on or after the schedule
            // start.
            this.SaveResourcesAndValidateFields();
         }
      }

      private void SaveResourcesAndValidateFields()
      {
         // With no resource selected, the method returns without saving or closing, so OK appears
         // to do nothing.
         if (this.ResourcePresenter.CurrentSelectedItem == null)
         {
            return;
         }

         if (this.ResourcePresenter.CurrentSelectedItem.IsQualified)
         {
            // Set before the vacation question, which answers asynchronously. Only a "no" resets
            // it, and in that case nothing further is saved.
            _resultValidate = true;

            if (this.ResourcePresenter.CurrentSelectedItem.OnVacation)
            {
               this.AskYesNoQuestion(RS.RESOURCE_SELECTED_ON_VACATION_CONFIRM, (completed =>
               {
                  if (completed)
                  {
                     SetTagDoc();
                  }
                  else
                  {
                     _resultValidate = false;
                  }
               }));
            }
            else
            {
               SetTagDoc();
            }
         }
         else
         {
            SendWarning(RS.RESOURCE_SELECTED_NOT_QUALIFIED);
            // An unqualified resource stops the save here, and CheckAndSaveData is never reached.
            _resultValidate = false;
         }
      }

      private void SetTagDoc()
      {
         var resultRes = ResourceListPresenter.GetSelectedTag(this.ResourcePresenter.CurrentSelectedItem);
         // TagDocResult is what SaveFromGantt later uses to find the resource. It has to be set
         // before CheckAndSaveData runs.
         this.ResourcePresenter.TagDocResult = resultRes;
         _resultValidate = true;

         this.CheckAndSaveData();
      }

      /// <summary>
      /// Checks to see if the data is valid and saves it if it doesnt exist otherwise closes the window.
      /// </summary>
      private void CheckAndSaveData()
      {
         // SavePercentComplete runs only when validation passed. If it returns false, the work is
         // skipped but the name check still runs and the dialog can still close.
         if (_resultValidate && _percentCompletePresenter.SavePercentComplete())
         {
            // Delay is applied before work hours, and percent complete is recomputed after both.
            this.SaveDelay();
            this.SaveWorkHours();
            ScheduleDoc scheduleDoc = _model.ScheduleDoc;
            SchedulableDaysDoc schedDaysDoc = _model.ScheduleDaysDoc;

            AdjustSchedule.AutoComputePercentCompleteForSchedule(scheduleDoc, schedDaysDoc, _model.ScheduleResourcesDocs);

            if (_model.IsLaunchedGanttChart)
            {
               // The Gantt path saves the schedule and resources to the database first, and the
               // name check runs only once both saves succeed.
               this.SaveFromGantt();
            }
            else
            {
               this.CheckSaveNewTaskName();
            }
         }
         else
         {
            this.CheckSaveNewTaskName();
         }
      }

      /// <summary>
      /// Saves the task name to UserScheduleTasks.
      /// </summary>
      private void SaveNewTaskName()
      {
         // _tagDoc is set only when resources exist. Otherwise it keeps whatever value it had,
         // which may be null.
         if (!string.IsNullOrEmpty(_model.Resources))
         {
            _tagDoc = SelectedTagDoc;
         }

         _tempScheduleTask = _currentScheduleTask;
         _tempTaskType = SelectedTaskTypeItem;
         var userScheduleTasks = new UserScheduleTasks();
         bool exists = false;
         // Captured so the callback fills the same instance that is later passed by ref to
         // UpdateUserTasks.
         var tempUserSchedTasks = userScheduleTasks;

         Xm8State.CoreTables.UserData.GetAsync(Xm8State.UserCode, UserDataType.ScheduleTask, string.Empty,
                                               userDataObject =>
                                               {
                                                  if (userDataObject != null && userDataObject.Doc != null)
                                                  {
                                                     // A stored list from this user is loaded into the
                                                     // existing object. The exists flag then decides
                                                     // between update and add.
                                                     tempUserSchedTasks.CloneReferenceFrom(
                                                        SysConvert.
                                                           ConvertDocFromByteArray
                                                              <UserScheduleTasks>(
                                                                 userDataObject.Doc));
                                                     exists = true;
                                                  }

                                                  _isTaskChecked = false;

                                                  // A name not in the combo list is added to the
                                                  // user's list together with the selected type, and
                                                  // CheckTagInfoAndAdjustSchedule runs only after the
                                                  // write finishes.
                                                  if (!TaskNames.Contains(TaskNameText))
                                                  {
                                                     ScheduleMisc.UpdateUserTasks(TaskNameText, SelectedTaskTypeItem, ref userScheduleTasks);
                                                     byte[] updateResult;
                                                     XactDoc.Save(userScheduleTasks, out updateResult);
                                                     Xm8State.CoreTables.UserData.AddOrUpdateAsync(exists, this.Xm8State.UserCode, UserDataType.ScheduleTask, updateResult, completed =>
                                                     {
                                                        // The completed flag from the write is not checked,
                                                        // so the flow goes on even if the write failed.
                                                        this._tempTaskType = SelectedTaskTypeItem;
                                                        _isTaskChecked = true;
                                                        CheckTagInfoAndAdjustSchedule();
                                                     });
                                                  }
                                                  else
                                                  {
                                                     // The choice already exists in the tasks list
                                                     ScheduleMisc.GetUserTaskType(userScheduleTasks, TaskNameText, out this._tempTaskType);
                                                     _isTaskChecked = true;
                                                     CheckTagInfoAndAdjustSchedule();
                                                  }
                                               });
      }

      /// <summary>
      /// Called by SaveNewTaskName() after retrieving from database.
      /// </summary>
      private void CheckTagInfoAndAdjustSchedule()
      {
         // Runs only when a resource tag was captured. A resource that lacks the capability for
         // the type gets a warning, but the save still goes ahead.
         if (_tagDoc != null)
         {
            SchedulableResourceDoc resource = AdjustSchedule.GetResource(SchedResourcesDocs,
                                                                         SchedResourcesDocs.GetResourceByTagDoc(_tagDoc).ID);
            CapabilityDoc capability = AdjustSchedule.GetResourceCapability(resource, _tempTaskType);

            if (capability == null)
            {
               _tempScheduleTask.Name = TaskNameText;
               _tempScheduleTask.Type = _tempTaskType;
               SendWarning("The resouce already has been assigned but the new task is not one of its capabilities.");
            }
         }

         if (_isTaskChecked)
         {
            int scheduleTaskID = _currentScheduleTask.ID;

            // The resource is unassigned (ID 0) before the rename and assigned again afterwards,
            // so the assignment is checked against the new name and type.
            AdjustSchedule.ResourceChanged(ScheduleDoc, SchedResourcesDocs, scheduleTaskID, 0);
            AdjustSchedule.ChangeName(ScheduleDoc, TaskNameText, scheduleTaskID);
            // _tagDoc is not checked for null on this path, unlike the capability check above.
            AdjustSchedule.ResourceChanged(ScheduleDoc, SchedResourcesDocs, scheduleTaskID,
                                           SchedResourcesDocs.GetResourceByTagDoc(_tagDoc).ID);
         }

         _model.ScheduleTask.Name = TaskNameText;

         // Setting this flag is what allows CheckIfDone to close the dialog with a true result.
         _nameChangedCompleted = true;

         CheckIfDone();
      }

      /// <summary>
      /// Saves the work hours
      /// </summary>
      private void SaveWorkHours()
      {
         var taskIds = new List<int>();

         // Work hours are applied to the schedule only when the work-hours presenter accepts its
         // own values.
         if (_workHoursPresenter.Save())
         {
            AdjustSchedule.WorkHoursChanged(ScheduleDoc, _workHoursPresenter.TaskWorkHours,
                                            _currentScheduleTask.ID);
         }

         taskIds.Add(_currentScheduleTask.ID);
      }

      /// <summary>
      /// Saves the delay information
      /// </summary>
      private void SaveDelay()
      {
         // Read-only tasks keep their delay, and the SetDelay properties keep their earlier
         // values.
         if (this.IsReadOnly)
         {
            return;
         }

         // The delay is applied to the schedule now, and its settings are recorded so
         // SaveFromGantt can apply them again.
         this.SetTaskDelay();
         this.SetDelayDays = _setDelayPresenter.Days;
         this.SetDelayHours = _setDelayPresenter.Hours;
         this.SetDelayApplyToDescendants = _setDelayPresenter.ApplyToDescendants;
         this.SetDelayMoveAllForwardChecked = _setDelayPresenter.MoveAllChecked;
      }

      /// <summary>
      /// Sets the delay on this task.
      /// </summary>
      private void SetTaskDelay()
      {
         var taskIds = new List<int>();
         taskIds.Add(_currentScheduleTask.ID);

         AdjustSchedule.SetTaskDelay(ScheduleDoc, _model.ScheduleDaysDoc, SchedResourcesDocs,
                                     _currentScheduleTask.ID, _setDelayPresenter.Days,
                                     _setDelayPresenter.Hours,
                                     _setDelayPresenter.ApplyToDescendants,
                                     _setDelayPresenter.MoveAllChecked,
                                     ref taskIds);
      }

      /// <summary>
      /// Validates the start and finish times and enables buttons as needed.
      /// </summary>
      /// <returns>True if both are valid, false otherwise.</returns>
      private bool ValidateStartFinishTimes()
      {
         // Read-only tasks skip date validation, since nothing is saved for them.
         if (IsReadOnly)
         {
            return true;
         }

         bool isValidTime = true;
         bool isValidStart = true;
         bool isValidFinish = true;

         // Both dates are compared against the schedule start. A finish after the start is not
         // checked here.
         if (FinishTime < ScheduleStartDate)
         {
            isValidTime = false;
            isValidFinish = false;
         }

         if (StartTime < ScheduleStartDate)
         {
            isValidTime = false;
            isValidStart = false;
         }

         if (!isValidTime)
         {
            if (!isValidStart)
            {
               AddError("StartTime", RS.TASK_START_DATE_NOT_BEFORE_SCHEDULE_START_DATE, false);
               OnChange("StartTime");
            }

            if (!isValidFinish)
            {
               // The finish error uses the same message text as the start error.
               AddError("FinishTime", RS.TASK_START_DATE_NOT_BEFORE_SCHEDULE_START_DATE,
                        false);
               OnChange("FinishTime");
            }

            SendWarning(RS.TASK_START_DATE_NOT_BEFORE_SCHEDULE_START_DATE);
         }
         else
         {
            // Clearing both errors on success drops any earlier red state from the bound fields.
            RemoveError("StartTime", RS.TASK_START_DATE_NOT_BEFORE_SCHEDULE_START_DATE);
            RemoveError("FinishTime", RS.TASK_START_DATE_NOT_BEFORE_SCHEDULE_START_DATE);
         }

         return isValidTime;
      }

      /// <summary>
      /// Checks to see if the everything is done and then resets the changed flag and closes the window.
      /// </summary>
      private void CheckIfDone()
      {
         // Only this method closes the dialog with a true result.
         if (_nameChangedCompleted)
         {
            base.DialogResult = true;
            CloseWindow();
         }
      }

      /// <summary>
      /// Checks to see if the name can be saved and then saves the name if it doesnt exist.
      /// </summary>
      private void CheckSaveNewTaskName()
      {
         // Enumerate the list of Tasks in the combo box and see if the Task has been added.
         // Check for !Users.UserScheduleTasks !Users.CurrentUser, if no then update.
         if (TaskNameText != _currentScheduleTask.Name || !TaskNames.Contains(TaskNameText))
         {
            SaveNewTaskName();
         }
         else
         {
            _nameChangedCompleted = true;
            CheckIfDone();
         }
      }

      /// <summary>
      /// The command handler for the cancel button.  Simply sets DialogResult to false and shuts down the dialog.
      /// </summary>
      private void OnCancelCommand()
      {
         base.DialogResult = false;
         CloseWindow();
      }

      /// <summary>
      /// E-mails the specified task to the specified resource.
      /// </summary>
      private void OnEmailTaskClicked()
      {
         if (!IsLaunchedGanttChart)
         {
            return;
         }

         // Uses the resource ID stored on the task, not the one selected in the list during this
         // edit.
         SchedulableResourceDoc resource = AdjustSchedule.GetResource(_model.ScheduleResourcesDocs, _currentScheduleTask.ResourceID);
         if (resource != null)
         {
            if (AdjustSchedule.IsResourceAssigned(_currentScheduleTask, _model.ScheduleResourcesDocs))
            {
               using (var mapi = new Mapi())
               {
                  // With no address, the message is sent with no recipient, and the mail client is
                  // expected to ask for one.
                  if (!string.IsNullOrEmpty(resource.Email))
                  {
                     mapi.AddRecip(resource.Email, false);
                  }

                  string emailSubject = RS.PROJMAN_EMAIL_SUBJECT_TASKS;
                  string emailMessage = Email.GetAllActiveTasksEmailMessage(resource, _currentScheduleTask);

                  // By default the email lists all active tasks. Without include-all, it covers
                  // only this task and the subject carries the task name.
                  if (!IncludeAllIsChecked)
                  {
                     emailSubject = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}",
                        RS.PROJMAN_EMAIL_SUBJECT_TASK, _currentScheduleTask.Name);
                     emailMessage = Email.GetTaskEmailMessage(resource, _currentScheduleTask);
                  }

                  mapi.Send(emailSubject, emailMessage);
               }
            }
         }
      }

      /// <summary>
      /// Shows the SetDelay control.
      /// </summary>
      public void OnShowSetDelay()
      {
         Action<SetDelayPresenter> handler = ShowSetDelayView;
         if (handler != null)
         {
            handler(_setDelayPresenter);
         }
      }

      /// <summary>
      /// Invokes the ShowWorkHours action which shows the WorkHours control.
      /// </summary>
      public void OnShowWorkHours()
      {
         Action<WorkHoursPresenter> handler = ShowWorkHours;
         if (handler != null)
         {
            handler(_workHoursPresenter);
         }
      }

      /// <summary>
      /// Invokes the ShowPercentComplete action which launches the PercentComplete control
      /// </summary>
      public void OnShowPercentComplete()
      {
         Action<PercentCompletePresenter> handler = ShowPercentComplete;
         if (handler != null)
         {
            handler(_percentCompletePresenter);
         }
      }

      /// <summary>
      /// Invokes the ALtShowResourceList action which shows the ResourceList control
      /// </summary>
      public void OnShowResourceList()
      {
         Action<ResourceListPresenter> handler = ShowResourceList;
         if (handler != null)
         {
            handler(_resourcePresenter);
         }
      }

      /// <summary>
      /// Validates the predecessors line edited by the user.
      /// </summary>
      /// <param name="value">The predecessor line being validated.</param>
      /// <returns>If the predecessor line is valid</returns>
      private bool IsPredecessorsValid([NotNull] string value)
      {
         var isValid = true;

         // After changing the predecessor line, the reschedule command
         // shouldn't fire off until the predecessor line is successfully validated
         if (!value.Equals(_predecessors, StringComparison.OrdinalIgnoreCase))
         {
            bool isValidPredecessor;
            int scheduleTaskID = _currentScheduleTask.ID;
            // PredecessorsChanged updates the schedule and reports validity through the out
            // parameter. The task's Predecessors is set only when the text is valid.
            AdjustSchedule.PredecessorsChanged(ScheduleDoc, value, scheduleTaskID, out isValidPredecessor);
            if (!isValidPredecessor)
            {
               AddError("Predecessors", RS.CHOOSE_VALID_LINE, false);
               SendWarning(RS.CHOOSE_VALID_LINE);
               isValid = false;
            }
            else
            {
               RemoveError("Predecessors", RS.CHOOSE_VALID_LINE);
               _currentScheduleTask.Predecessors = value;
            }
         }

         return isValid;
      }

      /// <summary>
      /// Invokes the UpdateFinishTimes which updates the finish times.
      /// Called when the WorkHoursEditor is launched and the "Recalc" button is pressed.
      /// </summary>
      private void UpdateFinishTimes()
      {
         // Triggered by the work-hours editor's Recalc. The new hours are applied and the schedule
         // is rebuilt right away, before OK.
         double taskWorkHours = _workHoursPresenter.TaskWorkHours;
         ScheduleTask scheduleTask = _currentScheduleTask;

         int taskID = scheduleTask.ID;
         var taskIds = new List<int> { taskID };
         AdjustSchedule.WorkHoursChanged(ScheduleDoc, taskWorkHours, taskID);
         AdjustSchedule.RebuildSchedule(ScheduleDoc, _model.ScheduleDaysDoc, SchedResourcesDocs, taskIds);

         Changed = true;

         // FinishTime is raised only in schedule mode.
         if (ModeSchedule == ScheduleMode.Schedule)
         {
            // Always fire FinishTime to indicate a changed condition has occurred.
            OnChange("FinishTime");
         }
      }

      /// <summary>
      /// Updates the finish times post setting the delay.
      /// </summary>
      private void UpdateSetDelay()
      {
         // The delay is applied on every change in the delay editor, and SaveDelay applies it
         // again on OK.
         this.SetTaskDelay();
         this.Reschedule();

         this.Changed = true;
         OnChange("FinishTime");
      }

      /// <summary>
      /// an update handler when the percentcomplete change is called. It fires the changed flag
      /// </summary>
      private void FieldChanged()
      {
         this.Changed = true;
      }

      /// <summary>
      /// Adds an error to the stack and sets whether or not is is a warning or not. This is to fire when it tries to close for
      /// the invalid data.
      /// </summary>
      /// <param name="propertyName"> The name of the property that is tied to the error</param>
      /// <param name="error"> The error itself</param>
      /// <param name="isWarning"> Whether or not it is a warning</param>
      private void AddError([NotNull] string propertyName, [NotNull] string error, bool isWarning)
      {
         if (!this._errors.ContainsKey(propertyName))
         {
            this._errors[propertyName] = new List<string>();
         }

         // Duplicate messages are ignored. Errors go to the front and warnings to the back, so
         // errors are listed first in the text shown.
         if (!this._errors[propertyName].Contains(error))
         {
            if (isWarning)
            {
               this._errors[propertyName].Add(error);
            }
            else
            {
               this._errors[propertyName].Insert(0, error);
            }
         }
      }

      /// <summary>
      /// Removes an error from the list.
      /// </summary>
      /// <param name="propertyName"> The name of the property for the error</param>
      /// <param name="error"> The error itself</param>
      private void RemoveError([NotNull] string propertyName, [NotNull] string error)
      {
         if (this._errors.ContainsKey(propertyName) && this._errors[propertyName].Contains(error))
         {
            this._errors[propertyName].Remove(error);
            // Empty entries are removed so the indexer returns null and the field is no longer
            // flagged.
            if (this._errors[propertyName].Count == 0)
            {
               this._errors.Remove(propertyName);
            }
         }
      }

      /// <summary>
      /// Start a series of actions that need to be run through the Ganttchart close of
      /// the Editor in Ganttchart
      /// </summary>
      private void SaveFromGantt()
      {
         ScheduleDoc scheduleDoc = _model.ScheduleDoc;
         SchedulableDaysDoc schedDaysDoc = _model.ScheduleDaysDoc;
         SchedulableResourcesDoc schedResourcesDoc = _model.ScheduleResourcesDocs;
         ScheduleTask scheduleTask = _currentScheduleTask;
         int taskID = scheduleTask.ID;

         // With add-to-all checked, the resource is added to every applicable task. Otherwise it
         // replaces this task's resource.
         if (ResourcePresenter.IsAddResourceAllCheckBoxChecked)
         {
            SchedulableResourceDoc schedResourceDoc =
               AdjustSchedule.GetResource(schedResourcesDoc, schedResourcesDoc.GetResourceByTagDoc(ResourcePresenter.TagDocResult).ID);
            AdjustSchedule.AddResourceToAllApplicableTasks(scheduleDoc, schedDaysDoc,
                                                           schedResourcesDoc, schedResourceDoc, taskID);
         }
         else
         {
            AdjustSchedule.ResourceChanged(scheduleDoc, schedResourcesDoc, taskID,
                                           schedResourcesDoc.GetResourceByTagDoc(ResourcePresenter.TagDocResult).ID);
         }

         var startDateTime = new XWDateTime(StartTime, SaveFormat.DateTime);
         // The current start and finish are applied again through the same calls the setters use,
         // so the rebuild below starts from a consistent state.
         AdjustSchedule.ChangeStartDate(scheduleDoc, schedDaysDoc, startDateTime, taskID);
         startDateTime = new XWDateTime(FinishTime, SaveFormat.DateTime);
         AdjustSchedule.ChangeFinishDate(scheduleDoc, schedDaysDoc, schedResourcesDoc, startDateTime, taskID);
         this.SaveWorkHours();

         int daysToDelay = SetDelayDays;
         int hoursToDelay = SetDelayHours;
         bool setDelayApply = SetDelayApplyToDescendants;
         bool setDelayAllFwd = SetDelayMoveAllForwardChecked;

         var taskIDs = new List<int>();
         taskIDs.Add(taskID);
         // SetTaskDelay fills taskIDs with the affected tasks, and only those are rebuilt.
         AdjustSchedule.SetTaskDelay(scheduleDoc, schedDaysDoc, schedResourcesDoc, taskID, daysToDelay,
                                     hoursToDelay, setDelayApply, setDelayAllFwd, ref taskIDs);
         AdjustSchedule.RebuildSchedule(scheduleDoc, schedDaysDoc, schedResourcesDoc, taskIDs);

         bool validPredecessor;
         // Compared against the task's own string, which IsPredecessorsValid already updated.
         // Equal strings skip the call.
         if (Predecessors != scheduleTask.Predecessors)
         {
            AdjustSchedule.PredecessorsChanged(scheduleDoc, Predecessors, taskID, out validPredecessor);
         }

         Reschedule();
         UpdateControlsFromTask();
         // Save to database
         string scheduleName = scheduleDoc.GetDelimitedString();
         byte[] scheduleDocByte;
         // When serialization fails, the failure is passed on as a false result, and the resources
         // and name are not saved.
         if (!XactDoc.Save(scheduleDoc, out scheduleDocByte))
         {
            OnCompleteSchedule(false);
            return;
         }
         // The schedule is stored under its own name, with a delimited description string.
         Xm8State.CoreTables.InstanceData.AddOrUpdateAsync(null, InstanceDataType.Schedule, scheduleDoc.Name, scheduleName, scheduleDocByte,
                                       OnCompleteSchedule);
      }

      /// <summary>
      /// Called when the Schedule doc is added/updated in the database.
      /// </summary>
      /// <param name="response"></param>
      private void OnCompleteSchedule(bool response)
      {
         // A failed schedule save stops the chain, so the dialog stays open.
         if (!response)
         {
            return;
         }

         byte[] schedResourcesData;
         SchedulableResourcesDoc schedResourcesDoc = _model.ScheduleResourcesDocs;

         if (!XactDoc.Save(schedResourcesDoc, out schedResourcesData))
         {
            OnCompleteSchedulableResources(false);
            return;
         }

         // The resources doc is saved only after the schedule save succeeds, and both use the same
         // add-or-update call.
         Xm8State.CoreTables.InstanceData.AddOrUpdateAsync(null, InstanceDataType.SchedulableResources, string.Empty, string.Empty,
                                       schedResourcesData, OnCompleteSchedulableResources);
      }

      /// <summary>
      /// On complete a response back that we have added/updated the SchedulableResourcesDoc to the database.
      /// </summary>
      /// <param name="result">The result from the "add or update" call.</param>
      private void OnCompleteSchedulableResources(bool result)
      {
         if (result)
         {
            // A failed resources save stops here, and the dialog stays open.
            CheckSaveNewTaskName();
         }
      }

      #region IDataErrorInfo

      /// <summary>
      /// Only the per-property indexer reports errors. The object-level error is always null.
      /// </summary>
      string IDataErrorInfo.Error
      {
         [CanBeNull]
         get { return null; }
      }

      string IDataErrorInfo.this[[NotNull] string propertyName]
      {
         [CanBeNull]
         get
         {
            if (!this._errors.ContainsKey(propertyName))
            {
               return null;
            }

            // All messages for a property are joined one per line, errors first.
            return string.Join(Environment.NewLine, this._errors[propertyName]);
         }
      }

      #endregion

      /// <summary>
      /// Clean up the event.
      /// </summary>
      public void CleanUp()
      {
         // Null until OK is pressed from the Gantt chart. Only the last presenter created is
         // detached.
         if (this._dateTimePresenter != null)
         {
            this._dateTimePresenter.WindowClosedEvent -= DateTimePresenterOnWindowClosedEvent;
         }
      }

      /// <summary>
      /// The different tabs that you can navigate to in the editor.
      /// </summary>
      public enum ScheduleTaskEditorTab
      {
         /// <summary>
         /// The schedule task tab.
         /// </summary>
         ScheduleTaskTab,

         /// <summary>
         /// The resources tab.
         /// </summary>
         ResourcesTab
      }
   }
}
