/*
 * Provides the window that hosts the schedule template smart list and opens the schedule edit
 * dialog when its presenter asks for it. The presenter calls back through its ScheduleEditView
 * delegate, which OnInitialize sets and CleanUp clears.
 */
using Core.UI;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.MP.ProjMan.Model;
using Core.Sys;



namespace Ixrerio.UI.ProjMan
{
    public class ScheduleTemplateSLViewWrapper : WindowBase<ScheduleTemplateSLManagerPresenter, ScheduleTemplateSLManagerModel>
    {
    }

    public partial class ScheduleTemplateSLView : ScheduleTemplateSLViewWrapper, IViewDialog<ScheduleTemplateSLManagerPresenter, ScheduleTemplateSLManagerModel>
    {
        public ScheduleTemplateSLView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The presenter becomes both the binding source and the stored field. Its smart-list
        /// presenter then drives the embedded _smartList control.
        /// </summary>
        protected override void OnInitialize([NotNull] ScheduleTemplateSLManagerPresenter presenter)
        {
            DataContext = _presenter = presenter;
            _presenter.ScheduleEditView = PresenterShowScheduleEditView;
            _smartList.Initialize(_presenter.SmartPresenter);
        }

        /// <summary>
        /// Each request opens a new modal edit window owned by this window.
        /// </summary>
        private void PresenterShowScheduleEditView([NotNull] ScheduleEditPresenter presenter)
        {
            var view = new ScheduleEditView();
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }

        /// <summary>
        /// Clearing the delegate stops the presenter from opening edit windows from this view after
        /// cleanup.
        /// </summary>
        public void CleanUp()
        {
            _presenter.ScheduleEditView = null;
        }
    }
}
