/*
 * Hosts the security setup page. Initialize labels the pick list, stores the presenter, subscribes
 * to its ShowErrorEvent, makes it the data context and signals readiness. CleanUpControl removes
 * that subscription, and it depends on Initialize having run because it uses the stored presenter.
 */
using Telerik.Windows.Controls;
using Ixrerio.MP.Proj;
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Data.Res;
using Core.MP;
using Core.MP.Model;
using Core.UI;
using Core.UI.WPF;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.Preferences.System;
using Ixrerio.MP.Proj.Presenter.Preferences.System;

namespace Ixrerio.UI.Setup
{
    /// <summary>
    /// Interaction logic for SystemSecuritySetupView.xaml
    /// </summary>
    public partial class SystemSecuritySetupView : ControlBase, IViewControl<SystemSecuritySetupPresenter, SystemSecuritySetupModel>
    {
        private SystemSecuritySetupPresenter _presenter;

        /// <summary>
        /// Interaction logic for SystemSecuritySetupView.xaml
        /// </summary>
        public SystemSecuritySetupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes user in user control.
        /// </summary>
        /// <param name="presenter">The user iteration presenter.</param>
        public void Initialize([NotNull] SystemSecuritySetupPresenter presenter)
        {
            // The pick list labels come from resource strings and are set before the presenter is
            // bound.
            _secPickList.SelectedItemsLabel = Ixrerio.Data.Res.RS.PICKLIST_LABEL_SELECTED;
            _secPickList.AvailableItemsLabel = Ixrerio.Data.Res.RS.PICKLIST_LABEL_AVAILABLE;

            _presenter = presenter;
            // While subscribed, the presenter holds a reference to this view, which CleanUpControl
            // releases.
            _presenter.ShowErrorEvent += ShowError;
            DataContext = presenter;
            presenter.Initialized();
        }

        /// <summary>
        /// Cleans up control.
        /// </summary>
        public override void CleanUpControl()
        {
            // Unsubscribing before base cleanup stops the presenter from reaching a view that has
            // been cleaned up.
            _presenter.ShowErrorEvent -= ShowError;
            base.CleanUpControl();
        }
    }
}
