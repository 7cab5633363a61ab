/*
 * Hosts the category-percent grid view. The constructor loads the markup. Initialize makes the
 * given presenter the data context and then tells it that it is initialized. OnInitialized moves
 * focus to _mainGrid.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.MP.WorkOrder.Presenter;
using Core.UI;

namespace Ixrerio.UI.WorkOrder
{
    /// <summary>
    /// Interaction logic for CatPercentGridView.xaml
    /// </summary>
    public partial class CatPercentGridView : ControlBase, IViewControl<CatPercentGridPresenter, CatPercentGridModel>
    {
        public CatPercentGridView()
        {
            InitializeComponent();
        }

        public void Initialize(CatPercentGridPresenter presenter)
        {
            // Assigning DataContext first lets bindings reach the presenter before
            // presenter.Initialized runs.
            this.DataContext = presenter;
            presenter.Initialized();
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            _mainGrid.Focus();
            base.OnInitialized(e);
        }
    }
}
