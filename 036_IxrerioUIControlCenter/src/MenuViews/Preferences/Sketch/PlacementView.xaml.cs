/*
 * Backs the sketch placement preferences page and connects it to its PlacementPresenter. Init
 * subscribes to LostFocus and hands the presenter a callback for opening the regional settings
 * dialog. CleanUpControl undoes both, so Init and CleanUpControl are meant to be called as a pair.
 * While the page is set up, each loss of focus asks the presenter to save its changes.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Core.UI;
using Core.UI.Extended.MaterialControls;
using Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Low;
using Ixrerio.UI.Setup;

namespace Ixrerio.UI.ControlCenter.MenuViews.Preferences.Sketch
{
    /// <summary>
    /// Interaction logic for PlacementView.xaml
    /// </summary>
    public partial class PlacementView : NotifyControl
    {
        public PlacementView()
        {
            this.InitializeComponent();
        }

        public override void Init(object dataContext, string parentPath, int id)
        {
            base.Init(dataContext, parentPath, id);

            // Subscribed before the presenter type check, so saving on focus loss is wired even
            // when the DataContext is not a PlacementPresenter; the handler then does nothing.
            this.LostFocus += this.PlacementView_LostFocus;
            // Init on the base class runs first so DataContext is in place here for the presenter
            // check.
            if (!(this.DataContext is PlacementPresenter presenter)) return;
            presenter.OpenRegionalWindow = this.OpenRegionalWindow;
        }

        /// <summary>
        /// Returning false tells the caller that this page handles no navigation requests.
        /// </summary>
        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            return false;
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();
            // Removing the handler balances the subscription in Init, so repeated Init and cleanup
            // cycles do not stack up save calls.
            this.LostFocus -= this.PlacementView_LostFocus;

            if(!(this.DataContext is PlacementPresenter presenter)) return;
            // Clearing the callback stops the presenter from holding a reference to this view once
            // the view is cleaned up.
            presenter.OpenRegionalWindow = null;
        }

        /// <summary>
        /// A missing or different DataContext makes this a no-op.
        /// </summary>
        private void PlacementView_LostFocus(object sender, RoutedEventArgs e)
        {
            (this.DataContext as PlacementPresenter)?.SaveChanges();
        }

        private void OpenRegionalWindow(Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction.RegionalSettingsPresenter presenter, Ixrerio.MP.Proj.Model.RegionalSettingsOpenMode mode)
        {
            UIWindowBase.ApplyAndRemoveOpacity(this, () =>
            {
                var rsw = new RegionalSettingsControlsView();
                // The mode arrives as the Proj.Model enum and is converted by cast to the enum
                // that Initialize takes.
                rsw.Initialize(presenter, (RegionalSettingsOpenMode)mode);
                rsw.SetOwner(this);
                rsw.ShowDialog();
            });
        }
    }
}
