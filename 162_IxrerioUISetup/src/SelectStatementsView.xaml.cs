/*
 * Code-behind for the statement-selection window. Once it is bound to its presenter, it listens
 * for the presenter's request to show a statement dialog and answers by opening a modal dialog
 * view.
 */
using System.Windows.Controls;
using Core.UI;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Telerik.Windows.Controls;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Core.Sys;
using Ixrerio.UI.DataTransfer;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.Preferences;


namespace Ixrerio.UI.Setup
{
    public partial class SelectStatementsView : SelectStatementsViewWrapper, IViewDialog<SelectStatementsPresenter, SelectStatementsModel>
    {
        public SelectStatementsView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(SelectStatementsPresenter presenter)
        {
            presenter.ShowStatementSL += ShowStatementSL;
        }
        /// <summary>
        /// Each request gets a new dialog view bound to the presenter it carries. ShowDialog
        /// blocks, so this handler returns only after the user closes the dialog.
        /// </summary>
        private void ShowStatementSL(ModelStatementSLDialogPresenter presenter)
        {
            ModelStatementSLDialogView modelStatementSLDialogView = new ModelStatementSLDialogView();
            modelStatementSLDialogView.Initialize(presenter);
            modelStatementSLDialogView.ShowDialog();
        }
    }
}
