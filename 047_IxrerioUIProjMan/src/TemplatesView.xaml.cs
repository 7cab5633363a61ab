/*
 * Hosts template management. Initialize binds the presenter, subscribes to its two events, and
 * only then loads the templates, so events raised while loading already have handlers. A template
 * presenter is shown inline in TemplatesViewHost. An add or edit request opens a modal schedule
 * edit window.
 */
using System;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.UI.ProjMan
{
    public partial class TemplatesView : IViewControl<TemplatesPresenter, TemplatesModel>
    {
        private TemplatesPresenter _presenter;

        public TemplatesView()
        {
            InitializeComponent();
        }

        public void Initialize([NotNull]TemplatesPresenter presenter)
        {
            DataContext = presenter;
            _presenter = presenter;
            _presenter.ShowTemplatePresenter += PresenterShowTemplatePresenter;
            _presenter.ShowScheduleEditPresenter += PresenterOnAddEditTemplate;
            // Loading comes after both subscriptions so nothing raised during the load is missed.
            _presenter.LoadAndShowTemplates();
        }

        private void PresenterShowTemplatePresenter([NotNull] TemplateSLPresenter presenter)
        {
            TemplatesViewHost.Initialize(presenter);
        }

        private void PresenterOnAddEditTemplate([NotNull] ScheduleEditPresenter presenter, Action<bool> onComplete)
        {
            var view = new ScheduleEditView();
            // The callback is wired before the dialog is shown, so closing the edit window reports
            // true to the caller.
            presenter.EventCloseWindow += () => onComplete(true);
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }
    }
}
