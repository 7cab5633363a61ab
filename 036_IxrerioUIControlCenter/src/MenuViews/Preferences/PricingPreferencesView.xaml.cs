/*
 * Code-behind for the pricing preferences page: it times how long the page takes to load and opens
 * modal selection dialogs when its presenter asks for them. The constructor starts an analytics
 * timer that the first Loaded event stops and logs. Init hooks three presenter events, and
 * CleanUpControl must run afterwards to unhook them and clear DataContext. Navigation and key
 * requests are always declined.
 */
using System;
using System.Windows;
using CSharpAnalytics.Activities;
using Ixrerio.MP.ControlCenter.Presenter.Preferences;
using Core.Analytics.Windows;
using Core.Analytics.Windows.AnalyticsString;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.MaterialControls;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.UI.Contact;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.DataTransfer;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.UI.CovLoss;
using Ixrerio.MP.Global.Model;
using Ixrerio.UI.Proj;
using Core.UI.WPF;

namespace Ixrerio.UI.ControlCenter.MenuViews.Preferences
{
    public partial class PricingPreferencesView : NotifyControl
    {
        /// <summary>
        /// Created in the constructor and ended once, on the first Loaded event.
        /// </summary>
        private readonly AutoTimedEventActivity _loadEvent;

        public PricingPreferencesView()
        {
            _loadEvent =
                DesktopAnalytics.GetAutoTimedEvent(new BaseDescription(Core.Analytics.Windows.AnalyticsString.ControlCenter.PreferencesPage.Preferences, Core.Analytics.Windows.AnalyticsString.ControlCenter.PreferencesPage.Pricing),
                    Core.Analytics.Windows.AnalyticsString.ControlCenter.PreferencesDescription.LoadTime);

            // The handler removes itself, so the load time is logged only for the first Loaded.
            Loaded += PricingLoaded;
            InitializeComponent();
        }

        private void PricingLoaded(object sender, EventArgs e)
        {
            // Loaded can fire again if the control is re-attached to a visual tree, so unhooking
            // here stops the finished timer from being logged twice.
            Loaded -= PricingLoaded;
            DesktopAnalytics.EndAndLogAutoTimed(_loadEvent);
        }

        public override void Init(object dataContext, string parentPath, int id)
        {
            base.Init(dataContext, parentPath, id);
            // If the data context is not a PricingPreferencesPresenter, no events are hooked and
            // the dialogs can never open.
            var presenter = dataContext as PricingPreferencesPresenter;
            if (presenter != null)
            {
                presenter.OpenPriceListFilterSl += OpenPriceListFilterSl;
                presenter.OpenPriceListSl += OpenPriceListSl;
                presenter.OpenTaxJurisdiction += OpenTaxJurisdiction;
            }
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();
            // Reads DataContext rather than a stored field, so the unhooking matches Init only
            // while DataContext is still the presenter passed there.
            var presenter = DataContext as PricingPreferencesPresenter;
            if (presenter != null)
            {
                presenter.OpenPriceListFilterSl -= OpenPriceListFilterSl;
                presenter.OpenPriceListSl -= OpenPriceListSl;
                presenter.OpenTaxJurisdiction -= OpenTaxJurisdiction;
            }
            // Cleared only after the unhooking, because the lines above read the presenter from
            // DataContext.
            DataContext = null;
        }

        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            // Returns false for every request, whatever the data.
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            // Returns false for every key.
            return false;
        }

        private void OpenPriceListFilterSl(PriceListFilterSLPresenter pres)
        {
            OpenDialogWithOpaqueParent<PriceListFilterSLView, PriceListFilterSLPresenter, Ixrerio.MP.Global.Model.PriceListFilterSLModel>(pres);
        }

        private void OpenPriceListSl(SelectPriceListViewModel viewModel)
        {
            // The same selection window serves both price lists and tax jurisdictions; Initialize
            // gets the price-list view model and null for the other.
            var priceListSelectionWin = new Ixrerio.UI.DataTransfer.PriceList.PriceListSelectionWindow();
            priceListSelectionWin.Initialize(viewModel, null);
            priceListSelectionWin.SetOwner(this);
            // ShowDialog is passed as a delegate, so ParentWindow makes the modal call itself and
            // can wrap it.
            ParentWindow.ApplyAndRemoveOpacity(priceListSelectionWin.ShowDialog);
        }

        private void OpenTaxJurisdiction(TaxJurisdictionViewModel viewModel)
        {
            var priceListSelectionWin = new Ixrerio.UI.DataTransfer.PriceList.PriceListSelectionWindow();
            // Here the arguments are reversed, with no price-list view model and the
            // tax-jurisdiction view model.
            priceListSelectionWin.Initialize(null, viewModel);
            priceListSelectionWin.SetOwner(this);
            ParentWindow.ApplyAndRemoveOpacity(priceListSelectionWin.ShowDialog);
        }
    }
}
