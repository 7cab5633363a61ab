/*
 * Code-behind for the labor minimum dialog. It subscribes to no presenter events and only connects
 * the navigation bar before the base setup.
 */
using System.Windows;
using Ixrerio.MP.GlobalChanges.Presenter;
using Core.MP.Model;
using Core.UI;

namespace Ixrerio.UI.GlobalChanges
{
    /// <summary>
    /// Interaction logic for PV_LaborMinimumView.xaml
    /// </summary>
    public partial class PV_LaborMinimumView : PVDialogBase
    {
        public PV_LaborMinimumView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(PVBasePresenter presenter)
        {
            // The navigation control gets the presenter from the parameter, so this line does not
            // depend on the _presenter field being set.
            _pvNavigation.Initialize(presenter.PVNavigationPresenter);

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
