/*
 * Code-behind for a paged user-resource grid. It can add an extra column to the grid, and it has
 * helpers that open a user-information dialog or ask a yes/no question.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using Ixrerio.MP.Global.Presenter;
using Core.UI;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.Global
{
    public partial class UserResourceSmartList
    {
        public UserResourceSmartList()
        {
            InitializeComponent();
            this.DataContextChanged += UserResourceSmartListDataContextChanged;
        }

        /// <summary>
        /// Adds a visible column titled "SSO Username" that shows and sorts on each row's
        /// AlternateName. Nothing checks for an existing column, so each call appends another one.
        /// </summary>
        public void AddSolveLioColumns()
        {
            ObservableCollection<GridViewColumn> gridViewDataColumns = _usrResSmartList.Columns;

            GridViewDataColumn ssoUserColumn = new GridViewDataColumn();
            ssoUserColumn.Header = "SSO Username";
            ssoUserColumn.DataMemberBinding = new Binding("AlternateName");
            ssoUserColumn.SortMemberPath = "AlternateName";
            ssoUserColumn.IsVisible = true;

            gridViewDataColumns.Add(ssoUserColumn);
        }

        private void UserResourceSmartListDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Passes the message and the answer callback straight to AskYesNoQuestion; the callback
        /// receives the user's choice.
        /// </summary>
        private void OnYesNoQuestion(string message, System.Action<bool> onQuestionAnswered)
        {
            AskYesNoQuestion(message, onQuestionAnswered);
        }

        /// <summary>
        /// Opens a new user-information dialog, owned by this control, as a modal window and
        /// initialized with the given presenter.
        /// </summary>
        private void OnOpenAddEditUser(UserInfoPresenter presenter)
        {
            var userInfoView = new UserInfoDialogView();
            userInfoView.SetOwner(this);
            userInfoView.Initialize(presenter);
            userInfoView.ShowDialog();
        }

        private void PagedSmartList_RowActivated(object sender, RowEventArgs e)
        {
        }
    }
}
