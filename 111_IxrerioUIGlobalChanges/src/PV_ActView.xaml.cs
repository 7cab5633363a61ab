/*
 * Code-behind for a dialog view whose initialization passes the presenter's navigation presenter
 * to the embedded navigation control.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.GlobalChanges
{
    public partial class PV_ActView : PVDialogBase
    {
        public PV_ActView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(PVBasePresenter presenter)
        {
            // Navigation is wired before the base dialog initialization runs.
            _pvNavigation.Initialize(presenter.PVNavigationPresenter);
            base.OnInitialize(presenter);
        }
    }
}
