using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;

namespace Ixrerio.UI.VendorInvoice
{
    ///<Summary>
    /// Interaction logic for RoofFaceView.xaml
    ///</Summary>
    public partial class RoofFaceView : IViewControl<RoofFacePresenter, RoofFaceModel>
    {
        #region Constructors

        ///<summary>
        /// Constructor
        ///</summary>
        public RoofFaceView()
        {
            // Builds the named controls from the markup.
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        ///<summary>
        /// Initialize the view.
        ///</summary>
        ///<param name="presenter"></param>
        public void Initialize(RoofFacePresenter presenter)
        {
        }

        #endregion Methods
    }
}
