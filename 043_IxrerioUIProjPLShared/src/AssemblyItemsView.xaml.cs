/*
 * Code-behind for three XAML views that each hand presenter-owned sub-presenters to the child
 * controls declared in their markup. AssemblyItemsView and EstimateSalesTaxSmartList only pass a
 * smart-list presenter to their list control. EstimateSalesTax wires its list, base box and rate
 * box, then listens on the presenter's ShowExceptionsView event to open a modal exceptions window
 * owned by itself.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.ProjPLShared.Model;
using Ixrerio.MP.ProjPLShared.Presenter;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ProjPLShared
{
    public partial class AssemblyItemsView : ControlBase, IViewControl<AssemblyItemsPresenter, AssemblyItemsModel>
    {
        public AssemblyItemsView()
        {
            InitializeComponent();
        }

        public void Initialize(AssemblyItemsPresenter presenter)
        {
            _smartListView.Initialize(presenter.SLPresenter);
        }
    }

    public partial class EstimateSalesTaxSmartList : ControlBase, IViewControl<EstimateSalesTaxSmartListPresenter, EstimateSalesTaxSmartListModel>
    {
        public EstimateSalesTaxSmartList()
        {
            InitializeComponent();
        }

        public void Initialize(EstimateSalesTaxSmartListPresenter presenter)
        {
            _smartList.Initialize(presenter.SmartListPresenter);
        }
    }

    public partial class EstimateSalesTax
    {
        public EstimateSalesTax()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates _baseCalcBox; before that call the
            // field is null.
            _baseCalcBox.Margin = new Thickness(5, 5, 0, 0);
        }

        protected override void OnInitialize(EstimateSalesTaxPresenter presenter)
        {
            _salesTaxSmartList.Initialize(presenter.SmartListPresenter);
            _baseCalcBox.Initialize(presenter.BasePresenter);
            _rateCalcBox.Initialize(presenter.RatePresenter);
            // From here on the presenter decides when the exceptions window appears, passing in
            // the presenter that window should use.
            presenter.ShowExceptionsView += ShowExceptionsView;

            base.OnInitialize(presenter);
        }

        private void ShowExceptionsView(EstimateExceptionsPresenter presenter)
        {
            var exceptionsView = new EstimateExceptionsView();
            // Setting Owner keeps the dialog tied to this window, and ShowDialog blocks until the
            // user closes it.
            exceptionsView.Owner = this;
            exceptionsView.Initialize(presenter);
            exceptionsView.ShowDialog();
        }
    }
}
