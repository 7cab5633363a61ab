/*
 * Builds the task info window, which binds to its presenter and puts focus on the cancel button.
 * When the presenter raises OpenPhaseSmartList, the window opens a modal phase smart-list window.
 * Changes in the predecessor list box selection are passed to the presenter.
 */
using System.Collections;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using System.Windows.Controls;

namespace Ixrerio.UI.ProjMan
{
    public class TaskInfoViewWrapper : WindowBase<TaskInfoPresenter, TaskInfoModel>
    {
    }

    public partial class TaskInfoView : TaskInfoViewWrapper
    {
        public TaskInfoView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize([NotNull] TaskInfoPresenter presenter)
        {
            _presenter = presenter;
            DataContext = presenter;
            // The handler is added with +=, so every raise of the event opens one phase window.
            _presenter.OpenPhaseSmartList += ShowPhaseSmartList;
            // Cancel gets focus once initialization is done.
            _btnCancel.Focus();
        }

        private void ShowPhaseSmartList(SchedulePhaseSLManagerPresenter phasePresenter)
        {
            var view = new SchedulePhaseSLView();
            view.SetOwner(this);
            view.ShowDialog(phasePresenter);
        }

        private void ListBoxPredecessorsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
                // A null SelectedItems means nothing is forwarded, and the presenter keeps its
                // last predecessor set.
                if (_lbPredecessors.SelectedItems != null)
                {
                    IList selectedNames = _lbPredecessors.SelectedItems;
                    _presenter.SetSelectedPredecessors(selectedNames);
                }
        }
    }

}
