/*
 * Dialog bound to ProjectSmartListDialogPresenter. It passes the presenter's
 * ProjectSmartListViewModel to the embedded _projectSLView, and DialogClosed calls the presenter's
 * CleanUp.
 */
using System;
using System.Windows;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class ProjectSmartListDialogWrapper : Core.UI.WindowBase<ProjectSmartListDialogPresenter, ProjectSmartListDialogModel>{  }

    public partial class ProjectSmartListDialogView : ProjectSmartListDialogWrapper
    {
        public ProjectSmartListDialogView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(ProjectSmartListDialogPresenter presenter)
        {
            _projectSLView.Initialize(presenter.ProjectSmartListViewModel);
        }

        private void DialogClosed(object sender, EventArgs args)
        {
            _presenter.CleanUp();
        }
    }
}
