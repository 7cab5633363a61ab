/*
 * Shows an add-comments dialog whenever the presenter raises ShowAddCommentsView, giving the
 * dialog the presenter it receives and this view as owner. The handler is attached in
 * InitializeImpl and detached in DeinitializeImpl, so an initialized view must be deinitialized
 * for the presenter to drop its reference to it. Refresh, from the IRefresh contract, asks the
 * presenter to reload its data.
 */
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows.Documents.Layout;

using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Core.Sys;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Wrapper class defining the View base for ReplacementCostReportView
    /// </summary>
    public class ReplacementCostReportViewWrapper : ClaimManagerView<ReplacementCostReportPresenter, ReplacementCostReportModel, Ixrerio.Data.ProjDoc.AdminFlag> { }

    /// <summary>
    /// Interaction logic for ReplacementCostReportView.xaml
    /// </summary>
    public partial class ReplacementCostReportView : ReplacementCostReportViewWrapper, Core.Sys.IRefresh
    {

        public ReplacementCostReportView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Performs the actual UI specific initialization
        /// </summary>
        protected override void InitializeImpl()
        {
            base.InitializeImpl();
            this.Presenter.ShowAddCommentsView += this.ShowAddCommentsView;
        }

        protected override void DeinitializeImpl()
        {
            // Unlike InitializeImpl's counterpart, no null check: Presenter must still be set
            // here.
            this.Presenter.ShowAddCommentsView -= this.ShowAddCommentsView;

            base.DeinitializeImpl();
        }

        private void ShowAddCommentsView( [NotNull]AddCommentsPresenter presenter )
        {
            AddCommentsDialog dlg = new AddCommentsDialog();
            dlg.Initialize(presenter);
            dlg.SetOwner(this);
            dlg.ShowDialog();
        }


        #region IRefresh interface implementation
        public void Refresh()
        {
            this.Presenter.ReloadData();
        }
        #endregion
    }
}
