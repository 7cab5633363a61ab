/*
 * Hosts the project section of the dashboard. Initialize gives each child control its part of the
 * presenter, makes the presenter the DataContext, and subscribes to three presenter events. Those
 * events ask the view to open an upload window, a confirmation dialog or an info message box.
 * CleanUpControl detaches those handlers and cleans up the child controls, so Initialize must run
 * first.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Proj.Presenter.App;
using Ixrerio.UI.Proj;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.UI.Global;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using Core.Sys;
using Core.UI;
using Core.MP.Model;

namespace Ixrerio.App.Helper
{
    /// <summary>
    /// Interaction logic for DashboardProjectView.xaml
    /// </summary>
    public partial class DashboardProjectView : IViewControl<DashboardProjectPresenter, DashboardProjectModel>
    {
        #region Private Fields

        private DashboardProjectPresenter _presenter;

        #endregion

        #region Constructor

        public DashboardProjectView()
        {
            InitializeComponent();
        }

        #endregion

        #region >> Initialize

        public void Initialize(DashboardProjectPresenter presenter)
        {
            // Initialize the controls in the dashboard
            _projectSL.Initialize(presenter.ProjectSmartListViewModel);
            _openProjectControl.Initialize(presenter.OpenProjectsCntrlPresenter);

            // bind the presenter
            DataContext = _presenter = presenter;

            // Bind the presenter events
            _presenter.OpenItemUploadView += ShowItemUploadView;
            _presenter.ConfirmUpload += ConfirmUploads;
            _presenter.OnShowMessageBox += ShowMessageBox;
        }

        private void ShowMessageBox(string title, string message)
        {
            // The empty callback means nothing runs after the user dismisses the message.
            MessageBoxNew.Info(this, title, message, delegate { });
        }

        /// <summary>
        /// The upload window is shown non-modally and owned by this view, so the dashboard stays
        /// usable while it is open.
        /// </summary>
        private void ShowItemUploadView(ItemUploadPresenter presenter)
        {
            var view = new ItemUploadView();
            view.SetOwner(this);
            view.AddEvents(presenter);
            view.Show(presenter);
        }

        /// <summary>
        /// Unlike the upload view, ShowDialog blocks here until the user answers the confirmation.
        /// </summary>
        private void ConfirmUploads(ConfirmationDialogPresenter presenter)
        {
            var view = new ConfirmationDialogView();
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }

        #endregion

        #region >> CleanUpControl

        public override void CleanUpControl()
        {
            // Detaching the handlers stops the presenter from calling back into this view after
            // cleanup.
            _presenter.OpenItemUploadView -= ShowItemUploadView;
            _presenter.ConfirmUpload -= ConfirmUploads;
            _presenter.OnShowMessageBox -= ShowMessageBox;

            if (_openProjectControl != null)
            {
                _openProjectControl.CleanUpView();
            }

            if (_projectSL != null)
            {
                _projectSL.CleanUpControl();
            }

            base.CleanUpControl();
        }
        #endregion
    }
}
