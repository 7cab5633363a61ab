/*
 * Shows a pricing panel whose DataContext is the presenter passed to Initialize; presenter events
 * become modal dialogs, and a yes/no question is raised the same way. Initialize has to run before
 * the control loads, because the Loaded handler calls the presenter with no null check.
 * CleanUpControl removes the presenter handlers that Initialize attached and the Loaded handler
 * added in the constructor.
 */
using System.Windows;
using Core.MP.VelmeRo;
using Telerik.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using System.Windows.Controls;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    /// <summary>
    /// Interaction logic for Pricing.xaml
    /// </summary>
    public partial class Pricing : ControlBase, IViewControl<PricingPresenter, PricingModel>
    {
        #region Fields

        private PricingPresenter _presenter;

        #endregion

        #region Constructor

        public Pricing()
        {
            InitializeComponent();
            // The handler uses _presenter directly, so it relies on Initialize having already set
            // the presenter by the time the control loads.
            Loaded += RefreshWhenLoaded;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handlers are attached before DataContext is set, so the presenter's events are already
        /// wired when the markup bindings start reading from it.
        /// </summary>
        public void Initialize(PricingPresenter presenter)
        {
            _presenter = presenter;
            _presenter.OpenPriceListSmartList += OpenPriceListSmartList;
            _presenter.OpenPriceListFilterSmartList += OpenPriceListFilterSmartList;
            _presenter.BeforeOpenPriceListSmartList += OnBeforeOpenPriceListSmartList;
            _presenter.YesNoQuestion += AskYesNoQuestion;
            DataContext = _presenter;
        }

        /// <summary>
        /// The dialog is modal and owned by this control, so this call blocks until the filter
        /// dialog closes.
        /// </summary>
        private void OpenPriceListFilterSmartList(PriceListFilterSLPresenter presenter)
        {
            var dialog = new PriceListFilterSLView();
            dialog.Initialize(presenter);
            dialog.SetOwnerControl(this);
            dialog.ShowDialog();
        }

        private void OpenPriceListSmartList(SelectPLViewModel viewModel)
        {
            var dialog = new SelectPLView();
            dialog.Initialize(viewModel);
            dialog.SetOwner(this);
            dialog.ShowDialog();
        }

        /// <summary>
        /// The null check lets cleanup run even if Initialize never ran; the presenter's events
        /// hold delegates to this control, so unhooking them stops the presenter from keeping it
        /// alive.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_presenter != null)
            {
                _presenter.OpenPriceListSmartList -= OpenPriceListSmartList;
                _presenter.OpenPriceListFilterSmartList -= OpenPriceListFilterSmartList;
                _presenter.BeforeOpenPriceListSmartList -= OnBeforeOpenPriceListSmartList;
                _presenter.YesNoQuestion -= AskYesNoQuestion;
            }
            Loaded -= RefreshWhenLoaded;
            base.CleanUpControl();
        }

        /// <summary>
        /// Runs before the smart list opens and closes the price list drop-down, so it is not left
        /// open under the modal dialog.
        /// </summary>
        private void OnBeforeOpenPriceListSmartList()
        {
            if (_priceList != null && _priceList.IsDropDownOpen)
            {
                _priceList.IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Calls ReloadData before Refresh, while the Loaded handler only calls Refresh.
        /// </summary>
        public void Refresh()
        {
            _presenter.ReloadData();
            _presenter.Refresh();
        }

        private void RefreshWhenLoaded(object s, object e)
        {
            _presenter.Refresh();
        }

        public bool SetFocus(object arg)
        {
            // Focuses the checkpoint price list only when it is both enabled and editable,
            // otherwise the price list, and returns whether focus was taken.
            return _checkPointPriceList.IsEnabled && _checkPointPriceList.IsEditable ? _checkPointPriceList.Focus() : _priceList.Focus();
        }

        #endregion
    }
}
