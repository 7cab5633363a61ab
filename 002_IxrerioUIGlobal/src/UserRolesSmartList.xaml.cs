/*
 * Code-behind for a user-roles grid, with helpers that open a user-roles information dialog or
 * show an information message box.
 */
using System.Windows;
using Ixrerio.MP.Global.Presenter;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Core.UI;

namespace Ixrerio.UI.Global
{
    public partial class UserRolesSmartList
    {
        public UserRolesSmartList()
        {
            InitializeComponent();
            this.DataContextChanged += UserRolesSmartListDataContextChanged;
        }

        private void UserRolesSmartListDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Opens a new user-roles dialog, owned by this control, as a modal window and initialized
        /// with the given presenter.
        /// </summary>
        private void OnOpenAddEditUser(UserRolesInfoPresenter presenter)
        {
            var userRolesInfoView = new UserRolesInfoDialogView();
            userRolesInfoView.SetOwner(this);
            userRolesInfoView.Initialize(presenter);
            userRolesInfoView.ShowDialog();
        }

        /// <summary>
        /// Shows the message in an information box owned by this control, with no callback for when
        /// it is closed.
        /// </summary>
        private void ShowInfoMessage(string message)
        {
            MessageBoxNew.Info(this, message, null);
        }

        private void PagedSmartList_RowActivated(object sender, RowEventArgs e)
        {
        }
    }
}
