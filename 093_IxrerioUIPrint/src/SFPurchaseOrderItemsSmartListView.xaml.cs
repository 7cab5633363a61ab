/*
 * Hosts a smart list of purchase order items. Initialize hands the presenter's SmartListPresenter
 * to the embedded list view, makes the presenter the binding source, and then calls Initialized. A
 * null presenter leaves the control unbound and never initialized.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Print.Presenter;
using Binding = System.Windows.Data.Binding;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Interaction logic for SFPurchaseOrderItemsSmartListView.xaml
    /// </summary>
    public partial class SFPurchaseOrderItemsSmartListView : ControlBase, IViewControl<SFPurchaseOrderItemsSmartListPresenter, MP.Print.Model.SFPurchaseOrderItemsSmartListModel>
    {
        public SFPurchaseOrderItemsSmartListView() : base()
        {
            InitializeComponent();
        }

        public void Initialize(SFPurchaseOrderItemsSmartListPresenter presenter)
        {
            if (presenter != null)
            {
                // The embedded list is wired to its presenter before Initialized runs, so it is
                // already set up when the presenter reacts.
                _smartListView.Initialize(presenter.SmartListPresenter);
                DataContext = presenter;
                presenter.Initialized();
            }
        }
    }
}
