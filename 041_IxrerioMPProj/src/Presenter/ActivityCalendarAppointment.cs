using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using Telerik.Windows.Controls.ScheduleView;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Global.ViewModel;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ActivityCalendarAppointment : IAppointment, IEditableObject, IEquatable<IAppointment>,
		Telerik.Windows.Controls.ICopyable<IAppointment>, INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
		public ActivityCalendarAppointment(IXm8State xm8State, ActivityDoc activity, bool isGaltavex)
        {
            Activity = activity;
            _xm8State = xm8State;
            IsGaltavex = isGaltavex;
            IsAllDayEvent = false;
            TimeZone = TimeZoneInfo.Local;
            Resources = new List<object>();

            // Commands must exist before the expense loop below. AddExpenseToObservableCollection
            // sets SelectedExpense, and that setter enables the edit and delete commands.
            InitializeCommands();

            // The list must exist before the loop adds to it.
            _expenseList = new ObservableCollection<ExpenseItem>();

            foreach (ExpenseDoc expense in Activity.Expenses)
                AddExpenseToObservableCollection(expense);
        }

		public ActivityCalendarAppointment()
			: this(null, new ActivityDoc(), false)
		{
		}

		public string AddEditHeader
		{
			get
			{
				return (IsAdd ? Ixrerio.Data.Res.RS.ADD_ACTIVITY : Ixrerio.Data.Res.RS.EDIT_ACTIVITY);
			}
		}

		/// <summary>
		/// This must be private.
		/// </summary>
		[NotNull]
		private ProcessAndActivitySmartListPresenter CurrentProcessAndActivitySmartListPresenter
		{
			get;
			set;
		}

		/// <summary>
		/// This must be private. Can't open 2 smartlist presenters
		/// </summary>
		[NotNull]
		private ActivityImportSLPresenter CurrentActivityImportSLPresenter
		{
			get;
			set;
		}

		/// <summary>
		/// This must be private. Can't open 2 AddEditExpense presenters
		/// </summary>
		[NotNull]
		private AddEditExpensePresenter CurrentAddEditExpensePresenter
		{
			get;
			set;
		}

		/// <summary>
		/// This must be private. Can't open 2 smartlist presenters
		/// </summary>
		[NotNull]
		private ProjectSmartListDialogPresenter CurrentProjectSmartListDialogPresenter
		{
			get;
			set;
		}

		///<summary>
		/// The activity that is binded to the Activity Dialog View
		///</summary>
		[NotNull]
		public ActivityDoc Activity
		{
			get;
			private set;
		}

		///<summary>
		/// The IXRERIO state
		///</summary>
		[NotNull]
		internal IXm8State Xm8State
		{
			get
			{
				return _xm8State;
			}
		}

		/// <summary>
		/// Enables the "OK" button in the activity dialog
		/// </summary>
		public bool IsOkEnabled
		{
			get
			{
				// OK needs activity, process and project text, plus at least one of Due or
				// Completed.
				return !string.IsNullOrEmpty(ActivityTextboxText) &&
					   !string.IsNullOrEmpty(ProcessTextboxText) &&
					   !string.IsNullOrEmpty(SelectedProject) &&
					   (Due != null || Completed != null);
			}
		}

		/// <summary>
		/// Indicates if an activity is being added. If false, activity is being edited.
		/// </summary>
		public bool IsAdd
		{
			get
			{
				return _isAdd;
			}
			set
			{
				_isAdd = value;
				OnChange("IsAdd");
			}
		}

		/// <summary>
		/// Indicates if the remind me checkbox has been checked
		/// </summary>
		public bool IsRemindMeChecked
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates if the continuous add checkbox has been checked
		/// </summary>
		public bool IsContinuousAddChecked
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates if the project details smartlist is a galtavex. This is used to resolve
		/// what labels/names to display.
		/// </summary>
		public bool IsGaltavex
		{
			get;
			private set;
		}

		/// <summary>
		/// Determines if a project has been selected and if that project has been opened
		/// </summary>
		public bool HasProject
		{
			get
			{
				// The open flag here is the value last cached by IsProjectOpen, so HasProject
				// reflects the most recent read of that property.
				return (!string.IsNullOrEmpty(SelectedProject) && !_isProjectOpen);
			}
		}

		/// <summary>
		/// Determines if a project is already open by checking the estimate manager
		/// </summary>
		public bool IsProjectOpen
		{
			get
			{
				// Without both an estimate code and a profile code, the cached flag is left as it
				// was and false is returned.
				if (string.IsNullOrEmpty(Activity.EstCode) || string.IsNullOrEmpty(Activity.ProfileCode))
				{
					return false;
				}
				_isProjectOpen = ControlCenterSingleton.Instance.EstimateManager.IsProjectOpen(Activity.ProfileCode, Activity.EstCode);
				return _isProjectOpen;
			}
		}

		/// <summary>
		/// DataGrid Items Source
		/// </summary>
		[NotNull]
		public ObservableCollection<ExpenseItem> ExpenseList
		{
			get
			{
				return _expenseList;
			}

			set
			{
				_expenseList = value;
				OnChange(() => ExpenseList);
			}
		}

		/// <summary>
		/// Selected expense item in the dialog. IsEnabled trigger on the Edit and Delete button also.
		/// </summary>
		[CanBeNull]
		public ExpenseItem SelectedExpense
		{
			get
			{
				return _selectedExpense;
			}

			set
			{
				if (value == null)
				{
					EditExpenseCommand.IsEnabled = false;
					DeleteExpenseCommand.IsEnabled = false;
				}
				else
				{
					EditExpenseCommand.IsEnabled = true;
					DeleteExpenseCommand.IsEnabled = true;
				}

				// IndexOf returns -1 for null or for an item not in the list. The edit and delete
				// handlers index Expenses with this value, so ExpenseList and Expenses must stay
				// in the same order.
				SelectedExpenseIndex = ExpenseList.IndexOf(value);
				_selectedExpense = value;
				OnChange(() => SelectedExpense);
			}
		}

		/// <summary>
		/// Returns the expense doc of the activity or the activity in edit
		/// </summary>
		[NotNull]
		public ExpensesDoc Expenses
		{
			get
			{
				// Outside an edit, reads come from Activity and writes to the matching setter are
				// ignored. This pattern holds for all the edit-backed properties below.
				return !IsEditing() ? Activity.Expenses : _editActivity.Expenses;
			}
			set
			{
				if (IsEditing())
				{
					_editActivity.Expenses = value;
				}
			}
		}

		/// <summary>
		/// The index of the selected expense in the expense list
		/// </summary>
		public int SelectedExpenseIndex
		{
			get
			{
				return _selectedExpenseIndex;
			}
			set
			{
				_selectedExpenseIndex = value;
			}
		}

		/// <summary>
		/// Gets/Sets the activity textbox text
		/// </summary>
		[NotNull]
		public string ActivityTextboxText
		{
			get
			{
				return !IsEditing() ? Activity.Activity : _editActivity.Activity;
			}

			set
			{
				// Changing the activity text also re-raises IsOkEnabled, since OK depends on it.
				if (IsEditing())
				{
					_editActivity.Activity = value;
					OnChange(() => ActivityTextboxText);
					OnChange(() => IsOkEnabled);
				}
			}
		}

		/// <summary>
		/// Gets/Sets the process textbox text
		/// </summary>
		[NotNull]
		public string ProcessTextboxText
		{
			get
			{
				return !IsEditing() ? Activity.Process : _editActivity.Process;
			}

			set
			{
				if (IsEditing())
				{
					_editActivity.Process = value;
					OnChange(() => ProcessTextboxText);
					OnChange(() => IsOkEnabled);
				}
			}
		}

		/// <summary>
		/// Gets/Sets the selected project
		/// </summary>
		[NotNull]
		public string SelectedProject
		{
			get
			{
				return !IsEditing() ? Activity.EstCode : _editActivity.EstCode;
			}

			set
			{
				if (IsEditing())
				{
					_editActivity.EstCode = value;
					OnChange(() => SelectedProject);
					OnChange(() => IsOkEnabled);
				}
			}
		}

		/// <summary>
		/// Gets/Sets the profilecode of the selected project
		/// </summary>
		public string ProfileCode
		{
			get
			{
				return !IsEditing() ? Activity.ProfileCode : _editActivity.ProfileCode;
			}
			set
			{
				if (IsEditing())
				{
					_editActivity.ProfileCode = value;
				}
			}
		}

		/// <summary>
		/// Returns the LongDescription if activity is not being edited. Otherwise, returns the editActivity's LongDescription
		/// </summary>
		[NotNull]
		public string Body
		{
			get
			{
				return !IsEditing() ?
					_xm8State.Translator.ProcessActivityDescToDisplay(Activity.LongDescription) :
					_xm8State.Translator.ProcessActivityDescToDisplay(_editActivity.LongDescription);
			}
			set
			{
				if (IsEditing())
				{
					// The description is converted from display form when stored and back to
					// display form when read.
					_editActivity.LongDescription = _xm8State.Translator.ProcessActivityDescFromDisplay(value);
					OnChange(() => Body);
				}
			}
		}

		/// <summary>
		/// Gets/Sets the subject/description of the activity.
		/// </summary>
		[NotNull]
		public string Subject
		{
			get
			{
				return !IsEditing() ? GetActLabel(Activity, _xm8State.Translator) : GetActLabel(_editActivity, _xm8State.Translator);
			}
			set
			{
				if (IsEditing())
				{
					_editActivity.Description = value;
					OnChange(() => Subject);
				}
			}
		}

		/// <summary>
		/// Gets/Sets the TimeZone of when the activity is being shown. This is initialized to the
		/// local time.
		/// </summary>
		[CanBeNull]
		public TimeZoneInfo TimeZone
		{
			get;
			set;
		}

		/// <summary>
		/// The list of resources of the appointment.
		/// </summary>
		[CanBeNull]
		public IList Resources
		{
			get;
			private set;
		}

		public event System.EventHandler RecurrenceRuleChanged
		{
			add { _recurrenceRuleChanged += value; }
			remove { _recurrenceRuleChanged -= value; }
		}

		/// <summary>
		/// Gets/Sets the recurrence rule
		/// </summary>
		[CanBeNull]
		public IRecurrenceRule RecurrenceRule
		{
			get
			{
				return _recurrenceRule;
			}
			set
			{
				_recurrenceRule = value;
				OnRecurrenceRuleChanged();
			}
		}

		/// <summary>
		/// Gets/Sets the start time of an activity. This is either Due or Completed
		/// </summary>
		[NotNull]
		public DateTime Start
		{
			get
			{
				return !IsEditing() ? GetActDate(Activity) : GetActDate(_editActivity);
			}
			set
			{
				// When using drag/drop our use case is that you want to alter the due date of an activity.
				if (IsEditing() && _editActivity.Due.DateTime == DateTime.MinValue &&
					_editActivity.Completed.DateTime == DateTime.MinValue)
				{
					_editActivity.Due = new XWDateTime(value);
					OnChange(() => Start);
				}
			}
		}

		/// <summary>
		/// Running scheduler has getters while the calendar has setters. The setter was left empty while
		/// the getter is +30 minutes of Start
		/// </summary>
		[NotNull]
		public DateTime End
		{
			// The calendar needs a span, so End is always 30 minutes after Start. For example, a
			// Start of 9:00 gives an End of 9:30. Setting End has no effect.
			get
			{
				return Start.AddMinutes(30);
			}
			set
			{
			}
		}

		/// <summary>
		/// Returns null if no duedate is set
		/// </summary>
		public DateTime? Due
		{
			get
			{
				// DateTime.MinValue stands for "no date". Any later value is returned as set.
				DateTime due = IsEditing() ? _editActivity.Due.DateTime : Activity.Due.DateTime;
				return due > DateTime.MinValue ? (DateTime?)due : null;
			}
			set
			{
				if (IsEditing())
				{
					// Clearing the date stores DateTime.MinValue, which the getter reports as
					// null. Start and IsOkEnabled both depend on this value, so both are
					// re-raised.
					_editActivity.Due = new XWDateTime(value == null ? DateTime.MinValue : (DateTime)value);
					OnChange(() => Start);
					OnChange(() => IsOkEnabled);
				}
			}
		}

		/// <summary>
		/// Returns null if no completeddate is set
		/// </summary>
		public DateTime? Completed
		{
			get
			{
				DateTime completed = IsEditing() ? _editActivity.Completed.DateTime : Activity.Completed.DateTime;
				return completed > DateTime.MinValue ? (DateTime?)completed : null;
			}
			set
			{
				if (IsEditing())
				{
					_editActivity.Completed = new XWDateTime(value == null ? DateTime.MinValue : (DateTime)value);
					OnChange(() => Start);
					OnChange(() => IsOkEnabled);
				}
			}
		}

		/// <summary>
		/// Indicates if the activity lasts all day. Initialized to false.
		/// </summary>
		public bool IsAllDayEvent
		{
			get;
			set;
		}

		/// <summary>
		/// Returns "Process: " if not galtavex or "Action: " if galtavex
		/// </summary>
		[NotNull]
		public string ProcessLabel
		{
			get
			{
				// The Galtavex flag switches between the process and action labels. A colon is
				// appended to each.
				return (IsGaltavex ? Ixrerio.Data.Res.RS.XC_UI_ACT_ACTION : Ixrerio.Data.Res.RS.XC_UI_ACT_PROCESS) + ":";
			}
		}

		/// <summary>
		/// Returns "Activity: " if not galtavex or "Person: " if galtavex
		/// </summary>
		[NotNull]
		public string ActivityLabel
		{
			get
			{
				return (IsGaltavex ? Ixrerio.Data.Res.RS.XC_UI_ACT_OBJ_PERSON : Ixrerio.Data.Res.RS.XC_UI_ACT_ACT) + ":";
			}
		}

		/// <summary>
		/// Returns "Import from activity" if not galtavex or "Import from ToDo List" if galtavex
		/// </summary>
		[NotNull]
		public string ImportTextContent
		{
			get
			{
				return (!IsGaltavex) ?
					Ixrerio.Data.Res.RS.XC_UI_ACT_IMPORT : Ixrerio.Data.Res.RS.XC_UI_ACT_LIST;
			}
		}

		/// <summary>
		/// This is available to open up the project's smartlist.
		/// </summary>
		[NotNull]
		public RelayCommandBase ProjectSmartEditorCommand
		{
			get;
			set;
		}

		/// <summary>
		/// This is available to open up the process selection smartlist.
		/// </summary>
		[NotNull]
		public RelayCommandBase ProcessSmartEditorCommand
		{
			get;
			set;
		}

		/// <summary>
		/// This is available to open up the activity selection smartlist which retrieves from the process activity
		/// imported table.
		/// </summary>
		[NotNull]
		public RelayCommandBase ActivitySmartEditorCommand
		{
			get;
			set;
		}

		/// <summary>
		/// This is availalbe to open up the activity import smartlist.
		/// </summary>
		[NotNull]
		public RelayCommandBase ImportCommand
		{
			get;
			set;
		}

		/// <summary>
		/// This is available to open up the empty AddEditExpense dialog
		/// </summary>
		[NotNull]
		public RelayCommandBase AddExpenseCommand
		{
			get;
			set;
		}

		/// <summary>
		/// This is available to open up the populated AddEditExpense dialog
		/// </summary>
		[NotNull]
		public RelayCommandBase EditExpenseCommand
		{
			get;
			set;
		}

		/// <summary>
		/// This is available to delete the selected expense
		/// </summary>
		[NotNull]
		public RelayCommandBase DeleteExpenseCommand
		{
			get;
			set;
		}

		/// <summary>
		/// Sends a warning which is handled in PanProjActivityView.xaml.cs
		/// </summary>
		[CanBeNull]
		public Action<string> SendWarning
		{
			get;
			set;
		}

		/// <summary>
		/// Shows the ProcessAndActivitySmartListView which is handled in PanProjActivityView.xaml.cs
		/// </summary>
		[CanBeNull]
		public Action<ProcessAndActivitySmartListPresenter> ShowProcessAndActivitySl
		{
			get;
			set;
		}

		/// <summary>
		/// Shows the AddEditExpenseDialog which is handled in PanProjActivityView.xaml.cs
		/// </summary>
		[CanBeNull]
		public Action<AddEditExpensePresenter> ShowAddEditExpense
		{
			get;
			set;
		}

		/// <summary>
		/// Sends a yesno question which is handled in PanProjActivityView.xaml.cs
		/// </summary>
		[CanBeNull]
		public Action<string, Action<bool>> AskYesNoQuestion
		{
			get;
			set;
		}

		/// <summary>
		/// Shows the activity import smartlist which is handle ind PanProjActivityView.xaml.cs
		/// </summary>
		[CanBeNull]
		public Action<ActivityImportSLPresenter> ShowActivityImportSL
		{
			get;
			set;
		}

		/// <summary>
		/// Shows the projects smartlist which is handled in PanProjActivityView.xaml.cs
		/// </summary>
		[CanBeNull]
		public Action<ProjectSmartListDialogPresenter> ShowProjectsSmartList
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes the commands
		/// </summary>
		private void InitializeCommands()
		{
			ImportCommand = new RelayCommand(OnImportClicked);
			AddExpenseCommand = new RelayCommand(OnAddExpenseClicked);
			EditExpenseCommand = new RelayCommand(OnEditExpenseClicked) { IsEnabled = false };
			DeleteExpenseCommand = new RelayCommand(OnDeleteExpenseClicked) { IsEnabled = false };
			ProjectSmartEditorCommand = new RelayCommand(OnProjectSmartEditorClicked);
			ProcessSmartEditorCommand = new RelayCommand(OnProcessSmartEditorClicked);
			ActivitySmartEditorCommand = new RelayCommand(OnActivitySmartEditorClicked);
		}

		/// <summary>
		/// This is the handle for when the smart editor button is pressed for projects. This
		/// handles showing the smartlist and attaching the window closed event.
		/// </summary>
		private void OnProjectSmartEditorClicked()
		{
			// The project list works on a copy of the state object rather than the shared one.
			var xm8State = (IXm8State)_xm8State.ConstructICopy();
			ProjectSmartListDialogModel model = new ProjectSmartListDialogModel(xm8State);
			ProjectSmartListDialogPresenter presenter = new ProjectSmartListDialogPresenter(model);
			CurrentProjectSmartListDialogPresenter = presenter;
			CurrentProjectSmartListDialogPresenter.WindowClosedEvent += ProjectSmartListClosed;
			ShowProjectsSmartList.RunAction(presenter);
		}

		/// <summary>
		/// This is the handle for when the process smart editor button is pressed. This
		/// handles showing the smartlist and attaching the window closed event.
		/// </summary>
		private void OnProcessSmartEditorClicked()
		{
			DoShowProcessAndActivitySmartList(null);
		}

		/// <summary>
		/// This is the handle for when the activity smart editor button is pressed. This
		/// handles showing the smartlist and attaching the window closed event.
		/// </summary>
		private void OnActivitySmartEditorClicked()
		{
			DoShowProcessAndActivitySmartList(ProcessTextboxText);
		}

		/// <summary>
		/// Instantiates thew ProcessAndActivitySmartListModel and
		/// ProcessAndActivitySmartListPresenter. Additionally, the WindowClosedEvent is added.
		/// </summary>
		private void DoShowProcessAndActivitySmartList([CanBeNull] string process)
		{
			// A null process sets the flag that the close handler reads. A non-null process with
			// empty process text shows a warning and opens nothing.
			if (process == null)
			{
				_isProcessSmartList = true;
			}
			else
			{
				_isProcessSmartList = false;
				if (string.IsNullOrEmpty(ProcessTextboxText))
				{
					SendWarning.RunAction(IsGaltavex ? Ixrerio.Data.Res.RS.XC_UI_ACT_CHOOSE_ACTION_FIRST : Ixrerio.Data.Res.RS.XC_UI_ACT_CHOOSE_PROCESS_FIRST);
					return;
				}
			}

			ProcessAndActivitySmartListModel model = new ProcessAndActivitySmartListModel(_xm8State, process, IsGaltavex);
			ProcessAndActivitySmartListPresenter presenter = new ProcessAndActivitySmartListPresenter(model);
			CurrentProcessAndActivitySmartListPresenter = presenter;
			CurrentProcessAndActivitySmartListPresenter.WindowClosedEvent += OnProcessAndActivitySmartListClosed;
			ShowProcessAndActivitySl.RunAction(presenter);
		}

		/// <summary>
		/// The process and activity smartlist has dual purpose. This check is to see which process the smartlist is being used
		/// for. Process smartlist allows you to edit the process textbox while the activity smartlist allows you to edit the activity textbox
		/// and subject.
		/// </summary>
		private void OnProcessAndActivitySmartListClosed([NotNull] Ixrerio.MP.Global.Model.Low.ProcessAndActivitySmartListModel returnedModel)
		{
			// Each close handler detaches itself first, so a reopened dialog never fires an
			// earlier handler.
			CurrentProcessAndActivitySmartListPresenter.WindowClosedEvent -= OnProcessAndActivitySmartListClosed;
			if (returnedModel.DialogResult)
			{
				// Only the first selected row is used.
				var activitySelected = (ProcessAndActivitySlRow)returnedModel.GetSelectedRows.Invoke()[0];
				if (_isProcessSmartList)
					ProcessTextboxText = activitySelected.Value;
				else
					ActivityTextboxText = activitySelected.Desc;
				// The subject is set from the row description in either mode.
				Subject = activitySelected.Desc;
			}
		}

		/// <summary>
		/// If the project smart list has an item selected, we set the SelectedProject variable
		/// to that project and set the profile code.
		/// </summary>
		private void ProjectSmartListClosed([NotNull] ProjectSmartListDialogModel model)
		{
			CurrentProjectSmartListDialogPresenter.WindowClosedEvent -= (ProjectSmartListClosed);
			// The selection is used only on OK with at least one row. The profile code is written
			// straight to the edit copy, so an edit must be in progress.
			if (model.DialogResult == Result.OK && model.SelectedRows.Count > 0)
			{
				var row = (ProjectSLRow)model.SelectedRows[0];
				SelectedProject = row.Name;
				_editActivity.ProfileCode = row.ProfileCode;
				OnChange(() => HasProject);
			}
		}

		/// <summary>
		/// This is the handler for when you click the import button. It instantiates an import smartlist model and
		/// presenter along with the OnImportClosed handler.
		/// </summary>
		private void OnImportClicked()
		{
			ActivityImportSLModel model = new ActivityImportSLModel(_xm8State, IsGaltavex, SmartListModel.SLFlags.SL_NONE, true);
			ActivityImportSLPresenter presenter = new ActivityImportSLPresenter(model);
			CurrentActivityImportSLPresenter = presenter;
			CurrentActivityImportSLPresenter.WindowClosedEvent += OnImportClosed;
			ShowActivityImportSL.RunAction(presenter);
		}

		/// <summary>
		/// Sets the activity textbox, process textbox, subject, and body to the imported values.
		/// </summary>
		private void OnImportClosed([NotNull] ActivityImportSLModel returnedModel)
		{
			CurrentActivityImportSLPresenter.WindowClosedEvent -= OnImportClosed;
			// The import fills the activity, process, subject and body from the first selected
			// record only.
			if (returnedModel.DialogResult && returnedModel.SelectedRecords.Count > 0)
			{
				ProcessActivityRecord record = returnedModel.SelectedRecords[0];

				ActivityTextboxText = record.Activity;
				ProcessTextboxText = record.Process;
				Subject = record.Description;
				Body = record.Text;
			}
		}

		/// <summary>
		/// This is the handler for when you click the add expense button. It instantiates an AddEditExpenseModel and
		/// presenter along with the OnAddExpenseClosed handler.
		/// </summary>
		private void OnAddExpenseClicked()
		{
			AddEditExpenseModel model = new AddEditExpenseModel(Ixrerio.Data.Res.RS.XC_UI_ACT_ADD_EXP_ITEM, _xm8State, IsGaltavex);
			AddEditExpensePresenter presenter = new AddEditExpensePresenter(model);
			CurrentAddEditExpensePresenter = presenter;
			CurrentAddEditExpensePresenter.WindowClosedEvent += OnAddExpenseClosed;
			ShowAddEditExpense.RunAction(presenter);
		}

		/// <summary>
		/// This is the handler for when you click the edit expense button. It instantiates an AddEditExpenseModel and
		/// presenter along with the OnEditExpenseClosed handler.
		/// </summary>
		private void OnEditExpenseClicked()
		{
			AddEditExpenseModel model = new AddEditExpenseModel(Ixrerio.Data.Res.RS.XC_UI_ACT_EDIT_EXP_ITEM, _xm8State, IsGaltavex,
				Expenses[SelectedExpenseIndex]);
			AddEditExpensePresenter presenter = new AddEditExpensePresenter(model);
			CurrentAddEditExpensePresenter = presenter;
			CurrentAddEditExpensePresenter.WindowClosedEvent += OnEditExpenseClosed;
			ShowAddEditExpense.RunAction(presenter);
		}

		/// <summary>
		/// Asks for confirmation and removes the selected expense
		/// </summary>
		private void OnDeleteExpenseClicked()
		{
			if (SelectedExpense == null)
			{
				return;
			}

			// This is called directly, so the view must have assigned AskYesNoQuestion before
			// delete is used.
			AskYesNoQuestion(Ixrerio.Data.Res.RS.DELETE_SELECTED_ITEMS, answer =>
			{
				if (!answer)
				{
					return;
				}
				// Both collections are kept in step. The doc is removed by index and the display
				// row by reference.
				Expenses.Remove(Expenses[SelectedExpenseIndex]);
				ExpenseList.Remove(SelectedExpense);
			});
		}

		/// <summary>
		/// Adds an expense doc to the Expense doc in the model and the expense item to the Expense List.
		/// </summary>
		private void OnAddExpenseClosed([NotNull] AddEditExpenseModel model)
		{
			CurrentAddEditExpensePresenter.WindowClosedEvent -= OnAddExpenseClosed;
			// Nothing is added unless the dialog reports SaveChanges.
			if (model == null || !model.SaveChanges)
			{
				return;
			}

			Expenses.Add(model.Report);
			AddExpenseToObservableCollection(model.Report);
		}

		/// <summary>
		/// Adds the expense doc to the observable collection
		/// </summary>
		private void AddExpenseToObservableCollection([NotNull] ExpenseDoc expense)
		{
			// Hours are shown with one decimal, so 2 becomes "2.0". Amount uses the current
			// culture's currency format.
			ExpenseItem item = new ExpenseItem()
			{
				Hours = expense.Hours.ToString("F1"),
				Amount = expense.Amount.ToString("C"),
				Code = _xm8State.Translator.ExpenseCodeToDisplay(expense.Code),
				PaidByEmployee = expense.PaidByEmployee ? Ixrerio.Data.Res.RS.XC_UI_YES : Ixrerio.Data.Res.RS.XC_UI_NO
			};
			ExpenseList.Add(item);
			// Each added row becomes the selection, which enables edit and delete.
			SelectedExpense = item;
		}

		/// <summary>
		/// Updates the Expense doc by copying the new expense doc over
		/// </summary>
		private void OnEditExpenseClosed([NotNull] AddEditExpenseModel model)
		{
			CurrentAddEditExpensePresenter.WindowClosedEvent -= OnEditExpenseClosed;
			if (model == null || !model.SaveChanges)
			{
				return;
			}
			// The doc at the selected index is overwritten in place, and the same formatting as a
			// new row is reapplied to the selected display row.
			Expenses[SelectedExpenseIndex].CopyFrom(model.Report);
			SelectedExpense.Hours = model.Report.Hours.ToString("F1");
			SelectedExpense.Amount = model.Report.Amount.ToString("C");
			SelectedExpense.Code = _xm8State.Translator.ExpenseCodeToDisplay(model.Report.Code);
			SelectedExpense.PaidByEmployee = model.Report.PaidByEmployee ? Ixrerio.Data.Res.RS.XC_UI_YES : Ixrerio.Data.Res.RS.XC_UI_NO;
		}

		/// <summary>
		/// Finishes moving the data from the editActivity to the activity. The reminder is updated here too.
		/// </summary>
		private void FinishEditActivity()
		{
			// Reminders are keyed by LastUpdated. The old reminder is removed under the stored
			// activity's key. A new one is added under the edit copy's key, which BeginEdit
			// stamped fresh.
			_xm8State.Xm8Tables.Reminder.DeleteAsync(Activity.LastUpdated, deleteSuccess =>
			{
				if (IsRemindMeChecked)
				{
					AddToReminderTable(_editActivity, reminderSuccess => { });
				}
			});

			// Activity is replaced by a new doc, so bindings holding the previous instance keep
			// the old values.
			Activity = new ActivityDoc(_editActivity)
			{
				Expenses = _editActivity.Expenses,
				EstCode = _editActivity.EstCode,
				Insured = _editActivity.Insured,
				ProfileCode = _editActivity.ProfileCode
			};
		}

		/// <summary>
		/// Nulls the edit activity doc
		/// </summary>
		private void ResetEditState()
		{
			_editActivity = null;
		}

		/// <summary>
		/// Adds a record to the reminders table
		/// </summary>
		[NotNull]
		private void AddToReminderTable([NotNull] ActivityDoc activity, [NotNull] Action<bool> onComplete)
		{
			var record = new ReminderRecord
			{
				Key = activity.LastUpdated,
				Description = activity.Description,
				Start = activity.Due
			};
			_xm8State.Xm8Tables.Reminder.AddAsync(record, onComplete);
		}

		/// <summary>
		/// Returns the date of the activity. Returns the completed date if due is not set
		/// </summary>
		[NotNull]
		private static DateTime GetActDate([NotNull] ActivityDoc activity)
		{
			// Due wins whenever it is set. With neither date set, this returns DateTime.MinValue.
			return activity.Due.DateTime > DateTime.MinValue ? activity.Due.DateTime : activity.Completed.DateTime;
		}

		/// <summary>
		/// Formats the label. 
		/// </summary>
		[NotNull]
		private string GetActLabel([NotNull] ActivityDoc activity, [NotNull] Translator translator)
		{
			var subject = activity.Description;
			var label = translator.ProcessActivityDescToDisplay(subject);

			// When the description translates to an empty label, a process-based label is built
			// instead. This happens only outside an edit.
			if (label.Length == 0 && !IsEditing())
			{
				var processCode = activity.Process;
				// The fallback label is the process display text followed by the activity display
				// text, separated by a space.
				label = String.Format("{0} {1}", translator.ProcessCodeToDisplay(processCode), translator.ProcessActivityToDisplay(processCode, subject));
			}

			return label;
		}

		/// <summary>
		/// Checks if an activity is being edited. Based on if edit variable is null.
		/// </summary>
		private bool IsEditing()
		{
			return _editActivity != null;
		}

		///<summary>
		/// Sets the IXRERIO state
		///</summary>
		internal void SetXm8State([NotNull] IXm8State state)
		{
			_xm8State = state;
		}

		///<summary>
		/// Refresh
		///</summary>
		public void Refresh()
		{
			// A null property name tells WPF bindings that every property changed.
			OnChange(null);
		}

		///<summary>
		/// Property changed
		///</summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { delegPropChanged += value; }
			remove { delegPropChanged -= value; }
		}

		///<summary>
		/// The OnChnage function
		///</summary>
		public void OnChange([CanBeNull] string property)
		{
			PropertyChangedEventHandler handler = delegPropChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(property));
			}
		}

		///<summary>
		/// OnChange generic with an expression
		///</summary>
		public void OnChange<T>([CanBeNull] Expression<Func<T>> propertyExpression)
		{
			INotifyPropertyChangedExtensions.OnChange<T>(this, propertyExpression);
		}
        #region IEditableObject
        /// <summary>
        /// Copies the instance of an activity into the _editActivity variable.
        /// </summary>
        public void BeginEdit()
		{
			// A fresh LastUpdated is stamped on the edit copy, and it later becomes the reminder
			// key. Expenses, EstCode, Insured and ProfileCode are assigned explicitly alongside
			// the copy constructor.
			_editActivity = new ActivityDoc(Activity)
			{
				Expenses = Activity.Expenses,
				EstCode = Activity.EstCode,
				Insured = Activity.Insured,
				ProfileCode = Activity.ProfileCode,
				LastUpdated = new XWDateTime(true)
			};
		}

		/// <summary>
		/// When editing, this will assign the editActivity doc to the activity. If adding, this instantiates
		/// a new activity doc with the editActivity doc.
		/// </summary>
		public void EndEdit()
		{
			if (IsAdd)
			{
				// Activity is replaced, and the reminder added, only inside the add callback.
				Ixrerio.Busi.Calendar.AddActivityAsync(_editActivity, _xm8State, success =>
				{
					Activity = new ActivityDoc(_editActivity)
					{
						Expenses = _editActivity.Expenses,
						EstCode = _editActivity.EstCode,
						Insured = _editActivity.Insured,
						ProfileCode = _editActivity.ProfileCode
					};

					if (IsRemindMeChecked)
					{
						AddToReminderTable(Activity, reminderSuccess => { });
					}
				});

				// Continuous add asks the view for another add dialog preset to the same project
				// and profile.
				if (IsContinuousAddChecked)
				{
                    ShowAddAppointmentView.RunAction(_editActivity.EstCode, _editActivity.ProfileCode);
				}
				// After the first EndEdit, later edits of this appointment take the update path.
				IsAdd = false;
			}
			else
			{
				// Updating an existing activity first checks the reminder table, then takes one of
				// two paths. If the project code is unchanged, the activity is put in place. If it
				// changed, the stored activity is deleted and re-added under the new project.
				// FinishEditActivity runs on both paths.
				_xm8State.Xm8Tables.Reminder.ExistsAsync(Activity.LastUpdated, reminderExists =>
				{
					// Only the unchanged-project path uses PutActivityAsync, keyed by the stored
					// activity's LastUpdated value.
					if (_editActivity.EstCode == Activity.EstCode)
					{
						var activityUpdated = Activity.LastUpdated.DateTime;
                        Ixrerio.Busi.Calendar.PutActivityAsync(_editActivity, activityUpdated, _xm8State,
							success =>
							{
								// Insured is carried over from the stored activity before
								// FinishEditActivity builds the new Activity from _editActivity.
								_editActivity.Insured = Activity.Insured;
								FinishEditActivity();
							});
							return;
					}
                    // FinishEditActivity below runs whether or not the delete succeeded. The
                    // re-add is attempted only on success.
                    Ixrerio.Busi.Calendar.DeleteActivityAsync(Activity, _xm8State, success =>
					{
						if (!success)
						{
							SendWarning.RunAction("Unable to update activity.");
						}
						else
						{
                            Ixrerio.Busi.Calendar.AddActivityAsync(_editActivity, _xm8State,
								addSuccess => { });
						}
						FinishEditActivity();
					});
				});
			}
			// This runs right after the asynchronous calls are started, not after their callbacks.
			ResetEditState();
		}

		/// <summary>
		/// Sets the edit variable to null
		/// </summary>
		public void CancelEdit()
		{
			ResetEditState();
		}
        #endregion

        #region IEquatable<IAppointment>
        /// <summary>
		/// Checks if both activites have the same UID
		/// </summary>
		public bool Equals([NotNull] IAppointment other)
		{
			// Equality rests on the wrapped ActivityDoc, and only against another
			// ActivityCalendarAppointment.
			return other != null && other is ActivityCalendarAppointment &&
				(other as ActivityCalendarAppointment).Activity.Equals(Activity);
		}
		#endregion

		#region Copyable<IAppointment>
		[NotNull]
		public IAppointment Copy()
		{
			// Copy returns a new empty appointment with no state, and CopyFrom does nothing.
			return new ActivityCalendarAppointment();
		}

		public void CopyFrom([NotNull] IAppointment other)
		{
		}
        #endregion

        private void OnRecurrenceRuleChanged()
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot leave a null handler.
			EventHandler handler = _recurrenceRuleChanged;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		#region Private Fields
		private IXm8State _xm8State;
		private ActivityDoc _editActivity;
		private bool _isProcessSmartList;
		private bool _isAdd;
		private bool _isProjectOpen;
		private ObservableCollection<ExpenseItem> _expenseList;
		private ExpenseItem _selectedExpense;
		private int _selectedExpenseIndex;
		private System.EventHandler _recurrenceRuleChanged;
		private IRecurrenceRule _recurrenceRule;
		/// <summary>
		/// The view assigns this callback. It receives the estimate code and the profile code, in
		/// that order.
		/// </summary>
		public Action<string, string> ShowAddAppointmentView;
		#endregion

		#region Event Hanlders
		PropertyChangedEventHandler delegPropChanged;
		#endregion
    }
}
