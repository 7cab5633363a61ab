/*
 * Code-behind for the schedule task list window. Initialization wires add/edit and task-info
 * requests to modal dialogs owned by this window. The embedded smart list is filled separately
 * through LoadScheduleTaskSmartList.
 */
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.WPF;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ProjMan {
/// <summary>
/// Interaction logic for ScheduleTaskSLView.xaml
/// </summary>
public partial class ScheduleTaskSLView : ScheduleTaskSLViewWrapper {
    private SmartListPresenter _scheduleTaskSLPresenter;
    public ScheduleTaskSLView() {
        InitializeComponent();
        // Overrides any content-based sizing, so the window keeps its set size instead of growing
        // with the list.
        SizeToContent = System.Windows.SizeToContent.Manual;
    }
    protected override void OnInitialize([NotNull] ScheduleTaskSLManagerPresenter presenter) {
        DataContext = _presenter = presenter;
        _presenter.ShowAddEditUserTask += OnShowAddEditUserTask;
        _presenter.ShowTaskInfo += OnShowTaskInfo;
    }

    void OnShowAddEditUserTask([NotNull] AddEditUserTaskPresenter addEditUserTaskPresenter) {
        var view = new AddEditUserTaskView();
        view.SetOwner(this);
        view.ShowDialog(addEditUserTaskPresenter);
    }
    
    void OnShowTaskInfo([NotNull] TaskInfoPresenter taskInfoPresenter) {
        var view = new TaskInfoView();
        view.SetOwner(this);
        view.ShowDialog(taskInfoPresenter);
    }
    /// <summary>
    /// Can run before OnInitialize; the given manager is kept only when no presenter is set yet,
    /// and an existing one is never replaced.
    /// </summary>
    public void LoadScheduleTaskSmartList(ScheduleTaskSLManagerPresenter managerPresenter) {
        if(_presenter == null)
            _presenter = managerPresenter;

        // Each call creates a new list presenter and re-initializes the control with it.
        _scheduleTaskSLPresenter = _presenter.CreateScheduleTaskSLPresenter();
        _scheduleTaskSLPresenter.ComboBoxWidth = 100;
        _scheduleTaskSmartList.Initialize(_scheduleTaskSLPresenter);
    }

}
}
