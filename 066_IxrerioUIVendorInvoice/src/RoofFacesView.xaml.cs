using System.Windows.Controls;
using Core.UI;

namespace Ixrerio.UI.VendorInvoice
{
    ///<Summary>
    /// Interaction logic for RoofFacesView.xaml
    ///</Summary>
    public partial class RoofFacesView
    {
        #region Constructors

        ///<summary>
        /// Constructor
        ///</summary>
        public RoofFacesView()
        {
            InitializeComponent();
            // The scroll viewer scrolls by item rather than by pixel.
            _roofFacesPanelSV.CanContentScroll = true;
        }

        #endregion Constructors

    }
}
