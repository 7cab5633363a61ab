/*
 * Code-behind for the window that lists schedule phases. Initialization subscribes to the
 * presenter's two events, makes the presenter the DataContext and then runs its ready command. The
 * smart list control is set up only when a SmartListPresenter arrives through
 * ShowSmartListPresenter. Add and edit requests open a modal phase dialog owned by this window.
 */
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.ProjMan {
public partial class SchedulePhaseSLView {
#region Private Properties
    private SmartListPresenter _phaseSLPresenter;
#endregion

#region Constructors
    public SchedulePhaseSLView() {
        InitializeComponent();
    }
#endregion

#region Protected Methods
    protected override void OnInitialize([NotNull] SchedulePhaseSLManagerPresenter presenter) {
        presenter.ShowAddEditPhase += OnShowAddEditPhase;
        presenter.ShowSmartListPresenter += OnShowSmartListPresenter;
        
        DataContext = presenter;
        // Both handlers are attached before this command runs, so a SmartListPresenter raised
        // while it executes is not missed.
        presenter.ViewReadyForSmartListPresenter.Execute(null);
    }

    void OnShowSmartListPresenter(SmartListPresenter presenter) {
        _phaseSLPresenter = presenter;
        _smartList.Initialize(_phaseSLPresenter);
    }

    #endregion
    void OnShowAddEditPhase([NotNull]AddEditPhasePresenter presenter) {
        var view = new AddEditPhaseView();
        view.SetOwner(this);
        view.ShowDialog(presenter);
    }
}
}
