/*
 * Hosts the estimate item info dialog and lets its presenter open three child dialogs for labor,
 * material and activity info. When the window is initialized, it hands its own three show methods
 * to the presenter as delegates. The presenter then decides when a child appears, and this view
 * builds the window, makes itself the owner and shows it. ShowDialog blocks until the child
 * closes.
 */
using System.Windows;

using Core.UI;

using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.UI.Proj;

using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Fixes WindowBase's presenter and model type arguments for the dialog class below.
    /// </summary>
    public class EstimateItemInfoDialogWrapper : WindowBase<EstimateItemInfoDialogPresenter, EstimateItemInfoDialogModel>
    {
        public EstimateItemInfoDialogWrapper()
        {
        }
    }

    public partial class EstimateItemInfoDialog : EstimateItemInfoDialogWrapper
    {
        #region Constructors

        public EstimateItemInfoDialog()
        {
            InitializeComponent();
        }

        #endregion

        protected override void OnInitialize(EstimateItemInfoDialogPresenter presenter)
        {
            base.OnInitialize(presenter);

            // These run after base.OnInitialize. Until they run, the presenter cannot open any
            // child window through this view.
            _presenter.ShowLaborInfoDialog = ShowLaborInfoDialog;
            _presenter.ShowMaterialInfoDialog = ShowMaterialInfoDialog;
            _presenter.ShowActivityInfoDialog = ShowActivityInfoDialog;
        }

        private void ShowLaborInfoDialog(LaborInfoDialogPresenter presenter)
        {
            var laborInfoDialog = new LaborInfoDialogView();
            // The owner is set before the child is initialized and shown modally.
            laborInfoDialog.SetOwner<EstimateItemInfoDialogPresenter, EstimateItemInfoDialogModel>(this);
            laborInfoDialog.Initialize(presenter);
            laborInfoDialog.ShowDialog();
        }

        private void ShowMaterialInfoDialog(MaterialInfoDialogPresenter presenter)
        {
            var materialInfoDialog = new MaterialInfoDialogView();
            materialInfoDialog.SetOwner<EstimateItemInfoDialogPresenter, EstimateItemInfoDialogModel>(this);
            materialInfoDialog.Initialize(presenter);
            materialInfoDialog.ShowDialog();
        }

        private void ShowActivityInfoDialog(Ixrerio.MP.Proj.Presenter.ItemActivityPresenter presenter)
        {
            var activityInfoDialog = new ItemActivityView();
            activityInfoDialog.SetOwner<EstimateItemInfoDialogPresenter, EstimateItemInfoDialogModel>(this);
            activityInfoDialog.Initialize(presenter);
            activityInfoDialog.ShowDialog();
        }
    }
}
