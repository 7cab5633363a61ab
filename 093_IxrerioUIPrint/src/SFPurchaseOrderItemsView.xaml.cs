/*
 * Items tab view. The embedded smart list gets the presenter's SmartListPresenter, the presenter
 * becomes the DataContext, and Initialized is called last. A null presenter is ignored.
 */
using System.Windows;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Interaction logic for SFPurchaseOrderItemsView.xaml
    /// </summary>
    public partial class SFPurchaseOrderItemsView : Core.UI.ControlBase, Core.Sys.Windows.IViewControl<SFPurchaseOrderItemsPresenter, MP.Print.Model.SFPurchaseOrderItemsModel>
    {
        public SFPurchaseOrderItemsView() : base()
        {
            InitializeComponent();
        }

        public void Initialize(SFPurchaseOrderItemsPresenter presenter)
        {
            if (presenter != null)
            {
                _smartListView.Initialize(presenter.SmartListPresenter);
                DataContext = presenter;
                presenter.Initialized();
            }
        }
    }
}
