using System;
using System.Drawing;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Core.MP.Model;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;

namespace Ixrerio.UI
{
    /// <summary>
    /// Control for viewing, adding, editing activities user can see.
    /// </summary>
    public partial class ActivityCalendarView
    {
        #region Fields

        // The viewmodel
        private ActivityCalendarViewModel _viewModel;
        
        private string _cachedProjectCode;
        private string _cachedProfile;
        #endregion Fields

        #region Constructor
        /// <summary>
        ///  Constructor
        /// </summary>
        public ActivityCalendarView()
        {
            this.InitializeComponent();
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Must run before the control is used: it sets the DataContext and hooks every view
        /// callback before InitializeActivities, so the view model can call back into the view
        /// while loading.
        /// </summary>
        public void Initialize(ActivityCalendarViewModel viewModel)
        {
            DataContext = _viewModel = viewModel;
            _viewModel.UpdateSelectedAppointments = UpdateSelectedAppointment;
            _viewModel.ShowWarning = ShowWarning;
            _viewModel.ShowSearchView = ShowSearchView;
            _viewModel.ShowActivityImportSL = ShowActivityImportSL;
            _viewModel.ShowAddEditExpense = ShowAddEditExpense;
            _viewModel.ShowProcessAndActivitySl = ShowProcessAndActivitySL;
            _viewModel.ShowProjectsSmartList = ShowProjectsSmartList;
            _viewModel.ShowAddAppointmentView = ShowAddAppointmentView;
            // Activities are loaded only after all callbacks are hooked, so any warning or dialog
            // raised during loading has a handler.
            _viewModel.InitializeActivities();
            // Queued rather than run now, so scrolling happens after the schedule view has laid
            // out the loaded activities.
            SetScrollPositionAsync();
        }

        /// <summary>
        /// Creates, initializes and shows the Projects SmartList Presenter.
        /// </summary>
        /// <param name="presenter">ProjectSmartListDialogPresenter to shown.</param>
        private void ShowProjectsSmartList(ProjectSmartListDialogPresenter presenter)
        {
            var smartList = new ProjectSmartListDialogView();
            smartList.Initialize(presenter);
            smartList.SetOwner(this);
            smartList.ShowDialog();
        }

        /// <summary>
        /// Creates, initializes and shows the Activity SmartList to copy activities from other projects
        /// </summary>
        /// <param name="presenter">ProcessAndActivitySmartListPresenter to be shown.</param>
        private void ShowProcessAndActivitySL(ProcessAndActivitySmartListPresenter presenter)
        {
            var processSL = new ProcessAndActivitySmartListView();
            processSL.Initialize(presenter);
            processSL.ShowDialog();
        }

        /// <summary>
        /// Creates, initializes and shows the Add/Edit Expense window.
        /// </summary>
        /// <param name="presenter">AddEditExpensePresenter to be shown.</param>
        private void ShowAddEditExpense(AddEditExpensePresenter presenter)
        {
            var addEditExpense = new AddEditExpenseView();
            addEditExpense.Initialize(presenter);            
            addEditExpense.ShowDialog();
        }

        /// <summary>
        /// Creates, initializes and shows the ActivityImport SmartList
        /// </summary>
        /// <param name="presenter">ActivityImportSLPresenter to be shown.</param>
        private void ShowActivityImportSL(ActivityImportSLPresenter presenter)
        {
            var activityImportSmartList = new ActivityImportSLView();
            activityImportSmartList.Initialize(presenter);            
            activityImportSmartList.ShowDialog();
        }

        /// <summary>
        /// Copies the control's current selection into the view model when it asks, as the
        /// selection lives in the schedule view.
        /// </summary>
        private void UpdateSelectedAppointment()
        {
            _viewModel.SelectedAppointments = _scheduleView.SelectedAppointments;
        }

        /// <summary>
        /// Shows the warning messagebox.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ShowWarning(string message)
        {
            MessageBoxNew.Warning(this, message, null);
        }

        /// <summary>
        /// Shows the search window.
        /// </summary>
        private void ShowSearchView(CalendarSearchPresenter presenter)
        {
            var searchView = new CalendarSearchView();
            searchView.Initialize(presenter);
            searchView.ShowDialog();
        }
         
        /// <summary>
        /// The project and profile are held in fields because the create command takes no
        /// arguments; AppointmentCreating reads them when the dialog builds the new activity.
        /// </summary>
        private void ShowAddAppointmentView(string projectCode, string profileCode)
        {
            _cachedProjectCode = projectCode;
            _cachedProfile = profileCode;

            // Runs the schedule view's own create-with-dialog command, which raises
            // AppointmentCreating.
            RadScheduleViewCommands.CreateAppointmentWithDialog.Execute(null, _scheduleView);
        }

        private void AppointmentCreating(object sender, AppointmentCreatingEventArgs e)
        {
            _viewModel.SetupNewAppiontment(_cachedProjectCode, _cachedProfile);
            // Cleared after use so a later create started from the schedule view itself does not
            // reuse an old project or profile.
            _cachedProjectCode = _cachedProfile = null;
        }
        
        /// <summary>
        /// Deletes the selected appointment.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Telerik.Windows.Controls.AppointmentDeletingEventArgs"/> instance containing the event data.</param>
        private void AppointmentDeleting(object sender, AppointmentDeletingEventArgs e)
        {
            // Show confirmation dialog
            _viewModel.DeleteAppointment(success =>
                {
                    // The delete goes ahead unless the view model reports failure; e.Cancel is set
                    // inside the callback, so it takes effect only if the callback runs before the
                    // event returns.
                    if (!success)
                    {
                        e.Cancel = true;
                    }
                });
        }
        
        /// <summary>
        /// Handles the schedule view's ShowDialog event without changing anything, so the default
        /// dialog behaviour is kept.
        /// </summary>
        void ShowDialog(object sender, ShowDialogEventArgs e)
        {
            return;
        }
                
        /// <summary>
        /// Returns activity label for screen access
        /// </summary>
        public string Activity
        {
            get { return RS.ACTIVITY_CALENDAR_ACTIVITY; }
        }

        /// <summary>
        /// Runs for each RTF editor created from the edit template; the editor's DataContext is the
        /// dialog's view model, not this control's.
        /// </summary>
        private void _rtfLongDesc_OnLoaded(object sender, RoutedEventArgs e)
        {
            var control = sender as RtfEditorControl;
            var viewModel = DataContext as ActivityCalendarViewModel;

            if (control != null && viewModel != null)
            {
                control.Initialize(viewModel.RtfEditorPresenter);

                // Setup the binding to the rtf control work the active appointment
                var occurrence = control.DataContext as AppointmentDialogViewModel;

                if (occurrence != null)
                {
                    var appointment = occurrence.Occurrence.Appointment as ActivityCalendarAppointment;

                    // Binds the editor two-way to the appointment's Body, so edits in the editor
                    // are written straight back to the appointment being edited.
                    var binding = new Binding("Body")
                    {
                        Mode = BindingMode.TwoWay,
                        Source = appointment,
                    };

                    control.SetBinding(RtfEditorControl.RtfTextProperty, binding);
                    
                }
            }
        }

        /// <summary>
        /// Each change of day, week or month range scrolls again to the selected appointment or the
        /// current time.
        /// </summary>
        private void _scheduleView_OnVisibleRangeChanged(object sender, EventArgs e)
        {
            SetScrollPositionAsync();
        }

        private void SetScrollPositionAsync()
        {
            // ApplicationIdle priority waits until rendering and input are done, so the scroll is
            // not undone by pending layout.
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(SetScrollPosition));
        }


