using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using Core.UI;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    /// Interaction logic for SchedulesView.xaml
    /// </summary>
    public partial class SchedulesView : ControlBase, IViewControl<SchedulesPresenter, SchedulesManagerModel>
    {
        //presenter for schedules
        private SchedulesPresenter _presenter;

        //smart list presenter for the project schedules
        private SmartListPresenter _slPresenter;

        public SchedulesView()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Function to initialize this view.
        /// :param: presenter - the presenter we are initializing from. Can't be null.
        /// </summary>
        public void Initialize([NotNull] SchedulesPresenter presenter)
        {
            DataContext = presenter;
            _presenter = presenter;


            // These dialog events are detached in CleanUpView by assigning null.
            _presenter.ShowMilestoneWarnings += ShowMilestoneWarnings;
            _presenter.ScheduleEditAction += OnShowScheduleEditView;

            //Binds to the SmartListPresenter instance on CreateSchedulesSmartListPresenter
            _slPresenter = presenter.CreateSchedulesSmartListPresenter();

            // Construct the Gantt chart visual.
            var gantt = presenter.GanttChartDetailPresenter;

            // The Gantt chart is driven by the presenter's own detail presenter rather than one
            // created here.
            _ganttChartDetail.Initialize(gantt);

            //Binding to the SmartList UI instance
            SmartListSchedulesView.Initialize(_slPresenter);

            // These two are removed with -= in CleanUpView, so only this view's handlers come off
            // them.
            _presenter.YesNoQuestion += AskYesNoQuestion;
            _presenter.Warning += SendWarning;
            // The presenter raises CleanUpView to make this view detach itself.
            _presenter.CleanUpView += CleanUpView;
        }

        private void CleanUpView()
        {
            if (_presenter != null)
            {
                // Assigning null drops every handler on these three delegates, not only this
                // view's. The same event is cleared while it is being raised, which a multicast
                // delegate tolerates because its invocation list is fixed at the call.
                _presenter.CleanUpView = null;
                _presenter.ShowMilestoneWarnings = null;
                _presenter.ScheduleEditAction = null;
                _presenter.YesNoQuestion -= AskYesNoQuestion;
                _presenter.Warning -= SendWarning;
            }
        }

        /// <summary>
        /// MilestoneWarnings is the command
        /// The ShowMilestoneWarningDialog is the subscribed event
        /// Result: actually launching GridMilestoneWarnings
        /// </summary>
        private void ShowMilestoneWarnings([NotNull] MilestoneWarningsPresenter milestoneWarningsPresenter)
        {
            var view = new MilestoneWarningsView();
            view.SetOwner(this);
            view.ShowDialog(milestoneWarningsPresenter);
        }

        private void OnShowScheduleEditView([NotNull] ScheduleEditPresenter presenter)
        {
            //Schedule edit view will be a modal window
            var scheduleEditView = new ScheduleEditView();

            // The owner is set first so the modal schedule editor stays attached to this view's
            // window.
            scheduleEditView.SetOwner(this);
            scheduleEditView.ShowDialog(presenter);
        }
    }
}
