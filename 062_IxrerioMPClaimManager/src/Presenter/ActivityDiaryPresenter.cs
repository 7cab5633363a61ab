/*
 * Presents and edits the activity diary of a claim, where each entry is a process/activity pair
 * with due and completed dates, short and long descriptions, and a list of expenses. The
 * constructor builds two child smart-list presenters, one for activities and one for the expenses
 * of the activity being edited, and routes their button events into an edit cycle. New or Edit
 * enters edit mode and loads a row's ActivityDoc into the presenter properties. A second New/Save
 * press validates the dates, writes those properties back into a doc, leaves edit mode and may
 * offer an upload. Picker, import and expense dialogs are opened by raising events, and their
 * WindowClosedEvent handlers unsubscribe themselves before they use the result. UnInitializeEvents
 * detaches what the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Busi.XactNet;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using System.Linq;
using Core.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Binds an ActivityDiaryModel to the view and reports its claim manager type as
    /// ActivityReport.
    /// </summary>
    public class ActivityDiaryPresenter : ClaimManagerPresenter<ActivityDiaryModel, ClaimManagerType>
    {
        #region Events

        /// <summary>
        /// Raised through SysAction.RunAction so the view can open the expense dialog for the given
        /// presenter; the presenter's close handler is already subscribed when this fires.
        /// </summary>
        public event Action<AddEditExpensePresenter> ShowAddEditExpenseView;
        public event Action<ProcessAndActivitySmartListPresenter> ShowProcessAndActivitySmartList;
        public event Action<ActivityImportSLPresenter> ShowActivityImportSl;
        /// <summary>
        /// Used only by QueryUpload to ask before uploading; the callback uploads only when the
        /// answer is Result.Yes.
        /// </summary>
        public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowYesNo;

        #endregion

        #region Constructors

        /// <summary>
        /// Header is set first because the single merge document item built at the end takes Header
        /// as its name. Every handler attached here is detached again in UnInitializeEvents.
        /// </summary>
        public ActivityDiaryPresenter(ActivityDiaryModel model)
            : base(model)
        {
            Header = RS.ACTIVITY_DIARY;

            ProcessSmartListPresenter = new ActivityDiaryProcessSmartListPresenter(_model.ProcessSmartListModel);
            // Only the process list presenter is initialized here; it gets the claim's Activities
            // doc later, in Initialized.
            ProcessSmartListPresenter.Initialized();
            ProcessSmartListPresenter.SelectedRowsChanged += ProcessSmartListPresenterSelectedRowsChanged;
            ProcessSmartListPresenter.NewSaveButtonClicked += ProcessSmartListPresenterNewSaveButtonClicked;
            ProcessSmartListPresenter.EditButtonClicked += ProcessSmartListPresenterEditButtonClicked;
            ProcessSmartListPresenter.DeleteButtonClicked += ProcessSmartListPresenterDeleteButtonClicked;
            ProcessSmartListPresenter.CancelButtonClicked += ProcessSmartListPresenterCancelButtonClicked;
            ProcessSmartListPresenter.ImportButtonClicked += ProcessSmartlistPresenterImportButtonClicked;

            ExpenseSmartListPresenter = new ActivityDiaryExpenseSmartListPresenter(_model.ExpenseSmartListModel);
            ExpenseSmartListPresenter.AddButtonClicked += ExpenseSmartListPresenterAddButtonClicked;
            ExpenseSmartListPresenter.EditButtonClicked += ExpenseSmartListPresenterEditButtonClicked;
            ExpenseSmartListPresenter.DeleteButtonClicked += ExpenseSmartListPresenterDeleteButtonClicked;

            // Both drop-downs open the same picker: the process one passes no process, and the
            // activity one passes the current Process. The close handler uses the returned
            // ListType to decide which field gets the chosen code.
            ProcessEditorDropDownButtonCommand = new RelayCommand(OnProcessEditorDropDownButtonCommandExecuted);
            ActivityEditorDropDownButtonCommand = new RelayCommand(OnActivityEditorDropDownButtonCommandExecuted);

            ProcessSelectionItems = new ObservableCollection<string>();
            ActivitySelectionItems = new ObservableCollection<string>();

            Documents = new ObservableCollection<MergeDocumentItem>
                {
                    new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
                };
        }

        #endregion

        /// <summary>
        /// Detaches every child handler that the constructor attached and drops both child
        /// presenters. Members that reach the child presenters, such as UpdateNewSaveButton or
        /// LoadDataFromActivityDoc, must not run after this call.
        /// </summary>
        public void UnInitializeEvents()
        {
            ProcessSmartListPresenter.SelectedRowsChanged -= ProcessSmartListPresenterSelectedRowsChanged;
            ProcessSmartListPresenter.NewSaveButtonClicked -= ProcessSmartListPresenterNewSaveButtonClicked;
            ProcessSmartListPresenter.EditButtonClicked -= ProcessSmartListPresenterEditButtonClicked;
            ProcessSmartListPresenter.DeleteButtonClicked -= ProcessSmartListPresenterDeleteButtonClicked;
            ProcessSmartListPresenter.CancelButtonClicked -= ProcessSmartListPresenterCancelButtonClicked;
            ProcessSmartListPresenter.ImportButtonClicked -= ProcessSmartlistPresenterImportButtonClicked;
            ProcessSmartListPresenter = null;

            ExpenseSmartListPresenter.AddButtonClicked -= ExpenseSmartListPresenterAddButtonClicked;
            ExpenseSmartListPresenter.EditButtonClicked -= ExpenseSmartListPresenterEditButtonClicked;
            ExpenseSmartListPresenter.DeleteButtonClicked -= ExpenseSmartListPresenterDeleteButtonClicked;
            ExpenseSmartListPresenter = null;
        }

        #region Properties

        /// <summary>
        /// Both date pickers show the same watermark resource.
        /// </summary>
        public string DateCompletedWaterMarkText
        {
            get { return Core.Data.Res.RS.ENTER_DATE; }
        }

        public string DateDueWaterMarkText
        {
            get { return Core.Data.Res.RS.ENTER_DATE; }
        }

        public override ClaimManagerType Type
        {
            get { return ClaimManagerType.ActivityReport; }
        }


        /// <summary>
        /// Child Presenters
        /// </summary>

        [NotNull]
        public ActivityDiaryProcessSmartListPresenter ProcessSmartListPresenter { get; private set; }

        /// <summary>
        /// Holds the expenses of the activity in the editor; its ExpensesDoc is replaced on every
        /// load and assigned back to the ActivityDoc on save.
        /// </summary>
        [NotNull]
        public ActivityDiaryExpenseSmartListPresenter ExpenseSmartListPresenter { get; private set; }

        /// <summary>
        /// Presenter Properties
        /// </summary>

        public bool IsBusy
        {
            // Kept on the model. Initialized sets it to true, and SelectionItemsLoaded sets it
            // back to false once both lookup lists have arrived.
            get { return _model.IsBusy; }
            private set
            {
                _model.IsBusy = value;
                OnChange(PROPERTY_NAME_IS_BUSY);
            }
        }

        /// <summary>
        /// Set to true by New and Edit and to false by StopEdit; UpdateNewSaveButton only acts
        /// while it is true.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _model.IsInEditMode; }
            private set
            {
                _model.IsInEditMode = value;
                OnChange(PROPERTY_NAME_IS_IN_EDIT_MODE);
            }
        }

        /// <summary>
        /// These names must match the property names exactly, because OnChange raises change
        /// notifications by string.
        /// </summary>
        private const string PROPERTY_NAME_IS_BUSY = "IsBusy";
        private const string PROPERTY_NAME_IS_IN_EDIT_MODE = "IsInEditMode";

        /// <summary>
        /// Activity Detail Editor
        /// </summary>

        private const string PROPERTY_NAME_PROCESS = "Process";
        /// <summary>
        /// Each raw property also notifies its Formatted companion, since the display text is
        /// derived from the raw value.
        /// </summary>
        private const string PROPERTY_NAME_PROCESS_FORMATTED = "ProcessFormatted";
        private const string PROPERTY_NAME_ACTIVITY = "Activity";
        private const string PROPERTY_NAME_ACTIVITY_FORMATTED = "ActivityFormatted";
        private const string PROPERTY_NAME_DATE_DUE = "DateDue";
        private const string PROPERTY_NAME_DATE_COMPLETED = "DateCompleted";
        private const string PROPERTY_NAME_DESCRIPTION = "Description";
        private const string PROPERTY_NAME_DESCRIPTION_FORMATTED = "DescriptionFormatted";
        private const string PROPERTY_NAME_LONG_DESCRIPTION = "LongDescription";
        private const string PROPERTY_NAME_LONG_DESCRIPTION_FORMATTED = "LongDescriptionFormatted";

        /// <summary>
        /// Null means the editor holds a new, unsaved entry or nothing is selected;
        /// SaveActivityData uses this to choose between adding and replacing.
        /// </summary>
        private ActivityDiaryProcessRow _processRowBeingEdited;

        /// <summary>
        /// True only while Process is non-empty; the Process setter keeps it in step.
        /// </summary>
        protected bool _isActivityEditorEnabled;

        /// <summary>
        /// Held only while the import dialog is open, so OnImportClosed can unsubscribe; it is then
        /// cleared.
        /// </summary>
        private ActivityImportSLPresenter _activityImportPresenter;

        public bool IsActivityEditorEnabled
        {
            get { return _isActivityEditorEnabled; }
            private set
            {
                // Notifies only when the value actually changes.
                if (value != _isActivityEditorEnabled)
                {
                    _isActivityEditorEnabled = value;
                    OnChange(() => IsActivityEditorEnabled);
                }
            }
        }

        /// <summary>
        /// Every assignment reloads all editor fields, even when the same row is assigned again, so
        /// any unsaved edits in the editor are discarded. Assigning null blanks the editor.
        /// </summary>
        private ActivityDiaryProcessRow ProcessRowBeingEdited
        {
            get { return _processRowBeingEdited; }
            set
            {
                _processRowBeingEdited = value;
                LoadDataFromProcessRowBeingEdited();
            }
        }

        /// <summary>
        /// Remembered when the edit dialog opens and read by OnEditExpenseClosed to know which row
        /// to replace.
        /// </summary>
        public ActivityDiaryExpenseRow ExpenseRowBeingEdited { get; set; }

        /// <summary>
        /// Kept so the close handlers can unsubscribe from the dialog that raised them.
        /// </summary>
        private AddEditExpensePresenter CurrentAddEditExpensePresenter { get; set; }

        [NotNull]
        private ProcessAndActivitySmartListPresenter CurrentProcessAndActivitySmartListPresenter { get; set; }

        [NotNull]
        public ObservableCollection<string> ProcessSelectionItems { get; private set; }

        [NotNull]
        public ObservableCollection<string> ActivitySelectionItems { get; private set; }

        public string Process
        {
            get { return _model.Process; }
            // Besides notifying, it enables the activity editor when a process is present and
            // refreshes the Add button's enabled state.
            set
            {
                _model.Process = value;
                OnChange(PROPERTY_NAME_PROCESS);
                OnChange(PROPERTY_NAME_PROCESS_FORMATTED);
                IsActivityEditorEnabled = !string.IsNullOrEmpty(Process);
                UpdateNewSaveButton();
            }
        }

        /// <summary>
        /// Converts between the stored process code and its display form through the EstData
        /// translator. The setter goes through Process, so the enable and button side effects still
        /// happen.
        /// </summary>
        public string ProcessFormatted
        {
            get { return _model.EstData.Translator.ProcessCodeToDisplay(Process); }
            set { Process = _model.EstData.Translator.ProcessCodeFromDisplay(value); }
        }

        public string Activity
        {
            get { return _model.Activity; }
            set
            {
                _model.Activity = value;
                OnChange(PROPERTY_NAME_ACTIVITY);
                OnChange(PROPERTY_NAME_ACTIVITY_FORMATTED);
                UpdateNewSaveButton();
            }
        }

        /// <summary>
        /// Translation depends on the current Process, so Process must be set before Activity;
        /// LoadDataFromActivityDoc keeps that order.
        /// </summary>
        public string ActivityFormatted
        {
            get { return _model.EstData.Translator.ProcessActivityToDisplay(Process, Activity); }
            set { Activity = _model.EstData.Translator.ProcessActivityFromDisplay(Process, value); }
        }

        /// <summary>
        /// Stored on the model as an XWDateTime in date format; null clears it.
        /// </summary>
        public DateTime? DateDue
        {
            get
            {
                if (_model.DateDue == null)
                    return null;

                return _model.DateDue.DateTime;
            }

            set
            {
                _model.DateDue = value.HasValue ? new XWDateTime((DateTime)value, SaveFormat.Date) : null;
                OnChange(PROPERTY_NAME_DATE_DUE);
                // A due date later than tomorrow at midnight clears the completed date. For
                // example, if today is 10 March, a due date of 11 March 00:00 keeps it, while 11
                // March 09:00 or 12 March clears it. A null value compares false, so clearing the
                // due date leaves the completed date alone.
                if (value > DateTime.Today.AddDays(1))
                    DateCompleted = null;
            }
        }

        /// <summary>
        /// Stored in the same way as DateDue, but setting it has no effect on other fields.
        /// </summary>
        public DateTime? DateCompleted
        {
            get
            {
                if(_model.DateCompleted==null)
                    return null;

                return _model.DateCompleted.DateTime;
            }
            set
            {
                _model.DateCompleted = value.HasValue ? new XWDateTime((DateTime)value, SaveFormat.Date) : null;
                OnChange(PROPERTY_NAME_DATE_COMPLETED);
            }
        }

        public string Description
        {
            get { return _model.Description; }
            set
            {
                _model.Description = value;
                OnChange(PROPERTY_NAME_DESCRIPTION);
                OnChange(PROPERTY_NAME_DESCRIPTION_FORMATTED);
            }
        }

        /// <summary>
        /// The same translator pair serves both the short and the long description.
        /// </summary>
        public string DescriptionFormatted
        {
            get { return _model.EstData.Translator.ProcessActivityDescToDisplay(Description); }
            set { Description = _model.EstData.Translator.ProcessActivityDescFromDisplay(value); }
        }

        public string LongDescription
        {
            get { return _model.LongDescription; }
            set
            {
                _model.LongDescription = value;
                OnChange(PROPERTY_NAME_LONG_DESCRIPTION);
                OnChange(PROPERTY_NAME_LONG_DESCRIPTION_FORMATTED);
            }
        }

        public string LongDescriptionFormatted
        {
            get { return _model.EstData.Translator.ProcessActivityDescToDisplay(LongDescription); }
            set { LongDescription = _model.EstData.Translator.ProcessActivityDescFromDisplay(value); }
        }

        /// <summary>
        /// The label text switches on IsGaltavex; ActivityText does the same for the second field.
        /// </summary>
        public string ProcessText
        {
            get { return IsGaltavex ? RS.ACT_DIARY_ACTION : RS.ACT_DIARY_PROCESS; }
        }

        public string ActivityText
        {
            get { return IsGaltavex ? RS.ACT_DIARY_OBJ : RS.ACT_DIARY_ACTIVITY; }
        }

        /// <summary>
        /// Taken from CoreStateBase for the model's Xm8State; it is also passed to the expense
        /// dialog models.
        /// </summary>
        private bool IsGaltavex
        {
            get { return CoreStateBase.IsGaltavexCompanyType(_model.Xm8State); }
        }

        /// <summary>
        /// Commands
        /// </summary>

        public RelayCommand ProcessEditorDropDownButtonCommand { get; private set; }

        public RelayCommand ActivityEditorDropDownButtonCommand { get; private set; }

        private void OnProcessEditorDropDownButtonCommandExecuted()
        {
            DoShowProcessAndActivitySmartList(null);
        }

        private void OnActivityEditorDropDownButtonCommandExecuted()
        {
            DoShowProcessAndActivitySmartList(Process);
        }

        /// <summary>
        /// The model's third argument is true when the profile in Xm8Tables is "8H". The presenter
        /// is stored and its close handler is subscribed before the show event is raised, so
        /// ProcessAndActivitySmartListClosed can unsubscribe from it.
        /// </summary>
        private void DoShowProcessAndActivitySmartList([CanBeNull] string process)
        {
            var model = new ProcessAndActivitySmartListModel(_model.Xm8State, process, _model.Xm8State.Xm8Tables.Profile == "8H");
            var presenter = new ProcessAndActivitySmartListPresenter(model);
            CurrentProcessAndActivitySmartListPresenter = presenter;
            CurrentProcessAndActivitySmartListPresenter.WindowClosedEvent += ProcessAndActivitySmartListClosed;
            SysAction.RunAction(ShowProcessAndActivitySmartList, presenter);
        }

        /// <summary>
        /// Unsubscribes first. Only on a positive dialog result does it take the first selected row
        /// and write its Code into Process or Activity, chosen by ListType. The setters then update
        /// the formatted text, the activity editor state and the Add button.
        /// </summary>
        private void ProcessAndActivitySmartListClosed([NotNull] ProcessAndActivitySmartListModel returnedModel)
        {
            CurrentProcessAndActivitySmartListPresenter.WindowClosedEvent -= ProcessAndActivitySmartListClosed;
            if (returnedModel.DialogResult)
            {
                var selectedItem = (ProcessAndActivitySlRow)returnedModel.GetSelectedRows()[0];
                if (returnedModel.ListType == ListTypeEnum.Process)
                    Process = selectedItem.Code;
                else
                    Activity = selectedItem.Code;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Calls the base first, then gives the process list the claim's Activities doc. Both
        /// lookup loads share SelectionItemsLoaded as their completion callback, while IsBusy stays
        /// true.
        /// </summary>
        public override void Initialized()
        {
            base.Initialized();

            ProcessSmartListPresenter.ActivitiesDoc = _model.EstData.ClaimInfo.Activities;

            IsBusy = true;
            _model.LoadProcessSelectionItems(SelectionItemsLoaded);
            _model.LoadActivitySelectionItems(SelectionItemsLoaded);
        }

        /// <summary>
        /// Runs once per finished load and returns early until both lists are non-null. As a
        /// result, the load that completes last is the one that builds the autocomplete lists and
        /// clears IsBusy.
        /// </summary>
        private void SelectionItemsLoaded()
        {
            if (_model.ProcessSelectionItems == null || _model.ActivitySelectionItems == null)
                return;

            SetUpAutoComplete();

            IsBusy = false;
        }

        /// <summary>
        /// Rebuilds both suggestion lists from scratch. Each lookup process is added in display
        /// form, followed by the lookup activities whose Process matches it. Then every activity
        /// already in the claim adds its process and activity text if missing, so codes that are
        /// absent from the lookup lists are still offered. This uses Xm8State.Translator, while the
        /// editor properties use EstData.Translator.
        /// </summary>
        private void SetUpAutoComplete()
        {
            ProcessSelectionItems.Clear();
            ActivitySelectionItems.Clear();

            var translator = _model.Xm8State.Translator;

            foreach (var process in _model.ProcessSelectionItems)
            {
                string formattedProcess = translator.ProcessCodeToDisplay(process.Process);
                ProcessSelectionItems.Add(formattedProcess); 

                foreach (var activity in _model.ActivitySelectionItems.Where(item => item.Process == process.Process))
                {
                    string formattedActivity = translator.ProcessActivityToDisplay(process.Process, activity.Activity);
                    ActivitySelectionItems.Add(formattedActivity);
                }
            }

            foreach (ActivityDoc doc in _model.EstData.ClaimInfo.Activities)
            {
                string procCode = doc.Process;
                string procString = translator.ProcessCodeToDisplay(procCode);

                if (!ProcessSelectionItems.Contains(procString))
                    ProcessSelectionItems.Add(procString);

                string actCode = doc.Activity;
                string actString = translator.ProcessActivityToDisplay(procCode, actCode);
                
                if (!ActivitySelectionItems.Contains(actString))
                    ActivitySelectionItems.Add(actString);

            }
        }

        /// <summary>
        /// Returns a new RtfEditorPresenter on every call; nothing is cached.
        /// </summary>
        [NotNull]
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            var model = new RtfEditorModel(_model.Xm8State);
            return new RtfEditorPresenter(model);
        }

        /// <summary>
        /// Acts only in edit mode. There the list's Add button is enabled only when both Process
        /// and Activity are non-empty, so an entry without either cannot be saved. Outside edit
        /// mode the button is left untouched.
        /// </summary>
        private void UpdateNewSaveButton()
        {
            if (IsInEditMode)
                ProcessSmartListPresenter.SmartListPresenter.AddButton.IsEnabled = !string.IsNullOrEmpty(Process) && !string.IsNullOrEmpty(Activity);
        }

        /// <summary>
        /// Passes when at least one of the due or completed dates is set with non-zero ticks.
        /// Otherwise it warns with DUE_OR_COMPLETED_REQUIRED and returns false, and the save is
        /// abandoned with edit mode still on.
        /// </summary>
        private bool ValidateDates()
        {
            if ((DateDue != null && ((DateTime) DateDue).Date.Ticks != 0) || (DateCompleted != null && ((DateTime) DateCompleted).Date.Ticks != 0))
                return true;

            else SendWarning(RS.DUE_OR_COMPLETED_REQUIRED);
            return false;
        }

        /// <summary>
        /// Does nothing for a QR assignment or for a claim that is not an assignment, and nothing
        /// unless XactNet registration is present. With UATC available it uploads straight away;
        /// without it, it asks through ShowYesNo first.
        /// </summary>
        private void QueryUpload()
        {
            EstData estData = EstData;

            if (estData.Info.IsQRAsgn)
                return;

            if (estData.Info.IsAsgn)
            {
                if (XactNetUtils.IsRegistered(estData.Xm8State))
                {
                    if (estData.Xm8State.IsAvailable(AvailableEnum.UATC))
                    {
                        UploadReport();
                    }
                    else
                    {
                        string warningstr = RS.UPLOAD_ACTIVITY_DIARY;
                        ShowYesNo(warningstr, (result, msgmodel) =>
                            {
                                if (result == Result.Yes)
                                    UploadReport();
                            });
                    }
                }
            }
        }
        /// <summary>
        /// Selecting exactly one row loads it into the editor; selecting none or several rows
        /// blanks the editor.
        /// </summary>
        private void ProcessSmartListPresenterSelectedRowsChanged([NotNull] IList<ActivityDiaryProcessRow> selectedRows)
        {
            ProcessRowBeingEdited = (selectedRows.Count == 1 ? selectedRows[0] : null);
        }

        /// <summary>
        /// The same button toggles. The first press clears the row, so a later save adds a new doc,
        /// and enters edit mode. The second press validates, saves, stops editing, then queries
        /// upload. Saving must come before StopEdit, because StopEdit nulls ProcessRowBeingEdited,
        /// which both chooses add or replace and blanks the fields being saved.
        /// </summary>
        private void ProcessSmartListPresenterNewSaveButtonClicked()
        {
            if (!IsInEditMode)
            {
                ProcessRowBeingEdited = null;
                IsInEditMode = true;

                ProcessSmartListPresenter.StartEdit();
                UpdateNewSaveButton();
            }
            else
            {
                if (!ValidateDates())
                    return;

                SaveActivityData();
                StopEdit();
                QueryUpload();
            }
        }

        /// <summary>
        /// Loads the row before entering edit mode, so the following save replaces that row's doc
        /// instead of adding a new one.
        /// </summary>
        private void ProcessSmartListPresenterEditButtonClicked([NotNull] ActivityDiaryProcessRow selectedRow)
        {
            ProcessRowBeingEdited = selectedRow;
            IsInEditMode = true;

            ProcessSmartListPresenter.StartEdit();
        }

        /// <summary>
        /// Removes each row's ActivityDoc from the claim and stamps DateClaimModified only when at
        /// least one row was removed. With an empty selection neither the stamp nor the Changed
        /// flag is set.
        /// </summary>
        private void ProcessSmartListPresenterDeleteButtonClicked([NotNull] IList<ActivityDiaryProcessRow> selectedRows)
        {
            bool dirty = false;
            foreach (ActivityDiaryProcessRow row in selectedRows)
            {
                _model.EstData.ClaimInfo.Activities.Remove(row.ActivityDoc);
                dirty = true;
            }

            if (dirty)
                _model.EstData.ClaimInfo.DateClaimModified = new XWDateTime(true, SaveFormat.DateTime);

            ProcessSmartListPresenter.RemoveRows(selectedRows);

            if (selectedRows.Count > 0)
                EstData.Changed = true;
        }

        /// <summary>
        /// Nothing is written; clearing the row blanks the editor and throws away its values.
        /// </summary>
        private void ProcessSmartListPresenterCancelButtonClicked()
        {
            StopEdit();
        }

        private void ProcessSmartlistPresenterImportButtonClicked()
        {
            // The import model's flag is true when the claim's profile code is "8H" or "AA".
            var activityImportModel = new ActivityImportSLModel(_model.Xm8State, _model.EstData.Info.ProfileCode == "8H" || _model.EstData.Info.ProfileCode == "AA", SmartListModel.SLFlags.SL_NONE, true);
            _activityImportPresenter = new ActivityImportSLPresenter(activityImportModel);
            _activityImportPresenter.SLPresenter.ShowSearchPanel = true;
            _activityImportPresenter.WindowClosedEvent += OnImportClosed;
            SysAction.RunAction(ShowActivityImportSl, _activityImportPresenter);
        }

        /// <summary>
        /// Unsubscribes, then acts only on a positive result with at least one selected record.
        /// List notifications are suppressed during the bulk add and restored afterwards. The
        /// import field is cleared in every case.
        /// </summary>
        private void OnImportClosed([NotNull] ActivityImportSLModel returnedModel)
        {
            _activityImportPresenter.WindowClosedEvent -= OnImportClosed;

            int count = returnedModel.SelectedRecords.Count;

            if (returnedModel.DialogResult && count > 0)
            {
                ProcessSmartListPresenter.SupressNotifications();

                bool datesModified = false;

                for (int idx = 0; idx < count; idx = checked(idx + 1))
                {
                    var record = returnedModel.SelectedRecords[idx];

                    // Each imported record becomes a new doc with an empty ExpensesDoc and
                    // LastUpdated set to now. Due is today only when the instance setting
                    // ActivityDueToday is on, and null otherwise.
                    ActivityDoc newActivity = new ActivityDoc
                    {
                        Activity = record.Activity,
                        Process = record.Process,
                        Description = record.Description,
                        LongDescription = record.Text,
                        Due = EstData.Xm8State.InstanceSettings.ActivityDueToday ? new XWDateTime(DateTime.Now, SaveFormat.Date) : null,
                        LastUpdated = new XWDateTime(true, SaveFormat.DateTime),
                        Expenses = new ExpensesDoc()
                    };

                    ProcessSmartListPresenter.Add(newActivity);

                    datesModified = true;
                }

                if (datesModified)
                    _model.EstData.ClaimInfo.DateClaimModified = new XWDateTime(true, SaveFormat.DateTime);

                ProcessSmartListPresenter.StopSupressingNotifications();

                // The list's LastRow becomes both the edited row and the selected row, so its
                // values load into the editor.
                ProcessRowBeingEdited = ProcessSmartListPresenter.LastRow;
                ProcessSmartListPresenter.SelectedRow = ProcessRowBeingEdited;

                EstData.Changed = true;
                QueryUpload();
            }

            _activityImportPresenter = null;
        }

        /// <summary>
        /// The dialog gets the add-expense title, the state and IsGaltavex. A saved result only
        /// updates the expense list; it reaches the ActivityDoc when the activity itself is saved.
        /// </summary>
        private void ExpenseSmartListPresenterAddButtonClicked()
        {
            AddEditExpenseModel model = new AddEditExpenseModel(RS.XC_CM_ACT_D_ADD_EXP, _model.Xm8State, IsGaltavex);
            AddEditExpensePresenter presenter = new AddEditExpensePresenter(model);
            presenter.WindowClosedEvent += OnAddExpenseClosed;
            CurrentAddEditExpensePresenter = presenter;
            SysAction.RunAction(ShowAddEditExpenseView, presenter);
        }

        private void OnAddExpenseClosed(AddEditExpenseModel model)
        {
            CurrentAddEditExpensePresenter.WindowClosedEvent -= OnAddExpenseClosed;
            // A null model or a dialog closed without SaveChanges leaves the list unchanged.
            if (model == null || !model.SaveChanges)
                return;

            ExpenseSmartListPresenter.Add(model.Report);
        }

        /// <summary>
        /// Passes the row's existing ExpenseDoc to the dialog and remembers the row, so that the
        /// close handler can replace it.
        /// </summary>
        private void ExpenseSmartListPresenterEditButtonClicked([NotNull] ActivityDiaryExpenseRow selectedRow)
        {
            ExpenseRowBeingEdited = selectedRow;
            var model = new AddEditExpenseModel(RS.XC_CM_ACT_D_ADD_EXP, _model.Xm8State, IsGaltavex, selectedRow.ExpenseDoc);
            var presenter = new AddEditExpensePresenter(model);
            presenter.WindowClosedEvent += OnEditExpenseClosed;
            CurrentAddEditExpensePresenter = presenter;
            SysAction.RunAction(ShowAddEditExpenseView, presenter);
        }

        private void OnEditExpenseClosed(AddEditExpenseModel model)
        {
            CurrentAddEditExpensePresenter.WindowClosedEvent -= OnEditExpenseClosed;
            // The result is ignored when the model is null, when changes are not to be saved, or
            // when no row is remembered.
            if (model == null || !model.SaveChanges || ExpenseRowBeingEdited == null)
                return;

            ExpenseSmartListPresenter.ReplaceExpenseDoc(ExpenseRowBeingEdited, model.Report);
        }

        private void ExpenseSmartListPresenterDeleteButtonClicked([NotNull] IList<ActivityDiaryExpenseRow> selectedRows)
        {
            ExpenseSmartListPresenter.RemoveRows(selectedRows);
        }

        private void StopEdit()
        {
            // Clearing the row blanks the editor before the list leaves edit mode.
            ProcessRowBeingEdited = null;
            IsInEditMode = false;

            ProcessSmartListPresenter.StopEdit();
        }

        /// <summary>
        /// With no row, it builds a new doc from the editor, stamps LastUpdated, adds it, stamps
        /// the claim and rebuilds autocomplete so any new codes appear. With a row, it writes the
        /// editor into a new ActivityDoc constructed from the existing one. The claim is always
        /// stamped, but LastUpdated is stamped only when XactDoc.IsDifferent reports a change, and
        /// then the row's doc is replaced.
        /// </summary>
        private void SaveActivityData()
        {
            if (ProcessRowBeingEdited == null)
            {
                var activityDoc = new ActivityDoc();

                SaveDataToActivityDoc(activityDoc);
                activityDoc.LastUpdated = new XWDateTime(true, SaveFormat.DateTime);

                ProcessSmartListPresenter.Add(activityDoc);

                _model.EstData.ClaimInfo.DateClaimModified = new XWDateTime(true, SaveFormat.DateTime);

                SetUpAutoComplete();
            }
            else
            {
                ActivityDoc doc = ProcessRowBeingEdited.ActivityDoc;
                ActivityDoc newDoc = new ActivityDoc(doc);

                SaveDataToActivityDoc(newDoc);
                _model.EstData.ClaimInfo.DateClaimModified = new XWDateTime(true, SaveFormat.DateTime);

                if (XactDoc.IsDifferent(doc, newDoc))
                    newDoc.LastUpdated = new XWDateTime(true, SaveFormat.DateTime);

                ProcessSmartListPresenter.ReplaceExpenseDoc(ProcessRowBeingEdited, newDoc);
            }
        }

        private void LoadDataFromProcessRowBeingEdited()
        {
            LoadDataFromActivityDoc((ProcessRowBeingEdited != null ? ProcessRowBeingEdited.ActivityDoc : null));
        }

        /// <summary>
        /// Process is set before Activity, because ActivityFormatted and the enable state depend on
        /// it. DateCompleted is set after DateDue so that the clearing rule in the DateDue setter
        /// cannot drop a stored completed date. Dates with zero ticks load as null, which undoes
        /// the MinValue that SaveDataToActivityDoc stores for an unset date.
        /// </summary>
        private void LoadDataFromActivityDoc([CanBeNull] ActivityDoc activityDoc)
        {
            if (activityDoc != null)
            {
                Process = activityDoc.Process;
                Activity = activityDoc.Activity;
                DateDue = (activityDoc.Due.DateTime.Ticks > 0 ? (DateTime?)activityDoc.Due.DateTime : null);
                DateCompleted = (activityDoc.Completed.Ticks > 0 ? (DateTime?)activityDoc.Completed.DateTime : null);
                Description = activityDoc.Description;
                LongDescription = activityDoc.LongDescription;
                ExpenseSmartListPresenter.ExpensesDoc = new ExpensesDoc(activityDoc.Expenses);
            }
            else
            {
                Process = string.Empty;
                Activity = string.Empty;
                DateDue = null;
                DateCompleted = null;
                Description = string.Empty;
                LongDescription = string.Empty;
                ExpenseSmartListPresenter.ExpensesDoc = new ExpensesDoc();
            }
        }

        /// <summary>
        /// An unset date is stored as a MinValue XWDateTime rather than null. For example, a null
        /// DateDue is saved with zero ticks and loads back as null. The expense list's current
        /// ExpensesDoc becomes the doc's Expenses.
        /// </summary>
        private void SaveDataToActivityDoc([NotNull] ActivityDoc activityDoc)
        {
            activityDoc.Process = Process;
            activityDoc.Activity = Activity;
            activityDoc.Due = _model.DateDue ?? new XWDateTime(DateTime.MinValue, SaveFormat.Date);
            activityDoc.Completed = _model.DateCompleted ?? new XWDateTime(DateTime.MinValue, SaveFormat.Date);
            activityDoc.Description = Description;
            activityDoc.LongDescription = LongDescription;
            activityDoc.Expenses = ExpenseSmartListPresenter.ExpensesDoc;
        }

        /// <summary>
        /// Does nothing for the activity diary.
        /// </summary>
        public override void SaveMergeDocsList()
        {
        }

        /// <summary>
        /// Does nothing for the activity diary.
        /// </summary>
        public override void UpdateImageCountIfNecessary()
        {
        }

        #endregion
    }
}
