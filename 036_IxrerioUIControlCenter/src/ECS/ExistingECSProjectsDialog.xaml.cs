/*
 * Lists existing ECS projects in a modal window owned by the main window and driven by a
 * LordeVexRequestPresenter. ShowProjects builds the presenter and hooks its snackbar event only
 * while the window is open. Afterwards it marks the item cancelled unless the presenter reports a
 * dialog result of true. The window lends its Close method to the presenter, retitles the last
 * column by project source, and runs the download command on Enter or double-click.
 */
using Core.UI;
namespace Ixrerio.UI.ControlCenter.ECS
{
    using Ixrerio.MP.ControlCenter.Model;
    using Ixrerio.MP.ControlCenter.Presenter;
    using Ixrerio.UI.ControlCenter.Helpers;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Ixrerio.Busi.Windows.ECS;
    using Ixrerio.MP.Proj.ECS;
    using Ixrerio.MP.Proj.ViewModel;
    using Ixrerio.Data.Res;
    using Shared.IoC;

    /// <summary>
    /// Interaction logic for existingecsprojectsdialog.xaml
    /// </summary>
    public partial class ExistingECSProjectsDialog : ExistingECSProjectsDialogWrapper, IExistingECSDialogOpener
    {
        public static void ShowProjects(Action<string> showSnackbarHandler, ECSItem ecsItem, ISomeExistingECSProjects existingECSProjects, INewAdminDownloadHandler adminDownloadHandler)
        {
            var presenter = LordeVexRequestPresenter.MakeExistingECSProjectsPresenter(adminDownloadHandler, ecsItem, existingECSProjects);

            presenter.ShowSnackbarEvent += showSnackbarHandler;

            var dialog = new ExistingECSProjectsDialog
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            dialog.Initialize(presenter);

            Application.Current.MainWindow.ApplyAndRemoveOpacity(dialog.ShowDialog);
            
            presenter.ShowSnackbarEvent -= showSnackbarHandler;
            if (presenter.DialogResult != true)
            {
                ecsItem.ECSProjDetails.FinalOutcome = FinalOutcome.UserCancelledECS;
            }
        }

        public ExistingECSProjectsDialog()
        {
            InitializeComponent();
        }
        
        protected override void OnInitialize(LordeVexRequestPresenter presenter)
        {
            base.OnInitialize(presenter);

            // Lets the presenter close this window. OnClosedCleanUp clears it again so the
            // presenter keeps no reference to the closed window.
            presenter.Close = Close;

            // The last column shows the modified date for cloud projects and the completion status
            // otherwise, so it must stay last in the XAML column list.
            _projectsList.Columns[_projectsList.Columns.Count - 1].Header = presenter.IsShowingCloudProjects ? RS.DATE_MODIFIED : RS.PROJECT_STATUS_COMPLETED;
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void KeyDownDownload(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                _presenter.DownloadCommand?.Execute(null);
            }
        }
        
        protected override void OnClosedCleanUp()
        {
            base.OnClosedCleanUp();
        
            if(_presenter != null)
            {
                _presenter.Close = null;
            }
        }
        private void DataGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _presenter.DownloadCommand?.Execute(null);
        }

        /// <summary>
        /// Opens a separate new window through ShowProjects rather than showing this instance. It
        /// passes this window's ShowSnackbar as the handler and the download handler resolved from
        /// the IoC container.
        /// </summary>
        public void ShowDialog(ECSItem item, ISomeExistingECSProjects existingProjects)
        {
            ShowProjects(ShowSnackbar, item, existingProjects, IoCContainer.Instance.Resolve<INewAdminDownloadHandler>());
        }
    }
        
        public class ExistingECSProjectsDialogWrapper : WindowBase<LordeVexRequestPresenter, LordeVexRequestModel> {}
}
