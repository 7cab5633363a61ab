/*
 * Hosts the estimate reprice window and opens its child dialogs when the presenter asks for them.
 * On initialization it attaches handlers to the presenter's open requests, and each handler
 * creates a dialog owned by this window and shows it modally. When the check-items dialog closes,
 * its result is passed back to the presenter. Closing the window detaches the event handlers
 * attached here.
 */
using System;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Model.TaxJurisdiction;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.UI.Global;
using Ixrerio.UI.Proj;

namespace Ixrerio.UI.EWD
{
    public partial class PrepareEstimateRepriceView : PrepareEstimateRepriceViewWrapper
    {
        public PrepareEstimateRepriceView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(PrepareEstimateRepricePresenter presenter)
        {
            // The handlers go on the base class's _presenter field, so that field must already
            // hold the presenter when this runs.
            _presenter.OpenSelectPL += OpenSelectPL;
            _presenter.OpenTaxJurisdiction += OpenDialog<TaxJurisdictionSLModel, TaxJurisdictionSLView, TaxJurisdictionSLPresenter>;
            _presenter.OpenRepriceCheckItems += OpenRepriceCheckItems;
            _presenter.OpenRepriceSummary += OpenRepriceSummary;
            // The category list is a single delegate assignment rather than an event subscription,
            // so it replaces any earlier handler.
            _presenter.OpenCategorySL = OpenCategorySL;
            DataContext = presenter;
        }

        #region OpenDialog Methods

        private void OpenSelectPL(SelectPLViewModel viewModel)
        {
            var view = new SelectPLView();
            view.Initialize(viewModel);
            view.SetOwner(this);
            view.ShowDialog();
        }

        private void OpenRepriceCheckItems(RepriceCheckItemsPresenter presenter)
        {
            var view = new RepriceCheckItemsView();
            view.Initialize(presenter);
            view.Owner = this;
            view.Closed += RepriceDialogClosed;
            view.ShowDialog();
        }

        private void RepriceDialogClosed(object sender, EventArgs e)
        {
            var view = sender as RepriceCheckItemsView;
            if (view != null)
            {
                // Detaching here stops the closed dialog's event from holding a reference back to
                // this window.
                view.Closed -= RepriceDialogClosed;
            }

            var presenter = DataContext as PrepareEstimateRepricePresenter;
            if (presenter != null)
            {
                // A dialog closed without a result counts as false.
                presenter.ItemsRepriced(view.DialogResult.GetValueOrDefault());
            }
        }

        private void OpenRepriceSummary(RepriceSummaryPresenter presenter)
        {
            var view = new RepriceSummaryView();
            view.Initialize(presenter);
            view.Owner = this;
            view.ShowDialog();
        }

        private void OpenCategorySL(CategorySLPresenter presenter)
        {
            var view = new CategorySmartList.CategorySLView();
            view.Initialize(presenter);
            view.Owner = this;
            view.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Removes the event handlers added in OnInitialize before the base cleanup runs.
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            _presenter.OpenSelectPL -= OpenSelectPL;
            _presenter.OpenTaxJurisdiction -= OpenDialog<TaxJurisdictionSLModel, TaxJurisdictionSLView, TaxJurisdictionSLPresenter>;
            _presenter.OpenRepriceCheckItems -= OpenRepriceCheckItems;
            _presenter.OpenRepriceSummary -= OpenRepriceSummary;
            base.OnClosedCleanUp();
        }
    }
}
