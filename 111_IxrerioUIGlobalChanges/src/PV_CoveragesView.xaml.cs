/*
 * Code-behind for the coverages dialog. It wires the navigation bar and an info-box handler for
 * ShowMessage before deferring to the base dialog.
 */
using System.Windows;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    /// <summary>
    /// Interaction logic for PV_CoveragesView.xaml
    /// </summary>
    public partial class PV_CoveragesView : PVDialogBase
    {
        public PV_CoveragesView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(PVBasePresenter presenter)
        {
            _pvNavigation.Initialize(presenter.PVNavigationPresenter);
            // The _presenter field is read here, so it must be assigned before this override runs.
            _presenter.ShowMessage += msg => MessageBoxNew.Info(this, msg, null);

            base.OnInitialize(presenter);
        }

        protected override void OnPVDialogLoaded()
        {
            //return from global changes
            if (!_presenter.IsPV)
                return;
        }
    }
}
