/*
 * Hosts the dialog for editing one schedule task and turns the presenter's show requests into UI.
 * OnInitialize binds the presenter and subscribes to all its show events before calling
 * Initialized, so any request raised from then on is handled. Selecting a tab asks the presenter
 * to show that tab's parts, and these come back through handlers that hand each sub-presenter to
 * its embedded view. Date-time editing and conflict prompts open as child dialogs owned by this
 * window. Closing with unsaved edits asks for confirmation first.
 */
using System.ComponentModel;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    ///   Interaction logic for ScheduleTaskEditorView.xaml
    /// </summary>
    public partial class ScheduleTaskEditorView
    {
        public ScheduleTaskEditorView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize([NotNull] ScheduleTaskEditorPresenter presenter)
        {
            base.OnInitialize(presenter);

            DataContext = presenter;
            _presenter = presenter;
            // Hooking Closing here means the unsaved-changes check runs however the window is
            // closed.
            _presenter.ShowConflictAllowView += ShowConflictAllowView;
            Closing += DialogViewClosing;
            _presenter.ShowSetDelayView += InitializeSetDelayContent;
            _presenter.ShowWorkHours += InitializeWorkHourContent;
            _presenter.ShowPercentComplete += InitializePercentCompleteContent;
            _presenter.ShowResourceList += InitializeResourcesContent;
            _presenter.ShowDateTimeEditor += OnShowDateTimeEditor;
            // Makes the delay, work hours, percent complete and resource list presenters the tabs show and OK saves.
            _presenter.Initialized();
        }

        private void EditTabControlSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Index 0 is the tab with the delay, work hours and percent complete editors, and
            // index 1 is the resource list. Any other index does nothing.
            switch (EditTabControl.SelectedIndex)
            {
                case 0:
                    _presenter.OnShowSetDelay();
                    _presenter.OnShowWorkHours();
                    _presenter.OnShowPercentComplete();
                    break;
                case 1:
                    _presenter.OnShowResourceList();
                    break;
            }
        }

        /// <summary>
        /// Each of these handlers passes the sub-presenter straight to the matching embedded view
        /// in the tab content.
        /// </summary>
        private void InitializeSetDelayContent([NotNull] SetDelayPresenter presenter)
        {
            SetDelayViewContent.Initialize(presenter);
        }

        private void InitializeWorkHourContent([NotNull] WorkHoursPresenter presenter)
        {
            WorkHoursViewContent.Initialize(presenter);
        }

        private void InitializePercentCompleteContent([NotNull] PercentCompletePresenter presenter)
        {
            PercentCompleteViewContent.Initialize(presenter);
        }

        private void InitializeResourcesContent([NotNull] ResourceListPresenter presenter)
        {
            ResourceListViewContent.Initialize(presenter);
        }

        private void DialogViewClosing([NotNull] object sender, [NotNull] CancelEventArgs e)
        {
            // When a prompt is needed, the answer callback cancels the close for any answer but
            // Yes, so No keeps the window open with its edits.
            if (NeedToSaveChanges())
            {
                MessageBoxNew.YesNoQuestion(this, RS.IXRERIO_CANCEL_CONFIRM,
                                            delegate(Result result, MessageBoxModel model)
                                                {
                                                    e.Cancel =
                                                        (result != Result.Yes);
                                                });
            }
        }

        private bool NeedToSaveChanges()
        {
            // Read-only or unchanged dialogs never prompt. Otherwise a DialogResult of true closes
            // silently, while false or no result yet leads to the prompt.
            if (!_presenter.IsReadOnly && _presenter.Changed)
            {
                return _presenter.DialogResult != null ? _presenter.DialogResult.Value == false : true;
            }
            return false;
        }

        private void OnShowDateTimeEditor([NotNull] DateTimeEditorPresenter presenter)
        {
            // The date-time view receives its presenter through ShowDialog, while the conflict
            // view below is initialized first and then shown. Both get this window as owner before
            // showing.
            DateTimeEditorView view = new DateTimeEditorView();
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }

        private void ShowConflictAllowView([NotNull] ConflictAllowPresenter presenter)
        {
            ConflictAllowView view = new ConflictAllowView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }
    }
}
