/*
 * Hosts the online project center: it subscribes to the current ProjectOnlineCenterViewModel's
 * events and answers them with dialogs, warnings and engine setup. On each DataContext change,
 * handlers are moved from the old view model to the new one, and the new one is asked to validate
 * its Xid and instance. A double click on the project selector asks for confirmation before
 * running the view model's retrieve command.
 */
using System.Windows;
using System.Windows.Input;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.Proj.ViewModel.App;
using Ixrerio.UI.DataTransfer;

namespace Ixrerio.App.Helper
{
    public partial class ProjectOnlineCenterView
    {
        /// <summary>
        /// Created on the first SetupEngineViewLogic event and reused afterwards, with its owner
        /// reset and re-initialized on each event.
        /// </summary>
        private XfrEngineUILogic _xfrEngineUILogic;

        public ProjectOnlineCenterView()
        {
            InitializeComponent();

            if (_projectSelView != null)
                _projectSelView.SetSlowFilterSearch(true);

            DataContextChanged += OnDataContextChanged;
        }

        public void CleanupView()
        {
            // Only the DataContext handler is detached here; view-model subscriptions are released
            // when the context changes.
            DataContextChanged -= OnDataContextChanged;
        }

        private void CleanDataContext(ProjectOnlineCenterViewModel dataContext)
        {
            if (dataContext != null)
            {
                dataContext.ShowChooseInstancePres -= OnShowChooseInstancePres;
                dataContext.SetupEngineViewLogic -= OnSetupEngineViewLogic;
                dataContext.Warning -= SendWarning;
                dataContext.YesNoQuestion -= AskYesNoQuestion;
                _projectSelView.CleanUpControl();
                _projectSelView.MouseDoubleClick -= ProjectSelViewOnMouseDoubleClick;
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A value that isn't this view model type is ignored, so changing to null only cleans
            // up the old one.
            var oldContext = e.OldValue as ProjectOnlineCenterViewModel;
            if (oldContext != null)
                CleanDataContext(oldContext);

            var newContext = e.NewValue as ProjectOnlineCenterViewModel;
            if (newContext != null)
            {
                newContext.Warning += SendWarning;
                newContext.ShowChooseInstancePres += OnShowChooseInstancePres;
                newContext.SetupEngineViewLogic += OnSetupEngineViewLogic;
                newContext.YesNoQuestion += AskYesNoQuestion;
                newContext.ValidateXidAndInstance();
            }

            // Removing before adding keeps a single double-click handler however many times the
            // context changes.
            _projectSelView.MouseDoubleClick -= ProjectSelViewOnMouseDoubleClick;
            _projectSelView.MouseDoubleClick += ProjectSelViewOnMouseDoubleClick;
        }

        private void ProjectSelViewOnMouseDoubleClick(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            AskYesNoQuestion(RS.PULL_FROM_THE_CLOUD, OnQuestionAnswered);
        }

        private void OnQuestionAnswered(bool b)
        {
            if (b)
            {
                // DataContext is read when the answer arrives, so whichever view model is current
                // then runs the command.
                var vm = DataContext as ProjectOnlineCenterViewModel;
                if (vm != null)
                    vm.RetrieveCommand.Execute(null);
            }
        }

        private void OnSetupEngineViewLogic(XfrEngineViewModel viewModel)
        {
            if (_xfrEngineUILogic == null)
                _xfrEngineUILogic = new XfrEngineUILogic();
            _xfrEngineUILogic.Owner = this;
            _xfrEngineUILogic.Initialize(viewModel);
        }

        private void OnShowChooseInstancePres(ChooseInstancePresenter presenter)
        {
            var view = new ChooseInstanceView();
            view.Initialize(presenter);
            view.SetOwner(this);
            // ShowDialog blocks until the chooser closes.
            view.ShowDialog();
        }

    }
}
