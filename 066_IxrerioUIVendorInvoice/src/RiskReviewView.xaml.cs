namespace Ixrerio.UI.VendorInvoice
{
    ///<Summary>
    /// Interaction logic for RiskReviewView.xaml
    ///</Summary>
    public partial class RiskReviewView
    {
        #region Constructors

        ///<summary>
        /// Constructor
        ///</summary>
        public RiskReviewView()
        {
            // Builds the named controls from the markup; the base window supplies the presenter.
            InitializeComponent();
        }
        #endregion Constructors
    }
}
