using System.Windows.Controls;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Interaction logic for SFPurchaseOrderAdminInfoView.xaml
    /// </summary>
    public partial class SFPurchaseOrderAdminInfoView : ControlBase, IViewControl<SFPurchaseOrderAdminInfoPresenter, SFPurchaseOrderAdminInfoModel>
    {
        #region Constructor(s)

        public SFPurchaseOrderAdminInfoView()
        {
            InitializeComponent();

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the view and sets the data context with the supplied presenter.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        public void Initialize(SFPurchaseOrderAdminInfoPresenter presenter)
        {
            // The data context is set even when the presenter is null, which clears the old
            // binding source; Initialized runs only after binding is in place.
            DataContext = presenter;

            if (presenter != null)
            {
                presenter.Initialized();
            }
        }
        #endregion
    }
}