        private void SetScrollPosition()
        {
            // First, if a new appontment has been selected, move the scroll bar to that appointment
            if (_scheduleView.SelectedAppointment != null)
            {
                _scheduleView.ScrollIntoView(_scheduleView.SelectedAppointment, true);
                return;
            }

            // With nothing selected, a zero-length span at the current time brings the present
            // moment into view.
            var range = new DateSpan(System.DateTime.Now, System.DateTime.Now);
            _scheduleView.ScrollIntoView(range, true);
        }

        /// <summary>
        /// Image OnLoaded event handler.
        /// </summary>
        private void _projectOpenWarningIcon_OnLoaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Image image = sender as System.Windows.Controls.Image;
            if (image != null)
            {
                // Uses the system warning icon converted to a WPF image source, so no image
                // resource is needed.
                image.Source = Imaging.CreateBitmapSourceFromHIcon(
                    SystemIcons.Warning.Handle,
                    System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
        }

        private void ScheduleViewKeyDown(object sender, KeyEventArgs e)
        {
            // Return opens the add dialog with no preset project or profile.
            if (e.Key == Key.Return)
            {
                // User enter key to pop up Add Activity
                ShowAddAppointmentView(null, null);
                e.Handled = true;
            }
            else
            {
                // All other keyboard events are handled to prevent Telerik from doing
                // unexpected things such as deleting the activity without confirmation.
                e.Handled = true;
            }
        }
    #endregion methods
    }
}
