/*
 * WPF view for default category percentages: once the base class has initialized with the
 * presenter, the _grid control is initialized with the presenter's CatPercentGrid.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.UI.WorkOrder;
using Ixrerio.MP.WorkOrder.Presenter;

namespace Ixrerio.UI.WorkOrder
{
    /// <summary>
    /// Interaction logic for DefaultCatPercentView.xaml
    /// </summary>
    public partial class DefaultCatPercentView : DefaultCatPercentViewWrapper
    {
        public DefaultCatPercentView()
        {
            InitializeComponent();

        }
        protected override void OnInitialize(DefaultCatPercentPresenter presenter)
        {
            base.OnInitialize(presenter);
            _grid.Initialize(presenter.CatPercentGrid);
        }
    }
}
