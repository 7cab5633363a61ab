/*
 * Hosts the proof-of-loss screen and an embedded replacement-cost view driven by the presenter's
 * RepCostPresenter. Three presenter events, for ACV comments, RCV comments and the disclaimer, all
 * open the same modal comments dialog, and whichever presenter is passed decides what it edits.
 * Handlers are attached after base initialization and detached before base teardown. Refresh
 * reloads this presenter and then the child view.
 */
using System.Windows;
using Core.MP;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.ClaimManager.Model;
using Core.Rpt.Data;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Data.ProjDoc;
using Core.Data;

namespace Ixrerio.UI.ClaimManager
{
    public class ProofOfLossViewWrapper : ClaimManagerView<ProofOfLossPresenter, ProofOfLossModel, Ixrerio.Data.ProjDoc.AdminFlag>
    {

    }

    /// <summary>
    /// Interaction logic for ProofOfLossView.xaml
    /// </summary>
    public partial class ProofOfLossView : IInspectionView, IRefresh
    {
        public ProofOfLossView()
        {
            InitializeComponent();
        }

        protected override void InitializeImpl()
        {
            base.InitializeImpl();

            // When Presenter is null, no handlers are attached and _repCostView is never
            // initialized.
            if (this.Presenter != null)
            {
                this.Presenter.ShowAddACVCommentsView += ShowAddCommentsView;
                this.Presenter.ShowAddRCVCommentsView += ShowAddCommentsView;
                this.Presenter.ShowDisclaimerView += ShowAddCommentsView;
                _repCostView.Initialize(this.Presenter.RepCostPresenter);
            }          
        }

        protected override void DeinitializeImpl()
        {
            if (this.Presenter != null)
            {
                this.Presenter.ShowAddACVCommentsView -= ShowAddCommentsView;
                this.Presenter.ShowAddRCVCommentsView -= ShowAddCommentsView;
                this.Presenter.ShowDisclaimerView -= ShowAddCommentsView;
            }

            base.DeinitializeImpl();
        }

        private void ShowAddCommentsView([NotNull]AddCommentsPresenter presenter)
        {
            AddCommentsDialog view = new AddCommentsDialog();
            view.Initialize(presenter);
            // The dialog is owned by this view before ShowDialog blocks until it closes.
            view.SetOwner(this);
            view.ShowDialog();
        }
        
        #region IView2 Members

        public bool SetFocus([CanBeNull]object arg)
        {
            return true;
        }

        public void Refresh()
        {
            this.Presenter.ReloadData();
            // The child view refreshes separately because ReloadData here covers only this
            // presenter.
            _repCostView.Refresh();
        }

        #endregion
    }
}
