/*
 * Loads activities for a calendar view and exposes them as appointment objects, together with the
 * current selection and the dialog callbacks the appointments need. The constructor builds an
 * empty Appointments collection and sets WaitingForData. InitializeActivities then starts the
 * asynchronous load, whose callback fills Appointments and clears WaitingForData. The view layer
 * sets the Action properties, and they are handed on to appointments either when loaded or, for
 * appointments still lacking state, in SetupNewAppiontment. DeleteAppointment acts on
 * SelectedAppointment and reports its outcome through a callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Telerik.Windows.Controls.ScheduleView;
using Ixrerio.Busi;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Proj.Presenter.UI;
using Core.Sys;
using Core.Sys.MVVM;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ActivityCalendarViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Private Fields

        /// <summary>
        /// Shared state handed to the load and delete calls, the editor model and each appointment
        /// built or set up here.
        /// </summary>
        [NotNull]
        private IXm8State _xm8State;

        /// <summary>
        /// Copy of the last non-null list returned by the load, null entries included; Appointments
        /// is built from the same list.
        /// </summary>
        private List<ActivityDoc> _activities;
        /// <summary>
        /// Passed unchanged to the constructor of each loaded appointment.
        /// </summary>
        private bool _isGaltavex;
        private RtfEditorModel _rtfEditorModel;

        #endregion Private Fields

        #region Constructors

        public ActivityCalendarViewModel([NotNull] IXm8State state, bool isGaltavex)
        {
            _xm8State = state;
            _isGaltavex = isGaltavex;
            InitializeProperties();
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Runs from the constructor so that Appointments and the editor presenter exist before any
        /// binding reads them; WaitingForData starts true and stays true until the load callback
        /// clears it.
        /// </summary>
        private void InitializeProperties()
        {
            Appointments = new ObservableCollection<ActivityCalendarAppointment>();
            CurrentDate = DateTime.Today;
            WaitingForData = true;
            _rtfEditorModel = new RtfEditorModel(_xm8State);
            RtfEditorPresenter = new RtfEditorPresenter(_rtfEditorModel);
        }

        /// <summary>
        /// Starts the asynchronous load and builds the appointments inside its callback; each call
        /// adds to whatever Appointments already holds.
        /// </summary>
        private void GetActivities()
        {
            Calendar.GetActivitiesAsync(null, _xm8State, activities =>
                                                             {
                                                                 // A null result adds nothing, but WaitingForData is
                                                                 // still cleared below, so the waiting state ends
                                                                 // even when no activities came back.
                                                                 if (activities != null)
                                                                 {
                                                                     _activities = new List<ActivityDoc>(activities);
                                                                     foreach (var activity in activities)
                                                                     {
                                                                         if (activity != null)
                                                                         {
                                                                             // Each appointment receives the delegate values the
                                                                             // view model holds at this moment, and ShowWarning
                                                                             // becomes its SendWarning; assigning a different
                                                                             // action to the view model later does not reach
                                                                             // appointments already built. ShowAddAppointmentView
                                                                             // is not passed here; SetupNewAppiontment passes it.
                                                                             Appointments.Add(new ActivityCalendarAppointment(
                                                                                     _xm8State,
                                                                                     activity,
                                                                                     _isGaltavex)
                                                                                                  {
                                                                                                      ShowActivityImportSL =
                                                                                                          ShowActivityImportSL,
                                                                                                      ShowAddEditExpense =
                                                                                                          ShowAddEditExpense,
                                                                                                      ShowProcessAndActivitySl =
                                                                                                          ShowProcessAndActivitySl,
                                                                                                      ShowProjectsSmartList =
                                                                                                          ShowProjectsSmartList,
                                                                                                      SendWarning =
                                                                                                          ShowWarning,
                                                                                                      AskYesNoQuestion =
                                                                                                          AskYesNoQuestion
                                                                                                  });
                                                                         }
                                                                     }
                                                                 }
                                                                 WaitingForData = false;
                                                             });
        }

        #endregion Private Methods

        #region Public Properties

        public RtfEditorPresenter RtfEditorPresenter { get; private set; }

        /// <summary>
        /// Raises a change notification on every set, including when the value is unchanged.
        /// </summary>
        public bool WaitingForData
        {
            get { return _waitingForData; }
            set
            {
                _waitingForData = value;
                OnChange(() => WaitingForData);
            }
        }

        #endregion Public Properties

        #region Action Properties

        [CanBeNull]
        public Action<CalendarSearchPresenter> ShowSearchView { get; set; }

        [CanBeNull]
        public Action<string> ShowWarning { get; set; }

        [CanBeNull]
        public Action UpdateSelectedAppointments { get; set; }

        [CanBeNull]
        public Action<ProcessAndActivitySmartListPresenter> ShowProcessAndActivitySl { get; set; }

        [CanBeNull]
        public Action<AddEditExpensePresenter> ShowAddEditExpense { get; set; }

        [CanBeNull]
        public Action<ActivityImportSLPresenter> ShowActivityImportSL { get; set; }

        [CanBeNull]
        public Action<ProjectSmartListDialogPresenter> ShowProjectsSmartList { get; set; }

        #endregion Action Properties

        #region Public Properties

        [NotNull]
        public ObservableCollection<ActivityCalendarAppointment> Appointments { get; private set; }

        [NotNull]
        public DateTime CurrentDate { get; set; }

        [CanBeNull]
        public IList<IOccurrence> SelectedAppointments
        {
            // The action runs before the field is read, so a selection it stores through the
            // setter is what this getter returns.
            get
            {
                SysAction.RunAction(UpdateSelectedAppointments);
                return _selectedAppointments;
            }
            set { _selectedAppointments = value; }
        }

        [CanBeNull]
        public IOccurrence SelectedAppointment
        {
            get { return _selectedAppointment; }
            set
            {
                _selectedAppointment = value;
                OnChange(() => SelectedAppointment);
            }
        }

        /// <summary>
        /// Public field rather than property; it reaches appointments only through
        /// SetupNewAppiontment.
        /// </summary>
        public Action<string, string> ShowAddAppointmentView;

        #endregion Public Properties

        /// <summary>
        /// Public trigger for the load; until it is called, Appointments stays empty and
        /// WaitingForData stays true.
        /// </summary>
        public void InitializeActivities()
        {
            GetActivities();
        }

        #region Private Fields

        private IList<IOccurrence> _selectedAppointments;
        private IOccurrence _selectedAppointment;
        private bool _waitingForData;

        #endregion Private Fields

        /// <summary>
        /// Deletes the activity behind SelectedAppointment and reports success through onComplete,
        /// showing a warning first when deletion fails; the method itself leaves Appointments
        /// unchanged.
        /// </summary>
        public void DeleteAppointment([NotNull] Action<bool> onComplete)
        {
            var appointment = SelectedAppointment as ActivityCalendarAppointment;

            // When the selection is null or not an ActivityCalendarAppointment, nothing happens
            // and onComplete is never called.
            if (appointment != null)
            {
                var activity = appointment.Activity;
                Calendar.DeleteActivityAsync(
                        activity,
                        _xm8State,
                        success =>
                            {
                                if (!success)
                                {
                                    ShowWarning.Invoke("Unable to delete activity.");
                                }
                                SysAction.RunAction(onComplete, success);
                            });
            }
        }

        /// <summary>
        /// Completes appointments whose Xm8State is still null: it gives them the shared state,
        /// marks them as additions and hands them the dialog callbacks.
        /// </summary>
        public void SetupNewAppiontment(string cachedProjectCode, string cachedProfile)
        {
            var appointments = Appointments.Cast<ActivityCalendarAppointment>().Where(a => a.Xm8State == null);
            foreach (var appointment in appointments)
            {
                appointment.SetXm8State(_xm8State);
                appointment.IsAdd = true;
                appointment.ShowActivityImportSL = ShowActivityImportSL;
                appointment.ShowAddEditExpense = ShowAddEditExpense;
                appointment.ShowProcessAndActivitySl = ShowProcessAndActivitySl;
                appointment.ShowProjectsSmartList = ShowProjectsSmartList;
                appointment.AskYesNoQuestion = AskYesNoQuestion;
                appointment.ShowAddAppointmentView = ShowAddAppointmentView;

                // Both cached values must be non-empty to prefill. For example, a cached project
                // code with an empty profile prefills nothing and leaves continuous add as it was.
                if (!String.IsNullOrEmpty(cachedProjectCode) && !String.IsNullOrEmpty(cachedProfile))
                {
                    appointment.SelectedProject = cachedProjectCode;
                    appointment.ProfileCode = cachedProfile;
                    appointment.IsContinuousAddChecked = true;
                }
            }
        }
    }
}
